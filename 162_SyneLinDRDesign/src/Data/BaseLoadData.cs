using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// Base of the data of the DR model's load commands (load impulses, internal forces): the
    /// command data's name and operation id, which the editor sets on the load it hands over.
    /// </summary>
    [DataContract]
    public abstract class BaseLoadData : DRDesignCmdData
    {
    }
}
