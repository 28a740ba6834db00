using System;


namespace Sage.Installation.Msi
{
    /// <summary>
    /// This enumeration indicates Configuration settings for an installation.
    /// </summary>
    public enum ConfigurationProperty
    {
        /// <summary>
        /// <c>ACTION</c>: The current installation type for a configure operation.
        /// </summary>
        ACTION, 

        /// <summary>
        /// <c>ALLUSERS</c>: Specifies whether the installation is user-specific.
        /// </summary>
        ALLUSERS, 

        /// <summary>
        /// <c>ARPAUTHORIZEDCDFPREFIX</c>: Specifies the update location value for the product.
        /// </summary>
        ARPAUTHORIZEDCDFPREFIX, 

        /// <summary>
        /// <c>ARPCOMMENTS</c>: Defines the value to use for the Add/Remove Programs Control Panel Comments Field.
        /// </summary>
        ARPCOMMENTS, 
        
        /// <summary>
        /// <c>ARPCONTACT</c>: Defines the value to use for the Add/Remove Programs Control Panel Contact Field.
        /// </summary>
        ARPCONTACT, 
        
        /// <summary>
        /// <c>ARPINSTALLLOCATION</c>: Defines the value to use for the Add/Remove Programs Control Panel Product Install Location Field.
        /// </summary>
        ARPINSTALLLOCATION, 
        
        /// <summary>
        /// <c>ARPNOMODIFY</c>: Define to 1 to disable modification of the installation.
        /// </summary>
        ARPNOMODIFY, 
        
        /// <summary>
        /// <c>ARPNOREMOVE</c>: Define to 1 to disable removal of the installation.
        /// </summary>
        ARPNOREMOVE, 
        
        /// <summary>
        /// <c>ARPNOREPAIR</c>: Define to 1 to disable repairing of the installation.
        /// </summary>
        ARPNOREPAIR, 

        /// <summary>
        /// <c>ARPPRODUCTICON</c>: Defines the value to use for the Add/Remove Programs Control Panel Product Icon Field.
        /// </summary>
        ARPPRODUCTICON, 
        
        /// <summary>
        /// <c>ARPREADME</c>: Defines the value to use for the Add/Remove Programs Control Panel Product Readme Field.
        /// </summary>
        ARPREADME,

        /// <summary>
        /// <c>ARPSIZE</c>: Defines the value to use for the Add/Remove Programs Control Panel Estimated Size Field.
        /// </summary>
        ARPSIZE, 

        /// <summary>
        /// <c>ARPSYSTEMCOMPONENT</c>: Indicates whether the installed product qualifies as a system component and should not be listed in Add/Remove Programs.
        /// </summary>
        ARPSYSTEMCOMPONENT, 

        /// <summary>
        /// <c>ARPURLINFOABOUT</c>: Defines the value to use for the Add/Remove Programs Control Panel Product Help Information  Product Help Field. The value of this property is used on Windows Server 2003 or Windows XP.
        /// </summary>
        ARPURLINFOABOUT, 
        
        /// <summary>
        /// <c>ARPURLUPDATEINFO</c>: The URL information that is used for the Product Update Hyperlink Field in Add/Remove Programs on Windows Server 2003 or Windows XP.
        /// </summary>
        ARPURLUPDATEINFO, 

        /// <summary>
        /// <c>AVAILABLEFREEREG</c>: Returns the amount of registry space available, in megabytes.
        /// </summary>
        AVAILABLEFREEREG, 

        /// <summary>
        /// <c>CCP_DRIVE</c>: Reserved for Return Value 3 from an Executable custom action, as described in Custom Action Execution in Batch Scripts. This property is not a public property and cannot be set by an author.
        /// </summary>
        CCP_DRIVE, 

        /// <summary>
        /// <c>DefaultUIFont</c>: Specifies the base size, style, and color of the text in all dialog boxes. The font size is specified in points; no font size can be specified by beginning the value with "#".
        /// </summary>
        DefaultUIFont, 

        /// <summary>
        /// <c>DISABLEADVTSHORTCUTS</c>: Disables any advertised, install-on-demand shortcuts.
        /// </summary>
        DISABLEADVTSHORTCUTS, 

        /// <summary>
        /// <c>DISABLEMEDIA</c>: Used with DISABLEROLLBACK to run the installer in durable mode.
        /// </summary>
        DISABLEMEDIA, 
    
