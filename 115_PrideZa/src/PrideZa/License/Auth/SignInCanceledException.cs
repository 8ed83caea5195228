using System;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Representation of sign-in which was canceled by user.
    /// </summary>
    public class SignInCanceledException : Exception
    {
        /// <summary>
        /// Ctor of <see cref="SignInCanceledException"/>. 
        /// </summary>
        public SignInCanceledException() : base("Sign-in was canceled by user!")
        {
        }

    }
}
