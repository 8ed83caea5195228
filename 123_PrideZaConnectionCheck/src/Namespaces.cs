// Namespaces that the part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Components.Physics2D
{
}

namespace CI.MeshEntities
{
}

namespace CI.MeshSettings
{
}

namespace CI.SceneDrawing2D
{
}

namespace CI.Serializable
{
}

namespace CI.SystemDefinitions.Connection.ConnectionCheck
{
}

namespace PrideZa.ConnectionCheck.GeometryCalculations.ShearForceEccentricity
{
}

namespace PrideZa.ConnectionChecks.Model
{
}

namespace PrideZa.ConnectionChecks.Model.BaseClasses.Physics2d
{
}
