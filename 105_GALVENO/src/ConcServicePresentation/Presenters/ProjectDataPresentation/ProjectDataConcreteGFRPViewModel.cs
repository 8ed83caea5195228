/*
 * Extends ProjectDataConcreteViewModel for the GFRP case, exposing the exposure classes and design
 * working life stored on the wrapped IProjectDataConcreteGFRP. Both constructors subscribe to the
 * exposure data's PropertyChanged event and then fill the working-life choices, while Release
 * detaches that handler again. When the exposure data reports a change, the handler routes it back
 * through the ExposureClassesData setter, whose notifications make bindings re-read the concrete
 * material list, which GetConcreteMaterialSource filters by the highest exposure class. National
 * annex controls are switched off and no tendon materials are offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using GALVENO.ConcServicePresentation.Presenters.Common;
using GALVENO.ConcServicePresentation.Presenters.Mprl;
using GALVENO.Services.Concrete;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using GALVENO.Services.Concrete.GFRP;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.ProjectDataEC;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Properties;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel.Libraries.MatConControler;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class ProjectDataConcreteGFRPViewModel : ProjectDataConcreteViewModel
    {
        /// <summary>
        /// Options for the working-life selector as pairs of years and display text;
        /// SetDesignWorkingLife fills it during construction.
        /// </summary>
        private List<KeyValuePair<int, string>> designWorkingLifeSource;

        /// <summary>
        /// Removing the handler before adding it keeps at most one subscription of this instance.
        /// SetDesignWorkingLife runs last and may write a default of 50 years into the wrapped
        /// data.
        /// </summary>
        public ProjectDataConcreteGFRPViewModel(IProjectDataConcrete projectDataConcrete, CI.ProjectData.IProjectData projectData,
            CI.DataModel.IContainerStorage contStorage,
            GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler) :
            base(projectDataConcrete, projectData, contStorage, mprlControler)
        {
            (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
            SetDesignWorkingLife();
        }

        /// <summary>
        /// Copy constructor used by Clone; it repeats the subscription and working-life setup for
        /// the new instance so the copy reacts to exposure changes on its own.
        /// </summary>
        public ProjectDataConcreteGFRPViewModel(ProjectDataConcreteGFRPViewModel source) :
            base(source)
        {
            (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
            SetDesignWorkingLife();
        }

        public IExposureClassesDataGFRP ExposureClassesData
        {
            get { return (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData; }
            // The setter raises ExposureClasses, ConcreteMaterialSource and SelectedNameConcrete
            // rather than ExposureClassesData, so bindings re-read the exposure classes and the
            // material list that depends on the highest exposure class.
            set
            {
                (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData = value;
                OnPropertyChanged("ExposureClasses");
                OnPropertyChanged("ConcreteMaterialSource");
                OnPropertyChanged("SelectedNameConcrete");

            }
        }

        public int DesignWorkingLife
        {
            get { return (ProjectDataConcrete as IProjectDataConcreteGFRP).DesignWorkingLife; }
            set
            {
                // Only a changed value is stored and announced; setting 50 when 50 is already
                // stored raises nothing.
                if (value != (ProjectDataConcrete as IProjectDataConcreteGFRP).DesignWorkingLife)
                {
                    (ProjectDataConcrete as IProjectDataConcreteGFRP).DesignWorkingLife = value;
                    OnPropertyChanged("DesignWorkingLife");
                }
            }
        }

        public List<KeyValuePair<int, string>> DesignWorkingLifeSource
        {
            get { return designWorkingLifeSource; }
            set
            {
                // The comparison is by list reference, so assigning a new list with equal contents
                // still stores it and notifies.
                if (value != DesignWorkingLifeSource)
                {
                    designWorkingLifeSource = value;
                    OnPropertyChanged("DesignWorkingLifeSource");
                }
            }
        }

        public override object Clone()
        {
            return new ProjectDataConcreteGFRPViewModel(this);
        }

        /// <summary>
        /// No-op: the GFRP variant ignores the request to allow national code setting changes.
        /// </summary>
        public override void SetIsAllowedChangeNatCodeSetting(bool value)
        {
        }

        /// <summary>
        /// No-op: the national annex button visibility cannot be changed for this variant.
        /// </summary>
        public override void SetNAButtonVisible(bool value)
        {
        }

        /// <summary>
        /// Always false, so the national annex button is never reported as visible.
        /// </summary>
        public override bool GetNAButtonVisible()
        {
            return false;
        }

        /// <summary>
        /// The filter receives the highest exposure class from ExposureClassesData and then
        /// converts every element of the stored IMaterial container; the converter's result is cast
        /// to List&lt;IMatConcrete&gt;.
        /// </summary>
        public override List<IMatConcrete> GetConcreteMaterialSource()
        {
            MaterialGFRPConcreteFilter matFilter = new MaterialGFRPConcreteFilter();
            matFilter.ExposureClass = this.ExposureClassesData.MaxExposureClass();
            return (List<IMatConcrete>)matFilter.Convert(Storage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

        public override List<IMatReinforcement> GetReinforcementMaterialSource()
        {
            // Unlike the concrete list, this filter gets no exposure class; it is applied to all
            // elements of the IMatReinforcement container.
            var matFilter = new MaterialGFRPReinfFilter();
            return (List<IMatReinforcement>)matFilter.Convert(Storage.GetContainer<IMatReinforcement>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

        public override List<IMatPrestressSteel> GetTendonMaterialSource()
        {
            // Always a new empty list, so no prestressing tendon material can be chosen.
            return new List<IMatPrestressSteel>();
        }

        /// <summary>
        /// Call when the view model is discarded; it removes the handler added by the constructors
        /// so the exposure data stops calling into this instance.
        /// </summary>
        public override void Release()
        {
            (ProjectDataConcrete as IProjectDataConcreteGFRP).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
        }

        public override int GetDesignWorkingLife()
        {
            return DesignWorkingLife;
        }

        public override string GetCodeName()
        {
            return GALVENO.UI.Services.Properties.Resources.CodeEN1992_1_1_GFRP;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ExposureClassesData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ExposureClassesData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reassigning the sender through the setter is what turns any exposure-data change
            // into the three notifications raised there.
            this.ExposureClassesData = sender as IExposureClassesDataGFRP;
        }

        private void SetDesignWorkingLife()
        {
            // Two choices are offered: 50 and 100 years, with display texts from resources.
            DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
            {
                new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100)
            };

            // A stored 0 counts as unset and becomes 50 through the property, so the change
            // notification is raised because 50 differs from 0.
            if (DesignWorkingLife ==0)
            {
                DesignWorkingLife=50;
            }
        }
    }
}
