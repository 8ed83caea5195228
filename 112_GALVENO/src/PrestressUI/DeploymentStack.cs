/*
 * Holds one deployment's settings as read-only values fixed when the object is built: numeric
 * customer and product codes, three unsigned values, a registration flag and a license mode text.
 * Each field is exposed through a getter of matching name, and nothing changes any value
 * afterwards.
 */
namespace GALVENO.PrestressUI
{
    internal class DeploymentStack
    {
        /// <summary>
        /// Four scopes numbered 0 to 3; the class itself stores no value of this type.
        /// </summary>
        internal enum SymbolScope
        {
            Internet = 0,
            Relay = 1,
            LanDaemon = 2,
            Passive = 3
        }

        private readonly bool forceReg;

        private readonly string clientId;

        private readonly string licenseMode;

        private readonly string daemonIp;

        private readonly string daemonPort;

        private readonly string daemonUser;

        private readonly string daemonPass;

        private readonly int customerId;

        private readonly int productId;

        private readonly uint x;

        private readonly uint y;

        private readonly uint z;

        internal bool ForceReg => forceReg;

        internal string ClientID => clientId;

        internal string LicenseMode => licenseMode;

        internal string DaemonIP => daemonIp;

        internal string DaemonPort => daemonPort;

        internal string DaemonUser => daemonUser;

        internal string DaemonPass => daemonPass;

        internal int CustomerID => customerId;

        internal int ProductID => productId;

        internal uint X => x;

        internal uint Y => y;

        internal uint Z => z;

        /// <summary>
        /// forceReg is set to false, the same as its default, and licenseMode is the only value not
        /// fixed in this file, coming from PaneFactory.FindConfig with 92.
        /// </summary>
        internal DeploymentStack()
        {
            customerId = 5099;
            productId = 100;
            x = 100u;
            y = 700u;
            z = 300u;
            forceReg = false;
            licenseMode = PaneFactory.FindConfig(92);
        }
    }
}
