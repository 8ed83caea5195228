/*
 * Wraps ReportStatusData as a view-type client and exposes TypeReport as a typed property that the
 * base class stores and reads under the name "TypeReport".
 */
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
    public class ReportStatusWr : UrClientComplex<ReportStatusData>
    {
        public ReportStatusWr() : base(UrClientType.View)
        {
        }

        public TypeReport TypeReport
        {
            get { return base.GetProperty<TypeReport>("TypeReport"); }
            set { base.SetProperty("TypeReport", value); }
        }
    }
}
