namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// The execution status of a state.
    /// </summary>
    public enum StateExecutionStatus
    {
        /// <summary>
        /// The state has not been executed yet.
        /// </summary>
        NotExecuted,

        /// <summary>
        /// The state executed successfully.
        /// </summary>
        Successful,

        /// <summary>
        /// The state failed.
        /// </summary>
        Failed
    }
}
