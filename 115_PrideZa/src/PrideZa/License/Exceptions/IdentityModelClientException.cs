/*
 * Wraps a failed IdentityModel client request in an exception whose Data dictionary carries the
 * request context. A null or empty method is recorded as GET, and a null or empty address or
 * correlation id as "<null>", so every key is present.
 */
using IdentityModel;
using System;

namespace PrideZa.License.Exceptions
{
	public class IdentityModelClientException : Exception
	{
		public IdentityModelClientException(string message, string contextMessage, string requestMethod, string requestAddress, string requestCorrelationId, string responseError, Exception innerException) : base(message, innerException)
		{
			Data.Add("ContextMessage", contextMessage);
			Data.Add("HttpMethod", string.IsNullOrEmpty(requestMethod) ? HttpMethods.Get : requestMethod);
			Data.Add("Address", string.IsNullOrEmpty(requestAddress) ? "<null>" : requestAddress);
			Data.Add("RequestCorrelationId", string.IsNullOrEmpty(requestCorrelationId) ? "<null>" : requestCorrelationId);
			Data.Add("ResponseError", responseError);
		}
	}
}
