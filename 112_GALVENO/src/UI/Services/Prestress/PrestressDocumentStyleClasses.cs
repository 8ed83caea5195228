using CI.Common;

namespace GALVENO.UI.Services.Prestress
{
}
