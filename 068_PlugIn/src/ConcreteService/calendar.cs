/*
 * Holds fixed configuration values and two simple data records. The DirectoryDesigner constructor
 * sets the numeric identifiers, three unsigned values, ForceReg and LicenseMode once. Each of its
 * properties only returns a readonly field. ProcessCollection carries five contact strings and
 * EditorStack carries a pair of counts. Both are mutable holders whose setters store any value
 * without checks.
 */
using System.Diagnostics;

namespace PlugIn.ConcreteService
{
    internal class DirectoryDesigner
    {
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

        [DebuggerStepThrough]
        internal DirectoryDesigner()
        {
            // These values are fixed here. There is no constructor parameter or setter, so they
            // cannot change after construction.
            customerId = 5099;
            productId = 100;
            x = 100u;
            y = 700u;
            z = 300u;
            forceReg = false;
            // The mode string comes from DirectoryList.RegisterOptions with the argument 111
            // rather than from a literal.
            licenseMode = DirectoryList.RegisterOptions(111);
        }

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
        /// The explicit values 0 to 3 keep the integer mapping stable if the members are reordered,
        /// which matters wherever these values are stored or compared as numbers.
        /// </summary>
        internal enum ContextInfo
        {
            Internet = 0,
            Relay = 1,
            LanDaemon = 2,
            Passive = 3
        }
    }

    internal class ProcessCollection
    {
        private string firstName;
        private string lastName;
        private string companyName;
        private string email;
        private string telephone;

        public ProcessCollection()
        {
        }

        /// <summary>
        /// The setters accept null or empty strings, and no trimming or format check is applied.
        /// </summary>
        internal string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        internal string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        internal string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        internal string Email
        {
            get { return email; }
            set { email = value; }
        }

        internal string Telephone
        {
            get { return telephone; }
            set { telephone = value; }
        }
    }

    internal class EditorStack
    {
        private int max;
        private int available;

        public EditorStack()
        {
        }

        /// <summary>
        /// Max and Available start at 0 and are set independently. Nothing here keeps Available
        /// between 0 and Max.
        /// </summary>
        internal int Max
        {
            get { return max; }
            set { max = value; }
        }

        internal int Available
        {
            get { return available; }
            set { available = value; }
        }
    }
}
