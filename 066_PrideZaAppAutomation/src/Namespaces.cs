// Namespaces that the automation's files import (using lines) but from which they use no type.
namespace PrideZa.BasicAPI.InfrastructureAPI
{
}
