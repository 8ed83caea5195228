using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Class encapsulating SharedData interprocess communication
    /// </summary>
    public class CrossProcessCommunication : ICrossProcessCommunication
    {
        private static readonly IIdeaLogger logger = IdeaLogger.GetLogger();

        #region WindowsBroadcastCommunication
        /// <summary>
        /// Defines a window message that is unique throughout the system.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(
                string msg);

        /// <summary>
        /// Sends the message to a window without waiting for it to be processed.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Listeners have to register exactly this string to receive the broadcast.
        /// </summary>
        public string LicenseChangeBroadcastMessageName => "PrideZa.WindowsLicense";

        public string Message => LicenseChangeBroadcastMessageName;

        #endregion

        public async Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true)
        {
            logger.Debug("CrossProcessCommunication.CommunicateAsync: start");

            // This runs while the cross-process mutex is held. The action reads and changes the
            // registration, and the list it leaves behind is returned to the mutex helper.
            async Task<List<int>> UpdateOtherProcessExistenceAsync(List<int> list)
            {
                logger.Debug($"CrossProcessCommunication.UpdateOtherProcessExistenceAsync: start");
                var dataObject = new ProcessRegistration(list);

                logger.Debug("CrossProcessCommunication.UpdateOtherProcessExistenceAsync: communicationAsyncActionProvided");

                await communicationAsyncAction(dataObject);

                logger.Debug("CrossProcessCommunication.UpdateOtherProcessExistenceAsync: finish");

                return await Task.FromResult(dataObject.GetProcessIds());
            }

            // The whole read, change and return of the shared registration runs under one
            // machine-wide mutex. This keeps several application instances from changing it at the
            // same time. When useLock is false, the lock is passed through to the helper as not
            // wanted.
            await Extensions.MutexExtensions.ExecuteWithMutexAsync<List<int>>(LicensingMutexes.CrossProcessCommunicationMutex, UpdateOtherProcessExistenceAsync, useLock);
            logger.Debug("CrossProcessCommunication.CommunicateAsync: finished");
        }

        public async Task WithAuthMutexAsync(Func<Task> action, bool useLock = true)
        {
            // Token work from every instance is serialized on the authentication token mutex.
            await Extensions.MutexExtensions.ExecuteWithMutexAsync(LicensingMutexes.AuthenticationTokenMutex, action, useLock);
        }

        public async Task WithSeatMutexAsync(Func<Task> action, bool useLock = true)
        {
            // Seat reservation work is serialized on its own mutex, separate from the
            // authentication token mutex.
            await Extensions.MutexExtensions.ExecuteWithMutexAsync(LicensingMutexes.SeatRearwativeTokenMutext, action, useLock);
        }

        public void SendLicenseChangedBroadCast()
        {
            logger.Debug("CrossProcessCommunication.SendLicenseChangedBroadCast");
            // RegisterWindowMessage gives the same id to every process that registers the same
            // name. This lets the windows of other instances recognise the message.
            uint message = RegisterWindowMessage(this.LicenseChangeBroadcastMessageName);

            // 0xFFFF is HWND_BROADCAST, so every top-level window gets the message.
            // SendNotifyMessage does not wait for windows in other threads to handle it, so a
            // window that hangs cannot block the sender.
            SendNotifyMessage((IntPtr)0XFFFF, message, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Temporary implementation of <see cref="ICrossProcessCommunicationData"/>
        /// </summary>
        internal class ProcessRegistration : ICrossProcessCommunicationData
        {
            private static readonly IIdeaLogger logger = IdeaLogger.GetLogger();

            /// <summary>
            /// Position of the next license check timestamp in the list - IMPORTANT - changing this position
            /// could be BREAKING-CHANGE!
            /// </summary>
            private const int PROCESS_ID_OF_LICENSING_THREAD = 0;
            /// <summary>
            /// The id is read once per process and then used for every registration lookup.
            /// </summary>
            private static int _thisProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;

            private readonly List<int> registeredProcessIds;
            private static readonly DateTime February2000 = new DateTime(2000, 1, 1);

            private ProcessRegistration()
            {
            }

            public ProcessRegistration(List<int> registeredProcessIds)
            {
                // The list is kept by reference, not copied. Every change made here goes into the
                // caller's list, and GetProcessIds hands that same list back.
                this.registeredProcessIds = registeredProcessIds;
                // An empty list has no timestamp slot yet. Adding 0 makes sure that slot 0 exists
                // and means "no check time", so every later index of 1 or more is a process id.
                if (this.registeredProcessIds.Count == 0)
                {
                    this.registeredProcessIds.Add(0);
                }
            }

            /// <summary>
            /// Shows, whether this process is registered in cross-process communication.
            /// </summary>
            public bool ThisProcessIsRegistered { get => GetThisProcessIsRegistered(); set => SetThisProcessRegistered(value); }

            /// <summary>
            /// Shows, whether this process is the one which is checking the 
            /// authentication auth does the maintenance of authentication.
            /// </summary>
            public bool ThisProcessIsMaster { get => GetThisProcessIsMaster(); }

            /// <summary>
            /// Ids of the registered processes other than this one.
            /// </summary>
            public IList<int> OtherRegisteredProcessIds { get => GetOtherRegisteredProcessIds(); }

            /// <summary>
            /// Datetime of next verification of the license.
            /// </summary>
            public DateTime? NextLicenseCheckTimestamp { get => GetNextLicenseCheckTimestamp(); set => SetNextLicenseCheckTimestamp(value); }

            public DateTime? LastRefreshTokenRefreshTimestamp { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public DateTime? LastSeatReservationTokenRefreshTimestamp { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            /// <summary>
            /// Returns index of registration of thisProcess. 
            /// It also tells, whether this process is registered at all.
            /// </summary>
            /// <returns></returns>
            private int GetIndexOfRegistration()
            {
                // Slot 0 is the timestamp, so a count of 1 or less means no process is registered.
                if (registeredProcessIds.Count <= 1) // we have to have at least time stamp and one app
                {
                    logger.Debug("General.GetIndexOfRegistration: no apps in list");
                    return -1;
                }
                else
                {
                    // The search starts at index 1 so that the timestamp in slot 0 is never taken
                    // for a process id.
                    int result = registeredProcessIds.FindIndex(1, p => p == _thisProcessId);
                    logger.Debug($"General.GetIndexOfRegistration: indexFound = {result}");
                    return result;
                }
            }

            /// <summary>
            /// Tells, whether current process is registered in cross-process communication.
            /// </summary>
            /// <returns></returns>
            private bool GetThisProcessIsRegistered()
            {
                var result = GetIndexOfRegistration() != -1;
                logger.Debug($"General.GetThisProcessIsRegistered: {result}");
                return result;
            }

            /// <summary>
            /// Registers this process (even if the other process has died and left the registration).
            /// </summary>
            private void SetThisProcessRegistered(bool value)
            {
                bool isCurrentlyRegistered = GetThisProcessIsRegistered();

                if (!isCurrentlyRegistered)
                {
                    if (value)
                    {
                        logger.Debug($"General.SetThisProcessRegistered: not registered, we are creating registration for process {_thisProcessId}");
                        // New registrations go at the end, so a process only becomes leader once
                        // every process registered before it is gone.
                        registeredProcessIds.Add(_thisProcessId);
                    }
                    // else - it's ok, doing nothing                
                }
                else
                {
                    if (!value)
                    {
                        logger.Debug($"General.SetThisProcessRegistered: registered, we are removing the record of process {_thisProcessId}");
                        registeredProcessIds.Remove(_thisProcessId);
                    }
                    // else - it's ok, doing nothing(?)                
                }
            }

            /// <summary>
            /// Tells, whether this process is the one which is checking the 
            /// authentication auth does the maintenance of authentication.
            /// </summary>
            private bool GetThisProcessIsMaster()
            {
                // The process in the first id slot, right after the timestamp, leads. When the
                // leader removes itself, the next registered process moves into index 1 and takes
                // over.
                var result = GetIndexOfRegistration() == 1;
                logger.Debug($"General.ThisProcessIsMaster {result}");
                return result;
            }

            /// <summary>
            /// Returns ids of the registered processes other than this one.
            /// </summary>
            private List<int> GetOtherRegisteredProcessIds()
            {
                // This works on a copy, so the caller can change the result without touching the
                // shared list.
                var listOfRegisteredProcessIds = registeredProcessIds.ToList<int>();
                if (listOfRegisteredProcessIds.Count > 0)
                {
                    // This drops the timestamp slot before the process ids are returned.
                    listOfRegisteredProcessIds.RemoveRange(0, 1);
                }
                listOfRegisteredProcessIds.Remove(_thisProcessId);

                return listOfRegisteredProcessIds;
            }

            private DateTime? GetNextLicenseCheckTimestamp()
            {
                // Slot 0 of the shared list holds the timestamp, not a process id. A value of 0
                // means that no check time has been stored.
                var llsSecondsSince = registeredProcessIds[PROCESS_ID_OF_LICENSING_THREAD];
                if (llsSecondsSince == 0)
                {
                    return null;
                }
                return February2000.AddSeconds(llsSecondsSince);
            }

            private void SetNextLicenseCheckTimestamp(System.DateTime? EstimatesHoldLicenseUntil)
            {
                if (EstimatesHoldLicenseUntil.HasValue)
                {
                    var secondsSinceFebruary2000 = (EstimatesHoldLicenseUntil.Value - February2000).TotalSeconds;
                    // The timestamp is kept as whole seconds after February2000 (2000-01-01), with
                    // any fraction cut off. For example, 2000-01-02 00:00:30 is stored as 86430.
                    registeredProcessIds[PROCESS_ID_OF_LICENSING_THREAD] = (int)secondsSinceFebruary2000;
                }
                else
                {
                    // Clearing the time writes the same 0 that the getter reads back as null.
                    registeredProcessIds[PROCESS_ID_OF_LICENSING_THREAD] = 0;
                }
            }

            public List<int> GetProcessIds() 
            { 
                return registeredProcessIds; 
            }
        }
    }
}
