using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace PrideZa.Common.HttpCorrelationId;

public static class CorrelationIdExtensions
{
	/// <summary>
	/// The header uses the AWS X-Ray trace id format.
	/// </summary>
	private static readonly string correlationIdHeaderName = "X-Amzn-Trace-Id";

	public static bool ContainsCorrelationId(this HttpRequestMessage request)
	{
		return request.Headers.Contains(correlationIdHeaderName);
	}

	public static string GenerateUniueCorrelationId()
	{
		// Keeps the first 24 hex digits of a GUID, so an id looks like "Root=1-6553f100-"
		// followed by 24 hex characters.
		string random = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 24);
		return $"Root=1-{DateTimeOffset.Now.ToUnixTimeSeconds().ToString("x8")}-{random}";
	}

	public static string EnrichWithUniqueCorrelationId(this HttpRequestMessage request)
	{
		string correlationId;
		if (!request.ContainsCorrelationId())
		{
			correlationId = GenerateUniueCorrelationId();
			request.Headers.Add(correlationIdHeaderName, correlationId);
		}
		else
		{
			correlationId = request.GetCorrelationId();
		}
		return correlationId;
	}

	public static string GetCorrelationId(this HttpRequestMessage request)
	{
		// Request message header doesn't have methods for direct retrieval of the value, so we have
		// to pull out values manually.
		if (request.Headers.Contains(correlationIdHeaderName))
		{
			IEnumerable<string> values = request.Headers.GetValues(correlationIdHeaderName);
			// Returns the first value if the header was added more than once.
			if (values.Count() > 0)
			{
				return values.First();
			}
		}

		// default
		return "";
	}

	public static string GetCorrelationId(this HttpResponseMessage response)
	{
		// Response message header doesn't have methods for direct retrieval of the value, so we have
		// to pull out values manually.
		IEnumerable<string> values;

		// GetValues throws when the header is absent, so the exception is caught and an empty
		// string returned.
		try
		{
			values = response.Headers.GetValues(correlationIdHeaderName);
			if (values.Count() > 0)
			{
				return values.First();
			}
		}
		catch (Exception)
		{
			// proceed
		}

		// default
		return "";
	}

	/// <summary>
	/// Handling of a response with not correct status code.
	/// Attach correlation id and return.
	/// </summary>
	public static async Task EnrichWithResponseDataWithCorrelationId(this Exception ex, HttpResponseMessage httpResponseMessage)
	{
		if (httpResponseMessage != null)
		{
			string correlationId = httpResponseMessage.GetCorrelationId();
			if (!String.IsNullOrEmpty(correlationId))
			{
				ex.Data["CorrelationId"] = correlationId;
			}
			if (httpResponseMessage.RequestMessage != null && httpResponseMessage.RequestMessage.Method != null && !String.IsNullOrEmpty(httpResponseMessage.RequestMessage.Method.ToString()))
			{
				ex.Data["HttpRequestMethod"] = httpResponseMessage.RequestMessage.Method.ToString();
			}
			if (httpResponseMessage.RequestMessage != null && httpResponseMessage.RequestMessage.RequestUri != null && !String.IsNullOrEmpty(httpResponseMessage.RequestMessage.RequestUri.ToString()))
			{
				ex.Data["HttpRequestUri"] = httpResponseMessage.RequestMessage.RequestUri.ToString();
			}

			// Both the numeric code, e.g. "404", and the name, e.g. "NotFound", are stored.
			ex.Data["HttpResponseStatusCode"] = ((int)httpResponseMessage.StatusCode).ToString();
			ex.Data["HttpResponseStatus"] = httpResponseMessage.StatusCode.ToString();
		}
		else
		{
			ex.Data["HttpResponse"] = "no response";
		}

		await Task.CompletedTask;
	}

	/// <summary>
	/// Helper async method which executes another async method and an catch exception encriching it with correlation id.
	/// </summary>
	/// <param name="action">Methods to wrap with correlation id exception catching.</param>
	/// <param name="httpResponseMessage">Http response which metadata is strapped to the thrown exception.</param>
	/// <exception cref="Exception">All not handled exception are rethrown after correlation id is attached</exception>
	public static async Task EnrichThrownExceptionWithCorrelationId(Func<Task> action, HttpResponseMessage httpResponseMessage)
	{
		try
		{
			await action();
		}
		catch (Exception ex)
		{
			await ex.EnrichWithResponseDataWithCorrelationId(httpResponseMessage);
			// Bare throw preserves the original stack trace after enrichment.
			throw;
		}
	}

	/// <summary>
	/// On a non-success status the thrown exception carries the correlation id and response
	/// details; on success the same response is returned.
	/// </summary>
	public static async Task<HttpResponseMessage> EnsureSuccessStatusCodeEnrichedWithCorrelationId(this HttpResponseMessage httpResponseMessage)
	{
		await EnrichThrownExceptionWithCorrelationId(async () =>
		{
			httpResponseMessage.EnsureSuccessStatusCode();
			await Task.CompletedTask;
		}, httpResponseMessage);

		return httpResponseMessage;
	}
}
