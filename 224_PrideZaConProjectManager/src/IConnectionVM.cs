using System.Collections.Generic;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// One connection of the project manager's list: its project file and what its selection file
    /// says about it.
    /// </summary>
    public interface IConnectionVM
    {
        /// <summary>
        /// Full path of the connection's project file.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Name shown in the list: the project file's name without extension.
        /// </summary>
        string Name { get; }

        int DesignCode { get; }

        /// <summary>
        /// Members of the model that the connection joins.
        /// </summary>
        IList<Selectionidentificator> Members { get; }

        /// <summary>
        /// Nodes of the model where the connection stands.
        /// </summary>
        IList<Selectionidentificator> Nodes { get; }

        /// <summary>
        /// Full path of the selection file beside the project file.
        /// </summary>
        string GetSelectionFileName();
    }
}
