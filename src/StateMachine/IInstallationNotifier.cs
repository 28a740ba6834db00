using System.Windows.Forms;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Posts messages and dialogs to the user interface. The library's caller implements it, so
    /// that the user interface code runs where it belongs (for example on the UI thread).
    /// </summary>
    public interface IInstallationNotifier
    {
        /// <summary>
        /// Writes a line of text to the user.
        /// </summary>
        void WriteLine( string text );

        /// <summary>
        /// Shows a message box and returns the user's answer.
        /// </summary>
        DialogResult PostSafeMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon );

        /// <summary>
        /// Shows a dialog.
        /// </summary>
        void PostSafeDialog( Form dialog );
    }
}
