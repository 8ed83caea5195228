/*
 * Defines a class whose only state is a diagnostics logger, fetched by category name whenever an
 * instance is constructed.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.BIM;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using MprlModelXml;
using System.Xml.Serialization;

namespace AxisVMToIOMLib
{
    public class NodeAxisFactory
    {
        private IIdeaLogger ideaLogger;

        public NodeAxisFactory()
        {
            // Log entries written through this logger are filed under this category string.
            this.ideaLogger= IdeaDiagnostics.GetLogger("bim.axis.toiom.lib.nodefactory");
        }
    }
}
