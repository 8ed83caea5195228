/*
 * Wraps an InputLoadsSlab together with the design code and national annex for display, and
 * exposes GridLength values a grid can bind to show or hide columns. Auto width shows a column and
 * a zero-pixel width hides it. The frequent column depends on the Dutch annex, the fatigue column
 * on IProjectDataEc.FatigueCheck and the fire column on FireResistanceCheck. Setting Annex raises
 * only Annex, so callers use NotifyPropertyChanged with a width's name to refresh it.
 */
using System.Windows;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Setup;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class SlabSectionLoadViewModel : NotifyPropertyChangedImpl, IPropertyDataChanged
    {
        private InputLoadsSlab inputLoadsSlab;
        private CountryCode code;
        private NationalAnnexCode annex;
        /// <summary>
        /// Source of the fatigue and fire-resistance flags; may be null, in which case those
        /// columns stay hidden.
        /// </summary>
        private IProjectData projectData;

        /// <summary>
        /// Initializes a new instance of the <see cref="SlabSectionLoadViewModel"/> class.
        /// </summary>
        /// <param name="projectData">The project data.</param>
        /// <param name="inputLoadsSlab">The input loads slab.</param>
        /// <param name="code">The code.</param>
        /// <param name="annex">The annex.</param>
        public SlabSectionLoadViewModel(IProjectData projectData, InputLoadsSlab inputLoadsSlab, CountryCode code, NationalAnnexCode annex)
        {
            // Arguments are stored as given, without checks.
            this.inputLoadsSlab = inputLoadsSlab;
            this.code = code;
            this.annex = annex;
            this.projectData = projectData;
        }

        /// <summary>
        /// Gets or sets the input loads slab.
        /// </summary>
        /// <value>
        /// The input loads slab.
        /// </value>
        public InputLoadsSlab InputLoadsSlab
        {
            get { return inputLoadsSlab; }
            set
            {
                inputLoadsSlab = value;
                OnPropertyChanged("InputLoadsSlab");
            }
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public CountryCode Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged("Code");
            }
        }

        /// <summary>
        /// Gets or sets the annex.
        /// </summary>
        /// <value>
        /// The annex.
        /// </value>
        public NationalAnnexCode Annex
        {
            get { return annex; }
            set
            {
                annex = value;
                OnPropertyChanged("Annex");
            }
        }

        /// <summary>
        /// Returns Auto width only for NL_Dutch; for any other annex the column gets zero pixels
        /// and is collapsed.
        /// </summary>
        public GridLength FreqColWidth
        {
            get
            {
                if (Annex == NationalAnnexCode.NL_Dutch)
                {
                    return new GridLength(0, GridUnitType.Auto);
                }
                else
                {
                    return new GridLength(0, GridUnitType.Pixel);
                }
            }
        }

        /// <summary>
        /// Hidden when projectData is null, when its code-dependent data is not IProjectDataEc, or
        /// when FatigueCheck is false; e.g. an IProjectDataEc with FatigueCheck true gives Auto
        /// width.
        /// </summary>
        public GridLength FatigueColWidth
        {
            get
            {
                if (projectData != null)
                {
                    IProjectDataEc ec = projectData.CodeDependentData as IProjectDataEc;
                    if (ec != null && ec.FatigueCheck)
                    {
                        return new GridLength(0, GridUnitType.Auto);
                    }
                }
                return new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Visibility here depends only on projectData.FireResistanceCheck; the code-dependent data
        /// does not affect the result.
        /// </summary>
        public GridLength FireResistanceColWidth
        {
            get
            {
                if (projectData != null)
                {
                    IProjectDataEc ec = projectData.CodeDependentData as IProjectDataEc;
                    if (projectData != null && projectData.FireResistanceCheck)
                    {
                        return new GridLength(0, GridUnitType.Auto);
                    }
                }
                return new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Lets callers raise a change for any property name, such as a column width after project
        /// settings change.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Drops the reference to the loads without raising a notification; InputLoadsSlab returns
        /// null afterwards.
        /// </summary>
        public void Release()
        {
            inputLoadsSlab = null;
        }
    }
}
