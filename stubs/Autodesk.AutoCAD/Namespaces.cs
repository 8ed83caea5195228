// Stand-in for AutoCAD's namespaces that the Advance Steel link imports but takes nothing from: each holds one
// internal type so that the using lines resolve.
namespace Autodesk.AutoCAD.Geometry { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.InteropServices { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Runtime { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.GraphicsInterface { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Interop { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Interop.Common { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Internal { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Internal.Windows { internal class NamespaceHolder { } }
namespace Autodesk.AutoCAD.Windows { internal class NamespaceHolder { } }
