// Stand-in for Tekla Structures' Part (host API, not served): a part of the model, as the link tells it among
// the picks.
namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
    }
}
