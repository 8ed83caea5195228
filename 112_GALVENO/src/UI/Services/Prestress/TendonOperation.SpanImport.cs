/*
 * Builds bonded tendons from imported XML span data and prepares the offset lines used to draw a
 * dimension grid along a design member. ImportTendonSpan is the entry point for import: for each
 * BondedTendon element it parses the header text, builds XY and XZ span lists, remaps them with
 * UpdateSpansPositions when a SpansMapper is given, snaps the last span end to the member length,
 * creates the tendon and then applies SetTendonData. For the grid, GetDesignMemberLinesFroGrid
 * yields base lines and a Z range, and GetVerticalGridLines turns them into offset copies through
 * AddVertPosInDict.
 */
namespace GALVENO.UI.Services.Prestress
{
	using CI.Common;
	using CI.Common.CheckMember;
	using CI.Common.UnitConverters;
	using CI.DataModel;
	using CI.Geometry2D;
	using CI.Geometry3D;
	using CI.GiCL2D;
	using GALVENO.Prestress.StructuralElements;
	using GALVENO.Prestress.TendonDesignerProject;
	using CI.ProjectDataModel;
	using GALVENO.ReinforcedSection;
	using GALVENO.Services.Concrete.ReinforcedSection;
	using GALVENO.Services.Prestress;
	using GALVENO.StructModel.Structure;
	using GALVENO.UI.Common;
	using PrideZa.TendonDesignerProject.GeometryEditorVM.CrossSectionConfigurator;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO.Compression;
	using System.Linq;
	using System.Xml.Linq;

	internal partial class TendonOperation
	{
		/// <summary>
		/// Sums the geometric length of every member of the design member, so an empty member list
		/// gives 0. The foreach casts each item to IMember1D, so any other item type throws
		/// InvalidCastException.
		/// </summary>
		internal static double GetBeamLength(IDesignMember actualDesignBeam)
		{
			double num = 0.0;
			foreach (IMember1D member1D in actualDesignBeam.Members)
			{
				num += GeomOperation.GetLength(member1D.Geometry);
			}
			return num;
		}

