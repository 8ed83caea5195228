/*
 * Declares three plain data holders with only auto-properties and no checks: process counts, a
 * username and password pair, and proxy address and credentials.
 */
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Threading;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Timers;
using Timer=System.Timers.Timer;
namespace SyneLin.LTools
{
    internal class Processes
    {
        internal int Max { get; set; }
        /// <summary>
        /// Nothing here keeps Available at or below Max or above zero.
        /// </summary>
        internal int Available { get; set; }
    }

    internal class AuthData
    {
        internal string Password { get; set; }
        internal string Username { get; set; }
    }

    internal class Proxy
    {
        internal string Password { get; set; }
        internal string Username { get; set; }
        internal string IP { get; set; }
        /// <summary>
        /// Port is a plain int, so any value, including zero or negative, is accepted.
        /// </summary>
        internal int Port { get; set; }
    }
}
