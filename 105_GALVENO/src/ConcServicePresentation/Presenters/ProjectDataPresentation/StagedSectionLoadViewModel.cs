/*
 * View model for the extreme loads of a staged section, holding the design code, annex, project
 * data and the single check project whose presentation setting controls how forces are shown. Each
 * of the eight load properties reads LoadImpulse as an InternalForce and, when RecalcForcesToCss
 * is set, passes it to Move with the loads' reference point X and Y. Column widths for fatigue and
 * fire resistance follow the same project flags as the slab view model. The parameterless
 * NotifyPropertyChanged refreshes all eight load bindings at once, for example after the
 * presentation setting or the loads change.
 */
using System.Windows;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Setup;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class StagedSectionLoadViewModel : NotifyPropertyChangedImpl, IPropertyDataChanged
    {
        private InputLoadsStagedSectionExtreme inputLoadsStagedSectionExtreme;
        private CountryCode code;
        private NationalAnnexCode annex;
        /// <summary>
        /// Source of the fatigue and fire-resistance flags; null keeps both columns hidden.
        /// </summary>
        private IProjectData projectData;
        /// <summary>
        /// Its ResultPresentationSetting.RecalcForcesToCss flag decides, on every read, whether the
        /// load getters move forces to the reference point.
        /// </summary>
        private GALVENO.Concrete.SingleCheckProject.SingleCheckProject singleCheckProject;
        /// <summary>
        /// Initializes a new instance of the <see cref="StagedSectionLoadViewModel"/> class.
        /// </summary>
        /// <param name="projectData">The project data.</param>
        /// <param name="inputLoadsStagedSectionExtreme">The input loads of the staged section.</param>
        /// <param name="code">The code.</param>
        /// <param name="annex">The annex.</param>
        /// <param name="singleCheckProject">The single check project.</param>
        public StagedSectionLoadViewModel(IProjectData projectData, InputLoadsStagedSectionExtreme inputLoadsStagedSectionExtreme, CountryCode code, NationalAnnexCode annex, GALVENO.Concrete.SingleCheckProject.SingleCheckProject singleCheckProject)
        {
            // Arguments are stored without checks; the load getters read singleCheckProject and
            // the loads directly, so both must be non-null while those getters are read.
            this.inputLoadsStagedSectionExtreme = inputLoadsStagedSectionExtreme;
            this.code = code;
            this.annex = annex;
            this.projectData = projectData;
            this.singleCheckProject = singleCheckProject;
        }
        
        /// <summary>
        /// Gets or sets the input loads of the staged section.
        /// </summary>
        /// <value>
        /// The input loads of the staged section.
        /// </value>
        public InputLoadsStagedSectionExtreme InputLoadsStagedSectionExtreme
        {
            get { return inputLoadsStagedSectionExtreme; }
            set
            {
                inputLoadsStagedSectionExtreme = value;
                OnPropertyChanged("InputLoadsStagedSectionExtreme");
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
        /// Auto width only when the code-dependent data is IProjectDataEc with FatigueCheck true;
        /// every other case, including null projectData, gives zero pixels.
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
        /// Shown only when projectData.FireResistanceCheck is true; the code-dependent data plays
        /// no part in the result.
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
        /// Raises a change for any given name; the parameterless overload below uses it for the
        /// load properties.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Clears the loads without notifying; the load getters dereference this field, so they
        /// must not be read afterwards.
        /// </summary>
        public void Release()
        {
            inputLoadsStagedSectionExtreme = null;
        }       

        /// <summary>
        /// With RecalcForcesToCss true, the ULS force goes to Move with ReferencePoint.X and
        /// ReferencePoint.Y; with it false, LoadImpulse is returned unchanged. The check runs on
        /// every read, so toggling the setting takes effect after a notification.
        /// </summary>
        public InternalForce ULSLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss)? (this.inputLoadsStagedSectionExtreme.ULSLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.ULSLoad.LoadImpulse as InternalForce); }      
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the accidental load; the property name is spelled
        /// AcccidentalLoad and bindings must use that spelling.
        /// </summary>
        public InternalForce AcccidentalLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.AccidentalLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.AccidentalLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the fatigue load.
        /// </summary>
        public InternalForce FatigueLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.FatigueLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.FatigueLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the cyclic fatigue load.
        /// </summary>
        public InternalForce FatigueCyclicLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.FatigueCyclicLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.FatigueCyclicLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the characteristic load.
        /// </summary>
        public InternalForce CharacteristicLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.CharacteristicLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.CharacteristicLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the frequent load.
        /// </summary>
        public InternalForce FrequentLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.FrequentLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.FrequentLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the quasi-permanent load.
        /// </summary>
        public InternalForce QuasiPermanentLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.QuasiPermanentLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.QuasiPermanentLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Same pattern as ULSLoad, applied to the fire-resistance load.
        /// </summary>
        public InternalForce FireResistanceLoad
        {
            get { return (singleCheckProject.ResultPresentationSetting.RecalcForcesToCss) ? (this.inputLoadsStagedSectionExtreme.FireResistanceLoad.LoadImpulse as InternalForce).Move(this.inputLoadsStagedSectionExtreme.ReferencePoint.X, this.inputLoadsStagedSectionExtreme.ReferencePoint.Y) : (this.inputLoadsStagedSectionExtreme.FireResistanceLoad.LoadImpulse as InternalForce); }
        }

        /// <summary>
        /// Raises all eight load properties so bindings re-evaluate them. Each string must match
        /// its property name exactly, including AcccidentalLoad, or that binding is not refreshed.
        /// </summary>
        public void NotifyPropertyChanged()
        {
            NotifyPropertyChanged("ULSLoad");
            NotifyPropertyChanged("AcccidentalLoad");
            NotifyPropertyChanged("FatigueLoad");
            NotifyPropertyChanged("FatigueCyclicLoad");
            NotifyPropertyChanged("CharacteristicLoad");
            NotifyPropertyChanged("FrequentLoad");
            NotifyPropertyChanged("QuasiPermanentLoad");

            NotifyPropertyChanged("FireResistanceLoad");
        }
    }
}
