using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PrideZa.Diagnostics;

namespace PrideZa.License.Tools
{
	public static class ICrossProcessCommunicationDataExtension
	{

        static readonly IIdeaLogger logger = IdeaLogger.Initialize($"{nameof(ICrossProcessCommunicationDataExtension)}");
        /// <summary>
        /// Returns display names of the other registered processes, plus a count of those skipped
        /// as SingleClick.exe, which are left out of the list.
        /// </summary>
        public static (IList<string>, int) GetOtherRegisteredProcessNamesByType(this ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            List<string> processNamesByType = new List<string>();
            int counter = 0;
            foreach (var processId in crossProcessCommunicationData.GetOtherRegisteredProcessIds())
            {
                try
                {
                    logger.Verbose($"Found process registered with id {processId}");
                    // A process that has exited makes GetProcessById throw; the catch below logs
                    // it and moves on to the next id.
                    using (Process process = Process.GetProcessById(processId))
                    {
                        if (process != null)
                        {
                            logger.Verbose($"Process with id {processId} found, name {process.MainWindowTitle}");
                            // Reading MainModule can throw, for example when access is denied;
                            // that also lands in the catch and the process is neither listed nor
                            // counted.
                            if (process.MainModule.FileVersionInfo.OriginalFilename.Contains("SingleClick.exe", StringComparison.OrdinalIgnoreCase))
                            {
                                logger.Verbose($"Process with id {processId} belongs to TrialManagement ignoring it as ProcessName");
                                // Counted but not listed, so callers can tell these processes
                                // apart from the other seat holders.
                                counter++;
                                continue;
                            }

                            var processName = process.ProcessName;
                            if (!string.IsNullOrEmpty(process.MainWindowTitle))
                            {
                                // The window title is appended so two processes with the same name
                                // can be told apart, e.g. "app with title 'Report'".
                                processName = $"{processName} with title '{process.MainWindowTitle}'";
                            }

                            logger.Verbose($"Adding Process as '{processName}'");
                            processNamesByType.Add(processName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Error getting processName with processId", ex);
                    logger.Verbose($"Process with id {processId} not found probably it is already closed.");
                }
            }
            logger.Verbose($"Found {counter} processes that were identified as a TrialManagement and {processNamesByType.Count} other processes");
            return (processNamesByType, counter);
        }

        /// <summary>
        /// Whether a process waits on the shared record: this process or another one has registered
        /// in it (a process registers when it reserves its seat and leaves when it releases it).
        /// </summary>
        public static bool TransferDataHadReceivedWaiter(this ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            return crossProcessCommunicationData.ThisProcessIsRegistered || crossProcessCommunicationData.OtherRegisteredProcessIds.Count > 0;
        }

        /// <summary>
        /// The ids of the other registered processes (<see cref="ICrossProcessCommunicationData.OtherRegisteredProcessIds"/>).
        /// </summary>
        public static IList<int> GetOtherRegisteredProcessIds(this ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            return crossProcessCommunicationData.OtherRegisteredProcessIds;
        }

        /// <summary>
        /// The programs that run with a seat beside this one (<see cref="GetOtherRegisteredProcessNamesByType"/>).
        /// </summary>
        public static (IList<string>, int) GetRunningApps(this ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            return crossProcessCommunicationData.GetOtherRegisteredProcessNamesByType();
        }

        /// <summary>
        /// As <see cref="GetRunningApps"/> (115's seat reservation service).
        /// </summary>
        public static (IList<string>, int) GetSeatUsage(this ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            return crossProcessCommunicationData.GetOtherRegisteredProcessNamesByType();
        }

        extension(ICrossProcessCommunicationData crossProcessCommunicationData)
        {
            /// <summary>
            /// Whether this process holds a seat and is registered in the shared record
            /// (<see cref="ICrossProcessCommunicationData.ThisProcessIsRegistered"/>).
            /// </summary>
            public bool HasReservedSeat
            {
                get { return crossProcessCommunicationData.ThisProcessIsRegistered; }
                set { crossProcessCommunicationData.ThisProcessIsRegistered = value; }
            }

            /// <summary>
            /// Whether the shared record carries what a process wrote to it: a registered process or
            /// the time of the next licence check. A record that no process has written to is empty.
            /// </summary>
            public bool HasData => crossProcessCommunicationData.NextLicenseCheckTimestamp.HasValue || crossProcessCommunicationData.TransferDataHadReceivedWaiter();
        }
	}
}
