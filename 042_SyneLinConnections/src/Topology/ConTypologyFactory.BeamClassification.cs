/*
 * Sorts beams by the direction of their straight line relative to the three axes of a transform
 * matrix, and tags each beam with an integer group and a string key. For every beam it measures
 * the angle in radians between the unit line direction and each of the six signed axes. It then
 * walks an ordered chain of angle windows, and the first window that holds decides the tag. Beams
 * close to a single signed axis are caught first, and oblique beams are caught after that by
 * windows on all three axes. No state is carried between beams, so the output keeps the input
 * order, except that a beam matching no window gets no entry.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.Math;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory
    {
        /// <summary>
        /// Returns one tuple per classified beam, holding the group number, the key and the beam
        /// itself, so the result can be shorter than the input list.
        /// </summary>
        private List<(int, string, ClassifiedBeam)> ClassifyBeams(IMatrix44 transformMatrix, List<ClassifiedBeam> beams)
        {
			Vector3D accessMatrixX = transformMatrix.AxisX;
			Vector3D accessMatrixY = transformMatrix.AxisY;
			Vector3D accessMatrixZ = transformMatrix.AxisZ;
			// Negated axes let each test read as a small angle to a signed axis; the angle to a
			// negated axis always equals pi minus the angle to the axis itself.
			Vector3D accessMatrixXInv = (transformMatrix.AxisX * -1d);
			Vector3D accessMatrixYInv = (transformMatrix.AxisY * -1d);
			Vector3D accessMatrixZInv = (transformMatrix.AxisZ * -1d);
			// Several keys share a group number, for example both X-aligned keys use group 0, so
			// callers that need the exact direction must read the key as well.
			List<(int, string, ClassifiedBeam)> symbols = new List<(int, string, ClassifiedBeam)>();
			for (int i = 0; i < beams.Count; i++)
			{
				var cbm = beams[i];
				var cbmLine = cbm.StraightLine();
				// The direction is normalized so that its dot product with a matrix axis is the
				// cosine of the angle between them, provided the axes have unit length.
				var cbmDir = cbmLine.Direction.Normalize;
				// The dot product is rounded to 9 places before Acos, so a value like 1.0000000002
				// becomes 1 instead of making Acos return NaN, which would fail every comparison
				// and drop the beam.
				double cbmXd = Math.Acos(Math.Round(cbmDir | accessMatrixX, 9));
				double cbmXInvd = Math.Acos(Math.Round(cbmDir | accessMatrixXInv, 9));
				double cbmYd = Math.Acos(Math.Round(cbmDir | accessMatrixY, 9));
				double cbmYInvd = Math.Acos(Math.Round(cbmDir | accessMatrixYInv, 9));
				double cbmZd = Math.Acos(Math.Round(cbmDir | accessMatrixZ, 9));
				double cbmZInvd = Math.Acos(Math.Round(cbmDir | accessMatrixZInv, 9));
				// The axis-aligned checks come first and are exclusive, and X gets the narrower
				// fiveDegrees window while Y and Z get tenDegrees. For example, a direction
				// exactly along AxisX gives a dot product of 1 and an angle of 0, and lands here
				// when fiveDegrees exceeds zero by more than the tolerance.
				if (cbmXd.IsLesser(fiveDegrees, 1e-06))
				{
					symbols.Add((0, "Direction10435", cbm));
				}
				else if (cbmXInvd.IsLesser(fiveDegrees, 1e-06))
				{
					// A direction exactly opposite AxisX has cbmXd equal to pi and cbmXInvd equal
					// to 0, so it gets the same group as the forward case but a different key.
					symbols.Add((0, "Direction10440", cbm));
				}
				else if (cbmYd.IsLesser(tenDegrees, 1e-06))
				{
					symbols.Add((1, "Direction10445", cbm));
				}
				else if (cbmYInvd.IsLesser(tenDegrees, 1e-06))
				{
					symbols.Add((2, "Direction10450", cbm));
				}
				else if (cbmZd.IsLesser(tenDegrees, 1e-06))
				{
					symbols.Add((3, "Direction10455", cbm));
				}
				else if (cbmZInvd.IsLesser(tenDegrees, 1e-06))
				{
					symbols.Add((4, "Direction10460", cbm));
				}
				else
				{
					// These windows are tried in order and overlap in places, so moving one
					// changes which key a beam gets. For example, a direction at 45 degrees
					// between +Y and +Z has X, Y and Z angles of 90, 45 and 45 degrees, and with
					// thresholds matching their names it stops here rather than at a later window.
					if (cbmXd.IsGreater(eightyDegrees, 1e-06) && cbmXd.IsLesser(hundredDegrees, 1e-05)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((5, "Direction10465", cbm));
						// The continue skips the remaining windows, which gives first-match-wins
						// behaviour.
						continue;
					}
					// Unlike its neighbours, this window uses inclusive bounds with a 1e-10
					// tolerance, so a beam lying exactly on its edges is accepted here.
					if (cbmXd.IsGreaterOrEqual(eightyDegrees, 1e-10) && cbmXd.IsLesserOrEqual(hundredDegrees, 1e-10)
						&& cbmYd.IsGreaterOrEqual(tenDegrees, 1e-10) && cbmYd.IsLesserOrEqual(eightyFiveDegrees, 1e-10)
						&& cbmZInvd.IsGreaterOrEqual(tenDegrees, 1e-10) && cbmZInvd.IsLesserOrEqual(eightyDegrees, 1e-10))
					{
						symbols.Add((6, "Direction10474", cbm));
						continue;
					}
					if (cbmXd.IsGreater(eightyDegrees, 1e-06) && cbmXd.IsLesser(hundredDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyFiveDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((7, "Direction10483", cbm));
						continue;
					}
					if (cbmXd.IsGreater(eightyDegrees, 1e-06) && cbmXd.IsLesser(hundredDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((8, "Direction10492", cbm));
						continue;
					}
					// From here the windows describe beams nearly perpendicular to one axis and
					// tilted between the other two, and the signed axis chosen in each test sets
					// the key.
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyFiveDegrees, 1e-06)
						&& cbmZd.IsGreater(eightyDegrees, 1e-06) && cbmZd.IsLesser(hundredDegrees, 1e-06))
					{
						symbols.Add((9, "Direction10501", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyFiveDegrees, 1e-06)
						&& cbmZd.IsGreater(eightyDegrees, 1e-06) && cbmZd.IsLesser(hundredDegrees, 1e-06))
					{
						symbols.Add((10, "Direction10510", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyFiveDegrees, 1e-06)
						&& cbmZd.IsGreater(eightyDegrees, 1e-06) && cbmZd.IsLesser(hundredDegrees, 1e-06))
					{
						symbols.Add((11, "Direction10519", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyFiveDegrees, 1e-06)
						&& cbmZd.IsGreater(eightyDegrees, 1e-06) && cbmZd.IsLesser(hundredDegrees, 1e-06))
					{
						symbols.Add((12, "Direction10528", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(eightyDegrees, 1e-06) && cbmYd.IsLesser(hundredDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesserOrEqual(eightyFiveDegrees, 1e-06))
					{
						symbols.Add((13, "Direction10537", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(eightyDegrees, 1e-06) && cbmYd.IsLesser(hundredDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyFiveDegrees, 1e-06))
					{
						symbols.Add((14, "Direction10546", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(eightyDegrees, 1e-06) && cbmYd.IsLesser(hundredDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyFiveDegrees, 1e-06))
					{
						symbols.Add((15, "Direction10555", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(eightyDegrees, 1e-06) && cbmYd.IsLesser(hundredDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyFiveDegrees, 1e-06))
					{
						symbols.Add((16, "Direction10564", cbm));
						continue;
					}
					// The last eight windows cover beams oblique to all three axes, one for each
					// octant given by the signs of the X, Y and Z components.
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((17, "Direction10573", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((18, "Direction10586", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((19, "Direction10599", cbm));
						continue;
					}
					if (cbmXd.IsGreater(fiveDegrees, 1e-06) && cbmXd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((20, "Direction10612", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((21, "Direction10625", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYd.IsGreater(tenDegrees, 1e-06) && cbmYd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((22, "Direction10638", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZd.IsGreater(tenDegrees, 1e-06) && cbmZd.IsLesser(eightyDegrees, 1e-06))
					{
						symbols.Add((23, "Direction10651", cbm));
						continue;
					}
					if (cbmXInvd.IsGreater(fiveDegrees, 1e-06) && cbmXInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmYInvd.IsGreater(tenDegrees, 1e-06) && cbmYInvd.IsLesser(eightyDegrees, 1e-06)
						&& cbmZInvd.IsGreater(tenDegrees, 1e-06) && cbmZInvd.IsLesser(eightyDegrees, 1e-06))
					{
						// No continue is needed on the final window, and a beam that fails it is
						// skipped without an entry.
						symbols.Add((24, "Direction10664", cbm));
					}
				}
			}
			// The list holds the tuples in the order of the input beams that matched.
			return symbols;
		}
	}
}
