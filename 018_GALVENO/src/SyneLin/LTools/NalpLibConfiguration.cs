/*
 * Fixed license-library settings. The constructor sets mode "Internet", ForceReg false, zero
 * customer and product IDs, and X, Y, Z to 100, 700 and 300, matching the X, Y, Z parameters of
 * AppUtils.CalculateSecurityOffSet.
 */
namespace SyneLin.LTools
{
    internal class NalpLibConfiguration
    {
        internal enum LicenseModes
        {
            Internet,
            Relay,
            LanDaemon,
            Passive,
        }

        internal NalpLibConfiguration()
        {
            CustomerID = 0;
            ProductID = 0;
            X = 100;
            Y = 700;
            Z = 300;
            ForceReg = false;
            LicenseMode = "Internet";
        }

        /// <summary>
        /// The properties are get-only, so only the constructor can set them; ClientID and the
        /// Daemon properties are never assigned and stay null.
        /// </summary>
        internal bool ForceReg { get; }

        internal string ClientID { get; }

        internal string LicenseMode { get; }

        internal string DaemonIP { get; }

        internal string DaemonPort { get; }

        internal string DaemonUser { get; }

        internal string DaemonPass { get; }

        internal int CustomerID { get; }

        internal int ProductID { get; }

        internal uint X { get; }

        internal uint Y { get; }

        internal uint Z { get; }
    }
}
