/*
 * Carries the report data for one section check as a serializable data contract. It extends
 * ReportDataCommon with the member identifier, report styles, the plugin report and the service
 * input parameters.
 */
using CI.ConcreteResults;
using CI.Geometry2D;
using CI.ReinforcementEC2.Entities;
using GALVENO.Results.Checks;
using GALVENO.Services.Common;
using GALVENO.Services.MemberSection.Aci318.Results;
using GALVENO.Services.MemberSection.Common.Results;
using GALVENO.Services.MemberSection.DirectModel;
using GALVENO.Services.MemberSection.EC2;
using GALVENO.StructModel;
using CI.StructuralElements;
using SyneLin.Common.PlugIn;
using SyneLin.DataProvider.General.Templates;
using SyneLin.DataProvider.Results;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Annotation;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.Services.Model.MemberSection;
using System.Runtime.Serialization;
using PlugIn.ConcreteService;
using PlugIn.ConcreteService.Utilities;
using CI.ReinforcementSIA.Entities;

namespace SyneLin.Services.DataProvider.Results.Report
{
    /// <summary>
    /// DataContractSerializer writes only members marked DataMember, so Member is the only property
    /// shown here that is kept. ReportStyles, PluginReport and ServiceInputParam come back null
    /// after deserialization.
    /// </summary>
    [DataContract()]
    public class SectionCheckReportData : ReportDataCommon
    {
        [DataMember]
        public ModelItemIdentifier Member { get; set; }
        public ReportStyles ReportStyles { get; set; }
        public ConcretePluginReport PluginReport { get; set; }

        public GALVENO.Services.Common.IServiceInputParam ServiceInputParam { get; set; }
    }
}
