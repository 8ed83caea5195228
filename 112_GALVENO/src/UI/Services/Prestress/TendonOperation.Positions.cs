/*
 * Provides static helpers that change tendons inside a tendon designer project and work out where
 * tendons lie along a design member. Moving shifts the vertical distances stored in a tendon's
 * source geometry. Removing detaches the tendon from the member's prestressed attribute and from
 * the project containers. Export builds NAV text by concatenating tags for bonded tendons and
 * pretensioned groups. The position helpers share one chain of steps: GetTendonDmOffest gives the
 * tendon's start along the member, GetTenndonPositionYZByX samples the XY or XZ curve at a fixed
 * step, and the callers then shift those samples to a cross-section face or map them to 3D global
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry3D.CssGeometry;
using CI.GiCL2D;
using CI.Mathematics;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using static GALVENO.StructModel.Structure.TendonGeometryOperation;
using Point = System.Windows.Point;

namespace GALVENO.UI.Services.Prestress
{
	internal partial class TendonOperation
	{
		/// <summary>
		/// Shifts a tendon's source geometry sideways (offsetY, applied to the XY projection) and
		/// vertically (offsetZ, applied to the XZ projection), and skips an offset that is zero.
		/// Span geometry is shifted point by point and then refreshed with Modify. Polygon geometry
		/// is shifted point by point. A pretensioned in-line group moves both of its end offsets by
		/// the same vector. Any other source geometry type is left unchanged.
		/// </summary>
		internal static void MoveSrcGeom(ITendonSourceGeometry srcGeom, double offsetY, double offsetZ)
		{
			if (srcGeom is ITendonSourceGeometry2DSpans)
			{
				var sourceGeom = srcGeom as ITendonSourceGeometry2DSpans;

				if (!GALVENO.Extension.IsZero(offsetY))
				{
					// The points are gathered without duplicates first, so a point object listed
					// in more than one span is shifted only once instead of once per span.
					IList<ITendonSourceGeometrySpanPointBase> listTendonSpanpointBase =
						new List<ITendonSourceGeometrySpanPointBase>();
					foreach (var tendonSourceGeometrySpan in sourceGeom.SpansXY)
					{
						foreach (var point in tendonSourceGeometrySpan.Points)
						{
							if (!listTendonSpanpointBase.Contains(point))
							{
								listTendonSpanpointBase.Add(point);
							}
						}
					}

					foreach (var item in listTendonSpanpointBase)
					{
						item.VerticalDistanceValue += offsetY;
					}
				}

				if (!GALVENO.Extension.IsZero(offsetZ))
				{
					// This is the same gathering as for XY, done over the XZ spans; the XZ
					// vertical distance takes offsetZ.
					IList<ITendonSourceGeometrySpanPointBase> listTendonSpanpointBase =
						new List<ITendonSourceGeometrySpanPointBase>();
					foreach (var tendonSourceGeometrySpan in sourceGeom.SpansXZ)
					{
						foreach (var point in tendonSourceGeometrySpan.Points)
						{
							if (!listTendonSpanpointBase.Contains(point))
							{
								listTendonSpanpointBase.Add(point);
							}
						}
					}

					foreach (var item in listTendonSpanpointBase)
					{
						item.VerticalDistanceValue += offsetZ;
					}
				}

				//Aktualizovat sourcegeom
				sourceGeom.Modify();
			}
			else if (srcGeom is ITendonSourceGeometry2DPolygons)
			{
				// Polygon points are shifted directly without removing duplicates, because each
				// point belongs to a single polygon list.
				if (!GALVENO.Extension.IsZero(offsetY))
				{
					foreach (var point in (srcGeom as ITendonSourceGeometry2DPolygons).PolygonXY.Points)
					{
						point.VerticalDistanceValue += offsetY;
					}
				}

				if (!GALVENO.Extension.IsZero(offsetZ))
				{
					foreach (var point in (srcGeom as ITendonSourceGeometry2DPolygons).PolygonXZ.Points)
					{
						point.VerticalDistanceValue += offsetZ;
					}
				}
			}
			else if (srcGeom is ITendonSourceGeometryPretensionedGroupInLine)
			{
				(srcGeom as ITendonSourceGeometryPretensionedGroupInLine).BeginOffset += new Vector(offsetY, offsetZ);
				(srcGeom as ITendonSourceGeometryPretensionedGroupInLine).EndOffset += new Vector(offsetY, offsetZ);
			}
		}

		/// <summary>
		/// Applies MoveSrcGeom to the tendon's own source geometry, so a tendon of any other
		/// geometry type stays where it is.
		/// </summary>
		internal static void MoveTendon(ITendon tendon, double offsetY, double offsetZ)
		{
			MoveSrcGeom(tendon.Geometry.SourceGeometry, offsetY, offsetZ);
		}

		/// <summary>
		/// Odstrani kabel z projektu
		/// </summary>
		/// <param name="deletedTendon"></param>
		/// <param name="project"></param>
		/// <param name="designMember"></param>
		/// <returns></returns>
		internal static bool RemoveTendon(ITendon deletedTendon, TendonDesignerProject project, IDesignMember designMember)
		{
			// Returns false and changes nothing when there is no tendon or no design member.
			if (deletedTendon == null || designMember == null)
				return false;

			// The id is read before any removal, because the type-specific containers below are
			// cleared by id and not by the object.
			var pa = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true);
			var id = deletedTendon.Id;

			pa.Tendons.Remove(deletedTendon);

			// The reference and source geometries live in their own project containers, so they
			// are removed on their own, apart from the tendon.
			project.ContainerStorage.GetContainer<ITendonReferenceGeometry>().Remove(deletedTendon.Geometry.ReferenceGeometry);
			project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Remove(deletedTendon.Geometry.SourceGeometry);

			if (deletedTendon is IPretensionedTendonGroup)
				(project.ContainerStorage.GetContainer<IPretensionedTendon>() as IContainer).Remove(id);
			else if (deletedTendon is IBondedTendon)
				(project.ContainerStorage.GetContainer<IBondedTendon>() as IContainer).Remove(id);
			else
			{
				// Pretensioned groups are checked before bonded tendons. Any other tendon type
				// reaches this throw after it has already been taken out of the attribute and the
				// geometry containers.
				throw new NotImplementedException("Deleting tendon - unexpected type of tendon");
			}
			designMember.Modify();

			return true;
		}

		/// <summary>
		/// Sets which model items a tendon is allocated to. The items of the stage context replace
		/// the design member's items whenever a context is given.
		/// </summary>
		internal static void UpdateAllocation(ITendon tendon, IDesignMember designMember, DesignMemberStageContext context)
		{
			// A missing design member, member list or tendon makes this a no-op.
			if (designMember == null || designMember.Members == null || tendon == null)
				return;

			// Only the IMember1D items go into the reference geometry's member list, while the
			// solver allocation gets every item, so the two lists can differ.
			IEnumerable<CI.DataModel.IModelItem> members = designMember.Members;
			if (context != null)
				members = context.Members.OfType<CI.DataModel.IModelItem>();

			(tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).ListMember.Clear();
			((tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).ListMember as System.Collections.CI.Common.ObservableList<IMember1D>).AddRange(members.OfType<IMember1D>());
			(tendon as ITendonSolverData).Allocation = new List<IModelItem>(members);
		}

		/// <summary>
		/// Copies the axes rotation of the member's prestressed attribute onto the tendon's
		/// reference geometry. If no attribute is found, the geometry is left as it is.
		/// </summary>
		internal static void UpdateReferenceCurve(ITendon tendon, IDesignMember designMember)
		{
			if (designMember == null || designMember.Members == null || tendon == null)
				return;

			// No structural model is passed and the create flag is false, so this call can return
			// null, and the null check below handles that.
			var pa = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);
			if(pa != null)
				(tendon.Geometry.ReferenceGeometry as GALVENO.StructModel.Structure.ITendonReferenceGeometryMember1D).AxesRotation = pa.AxesRotation;

		}

		/// <summary>
		/// Vrátí textový popis kabelu pro export do NAV
		/// </summary>
		/// <param name="tendons"></param>
		/// <returns></returns>
		internal static string ExportTendonToNav(IList<ITendon> tendons)
		{
			// The number of length decimals is raised to at least 2 while the text is built and
			// put back at the end. For example, a setting of 1 is written with 2 decimals, and a
			// setting of 3 stays 3.
			int dec = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals;
			UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals = Math.Max(2, dec);

			PLConverter pl = new PLConverter();
			string nav = string.Empty;

			nav = "<Tendons>\r\n";

			// A group of tags is written only when at least one tendon of that kind is in the
			// list. A bonded tendon whose source geometry is neither spans nor polygons gets no
			// tags.
			if (tendons.Any(t => t is IBondedTendon))
			{
				nav += "<BondedTendons>\r\n";

				//export
				foreach (var item in tendons.Where(t => t is IBondedTendon))
				{
					var sourceGeom = item.Geometry.SourceGeometry;
					// Span tendons are written as a BondedTendon block with separate XY and XZ
					// span lists. Polygon tendons use the BondedTendonPolygon block with XY and XZ
					// point lists.
					if (sourceGeom is ITendonSourceGeometry2DSpans)
					{
						ITendonSourceGeometry2DSpans bonded = sourceGeom as ITendonSourceGeometry2DSpans;

						nav += ("<BondedTendon>\r\n");

						nav += GetTendonData(item, bonded.PrimaryGeometry);

						nav += "<BondedTendonSpansXY>\r\n";

						nav += ExportTendonSpanGeometry(bonded.SpansXY);

						nav += "</BondedTendonSpansXY>\r\n";

						nav += "<BondedTendonSpansXZ>\r\n";

						nav += ExportTendonSpanGeometry(bonded.SpansXZ);
						nav += "</BondedTendonSpansXZ>\r\n";
						nav += "</BondedTendon>\r\n";
					}
					else if (sourceGeom is ITendonSourceGeometry2DPolygons)
					{
						ITendonSourceGeometry2DPolygons polygonGeom = sourceGeom as ITendonSourceGeometry2DPolygons;

						nav += ("<BondedTendonPolygon>\r\n");

						nav += GetTendonData(item, polygonGeom.PrimaryGeometry);

						nav += "<BondedTendonPolygonXY>\r\n";

						nav += ExportTendonPolygonGeometry(polygonGeom.PolygonXY.Points);

						nav += "</BondedTendonPolygonXY>\r\n";

						nav += "<BondedTendonPolygonXZ>\r\n";

						nav += ExportTendonPolygonGeometry(polygonGeom.PolygonXZ.Points);
						nav += "</BondedTendonPolygonXZ>\r\n";
						nav += "</BondedTendonPolygon>\r\n";
					}
				}

				nav += "</BondedTendons>\r\n";
			}

			if (tendons.Any(t => t is IPretensionedTendonGroup))
			{
				nav += "<PretensionedTendonGroups>\r\n";

				foreach (var item in tendons.Where(t => t is IPretensionedTendonGroup))
				{
					var pretensionedTendon = item as IPretensionedTendonGroup;

					if (pretensionedTendon != null)
					{
						var sourceGeom = pretensionedTendon.Geometry.SourceGeometry;
						// On-edge and in-line groups use different wrapper tags and geometry
						// writers. Both then write the cross-section position and the drapes
						// through the shared pretensioned base geometry.
						if (sourceGeom is ITendonSourceGeometryPretensionedGroupOnEdge)
						{
							nav += "<PretensionedTendonGroup>\r\n";

							nav += GetTendonData(pretensionedTendon);

							nav += ExportPretensionedTendonGroupGeometryOnEdge(pretensionedTendon);

							nav += ExportPretensionedTendonCssPosition((item.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase));
							nav += ExportPretensionedTendonDrapes((item.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase));

							nav += "</PretensionedTendonGroup>\r\n";
						}
						else if (sourceGeom is ITendonSourceGeometryPretensionedGroupInLine)
						{
							nav += "<PretensionedTendonGroupInLine>\r\n";

							nav += GetTendonData(pretensionedTendon);

							nav += ExportPretensionedTendonGroupGeometryInLine(pretensionedTendon);

							nav += ExportPretensionedTendonCssPosition((item.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase));
							nav += ExportPretensionedTendonDrapes((item.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase));

							nav += "</PretensionedTendonGroupInLine>\r\n";
						}
					}
				}

				nav += "</PretensionedTendonGroups>\r\n";
			}

			nav += "</Tendons>\r\n";

			// Puts back the decimals setting that was read at the start, so the unit setting the
			// user chose comes back after export.
			UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals = dec;

			return nav;

		}

		/// <summary>
		/// Reads tendons from the XML root into the project and returns every tendon imported, or
		/// null when none were.
		/// </summary>
		internal static IList<ITendon> ImportTendon(TendonDesignerProject project, IDesignMember designMember,
			DesignMemberStageContext stageContext, System.Xml.Linq.XElement root)
		{
			List<ITendon> ret = new List<ITendon>();

			var pa = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true);

			// The member type decides which importers run. A member that is neither
			// pretensioned-only nor non-pretensioned-only runs all four importers, and each one
			// appends to the same list.
			if (pa.MemberType != PretensionedMemberType.PretensionedOnly)
			{
				ImportTendonSpan(project, designMember, stageContext, root, ret);
				ImportTendonPolygon(project, designMember, stageContext, root, ret);
			}

			if (pa.MemberType != PretensionedMemberType.NonPretensionedOnly)
			{
				ImportPreTendonGroupsOnEdge(project, designMember, stageContext, root, ret);
				ImportPreTendonGroupsInLine(project, designMember, stageContext, root, ret);
			}

			// The caller gets null, not an empty list, when nothing was imported.
			if (!ret.Any())
				return null;

			return ret;
		}

		/// <summary>
		/// Get the positon of tendon in YZ from design member.
		/// Order is importent, YZ is related to XForm HCS.
		/// </summary>
		/// <param name="designMember"></param>
		/// <param name="tendon"></param>
		/// <param name="plane"></param>
		/// <param name="postionFrom"></param>
		/// <param name="verticalPosFrom"></param>
		/// <param name="verticalPosRelatedTo"></param>
		/// <returns></returns>
		internal static IList<System.Windows.Point> GetTendonPositionYZByX(
			IDesignMember designMember, 
			ITendon tendon, 
			Projection2D plane, 
			PositionXFrom postionFrom, 
			VerticalDistanceFrom verticalPosFrom,
			double stepX,
			double localScale,
			TendonOnXBeamDistRelatedTo verticalPosRelatedTo,
			double gridBarDiameter
			)
		{
			// Samples the tendon curve along the member, then changes each sampled Y into a
			// distance measured from the chosen reference: centroid, the bottom or top face, and
			// optionally the grid.
			double tendonDmOffset = GetTendonDmOffest(designMember, tendon);

			// get position of tendon
			var pos = GetTenndonPositionYZByX(tendon, plane, postionFrom, tendonDmOffset, stepX);
			if (pos == null)
				return null;

			List<Point> retList = new List<Point>();
			bool isFirst = true;
			foreach (Point point in pos)
			{
				// The first sample is passed with left set to false and every later one with true.
				// This flag picks the first or last cross-section found at that X.
				retList.Add(new Point(point.X, GetTenndonPositionYZByXOnGrid(designMember, tendon, plane, localScale, point, verticalPosFrom, verticalPosRelatedTo, gridBarDiameter, !isFirst)));
				isFirst = false;
			}

			return retList;
		}


		/// <summary>
		/// Returns how far along the design member the tendon's first member starts, as the sum of
		/// the lengths of the 1D members before it. For example, with member lengths 4, 6 and 5 and
		/// the tendon starting on the third member, the result is 10.
		/// </summary>
		internal static double GetTendonDmOffest(IDesignMember designMember, ITendon tendon)
		{
			
			var firstMember = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
			double tendonDmOffest = 0;

			if (firstMember != null)
			{
				// If the tendon's first member is not among the design member's members, the loop
				// never breaks and the result is the total length. If the tendon has no sorted
				// members, the result stays 0.
				foreach (IMember1D member in designMember.Members.OfType<IMember1D>())
				{
					if (member == firstMember)
						break;

					//offset
					tendonDmOffest += GeomOperation.GetLength(member.Geometry);
				}
			}

			return tendonDmOffest;
		}

		/// <summary>
		/// Returns the value of tendon position in YZ position for one X (every called by cross section)
		/// </summary>
		/// <param name="designMember"></param>
		/// <param name="tendon"></param>
		/// <param name="plane"></param>
		/// <param name="localScale"></param>
		/// <param name="point"></param>
		/// <param name="verticalPosFrom"></param>
		/// <param name="verticalPosRelatedTo"></param>
		/// <param name="gridBarDiameter"></param>
		/// <param name="left"></param>
		/// <returns></returns>
		private static double GetTenndonPositionYZByXOnGrid(
			IDesignMember designMember,
			ITendon tendon,
			Projection2D plane,
			double localScale,
			Point point, 
			VerticalDistanceFrom verticalPosFrom,
			TendonOnXBeamDistRelatedTo verticalPosRelatedTo,
			double gridBarDiameter,
			bool left
			)
		{
			// For the centroid reference this stays 0, so only the grid correction below can
			// change the input Y.
			double offsetFromReferenceGeometry = 0;

			if (verticalPosFrom != VerticalDistanceFrom.Centroid)
			{
				// zistit cross section zadaného tendonu
				List<CssInfo> cssList = null;
				// Finds the cross-sections at the point's X on the member's 1D members. The left
				// flag decides which end of the returned list is used.
				GetCrossSection(point.X, left, designMember.Members.OfType<IMember1D>().ToList(), out cssList);
				if (cssList != null && cssList.Count > 0)
				{
					CssInfo tendonCrossSection = left ? cssList.First() : cssList.Last();
					if (tendonCrossSection != null)
					{
						// The cross-section bounds, shifted by the eccentricity, give the lowest
						// and highest face. Z is used for the XZ plane, and the XY plane switches
						// to the Y extent below.
						double minPosition = Math.Min(tendonCrossSection.Css.Bounds.Bottom + tendonCrossSection.Ecc.DirectionZ, tendonCrossSection.Css.Bounds.Top + tendonCrossSection.Ecc.DirectionZ);
						double maxPosition = Math.Max(tendonCrossSection.Css.Bounds.Bottom + tendonCrossSection.Ecc.DirectionZ, tendonCrossSection.Css.Bounds.Top + tendonCrossSection.Ecc.DirectionZ);

						if (plane == Projection2D.XY)
						{
							minPosition = Math.Min(tendonCrossSection.Css.Bounds.Left + tendonCrossSection.Ecc.DirectionY, tendonCrossSection.Css.Bounds.Right + tendonCrossSection.Ecc.DirectionY);
							maxPosition = Math.Max(tendonCrossSection.Css.Bounds.Left + tendonCrossSection.Ecc.DirectionY, tendonCrossSection.Css.Bounds.Right + tendonCrossSection.Ecc.DirectionY);

						}

						// Only Y is scaled by localScale. The order is sorted again afterwards,
						// because a negative scale would swap min and max.
						Matrix transformM = new Matrix();
						transformM.Scale(1, localScale);

						Point min = transformM.Transform(new Point(0, minPosition));
						Point max = transformM.Transform(new Point(0, maxPosition));

						double minPos2D = Math.Min(min.Y, max.Y);
						double maxPos2D = Math.Max(min.Y, max.Y);

						// Below-beam measures from the lowest face and above-beam from the highest
						// face. For example, with the bottom at -0.3, the top at 0.5, no
						// eccentricity and a scale of 1, a below-beam Y of 0.1 becomes 0.1 -
						// (-0.3) = 0.4.
						if (verticalPosFrom == VerticalDistanceFrom.BelowBeam)
						{
							offsetFromReferenceGeometry = minPos2D;
						}
						else if (verticalPosFrom == VerticalDistanceFrom.AboveBeam)
						{
							offsetFromReferenceGeometry = maxPos2D;
						}
					}
				}
			}

			double orgPointPosition = point.Y;

			//Pokud je "TendonOnXBeamDistRelatedTo" nastaven gridBarDiameter
			if (plane == Projection2D.XZ && verticalPosRelatedTo == TendonOnXBeamDistRelatedTo.Grid)
			{
				// The grid correction applies only in the XZ plane. It moves the point by half the
				// grid bar plus half the duct (bonded) or half the tendon diameter (pretensioned).
				// For example, a 0.02 bar and a 0.06 duct give 0.01 + 0.03 = 0.04, times
				// localScale.
				double gridOffset = gridBarDiameter / 2;

				if (tendon is IBondedTendon)
					gridOffset += (tendon as IBondedTendon).Duct.Diameter / 2;
				else if (tendon is IPretensionedTendonGroup)
					gridOffset += tendon.Diameter / 2;

				orgPointPosition -= gridOffset * localScale;  //vzdialenost víc od betonu
			}

			// The face offset is taken away last, after the grid correction, so the result is
			// measured from the chosen face.
			orgPointPosition -= offsetFromReferenceGeometry;

			return orgPointPosition;
		}


		/// <summary>
		/// Returns the position points on reference curve in YZ plane. Use method about YZ is connected to the XForm HCS.
		/// </summary>
		/// <param name="tendon"></param>
		/// <param name="plane"></param>
		/// <param name="postionFrom"></param>
		/// <param name="tendonDmOffset"></param>
		/// <param name="stepX"></param>
		/// <returns></returns>
		internal static IList<Point> GetTenndonPositionYZByX(ITendon tendon, Projection2D plane, PositionXFrom postionFrom, double tendonDmOffset, double stepX)
		{

			// Returns null when the chosen projection has no curve or no segments, or when the
			// step is not positive, because a zero step would never move xPos forward.
			IPolyLine2D curve = plane == Projection2D.XY ? tendon.Geometry.SourceGeometry.CurveXY : tendon.Geometry.SourceGeometry.CurveXZ;
			if (curve == null || curve.Segments.Count < 1 || stepX.IsLesserOrEqual(0))
				return null;

			var calcPoints = new List<Point>();

			// position where the tendon start
			double xPos = postionFrom == PositionXFrom.DesignMember ? tendonDmOffset : curve.StartPoint.X + tendonDmOffset;
			// Returned X values are in design member coordinates (curve X plus tendonDmOffset),
			// while the segments are evaluated at local X (xPos minus the offset).
			var tendonEndPoint = curve.Segments.Last().EndPoint;
			Point startPoint = curve.StartPoint;

			// Iterate through all segments
			foreach (var segment in curve.Segments)
			{
				// Each segment takes the steps that fall up to its end. xPos carries over into the
				// next segment, so the sample spacing stays even across the whole curve.
				while (xPos <= segment.EndPoint.X + tendonDmOffset)
				{
					// pridat tu poslednu hodnotu ktora je pomedzi disretizovanymi hodnotami pozre podla stepu 
					if (!calcPoints.Any(p => p.X.IsEqual(xPos + tendonDmOffset)) && xPos.IsGreaterOrEqual(startPoint.X + tendonDmOffset))
					{
						//pridat startovaci bod na kabeli na x-ovej suradnici
						if (!calcPoints.Any() && xPos.IsGreater(startPoint.X + tendonDmOffset))
						{
							// When the first sample falls after the tendon's start, the start
							// point itself is added first, so the list always begins at the
							// tendon's true start.
							double[] val = segment.GetValueByX(ref startPoint, startPoint.X);
							if (val != null && val.Count() > 0)
								calcPoints.Add(new Point(startPoint.X + tendonDmOffset, val.FirstOrDefault()));
						}

						//Add point on tendon in x -coordinate.
						double[] valX = segment.GetValueByX(ref startPoint, xPos - tendonDmOffset);
						// A sample is added only when the segment gives back a value at that X.
						if (valX != null && valX.Count() > 0)
							calcPoints.Add(new Point(xPos, valX.FirstOrDefault()));
					}

					// As an example, take an offset of 10, a curve from x 0.5 to 3.2, a step of 1
					// and positions measured from the design member. xPos starts at 10 and is
					// skipped, then the points 10.5 (start), 11, 12 and 13 are added.
					xPos += stepX;
				}

				// pridat posledny bod na kabeli, a ak nie je tak aj pre neexistente cislo x-ove suradnice
				if (xPos.IsGreater(tendonEndPoint.X + tendonDmOffset) && !calcPoints.Any(p => p.X.IsEqual(tendonEndPoint.X + tendonDmOffset)))
				{
					// Continuing that example, xPos 14 is past the end at 13.2 and no point sits
					// there yet, so the end point 13.2 is added. This check passes only once xPos
					// has passed the end of the whole tendon, not the end of each segment.
					double[] y = segment.GetValueByX(ref startPoint, tendonEndPoint.X);
					if (y != null && y.Count() > 0)
						calcPoints.Add(new Point(tendonEndPoint.X + tendonDmOffset, y.FirstOrDefault()));
				}

				// The next segment is evaluated starting from the end of this one.
				startPoint = segment.EndPoint;
			}

			return calcPoints;
		}

		/// <summary>
		/// Return 3DPoint in GCS of the tendon source geometry. 
		/// </summary>
		/// <param name="designMember"></param>
		/// <param name="tendon"></param>
		/// <param name="postionFrom"></param>
		/// <param name="stepX"></param>
		/// <returns></returns>
		internal static IList<IPoint3D> GetTenndonPosition3DByX(IDesignMember designMember, ITendon tendon, PositionXFrom postionFrom, double stepX)
		{
			// Builds 3D global points by pairing the XY and XZ samples that share an index. Both
			// are taken with the same offset and step, so each pair refers to the same X.
			double tendonDmOffset = GetTendonDmOffest(designMember, tendon);

			IList<Point> pointsYZ =	GetTenndonPositionYZByX(tendon, Projection2D.XY, postionFrom, tendonDmOffset, stepX);
			IList<Point> pointsXZ =	GetTenndonPositionYZByX(tendon, Projection2D.XZ, postionFrom, tendonDmOffset, stepX);

			// If the two projections give different sample counts, the pairs would not line up, so
			// null is returned.
			if (pointsYZ == null || pointsXZ == null || pointsYZ.Count != pointsXZ.Count)
				return null;
						
			double relPos = 0;
			double RelPos4Length;
			int segmentIndex = 0;
			List<IPoint3D> retList = new List<IPoint3D>();
			for (int i = 0; i < pointsYZ.Count; i++)
			{
				Point pYZ = pointsYZ.ElementAt(i);
				Point pXZ = pointsXZ.ElementAt(i);

				// The XY sample's X, a distance along the design member, gives the member and the
				// relative position inside it. Samples with no member or no segment are skipped,
				// so the result can be shorter than the sample list.
				IMember1D member = FindMemberInRelPos(designMember, pYZ.X, out relPos);

				if (member != null)
				{
					var segment = GeomOperation.GetSegmentAtPosition(member.Geometry, relPos, out RelPos4Length, out segmentIndex);
					if (segment != null)
					{
						IMatrix44 transform = GeomOperation.GetTransformation(segment, RelPos4Length);

						// The local point is (0, Y from XY, Z from XZ) in the segment's coordinate
						// system at that position, changed into global coordinates.
						var p = transform.TransformToGCS(new Point3D(0d, pYZ.Y, pXZ.Y));

						retList.Add(p);
					}
				}
			}

			return retList;
		}


		/// <summary>
		/// Walks the members, adding up their lengths, and returns the first member whose end
		/// reaches pos, within 1e-6. relPos is the fraction along that member. For example, with
		/// lengths 4 and 6, pos 7 gives the second member and a relPos of (7 - 4) / 6 = 0.5.
		/// </summary>
		static IMember1D FindMemberInRelPos(IDesignMember designMember, double pos, out double relPos)
		{
			double sumOfLength = 0;

			relPos = 0;
			foreach (IMember1D member in designMember.Members)
			{
				var length = GeomOperation.GetLength(member.Geometry);
				// A position beyond the total length matches no member and returns null. Each item
				// of Members is cast to IMember1D by the foreach.
				if (pos.IsLesserOrEqual(sumOfLength + length, 1e-6))
				{
					// A zero-length member leaves relPos at 0 to avoid dividing by zero.
					if(length.IsGreater(0, 1e-6))
						relPos = (pos - sumOfLength) / length;

					return member;
				}

				sumOfLength += GeomOperation.GetLength(member.Geometry);
			}

			return null;
		}

		/// <summary>
		/// Finds where the tendon curve in the given plane crosses the vertical grid lines built
		/// from the design member. The grid lines are returned through the out parameter even when
		/// no intersections are computed.
		/// </summary>
		internal static IList<System.Windows.Point> GetTendonIntersectionGridYZ(ITendon tendon, IDesignMember designMember, Projection2D plane, TendonDimLineGridYZSetting setup, out IDictionary<double, IList<Line2D>> gridLines)
		{
			gridLines = null;
			double minXPosition;
			double maxXPosition;
			// These give the member's outline lines and its X range, and the grid lines are spread
			// across that range.
			IList<Line2D> designMemberList = GetDesignMemberLinesFroGrid(designMember, plane, setup.DistanceType, out minXPosition, out maxXPosition);
			if (designMemberList == null)
				return null;

			gridLines = GetVerticalGridLines(setup, designMemberList, minXPosition, maxXPosition);
			if (gridLines == null || gridLines.Count < 1)
				return null;

			IPolyLine2D curve = plane == Projection2D.XY ? tendon.Geometry.SourceGeometry.CurveXY : tendon.Geometry.SourceGeometry.CurveXZ;
			if (curve == null || curve.Segments.Count < 1)
				return null;

			// The curve is broken into a polygon as one tile of unlimited length, with the angle
			// setting controlling the split. Each pair of neighbouring polygon points forms a
			// chord that is tested against the grid.
			PolyLine2DDiscretizator discr = new PolyLine2DDiscretizator
											{
												NumberOfTiles = 1,
												LengthOfTile = double.MaxValue,
												Angle = 5.0,
											};
			IPolygon2D points = new Polygon2D();
			discr.Discretize(curve, ref points);

			List<Point> intersectionPoints = new List<Point>();
			if (points != null && points.Count > 1)
			{
				int count = points.Count;
				// Each chord is tested against every grid line, so the work grows with chords
				// times grid lines.
				for (int i = 0; i < count - 1; i++)
				{
					Point p1 = points.ElementAt(i);
					Direction dir = Funcs2D.UnitVector(p1, points.ElementAt(i + 1));
					// find intresections with grid lines
					foreach (var kvp in gridLines)
					{
						foreach (var line in kvp.Value)
						{
							Point intersectPoint;
							Point pLine0 = line.Begin;
							Direction dirLine = Funcs2D.UnitVector(pLine0, line.End);
							// This test intersects the two lines without end limits, so the point
							// is accepted only if its X lies inside both the grid line's X range
							// and the chord's X range.
							if (GeomTools2D.LineIntersection(p1, (Vector) dir, pLine0, (Vector) dirLine,
								out intersectPoint) == GeomTools2D.IntersectionType.OneIntersectionPoint)
							{
								// Points already found at the same X are skipped, so a crossing at
								// a shared chord end is recorded once.
								if (Comparators.InIntervalBoth(line.Begin.X, line.End.X, intersectPoint.X))
									if (Comparators.InIntervalBoth(p1.X, points.ElementAt(i + 1).X,
										intersectPoint.X) &&
										!intersectionPoints.Any(p => p.X.IsEqual(intersectPoint.X)))
										intersectionPoints.Add(intersectPoint);
							}
						}
					}
				}
				// Fewer than two polygon points cannot form a chord, and that case returns null
				// instead of an empty list.
				return intersectionPoints;
			}
			return null;
		}


	}
}
