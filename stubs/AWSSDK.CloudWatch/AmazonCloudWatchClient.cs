// Stand-in for the AWS SDK's CloudWatch client: a metrics service that can't be had here. The
// client takes each request and answers it; the metric data goes nowhere.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Amazon.CloudWatch.Model;

namespace Amazon.CloudWatch
{
    public class AmazonCloudWatchClient : IDisposable
    {
        private bool disposed;

        public AmazonCloudWatchClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            this.Region = region;
        }

        public RegionEndpoint Region { get; }

        public Task<PutMetricDataResponse> PutMetricDataAsync(PutMetricDataRequest request, CancellationToken cancellationToken = default)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(nameof(AmazonCloudWatchClient));
            }

            return Task.FromResult(new PutMetricDataResponse());
        }

        public void Dispose() => this.disposed = true;
    }

    /// <summary>The unit of a metric value.</summary>
    public sealed class StandardUnit
    {
        public static readonly StandardUnit Count = new StandardUnit("Count");
        public static readonly StandardUnit Milliseconds = new StandardUnit("Milliseconds");

        private StandardUnit(string value)
        {
            this.Value = value;
        }

        public string Value { get; }

        public override string ToString() => this.Value;
    }
}

namespace Amazon.CloudWatch.Model
{
    public class MetricDatum
    {
        public string MetricName { get; set; }

        public StandardUnit Unit { get; set; }

        public double Value { get; set; }
    }

    public class PutMetricDataRequest
    {
        public List<MetricDatum> MetricData { get; set; } = new List<MetricDatum>();

        public string Namespace { get; set; }
    }

    public class PutMetricDataResponse
    {
    }
}
