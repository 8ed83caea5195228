using PrideZa.License.Seat;
using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Provides an access to the shareable object in cross-process communication.
    /// Allows to register the calling process (passes a string Id).
    /// </summary>
    public interface ICrossProcessCommunication
    {
		/// <summary>
		/// A name of the message to send when the license changed
		/// </summary>
		string LicenseChangeBroadcastMessageName { get; }

		/// <summary>
		/// The licence change broadcast's message name, as the launcher registers it (<see cref="LicenseChangeBroadcastMessageName"/>).
		/// </summary>
		string Message { get; }

		/// <summary>
		/// Sends the license changed broadcast to all registered applications and all top processes.
		/// </summary>
		void SendLicenseChangedBroadCast();

        /// <summary>
        /// Asynchronous communication.
        /// This method,
        /// 1) acquires the mutex,
        /// 2) fetches crossd process data from the provider,
        /// 3) calls async callback function,
        /// 4) saves changes to the provider
        /// 5) releases the mutex
        /// </summary>
        /// <param name="useLock">Ensures synchronization of shared global resource between multiple concurrent processes.</param>
        Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true);

        /// <summary>
        /// Execute action with mutex lock
        /// </summary>
        /// <param name="useLock">Ensures synchronization of shared global resource between multiple concurrent processes.</param>
        Task WithAuthMutexAsync(Func<Task> action, bool useLock = true);

        /// <summary>
        /// Execute action with seat mutex lock
        /// </summary>
        /// <param name="useLock">Ensures synchronization of shared global resource between multiple concurrent processes.</param>
        Task WithSeatMutexAsync(Func<Task> action, bool useLock = true);
    }
}
