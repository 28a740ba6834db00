namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Handles a state starting or ending in an installation controller.
    /// </summary>
    /// <param name="sender">The controller that runs the state.</param>
    /// <param name="e">The state and whether it is the last one.</param>
    public delegate void StateChangedHandler( object sender, InstallationStateChangedEventArgs e );
}
