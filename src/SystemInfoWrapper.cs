using System;
using System.Runtime.InteropServices;

namespace Sage.Installation
{
    /// <summary>
    /// GetSystemInfo is reached only through static members; the constructor is protected.
    /// </summary>
    public class SystemInfoWrapper
    {
       /* Imports */

        // Summary.
        //    Takes a detailed look at the installed hardware on a given computer.
        //    MSDN Remarks: The GetSystemInfo function is used either with a 32-bit SYSTEM_INFO
        //    structure or a 64-bit SYSTEM_INFO structure. The file WinNT.h contains the definitions
        //    of both SYSTEM_INFO structures. Be sure to pass GetSystemInfo a pointer to the correct
        //    SYSTEM_INFO structure.
        [DllImport("kernel32.dll")] 
        public static extern void GetSystemInfo([MarshalAs(UnmanagedType.Struct)]ref SYSTEM_INFO lpSystemInfo);

        /* Methods */

        // Summary.
        //    Retrieves the SYSTEM_INFO structure describing the current computer.
        public static SYSTEM_INFO GetSystemInfo()
        {
            // The struct is passed by reference and filled in place by the native call.
            SYSTEM_INFO systemInfo = new SYSTEM_INFO();
            GetSystemInfo(ref systemInfo);
            return systemInfo;
        }

        /* Constructors */

        // Summary.
        //    Only derived classes may create instances; callers use the static members.
        protected SystemInfoWrapper()
        {
        }

        /* Structures */

        // Summary.
        //    Contains information about the current computer system. This includes the architecture
        //    and type of the processor, the number of processors in the system, the page size,
        //    and other such information.
        public struct SYSTEM_INFO
        {
            /// <summary>
            /// Fields are laid out sequentially, so their order must match the native SYSTEM_INFO,
            /// with the union first; the two addresses and the processor mask are pointer-sized.
            /// </summary>
            internal _PROCESSOR_INFO_UNION uProcessorInfo;
            public UInt32 dwPageSize;
            public UIntPtr lpMinimumApplicationAddress;
            public UIntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public UInt32 dwNumberOfProcessors;
            public UInt32 dwProcessorType;
            public UInt32 dwAllocationGranularity;
            public UInt16 dwProcessorLevel;
            public UInt16 dwProcessorRevision;
        };

        // Summary.
        //    Nested sub-structure of the larger SYSTEM_INFO structure, defined above.
        [StructLayout(LayoutKind.Explicit)]
        public struct _PROCESSOR_INFO_UNION
        {
            /// <summary>
            /// dwOemId and wProcessorArchitecture share offset 0, so on little-endian processors
            /// the low 16 bits of dwOemId are the architecture and wReserved covers the high 16.
            /// </summary>
            [FieldOffset(0)]
            internal UInt32 dwOemId;
            [FieldOffset(0)]
            internal UInt16 wProcessorArchitecture;
            [FieldOffset(2)]
            internal UInt16 wReserved;
        };

        /* Enumerations */

        // Summary.
        //    Values that specify the type of processor architecture used on a particular system.
        //    This information appears in the wProcessorArchitecture member of a SYSTEM_INFO structure.
        public enum ProcessorArchitecture
        {
            /// <summary>
            /// Values follow the Windows PROCESSOR_ARCHITECTURE constants; cast
            /// wProcessorArchitecture to this enum to compare, e.g. 9 is AMD64.
            /// </summary>
            Intel = 0,
            MIPS = 1,
            Alpha = 2,
            PPC = 3,
            SHX = 4,
            ARM = 5,
            IA64 = 6,
            Alpha64 = 7,
            MSIL = 8,
            AMD64 = 9,
            IA32OnWin64 = 10
        };
    }
}
