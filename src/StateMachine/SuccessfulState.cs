namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// A "terminal" state upon successful completion of an InstallationController.
    /// </summary>
    public class SuccessfulState : BaseInstallationState
    {
        /// <summary>
        /// This list is created for every instance but nothing in this class ever adds to it or
        /// reads it.
        /// </summary>
        private System.Collections.Specialized.StringCollection m_warningMessages = new System.Collections.Specialized.StringCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="SuccessfulState" /> class.
        /// </summary>
        /// <param name="stateConfigObj">Shared information for the failure state and others.</param>
        public SuccessfulState( BaseStateConfigObj stateConfigObj )
            : base( stateConfigObj )
        {
        }

        /// <summary>
        /// Gets the unique identifier for this state.
        /// </summary>
        /// <returns> 
        /// The unique identifier for this state.  
        /// </returns>
        public override int StateId
        {
            get
            {
                // The id comes from the shared config object, which lets the controller find this
                // state by comparing ids with SuccessfulStateId.
                return this.StateConfigObj.SuccessfulStateId;
            }
        }

        /// <summary>
        /// Gets the state id for the state that would ideally precede this state.
        /// </summary>
        /// <returns>The Successful state value.</returns>
        /// <remarks>
        /// We only say the SuccessfulState here because this is normally a "terminal state".  So it wouldn't normally be important
        /// to report a successful state anywhere; but we will on this one.
        /// </remarks>
        public override int NextStateId
        {
            get
            {
                // Returning its own id makes the controller's next-state lookup find this same
                // state, which stops the recursion if it was not already treated as the last
                // state.
                return this.StateConfigObj.SuccessfulStateId;
            }
        }

        /// <summary>
        /// Executes a successful condition.
        /// </summary>
        public override void ExecuteState()
        {
            // Mark the state execution as successful. 
            this.SetStatus( StateExecutionStatus.Successful );
        }

#region State Description and Name

        /// <summary>
        /// Gets the Name (or short description) of the state.
        /// </summary>
        /// <returns> Name (or short description) of the state.  </returns>
        public override string Name
        {
            get
            {
                return Resources.StateMachine.SuccessfulStateName;
            }
        }

        /// <summary>
        /// Gets the Description for the state.
        /// </summary>
        /// <returns> Description for the object. Normally in the form "This state performs this action in this manner."  </returns>
        public override string Description
        {
            get
            {
                return Resources.StateMachine.SuccessfulStateDescription;
            }
        }


        #endregion State Description and Name
    }
}
