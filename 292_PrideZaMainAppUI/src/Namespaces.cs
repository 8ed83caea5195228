// Namespaces that the member app's start imports (using lines) but from which it takes no type.
namespace PrideZa.BasicTypes
{
}
