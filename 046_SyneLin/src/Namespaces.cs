// Namespaces of the controls that the parts import (using lines) but from which they use no type
// (026's property grid view model base).
namespace SyneLin.Controls.Attributes
{
}

namespace SyneLin.Controls.PropertyGrid.Images
{
}
