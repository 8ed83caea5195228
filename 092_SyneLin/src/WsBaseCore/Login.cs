namespace SyneLin.WsBaseCore
{
    /// <summary>
    /// Login credentials held exactly as assigned. Neither property trims, checks or rejects null.
    /// </summary>
    internal class Resource
    {
        private string password;
        private string username;

        public Resource()
        {
        }

        internal string Password
        {
            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.password;
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.password = value;
            }
        }

        internal string Username
        {
            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.username;
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.username = value;
            }
        }
    }

    /// <summary>
    /// Proxy endpoint together with the credentials used to sign in to it. The values are stored as
    /// given.
    /// </summary>
    internal class TreeNodeLoader
    {
        private string password;
        private string username;
        private string ip;
        private int port;

        public TreeNodeLoader()
        {
        }

        internal string Password
        {
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.password;
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.password = value;
            }
        }

        internal string Username
        {
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.username;
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.username = value;
            }
        }

        /// <summary>
        /// The address is kept as text and is never parsed here.
        /// </summary>
        internal string IP
        {
            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.ip;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.ip = value;
            }
        }

        /// <summary>
        /// Port is 0 until it is set. No range check is applied, so any int value is stored.
        /// </summary>
        internal int Port
        {
            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.port;
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.port = value;
            }
        }
    }
}
