/*
 * Serializable data contract whose only member is a single boolean test flag.
 */
namespace SyneLin.Services.DataProvider._50_BridgeLoadRating
{
    using System.Runtime.Serialization;

    [DataContract]
    public class BLRResultsSetupData
    {
        public BLRResultsSetupData()
        {
        }

        [DataMember]
        public bool TestBool { get; set; }
    }
}
