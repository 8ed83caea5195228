/*
 * Exposes the application's layout settings through ILayoutDefault by reading and writing
 * AppSettings.Default directly. Changes stay in memory until Save persists them.
 */
using GALVENO.UI.Common;

namespace NorriVio
{
	public class LayoutDefault : ILayoutDefault
	{
		public LayoutDefault()
		{

		}

		public string AppLayout { get => AppSettings.Default.AppLayout; set => AppSettings.Default.AppLayout = value; }
		public string AppLayoutDefault => AppSettings.Default.AppLayoutDefault;
		public bool UserWantsDefaultLayer { get => AppSettings.Default.UserWantsDefaultLayer; set => AppSettings.Default.UserWantsDefaultLayer = value; }

		public void Save()
		{
			AppSettings.Default.Save();
		}
	}
}
