/*
 * Holds a username and password as plain mutable strings. Each property only reads and writes its
 * backing field, with no checks.
 */
using System.Security;

namespace GALVENO.PrestressUI
{
    /// <summary>internal class holds credentials</summary>
    internal class AssemblyScope
    {
        /// <summary>user password</summary>
        internal string Password { get => password; set => password = value; }
        string password;

        /// <summary>user Name</summary>
        internal string Username { get => username; set => username = value; }
        string username;
    }
}
