// Stand-in for Tekla Structures' namespaces that the link's files import but take nothing from: each holds
// one internal type so that the using lines resolve.
namespace Tekla.Structures.Catalogs { internal class NamespaceHolder { } }
