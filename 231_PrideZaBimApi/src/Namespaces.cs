// The BIM API namespace, which the member, connection, model and CAD link files import (using
// lines) but from which they use no type that the tree holds. Declaring it lets those files compile
// as they are written; a type that a file does use from it shows in gaps.py under its own name.
namespace PrideZa.BimApi
{
}
