using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Plain holder for a server's connection credentials and endpoint.
    /// </summary>
    internal class ActionType
    {
        /// <summary>
        /// Stored as given, with no validation or encoding.
        /// </summary>
        internal string Password
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return password;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set
            {
                password = value;
            }
        }

        internal string Username
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return username;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                username = value;
            }
        }

        internal string IP
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return ip;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set
            {
                ip = value;
            }
        }

        /// <summary>
        /// No range check is made. Values outside 0 to 65535 are kept unchanged.
        /// </summary>
        internal int Port
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return port;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                port = value;
            }
        }

        private string password;
        private string username;
        private string ip;
        private int port;
    }
}
