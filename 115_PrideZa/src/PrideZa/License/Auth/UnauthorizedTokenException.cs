using System;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Exception for situation when both JWT and Refresh tokens are rejected.
    /// </summary>
    public class UnauthorizedTokenException : Exception
    {
        /// <summary>
        /// Ctor of <see cref="UnauthorizedTokenException"/>.
        /// </summary>
        /// <param name="innerException">Eventual inner exception message</param>
        public UnauthorizedTokenException(Exception? innerException = null) : base("Cached credentials were rejected due to expiration or revocation.", innerException)
        {
        }
    }
}
