// Stand-in for Tekla Structures' Beam (host API, not served): a member, as the link tells it among the picks.
namespace Tekla.Structures.Model
{
    public class Beam : Part
    {
    }
}
