// Namespaces of the member data that the parts import (using lines) but from which no type is
// written yet. Declaring them lets a file that uses no type from them compile as it is written.
namespace GALVENO.Services.MemberData.Concrete.Ec2
{
}

namespace GALVENO.Services.MemberData.Concrete.EN1992_1_2
{
}
