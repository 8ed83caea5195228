// Namespaces that the DRD service's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.ControlLibrary
{
}

namespace CI.WpfApp.BasicUtilities
{
}

namespace SyneLin.WsBase.UI
{
}

namespace GALVENO.Services.PlugIn
{
}

namespace SyneLin.Common.Translation
{
}

namespace SyneLin.WsBase.Data
{
}

namespace GALVENO.StructModel.Loading.NodalLoads
{
}

namespace CI.Compound.Collections
{
}

namespace GALVENO.StructModel.Loading.Combinations
{
}

namespace SyneLin.WsBase.DataProvider.Interface
{
}

namespace CI.LibrariesPresentation.LibraryTree
{
}

namespace GALVENO.StructModel.Analytic.Connections.Connector
{
}

namespace GALVENO.StructModel.Geometry.Shape
{
}

namespace DRDModeler.Report.HtmlReport.Tools
{
}
