// Stand-in for Tekla Structures' namespaces that the link's files import but take nothing from: each holds
// one internal type so that the using lines resolve.
namespace Tekla.Structures.Geometry3d.Transformation { internal class NamespaceHolder { } }
namespace Tekla.Structures.Filtering { internal class NamespaceHolder { } }
namespace Tekla.Structures.Filtering.Categories { internal class NamespaceHolder { } }
