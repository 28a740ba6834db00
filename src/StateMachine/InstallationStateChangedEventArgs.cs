using System;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Immutable once built; it carries the executed state and whether it ended the configured
    /// path.
    /// </summary>
    public class InstallationStateChangedEventArgs : EventArgs
    {
        /* Private Member Variables */
        private IStateInfo m_stateInfo;
        private bool m_isLastState;

        /* Constructors */

        // Summary.
        //    Creates a new arguments structure that can be sent in an event after a given state
        //    has been executed by the state machine.
        public InstallationStateChangedEventArgs(IStateInfo stateInfo, bool IsLastState)
        {
            // Both values are fixed here and have no setters, so every handler sees the same state
            // and flag.
            m_stateInfo = stateInfo;
            m_isLastState = IsLastState;
        }

        /* Properties */

        // Summary.
        //    This property exposes member information about the last state
        //    that was executed.
        public IStateInfo StateInfo
        {
            get { return m_stateInfo; }
        }

        // Summary.
        //    This property tells the state machine if the last state that
        //    executed was the last one in its configuration.
        public bool IsLastState
        {
            get { return m_isLastState; }
        }
    }
}
