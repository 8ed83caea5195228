// Namespaces of the basic types family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.BasicTypes.Attributes
{
}

namespace CI.BasicTypes.Base
{
}

namespace CI.BasicTypes.CVectorFieldRelax
{
}

namespace CI.BasicTypes.Calculation.BasicTypes.ReinforcementType
{
}

namespace CI.BasicTypes.Context
{
}

namespace CI.BasicTypes.Diagnostics
{
}

namespace CI.BasicTypes.Enums
{
}

namespace CI.BasicTypes.Exceptions
{
}

namespace CI.BasicTypes.Generic
{
}

namespace CI.BasicTypes.Geometry
{
}

namespace CI.BasicTypes.Geometry2D
{
}

namespace CI.BasicTypes.Geometry3D
{
}

namespace CI.BasicTypes.GiField
{
}

namespace CI.BasicTypes.Graphics
{
}

namespace CI.BasicTypes.Guids
{
}

namespace CI.BasicTypes.Input.Concrete.SectionResistance
{
}

namespace CI.BasicTypes.LibraryUnits
{
}

namespace CI.BasicTypes.MPRL
{
}

namespace CI.BasicTypes.MaterialModel
{
}

namespace CI.BasicTypes.Math
{
}

namespace CI.BasicTypes.Mathematics
{
}

namespace CI.BasicTypes.Member
{
}

namespace CI.BasicTypes.ModelItems
{
}

namespace CI.BasicTypes.Monitors.Services
{
}

namespace CI.BasicTypes.Operations
{
}

namespace CI.BasicTypes.Presentation
{
}

namespace CI.BasicTypes.Reinforcement
{
}

namespace CI.BasicTypes.Results
{
}

namespace CI.BasicTypes.SceneSettings
{
}
