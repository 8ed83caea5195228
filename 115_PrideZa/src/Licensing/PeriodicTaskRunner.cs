namespace Licensing
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using PrideZa.Diagnostics;

    /// <summary>
    /// Runs the action after each interval, starting from construction, until disposed. Each run is
    /// awaited before the next wait, so runs never overlap and the period is the interval plus the
    /// run's duration.
    /// </summary>
    internal class PeriodicTaskRunner : IDisposable
    {
        private static readonly IIdeaLogger _logger = LogManager.GetLogger(typeof(PeriodicTaskRunner), LoggerCreationOptions.CreateNew);
        private bool disposed = false;
        private readonly TimeSpan interval;
        private readonly Func<CancellationToken, Task> action;
        private CancellationTokenSource cts;
        private Task timerLoopTask;
        private string actionName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodicTaskRunner"/> class.
        /// </summary>
        /// <param name="interval">A <see cref="TimeSpan"/> specifying the periodic interval.</param>
        /// <param name="action">A <see cref="Task"/> to be executed in the background periodically.</param>
        public PeriodicTaskRunner(TimeSpan interval, Func<CancellationToken, Task> action)
        {
            this.interval = interval;
            this.action = action;
            this.actionName = action.Method.Name;

            _logger.LogInformation($"[PeriodicTaskRunner] Forking new {this.actionName} execution with interval {interval.TotalSeconds}s.");
            this.cts = new CancellationTokenSource();
            // The loop starts here and is not awaited; the first run happens only after one full
            // interval.
            this.timerLoopTask = TimerLoopAsync(this.cts.Token);
        }

        /// <summary>
        /// Waits for the interval and executes the action repeatedly until cancellation is requested.
        /// </summary>
        /// <param name="cancellationToken"> A <see cref="CancellationToken"/> object to propagate cancellation notifications from the caller down to async operations. </param>
        /// <returns> Returns a <see cref="Task"/> representing the asynchronous operation. </returns>
        private async Task TimerLoopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation($"{this.actionName} execution loop has started.");

            while (!cancellationToken.IsCancellationRequested)
            {
                _logger.LogDebug($"[PeriodicTaskRunner] Waiting to execute {this.actionName} in {interval.TotalSeconds}s.");
                try
                {
                    // Cancellation during the wait throws TaskCanceledException, which is caught
                    // so the check below can end the loop.
                    await Task.Delay(interval, cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    _logger.LogDebug($"{this.actionName} execution was cancelled.");
                }

                // Stops before calling the action once cancellation was seen, so no run starts
                // after disposal has begun.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    _logger.LogDebug($"{this.actionName}: starting new execution.");
                    await this.action(cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    _logger.LogDebug($"{this.actionName} execution was cancelled.");
                }
                catch (Exception ex)
                {
                    // Any failure is logged and the loop keeps going, so one bad run does not stop
                    // later runs. Only the innermost exception's message is kept.
                    _logger.LogInformation($"{this.actionName} execution failed with error '{ex.GetBaseException().Message}'.");
                }
            }

            _logger.LogInformation($"{this.actionName}: cancellation of execution was requested.");
        }

        /// <summary>
        /// Stops the timer loop.
        /// </summary>
        /// <param name="disposing"> set to true to release both managed and unmanaged resources; false to release only unmanaged resources</param>
        protected virtual void Dispose3(bool disposing)
        {
            _logger.LogDebug($"{this.actionName}: disposing periodic task runner.");
            if (!disposed)
            {
                if (disposing)
                {
                    if (this.timerLoopTask != null)
                    {
                        // Kept in a local because the field is cleared below before the background
                        // cancel runs.
                        CancellationTokenSource tokenSource = this.cts;
                        // Cancel and dispose run on another thread, so Dispose returns without
                        // waiting for the loop to end. The loop may still be inside the action
                        // when Dispose returns.
                        Task.Run(() =>
                        {
                            tokenSource.Cancel();
                            tokenSource.Dispose();
                        });
                        this.timerLoopTask = null;
                        this.cts = null;
                    }
                }

                // Set even when disposing is false, so a later call does nothing.
                disposed = true;
            }
            _logger.LogDebug($"{this.actionName}: periodic task runner has been disposed.");
        }

        /// <summary>
        /// Stops the timer loop and disposes the resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose3(true);
            GC.SuppressFinalize(this);
        }
    }
}
