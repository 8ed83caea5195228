namespace Licensing
{
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// The check of a web service's answer under the name that 115's seat API client calls it by.
    /// </summary>
    internal static class HttpResponseChecks
    {
        /// <summary>
        /// Throws for an answer that is no success (<see cref="ErrorResponses.EnsureSuccessAsync"/>).
        /// </summary>
        public static Task<HttpResponseMessage> EnsureSuccessAsync(HttpResponseMessage response)
        {
            return ErrorResponses.EnsureSuccessAsync(response);
        }
    }
}
