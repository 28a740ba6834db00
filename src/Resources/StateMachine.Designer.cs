namespace Sage.Installation.Resources
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StateMachine
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StateMachine()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ( object.ReferenceEquals( resourceMan, null ) )
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "Sage.Installation.Resources.StateMachine", typeof( StateMachine ).Assembly );
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string FailedStateDescription
        {
            get
            {
                return ResourceManager.GetString( "FailedStateDescription", resourceCulture );
            }
        }

        internal static string FailedStateName
        {
            get
            {
                return ResourceManager.GetString( "FailedStateName", resourceCulture );
            }
        }

        internal static string GenericFailureMessage
        {
            get
            {
                return ResourceManager.GetString( "GenericFailureMessage", resourceCulture );
            }
        }

        internal static string InitializingStateControllerMsg
        {
            get
            {
                return ResourceManager.GetString( "InitializingStateControllerMsg", resourceCulture );
            }
        }

        internal static string OnFinishedNOKMsg
        {
            get
            {
                return ResourceManager.GetString( "OnFinishedNOKMsg", resourceCulture );
            }
        }

        internal static string OnFinishedOKMsg
        {
            get
            {
                return ResourceManager.GetString( "OnFinishedOKMsg", resourceCulture );
            }
        }

        internal static string ShowInstallWarningsCaption
        {
            get
            {
                return ResourceManager.GetString( "ShowInstallWarningsCaption", resourceCulture );
            }
        }

        internal static string ShowPostInstallWarningsMessage
        {
            get
            {
                return ResourceManager.GetString( "ShowPostInstallWarningsMessage", resourceCulture );
            }
        }

        internal static string ShowPreInstallWarningsMessage
        {
            get
            {
                return ResourceManager.GetString( "ShowPreInstallWarningsMessage", resourceCulture );
            }
        }

        internal static string SuccessfulStateDescription
        {
            get
            {
                return ResourceManager.GetString( "SuccessfulStateDescription", resourceCulture );
            }
        }

        internal static string SuccessfulStateName
        {
            get
            {
                return ResourceManager.GetString( "SuccessfulStateName", resourceCulture );
            }
        }

        internal static string WarningsDescription
        {
            get
            {
                return ResourceManager.GetString( "WarningsDescription", resourceCulture );
            }
        }

        internal static string WarningsTitle
        {
            get
            {
                return ResourceManager.GetString( "WarningsTitle", resourceCulture );
            }
        }
    }
}
