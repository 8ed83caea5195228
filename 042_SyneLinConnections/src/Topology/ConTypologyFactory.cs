/*
 * Classifies a beam's cross-section by its symmetries. The beam's 2D center-line polylines are put
 * through several transforms: two keyed by resource strings, rotations of +90, 45 and -90, and the
 * first keyed transform applied after the -90 rotation. Each result is compared with the original
 * shapes. The resulting flags are matched against six class rules, and exactly one rule must hold.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Topology
{
	public partial class ConTypologyFactory
	{
		/// <summary>
		/// Angle thresholds stored in radians, e.g. 10 × π / 180 ≈ 0.17453.
		/// </summary>
		private const double tenDegrees = 0.17453292519943295;

		private const double fiveDegrees = 0.08726646259971647;

		private const double QuarterPi = 0.7853981633974483;

		private const double eightyDegrees = 1.3962634015954636;

		private const double eightyFiveDegrees = 1.4835298641951802;

		private const double hundredDegrees = 1.7453292519943295;

		private ClassifiedBeam classifiedBeam;

		private List<ClassifiedBeam> beams;

		private IMatrix44 transformMatrix;

		private List<(int Main, int Secondary, string Type, ClassifiedBeam Beam)> beamRecords;

		private static readonly IIdeaLogger logger = InstanceHolder0313.Invoke(ResourceLookup.GetString(11690), default(LoggerCreationOptions));

		/// <summary>
		/// Returns the chosen class followed by the flags in the order switch, mirrored,
		/// plus-rotated, 45-rotated, K-rotated, which differs from the order they are computed in.
		/// </summary>
		private (CssClass, bool, bool, bool, bool, bool) ClassifyBeam(ClassifiedBeam beam)
		{
			ICssCenterLine cssCenterLine = InstanceHolder12611.Invoke(PolyLineExtractor.Call(ServiceHolder021.Call(beam)));
			int profileCount = OnyxTicket.Call(PolyLineSource.Call(cssCenterLine));
			IPolyLine2D[] polyLines = new IPolyLine2D[profileCount];
			// With no profiles the method only logs and continues with an empty array.
			if (profileCount > 0)
			{
				for (int i = 0; i < profileCount; i++)
				{
					polyLines[i] = PolyLineIndexer.Call(StaticHolder93.Call(PolyLineSource.Call(cssCenterLine), i));
				}
			}
			else
			{
				SingletonHolder0014.Call(logger, ResourceLookup.GetString(10012), null);
			}
			IPolyLine2D[] switched = TransformPolyLines(polyLines, ResourceLookup.GetString(10087));
			IPolyLine2D[] mirrored = TransformPolyLines(polyLines, ResourceLookup.GetString(10090));
			IPolyLine2D[] plusRotated = TransformPolyLines(polyLines, 90.0);
			IPolyLine2D[] xRotated = TransformPolyLines(polyLines, 45.0);
			IPolyLine2D[] minusRotated = TransformPolyLines(polyLines, -90.0);
			// Composes two transforms, so K symmetry is tested against the -90 rotation followed
			// by the same keyed transform used for the switch.
			IPolyLine2D[] kRotated = TransformPolyLines(minusRotated, ResourceLookup.GetString(10087));
			bool isMirrored = ContainSamePolyLines(polyLines, mirrored);
			bool isSwitch = ContainSamePolyLines(polyLines, switched);
			bool isPlusRotated = ContainSamePolyLines(polyLines, plusRotated);
			bool isXRotated = ContainSamePolyLines(polyLines, xRotated);
			bool isKRotated = ContainSamePolyLines(polyLines, kRotated);
			(CssClass, bool)[] source = new (CssClass, bool)[6]
			{
				(CssClass.Y, isMirrored && !isSwitch || !isMirrored & isSwitch),
				(CssClass.Plus, isMirrored & isSwitch && !isPlusRotated),
				(CssClass.Parabola, isMirrored & isSwitch & isPlusRotated && !SelfHolder069.Invoke(ServiceHolder021.Call(beam))),
				(CssClass.K, isKRotated && !isMirrored),
				(CssClass.Cross, isMirrored & isSwitch & isPlusRotated && SelfHolder069.Invoke(ServiceHolder021.Call(beam))),
				(CssClass.Other, !isMirrored && !isSwitch && !isPlusRotated && !isXRotated && !isKRotated)
			}.Where(candidate => candidate.Item2).ToArray();
			// Zero or several matching rules both throw. For example, not mirrored, switched and
			// K-rotated satisfies both Y (mirror XOR switch) and K.
			int matchCount = source.Count();
			if (matchCount == 0 || matchCount > 1)
			{
				ScopeHolder101.Call(logger, ResourceLookup.GetString(10093), null);
				throw SingletonHolder67.Invoke();
			}
			// The array holds exactly one entry here, so First cannot fail.
			CssClass cssClass = source.First().Item1;
			return (cssClass, isSwitch, isMirrored, isPlusRotated, isXRotated, isKRotated);
		}
	}
}
