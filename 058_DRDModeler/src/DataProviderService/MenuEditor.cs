namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Licensing and daemon connection settings. Product, customer and the X, Y and Z values are
    /// fixed at construction and cannot change afterwards.
    /// </summary>
    internal class MenuEditor
    {

        private readonly bool forceReg = false;
        private readonly string licenseMode = PartitionContext.GenerateStream(111);
        private readonly string clientId;
        private readonly string daemonIp;
        private readonly string daemonPort;
        private readonly string daemonUser;
        private readonly string daemonPass;
        /// <summary>
        /// The product and customer IDs are fixed constants, not read from configuration.
        /// </summary>
        private readonly int productID = 100;
        private readonly int customerID = 5099;
        private readonly uint x = 100;
        private readonly uint y = 700;
        private readonly uint z = 300;

        /// <summary>
        /// How the licence is reached. The numeric values are explicit, so keep them stable if they
        /// are ever stored or compared as integers.
        /// </summary>
        internal enum StreamLoader
        {
            Internet = 0,
            Relay = 1,
            LanDaemon = 2,
            Passive = 3
        }

        internal bool ForceReg => forceReg;

        internal string ClientID => clientId;

        internal string LicenseMode => licenseMode;

        /// <summary>
        /// Gets the IP address of the data daemon.
        /// </summary>
        internal string DaemonIP => daemonIp;

        /// <summary>
        /// Gets the port of the data daemon.
        /// </summary>
        internal string DaemonPort => daemonPort;

        /// <summary>
        /// Gets the user of the data daemon.
        /// </summary>
        internal string DaemonUser => daemonUser;

        /// <summary>
        /// Gets the password of the data daemon.
        /// </summary>
        internal string DaemonPass => daemonPass;

        /// <summary>
        /// Gets the customer ID.
        /// </summary>
        internal int CustomerID => customerID;

        internal int ProductID => productID;

        /// <summary>
        /// Gets the X value.
        /// </summary>
        internal uint X => x;

        /// <summary>
        /// Gets the Y value.
        /// </summary>
        internal uint Y => y;

        /// <summary>
        /// Gets the Z value.
        /// </summary>
        internal uint Z => z;
    }
}
