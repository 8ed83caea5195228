// Namespaces of the material libraries' screens that the parts import (using lines) but from which
// they use no type. Declaring them lets those files compile as they are written.
namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
}

namespace GALVENO.UI.StructModel.Libraries.Material.SIA
{
}
namespace GALVENO.StructModel.Models.EarthquakeResistiveSubModel
{
}

namespace PrideZa.Translation.Translation
{
}

namespace SyneLin.MprlModel.PlateThickness
{
}

namespace SyneLin.MprlServices
{
}


namespace GALVENO.UI.StructModel.Libraries.Filters
{
}
