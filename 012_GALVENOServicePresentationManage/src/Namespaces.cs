// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace GALVENO.PresenterSetup.Presenter2D
{
}
