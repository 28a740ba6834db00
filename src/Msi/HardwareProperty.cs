namespace Sage.Installation.Msi
{
    /// <summary>
    /// Hardware or platform-related information.
    /// </summary>
    public enum HardwareProperty
    {
        /// <summary>
        /// 1 if the installation package is running on a DEC alpha processor.
        /// </summary>
        Alpha,

        /// <summary>
        /// Size, in pixels, of the border around the caption bars.
        /// </summary>
        BorderSide,

        /// <summary>
        /// Size, in pixels, of the top border around the window.
        /// </summary>
        BorderTop,

        /// <summary>
        /// Height of the normal caption area, in pixels.
        /// </summary>
        CaptionHeight,

        /// <summary>
        /// Size of the logical palette size.
        /// </summary>
        /// <remarks>
        /// Not valid on 64-bit platforms.
        /// </remarks>
        ColorBits,

        /// <summary>
        /// 1 if the installation package is running on an Intel-compatible processor.
        /// </summary>
        Intel,

        /// <summary>
        /// 1 if the installation package is running on 64-bit Intel processor.
        /// </summary>
        Intel64,

        /// <summary>
        /// 1 if the installation package is running on an Intel 64 or AMD 64-bit processor. 
        /// </summary>
        Msix64,

        /// <summary>
        /// Size, in megabytes, of the physical memory on computer.
        /// </summary>
        PhysicalMemory,

        /// <summary>
        /// Number of pixels across the width of the screen.
        /// </summary>
        ScreenX,

        /// <summary>
        /// Number of pixels across the height of the screen.
        /// </summary>
        ScreenY,

        /// <summary>
        /// Height of the window title font characters, in pixels.
        /// </summary>
        TextHeight,

        /// <summary>
        /// Size, in megabytes, of the virtual memory on computer.
        /// </summary>
        VirtualMemory,
    }
}
