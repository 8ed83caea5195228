/*
 * Records distributed point loads that lie on members into the shared dictionaries pointNodes,
 * pointMembers, pointValues and pointMemberSegments, all keyed by the load's point. Loads at
 * linked points, fixing device points or bearing plates are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreator;
using AnalysisModelMesher;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using CI.Geometry2D;
using XMaterial = AnalysisModel.XMaterial;
using SyneLin.DRDesignCalculator.Mesher;
using System.Windows;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using CI.CrossSection.Steel;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void ProcessPointLoads(IEnumerable<LoadImpulse2D> loads)
		{
			foreach (PointLoadImpulse2D item in loads.OfType<PointLoadImpulse2D>())
			{
				// A load is skipped if any Point2DLink connects its point.
				if (model2D.Geometry.Point2DLinks.OfType<Point2DLink>().FirstOrDefault((Point2DLink link) => link.ConnectedPoints().Contains(item.Point2D)) is null)
				{
					if (model2D.Geometry.FixingDevicePoints.OfType<FixingDevicePoint2D>().FirstOrDefault((FixingDevicePoint2D fixing) => fixing.Point2D.Equals(item.Point2D)) is null)
					{
						// The segment map is taken from the model geometry, and only its first
						// entry is checked for a bearing plate.
						IDictionary<MemberPart2D, IList<ISegment2D>> dictionary = item.Point2D.ConvertPointToSegments(model2D.Geometry, true);
						LoadDirection loadDirection = item.LoadDirection;
						if (dictionary != null && dictionary.Count > 0)
						{
							KeyValuePair<MemberPart2D, IList<ISegment2D>> keyValuePair = dictionary.First();
							if (!(keyValuePair.Key is BearingPlate2D) && dictionary.Any((KeyValuePair<MemberPart2D, IList<ISegment2D>> entry) => entry.Key is MemberBase2D))
							{
								// Only distributed point loads are recorded; any other point load
								// passes through with no effect.
								if (item is DistributedPointLoadImpulse2D dr)
								{
									// The first load at a point wins, and later loads at the same
									// point are ignored.
									if (!pointNodes.ContainsKey(item.Point2D))
									{
										Point av = item.Point2D.Position;
										double x = av.X;
										av = item.Point2D.Position;
										// The node sits at the point's 2D position with Z set to
										// 0.
										Node item2 = new Node(x, av.Y, 0d);
										item2.Id = -1;
										pointNodes[item.Point2D] = item2;
										pointMembers[item.Point2D] = dictionary.Where((KeyValuePair<MemberPart2D, IList<ISegment2D>> entry) => entry.Key is MemberBase2D).Select((KeyValuePair<MemberPart2D, IList<ISegment2D>> entry) => entry.Key).ToList();
										pointValues[item.Point2D] = dr.Value;
										if (dr.DistributeToSegments)
										{
											// Segments are stored only when the load asks to be
											// distributed to them.
											pointMemberSegments[item.Point2D] = dictionary;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
