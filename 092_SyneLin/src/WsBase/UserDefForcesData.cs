/*
 * Serializable record holding an Id, a load case number, a Used flag and a list of load-case data
 * ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SyneLin.WsBase
{
    [DataContract]
    public class UserDefForcesData
    {
        public UserDefForcesData()
        {
            Used = true;
            LoadCaseData = new List<int>();
        }
        /// <summary>
        /// Copies only Used and a new list with the same LoadCaseData ids, so Id and LoadCase stay
        /// 0; a null source list becomes an empty one.
        /// </summary>
        public UserDefForcesData(UserDefForcesData source)
        {
            Used = source.Used;
            LoadCaseData = source.LoadCaseData == null ? new List<int>() : new List<int>(source.LoadCaseData);
        }

        [DataMember]
        public int Id { get; set; } //UserDefForceDataId

        [DataMember]
        public int LoadCase { get; set; }

        [DataMember]
        public bool Used { get; set; }

        [DataMember]
        public List<int> LoadCaseData { get; set; } //id UserDefForceLoadCaseId
    }
}
