/*
 * Reducer for the persistent state: create, open and set-settings actions each produce a fresh
 * instance holding only the supplied settings, and any other action returns the input unchanged.
 */
using CI.ProjectData;
using Redux;
using PrideZa.Store.Actions;
using PrideZa.Store.States;

namespace PrideZa.Store.Reducers
{
	/// <summary>
	/// Persistent application state
	/// </summary>
	internal class AppStatePersistentReducer
	{
		internal AppStatePersistentReducer()
		{

		}

		public AppStatePersistent Invoke(AppStatePersistent appSettings, IAction action)
		{
			switch (action)
			{
				case CreateProjectAction a:
					return new AppStatePersistent() { AppSettings = a.SharedAppSettings };

				case OpenProjectAction a:
					return new AppStatePersistent() { AppSettings = a.SharedAppSettings };

				case SetAppSettingsActions a:
					return new AppStatePersistent() { AppSettings = a.AppSettings };

			}

			return appSettings;
		}
	}
}
