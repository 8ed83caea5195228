/*
 * Exposes the SIA-specific parts of concrete project data to the UI: exposure classes, design
 * working life and material lists filtered for SIA. Each SIA property reads through a cast of
 * ProjectDataConcrete to IProjectDataConcreteSIA, so the wrapped data must implement that
 * interface. Both constructors subscribe to change notifications from ExposureClassesData, and
 * Release unsubscribes. A change in the exposure data is fed back through the ExposureClassesData
 * setter, which raises notifications for the dependent material list and selection. Design working
 * life is offered as 50 or 100 years and becomes 50 when unset.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.SIA;
using GALVENO.UI.Concrete.ServicePoint.Presenters.ProjectDataPresentation;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using Prism.Commands;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using CI.ProjectData;
using CI.DataModel;
using System.ComponentModel;
namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class ProjectDataConcreteSIAViewModel : ProjectDataConcreteViewModel
    {
        /// <summary>
        /// Backing list of (years, label) pairs for the working life choice, rebuilt by
        /// SetDesignWorkingLife.
        /// </summary>
        private List<KeyValuePair<int, string>> designWorkingLifeSource;

        /// <summary>
        /// DesignWorkingLifeEnable reads this, and the copy constructor copies its functionality
        /// list into a new RcsModeler.
        /// </summary>
        internal IRcsModeler RcsModeler { get; set; }

        public ProjectDataConcreteSIAViewModel(IProjectDataConcrete projectDataConcrete, IProjectData projectData, IContainerStorage contStorage, IRcsModeler rcsModeler, IMprlItemToProjectControl mprlControler)
            : base(projectDataConcrete, projectData, contStorage, mprlControler)
        {
            // SetDesignWorkingLife only touches working life data, so it can run before RcsModeler
            // is assigned.
            SetDesignWorkingLife();
            // The handler is removed before it is added, so this instance is attached to the
            // exposure data at most once.
            RcsModeler = rcsModeler;
            (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
        }

        /// <summary>
        /// The clone gets its own RcsModeler holding a new list built from the source's
        /// functionality, so adding to or removing from one list leaves the other unchanged.
        /// </summary>
        public ProjectDataConcreteSIAViewModel(ProjectDataConcreteSIAViewModel source)
            : base(source)
        {
            RcsModeler = new RcsModeler
            {
                Functionality = new List<RcsFuncion>(source.RcsModeler.GetFunctionality())
            };
            (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
            // If the copied data has a working life of 0, it is set to 50 here.
            SetDesignWorkingLife();
        }

        /// <summary>
        /// Assigning stores the object in the SIA data and raises ExposureClasses,
        /// ConcreteMaterialSource and SelectedNameConcrete, because GetConcreteMaterialSource
        /// filters on the maximum exposure class.
        /// </summary>
        public IExposureClassesDataSIA ExposureClassesData
        {
            get
            {
                return (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData;
            }
            set
            {
                (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData = value;
                OnPropertyChanged("ExposureClasses");
                OnPropertyChanged("ConcreteMaterialSource");
                OnPropertyChanged("SelectedNameConcrete");
            }
        }

        public int DesignWorkingLife
        {
            get
            {
                return (ProjectDataConcrete as IProjectDataConcreteSIA).DesignWorkingLife;
            }
            set
            {
                // The value is written and notified only when it actually changes; assigning the
                // current value raises nothing.
                if (value != (ProjectDataConcrete as IProjectDataConcreteSIA).DesignWorkingLife)
                {
                    (ProjectDataConcrete as IProjectDataConcreteSIA).DesignWorkingLife = value;
                    OnPropertyChanged("DesignWorkingLife");
                }
            }
        }

        public List<KeyValuePair<int, string>> DesignWorkingLifeSource
        {
            get
            {
                return designWorkingLifeSource;
            }
            set
            {
                // The comparison is by reference, so assigning a new list with the same items
                // still replaces it and notifies.
                if (value != DesignWorkingLifeSource)
                {
                    designWorkingLifeSource = value;
                    OnPropertyChanged("DesignWorkingLifeSource");
                }
            }
        }

        /// <summary>
        /// False whenever the functionality list contains ElevatedTemperature, true otherwise,
        /// including for an empty list.
        /// </summary>
        public bool DesignWorkingLifeEnable => !RcsModeler.GetFunctionality().Any((RcsFuncion c) => c == RcsFuncion.ElevatedTemperature);

        public override object Clone()
        {
            return new ProjectDataConcreteSIAViewModel(this);
        }

        /// <summary>
        /// Ignores the value for SIA.
        /// </summary>
        public override void SetIsAllowedChangeNatCodeSetting(bool value)
        {
        }

        public override void SetNAButtonVisible(bool value)
        {
        }

        /// <summary>
        /// Always false for SIA, regardless of any value passed to SetNAButtonVisible.
        /// </summary>
        public override bool GetNAButtonVisible()
        {
            return false;
        }

        /// <summary>
        /// Runs every element of the IMaterial container through the SIA concrete filter,
        /// configured with the current maximum exposure class, so the result follows the exposure
        /// data. The filter's output is cast to List&lt;IMatConcrete&gt;, and that cast throws if
        /// the filter returns another type.
        /// </summary>
        public override List<IMatConcrete> GetConcreteMaterialSource()
        {
            MaterialSIAConcreteFilter materialSIAConcreteFilter = new MaterialSIAConcreteFilter
            {
                ExposureClass = ExposureClassesData.MaxExposureClass()
            };
            object converter = materialSIAConcreteFilter;
            // Convert is called with the element values, IEnumerable as target type, and null
            // parameter and culture.
            return (List<IMatConcrete>)((MaterialSIAConcreteFilter)converter).Convert(Storage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

        /// <summary>
        /// Unlike the concrete filter, the reinforcement filter gets no settings and reads from the
        /// IMatReinforcement container.
        /// </summary>
        public override List<IMatReinforcement> GetReinforcementMaterialSource()
        {
            object converter = new MaterialSIAReinfFilter();
            return (List<IMatReinforcement>)((MaterialSIAReinfFilter)converter).Convert(Storage.GetContainer<IMatReinforcement>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

        /// <summary>
        /// The tendon filter likewise gets no settings and reads from the IMatPrestressSteel
        /// container.
        /// </summary>
        public override List<IMatPrestressSteel> GetTendonMaterialSource()
        {
            object converter = new MaterialSIATendonFilter();
            return (List<IMatPrestressSteel>)((MaterialSIATendonFilter)converter).Convert(Storage.GetContainer<IMatPrestressSteel>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

        /// <summary>
        /// Detaches the exposure-data handler; until then, the exposure data holds a reference to
        /// this view model through the event.
        /// </summary>
        public override void Release()
        {
            (ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
        }

        public override int GetDesignWorkingLife()
        {
            return DesignWorkingLife;
        }

        /// <summary>
        /// A fixed code label that does not depend on the project data.
        /// </summary>
        public override string GetCodeName()
        {
            return "SIA 262:2013, 1.1.2013";
        }

        /// <summary>
        /// Any property change on the exposure data re-runs the ExposureClassesData setter with the
        /// sender. That stores the sender back and raises the dependent notifications; a sender of
        /// another type would be stored as null.
        /// </summary>
        private void ExposureClassesData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ExposureClassesData = sender as IExposureClassesDataSIA;
        }

        private void SetDesignWorkingLife()
        {
            // The list is rebuilt on every call, so DesignWorkingLifeSource always notifies here.
            DesignWorkingLifeSource = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(50, Resources.Years50),
                new KeyValuePair<int, string>(100, Resources.Years100)
            };
            // 0 means unset: for example, fresh data with 0 becomes 50 through the setter, which
            // also raises DesignWorkingLife, while 100 is left as it is.
            if (DesignWorkingLife == 0)
            {
                DesignWorkingLife = 50;
            }
        }
    }
}
