/*
 * Edits the serviceability check settings held in a CheckSettingWr. Every setter first writes the
 * new value into Data, then calls MyPropertyChanged. That call clears the CbFEM results, marks the
 * data modified, reconnects the task manager, raises a delayed change notice and asks the editor
 * to re-check the serviceability limit. Crack width settings (Wst, Wlt) pass
 * CheckSLSType.SLSCwDrdTool, and deflection settings pass SLSStructureDrdTool.
 */
namespace DRDModeler.DRDPlugIn
{
    using DRDModeler.Data;
    using SyneLin.WsBase;

    using Unity;

    public class CheckSettingVM : DiViewModel<CheckSettingWr>
    {
        #region Fields
        /// <summary>
        /// Resolved once in the constructor and used by every setter through MyPropertyChanged.
        /// </summary>
        IDRDEditorVM myEditorVM;
        #endregion Fields

        #region Constructor
        public CheckSettingVM(IUnityContainer container)
            : base(container)
        {
            // Unity throws here if the container cannot resolve IDRDEditorVM, so construction
            // needs that registration.
            this.myEditorVM = this.Container.Resolve<IDRDEditorVM>();
        }
        #endregion Constructor

        #region Properties
        public bool WstCheck
        {
            get
            {
                return this.Data.WstCheck;
            }

            set
            {
                this.Data.WstCheck = value;
                // No check for an unchanged value is made, so assigning the same value still
                // clears the CbFEM results and marks the data modified. The change notice carries
                // the localized label, not the property name.
                MyPropertyChanged(CheckSLSType.SLSCwDrdTool, DRDModeler.Localization.ToolResourceReader.WstCheck);
            }
        }

        public double WstLimit
        {
            get
            {
                return this.Data.WstLimit;
            }

            set
            {
                this.Data.WstLimit = value;
                MyPropertyChanged(CheckSLSType.SLSCwDrdTool, DRDModeler.Localization.ToolResourceReader.WstLimit);
            }
        }

        public bool WltCheck
        {
            get
            {
                return this.Data.WltCheck;
            }

            set
            {
                this.Data.WltCheck = value;
                MyPropertyChanged(CheckSLSType.SLSCwDrdTool, DRDModeler.Localization.ToolResourceReader.WltCheck);
            }
        }

        public double WltLimit
        {
            get
            {
                return this.Data.WltLimit;
            }

            set
            {
                this.Data.WltLimit = value;
                MyPropertyChanged(CheckSLSType.SLSCwDrdTool, DRDModeler.Localization.ToolResourceReader.WltLimit);
            }
        }

        public bool TotalDeflectionCheck
        {
            get
            {
                return this.Data.TotalDeflectionCheck;
            }

            set
            {
                this.Data.TotalDeflectionCheck = value;
                MyPropertyChanged(CheckSLSType.SLSStructureDrdTool, DRDModeler.Localization.ToolResourceReader.TotalDeflectionCheck);
            }
        }

        public double TotalDeflectionLimit
        {
            get
            {
                return this.Data.TotalDeflectionLimit;
            }

            set
            {
                this.Data.TotalDeflectionLimit = value;
                MyPropertyChanged(CheckSLSType.SLSStructureDrdTool, DRDModeler.Localization.ToolResourceReader.TotalDeflectionLimit);
            }
        }

        public bool IncrementDeflectionCheck
        {
            get
            {
                return this.Data.IncrementDeflectionCheck;
            }

            set
            {
                this.Data.IncrementDeflectionCheck = value;
                MyPropertyChanged(CheckSLSType.SLSStructureDrdTool, DRDModeler.Localization.ToolResourceReader.IncrementDeflectionCheck);
            }
        }

        public double IncrementDeflectionLimit
        {
            get
            {
                return this.Data.IncrementDeflectionLimit;
            }

            set
            {
                this.Data.IncrementDeflectionLimit = value;
                MyPropertyChanged(CheckSLSType.SLSStructureDrdTool, DRDModeler.Localization.ToolResourceReader.IncrementDeflectionLimit);
            }
        }


        /// <summary>
        /// These fixed bounds have no setter. The general settings use a 0.001 minimum and a 0.01
        /// step, while the crack width pair uses 0.0001 for both.
        /// </summary>
        public double MinimumValue { get { return 0.001; } }
        public double SmallChangeValue { get { return 0.01; } }
        public double MinimumValueCrackWidth { get { return 0.0001; } }
        public double SmallChangeValueCrackWidth { get { return 0.0001; } }

        #endregion Properties

        #region Privates
        /// <summary>
        /// The setter has already stored the new value in Data, so each step below sees it. Only
        /// the task created with TaskIdent.CbFEM and the name "CbFEM" is cleared.
        /// </summary>
        private void MyPropertyChanged(CheckSLSType checkType, string prop)
        {
            this.myEditorVM.TaskManager.ClearResults(DrdTaskType.Create(TaskIdent.CbFEM, "CbFEM"));
            this.Data.SetModified();

            // Runs after the results are cleared and the modified flag is set, so the reconnection
            // starts from the updated state.
            this.myEditorVM.TaskManager.DoConnection(false, null);
            this.PropertyChangedDelay(prop);

            // The limit check comes last, after the change notice, and covers only the check group
            // given by the caller.
            this.myEditorVM.CheckServicabilityLimit(checkType);
        }
        #endregion Privates

    }
}
