using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sage.Parser;
using System.Windows.Forms;
using Sage.StringUtility.Reports;
using Sage.StringUtility.ComCallableWrappers;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// State configuration object default implementation, which is also abstract so that custom 
    /// installations can be easily configured.
    /// </summary>
    public abstract class BaseStateConfigObj
    {
        #region instance data and types
        /// <summary>
        /// Pre-install warnings persist across Reset; install warnings are cleared by it.
        /// </summary>
        private List<WarningDef> m_preInstallWarnings = new List<WarningDef>();
        private List<WarningDef> m_installWarnings = new List<WarningDef>();
        private CoreParser m_parser; 
        private bool m_didShowPreInstallWarnings = false;
        /// <summary>
        /// Read at every Show call, so changing IsUnattendedInstall later still suppresses or
        /// allows the dialogs.
        /// </summary>
        private bool m_isUnattendedInstall;

        /// <summary>
        /// Id of the successful state to move to when the current state is completed successfully.
        /// </summary>
        public abstract int SuccessfulStateId { get;}
        
        /// <summary>
        /// Id of the failure state to move to when the current state failed.
        /// </summary>
        public abstract int FailedStateId { get;}        

        /// <summary>
        /// The implementer of this interface gets the required methods of posting messages to the UI thread as it is UI related code.
        /// </summary>
        public abstract IInstallationNotifier Notify { get; }
        #endregion


        #region construction
        /// <summary>
        /// Constructor used to set the command line parser instance that
        /// derived classes can use in order to pass their command line
        /// specification to this class so that BaseStateConfigObj can
        /// add base command line switches to the derived class' specification,
        /// and help with actually executing the command line parser
        /// and storing the arguments.
        /// </summary>
        public BaseStateConfigObj(CoreParser parser)
            : this(parser, false)
        {
        }

        /// <summary>
        /// Constructor used to set the command line parser instance that
        /// derived classes can use in order to pass their command line
        /// specification to this class so that BaseStateConfigObj can
        /// add base command line switches to the derived class' specification,
        /// and help with actually executing the command line parser
        /// and storing the arguments.
        /// </summary>
        public BaseStateConfigObj(CoreParser parser, bool isUnattendedInstall)
        {
            // Parser is therefore never null, which GetCommandLineFlag and GetCommandLineString
            // rely on.
            if (parser == null)
            {
                throw new ArgumentNullException("parser");
            }

            m_parser = parser;
            m_isUnattendedInstall = isUnattendedInstall;
        }
        #endregion


        #region public properties               

        public bool IsUnattendedInstall
        {
            get { return m_isUnattendedInstall; }
            set { m_isUnattendedInstall = value; }
        }

       
        /// <summary>
        /// Resets the vector of strings containing install warnings.
        /// NOTE: We do not reset pre install warnings because only happens
        /// once.
        /// </summary>
        public void Reset()
        {
            // Only install warnings are cleared; pre-install ones are collected once and kept.
            m_installWarnings.Clear();
        }

        /// <summary>
        /// Method used by Util actions to add warnings during the pre-install state.
        /// </summary>
        public void AddPreInstallWarning(string category, string description)
        {
            // Duplicates are kept; each call adds its own numbered row to the report.
            m_preInstallWarnings.Add(new WarningDef(category, description));
        }

        /// <summary>
        /// Method used by Util actions to add warnings during the main install state.
        /// </summary>
        public void AddInstallWarning(string category, string description)
        {
            m_installWarnings.Add(new WarningDef(category, description));
        }

        /// <summary>
        /// Returns an immutable ReadOnlyCollection of the vector of warnings encountered.
        /// </summary>
        public ReadOnlyCollection<WarningDef> GetPreInstallWarnings()
        {
            // The returned collection wraps the live list, so warnings added later show through
            // it.
            return m_preInstallWarnings.AsReadOnly();
        }

        /// <summary>
        /// Returns an immutable ReadOnlyCollection of the vector of install warnings encountered.
        /// </summary>
        public ReadOnlyCollection<WarningDef> GetInstallWarnings()
        {
            return m_installWarnings.AsReadOnly();
        }

        /// <summary>
        /// Provides access to whether or not the warnings were shown.
        /// </summary>
        public bool DidShowPreInstallWarnings
        {
            get { return m_didShowPreInstallWarnings; }
        }

        /// <summary>
        /// Store access to the command line parser instance for inherited implementations.
        /// </summary>
        public CoreParser Parser
        {
            get { return m_parser; }
        }

        /// <summary>
        /// Provides access to command line parser instance arguments, and smartly typecasts
        /// to bool.
        /// </summary>
        public bool GetCommandLineFlag(string argName)
        {
            try
            {
                // A null value converts to false, and any exception, such as a non-boolean string,
                // also yields false, so an invalid flag reads as unset.
                return Convert.ToBoolean(this.Parser[argName]);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Provides access to command line parsher instance arguments, and smartly typecasts
        /// to String, "" if not specified, or null if the conversion fails.
        /// </summary>
        public string GetCommandLineString(string argName)
        {
            try
            {
                // Convert.ToString turns null into "", so null is returned only when reading or
                // converting the argument throws.
                return Convert.ToString(this.Parser[argName]);
            }
            catch
            {
                return null;
            }
        }
        #endregion


        #region public methods

        /// <summary>
        /// Method used by code to show warning if any were posted during prescan.
        /// </summary>
        public void ShowPreInstallWarnings()
        {
            // Can't show messages in non-interactive mode, dude.
            if (m_isUnattendedInstall)
                return;

            // If there are no warnings to show then show none obviously.
            if (m_preInstallWarnings.Count == 0)
                return;            

            // Blocks until the user answers; the full list is shown only on Yes.
            DialogResult result = Notify.PostSafeMessageBox(Resources.StateMachine.ShowPreInstallWarningsMessage,
                Resources.StateMachine.ShowInstallWarningsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                this.showWarnings(m_preInstallWarnings);

                // Recorded only after the user chose to view them; answering No leaves this false.
                m_didShowPreInstallWarnings = true;
            }
        }

        /// <summary>
        /// Method used by code to show warning if any were posted during install state.
        /// </summary>
        public void ShowPostInstallWarnings()
        {
            // Can't show messages in non-interactive mode, dude.
            if (m_isUnattendedInstall)
                return;

            // If there are no warnings to show then show none obviously.
            if (m_installWarnings.Count == 0)
                return;

            DialogResult result = Notify.PostSafeMessageBox(Resources.StateMachine.ShowPostInstallWarningsMessage,
                Resources.StateMachine.ShowInstallWarningsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // No flag is recorded for post-install warnings, so a second call asks again.
            if (result != DialogResult.Yes)
                return;

            this.showWarnings(m_installWarnings);
        }
        #endregion


        #region overridden methods

        #endregion

        #region helper methods
        private void showWarnings(List<WarningDef> warnings)
        {
            // Callers already return on an empty list; this guard also keeps an empty report from
            // being shown.
            if (warnings.Count > 0)
            {
                // Fill the report by parsing the warning def class objects.
                SimpleTableReporter reporter = new SimpleTableReporter();

                // Set the known columns that we stored prior.
                reporter.SetColumnStyle(WarningErrorColumnStyle.CategoryDescription);

                // Add a row for each warning object we have.
                int count = 1;
                // Rows are numbered from 1 in insertion order.
                foreach (WarningDef def in warnings)
                    reporter.AddRow((count++).ToString(), def.Category, def.WarningDescription);

                // Set the title.
                reporter.ReportName = Resources.StateMachine.WarningsTitle;
                reporter.ReportDescription = Resources.StateMachine.WarningsDescription;

                // Post the message back to the UI -- via a modal dialog!
                SimpleReporterDlg dlg = new SimpleReporterDlg(reporter);
                // Handed to Notify, whose implementer posts UI work to the UI thread, since this
                // code does not show the dialog itself.
                this.Notify.PostSafeDialog(dlg);
            }
        }
        #endregion
    }
}
