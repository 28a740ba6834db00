namespace Sage.Installation.Msi
{
    /// <summary>
    /// Result codes of the Windows Installer API. Each name is also the key of its text in the
    /// MsiError resource, and each value is the Windows error code of that name.
    /// </summary>
    public enum MsiError : uint
    {
        Success = 0,                        // ERROR_SUCCESS
        NoError = 0,                        // NO_ERROR
        FileNotFound = 2,                   // ERROR_FILE_NOT_FOUND
        AccessDenied = 5,                   // ERROR_ACCESS_DENIED
        InvalidHandle = 6,                  // ERROR_INVALID_HANDLE
        NotEnoughMemory = 8,                // ERROR_NOT_ENOUGH_MEMORY
        InvalidData = 13,                   // ERROR_INVALID_DATA
        OutOfMemory = 14,                   // ERROR_OUTOFMEMORY
        InvalidParameter = 87,              // ERROR_INVALID_PARAMETER
        OpenFailed = 110,                   // ERROR_OPEN_FAILED
        DiskFull = 112,                     // ERROR_DISK_FULL
        CallNotImplemented = 120,           // ERROR_CALL_NOT_IMPLEMENTED
        BadPathName = 161,                  // ERROR_BAD_PATHNAME
        NoData = 232,                       // ERROR_NO_DATA
        MoreData = 234,                     // ERROR_MORE_DATA
        NoMoreItems = 259,                  // ERROR_NO_MORE_ITEMS
        Directory = 267,                    // ERROR_DIRECTORY
        FileInvalid = 1006,                 // ERROR_FILE_INVALID
        AppHelpBlock = 1259,                // ERROR_APPHELP_BLOCK
        InstallServiceFailure = 1601,       // ERROR_INSTALL_SERVICE_FAILURE
        InstallUserExit = 1602,             // ERROR_INSTALL_USEREXIT
        InstallFailure = 1603,              // ERROR_INSTALL_FAILURE
        InstallSuspend = 1604,              // ERROR_INSTALL_SUSPEND
        UnknownProduct = 1605,              // ERROR_UNKNOWN_PRODUCT
        UnknownFeature = 1606,              // ERROR_UNKNOWN_FEATURE
        UnknownComponent = 1607,            // ERROR_UNKNOWN_COMPONENT
        UnknownProperty = 1608,             // ERROR_UNKNOWN_PROPERTY
        InvalidHandleState = 1609,          // ERROR_INVALID_HANDLE_STATE
        BadConfiguration = 1610,            // ERROR_BAD_CONFIGURATION
        IndexAbsent = 1611,                 // ERROR_INDEX_ABSENT
        InstallSourceAbsent = 1612,         // ERROR_INSTALL_SOURCE_ABSENT
        InstallPackageVersion = 1613,       // ERROR_INSTALL_PACKAGE_VERSION
        ProductUninstalled = 1614,          // ERROR_PRODUCT_UNINSTALLED
        BadQuerySyntax = 1615,              // ERROR_BAD_QUERY_SYNTAX
        InvalidField = 1616,                // ERROR_INVALID_FIELD
        InstallAlreadyRunning = 1618,       // ERROR_INSTALL_ALREADY_RUNNING
        InstallPackageOpenFailed = 1619,    // ERROR_INSTALL_PACKAGE_OPEN_FAILED
        InstallPackageInvalid = 1620,       // ERROR_INSTALL_PACKAGE_INVALID
        InstallUIFailure = 1621,            // ERROR_INSTALL_UI_FAILURE
        InstallLogFailure = 1622,           // ERROR_INSTALL_LOG_FAILURE
        InstallLanguageUnsupported = 1623,  // ERROR_INSTALL_LANGUAGE_UNSUPPORTED
        InstallTransformFailure = 1624,     // ERROR_INSTALL_TRANSFORM_FAILURE
        InstallPackageRejected = 1625,      // ERROR_INSTALL_PACKAGE_REJECTED
        FunctionNotCalled = 1626,           // ERROR_FUNCTION_NOT_CALLED
        FunctionFailed = 1627,              // ERROR_FUNCTION_FAILED
        InvalidTable = 1628,                // ERROR_INVALID_TABLE
        DatatypeMismatch = 1629,            // ERROR_DATATYPE_MISMATCH
        UnsupportedType = 1630,             // ERROR_UNSUPPORTED_TYPE
        CreateFailed = 1631,                // ERROR_CREATE_FAILED
        InstallTempUnwritable = 1632,       // ERROR_INSTALL_TEMP_UNWRITABLE
        InstallPlatformUnsupported = 1633,  // ERROR_INSTALL_PLATFORM_UNSUPPORTED
        InstallNotUsed = 1634,              // ERROR_INSTALL_NOTUSED
        PatchPackageOpenFailed = 1635,      // ERROR_PATCH_PACKAGE_OPEN_FAILED
        PatchPackageInvalid = 1636,         // ERROR_PATCH_PACKAGE_INVALID
        PatchPackageUnsupported = 1637,     // ERROR_PATCH_PACKAGE_UNSUPPORTED
        ProductVersion = 1638,              // ERROR_PRODUCT_VERSION
        InvalidCommandLine = 1639,          // ERROR_INVALID_COMMAND_LINE
        InstallRemoteDisallowed = 1640,     // ERROR_INSTALL_REMOTE_DISALLOWED
        SuccessRebootInitiated = 1641,      // ERROR_SUCCESS_REBOOT_INITIATED
        PatchTargetNotFound = 1642,         // ERROR_PATCH_TARGET_NOT_FOUND
        InstallTransformRejected = 1644,    // ERROR_INSTALL_TRANSFORM_REJECTED
        InstallRemoteProhibited = 1645,     // ERROR_INSTALL_REMOTE_PROHIBITED
        InvalidDataType = 1804,             // ERROR_INVALID_DATATYPE
        BadUserName = 2202,                 // ERROR_BAD_USERNAME
        SucessRebootRequired = 3010,        // ERROR_SUCCESS_REBOOT_REQUIRED
        E_Fail = 0x80004005                 // E_FAIL
    }
}
