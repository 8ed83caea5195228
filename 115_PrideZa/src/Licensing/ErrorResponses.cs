/*
 * Turns failed HTTP responses from the license server into exceptions that carry details read from
 * the JSON error body. EnsureSuccessAsync is the entry point: it runs its status check inside
 * ExecuteWithRetryAsync, which hands any exception to HandleErrorResponseAsync before rethrowing
 * it. HandleErrorResponseAsync first replaces the exception with UnauthorizedTokenException on
 * status 401. For 400 and 423 it reads the body with ReadErrorResponse or ReadLicenseErrorResponse
 * and copies its fields into Exception.Data through the Attach methods. A 400 body naming a token
 * error becomes an InvalidTokenRecoveryException, and other bodies that carry a message become a
 * return-value exception.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;

    using PrideZa.Diagnostics;
    using PrideZa.License.Exceptions;
    using PrideZa.License.Tools;
    using PrideZa.License.Auth;

    internal static class ErrorResponses
    {

        /// <summary>
        /// The <see cref="IIdeaLogger"/> implementation used for diagnostic logging of license handling.
        /// </summary>
        private static readonly IIdeaLogger logger = Factory.SyneLinLoggerFactory.CreateSilent();

        #region Error responses

        /// <summary>
        /// EnsureSuccessAsync treats values 1 through 5 as token errors by testing one contiguous
        /// range, so a value added outside 1..5 would not be treated as a token error.
        /// </summary>
        public enum ErrorType
        {

            Undefined = 0,
            TokenWasNull = 1,
            InvalidTokenSignature = 2,
            InvalidTokenUser = 3,
            TokenExpired = 4,
            TokenWasAlreadyUsed = 5,
        }

        /// <summary>
        /// Shape of the JSON body for status 400; the JsonPropertyName attributes take precedence
        /// over the camel-case policy passed at deserialisation, and name matching is
        /// case-sensitive by default.
        /// </summary>
        public class ErrorResponse
        {
            [JsonPropertyName("errorType")]
            public string? ErrorType { get; set; }

            [JsonPropertyName("errorMessage")]
            public string? ErrorMessage { get; set; }
        }

        /// <summary>
        /// Shape of the JSON body for status 423; FailedFeatures is flattened to one
        /// comma-separated string whenever it is logged or attached.
        /// </summary>
        public class LicenseErrorResponse
        {
            [JsonPropertyName("message")]
            public string? Message { get; set; }

            [JsonPropertyName("deviceResponseError")]
            public string? DeviceResponseError { get; set; }

            [JsonPropertyName("failedFeatures")]
            public List<string>? FailedFeatures { get; set; }
        }

        #endregion

        #region Methods to check HttpResponse Exceptions  

        /// <summary>
        /// Returns null instead of throwing when there is no content, when the content can't be
        /// read, or when it isn't JSON of this shape; both catch levels only log.
        /// </summary>
        public static async Task<ErrorResponse?> ReadErrorResponse(HttpResponseMessage response)
        {
            if (response.Content == null)
            {
                return null;
            }

            try
            {
                string strResponse = await response.Content.ReadAsStringAsync();

                try
                {
                    logger.LogTrace("ReadErrorResponse content {Content}.", strResponse);
                    // A body that is the literal JSON null deserialises to null, so the next line
                    // throws NullReferenceException, which the inner catch turns into a logged
                    // null result.
                    ErrorResponse error = JsonSerializer.Deserialize<ErrorResponse>(strResponse, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                    if (!string.IsNullOrEmpty(error.ErrorType))
                    {
                        logger.LogDebug("ReadErrorResponse errorType {ErrorType}.", error.ErrorType);
                    }

                    if (!string.IsNullOrEmpty(error.ErrorMessage))
                    {
                        logger.LogDebug("ReadErrorResponse errorMessage {ErrorMessage}.", error.ErrorMessage);
                    }

                    return error;
                }
                catch (Exception ex)
                {
                    logger.LogDebug("ReadErrorResponse could not parse {Content}: {Message}", strResponse, ex.Message);
                }
            }
            catch (Exception ex)
            {
                logger.LogDebug("ReadErrorResponse could not read the response content: {Message}", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Follows the same read, parse and log flow as ReadErrorResponse for the 423 body, with
        /// the same null results on every failure.
        /// </summary>
        public static async Task<LicenseErrorResponse?> ReadLicenseErrorResponse(HttpResponseMessage response)
        {
            if (response.Content == null)
            {
                return null;
            }

            try
            {
                string strResponse = await response.Content.ReadAsStringAsync();

                try
                {
                    logger.LogTrace("ReadLicenseErrorResponse content {Content}.", strResponse);
                    LicenseErrorResponse error = JsonSerializer.Deserialize<LicenseErrorResponse>(strResponse, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                    if (!string.IsNullOrEmpty(error.Message))
                    {
                        logger.LogDebug("ReadLicenseErrorResponse message {Message}.", error.Message);
                    }

                    if (!string.IsNullOrEmpty(error.DeviceResponseError))
                    {
                        logger.LogDebug("ReadLicenseErrorResponse deviceResponseError {DeviceResponseError}.", error.DeviceResponseError);
                    }

                    // An empty list still counts as present here and logs as an empty string.
                    if (error.FailedFeatures != null)
                    {
                        logger.LogDebug("ReadLicenseErrorResponse failedFeatures {FailedFeatures}.", string.Join(", ", error.FailedFeatures));
                    }

                    return error;
                }
                catch (Exception ex)
                {
                    logger.LogDebug("ReadLicenseErrorResponse could not parse {Content}: {Message}", strResponse, ex.Message);
                }
            }
            catch (Exception ex)
            {
                logger.LogDebug("ReadLicenseErrorResponse could not read the response content: {Message}", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Copies non-empty fields into exception.Data. The indexer assignment replaces any earlier
        /// value under the same key, so attaching twice doesn't throw. That happens when
        /// EnsureSuccessAsync attaches and HandleErrorResponseAsync then attaches again.
        /// </summary>
        public static void AttachErrorResponse(this Exception exception, ErrorResponse? errorResponse)
        {
            if (errorResponse != null)
            {
                if (!string.IsNullOrEmpty(errorResponse.ErrorType))
                {
                    exception.Data["ErrorType"] = errorResponse.ErrorType;
                }

                if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
                {
                    exception.Data["ErrorMessage"] = errorResponse.ErrorMessage;
                }
            }
        }

        /// <summary>
        /// Message goes under the same ErrorMessage key that AttachErrorResponse uses, so one key
        /// serves both statuses; an empty FailedFeatures list is stored as an empty string.
        /// </summary>
        public static void AttachLicenseErrorResponse(this Exception exception, LicenseErrorResponse? licenseError)
        {
            if (licenseError != null)
            {
                if (!string.IsNullOrEmpty(licenseError.Message))
                {
                    exception.Data["ErrorMessage"] = licenseError.Message;
                }

                if (!string.IsNullOrEmpty(licenseError.DeviceResponseError))
                {
                    exception.Data["HttpResponseContentDeviceErrorMessage"] = licenseError.DeviceResponseError;
                }

                if (licenseError.FailedFeatures != null)
                {
                    exception.Data["HttpResponseContentFailedFeatures"] = string.Join(", ", licenseError.FailedFeatures);
                }
            }
        }

        /// <summary>
        /// A 401 answer means the server no longer accepts the user's tokens: that is thrown in
        /// place of the exception, which becomes its inner exception.
        /// </summary>
        public static Task TryThrowUnauthorizedFromResponseAsync(this Exception exception, HttpResponseMessage? response)
        {
            // The method isn't async, so the throw leaves from the call itself rather than through
            // the returned task; a null response never throws.
            if (response?.StatusCode == HttpStatusCode.Unauthorized)
            {
                logger.LogDebug("Request was unauthorized, throwing UnauthorizedTokenException.");
                throw new UnauthorizedTokenException(exception);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The 401 check runs first, so an unauthorized exception is never enriched. After it, only
        /// 400 and 423 get body details, and every other status leaves the exception unchanged.
        /// </summary>
        public static async Task HandleErrorResponseAsync(this Exception exception, HttpResponseMessage? response)
        {
            await exception.TryThrowUnauthorizedFromResponseAsync(response);

            if (response is null)
            {
                return;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                ErrorResponse? error = await ReadErrorResponse(response);
                exception.AttachErrorResponse(error);
            }

            // The two status checks exclude each other, so at most one body reader runs per call.
            if (response.StatusCode == (HttpStatusCode)423)
            {
                LicenseErrorResponse? licenseError = await ReadLicenseErrorResponse(response);
                exception.AttachLicenseErrorResponse(licenseError);
            }
        }

        /// <summary>
        /// Runs operation once. On any exception, HandleErrorResponseAsync enriches it or replaces
        /// it with UnauthorizedTokenException; otherwise the bare throw rethrows the caught
        /// exception with its stack intact.
        /// </summary>
        public static async Task ExecuteWithRetryAsync(Func<Task> operation, HttpResponseMessage response)
        {
            try
            {
                await operation();
            }
            catch (Exception ex)
            {
                await ex.HandleErrorResponseAsync(response);
                throw;
            }
        }

        /// <summary>
        /// Returns the same response for a 2xx status so calls can chain. The lambda throws for
        /// every failure status, and ExecuteWithRetryAsync post-processes whatever it throws,
        /// including the exceptions created inside it.
        /// </summary>
        public static async Task<HttpResponseMessage> EnsureSuccessAsync(this HttpResponseMessage response)
        {
            await ExecuteWithRetryAsync(async () =>
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // The body is read before EnsureSuccessStatusCode throws so its details are at
                    // hand in the catch; HandleErrorResponseAsync reads it again later for the
                    // exception it receives.
                    ErrorResponse? error = await ReadErrorResponse(response);
                    try
                    {
                        response.EnsureSuccessStatusCode();
                    }
                    catch (Exception ex)
                    {
                        ex.AttachErrorResponse(error);
                        ErrorType tokenType = ErrorType.Undefined;

                        if (error is not null)
                        {
                            try
                            {
                                // Enum.Parse accepts a member name or a number. "TokenExpired"
                                // gives 4, "4" also gives 4, and "99" gives an unnamed value 99
                                // that the range check rejects. A null or unknown name throws, the
                                // empty catch swallows it, and tokenType stays Undefined.
                                tokenType = (ErrorType)Enum.Parse(typeof(ErrorType), error.ErrorType);
                            }
                            catch
                            {
                            }
                        }

                        // Example: tokenType 4 passes 1 <= 4 <= 5. Undefined (0) fails, which also
                        // ensures error is non-null inside this branch.
                        if (tokenType >= ErrorType.TokenWasNull && tokenType <= ErrorType.TokenWasAlreadyUsed)
                        {
                            logger.LogDebug("Throwing InvalidTokenRecoveryException with {TokenType}.", error.ErrorType);
                            // this exception triggeres recovery
                            throw new InvalidTokenRecoveryException(error.ErrorMessage ?? "error was null", InvalidTokenRecoveryType.NoAction, ex);
                        }

                        // Any other 400 body with a message becomes a return-value exception
                        // carrying that message, with the HTTP exception as its inner exception.
                        if (error is not null)
                        {
                            if (!string.IsNullOrEmpty(error.ErrorMessage))
                            {
                                logger.LogDebug("Request was rejected by the License Server (errorMessage {ErrorMessage}).", error.ErrorMessage);
                                throw new WibuReturnValueException(error.ErrorMessage, ex);
                            }
                        }

                        // Reached when the body was missing, unparsable or had no message; the
                        // original HttpRequestException is rethrown with whatever Data was already
                        // attached.
                        logger.LogInformation("Re-throwing original exception as InvalidTokenRecoveryException could not be thrown.");
                        throw;
                    }
                }
                else if (response.StatusCode == (HttpStatusCode)423)
                {
                    // The 423 body is likewise read before EnsureSuccessStatusCode throws, so the
                    // catch below can attach it.
                    LicenseErrorResponse? quotaError = await ReadLicenseErrorResponse(response);
                    try
                    {
                        response.EnsureSuccessStatusCode();
                    }
                    catch (Exception ex)
                    {
                        ex.AttachLicenseErrorResponse(quotaError);
                        if (quotaError != null && !string.IsNullOrEmpty(quotaError.Message))
                        {
                            logger.LogDebug("Device was not authorized for use (action required, message {Message})", quotaError.Message);
                            throw new WibuReturnValueException(quotaError.Message, ex);
                        }

                        logger.LogInformation("Re-throwing original exception as the license error could not be parsed.");
                        throw;
                    }
                }

                // Covers every other status: a 2xx passes and the lambda completes, while a 401
                // throws here and HandleErrorResponseAsync turns it into
                // UnauthorizedTokenException.
                response.EnsureSuccessStatusCode();
            }, response);

            return response;
        }
        #endregion
    }
}
