namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// Reaction CbFEM result
    /// </summary>
    public class ReactionResDataVM : BaseCheckResDataVM<ReactionResDataWr>
    {
        /// <summary>
        /// Read-only wrapper over a reaction result; only SummarySubType does any work.
        /// </summary>
        public ReactionResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        /// <summary>
        /// Horizontal force
        /// </summary>
        public double Fx
        {
            get { return this.Data.Fx; }
        }

        /// <summary>
        ///  Vertical force
        /// </summary>
        public double Fz
        {
            get { return this.Data.Fz; }
        }

        /// <summary>
        ///  Moment around the Y-axis
        /// </summary>
        public double My
        {
            get { return this.Data.My; }
        }

        /// <summary>
        /// Identification number of the item (Service node)
        /// </summary>
        public int WsDataId
        {
            get { return this.Data.WsDataId; }
        }

        /// <summary>
        /// Identification name of the item
        /// </summary>
        public string WsDataName
        {
            get { return this.Data.WsDataName; }
        }

        /// <summary>
        /// sbtName of the check exactly as is before first dot
        /// </summary>
        public string SummarySubType
        {
            get
            {
                // The stored result type is cast to the reaction enum, and each known type maps to
                // a localized label, so the text follows the UI language.
                switch (Data.ResultType)
                {
                    case ReactionResData.ReactionType.Anchors:
                        return DRDModeler.Localization.ToolResourceReader.AnchoragesLabel;
                    case ReactionResData.ReactionType.ConnectedBars:
                        return DRDModeler.Localization.ToolResourceReader.WeldedStudsLabel;
                    case ReactionResData.ReactionType.SectionCut:
                        return DRDModeler.Localization.ToolResourceReader.SectionCutLabel;
                    // Any other value, including a number with no enum member, throws, so a new
                    // reaction type needs a case here before it can be shown.
                    default:
                        throw new System.ArgumentException();
                }
            }
        }
    }
}
