/*
 * Sends operation timing and outcome metrics to Amazon CloudWatch through one client built from
 * explicit credentials and kept for the reporter's lifetime. A success produces one request with
 * two data points: the duration in milliseconds and a count of 1. A failure produces a request
 * with a single count of 1. Metric names join the caller's performance id with a suffix taken from
 * OperationPerfEntry member names, and the caller's namespace groups them.
 */
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;

using System;
using System.Threading.Tasks;

namespace PrideZa.Diagnostics.Internal;

public class IdeaCloudWatchPerformanceReporter : IIdeaPerformanceReporter, IDisposable
{
    private readonly AmazonCloudWatchClient amazonCloudWatchClient;

    private bool disposedValue;

    public IdeaCloudWatchPerformanceReporter(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
    {
        this.amazonCloudWatchClient = new AmazonCloudWatchClient(awsAccessKeyId, awsSecretAccessKey, region);
    }

    public async Task ReportOperationDurationAsync(string operationNamespace, string performanceId, TimeSpan duration)
    {
        // Zero is accepted; only negative spans throw, before any request is built.
        if (duration.Ticks < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(duration), "Duration cannot be negative.");
        }

        MetricDatum metricDatumDuration = new()
        {
            MetricName = performanceId + nameof(OperationPerfEntry.Duration),
            Unit = StandardUnit.Milliseconds,
            Value = duration.TotalMilliseconds
        };

        MetricDatum metricDatumSuccess = new()
        {
            MetricName = performanceId + nameof(OperationPerfEntry.Success),
            Unit = StandardUnit.Count,
            Value = 1,
        };

        // Both data points go in one call, so the duration and the success count are published
        // together.
        PutMetricDataRequest putMetricDataRequest = new()
        {
            MetricData =
            [
                metricDatumDuration,
                metricDatumSuccess
            ],
            Namespace = operationNamespace,
        };

        await amazonCloudWatchClient.PutMetricDataAsync (putMetricDataRequest);

    }

    public async Task ReportOperationFailureAsync(string operationNamespace, string performanceId)
    {
        MetricDatum metricDatumFailure = new()
        {
            MetricName = performanceId + nameof(OperationPerfEntry.Failure),
            Unit = StandardUnit.Count,
            Value = 1
        };

        PutMetricDataRequest putMetricDataRequest = new()
        {
            MetricData =
            [
                metricDatumFailure
            ],
            Namespace = operationNamespace,
        };

        await amazonCloudWatchClient.PutMetricDataAsync(putMetricDataRequest);
    }

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes every Dispose call after the first do nothing.
        if (!disposedValue)
        {
            if(disposing)
            {
                // The client is released only on the explicit disposing path.
                amazonCloudWatchClient.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
