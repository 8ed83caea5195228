using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using PrideZa.CADCommon;

namespace PrideZa.Revit
{
    /// <summary>
    /// A joint selected in Revit: the Advance Steel selection (its point, members and connected
    /// objects) with the Revit beams it stands on (element id, Advance Steel id, element).
    /// </summary>
    public class SelectionDescriptorRevit : SelectionDescriptor
    {
        /// <summary>
        /// The selected beams as Revit elements with their Advance Steel ids.
        /// </summary>
        public List<Tuple<ElementId, long, Element>> SelectedRevitBeams { get; set; }

        /// <summary>
        /// Reads the stored selection files ("*.selection") of the folder, by their ids. They are
        /// read as written; finding their objects in the model is left to Revit's thread. A file
        /// that can't be read, or whose id is taken already, is skipped; a missing folder gives
        /// none.
        /// </summary>
        public static Dictionary<int, SelectionDescriptorSerializable> ReadRevitSelectionFiles(string path)
        {
            var selections = new Dictionary<int, SelectionDescriptorSerializable>();
            if (!Directory.Exists(path))
            {
                return selections;
            }

            var serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));
            foreach (string file in Directory.GetFiles(path, "*.selection"))
            {
                try
                {
                    using (StreamReader reader = File.OpenText(file))
                    {
                        var selection = (SelectionDescriptorSerializable)serializer.Deserialize(reader);
                        if (!selections.ContainsKey(selection.Id))
                        {
                            selections.Add(selection.Id, selection);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return selections;
        }
    }
}
