// Namespace of the anchor calculation types that the parts import (using lines) but from which
// they use no type. Declaring it lets those files compile as they are written.
namespace PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes
{
}
