/*
 * Edits a steel SWCC design option through a shallow copy. Setting PresentedModelItem copies the
 * item, shows the copy in the window and keeps the original. Commit writes the copy's values back
 * onto the original, and Cancel leaves the original untouched.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Steel.EN;
using GALVENO.UI.Common;
using Unity;

namespace GALVENO.ServiceOnePresentation
{
    public partial class DesignOptionSteelSWCCDataVM : ObjectPresentationControl, IObjectPresenter
    {
        private object designOptionSteelSWCCData;
        private object presentedInstance;
        IUnityContainer container;

        /// <summary>
        /// Unity picks this constructor when resolving, so the container field stays unset on this
        /// path.
        /// </summary>
        [InjectionConstructor]
        public DesignOptionSteelSWCCDataVM()
        {
            InitializeComponent();
        }

        public DesignOptionSteelSWCCDataVM(IUnityContainer container, SWCCCheckData.IDesignOptionSteelData designOptionSteelSWCCData)
        {
            this.container = container;
            InitializeComponent();
            this.PresentedModelItem = designOptionSteelSWCCData;
        }

        public object PresentedModelItem
        {
            get
            {
                return designOptionSteelSWCCData;
            }
            set
            {
                // The value must implement both ICopyable and IDesignOptionSteelData, or the casts
                // throw. Controls bind to the copy, so edits stay off the original until Commit.
                presentedInstance = ((CI.DataModel.ICopyable)value).GetShallowCopy();
                AddPresentationControlToWindow(presentedInstance);
                designOptionSteelSWCCData = (SWCCCheckData.IDesignOptionSteelData)value;
            }
        }

        public object PresentedInstance => presentedInstance;

        public bool WorkWithClone => false;

        /// <summary>
        /// Writes the edited clone's values into the presented item.
        /// </summary>
        public bool Commit()
        {
            ObjectViewModelControlBase.UpdateModel(presentedInstance, designOptionSteelSWCCData);
            return true;
        }

        public void Cancel()
        {
            return;
        }
    }
}
