// Namespaces of the Robot link's helpers, which RobotToIOM imports (using lines) but from which it
// uses no type. Declaring them lets that file compile as it is written.
namespace RobotToIdeaOpenModelBase.Helpers
{
}

namespace RobotToIdeaOpenModelBase.Helpers.Helpers_Results_
{
}
