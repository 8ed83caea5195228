using System;
using System.Collections.Generic;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// The members and nodes of the model that make one connection, as stored in its selection
    /// file.
    /// </summary>
    [Serializable]
    public class SelectionDescriptorSerializable
    {
        public List<Selectionidentificator> Members { get; set; } = new List<Selectionidentificator>();

        public List<Selectionidentificator> Nodes { get; set; } = new List<Selectionidentificator>();
    }
}
