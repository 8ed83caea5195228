/*
 * Carries a user name, password, IP text and integer port as mutable properties over private
 * fields, with no checks on the values that are set.
 */
namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// User name, password, IP address and port.
    /// </summary>
    internal class DialogSet
    {
        private string mPassword;
        private string mUsername;
        private string mIP;
        private int mPort;

        internal string Password { get { return mPassword; } set { mPassword = value; } }
        internal string Username { get { return mUsername; } set { mUsername = value; } }
        internal string IP { get { return mIP; } set { mIP = value; } }
        /// <summary>
        /// Port takes any int, so zero or negative values are stored as given.
        /// </summary>
        internal int Port { get { return mPort; } set { mPort = value; } }
    }
}
