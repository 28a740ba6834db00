using System;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// The notifications an installation controller sends while it runs.
    /// </summary>
    public interface IStateChangeEvents
    {
        /// <summary>
        /// indicates an installation StateMachine state has started.
        /// </summary>
        event StateChangedHandler StateStarted;

        /// <summary>
        /// indicates an installation StateMachine state has finished.
        /// </summary>
        event StateChangedHandler StateEnded;

        /// <summary>
        /// indicates the entire installation StateMachine has started.
        /// </summary>
        event EventHandler ControllerStarted;

        /// <summary>
        /// indicates the entire installation StateMachine has ended.
        /// </summary>
        event EventHandler ControllerEnded;
    }
}
