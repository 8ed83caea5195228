// Stand-in for Advance Steel's namespaces that the links import but take nothing from: each holds one internal
// type so that the using lines resolve.
namespace Autodesk.AdvanceSteel.CADLink.UI { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.Connection { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.DotNetRoots.RevisionsWrapper { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.DatabaseServices { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.CADLink.GraphicsSystem { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.Connections { internal class NamespaceHolder { } }
namespace Autodesk.AdvanceSteel.CrossSections { internal class NamespaceHolder { } }
