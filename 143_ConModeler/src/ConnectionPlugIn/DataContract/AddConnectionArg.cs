/*
 * A serializable argument bag holding the project data, a project item id and the wizard settings,
 * all sent as data members.
 */
using GALVENO.StructModel;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    using System.Runtime.Serialization;
    using Data;

    /// <summary>
    /// Arguments for <see cref="AddConCommand.AddCon"/> command.
    /// </summary>
    [DataContract]
    public class AddConnectionArg
    {
        [DataMember]
        public ConDataContract Project { get; set; }

        [DataMember]
        public int ProjectItemID { get; set; }

        [DataMember]
        public WizardSettings Setting { get; set; }
    }
}