        /// <summary>
        /// <c>DISABLEROLLBACK</c>: A logging option that allows an administrator to bypass rollback on full installers.
        /// </summary>
        DISABLEROLLBACK, 
        
        /// <summary>
        /// <c>EXECUTEACTION</c>: Specifies a task for the installer to execute.
        /// </summary>
        EXECUTEACTION, 

        /// <summary>
        /// <c>EXECUTEMODE</c>: Specifies an advanced behavior other than normal installation.
        /// </summary>
        EXECUTEMODE, 

        /// <summary>
        /// <c>FASTOEM</c>: Enables faster install times for OEMs normally used with FASTOEMUNCOMPPERCOMPDEFRAGLIMIT, FASTOEMUNCOMPPERCOMPLOCKSLIMIT, and FASTOEMUNCOMPPERCOMPFILESLIMIT.
        /// </summary>
        FASTOEM, 

        /// <summary>
        /// <c>INSTALLLEVEL</c>: Specifies the value of the AddLocal authoring algorithm for the selected features to install.
        /// </summary>
        INSTALLLEVEL,  

        /// <summary>
        /// <c>LIMITUI</c>: Indicates that only the internal user interfaces shall be displayed during the installation.
        /// </summary>
        LIMITUI, 
        
        /// <summary>
        /// <c>LOGACTION</c>: Indicates that any unscripted actions taken during the installation session will be logged using the specified action logging option.
        /// </summary>
        LOGACTION, 

        /// <summary>
        /// <c>MEDIAPACKAGEPATH</c>: Specifies a single package that is stored either on removable media or in a subdirectory within the high-level carrier package.
        /// </summary>
        MEDIAPACKAGEPATH, 
        
        /// <summary>
        /// <c>MSINODISABLEMEDIA</c>: Windows Installer 4.0 and earlier only. On Windows Vista or later, this property is ignored.
        /// </summary>
        MSINODISABLEMEDIA, 

        /// <summary>
        /// <c>MSIENFORCEUPGRADECOMPONENTRULES</c>: Determines the behavior of the Windows Installer when attempting to upgrade a component whose GUID has been changed.
        /// </summary>
        MSIENFORCEUPGRADECOMPONENTRULES, 
        
        /// <summary>
        /// <c>PRIMARYFOLDER</c>: Contains the name of the directory in which the installer will set the current working directory when doing a Change or Remove install.
        /// </summary>
        PRIMARYFOLDER, 

        /// <summary>
        /// <c>Privileged</c>: Allows the installation of patches for managed per-user applications.
        /// </summary>
        Privileged,
    
        /// <summary>
        /// <c>PROMPTROLLBACKCOST</c>: Allows the installation to continue in the event of insufficient disk space without user intervention.
        /// </summary>
        PROMPTROLLBACKCOST, 

        /// <summary>
        /// <c>REBOOT</c>: Allows the package to set a force or prompt for Reboot behavior or to specify a Force Reboot date.
        /// </summary>
        REBOOT, 
        
        /// <summary>
        /// <c>REBOOTPROMPT</c>: Allows a package setting the REBOOT property set to prompt (REBOOT="Prompt") to control the prompting.
        /// </summary>
        REBOOTPROMPT, 
        
        /// <summary>
        /// <c>ROOTDRIVE</c>: Specifies the default driven for the application installation.
        /// </summary>
        ROOTDRIVE, 
        
        /// <summary>
        /// <c>SEQUENCE</c>: Specifies a patch sequence number. Cannot be used with ALLPATCHES.
        /// </summary>
        SEQUENCE, 

        /// <summary>
        /// <c>SHORTFILENAMES</c>: Causes all file names marked for long file names to be rewritten into short file names (the 8.3 form).
        /// </summary>
        SHORTFILENAMES, 

        /// <summary>
        /// <c>TRANSFORMS</c>: Specifies the transforms applied to a product.
        /// </summary>
        TRANSFORMS, 

        /// <summary>
        /// <c>TRANSFORMSATSOURCE</c>: Forces a transform to be read from source. Ignores installed transform list.
        /// </summary>
        TRANSFORMSATSOURCE,
        
        /// <summary>
        /// <c>TRANSFORMSSECURE</c>: Specifies that the transform list will be cached under the LocalPackage exclusively for a per-machine installation.
        /// </summary>
        TRANSFORMSSECURE
    }
}
