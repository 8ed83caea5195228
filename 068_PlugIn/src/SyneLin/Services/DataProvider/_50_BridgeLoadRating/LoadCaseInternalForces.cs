/*
 * Holds the internal forces of one load case at one position on a 1D member, tagged with its
 * section location.
 */
using CI.Common;
using GALVENO.Results;

namespace SyneLin.Services.DataProvider._50_BridgeLoadRating;

public class LoadCaseInternalForces
{
    public int Member1DId { get; set; }

    public int LoadCaseId { get; set; }

    public double PositionOnMember { get; set; }

    public SectionLocation SectionLocation { get; set; }

    public InternalForce InternalForces { get; set; }
}
