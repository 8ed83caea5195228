using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// A connection of the list read from its project file and the selection file beside it
    /// ("A1.ideacon" pairs with "A1.selection"; trailing commas, dots and spaces of the name are
    /// trimmed).
    /// </summary>
    public class ConnectionVMnoSM : IConnectionVM
    {
        private static readonly char[] charsToTrim = new char[] { ',', '.', ' ' };

        /// <summary>
        /// Reads the selection file as selectionType (a SelectionProject). A missing or unreadable
        /// selection file leaves Selection null: design code 0, no members and no nodes.
        /// </summary>
        public ConnectionVMnoSM(string fileName, Type selectionType)
        {
            FileName = fileName;
            Name = Path.GetFileNameWithoutExtension(fileName).TrimEnd(charsToTrim);
            Selection = ReadSelection(GetSelectionFileName(), selectionType);

            var descriptor = (Selection as ProjectSelection)?.SelectionDescriptorSerializable;
            Members = descriptor?.Members ?? new List<Selectionidentificator>();
            Nodes = descriptor?.Nodes ?? new List<Selectionidentificator>();
        }

        public string FileName { get; }

        public string Name { get; }

        /// <summary>
        /// The selection file's content, null when it can't be read.
        /// </summary>
        public SelectionProject Selection { get; }

        public int DesignCode => Selection?.DesignCode ?? 0;

        public IList<Selectionidentificator> Members { get; }

        public IList<Selectionidentificator> Nodes { get; }

        public string GetSelectionFileName()
        {
            return Path.Combine(Path.GetDirectoryName(FileName), Name + ".selection");
        }

        private static SelectionProject ReadSelection(string selectionFile, Type selectionType)
        {
            if (selectionType == null || !File.Exists(selectionFile))
            {
                return null;
            }

            try
            {
                using (var stream = new StreamReader(selectionFile, System.Text.Encoding.UTF8))
                {
                    return new XmlSerializer(selectionType).Deserialize(stream) as SelectionProject;
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
