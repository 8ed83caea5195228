using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The cross-process communication under the names that 115's licence classes call it by.
	/// </summary>
	public static class ICrossProcessCommunicationExtension
	{
		/// <summary>
		/// Tells the other programs that the licence changed: the seat was released and the user
		/// counts as logged out (<see cref="ICrossProcessCommunication.SendLicenseChangedBroadCast"/>).
		/// </summary>
		public static void SetLoggedOut(this ICrossProcessCommunication crossProcessCommunication)
		{
			crossProcessCommunication.SendLicenseChangedBroadCast();
		}

		/// <summary>
		/// Runs the action under the seat mutex (<see cref="ICrossProcessCommunication.WithSeatMutexAsync"/>).
		/// </summary>
		public static Task ExecuteExclusively(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool useLock = true)
		{
			return crossProcessCommunication.WithSeatMutexAsync(action, useLock);
		}

		/// <summary>
		/// Runs the action under the authentication mutex (<see cref="ICrossProcessCommunication.WithAuthMutexAsync"/>).
		/// </summary>
		public static Task RunExclusivelyAsync(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool lockingMutex = true)
		{
			return crossProcessCommunication.WithAuthMutexAsync(action, lockingMutex);
		}

		/// <summary>
		/// As <see cref="RunExclusivelyAsync"/> (115's authentication service).
		/// </summary>
		public static Task InvokeCrossProcessOperationAsync(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool keepLockForOperation = true)
		{
			return crossProcessCommunication.WithAuthMutexAsync(action, keepLockForOperation);
		}

		/// <summary>
		/// Tells the other programs that the licence configuration changed (<see cref="ICrossProcessCommunication.SendLicenseChangedBroadCast"/>).
		/// </summary>
		public static void NotifyLicenseConfigurationChange(this ICrossProcessCommunication crossProcessCommunication)
		{
			crossProcessCommunication.SendLicenseChangedBroadCast();
		}

		/// <summary>
		/// Runs the action on the record the processes share (<see cref="ICrossProcessCommunication.CommunicateAsync"/>).
		/// </summary>
		public static Task ExtendMessageBodyAndGetResponseAsync(this ICrossProcessCommunication crossProcessCommunication, Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true)
		{
			return crossProcessCommunication.CommunicateAsync(communicationAsyncAction, useLock);
		}

		/// <summary>
		/// As <see cref="ExtendMessageBodyAndGetResponseAsync"/> (115's requested features configurator).
		/// </summary>
		public static Task IfRequestChangeAsync(this ICrossProcessCommunication crossProcessCommunication, Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true)
		{
			return crossProcessCommunication.CommunicateAsync(communicationAsyncAction, useLock);
		}

		/// <summary>
		/// As <see cref="ExtendMessageBodyAndGetResponseAsync"/> (115's seat refresh service).
		/// </summary>
		public static Task RunWithData(this ICrossProcessCommunication crossProcessCommunication, Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true)
		{
			return crossProcessCommunication.CommunicateAsync(communicationAsyncAction, useLock);
		}

		/// <summary>
		/// As <see cref="ExtendMessageBodyAndGetResponseAsync"/> (115's seat reservation service).
		/// </summary>
		public static Task ExecuteWithSharedDataAsync(this ICrossProcessCommunication crossProcessCommunication, Func<ICrossProcessCommunicationData, Task> communicationAsyncAction, bool useLock = true)
		{
			return crossProcessCommunication.CommunicateAsync(communicationAsyncAction, useLock);
		}

		/// <summary>
		/// As <see cref="ExecuteExclusively"/> (115's seat status provider).
		/// </summary>
		public static Task TryWithLockAsync(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool useLock = true)
		{
			return crossProcessCommunication.WithSeatMutexAsync(action, useLock);
		}

		/// <summary>
		/// As <see cref="ExecuteExclusively"/> (115's seat refresh service).
		/// </summary>
		public static Task TransferData(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool useLock = true)
		{
			return crossProcessCommunication.WithSeatMutexAsync(action, useLock);
		}

		/// <summary>
		/// As <see cref="ExecuteExclusively"/> (115's seat reservation service).
		/// </summary>
		public static Task ExecuteExclusiveAsync(this ICrossProcessCommunication crossProcessCommunication, Func<Task> action, bool useLock = true)
		{
			return crossProcessCommunication.WithSeatMutexAsync(action, useLock);
		}
	}
}
