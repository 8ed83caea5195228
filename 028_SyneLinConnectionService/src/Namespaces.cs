// Namespaces that the part's files import (using lines) and that no built file of another part
// declares. Declaring them lets those files compile as they are written.
namespace SyneLin.ApplicationSettings
{
}
