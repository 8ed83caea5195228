/*
 * Holds the application state: a busy flag, the selected design item, the drawing and
 * results-drawing setups, the mode and the view profile. Only code in the same assembly can set
 * these values, and GetShallowCopy lets that code change a copy instead of the original.
 */
using System.Xml.Serialization;
using PrideZa.AppAutomation;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMemberStore.States
{
	public class AppSettings
	{
	}

	public sealed class AppState
	{
		private bool isBusy;
		private SelectedItem selectedDesignItem;
		private DrawingSetup drawingSetup;
		private ResultsDrawingSetup resultsDrawingSetup;
		private ApplicationMode mode;
		private ApplicationViewProfile appViewProfile;

		public AppState()
		{

		}

		public bool IsBusy { get => isBusy; internal set => isBusy = value; }

		public SelectedItem SelectedDesignItem { get => selectedDesignItem; internal set => selectedDesignItem = value; }

		public DrawingSetup DrawingSetup { get => drawingSetup; internal set => drawingSetup = value; }

		public ResultsDrawingSetup ResultsDrawingSetup { get => resultsDrawingSetup; internal set => resultsDrawingSetup = value; }

		public ApplicationMode Mode { get => mode; internal set => mode = value; }

		public ApplicationViewProfile AppViewProfile { get => appViewProfile; internal set => appViewProfile = value; }

		/// <summary>
		/// MemberwiseClone copies each field's value, so setting a property on the copy leaves the
		/// original unchanged. Any field that holds a reference type still points to the same
		/// object in both the copy and the original.
		/// </summary>
		public AppState GetShallowCopy()
		{
			return this.MemberwiseClone() as AppState;
		}
	}
}
