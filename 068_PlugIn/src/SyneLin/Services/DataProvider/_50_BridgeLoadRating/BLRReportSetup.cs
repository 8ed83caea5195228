/*
 * Holds the choices for a bridge load rating report as a data contract. Every property is a
 * DataMember, so the whole setup round-trips through DataContractSerializer. The constructor
 * supplies the defaults of a new setup: a result table over no chosen members, with both load
 * cases and load combinations turned on.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Services.DataProvider.Results.Report; 
using SyneLin.Common.PlugIn;
using SyneLin.Common;

namespace SyneLin.Services.DataProvider._50_BridgeLoadRating
{
    [WsDataRecord] [DataContract]
    public class BLRReportSetup: ReportDataCommon
    {
        #region Constructors and Initialization
        /// <summary>
        /// DataContractSerializer does not run this constructor when deserializing. These defaults
        /// therefore hold only for setups created in code, and a member missing from incoming data
        /// stays at its type default.
        /// </summary>
        public BLRReportSetup()
        {
            ReportType = TypeReport.ResultTable;
            // Null, not an empty list, is the default here, so readers of Members have to handle
            // null.
            Members = null;
            DisableAll = false;
            SectionCheck = new CheckReportSettings();
            ConcreteSetup = false;
            LoadCases = true;
            LoadCombinations = true;
            ShowSecondOrderSetting = false;
            OnlyCalculatedTypes = TypeConcreteResults.All;
        }
        #endregion

        #region Public Properties
        [DataMember]
        public TypeReport ReportType { get; set; }

        [DataMember]
        public IList<ModelItemIdentifier> Members { get; set; }

        [DataMember]
        public bool DisableAll { get; set; }

        [DataMember]
        public CheckReportSettings SectionCheck { get; set; }

        [DataMember]
        public bool ConcreteSetup { get; set; }

        [DataMember]
        public bool LoadCases { get; set; }

        [DataMember]
        public bool LoadCombinations { get; set; }

        [DataMember]
        public bool ShowSecondOrderSetting { get; set; }

        [DataMember]
        public TypeConcreteResults OnlyCalculatedTypes { get; set; }




        #endregion
    }

}
