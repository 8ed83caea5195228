using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// License and daemon settings. Only the IDs, the X/Y/Z constants and the license mode are
    /// assigned. The other fields keep their defaults: null, or false for forceReg.
    /// </summary>
    internal class OutlineList
    {
        
        internal enum ContextToken
        {
            Internet,
            Relay,
            LanDaemon,
            Passive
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

        [DebuggerNonUserCode, DebuggerStepThrough]
        internal OutlineList() {
            customerId = 5099;
            productId = 100;
            // These fit CalculateSecurityOffSet, where the result lies in X .. X+Z-1, that is 100
            // .. 399.
            x = 100u;
            y = 700u;
            z = 300u;
            forceReg = false;
            
            // The license mode is read from the string table at a fixed offset, so it depends on
            // the table's layout.
            licenseMode = OutlineInfo.DisconnectReference(0x6f);
            
        }

        internal bool ForceReg
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return forceReg;
            }
        }

        internal string ClientID
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return clientId;
            }
        }

        internal string LicenseMode
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return licenseMode;
            }

        }

        internal string DaemonIP
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return daemonIp;
            }
            
        }

        internal string DaemonPort
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return daemonPort;
            }
            
        }
        internal string DaemonUser
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return daemonUser;
            }
            
        }

        internal string DaemonPass
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return daemonPass;
            }
            
        }

        internal int CustomerID
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return customerId;
            }
        }

        internal int ProductID
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return productId;
            }
        }

        internal uint X
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return x;
            }
        }

        internal uint Y
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return y;
            }
        }

        internal uint Z
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return z;
            }
        }
    }
}
