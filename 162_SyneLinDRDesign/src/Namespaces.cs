// Namespaces that the DR design's files import (using lines) and that no file declares.
// Declaring them lets those files compile past their using lines; a type such a file names from one of them and that no file declares is still missing.
namespace GALVENO.StructModel.ComStructures.Area
{
}

namespace GALVENO.StructModel.ComStructures.Generic
{
}

namespace CI.MeshEngine2D
{
}

namespace SyneLin.DRDesign.Commands.Support
{
}

namespace SyneLin.DRDesign.Model
{
}

namespace CI.Algebra.Vector2D
{
}

namespace CI.Algebra.Vector3D
{
}

namespace CI.ConcreteSetup.Shared.FacadeClasses
{
}

namespace CI.ConcreteSetup.WallLoads.Shared.Datas
{
}

namespace CI.ConcreteSetup.WallLoads.ValueObject_Fs
{
}

namespace GALVENO.StructModel.Culture
{
}

namespace GALVENO.StructModel.Entities.Analyser
{
}

namespace GALVENO.StructModel.Entities.Modeller
{
}

namespace GALVENO.StructModel.Exceptions
{
}

namespace GALVENO.StructModel.Geometry3D
{
}

namespace GALVENO.StructModel.Interfaces.Modeller
{
}

namespace GALVENO.StructModel.OutParams
{
}

namespace GALVENO.StructModel.SPSAccess.Connection
{
}

namespace StructModel.Entities.Combination
{
}

namespace StructModel.InParams
{
}

namespace SyneLin.DRDesign.Command
{
}

namespace SyneLin.DRDesignAgentClient
{
}
