/*
 * Edits the section result settings, a start point (BeginX, BeginY) and a vector (VectorX,
 * VectorY), stored in a SectionResultSettingsWr. Each setter writes the value into Data, then
 * raises a delayed change notice under a localized label. Unlike the check settings, these setters
 * do not clear any results, mark the data modified or trigger checks.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.WsBase;
    using Unity;

    public class SectionResultSettingsVM : DiViewModel<SectionResultSettingsWr>
    {
        #region Constructor
        public SectionResultSettingsVM(IUnityContainer container)
            : base(container)
        {
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// The notice uses the localized SectionResultStartX label rather than the property name.
        /// </summary>
        public double BeginX
        {
            get
            {
                return this.Data.BeginX;
            }

            set
            {
                this.Data.BeginX = value;
                this.PropertyChangedDelay(DRDModeler.Localization.ToolResourceReader.SectionResultStartX);
            }
        }

        public double BeginY
        {
            get
            {
                return this.Data.BeginY;
            }

            set
            {
                this.Data.BeginY = value;
                this.PropertyChangedDelay(DRDModeler.Localization.ToolResourceReader.SectionResultStartY);
            }
        }

        /// <summary>
        /// The setter writes the value with no range check, so a zero vector is stored as given.
        /// </summary>
        public double VectorX
        {
            get
            {
                return this.Data.VectorX;
            }

            set
            {
                this.Data.VectorX = value;
                this.PropertyChangedDelay(DRDModeler.Localization.ToolResourceReader.SectionResultVectorX);
            }
        }

        public double VectorY
        {
            get
            {
                return this.Data.VectorY;
                }

            set
            {
                this.Data.VectorY = value;
                this.PropertyChangedDelay(DRDModeler.Localization.ToolResourceReader.SectionResultVectorY);
            }
        }
        #endregion Properties
    }
}
