namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Read-only information about a state, handed to the listeners of state changes.
    /// </summary>
    public interface IStateInfo
    {
        /// <summary>
        /// Gets the state number of the state.
        /// </summary>
        int StateId { get; }

        /// <summary>
        /// Gets the name (short description) of the state.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description of the state.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the execution status of the state.
        /// </summary>
        StateExecutionStatus Status { get; }

        /// <summary>
        /// Gets the exit code the state set.
        /// </summary>
        int ExitCode { get; }

        /// <summary>
        /// Gets the message describing the exit code.
        /// </summary>
        string ExitCodeMessage { get; }
    }
}
