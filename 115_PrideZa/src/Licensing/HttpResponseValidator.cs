namespace Licensing
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// The check of a web service's answer under the names that 115's authentication client calls
    /// it by: <see cref="ErrorResponses"/> does the work.
    /// </summary>
    internal static class HttpResponseValidator
    {
        /// <summary>
        /// Runs the validation of an answer (<see cref="ErrorResponses.ExecuteWithRetryAsync"/>).
        /// </summary>
        public static Task ValidateAsync(Func<Task> operation, HttpResponseMessage response)
        {
            return ErrorResponses.ExecuteWithRetryAsync(operation, response);
        }

        /// <summary>
        /// Throws for an answer that is no success (<see cref="ErrorResponses.EnsureSuccessAsync"/>).
        /// </summary>
        public static Task<HttpResponseMessage> EnsureSuccessAsync(HttpResponseMessage response)
        {
            return ErrorResponses.EnsureSuccessAsync(response);
        }
    }
}