		/// <summary>
		/// Walks all segments of all members in order, keeping a running station so each segment
		/// runs from segmentStart to segmentEnd along the beam. minZ and maxZ stay NaN when no
		/// segment has cross-section data at both ends.
		/// </summary>
		private static IList<CI.GiCL2D.Line2D> GetDesignMemberLinesFroGrid(IDesignMember designMember, Projection2D plane, VerticalDistanceFrom vertFrom, out double minZ, out double maxZ)
		{
			bool flag = true;
			minZ = double.NaN;
			maxZ = double.NaN;
			IList<CI.GiCL2D.Line2D> line2Ds = new List<CI.GiCL2D.Line2D>();
			double segmentStart = 0.0;
			foreach (IMember1D member in designMember.Members)
			{
				foreach (ISegment3D segment in member.Geometry.Segments)
				{
					double length = segment.GetLength();
					double segmentEnd = segmentStart + length;
					List<TendonGeometryOperation.CssInfo> cssInfos = null;
					List<TendonGeometryOperation.CssInfo> cssInfos1 = null;
					// Cross-section data is looked up at both segment ends. A segment is skipped
					// when either lookup returns nothing, but its length still advances the
					// station at the end of the loop.
					TendonGeometryOperation.GetCrossSection(segmentStart, flag, designMember.Members.OfType<IMember1D>().ToList<IMember1D>(), out cssInfos);
					TendonGeometryOperation.GetCrossSection(segmentEnd, flag, designMember.Members.OfType<IMember1D>().ToList<IMember1D>(), out cssInfos1);
					if (cssInfos != null && cssInfos.Count > 0 && cssInfos1 != null && cssInfos1.Count > 0)
					{
						// When the start station returns more than one entry, the second is used,
						// while the end station always uses the first.
						TendonGeometryOperation.CssInfo cssInfo = cssInfos.Count <= 1 ? cssInfos[0] : cssInfos[1];
						TendonGeometryOperation.CssInfo cssInfo1 = cssInfos1.First<TendonGeometryOperation.CssInfo>();
						if (cssInfo != null && cssInfo1 != null)
						{
							CI.GiCL2D.Line2D line2D = null;
							// The line's Y value comes from the section edge plus the eccentricity
							// component for the plane: Left uses Bounds.Left plus DirectionY in XY
							// and Bounds.Top plus DirectionZ in XZ. Right uses Bounds.Right or
							// Bounds.Bottom in the same way, and Middle is always at 0. Any other
							// plane leaves the line null, so no line is added.
							switch (vertFrom)
							{
								case VerticalDistanceFrom.Left:
								{
									if (plane != Projection2D.XY)
									{
										if (plane == Projection2D.XZ)
										{
											line2D = new CI.GiCL2D.Line2D(new System.Windows.Point(segmentStart, cssInfo.Css.Bounds.Top + cssInfo.Ecc.DirectionZ), new System.Windows.Point(segmentEnd, cssInfo1.Css.Bounds.Top + cssInfo1.Ecc.DirectionZ));
											break;
										}
									}
									else
									{
										line2D = new CI.GiCL2D.Line2D(new System.Windows.Point(segmentStart, cssInfo.Css.Bounds.Left + cssInfo.Ecc.DirectionY), new System.Windows.Point(segmentEnd, cssInfo1.Css.Bounds.Left + cssInfo1.Ecc.DirectionY));
										break;
									}
									break;
								}
								case VerticalDistanceFrom.Middle:
								{
									line2D = new CI.GiCL2D.Line2D(new System.Windows.Point(segmentStart, 0), new System.Windows.Point(segmentEnd, 0));
									break;
								}
								case VerticalDistanceFrom.Right:
								{
									if (plane != Projection2D.XY)
									{
										if (plane == Projection2D.XZ)
										{
											line2D = new CI.GiCL2D.Line2D(new System.Windows.Point(segmentStart, cssInfo.Css.Bounds.Bottom + cssInfo.Ecc.DirectionZ), new System.Windows.Point(segmentEnd, cssInfo1.Css.Bounds.Bottom + cssInfo1.Ecc.DirectionZ));
											break;
										}
									}
									else
									{
										line2D = new CI.GiCL2D.Line2D(new System.Windows.Point(segmentStart, cssInfo.Css.Bounds.Right + cssInfo.Ecc.DirectionY), new System.Windows.Point(segmentEnd, cssInfo1.Css.Bounds.Right + cssInfo1.Ecc.DirectionY));
										break;
									}
									break;
								}
								default:
								{
									break;
								}
							}
							if (line2D != null)
							{
								line2Ds.Add(line2D);
							}
							// The range is widened by the section bounds at both ends, using Left
							// and Right in XY or Top and Bottom in XZ. NaN marks the first value,
							// so the first segment sets the range and later ones only widen it.
							if (plane == Projection2D.XY)
							{
								double min = Math.Min(cssInfo.Css.Bounds.Left, cssInfo1.Css.Bounds.Left);
								double max = Math.Max(cssInfo.Css.Bounds.Right, cssInfo1.Css.Bounds.Right);
								minZ = double.IsNaN(minZ) ? min : Math.Min(minZ, min);
								maxZ = double.IsNaN(maxZ) ? max : Math.Max(maxZ, max);
							}
							else if (plane == Projection2D.XZ)
							{
								double min1 = Math.Min(cssInfo.Css.Bounds.Top, cssInfo1.Css.Bounds.Top);
								double max1 = Math.Max(cssInfo.Css.Bounds.Bottom, cssInfo1.Css.Bounds.Bottom);
								minZ = double.IsNaN(minZ) ? min1 : Math.Min(minZ, min1);
								maxZ = double.IsNaN(maxZ) ? max1 : Math.Max(maxZ, max1);
							}
						}
					}
					segmentStart = segmentEnd;
				}
			}
			return line2Ds;
		}

