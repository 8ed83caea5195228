namespace SyneLin.WsBase.WindowsTools
{
    /// <summary>Major versions of Windows that the program's Windows calls depend on.</summary>
    public enum OsMajorVersion
    {
        /// <summary>Windows Vista, 7, 8 and 8.1 (6.x); the Restart Manager is there from 6.0.</summary>
        Win6x = 6,
    }
}
