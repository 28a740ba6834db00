using System;
using System.Collections.ObjectModel;
using System.Threading;

using Sage.Diagnostics;
using Sage.Installation.Resources;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// The core controller class that contains an ordered list of <see cref="StateMachine.BaseInstallationState"/> objects; and specific methods to manipulate those objects.
    /// </summary>
    public abstract class BaseInstallationController : IStateChangeEvents
    {
        #region IStateChangeEvents Members

        /// <summary>
        /// indicates an installation StateMachine state has started.
        /// </summary>
        public event StateChangedHandler StateStarted;

        /// <summary>
        /// indicates an installation StateMachine state has finished.
        /// </summary>
        public event StateChangedHandler StateEnded;

        /// <summary>
        /// indicates the entire installation StateMachine has started.
        /// </summary>
        public event EventHandler ControllerStarted;

        /// <summary>
        /// indicates the entire installation StateMachine has ended.
        /// </summary>
        public event EventHandler ControllerEnded;

        #endregion IStateChangeEvents Members

        /// <summary>
        /// States run in the order their NextStateId values link them, not in insertion order; the
        /// list is emptied and refilled on every Start.
        /// </summary>
        private Collection<BaseInstallationState> m_states = new Collection<BaseInstallationState>();
        private BaseInstallationState m_currentState;
        /// <summary>
        /// Zero means success; any non-zero value makes Start report failure and BaseInstallation
        /// show a failure message.
        /// </summary>
        private int m_exitCode = 0;
        private string m_exitCodeMessage;
    
        private Sage.IO.IStringWriter m_stringWriter;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInstallationController" /> class.
        /// </summary>
        /// <param name="stringWriter">An IStringWriter that reports the status of the controller and its states back to the user in some manner.</param>
        protected BaseInstallationController( Sage.IO.IStringWriter stringWriter )
        {
            this.m_stringWriter = stringWriter;
        }

        /// <summary>
        /// Adds a state to the list of states, specified by the derived classes.
        /// </summary>
        /// <param name="state">The state to add.</param>
        protected void AddState( BaseInstallationState state )
        {
            // Adding the same instance twice does nothing, but two different instances with the
            // same StateId are both kept and FindState returns the first.
            if ( !m_states.Contains( state ) )
            {
                m_states.Add( state );
            }
        }

        /// <summary>
        /// Gets the Exit Code for the controller. This value will be the exit code from the last state executed.
        /// </summary>
        public int ExitCode
        {
            get
            {
                return this.m_exitCode;
            }
        }

        /// <summary>
        /// Gets the Exit Code Message (if any) that was produced by the controller's last state executed.
        /// </summary>
        public string ExitCodeMessage
        {
            get
            {
                return this.m_exitCodeMessage;
            }
        }

        /// <summary>
        /// Resets the states to their "unexecuted" state.
        /// </summary>
        protected void ResetStates()
        {
            foreach ( BaseInstallationState state in m_states )
            {
                // Each state's own reset runs before the controller clears its fields and before
                // the derived handler.
                state.Reset();
            }

            this.m_exitCode = 0;
            this.m_exitCodeMessage = null;
            this.m_currentState = null;

            // Call the derived class handler. 
            this.OnResetStates();
        }

        /// <summary>
        /// Locates a BaseInstallationState in the list of states based upon the state's id.
        /// </summary>
        /// <param name="stateId">The state id of the state to search for.</param>
        /// <returns>
        /// If a state was found, this method returns a reference the state (it will not return null).
        /// If a state was not found, this method returns null.
        /// </returns> 
        protected BaseInstallationState FindState( int stateId )
        {
            foreach ( BaseInstallationState state in m_states )
            {
                // The first state with a matching id is returned, so state ids must be unique
                // within the controller.
                if ( state.StateId == stateId )
                {
                    return state;
                }
            }

            return null;
        }

        /// <summary>
        /// Queries the collection of states, using the <see cref="StateMachine.StateConfigObj"/> of each state to intelligently find the "FailedState".
        /// </summary>
        /// <returns>The FailedState; or null if one wasn't found.</returns>
        protected BaseInstallationState FindFailedState()
        {
            foreach ( BaseInstallationState state in m_states )
            {
                // A state counts as the failed state when its id equals the FailedStateId of its
                // own config object.
                if ( state.StateConfigObj.FailedStateId == state.StateId )
                {
                    return state;
                }
            }

            return null;
        }

        /// <summary>
        /// Queries the collection of states, using the <see cref="StateMachine.StateConfigObj"/> of each state to intelligently find the "SuccessfulState".
        /// </summary>
        /// <returns>The SuccessfulState; or null if one wasn't found.</returns>
        protected BaseInstallationState FindSuccessfulState()
        {
            foreach ( BaseInstallationState state in m_states )
            {
                if ( state.StateConfigObj.SuccessfulStateId == state.StateId )
                {
                    return state;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        /// <returns>The current state in execution; or null if there is none.</returns>
        protected BaseInstallationState GetCurrentState()
        {
            return this.m_currentState;
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        public void Start()
        {
            // The start event fires before states are built, so handlers cannot yet see the state
            // list.
            this.FireControllerStarted();

            m_stringWriter.WriteLine( Resources.StateMachine.InitializingStateControllerMsg );
            m_stringWriter.WriteLine();

            // Clear the states
            this.m_states.Clear();

            // States must be cleared before OnAddStates, and reset after it, so every Start begins
            // from a fresh list in its unexecuted condition.
            this.OnAddStates();

            // Ensure that the states are reset to their "unexecuted" value.
            this.ResetStates();

            // GetFirstState is called before OnStart runs, so it must not depend on anything
            // OnStart sets up.
            BaseInstallationState firstState = this.GetFirstState();

            try
            {
                this.OnStart();

                // A null first state runs nothing and the run finishes with exit code zero.
                if ( firstState != null )
                {
                    this.handleStateExecution( firstState );
                }
            }
            catch ( Exception ex )
            {
                // If something got hosed, we need to set the exit code and exit message ourselves. That way, someone
                // knows something went off the rails. 
                this.m_exitCode = -1;
                this.m_exitCodeMessage = ex.Message;

                // Try to cleanup, and give human readable output about what happened.
                handleCleanupOnException();
            }

            // The finished message depends only on the exit code, so a state that fails with exit
            // code zero is still reported as failed through the 39321 substitute.
            if ( this.ExitCode == 0 )
            {
                m_stringWriter.WriteLine( Resources.StateMachine.OnFinishedOKMsg );
            }
            else
            {
                m_stringWriter.WriteLine( Resources.StateMachine.OnFinishedNOKMsg );
            }

            this.OnFinished();

            // This fires even after an exception, so listeners always receive a matching
            // ControllerEnded for each ControllerStarted.
            FireControllerEnded();
        }


        /// <summary>
        /// Performs a "last ditch effort" to complete the state cycle when an exception has been thrown that
        /// disrupted normal execution.
        /// </summary>
        /// <remarks>This method will only be called from Start().</remarks>
        private void handleCleanupOnException()
        {
            //
            // We caught an exception that hosed us.  We will try to execute FailedState to do any housecleaning.
            // We do this so that clients will have a chance to see all Events and receive an output of what 
            // "went wrong".
            //
            // The goal is to get the state machine into a state where the client programmer doesn't need to know
            // about all the possible exceptions that could ever be thrown.  Instead, they can just focus on the
            // events for state starting, stopping.  If it begins or ends with failure, then they know to output
            // a "died" message.  Most importantly, they won't have to make any calls back into here to "clean up"
            // if something goes wrong, they can just rely on the events.  This guarantees a call to cleanup.
            //
            BaseInstallationState curState = this.GetCurrentState();
            // Without a failed state, or when the failure happened inside it, cleanup stops here
            // so the failed state does not run twice.
            BaseInstallationState failedState = FindFailedState();
            
            if ( ( failedState == null ) || (  curState == failedState ) )
            {
                // We can't do anything else.
                return;
            }

            if ( curState != null )
            {
                // We may have not normally finished execution of this state.  So force the 
                // current state to end if it has not already. 
                curState.ForceStatus( StateExecutionStatus.Failed );
                FireStateEnded( curState );
            }

            // Now, we'll go directly to the failed state.  First, initialize the failed state to do
            // whatever it needs to do.  (This is the only chance to do it at this point, because we're
            // already in an endless loop here if something died in ExecuteState.)
            failedState.ExecuteState();

            // Send the standard events, since we skipped the down there. 
            FireStateStarted( failedState );
            FireStateEnded( failedState );
        }

        /// <summary>
        /// Handles the recursive loop that may run the "state machine".
        /// </summary>
        /// <param name="state">The current state.</param>
        /// <remarks>Recursion ensures easier event handling on the client side of things.</remarks>
        private void handleStateExecution( BaseInstallationState state )
        {
            // The current state is recorded before the null check, so reaching the end of the
            // chain leaves it null.
            this.m_currentState = state;

            if ( state == null )
            {
                return;
            }

            ErrorTrace.WriteLine( this, "Executing state: '{0}'.", state.Name );

            m_stringWriter.WriteLine( string.Format( "***** Executing installation state: '{0}'", state.Name ) );
            m_stringWriter.WriteLine( string.Format( "***** Description: '{0}'", state.Description ) );

            FireStateStarted( state );

            // Terminate recursion on the "special state" which occurs when we've hit either SuccessfulState or
            // FailedState.  Those are "end times".
            if ( this.IsLastState( state ) )
            {
                FireStateEnded( state );

                return;
            }
            
            state.ExecuteState();

            // A state that fails keeps going to its NextStateId; states are expected to point at
            // the failed state when they fail.
            if ( state.Status == StateExecutionStatus.Failed )
            {
                // Some problem occurred in this state, so we must store the exit code as a member variable of the state and controller.
                this.m_exitCode = state.ExitCode;

                // Likewise, we also support an "exit code message" that is generated when a failure occurs.
                this.m_exitCodeMessage = state.ExitCodeMessage;

                // So that we never return 0 on an error, but that we still communicate the actual exit code, return an OK error code
                // for success, but still communicate exit codes so that the UI can pick them up.
                if ( state.ExitCode == 0 )
                {
                    // A failed state that leaves its exit code at zero gets this non-zero
                    // substitute so the run is never reported as successful.
                    this.m_exitCode = 39321;
                }
            }

            OnStateExecuted( state );

            FireStateEnded( state );

            // Each state is followed by a half-second pause, so a chain of n states adds about n ×
            // 0.5 seconds.
            Thread.Sleep( 500 );

            m_stringWriter.WriteLine();

            // Recursion level check.  This is just a safety mechanism so we never get an endless loop. 
             BaseInstallationState nextState = FindState( state.NextStateId );

             // This only stops a state that names itself as next; a longer cycle such as A to B to
             // A recurses without end.
             if ( nextState != state )
             {
                 // Each step adds a stack frame, so a very long chain of states deepens the call
                 // stack by one frame per state.
                 handleStateExecution( nextState );
             }
}

        #region Event Firing Methods

        /// <summary>
        /// Fires the <c>ControllerStarted</c> event.
        /// </summary>
        protected void FireControllerStarted()
        {
            if ( this.ControllerStarted != null )
            {
                this.ControllerStarted.Invoke( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Fires the <c>ControllerEnded</c> event.
        /// </summary>
        protected void FireControllerEnded()
        {
            if ( this.ControllerEnded != null )
            {
                this.ControllerEnded.Invoke( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Fires the <c>StateStarted</c> event.
        /// </summary>
        /// <param name="state">The state that started executing.</param>
        protected void FireStateStarted( BaseInstallationState state )
        {
            if ( this.StateStarted != null )
            {
                // The last-state flag is computed per event so listeners can tell when the
                // terminal state is reported.
                InstallationStateChangedEventArgs args = new InstallationStateChangedEventArgs( state, this.IsLastState( state ) );
                this.StateStarted.Invoke( this, args );
            }
        }

        /// <summary>
        /// Fires the <c>StateEnded</c> event.
        /// </summary>
        /// <param name="state">The state that finished.</param>
        protected void FireStateEnded( BaseInstallationState state )
        {
            if ( this.StateEnded != null )
            {
                InstallationStateChangedEventArgs args = new InstallationStateChangedEventArgs( state, this.IsLastState( state ) );
                this.StateEnded.Invoke( this, args );
            }
        }

        #endregion Event Firing Methods

        #region Required and Overridable Methods

        /// <summary>
        /// Method called at the top of the Start method, after states have been cleared.
        /// </summary>
        /// <remarks>
        /// Derived classes implement this method to add all their states.
        /// </remarks>
        protected abstract void OnAddStates();

        /// <summary>
        /// Handler for the <c>Start</c> method to perform some kind of initial action.
        /// </summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Handler for the <c>Finished</c> method to perform some kind of final action.
        /// </summary>
        protected virtual void OnFinished()
        {
        }

        /// <summary>
        /// Handler for when a state has been executed.
        /// </summary>
        /// <param name="state">The State that was executed.</param>
        protected virtual void OnStateExecuted( BaseInstallationState state )
        {
        }

        /// <summary>
        /// Handler for after all states have been reset back to their "unexecuted" values.
        /// </summary>
        /// <remarks>
        /// Derived classes may use this handler to update any extra variables they create.  It is meant to provide a somewhat automatic
        /// "reset button" for derived classes to implement if desired.
        /// </remarks>
        protected virtual void OnResetStates()
        {
        }

        /// <summary>
        /// Returns the first state in the work flow.
        /// </summary>
        /// <remarks>This should never be null unless you're not doing anything!</remarks>
        protected abstract BaseInstallationState GetFirstState();

        /// <summary>
        /// Returns the last state in the work flow.
        /// </summary>
        /// <remarks>This should never be null unless you're not doing anything!</remarks>
        protected abstract BaseInstallationState GetLastState();

        /// <summary>
        /// Method to determine if the provided state is the "last state" of the StateMachine.
        /// </summary>
        /// <param name="state">The state to perform a comparison against.</param>
        /// <returns>true if the provide state is the final state in the StateMachine.</returns>
        /// <remarks>
        /// Derived classes should implement this to return true in the case the provided state is the last state in the work flow.
        /// </remarks>
        protected abstract bool IsLastState( BaseInstallationState state );
        
        #endregion Required and Overridable Methods
    }
}