		/// <summary>
		/// Returns null when there are no base lines. Otherwise it returns a dictionary keyed by
		/// grid offset, each entry holding copies of the base lines shifted in Y. Keys within 1E-9
		/// of an existing key are not added again, and an unrecognised DistanceType or unmet
		/// settings leave the dictionary empty.
		/// </summary>
		private static IDictionary<double, IList<CI.GiCL2D.Line2D>> GetVerticalGridLines(TendonDimLineGridYZSetting setup, IList<CI.GiCL2D.Line2D> baseLines, double minZ, double maxZ)
		{
			if (baseLines == null || baseLines.Count<CI.GiCL2D.Line2D>() < 1)
			{
				return null;
			}
			IDictionary<double, IList<CI.GiCL2D.Line2D>> nums = new Dictionary<double, IList<CI.GiCL2D.Line2D>>();
			switch (setup.DistanceType)
			{
				case VerticalDistanceFrom.Left:
				{
					// Uniform mode needs a spacing above 0.001, otherwise no lines are made.
					// Levels are counted from minZ up to maxZ, and each one adds a line shifted
					// upward by a multiple of the spacing. For example, minZ -0.5, maxZ 0.5 and
					// spacing 0.25 give offsets 0, 0.25, 0.5, 0.75 and 1.0.
					if (setup.UniformDistanceType && setup.UniformDistance.IsGreater(0, 0.001))
					{
						double levelZ = minZ;
						double offset = 0;
						while (levelZ.IsLesserOrEqual(maxZ, 1E-10))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, offset, offset);
							levelZ = levelZ + setup.UniformDistance;
							offset = offset + setup.UniformDistance;
						}
						break;
					}
					else if (!setup.UniformDistanceType && setup.Positions != null && setup.Positions.Count > 0)
					{
						// A zero-offset line is added when no listed position lies within 1E-05 of
						// zero, so the reference edge is always drawn. Repeated adds of offset 0
						// are absorbed because AddVertPosInDict ignores keys that already exist.
						if (!setup.Positions.Any((double p) => p.IsZero(1.0E-05)))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, 0, 0);
						}
						foreach (double position in setup.Positions)
						{

							TendonOperation.AddVertPosInDict(nums, baseLines, 0, 0);
							TendonOperation.AddVertPosInDict(nums, baseLines, position, position);
						}
						break;
					}
					else
					{
						break;
					}
				}
				case VerticalDistanceFrom.Right:
				{
					if (setup.UniformDistanceType && setup.UniformDistance.IsGreater(0, 0.001))
					{
						// Mirrors the Left case from the top of the range. Each line is shifted by
						// -offset while its key stays the positive offset, so keys give the
						// distance from the right edge. For example, maxZ 0.5, minZ 0 and spacing
						// 0.2 give keys 0, 0.2 and 0.4, drawn at shifts 0, -0.2 and -0.4.
						double levelZ = maxZ;
						double offset = 0;
						while (levelZ.IsGreaterOrEqual(minZ, 1E-10))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, -offset, offset);
							levelZ = levelZ - setup.UniformDistance;
							offset = offset + setup.UniformDistance;
						}
						break;
					}
					else if (!setup.UniformDistanceType && setup.Positions != null && setup.Positions.Count > 0)
					{
						if (!setup.Positions.Any((double p) => p.IsZero(1.0E-05)))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, 0, 0);
						}
						foreach (double position1 in setup.Positions)
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, -position1, position1);
						}
						break;
					}
					else
					{
						break;
					}
				}
				case VerticalDistanceFrom.Middle:
				{
					if (setup.UniformDistanceType && setup.UniformDistance.IsGreater(0, 0.001))
					{
						// Counts upward from 0 to maxZ and then downward from -spacing to minZ, so
						// the zero line is added once and downward keys are negative. For example,
						// minZ -0.3, maxZ 0.5 and spacing 0.2 give 0, 0.2 and 0.4 upward and -0.2
						// downward. Nothing is added upward when maxZ is below zero.
						double levelZ = 0;
						double offset = 0;
						while (levelZ.IsLesserOrEqual(maxZ, 1E-10))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, offset, offset);
							levelZ = levelZ + setup.UniformDistance;
							offset = offset + setup.UniformDistance;
						}
						levelZ = -setup.UniformDistance;
						offset = setup.UniformDistance;
						while (levelZ.IsGreaterOrEqual(minZ, 1E-10))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, -offset, -offset);
							levelZ = levelZ - setup.UniformDistance;
							offset = offset + setup.UniformDistance;
						}
						break;
					}
					else if (!setup.UniformDistanceType && setup.Positions != null && setup.Positions.Count > 0)
					{
						// In position mode the middle line is always added, and each non-zero
						// position is mirrored to +p and -p. Positions within 1E-09 of zero are
						// skipped because the zero line already exists.
						TendonOperation.AddVertPosInDict(nums, baseLines, 0, 0);
						foreach (double position in setup.Positions.Where<double>((double p) => !p.IsZero(1E-09)))
						{
							TendonOperation.AddVertPosInDict(nums, baseLines, position, position);
							TendonOperation.AddVertPosInDict(nums, baseLines, -position, -position);
						}
						break;
					}
					else
					{
						break;
					}
				}
				default:
				{
					break;
				}
			}
			return nums;
		}

		/// <summary>
		/// positionStep is the Y shift applied to the copies, and gridStep is the dictionary key.
		/// They differ only when the caller passes opposite signs, as in the Right case. The first
		/// entry added for a key wins, and later calls with a key within 1E-09 of it change
		/// nothing.
		/// </summary>
		private static void AddVertPosInDict(IDictionary<double, IList<CI.GiCL2D.Line2D>> vertPositions, IList<CI.GiCL2D.Line2D> baseLine, double positionStep, double gridStep)
		{
			if (!vertPositions.Any((KeyValuePair<double, IList<CI.GiCL2D.Line2D>> p) => p.Key.IsEqual(gridStep, 1E-09)))
			{
				List<CI.GiCL2D.Line2D> line2Ds = new List<CI.GiCL2D.Line2D>();
				foreach (CI.GiCL2D.Line2D line2D in baseLine)
				{
					line2Ds.Add(new CI.GiCL2D.Line2D(new System.Windows.Point(line2D.Begin.X, line2D.Begin.Y + positionStep), new System.Windows.Point(line2D.End.X, line2D.End.Y + positionStep)));
				}
				vertPositions.Add(gridStep, line2Ds);
			}
		}

		/// <summary>
		/// Expects exactly two lines and reads the second token of the second line, split on
		/// spaces, semicolons, tabs and line breaks. Only the exact text "XZ" gives XZ; a wrong
		/// line count, too few tokens or any other token gives XY.
		/// </summary>
		private static Projection2D ParsePrimaryGeometry(string[] lines)
		{
			Projection2D projection2D = Projection2D.XY;
			if (lines.Count<string>() == 2)
			{
				char[] chrArray = new char[] { ' ', ';', '\r', '\t', '\n' };
				string[] strArrays = lines[1].Split(chrArray, StringSplitOptions.RemoveEmptyEntries);
				if ((int)strArrays.Length >= 2)
				{
					projection2D = (strArrays[1].Equals("XZ") ? Projection2D.XZ : Projection2D.XY);
				}
			}
			return projection2D;
		}

		/// <summary>
		/// Applies nothing unless exactly two lines are given. The first line becomes the tendon
		/// name. The second line is read as tokens: 0 is the strand count, 2 the duct diameter, 3
		/// the duct material, and 4 and 5 the indication and stressing procedure codes when at
		/// least six tokens exist. A token that fails to parse leaves that property unchanged.
		/// </summary>
		private static void SetTendonData(ITendon newTendon, TendonDesignerProject project, string[] lines)
		{
			if (lines.Count<string>() == 2)
			{
				newTendon.Name = lines[0];
				char[] chrArray = new char[] { ' ', ';', '\r', '\t', '\n' };
				string[] strArrays = lines[1].Split(chrArray, StringSplitOptions.RemoveEmptyEntries);
				if ((int)strArrays.Length >= 4)
				{
					NumberStyles any = NumberStyles.Any;
					int strandCount = 0;
					if (int.TryParse(strArrays[0], any, CultureInfo.InvariantCulture, out strandCount))
					{
						newTendon.NumberOfStrand = strandCount;
					}
					GLConverter gLConverter = new GLConverter();
					double ductDiameter = 0;
					// A comma decimal separator is changed to a dot before invariant parsing, so
					// "0,08" and "0.08" read the same. The value then goes through
					// PLConverter.ConvertBack before it is stored as the duct diameter.
					if (double.TryParse(strArrays[2].Replace(',', '.'), any, CultureInfo.InvariantCulture, out ductDiameter))
					{
						(newTendon as IBondedTendon).Duct.Diameter = (double)new PLConverter().ConvertBack(ductDiameter, typeof(double), null, CultureInfo.InvariantCulture);
					}
					// Material code 2 gives PLASTIC, and every other parsed integer gives STEEL.
					// The duct cast assumes the tendon is bonded.
					int ductMaterialCode = 0;
					if (int.TryParse(strArrays[3], any, CultureInfo.InvariantCulture, out ductMaterialCode))
					{
						(newTendon as IBondedTendon).Duct.Material = (ductMaterialCode == 2 ? MaterialDuct.PLASTIC : MaterialDuct.STEEL);
					}
					// The indication and stressing procedure codes are optional trailing tokens
					// and are converted back through the TendonOperation code converters. The
					// procedure object is created by the project's prestress factory, not taken
					// from the text.
					if ((int)strArrays.Length >= 6)
					{
						int typeCode = 0;
						if (int.TryParse(strArrays[4], any, CultureInfo.InvariantCulture, out typeCode))
						{
							(newTendon as ITendonCalculationData).Indication = TendonOperation.ConvertTendonIndicationBack(typeCode);
						}
						typeCode = 0;
						if (int.TryParse(strArrays[5], any, CultureInfo.InvariantCulture, out typeCode))
						{
							(newTendon as ITendonCalculationData).StressingProcedure = project.StructuralModel.PrestressFactory.CreateStressingProcedureType(TendonOperation.ConvertProcedureTypeBack(typeCode));
						}
					}
				}
			}
		}

		/// <summary>
		/// Quietly does nothing when root is null or holds no BondedTendon element. A tendon whose
		/// BondedTendonData is missing, or whose creation returns null, is skipped without stopping
		/// the others. New tendons are appended to newTendons in document order.
		/// </summary>
		private static void ImportTendonSpan(TendonDesignerProject project, IDesignMember designMember, DesignMemberStageContext stageContext, XElement root, IList<ITendon> newTendons, SpansMapper spansMapper)
		{
			if (root == null)
			{
				return;
			}
			// Accepts either a wrapper element holding BondedTendons or an element that directly
			// holds BondedTendon children.
			if (root.Elements("BondedTendons").Any<XElement>())
			{
				root = root.Elements("BondedTendons").FirstOrDefault<XElement>();
			}
			if (root == null || !root.Elements("BondedTendon").Any<XElement>())
			{
				return;
			}
			IEnumerable<CI.DataModel.IModelItem> members = designMember.Members;
			// The span length comes from the stage's members when a stage context is given,
			// otherwise from all members of the design member. Unlike length1 further down, this
			// loop casts every item to IMember1D.
			if (stageContext != null)
			{
				members = stageContext.Members;
			}
			double length = 0;
			foreach (IMember1D member1D in members)
			{
				length += GeomOperation.GetLength(member1D.Geometry);
			}
			ITendonGeometryItemFactory tendonGeometryItemFactory = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();
			foreach (XElement elements in root.Elements("BondedTendon"))
			{
				XElement xElement = elements.Elements("BondedTendonData").FirstOrDefault<XElement>();
				if (xElement == null)
				{
					continue;
				}
				string[] strArrays = StringHelper.ParseLine(TendonOperation.ParseXmlLines(xElement, "BondedTendonData"));
				Projection2D projection2D = TendonOperation.ParsePrimaryGeometry(strArrays);
				ITendonSourceGeometry tendonSourceGeometry2DSpan = tendonGeometryItemFactory.CreateSourceGeometry2DSpans();
				((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).PrimaryGeometry = projection2D;
				bool flag = false;
				// Span reduction is considered only without a mapper, and only when both the XY
				// and XZ span sets allow it for this length. With a mapper, flag stays false and
				// positions are remapped instead.
				if (spansMapper == null)
				{
					flag = TendonOperation.CanReductSpans(elements.Elements("BondedTendonSpansXY"), length) && TendonOperation.CanReductSpans(elements.Elements("BondedTendonSpansXZ"), length);
				}
				// XY spans are built and remapped before XZ spans. Each list is filled by
				// CreateTendonSourceGeometrySpanList and then adjusted in place by
				// UpdateSpansPositions.
				TendonOperation.CreateTendonSourceGeometrySpanList(tendonGeometryItemFactory, elements.Elements("BondedTendonSpansXY"), Projection2D.XY, length, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY, flag);
				TendonOperation.UpdateSpansPositions(((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY, spansMapper);
				TendonOperation.CreateTendonSourceGeometrySpanList(tendonGeometryItemFactory, elements.Elements("BondedTendonSpansXZ"), Projection2D.XZ, length, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ, flag);
				TendonOperation.UpdateSpansPositions(((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ, spansMapper);
				// x is the end X of the last XZ bottom-line segment, or NaN when there is no such
				// segment, so the snap below is skipped.
				double x = ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Any<ITendonSourceGeometrySpan>() && ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Any<ISegment2D>() ? ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Last<ISegment2D>().EndPoint.X : double.NaN;
				double length1 = 0;
				foreach (IMember1D member1D1 in designMember.Members.OfType<IMember1D>())
				{
					length1 += GeomOperation.GetLength(member1D1.Geometry);
				}
				// Snaps span ends that are close to the full member length but not already on it.
				// For a length of 30, an end at 29.99995 is within 1E-4 but not within 1E-6, so
				// the last bottom and top segment ends in both planes are set to X = 30 with Y
				// kept. Only the XZ end point is tested, but both planes are snapped.
				if (Extension.IsEqual(x, length1, 0.0001) && !Extension.IsEqual(x, length1, 1E-06))
				{
					if (((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Any<ITendonSourceGeometrySpan>() && ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Any<ISegment2D>())
					{
						((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Last<ISegment2D>().EndPoint = new IdaComPoint2D(length1, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Last<ISegment2D>().EndPoint.Y);
						((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().TopLine.Segments.Last<ISegment2D>().EndPoint = new IdaComPoint2D(length1, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXZ.Last<ITendonSourceGeometrySpan>().TopLine.Segments.Last<ISegment2D>().EndPoint.Y);
					}
					if (((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Any<ITendonSourceGeometrySpan>() && ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Any<ISegment2D>())
					{
						((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Last<ISegment2D>().EndPoint = new IdaComPoint2D(length1, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Last<ITendonSourceGeometrySpan>().BottomLine.Segments.Last<ISegment2D>().EndPoint.Y);
						((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Last<ITendonSourceGeometrySpan>().TopLine.Segments.Last<ISegment2D>().EndPoint = new IdaComPoint2D(length1, ((ITendonSourceGeometry2DSpans)tendonSourceGeometry2DSpan).SpansXY.Last<ITendonSourceGeometrySpan>().TopLine.Segments.Last<ISegment2D>().EndPoint.Y);
					}
				}
				// The tendon is created from the span source geometry with the Spans1 creation
				// type. Its name, strands, duct and calculation data are applied only afterwards
				// from the parsed header lines.
				ITendon tendonR = TendonOperation.CreateTendon(null, project, designMember, 0, true, stageContext, TendonOperation.TendonCreationType.Spans1, tendonSourceGeometry2DSpan);
				if (tendonR == null)
				{
					continue;
				}
				TendonOperation.SetTendonData(tendonR, project, strArrays);
				newTendons.Add(tendonR);
			}
		}

		/// <summary>
		/// Does nothing without a mapper. Otherwise each span is moved into master coordinates: an
		/// absolute horizontal distance point is rescaled, both span ends are extended to their
		/// mapped positions, and straight lengths of radius or plain end points are scaled by a
		/// master span ratio.
		/// </summary>
		private static void UpdateSpansPositions(IList<ITendonSourceGeometrySpan> spans, SpansMapper spansMapper)
		{
			if (spansMapper != null)
			{
				foreach (ITendonSourceGeometrySpan span in spans)
				{
					double x = span.BottomLine.StartPoint.X;
					double x1 = span.BottomLine.Segments[span.BottomLine.Segments.Count - 1].EndPoint.X;
					// Applies only when the span has more than two points and its second point is
					// a non-relative horizontal-length point.
					if (span.Points.Count > 2)
					{
						ITendonSourceGeometrySpanPointHorizontalLength item = span.Points[1] as ITendonSourceGeometrySpanPointHorizontalLength;
						if (item != null && !item.Relative)
						{
							double horizontalDistanceValue = item.HorizontalDistanceValue;
							double horizontalDistanceValue1 = 0;
							switch (item.HorizontalDistance)
							{
								case HorizontalDistanceFrom.Left:
								{
									horizontalDistanceValue1 = x;
									break;
								}
								case HorizontalDistanceFrom.Middle:
								{
									horizontalDistanceValue1 = (x + x1) / 2;
									break;
								}
								case HorizontalDistanceFrom.Right:
								{
									horizontalDistanceValue1 = x1;
									break;
								}
							}
							// The point's absolute X is its reference (span start, midpoint or
							// end) plus its distance. Both are mapped, and their difference
							// becomes the new distance, while the length is scaled by the same
							// stretch. For example, a reference of 10 and a distance of 2 mapping
							// to 20 and 24 give distance 4 and ratio 2. A zero distance uses ratio
							// 1, so there is no division by zero.
							horizontalDistanceValue = horizontalDistanceValue1 + horizontalDistanceValue;
							double masterPosition = spansMapper.GetMasterPosition(horizontalDistanceValue1, true);
							double masterDistance = spansMapper.GetMasterPosition(horizontalDistanceValue, true);
							masterDistance = masterDistance - masterPosition;
							double lengthRatio = horizontalDistanceValue == horizontalDistanceValue1 ? 1 : masterDistance / (horizontalDistanceValue - horizontalDistanceValue1);
							item.SetHorizontalDistanceValue(masterDistance, 0);
							item.SetLength(item.Length * lengthRatio, 0);
						}
					}
					// The start is extended by the negated shift of x and the end by the shift of
					// x1. For example, x 10 mapping to 12 gives a start extension of -2, and x1 25
					// mapping to 26 gives an end extension of 1.
					double masterPosition1 = spansMapper.GetMasterPosition(x, true);
					masterPosition1 = masterPosition1 - x;
					span.Extend(masterPosition1 * -1, true);
					masterPosition1 = spansMapper.GetMasterPosition(x1, true);
					masterPosition1 = masterPosition1 - x1;
					span.Extend(masterPosition1, false);
					// Straight lengths are scaled by the ratio of the master span found at the
					// span's start x. This applies to both the first and last point, and to both
					// the radius and the plain point kinds.
					ITendonSourceGeometrySpanPointRadius tendonSourceGeometrySpanPointBase = span.Points.First<ITendonSourceGeometrySpanPointBase>() as ITendonSourceGeometrySpanPointRadius;
					if (tendonSourceGeometrySpanPointBase != null)
					{
						int masterSpanIndex = spansMapper.GetMasterSpanIndex(x);
						double masterSpanRatio = spansMapper.GetMasterSpanRatio(masterSpanIndex);
						tendonSourceGeometrySpanPointBase.StraightLengthRight = tendonSourceGeometrySpanPointBase.StraightLengthRight * masterSpanRatio;
					}
					ITendonSourceGeometrySpanPointRadius item1 = span.Points.Last<ITendonSourceGeometrySpanPointBase>() as ITendonSourceGeometrySpanPointRadius;
					if (item1 != null)
					{
						int masterSpanIndex1 = spansMapper.GetMasterSpanIndex(x);
						double masterSpanRatio1 = spansMapper.GetMasterSpanRatio(masterSpanIndex1);
						item1.StraightLengthLeft = item1.StraightLengthLeft * masterSpanRatio1;
					}
					ITendonSourceGeometrySpanPoint item2 = span.Points.First<ITendonSourceGeometrySpanPointBase>() as ITendonSourceGeometrySpanPoint;
					if (item2 != null)
					{
						int firstPointSpanIndex = spansMapper.GetMasterSpanIndex(x);
						double masterSpanRatio2 = spansMapper.GetMasterSpanRatio(firstPointSpanIndex);
						item2.StraightLength = item2.StraightLength * masterSpanRatio2;
					}
					ITendonSourceGeometrySpanPoint tendonSourceGeometrySpanPoint = span.Points.Last<ITendonSourceGeometrySpanPointBase>() as ITendonSourceGeometrySpanPoint;
					if (tendonSourceGeometrySpanPoint != null)
					{
						int masterSpanIndex2 = spansMapper.GetMasterSpanIndex(x);
						double masterSpanRatio3 = spansMapper.GetMasterSpanRatio(masterSpanIndex2);
						tendonSourceGeometrySpanPoint.StraightLength = tendonSourceGeometrySpanPoint.StraightLength * masterSpanRatio3;
					}
				}
			}
		}
	}
}
