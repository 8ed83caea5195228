// Stand-in for AutoCAD's namespaces that the Advance Steel link imports but takes nothing from: each holds one
// internal type so that the using lines resolve.
namespace Autodesk.AutoCAD.Geometry { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.InteropServices { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Runtime { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.EditorInput { internal class NamespaceHolder { } }
