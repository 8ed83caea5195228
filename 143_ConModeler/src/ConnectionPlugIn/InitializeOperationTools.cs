/*
 * Holds static helpers for setting up connection operations. They pick beams from a connection
 * model by continuity, rod or timber status and an operation-id check, and find a beam lying on
 * the same line as a given one. They also unpack the rounding precisions from the design settings
 * and compute rounded clean-up weld sizes for web and flange welds. The helpers share no state, so
 * they can be called in any order.
 */
using System;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using CI.Mathematics;
using CI.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace ConModeler.ConnectionPlugIn
{
	public static class InitializeOperationTools
	{
		/// <summary>
		/// Return first non rod/section continuous beam with operationId different from that of the default one.
		/// </summary>
		public static IConnectedBeam FirstContinuousBeam(IConnectionModel model, int currentOperationId)
		{
			// FirstOrDefault follows the enumeration order of model.Beams.Values and returns null
			// when no beam passes every filter.
			return model.Beams.Values.FirstOrDefault(b => !b.IsRod() && !b.IsTimberSection() && b.IsContinuous() && LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// Return first non rod/section ended beam with operationId different from that of the default one and not connected to other operation.
		/// </summary>
		public static IConnectedBeam FirstEndedBeam(IConnectionModel model, int currentOperationId, bool tryFindNotConnectedFirst = true)
		{
			if (tryFindNotConnectedFirst)
			{
				// The first pass skips beams cut at both the begin and end; a beam cut at only one
				// end still qualifies.
				IConnectedBeam resultBeamFree = model.Beams.Values.FirstOrDefault(b => !b.IsRod() && !b.IsTimberSection() && !b.IsContinuous() &&
																					   !(b.IsAnyCutBegin && b.IsAnyCutEnd) &&
																					   LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
				if (resultBeamFree != null)
					return resultBeamFree;
			}

			// The fallback drops the cut condition, so a beam cut at both ends can still be
			// returned; null if no ended beam passes.
			return model.Beams.Values.FirstOrDefault(b => !b.IsRod() && !b.IsTimberSection() && !b.IsContinuous() && LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// Chooses among collinear candidates by priority: the first with an equal cross-section is
		/// returned at once, else the first with the same cross-section type, else the first
		/// collinear beam, else null. The pattern itself is skipped by reference equality.
		/// </summary>
		public static IConnectedBeam GetCollinearBeam(IConnectedBeam pattern, IEnumerable<IConnectedBeam> beams)
		{
			ICrossSection patternSection = pattern.CrossSection;
			System.Windows.Media.Media3D.Vector3D patternDirection = pattern.ReferenceLine[0].GetDirection();
			StraightLine patternCnDirection = pattern.GetToConnectionDir();

			IConnectedBeam firstCollinearBeam = null;
			IConnectedBeam result = null;
			foreach (IConnectedBeam beam in beams)
			{
				if (beam == pattern)
					continue;
				ICrossSection beamSection = beam.CrossSection;
				System.Windows.Media.Media3D.Vector3D beamDirection = beam.ReferenceLine[0].GetDirection();
				StraightLine candCnDirection = beam.GetToConnectionDir();

				// This vector joins the two points from GetToConnectionDir; it is used to check
				// that the beams share one line, not just a direction.
				CI.Geometry3D.Vector3D lineConnectingDirections = patternCnDirection.Point.ToIndoPoint3D().Subtract((candCnDirection.Point).ToIndoPoint3D()).Normalize;
				// The absolute dot product makes opposite directions count as parallel. For
				// example, with the pattern along X at (0,0,0) and a candidate along -X at
				// (2,0,0), both values are 1 and the candidate is collinear. Moving the candidate
				// to (2,1,0) gives cross2 = 2/sqrt(5), about 0.894, so it is rejected.
				double cross = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(patternDirection, beamDirection));
				double cross2 = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(lineConnectingDirections.ToMediaVector(), patternDirection));
				if (Extension.IsEqual(cross, 1.0, 1e-10) && Extension.IsEqual(cross2, 1.0, 1e-10))
				{
					if (patternSection.Equals(beamSection))
						return beam;

					if (firstCollinearBeam == null)
						firstCollinearBeam = beam;

					if (result == null)
					{
						if (patternSection.CrossSectionType.Equals(beamSection.CrossSectionType))
							result = beam;
					}
				}
			}

			// A same-type match wins over the first collinear beam even if that beam came earlier.
			return result ?? firstCollinearBeam;
		}

		/// <summary>
		/// Returns all continuous beams with operationId different from that of the default one.
		/// </summary>
		public static IEnumerable<IConnectedBeam> GetContinuousBeams(IConnectionModel model, int currentOperationId)
		{
			// Unlike FirstContinuousBeam, rods and timber sections are not excluded; the Where
			// query is lazy and runs on each enumeration.
			return model.Beams.Values.Where(b => b.IsContinuous() && LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// Returns all ended beams with operationId different from that of the default one.
		/// </summary>
		public static IEnumerable<IConnectedBeam> GetEndedBeams(IConnectionModel model, int currentOperationId)
		{
			return model.Beams.Values.Where(b => !b.IsContinuous() && LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// The tuple order is plate, bolt grid, plate thickness, weld; callers must unpack it in
		/// that order.
		/// </summary>
		public static (double, double, double, double) GetRoundings(IPDSettings pDSettings)
		{
			double precPlate = pDSettings.PrecisionRoundingPlate;
			double precBolt = pDSettings.PrecisionRoundingBoltGrid;
			double precPlateT = pDSettings.PrecisionRoundingPltThickness;
			double precWeld = pDSettings.PrecisionRoundingWeld;

			return (precPlate, precBolt, precPlateT, precWeld);
		}

        /// <summary>
        /// For clean up function compute weld size saferer than value assigned in each direction.
        /// </summary>
        /// <param name="context"> Specific connection context based on editation environment. </param>
        /// <param name="pDSettings"> Contain acceptable values. </param>
        /// <param name="webWelds"> List of all web weld. </param>
        /// <param name="flangeWelds"> List of all flange weld. </param>
        /// <returns> Return tuple containing safer web weld size and safer flange weld size. </returns>
        public static (double webWeldSize, double flangeWeldSize) CalculateCleanUpWeldSize(IConnectionEditorContext context, IPDSettings pDSettings, IEnumerable<IWeld> webWelds, IEnumerable<IWeld> flangeWelds = null)
        {
            // The rounding preference only matters for the fixed default size used when no weld
            // size is found.
            bool digitsRoundUpCode = pDSettings.PreferredRounding == PreferredRounding.DigitsRoundup;
            // A null context or missing header gives a null code, which matches no case; null and
            // unlisted codes keep the Standard triangle.
            CodeType? designCode = context?.DataWs?.HeaderData?.DesignCode;
            WeldSizeTriangle weldSizeUsedTriangle = WeldSizeTriangle.Standard;
            switch (designCode)
            {
                case CodeType.EN_1993_1_8:
                case CodeType.EC3_FR_NA_2007:
                case CodeType.EN_1993_1_8_NBN_2010:
                case CodeType.EN_1993_1_8_DIN_2010:
                case CodeType.EN_1993_1_8_UK_NA_2005:
                    weldSizeUsedTriangle = WeldSizeTriangle.Standard;
                    break;
                case CodeType.EN_1993_1_8_EN_2005:
                case CodeType.EN_1993_1_8_AC_2009:
                case CodeType.AISC_360_10_LRFD:
                case CodeType.ANSI_AISC_360_10_2006:
                    weldSizeUsedTriangle = WeldSizeTriangle.Diagonal;
                    break;
            }

            IWeld overwriteWeb = webWelds?.FirstOrDefault();
            IWeld overwriteFlange = flangeWelds?.FirstOrDefault();

            // Each size falls back to the other group's first weld, then to 0. For example, no web
            // welds and a first flange weld of 0.005 give 0.005 for both.
            double cleanUpWeldWebSize = overwriteWeb == null ? (overwriteFlange == null ? 0 : overwriteFlange.Size) : overwriteWeb.Size;
            double cleanUpWeldFlangeSize = overwriteFlange == null ? (overwriteWeb == null ? 0 : overwriteWeb.Size) : overwriteFlange.Size;

            double webWeldRound;
            if (cleanUpWeldWebSize.IsZero())
            {
                // The default size is returned without any rounding step.
                webWeldRound = digitsRoundUpCode ? 0.00635 : 0.004;
            }
            else if (weldSizeUsedTriangle == WeldSizeTriangle.Diagonal)
            {
                // For Diagonal, the rounding is applied to size times sqrt(2), and the result is
                // divided back. If Mround2 with "up" rounds up to a multiple of 0.001, then 0.004
                // becomes 0.005657, then 0.006, then about 0.004243.
                webWeldRound = (cleanUpWeldWebSize * Math.Sqrt(2)).Mround2(pDSettings.PrecisionRoundingWeld, "up") / Math.Sqrt(2);
            }
            else
            {
                // For Standard, the size itself is rounded to the weld precision.
                webWeldRound = cleanUpWeldWebSize.Mround2(pDSettings.PrecisionRoundingWeld, "up");
            }

            double flangeWeldRound;
            // The flange size follows the same three cases as the web size, using its own fallback
            // value from above.
            if (cleanUpWeldFlangeSize.IsZero())
            {
                flangeWeldRound = digitsRoundUpCode ? 0.00635 : 0.004;
            }
            else if (weldSizeUsedTriangle == WeldSizeTriangle.Diagonal)
            {
                flangeWeldRound = (cleanUpWeldFlangeSize * Math.Sqrt(2)).Mround2(pDSettings.PrecisionRoundingWeld, "up") / Math.Sqrt(2);
            }
            else
            {
                flangeWeldRound = cleanUpWeldFlangeSize.Mround2(pDSettings.PrecisionRoundingWeld, "up");
            }

            return (webWeldRound, flangeWeldRound);
        }
    }
}
