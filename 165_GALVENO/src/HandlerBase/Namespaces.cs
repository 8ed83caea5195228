// A namespace that the handlers import (a using line) but from which they use no type. Declaring it
// lets those files compile as they are written.
namespace PrideZa.BasicTypes
{
}
