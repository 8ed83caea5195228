using System;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The main page's default controller (the one its HTML front end starts with): it keeps the
	/// task the page shows (the first page when none is named) and lets the page close; it holds
	/// no data of its own to save.
	/// </summary>
	public class MainController : IMainController
	{
		public const string DefaultTask = "Index";

		public string CurrentTask { get; private set; }

		public void NavigateTask(string task = null)
		{
			CurrentTask = task ?? DefaultTask;
		}

		public void CanClose(Action<bool> callback)
		{
			callback(true);
		}

		public void Close(bool bSave, Action callback)
		{
			CurrentTask = null;
			callback?.Invoke();
		}
	}
}
