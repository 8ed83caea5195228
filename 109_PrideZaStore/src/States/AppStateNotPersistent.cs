using CI.ProjectData;
using GALVENO.UI.Results;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Store.Presentation;

namespace PrideZa.Store.States
{
	/// <summary>
	/// Not persistent part of application state.
	/// </summary>
	public sealed class AppStateNotPersistent : IAppStateNotPersistent
	{
		/// <summary>
		/// Mode of running application
		/// </summary>
		public ApplicationMode Mode => default(ApplicationMode);

		/// <summary>
		/// Material profile for displaying user interface
		/// </summary>
		public MaterialType AppViewProfile { get; internal set; }

		/// <summary>
		/// Setup of selected items
		/// </summary>
		public DrawingSetup DrawingSetup { get; internal set; }

		/// <summary>
		/// Setup of results evaluated
		/// </summary>
		public ResultsDrawingSetup ResultsDrawingSetup { get; internal set; }

		public ProjectSettingsCBT ProjectSettingsCBT { get; internal set; }

        #region Clone

		public object Clone()
		{
            // Shallow copy, so setup objects are shared with the original.
            return this.MemberwiseClone();
		}

        /// <summary>
        /// Creates new instance with same parameters as this instance
        /// </summary>
        /// <returns>Shallow copy of this instance</returns>
        public AppStateNotPersistent GetShallowCopy()
        {
            // Reducers copy first and then replace properties, leaving the previous state object
            // unchanged.
            var temp = MemberwiseClone() as AppStateNotPersistent;
            return temp;
        }
        #endregion

    }
}
