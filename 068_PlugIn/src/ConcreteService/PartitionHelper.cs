/*
 * Holds fixed licensing settings behind read-only properties. The constructor sets the numeric
 * values and LicenseMode, and sets ForceReg to false. ClientID and the four daemon strings are
 * never assigned, so they return null. X, Y and Z share their names with the parameters of
 * BitmapConverter.CalculateSecurityOffSet.
 */
using System.Diagnostics;

namespace PlugIn.ConcreteService
{
    internal class PartitionHelper
    {
        /// <summary>
        /// Members take the default int values 0 to 3 in declaration order, so inserting one shifts
        /// every later value.
        /// </summary>
        internal enum DockingPaneSettings
        {
            //0
            Internet, 
            //1
            Relay, 
            //2
            LanDaemon, 
            //3
            Passive, 
        }

        private readonly bool uriHandle;
        private readonly string uriID;
        private readonly string currentLine;
        private readonly string lockEnabled;
        private readonly string captionEnabled;
        private readonly string activePath;
        private readonly string sessionHandle;
        private readonly int pathList;
        private readonly int parentOutput;
        private readonly uint address;
        private readonly uint captionList;
        private readonly uint activeFilter;
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal PartitionHelper()
        {
            // These numbers are fixed per build; with X=100, Y=700 and Z=300, an offset ranges
            // from 100 to 399.
            pathList = 5099;
            parentOutput = 100;
            address = 100;
            captionList = 700;
            activeFilter = 300;
        
            uriHandle = false;
            // The mode string is produced at construction and cannot change afterwards.
            currentLine = DomainResolver.SelectOptions(92);
        }

        internal bool ForceReg
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => uriHandle;
        }

        /// <summary>
        /// Returns null, because nothing in the constructor sets this field.
        /// </summary>
        internal string ClientID 
        { 
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => uriID; 
        }

        internal string LicenseMode
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => currentLine;
        }

        internal string DaemonIP
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => lockEnabled;
        }

        internal string DaemonPort
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => captionEnabled;
        }

        internal string DaemonUser
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => activePath;
        }

        internal string DaemonPass
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => sessionHandle;
        }

        internal int CustomerID
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => pathList;
        }

        internal int ProductID
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => parentOutput;
        }

        internal uint X
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => address;
        }

        internal uint Y
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => captionList;
        }

        internal uint Z
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get => activeFilter;
        }
    }
}
