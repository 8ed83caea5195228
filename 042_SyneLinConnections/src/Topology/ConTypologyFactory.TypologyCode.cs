/*
 * Exposes the factory's bearing member, connected-beam records and matrix, and builds a typology
 * code from the connected beams' typology strings.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Topology;

public partial class ConTypologyFactory
{
	public ClassifiedBeam BearingMember => classifiedBeam;

	public List<(int angleToBearingMember, int beamId, string typology, ClassifiedBeam classifiedBeam)> OrderizedConnectedBeams => beamRecords;

	public IMatrix44 BallMatrix => transformMatrix;

	public string GetTypologyCode()
	{
		// Typologies "A" and "B" yield "AJUB"; no entries yield an empty string, and order follows
		// GetConnectedBeamsAndSortByAngle's result.
		return string.Join("JU", GetConnectedBeamsAndSortByAngle().Select(((int angleToBearingMember, int beamId, string typology, ClassifiedBeam classifiedBeam) entry) => entry.typology));
	}
}
