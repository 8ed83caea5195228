/*
 * One row of a concrete check-result table, holding the section id, the check status, the member
 * name, the check type as text and as an index, the zone and extreme text, and the checked value.
 */
using GALVENO.UI.Services.Concrete.Results;
using GALVENO.Results.Checks;

namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    public class ResultTableData
    {
        public int SectionId { get; set; }
        public CheckResult Status { get; set; }
        public string MemberName { get; set; }
        public string CheckTypeName { get; set; }
        public CheckResultInx CheckType { get; set; }
        public string ZoneBeginEnd { get; set; }
        public string Extreme { get; set; }
        public double CheckValue { get; set; }
    }
}
