/*
 * Serializable data contract holding setup state: a test flag and a tab index that starts at zero.
 */
namespace SyneLin.Services.DataProvider._50_BridgeLoadRating
{
    using System.Runtime.Serialization;

    [DataContract]
    public class BLRDataSetupData
    {
        public BLRDataSetupData()
        {
        }

        [DataMember]
        public bool TestBool { get; set; }

        [DataMember]
        public int TabIndex { get; set; } = 0;
    }
}
