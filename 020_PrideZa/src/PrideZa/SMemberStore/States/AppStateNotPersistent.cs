using PrideZa.AppAutomation;
using SyneLin.WsLibCssService;

namespace PrideZa.SMemberStore.States
{
    using CI.ProjectData;

    /// <summary>
    /// Presents the Not Persistent State of the Application
    /// </summary>
    public sealed class AppStateNotPersistent : IAppStateNotPersistent
    {
        private ApplicationMode mode;
        private MaterialType appViewProfile;
        private DrawingSetup drawingSetup;
        private Structure.Presentation.ResultsDrawingSetup resultsDrawingSetup;
        private bool isBusy;
        private SelectedItem selectedDesignItem;
        private SelectedViewEnum selectedView;
        public ApplicationMode Mode
        {
            get
            {
                return mode;
            }

            internal set
            {
                mode = value;
            }
        }

        public MaterialType AppViewProfile
        {
            get
            {
                return appViewProfile;
            }

            internal set
            {
                appViewProfile = value;
            }
        }

        public DrawingSetup DrawingSetup
        {
            get
            {
                return drawingSetup;
            }

            internal set
            {
                drawingSetup = value;
            }
        }

        public Structure.Presentation.ResultsDrawingSetup ResultsDrawingSetup
        {
            get
            {
                return resultsDrawingSetup;
            }

            internal set
            {
                resultsDrawingSetup = value;
            }
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }

            internal set
            {
                isBusy = value;
            }
        }

        public SelectedItem SelectedDesignItem
        {
            get
            {
                return selectedDesignItem;
            }

            internal set
            {
                selectedDesignItem = value;
            }
        }

        public SelectedViewEnum SelectedView
        {
            get
            {
                return selectedView;
            }

            internal set
            {
                selectedView = value;
            }
        }

        /// <summary>
        /// The view profile's material (steel or concrete) under the name 051's member module reads it by.
        /// </summary>
        public MaterialType Material => AppViewProfile;

        /// <summary>The selected design item under the name 051's member module reads it by.</summary>
        public SelectedItem SelectedItem => SelectedDesignItem;

        /// <summary>
        /// Returns copy of app state
        /// </summary>
        public AppStateNotPersistent GetShallowCopy()
        {
            //use MemberwiseClone to create a shallow copy of the object
            return MemberwiseClone() as AppStateNotPersistent;
        }
    }
}
