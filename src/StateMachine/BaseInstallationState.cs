using System;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Base implementation of the IInstallationState interface providing support for states.
    /// </summary>
    public abstract class BaseInstallationState : IStateInfo
    {
        /* Private Members */

        // Summary.
        //
        //    This member variable holds information with respect to if the given state has been
        //    successfully executed, unsuccessfully executed, or is not executed at all.
        private StateExecutionStatus m_stateExecutionStatus;

        // Summmary.
        //    
        //    This member variable is an integer value pertaining to a exit code, or return code.
        private int m_exitCodeId;

        // Summary.
        //
        //    This member variable holds onto the state configuration object which influences
        //    what next state is resumed upon completion.
        private BaseStateConfigObj m_stateConfigObj;

        // Summary.
        //
        //    This member variable holds onto an exit code message.
        private string m_exitCodeMessage = "";
            
        /* Abstract Methods */

        // Summmary.
        //
        //    This method is invoked when a given state needs to do something.  That is the 
        //    behavior of each state.
        public abstract void ExecuteState();

        /* Properties */

        // Summary.
        //
        //    This property specifies which state number the state machine path should resume upon completion.
        public abstract int NextStateId { get;}

        // Summary.
        //
        //    This property identifies the state number of each state.
        public abstract int StateId { get;}

        /* Constructors */

        // Summary.
        //
        //    This protected constructor allows derived classes to initialize the
        //    state configuration member variable.
        protected BaseInstallationState(BaseStateConfigObj stateConfigObj)
        {
            // Stored as given; FailedState reads its state ids through StateConfigObj, so such
            // states need a non-null object before those ids are read.
            m_stateConfigObj = stateConfigObj;
        }

        // Summary.
        //    This method should be invoked from derived classes as they execute
        //    through their state execution.
        protected void SetStatus(StateExecutionStatus stateExecutionStatus)
        {
            // Until the first SetStatus call, Status reports the zero value of
            // StateExecutionStatus.
            m_stateExecutionStatus = stateExecutionStatus;
        }

        // Summmary.
        //    The installation state machine makes calls to this function
        //    in order to let the derived class know about specific things
        //    that change its behavior, or the status becomes known.  For instance
        //    a given state may just get successful status typically, but in this
        //    when a firm and hard status is wired to the given state, we want
        //    to make different decsions.
        internal void ForceStatus(StateExecutionStatus stateExecutionStatus)
        {
            // Same effect as SetStatus; only the access differs, letting code in this assembly
            // overwrite whatever status the state set for itself.
            m_stateExecutionStatus = stateExecutionStatus;
        }

        /* Properties */

        // Summary.
        //
        //    This property exposes a property that can be read from to obtain the state configuration member
        //    variable.
        public BaseStateConfigObj StateConfigObj
        {
            get { return m_stateConfigObj; }
        }

        // Summary.
        //    This method can be invoked by external parties to cause a state
        //    to reset any status information about itself.  An example would
        //    be to unload loaded data when a Reset call is received.
        public virtual void Reset()
        {
        }

        /* Virtual Methods */

        // Summary.
        //
        //    This method returns a string representation portraying which given state is currently executing. 
        //    The representation does not include namespaces and object class types.  This allows for a small, 
        //    precise, and readable string like "RevertSetupToReadOnlyState".
        public virtual string Name
        {
            // Uses the runtime type, so a derived state reports its own class name unless it
            // overrides this.
            get { return GetType().Name; }
        }

        // Summary.
        //
        //    This method returns a longer string representation portraying which given state is 
        //    currently executing, and/or a description of what the state does or did.
        public virtual string Description
        {
            // Empty by default, so callers get "" rather than null unless a derived class
            // overrides it.
            get { return ""; }
        }

        /// Summary.
        ///
        ///    This method returns an enumeration indicating whether or not the given state has
        ///    been executed.  In other words, this method returns the state's status of its execution.
        public StateExecutionStatus Status
        {
            get { return m_stateExecutionStatus; }
        }

        // Summary.
        //    This method returns the exit or return code returned by the state.  It
        //    is merely a wrapper to catch exceptions and simply return the number.  This
        //    code does not necessarily constitute a successful or failure status on its own.
        public int ExitCode
        {
            get { return m_exitCodeId; }
        }

        // Summary.
        //    This allows information and the completion status of a given state to be queried.
        public string ExitCodeMessage
        {
            get { return m_exitCodeMessage; }
        }

        // Summary.
        //    This allows implemented classes to set an exit code as well as a message to describe
        //    the code.
        protected void SetExitCodeInfo(Enum exitCodeId, string message)
        {
            // Convert.ToInt32 throws OverflowException for an enum member whose value does not fit
            // in an int, such as a large uint or long value.
            SetExitCodeInfo(Convert.ToInt32(exitCodeId), message);
        }

        // Summary.
        //    This method applys the same thing as SetExitCodeInfo above, but accepts
        //    an integer.
        protected void SetExitCodeInfo(int exitCodeId, string message)
        {
            // The message is stored as passed, so a null here makes ExitCodeMessage null;
            // otherwise it starts as an empty string.
            m_exitCodeId = exitCodeId;
            m_exitCodeMessage = message;
        }

        // Summary.
        //    When a inherited state class feels compelled to retract its bad status and degrade it to
        //    a soft successful exit, they can call this method to reset the exit code info
        //    back to default (i.e., 0).
        protected void ClearExitCodeInfo()
        {
            m_exitCodeId = 0;
            m_exitCodeMessage = "";
            // Besides clearing the code and message, this also marks the state Successful and
            // replaces any earlier Failed status.
            m_stateExecutionStatus = StateExecutionStatus.Successful;
        }
    }
}
