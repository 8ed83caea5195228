using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// Base of the data of the DR model's script commands: the name of the object a command makes
    /// and the id of its operation in the script, which the model object keeps as its OperationId.
    /// </summary>
    [DataContract]
    public abstract class DRDesignCmdData : IDRDesignCmdData
    {
        [DataMember]
        public int OperationId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
