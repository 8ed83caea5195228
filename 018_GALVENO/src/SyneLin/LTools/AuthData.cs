/*
 * Plain holder pairing a username with a password, with no logic of its own.
 */
namespace SyneLin.LTools
{
    internal class AuthData
    {
        public AuthData()
        {
        }

        internal string Password { get; set; }

        internal string Username { get; set; }
    }
}
