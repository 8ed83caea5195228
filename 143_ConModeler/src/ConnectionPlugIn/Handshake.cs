using ConModeler.DataContracts;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    [DataContract]
    [KnownType(typeof(RequiredPartTypeDescrition[]))]
    public class RequiredPartTypeDescritionArray
    {
        /// <summary>
        /// Items may be null after deserialization if the sender left it unset, so callers should
        /// check it before enumerating.
        /// </summary>
        [DataMember]
        public RequiredPartTypeDescrition[] Items { get; set; }
    }

    /// <summary>
    /// Contains data that is resposible to show dynamic text for this type of plugin
    /// From plugin it could show list of items which is user able to create and description
    /// </summary>
    [DataContract]
    [KnownType(typeof(RequiredPartType))]
    public class RequiredPartTypeDescrition
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when reading. Only Value and
        /// Description are marked DataMember, so AutomationId is never written and comes back null
        /// after a round trip; it must be set again on the receiving side.
        /// </summary>
        public RequiredPartTypeDescrition(RequiredPartType value, string description)
        {
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Part type which could be shown for User to select
        /// </summary>
        [DataMember]
        public RequiredPartType Value { get; set; }
        /// <summary>
        /// Description of the user input
        /// </summary>
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// For ui automation purpose we need to set for automation id on item in combobox
        /// </summary>
        public string AutomationId { get; set; }
    }

}
