using System;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// One object of the model (a member or a node) stored in a connection's selection file.
    /// </summary>
    [Serializable]
    public class Selectionidentificator
    {
        /// <summary>
        /// Number of the object in the model.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the object in the model.
        /// </summary>
        public string Name { get; set; }
    }
}
