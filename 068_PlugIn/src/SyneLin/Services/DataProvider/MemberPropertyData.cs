/*
 * Holds one member's serializable property data and calculation setup, identified by a model
 * identifier and an integer id, plus a modify flag, and can copy itself with Clone.
 */
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using System.Runtime.Serialization;

namespace SyneLin.Services.DataProvider
{
	[DataContract]
	public class MemberPropertyData
	{
        public MemberPropertyData()
        {
        }

		[DataMember]
		public ModelItemIdentifier MemberId { get; set; }
        
        [DataMember]
		public int IdMember { get; set; }

		[DataMember]
		public WsLibData Property { get; set; }

		[DataMember]
		public WsLibData CalcSetup { get; set; }

        [DataMember]
        public bool IsModify { get; set; }

        public MemberPropertyData Clone()
        {
            // The field-by-field copy keeps MemberId as copied, while Property and CalcSetup are
            // then replaced by their own Clone results, and a null one stays null.
            MemberPropertyData prop = MemberwiseClone() as MemberPropertyData;
            if (Property != null)
            {
                prop.Property = Property.Clone();
            }

            if (CalcSetup != null)
            {
                prop.CalcSetup = CalcSetup.Clone();
            }

            return prop;
        }
    }
}
