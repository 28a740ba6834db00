namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Implements an uninitialize state that can be used to cleanup as the installation has a failed state
    /// flow.
    /// </summary>
    public class FailedState : BaseInstallationState
    {
        #region instance data
        #endregion


        #region construction
        /// <summary>
        /// Status reads Failed as soon as the state is built, before ExecuteState runs.
        /// </summary>
        public FailedState(BaseStateConfigObj stateConfigObj)
            : base(stateConfigObj)
        {
            // Overtake a true failed status bit.
            this.SetStatus(StateExecutionStatus.Failed);
        }
        #endregion


        #region public methods
        #endregion


        #region overridden methods
        public override int StateId
        {
            get { return this.StateConfigObj.FailedStateId; }
        }

        /// <summary>
        /// Points back at itself, so once on the failed path NextStateId never leads to another
        /// state.
        /// </summary>
        public override int NextStateId
        {
            get { return this.StateConfigObj.FailedStateId; }
        }

        public override void ExecuteState()
        {
            // Repost a falled status bit.
            this.SetStatus(StateExecutionStatus.Failed);
        }

        public override string Name
        {
            get
            {
                // Replaces the type-name default with a localized resource string.
                return Resources.StateMachine.FailedStateName;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.StateMachine.FailedStateDescription;
            }
        }
        #endregion
    }
}
