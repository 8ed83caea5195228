// Namespaces that this part's using lines name and no built part declares.
namespace GALVENO.StructModel.Tools { }
