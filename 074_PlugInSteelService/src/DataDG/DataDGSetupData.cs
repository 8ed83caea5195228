/*
 * Declares an empty data contract with only a parameterless constructor, so an instance serializes
 * with no data members.
 */
namespace PlugIn.SteelService.DataDG
{
    using global::PlugIn.SteelService.Main;
    using global::PlugIn.SteelService.Main.DataContract;
    using System.Runtime.Serialization;

    [DataContract]
    public class DataDGSetupData
    {
        public DataDGSetupData() { }
    }
}
