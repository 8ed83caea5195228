/*
 * Wraps one reinforced section as a selectable entry for a list and can open a preview of it. The
 * entry starts out selected when the section's shape type equals the shape type passed to the
 * constructor. CssGeometry exposes the geometry of the section's first cross-section component.
 * The preview shows ReinfSectionCopy when one has been set, and ReinfSection otherwise.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using Fluent;
using Prism.Commands;
using Unity;
using System.Linq;
using GALVENO.StructModel.Structure;
using CI.Geometry2D.GeometryEditor;
using GALVENO.UI.Concrete.ReinforcedSectionPresent;
using GALVENO.Services.Concrete.CrossSection;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
    /// <summary>
    /// Data model for SectionVM
    /// </summary>
    public class SelectedReinfSection : NotifyPropertyChangedImpl
    {
        private bool selected;
        private double lcsRotation;
        private IUnityContainer container;
        IContainerStorage storage;
        SingleCheckSectionLimitProvider limitValueProvider;

        /// <summary>
        /// lcsRotation is only kept for the preview view model. The limit provider is created once
        /// per entry and reused by every preview.
        /// </summary>
        public SelectedReinfSection(IReinforcedSection reinfSection, IContainerStorage storage, IUnityContainer container, double lcsRotation, GALVENO.Services.Concrete.ReinforcedSection.ShapeType checkShapeType)
        {
            this.container = container;
            this.storage = storage;
            this.limitValueProvider = new UI.Concrete.ServicePoint.SingleCheckSectionLimitProvider();

            this.lcsRotation = lcsRotation;

            this.ReinfSection = reinfSection;
            this.selected = reinfSection.ShapeType == checkShapeType;

            this.PreviewCommands = new DelegateCommand<object>(Preview, CanPreview);
        }

        /// <summary>
        /// Shows preview of the reinforced section
        /// </summary>
        public DelegateCommand<object> PreviewCommands { get; set; }

        /// <summary>
        /// Is selected
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set {
                // The notification is raised only on a real change, so setting the same value
                // again does not reach bound views.
                if(value != selected)
                {
                    selected = value;
                    OnPropertyChanged("Selected");
                }
            }
        }

        public IReinforcedSection ReinfSection { get; set; }

        public IReinforcedSection ReinfSectionCopy { get; set; }

        public IRegion2D CssGeometry 
        { 
            get
            {
                // Returns null when there is no section, no cross section or no component. Only
                // the first component's geometry is returned, even if there are more.
                if(ReinfSection != null && ReinfSection.CrossSection != null && ReinfSection.CrossSection.Components.Items.Count > 0)
                {
                    return ReinfSection.CrossSection.Components.Items.First().Geometry;
                }

                return null;
            }
            
            // The empty setter makes the property writable for binding, but assigned values are
            // dropped.
            set { } 
        }

        private void Preview(object obj)
        {
            // here we provide coppy
            var previewVM = new ReinfSectionPreviewVM(ReinfSectionCopy != null ? ReinfSectionCopy : ReinfSection, lcsRotation);
            // The cancel button is hidden, so the preview dialog has a single way to close.
            var prop = new UI.Common.PropEditDialog(storage, container, previewVM, limitValueProvider:limitValueProvider) { CancelBtnVisibility = false };
            prop.ShowDialog();
        }

        private bool CanPreview(object arg)
        {
            return true;
        }
    }
}
