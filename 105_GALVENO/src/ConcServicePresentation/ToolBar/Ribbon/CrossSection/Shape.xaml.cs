/*
 * Cross-section ribbon tab that decides which shape, composite, opening, dimension-line, shifting
 * and export groups are visible for the section selected in the bound SingleCheckViewModel.
 * UpdateVisibility recomputes all of them on each call, and when the selected member's type
 * differs from the stored one it saves the new type, pushes it into both shape galleries and
 * adjusts the general-shape items through FilterGallery. FilterShapes is a static helper that
 * installs a per-item filter on a collection view from a member type and the DE.Instance.Data
 * entry under key 1007. Dispose clears the data context, gallery source and command and runs its
 * cleanup once.
 */
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Логика взаимодействия для Shape.xaml
    /// </summary>
    public partial class Shape : Fluent.RibbonTabItem, IDisposable, IUpdateVisibility
    {
        /// <summary>
        /// Last member type applied to the galleries; starting at Unknown means a first section
        /// whose type is also Unknown does not trigger UpdateGalleryItems.
        /// </summary>
        MemberType memberType;
        public Shape()
        {
            memberType=MemberType.Unknown;
            InitializeComponent();
        }

        /// <summary>
        /// The filter lambda captures mainVM and memberType as passed, so a later member-type
        /// change needs another call to take effect; the flag under key 1007 is read again for
        /// every item each time the view refilters.
        /// </summary>
        internal static void FilterShapes(ICollectionView shapesFilter, SingleCheckViewModel mainVM, MemberType memberType)
        {
            shapesFilter.Filter = (item) =>
            {
                if (mainVM != null)
                { var CSSLicence = mainVM.IsCSSLicenceReady; }
                // Each item must be a GalleryImage whose CommandParameter holds a boxed ShapeType,
                // otherwise the cast throws.
                var comparedGalleryImgShape = (ShapeType)(item as GalleryImage).CommandParameter;
                switch (memberType)
                {
                    case MemberType.Beam:
                        object czech;
                        DE.Instance.Data.TryGetValue(1007, out czech);
                        // The flag counts as set only when present and non-zero; for example a
                        // stored 1 keeps only beam shapes that also pass
                        // IsAvailableFroSmallBusiness, while a stored 0 or a missing entry keeps
                        // every beam shape.
                        if (czech != null && (int)czech != 0)
                        {
                            return (ShapeTypeHelper.IsBeamShape(comparedGalleryImgShape) && ShapeTypeHelper.IsAvailableFroSmallBusiness(comparedGalleryImgShape));
                        }
                        else
                        {
                            return (ShapeTypeHelper.IsBeamShape(comparedGalleryImgShape));
                        }


                    case MemberType.Column:

                        // Reuses the czech variable declared in the Beam case, since all switch
                        // sections share one scope.
                        DE.Instance.Data.TryGetValue(1007, out czech);
                        if (czech != null && (int)czech != 0)
                        {
                            return (ShapeTypeHelper.IsColumnShape(comparedGalleryImgShape) && ShapeTypeHelper.IsAvailableFroSmallBusiness(comparedGalleryImgShape));
                        }
                        else
                        {
                            // Without the flag, CompositeTube and CompositeRoundTube always pass
                            // for columns, even where IsColumnShape would reject them; with the
                            // flag set they must pass the normal column and availability tests.
                            if (comparedGalleryImgShape == ShapeType.CompositeTube || comparedGalleryImgShape == ShapeType.CompositeRoundTube)
                            { 
                                return true;                            
                            }
                            else { return (ShapeTypeHelper.IsColumnShape(comparedGalleryImgShape)); }
                        }

                       
                    // Slabs and walls share the same slab-shape test.
                    case MemberType.Slab:
                    case MemberType.Wall:
                        return ShapeTypeHelper.IsSlabShape(comparedGalleryImgShape);
                    case MemberType.Panel:
                        return ShapeTypeHelper.IsTwoWaySlabShape(comparedGalleryImgShape);
                    // Unknown and any other member type show every item.
                    default:
                        return true;
                }
            };
        }

        /// <summary>
        /// It updates the visibility of gallery items GeneralShape
        /// </summary>
        /// <param name="mainVM"></param>
        private void FilterGallery(SingleCheckViewModel mainVM)
        {
            // Both items are hidden first, so slab, wall, unknown and panel member types all end
            // with them collapsed.
            newShape.GeneralShape.Visibility = System.Windows.Visibility.Collapsed;
            newShape.GeneralShapeCss.Visibility = System.Windows.Visibility.Collapsed;
            // A missing view model is treated as having no CSS licence.
            bool CSSLicence = mainVM?.IsCSSLicenceReady ?? false;
            object czech;

            switch (memberType)
            {
                case MemberType.Beam:
                    newShape.GeneralShape.Visibility = System.Windows.Visibility.Visible;
                    newShape.GeneralShapeCss.Visibility = CSSLicence ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    DE.Instance.Data.TryGetValue(1007, out czech);
                    // A non-zero value under key 1007 overrides the licence and hides both
                    // general-shape items for beams.
                    if (czech != null && (int)czech != 0) { 
                        newShape.GeneralShape.Visibility = System.Windows.Visibility.Collapsed;
                        newShape.GeneralShapeCss.Visibility = System.Windows.Visibility.Collapsed;
                    }
                  
                    break;
                case MemberType.Column:
                    newShape.GeneralShape.Visibility = System.Windows.Visibility.Visible;
                    newShape.GeneralShapeCss.Visibility = CSSLicence ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed ;
                    DE.Instance.Data.TryGetValue(1007, out czech);
                    // Same override for columns: with the flag set, neither general-shape item is
                    // shown whatever the licence.
                    if (czech != null && (int)czech != 0) { 
                        newShape.GeneralShape.Visibility = System.Windows.Visibility.Collapsed;
                        newShape.GeneralShapeCss.Visibility = System.Windows.Visibility.Collapsed;
                    }
                   
                    break;
                case MemberType.Panel:
                    if (mainVM != null)
                    {
                        // For panels this can hide the whole group, not a single item, and
                        // it is skipped when there is no view model.
                        newShape.Visibility = (mainVM.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) ? System.Windows.Visibility.Collapsed : newShape.Visibility;
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates visibility of tabs
        /// </summary>
        public void UpdateVisibility()
        {            
            // Nothing is updated when the data context is not a SingleCheckViewModel; a selected
            // section is required from here on.
            if(DataContext is SingleCheckViewModel context)
            {             
                var RSection = context.SelectedSingleCheckSection.ReinfSection;
                ExportReinfSection.UpdateVisibility();
                // True only when the modeler's functionality list contains AllFunctionality.
                bool HaveAllFuncionality = context.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AllFunctionality);
                //IReinforcedSection2D visibility
                this.newShape.Visibility = (RSection is IReinforcedSection2D || RSection is ITaperedReinfSection || !HaveAllFuncionality) ? Visibility.Collapsed : Visibility.Visible;
                // Staged shapes

                var visibility =  context.SelectedSingleCheckSection is StagedSectionExtreme ? this.newShape.Visibility : Visibility.Collapsed;
                // A value of 0 stored under key 1018 also hides the composite group.
                visibility = CheckCompositeCssProtection() ? visibility : Visibility.Collapsed;
                this.compositeShape.Visibility = visibility;
                // Opening
                // only for first component - not composite shape
                var vis = (RSection.ShapeType == ShapeType.Poly && RSection.CrossSection != null)
                        ? Visibility.Visible : Visibility.Collapsed;
                // Example: a Poly section whose cross-section has two components yields Collapsed
                // here even with full functionality, because openings are offered only for a
                // single component.
                vis = HaveAllFuncionality ? vis : Visibility.Collapsed;
                vis = RSection.CrossSection != null && RSection.CrossSection.Components.Items.Count>1 ? Visibility.Collapsed : vis;
                this.OpeningGroup.Visibility = vis;
                bool anyOpening = RSection.CrossSection != null
                    && context.SelectedSingleCheckSection.ReinfSection.ShapeType == ShapeType.Poly
                     && RSection.CrossSection.Components.Items.Where(comp=> comp.Geometry.Openings.Count>0).Count()>0;
                // Delete is enabled only for a Poly section with at least one component that
                // already has an opening.
                this.OpeningGroup.delete.IsEnabled = anyOpening;
                
                (DataContext as SingleCheckViewModel).CssDimLineSettingVM.DimLineSetting =
                    (DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection.CssDimLineSetting;

                // Dimension-line controls are hidden for 2D reinforced sections.
                this.CssDimLines.Visibility= (DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D ? Visibility.Collapsed : Visibility.Visible;

                this.RibbonGroupShifting.Visibility = RibbonControl.GetShiftGroupVisibility(RSection, context.SelectedSingleCheckSection.CheckMember, context.Project.RcsModeler);
                // After its own visibility is set, the shifting group refreshes its contents.
                this.RibbonGroupShifting.UpdateVisibility();

                var memberType = context.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().MemberType;
                // Galleries are refiltered only when the member type changes, so repeated calls
                // for members of the same type leave the gallery items as they are.
                if (memberType != this.memberType)
                {
                    this.memberType = memberType;
                    UpdateGalleryItems();
                }
                // MRLink - new Tab during MR
                if (context.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.OnlyReadMRlink))
                {
                    // The read-only link mode runs after all other settings so it wins, hiding
                    // every editing group including the shifting and export groups.
                    newShape.Visibility = Visibility.Collapsed;
                    compositeShape.Visibility = Visibility.Collapsed;
                    OpeningGroup.Visibility = Visibility.Collapsed;
                    RibbonGroupShifting.Visibility = Visibility.Collapsed;
                    ExportReinfSection.Visibility = Visibility.Collapsed;
                }
                if (context.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.UpdateMR))
                {
                    // The update mode hides fewer groups; the opening and shifting groups keep the
                    // visibility computed above.
                    newShape.Visibility = Visibility.Collapsed;
                    compositeShape.Visibility = Visibility.Collapsed;                    
                    ExportReinfSection.Visibility = Visibility.Collapsed;
                }
               
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the managed cleanup has already run.
            GC.SuppressFinalize(this);
        }

        private void UpdateGalleryItems()
        {

            // Both galleries receive the stored member type before FilterGallery adjusts the
            // general-shape items against the current view model.
            newShape.MemberType = memberType;
            compositeShape.MemberType = memberType;
            FilterGallery(DataContext as SingleCheckViewModel);
        }

        /// <summary>
        /// Set only inside the disposing branch, so repeated Dispose calls skip the cleanup.
        /// </summary>
        private bool disposed;

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The data context is cleared first, before gallery source and command
                    // references are released.
                    SetValue(FrameworkElement.DataContextProperty, null);

                    newShape.ShapeGallery.SetValue(ItemsControl.ItemsSourceProperty, null);
                    newShape.ShapeGallery = null;

                    if (newShape.GeneralShape != null)
                    {
                        newShape.GeneralShape.Command = null;
                        newShape.GeneralShape = null;
                        RibbonGroupShifting.Dispose();
                    }
                    newShape = null;
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Returns true when key 1018 is absent or holds a non-zero value; only a stored 0 returns
        /// false.
        /// </summary>
        private bool CheckCompositeCssProtection()
        {
            object alwaysReloadShapesAtActivation;
            DE.Instance.Data.TryGetValue(1018, out alwaysReloadShapesAtActivation);

            return alwaysReloadShapesAtActivation == null || (int)alwaysReloadShapesAtActivation != 0;
        }
    }
}
