// Stand-in for RvtDwgAddon's FabricationTransaction (Revit's steel fabrication add-on): the scope in
// which the link reads the steel fabrication objects of a Revit document. The stand-in's objects
// are plain data, so the transaction only keeps its document and name.
using System;
using Autodesk.Revit.DB;

namespace RvtDwgAddon
{
    public class FabricationTransaction : IDisposable
    {
        public FabricationTransaction(Document document, bool clearSelection, string name)
        {
            Document = document;
            Name = name;
        }

        public Document Document { get; }
        public string Name { get; }
        public void Dispose() { }
    }
}
