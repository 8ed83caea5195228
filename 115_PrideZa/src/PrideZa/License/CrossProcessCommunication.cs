/*
 * Shares licensing state between processes through an integer list supplied by
 * SharedMemoryAccessor, and broadcasts a registered window message when the license changes.
 * Communicate passes the accessor a callback that wraps the list in CommunicationData, runs the
 * caller's action on it and hands the same list back. Slot 0 of that list holds the next
 * license-check time, and later slots hold process ids in registration order. The process at slot
 * 1 counts as master.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using PrideZa.Diagnostics;

namespace PrideZa.License
{
   public class CrossProcessCommunication : ICrossProcessCommunication
   {
	  private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(StringResources.Get(1202), LoggerCreationOptions.Default);

	  [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
	  private static extern uint RegisterWindowMessage(string lpString);

	  [DllImport("user32.dll", EntryPoint = "SendNotifyMessageW", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
	  private static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

	  public void Communicate(Action<IIdeaLicenseCommunicationData> communicationAction)
	  {
         Logger.LogDebug(StringResources.Get(951));
		 SharedMemoryAccessor.Access(new SharedMemoryAccessor.AccessHandler((List<int> rawIntList) =>
		 {
			Logger.LogTrace(StringResources.Get(13650));
			CommunicationData communicationData = new CommunicationData(rawIntList);
			Logger.LogTrace(StringResources.Get(13741));
			communicationAction(communicationData);
			Logger.LogTrace(StringResources.Get(13812));
            // The wrapper edits the list in place, so this is the list the accessor passed in, now
            // carrying the action's changes.
            return communicationData.GetRawIntList();
		 }));
		 Logger.LogDebug(StringResources.Get(1042));
      }

	  public void SendLicenseChangedBroadCast()
	  {
		 Logger.LogDebug(StringResources.Get(1133));
		 uint registerWindowMessage = RegisterWindowMessage(SharedMemoryAccessor.GetLicenseChangedMessageName());
		 // 65535 is HWND_BROADCAST, so every top-level window gets the message, and
		 // SendNotifyMessage does not wait for other threads' windows to handle it.
		 SendNotifyMessage(new IntPtr(65535), registerWindowMessage, IntPtr.Zero, IntPtr.Zero);
	  }

       public class CommunicationData : IIdeaLicenseCommunicationData
       {

		 private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(StringResources.Get(13615), LoggerCreationOptions.Default);

		 private List<int> rawIntList;

		 private static readonly DateTime timestampBaseDateTime = new DateTime(2000, 1, 1);

		 private static int currentProcessId = Process.GetCurrentProcess().Id;

		 public bool ThisProcessIsRegistered
		 {
			get
			{
			   bool flag = GetIdOfProcessWithLicense() != -1;
			   Logger.LogTrace(string.Format(StringResources.Get(13295), flag));
			   return flag;
			}
			set
			{
			   // The id is added or removed only when the state changes, so this setter never adds
			   // it twice.
			   bool flag = ThisProcessIsRegistered;
			   if (!flag && value)
			   {
				  Logger.LogDebug(string.Format(StringResources.Get(13374), currentProcessId));
				  rawIntList.Add(currentProcessId);
			   }
			   else if (flag && !value)
			   {
				  Logger.LogDebug(string.Format(StringResources.Get(13457), currentProcessId));
				  rawIntList.Remove(currentProcessId);
			   }
			}
		 }

		 public bool ThisProcessIsMaster
		 {
			get
			{
			   // True only when this process's id sits at slot 1, the first registration after the
			   // timestamp slot.
			   bool flag = GetIdOfProcessWithLicense() == 1;
			   Logger.LogTrace(string.Format(StringResources.Get(13544), flag));
			   return flag;
			}
		 }

		 public IList<int> OtherRegisteredProcessIds
		 {
			get
			{
			   List<int> list = new List<int>(rawIntList);
			   if (list.Count > 0)
			   {
				 // Drops the timestamp slot so it is not read as a process id.
				 list.RemoveAt(0);
			   }
			   list.Remove(currentProcessId);
			   return list;
			}
		 }

		 public DateTime? NextLicenseCheckTimestamp
		 {
			get
			{
			   long num = rawIntList[0];
			   if (num == 0L)
			   {
				  return null;
			   }
			   DateTime value = timestampBaseDateTime;
			   // Slot 0 counts whole seconds since 2000-01-01, and a second is 10,000,000 ticks,
			   // so a stored 86400 gives 2000-01-02 00:00.
			   return new DateTime(value.Ticks + num * 10000000L);
			}
			set
			{
			   if (value.HasValue)
			   {
				  long value2;
				  DateTime value3 = value.Value;
				  DateTime value4 = timestampBaseDateTime;
				  // Integer division discards sub-second ticks, so a time 1.5 seconds past the
				  // base stores 1.
				  value2 = (value3.Ticks - value4.Ticks) / 10000000L;
				  rawIntList[0] = (int)value2;
			   }
			   else
			   {
				  rawIntList[0] = 0;
			   }
			}
		 }

		 private CommunicationData()
         {
		 }

		 private int GetIdOfProcessWithLicense()
		 {
			if (rawIntList.Count > 1)
			{
			   // The search starts at index 1 to skip the timestamp slot, and FindIndex gives -1
			   // when the id is absent.
			   int num = rawIntList.FindIndex(1, new Predicate<int>((int v) => (v == currentProcessId)));
			   Logger.LogTrace(string.Format(StringResources.Get(13151), num));
			   return num;
			}
			else
			{
			   Logger.LogTrace(StringResources.Get(13210));
			   return -1;
			}
		 }

         public List<int> GetRawIntList()
		 {
			return rawIntList;
		 }
          
		 public CommunicationData(List<int> rawIntList)
		 {
			this.rawIntList = rawIntList;
			// An empty list gets a zero timestamp slot, meaning no scheduled check, so index 0
			// reads and writes do not fail.
			if (rawIntList.Count == 0)
			{
			   rawIntList.Add(0);
			}
		 }
       }
   }
}
