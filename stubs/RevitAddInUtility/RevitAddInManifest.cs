// Stand-in for Revit's add-in manifest: the external applications listed in one .addin file,
// kept as XML with one element per property.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.RevitAddIns
{
    public class RevitAddInApplication
    {
        public RevitAddInApplication(string name, string assembly, Guid addInId, string fullClassName, string vendorId)
        {
            Name = name; Assembly = assembly; AddInId = addInId; FullClassName = fullClassName; VendorId = vendorId;
        }

        public string Name { get; set; }
        public string Assembly { get; set; }
        public Guid AddInId { get; set; }
        public string FullClassName { get; set; }
        public string VendorId { get; set; }
        public string VendorDescription { get; set; }
    }

    public class RevitAddInManifest
    {
        public List<RevitAddInApplication> AddInApplications { get; } = new List<RevitAddInApplication>();

        /// <summary>The file it was read from or last saved to.</summary>
        public string FullName { get; private set; }

        public void Save() => SaveAs(FullName ?? throw new InvalidOperationException("The manifest has no file yet."));

        public void SaveAs(string path)
        {
            new XDocument(new XElement("RevitAddIns", AddInApplications.Select(a =>
                new XElement("AddIn", new XAttribute("Type", "Application"),
                    new XElement("Name", a.Name),
                    new XElement("Assembly", a.Assembly),
                    new XElement("AddInId", a.AddInId.ToString()),
                    new XElement("FullClassName", a.FullClassName),
                    new XElement("VendorId", a.VendorId),
                    new XElement("VendorDescription", a.VendorDescription ?? ""))))).Save(path);
            FullName = path;
        }

        internal static RevitAddInManifest Load(string path)
        {
            var manifest = new RevitAddInManifest { FullName = path };
            foreach (XElement e in XDocument.Load(path).Root.Elements("AddIn").Where(e => (string)e.Attribute("Type") == "Application"))
                manifest.AddInApplications.Add(new RevitAddInApplication((string)e.Element("Name"), (string)e.Element("Assembly"),
                    Guid.Parse((string)e.Element("AddInId")), (string)e.Element("FullClassName"), (string)e.Element("VendorId"))
                    { VendorDescription = (string)e.Element("VendorDescription") });
            return manifest;
        }
    }

    public static class AddInManifestUtility
    {
        public static RevitAddInManifest GetRevitAddInManifest(string path) => RevitAddInManifest.Load(path);
    }
}
