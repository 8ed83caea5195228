/*
 * Serializable contract that pairs an editable part and a read-only part, with a factory property
 * that builds an instance with both parts filled in.
 */
namespace PlugIn.SteelService.Main.DataContract
{
    using global::PlugIn.SteelService.Main.DataContract;
    using System.Runtime.Serialization;

    [DataContract]
    public class MainDataContract
    {
        public MainDataContract() { }
        [DataMember]
        public EditDataContract EditData { get; set; }
        [DataMember]
        public ReadOnlyDataContract ReadOnlyData { get; set; }
        /// <summary>
        /// Each read builds a new instance, so callers never share one object; the plain
        /// constructor instead leaves both parts null.
        /// </summary>
        public static MainDataContract Default
        {
            get
            {
                MainDataContract dataContract = new MainDataContract();
                dataContract.EditData = new EditDataContract();
                dataContract.ReadOnlyData = new ReadOnlyDataContract();
                return dataContract;
            }
        }
    }
}
