// Stand-in for the AvalonDock docking library's DockingManager: holds the panels, and saves and
// restores which of its named contents are shown.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace AvalonDock
{
    public class DockingManager : System.Windows.Controls.ContentControl
    {
        /// <summary>Writes the name and visibility of each named content to the file.</summary>
        public void SaveLayout(string fileName)
        {
            this.Layout().Save(fileName);
        }

        /// <summary>Writes the name and visibility of each named content to the writer.</summary>
        public void SaveLayout(System.IO.TextWriter writer)
        {
            this.Layout().Save(writer);
        }

        private XElement Layout()
        {
            return new XElement("DockingManager",
                this.Contents().Select(c => new XElement("Content", new XAttribute("Name", c.Name), new XAttribute("Visibility", c.Visibility))));
        }

        /// <summary>Shows or hides each named content as the file saved it.</summary>
        public void RestoreLayout(string fileName)
        {
            this.RestoreLayout(XElement.Load(fileName));
        }

        /// <summary>Shows or hides each named content as the reader's layout saved it.</summary>
        public void RestoreLayout(System.IO.TextReader reader)
        {
            this.RestoreLayout(XElement.Load(reader));
        }

        private void RestoreLayout(XElement layout)
        {
            Dictionary<string, ManagedContent> byName = this.Contents().ToDictionary(c => c.Name);
            foreach (XElement saved in layout.Elements("Content"))
            {
                if (byName.TryGetValue((string)saved.Attribute("Name"), out ManagedContent content) &&
                    System.Enum.TryParse((string)saved.Attribute("Visibility"), out Visibility visibility))
                {
                    content.Visibility = visibility;
                }
            }
        }

        private IEnumerable<ManagedContent> Contents()
        {
            var found = new List<ManagedContent>();
            Collect(this, found);
            return found.Where(c => !string.IsNullOrEmpty(c.Name)).GroupBy(c => c.Name).Select(g => g.First());
        }

        private static void Collect(object node, List<ManagedContent> found)
        {
            if (node is ManagedContent content)
            {
                found.Add(content);
            }

            if (node is DependencyObject d)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(d))
                {
                    Collect(child, found);
                }
            }
        }
    }
}
