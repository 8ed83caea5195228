using System;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Exception for situation when credentials provided by user were not accepted.
    /// </summary>
    public class UnauthorizedCredentialsException : Exception
    {
        /// <summary>
        /// Ctor of <see cref="UnauthorizedCredentialsException"/>.
        /// </summary>
        /// <param name="innerException">Eventual inner exception message</param>
        public UnauthorizedCredentialsException(Exception? innerException = null) : base("Authorization failed due to rejected credentials.", innerException)
        {
        }
    }
}
