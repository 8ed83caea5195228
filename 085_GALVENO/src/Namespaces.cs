// Namespaces that the part's files import (using lines) and that no built file of another part
// declares. Declaring them lets those files compile as they are written; the types the files
// use from them are written where their namespaces' siblings are.
namespace PrideZa.BimApi.ModelIntegration
{
}
