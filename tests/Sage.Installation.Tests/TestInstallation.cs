/*
 * Builds a small installation for tests. TestConfig supplies the final state ids (100 succeeded,
 * 99 failed) and one RecordingNotifier. TestController registers ActionState (id 1) and both final
 * states, and runs them starting at state 1. ActionState marks itself successful and then runs the
 * test's action, which can call Fail to turn it to failed. NextStateId then picks 99 or 100.
 * TestInstallation appends each controller event to Log as a short string, such as "started",
 * "start 1" or "end 1 Successful", so a test can assert the order of events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Installation.StateMachine;
using Sage.IO;
using Sage.Parser;

namespace Sage.Installation.Tests
{
    /// <summary>
    /// Records what the library asks of the user interface, and answers message boxes with
    /// <see cref="Answer"/>.
    /// </summary>
    class RecordingNotifier : IInstallationNotifier, IStringWriter
    {
        public List<string> Lines = new List<string>();
        public List<string> MessageBoxes = new List<string>();
        public List<Form> Dialogs = new List<Form>();
        public DialogResult Answer = DialogResult.Yes;

        /// <summary>
        /// Each call adds one entry; the parameterless overload below records a blank line as an
        /// empty string.
        /// </summary>
        public void WriteLine( string text )
        {
            Lines.Add( text );
        }

        public void WriteLine()
        {
            Lines.Add( "" );
        }

        public DialogResult PostSafeMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
        {
            // Caption and text are joined as "caption: text" so a test can compare one string;
            // buttons and icon are not recorded.
            MessageBoxes.Add( caption + ": " + text );
            // Every box gets the same answer, Yes unless the test changes Answer first.
            return Answer;
        }

        public void PostSafeDialog( Form dialog )
        {
            // The dialog is only stored, never shown, so a test can inspect it without a user.
            Dialogs.Add( dialog );
        }
    }

    class TestConfig : BaseStateConfigObj
    {
        public RecordingNotifier Notifier = new RecordingNotifier();

        /// <summary>
        /// The arguments are parsed by CoreParser as a command line for the base config.
        /// </summary>
        public TestConfig( params string[] args )
            : base( new CoreParser( args ) )
        {
        }

        /// <summary>
        /// ActionState.NextStateId returns this after any outcome other than Failed.
        /// </summary>
        public override int SuccessfulStateId
        {
            get { return 100; }
        }

        public override int FailedStateId
        {
            get { return 99; }
        }

        /// <summary>
        /// Returns the same notifier that TestController passes to its base, so states and
        /// controller record into one object.
        /// </summary>
        public override IInstallationNotifier Notify
        {
            get { return Notifier; }
        }
    }

    /// <summary>
    /// State 1: succeeds unless the test's action fails or throws, then goes to the successful or
    /// the failed state.
    /// </summary>
    class ActionState : BaseInstallationState
    {
        private Action<ActionState> m_action;

        public ActionState( BaseStateConfigObj config, Action<ActionState> action )
            : base( config )
        {
            m_action = action;
        }

        public override int StateId
        {
            get { return 1; }
        }

        public override int NextStateId
        {
            // Any status other than Failed, Successful included, leads to the successful state.
            get { return Status == StateExecutionStatus.Failed ? StateConfigObj.FailedStateId : StateConfigObj.SuccessfulStateId; }
        }

        public override void ExecuteState()
        {
            // Status is set before the action runs, so an action that does nothing leaves the
            // state successful, and a Fail call inside the action overrides it.
            SetStatus( StateExecutionStatus.Successful );
            m_action( this );
        }

        public void Fail( int exitCode, string message )
        {
            SetStatus( StateExecutionStatus.Failed );
            SetExitCodeInfo( exitCode, message );
        }
    }

    class TestController : BaseInstallationController
    {
        private TestConfig m_config;
        private Action<ActionState> m_action;

        public TestController( TestConfig config, Action<ActionState> action )
            : base( config.Notifier )
        {
            m_config = config;
            m_action = action;
        }

        protected override void OnAddStates()
        {
            // FindState( 1 ) in GetFirstState locates ActionState by its StateId among these
            // registered states.
            AddState( new ActionState( m_config, m_action ) );
            AddState( new SuccessfulState( m_config ) );
            AddState( new FailedState( m_config ) );
        }

        protected override BaseInstallationState GetFirstState()
        {
            return FindState( 1 );
        }

        protected override BaseInstallationState GetLastState()
        {
            // Only the successful state is reported as the last state, though IsLastState below
            // accepts either final state.
            return FindSuccessfulState();
        }

        protected override bool IsLastState( BaseInstallationState state )
        {
            // Ends the run at either outcome, so FailedState also finishes it.
            return state is SuccessfulState || state is FailedState;
        }
    }

    /// <summary>
    /// An installation named "Sample" whose run records the controller's events in order.
    /// </summary>
    class TestInstallation : BaseInstallation
    {
        public List<string> Log = new List<string>();
        public string CustomFailureMessage;

        public TestInstallation( TestConfig config, Action<ActionState> action )
            : base( config, new TestController( config, action ) )
        {
            // Handlers are attached once, in the constructor, and Log is never cleared, so a
            // second run appends after the first.
            Events.ControllerStarted += delegate { Log.Add( "started" ); };
            // A state that is not last logs as, for example, "start 1"; a last state gets " last"
            // appended.
            Events.StateStarted += ( sender, e ) => Log.Add( "start " + e.StateInfo.StateId + ( e.IsLastState ? " last" : "" ) );
            // Status prints by its enum name, e.g. "end 1 Failed" after a call to Fail.
            Events.StateEnded += ( sender, e ) => Log.Add( "end " + e.StateInfo.StateId + " " + e.StateInfo.Status );
            Events.ControllerEnded += delegate { Log.Add( "ended" ); };
        }

        public override int Id
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "Sample"; }
        }

        public override string Description
        {
            get { return "A test installation."; }
        }

        /// <summary>
        /// Returns null until a test sets CustomFailureMessage.
        /// </summary>
        public override string GetCustomFailureMessage()
        {
            return CustomFailureMessage;
        }
    }
}
