namespace GALVENO.PresenterSetup.Settings
{
    using System;
    using CI.Common.Collection;
    using CI.DataModel;

    /// <summary>
    /// The view setting that a structural model's storage keeps in its IViewSetting container: what
    /// the presenters show (3D or uncoiled, the 1D members, the design data, the dimension lines)
    /// and the member being worked on. A change of any of them is told to the views bound to it,
    /// unless EnableNotification is off.
    /// </summary>
    [Serializable]
    public class ViewSettings : ElementBase, IViewSetting
    {
        private ViewMode viewMode;
        private ViewMember1D viewMember1D;
        private DesignData designData;
        private ViewCssDimLines viewCssDimLines;
        private IModelItem activeMember;
        private bool enableNotification = true;

        [NonSerialized]
        private RemoveAllObservableCollection<IModelItem> highlitedMembers;

        public ViewMode ViewMode
        {
            get { return this.viewMode; }
            set { this.viewMode = value; this.Changed(nameof(this.ViewMode)); }
        }

        public ViewMember1D ViewMember1D
        {
            get { return this.viewMember1D; }
            set { this.viewMember1D = value; this.Changed(nameof(this.ViewMember1D)); }
        }

        public DesignData DesignData
        {
            get { return this.designData; }
            set { this.designData = value; this.Changed(nameof(this.DesignData)); }
        }

        public ViewCssDimLines ViewCssDimLines
        {
            get { return this.viewCssDimLines; }
            set { this.viewCssDimLines = value; this.Changed(nameof(this.ViewCssDimLines)); }
        }

        public IModelItem ActiveMember
        {
            get { return this.activeMember; }
            set { this.activeMember = value; this.Changed(nameof(this.ActiveMember)); }
        }

        public RemoveAllObservableCollection<IModelItem> HighlitedMembers
        {
            get { return this.highlitedMembers ?? (this.highlitedMembers = new RemoveAllObservableCollection<IModelItem>()); }
        }

        public bool EnableNotification
        {
            get { return this.enableNotification; }
            set { this.enableNotification = value; }
        }

        private void Changed(string propertyName)
        {
            if (this.enableNotification)
            {
                this.NotifyPropertyChanged(propertyName);
            }
            else
            {
                this.Modify();
            }
        }
    }
}
