// Stand-in for the AvalonDock docking library's DockingManager: holds the panels, and saves and
// restores which of its named contents are shown (in the layout's XML: contents by name, the
// hidden ones under Hidden).
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace AvalonDock
{
    public class DockingManager : System.Windows.Controls.ContentControl
    {
        /// <summary>Writes the layout to the writer.</summary>
        public void SaveLayout(System.IO.TextWriter writer)
        {
            this.Layout().Save(writer);
        }

        /// <summary>The shown contents, then the hidden ones under Hidden, as AvalonDock writes them.</summary>
        private XElement Layout()
        {
            List<ManagedContent> contents = this.Contents().ToList();
            return new XElement("DockingManager",
                contents.Where(c => c.Visibility == Visibility.Visible).Select(Entry),
                new XElement("Hidden", contents.Where(c => c.Visibility != Visibility.Visible).Select(Entry)));
        }

        private static XElement Entry(ManagedContent content)
        {
            return new XElement(content is DocumentContent ? "DocumentContent" : "DockableContent", new XAttribute("Name", content.Name));
        }

        /// <summary>Shows or hides each named content as the reader's layout saved it.</summary>
        public void RestoreLayout(System.IO.TextReader reader)
        {
            this.RestoreLayout(XElement.Load(reader));
        }

        /// <summary>A content named in the layout is shown, or hidden where it stands under Hidden.</summary>
        private void RestoreLayout(XElement layout)
        {
            Dictionary<string, ManagedContent> byName = this.Contents().ToDictionary(c => c.Name);
            foreach (XElement saved in layout.Descendants().Where(e => e.Attribute("Name") != null))
            {
                if (byName.TryGetValue((string)saved.Attribute("Name"), out ManagedContent content))
                {
                    content.Visibility = saved.Ancestors("Hidden").Any() ? Visibility.Collapsed : Visibility.Visible;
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
