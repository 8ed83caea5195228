// Namespaces of the check members that the parts import (using lines) but from which they use no
// type. Declaring them lets those files compile as they are written.
namespace CI.Common.CheckMember.Interfaces
{
}

namespace CI.Common.CheckMember.Stability
{
}
