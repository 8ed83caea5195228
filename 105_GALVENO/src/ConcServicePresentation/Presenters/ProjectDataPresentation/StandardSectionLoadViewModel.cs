/*
 * Wraps one InputLoads object together with the country code, national annex and project data, so
 * a load-input view can bind to them. The three column-width properties either size a column with
 * Auto or collapse it to zero pixels, depending on the annex or on checks enabled in the project
 * data. The widths are computed on every read and no setter raises their change, so a refresh has
 * to come through NotifyPropertyChanged.
 */
using CI.Common;
using SingleCheck = GALVENO.Concrete.SingleCheckProject;
using Data = CI.DataModel;
using ProjectData = CI.ProjectData;
using Services = GALVENO.Services;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class StandardSectionLoadViewModel : NotifyPropertyChangedImpl, CI.DataModel.IPropertyDataChanged
    {
        /// <summary>
        /// projectData may be null, and the fatigue and fire resistance columns are then hidden.
        /// </summary>
        public StandardSectionLoadViewModel(CI.ProjectData.IProjectData projectData,SingleCheck.InputLoads inputLoadsSection,CountryCode code,Services.Setup.NationalAnnexCode annex)
        {
            this.inputLoadsSection = inputLoadsSection;
            this.code = code;
            this.annex = annex;
            this.projectData = projectData;
        }

        private SingleCheck.InputLoads inputLoadsSection;
        public SingleCheck.InputLoads InputLoadsSection
        {
            get { return inputLoadsSection; }
            set { inputLoadsSection = value; OnPropertyChanged("InputLoadsSection"); }
        }

        private CountryCode code;
        public CountryCode Code
        {
            get { return code; }
            set { code = value; OnPropertyChanged("Code"); }
        }

        private Services.Setup.NationalAnnexCode annex;
        public Services.Setup.NationalAnnexCode Annex
        {
            get { return annex; }
            set { annex = value; OnPropertyChanged("Annex"); }
        }

        public System.Windows.GridLength FreqColWidth
        {
            get
            {
                // Only the SIA2018 annex shows the frequency column; every other annex collapses
                // it to zero pixels.
                if (this.Annex == Services.Setup.NationalAnnexCode.SIA2018)
                    return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Auto);

                return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Pixel);
            }
        }

        public System.Windows.GridLength FatigueColWidth
        {
            get
            {
                // The fatigue column is shown only when the code-dependent data is an
                // IProjectDataEc with FatigueCheck set; any other code data type hides it.
                if (this.projectData != null && this.projectData.CodeDependentData is CI.ProjectData.IProjectDataEc &&
                    (this.projectData.CodeDependentData as CI.ProjectData.IProjectDataEc).FatigueCheck)
                    return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Auto);

                return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Pixel);
            }
        }

        public System.Windows.GridLength FireResistanceColWidth
        {
            get
            {
                if (this.projectData != null && this.projectData.FireResistanceCheck)
                    return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Auto);

                return new System.Windows.GridLength(0d, System.Windows.GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Lets outside code raise a change for any property name, such as the computed widths
        /// after the project checks change.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            OnPropertyChanged(property);
        }

        private CI.ProjectData.IProjectData projectData;

        /// <summary>
        /// Clears only the InputLoads reference and raises no notification; the code, annex and
        /// projectData are kept, and InputLoadsSection returns null afterwards.
        /// </summary>
        public void Release()
        {
            inputLoadsSection = null;
        }
    }
}
