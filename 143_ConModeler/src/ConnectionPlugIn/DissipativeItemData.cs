/*
 * Stores one dissipative item: its Id, name, active flag, command Guid and library data. Default
 * and the property initializer both start IsActive at true. Copy fills an existing instance,
 * cloning Data, and ConnectionDataContract.Clone uses it for every DissipativeZones entry.
 */
using AnalysisModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsLib;
using PrideZa.Plugin;
using System;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
    [Serializable]
    [WsDataRecord]
    public class DissipativeItemData
    {        
		public static DissipativeItemData Default
		{
			get
			{
				return new DissipativeItemData {
					IsActive = true
				};
			}
		}

        [DataMember]
        public Guid CommandId{ get; set; } 
        [DataMember]
        public LibItemData Data{ get; set; } 
        [DataMember]
        public int Id{ get; set; } 
        [DataMember]
        public bool IsActive{ get; set; } = true;
        [DataMember]
        public string Name{ get; set; }
        public static void Copy(DissipativeItemData from, DissipativeItemData to)
        {
            to.CommandId = from.CommandId;
            // A null Data stays null. Otherwise the target receives the result of Data's Clone.
            to.Data = from.Data?.Clone();
            to.Id = from.Id;
            to.IsActive = from.IsActive;
            to.Name = from.Name;
        }
    }
}
