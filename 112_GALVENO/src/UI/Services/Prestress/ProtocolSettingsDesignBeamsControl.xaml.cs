/*
 * Dialog content that edits a TendonDesignerDocumentSettingViewModel on a shallow copy, not on the
 * original. The constructor sets PresentedModelItem, which keeps the original and binds the copy
 * as DataContext. Commit then copies the DocumentSettings and DesignMemberDocumentSettings
 * properties from the copy back into the original. The container and the visibility of the inner
 * design-beam settings control are applied only once the control has loaded.
 */
using System.Windows;

using CI.DataModel;
using GALVENO.UI.Common;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// ProtocolSettingsDesignBeamsControl.xaml.
    /// </summary>
    public partial class ProtocolSettingsDesignBeamsControl : ObjectPresentationControl, IObjectPresenter
    {
        /// <summary>
        /// The original view model that Commit writes into.
        /// </summary>
        private object documentSetting = null;
        /// <summary>
        /// The shallow copy the bindings edit.
        /// </summary>
        private object presentedInstance = null;
        private IUnityContainer container;
        private bool showSettingsDesignBeamControl;
        #region constructor
        public ProtocolSettingsDesignBeamsControl(IUnityContainer container,
            TendonDesignerDocumentSettingViewModel docSetting,
            bool disableRcsCheck,
            bool showSettingsDesignBeamControl)
        {
            this.container = container;
            // Must run before the next two lines, which use the named inner control that
            // InitializeComponent creates.
            InitializeComponent();
            this.PresentedModelItem = docSetting;
            protocolSettingsDesignBeamControl.DisableRcsCheck = disableRcsCheck;
            this.showSettingsDesignBeamControl = showSettingsDesignBeamControl;
        }
        #endregion

        #region IObjectPresenter members
        public object PresentedModelItem
        {
            get
            {
                return documentSetting;
            }
            set
            {
                // The value must implement ICopyable and be a
                // TendonDesignerDocumentSettingViewModel, or a cast throws; a null value throws
                // here before anything is stored.
                presentedInstance = ((ICopyable)value).GetShallowCopy();
                DataContext = presentedInstance;

                TendonDesignerDocumentSettingViewModel data = (TendonDesignerDocumentSettingViewModel)value;
                documentSetting = data;
            }
        }

        /// <summary>
        /// Gets the presented instance.
        /// </summary>
        public object PresentedInstance
        {
            get { return presentedInstance; }
        }

        public IUnityContainer Container
        {
            get { return container; }
            set { container = value; }
        }

        /// <summary>
        /// Reports false even though editing goes through the copy this control makes itself.
        /// </summary>
        public bool WorkWithClone
        {
            get { return false; }
        }

        /// <summary>
        /// Commits this instance.
        /// </summary>
        public bool Commit()
        {
            TendonDesignerDocumentSettingViewModel cloneData = presentedInstance as TendonDesignerDocumentSettingViewModel;
            TendonDesignerDocumentSettingViewModel data = documentSetting as TendonDesignerDocumentSettingViewModel;

            // Only these two nested setting objects are copied back, so any other property changed
            // on the copy does not reach the original.
            ReflectionTools.CopyProperties(cloneData.DocumentSettings, data.DocumentSettings);
            ReflectionTools.CopyProperties(cloneData.DesignMemberDocumentSettings, data.DesignMemberDocumentSettings);

            return true;
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {

        }
        #endregion

        /// <summary>
        /// The container is passed on at load, not in the constructor, so a container set through
        /// the Container property after construction is the one used.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            protocolSettingsDesignBeamControl.Container = Container;
            protocolSettingsDesignBeamControl.Visibility = showSettingsDesignBeamControl ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
