using System;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Selection file of the links to analysis programs: the members and nodes of the connection.
    /// </summary>
    [Serializable]
    public class ProjectSelection : SelectionProject
    {
        public SelectionDescriptorSerializable SelectionDescriptorSerializable { get; set; }
    }
}
