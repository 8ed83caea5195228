/*
 * Describes one member's concrete setup for the results data provider as a data-contract record:
 * the member id, whether it can be calculated, a library id and the library item data, each
 * serialized as a data member.
 */
using CI.BasicTypes;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using Unity;
using System;
using System.Runtime.Serialization;
using CI.CrossSection;
using CI.SingleCheckProject;
using CI.ReinfSectPresenter;
using CI.Common;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.Services.DataProvider.Results.Lib;
namespace SyneLin.Services.DataProvider.Results
{
    [WsDataRecordAttribute]
    [DataContract]
    public class ConcreteSetupData
    {
        public ConcreteSetupData() { }

        [DataMember]
        public int IdMember { get; set; }

        [DataMember]
        public bool CanCalculate { get; set; }

        [DataMember]
        public Guid LibId { get; set; }

        [DataMember]
        public LibItemData Property { get; set; }
    }
}
