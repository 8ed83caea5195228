/*
 * Static holders shared by every service session in the process, such as the MPRL manager the
 * prestress service creates once.
 */
using SyneLin.MPRL;

namespace SyneLin.Prestressing
{
    public static class SharedServiceData
    {
        public static IMprlManager MprlManager { get; set; }

        public static string AppWorkingDir { get; set; }
    }
}
