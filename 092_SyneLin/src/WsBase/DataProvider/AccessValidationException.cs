using System;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>Thrown when access to a project or its storage is refused; the service tells the user its message.</summary>
    public class AccessValidationException : Exception
    {
        public AccessValidationException(string message) : base(message)
        {
        }
    }
}
