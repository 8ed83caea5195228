/*
 * Applies an update of 3D points to the stored structure and then refreshes the design members
 * that use those points. Each incoming point replaces the stored item with the same id, after a
 * diff is logged. Points on a line go to the point-on-line container and all other points go to
 * the plain point container. Design members whose 1D members touch an updated point are gathered
 * by id and passed to DesignMemberReducer in a single call at the end.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using Redux;
using GALVENO.StructModel.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.AppAutomation;

namespace PrideZa.SMemberStore.Reducers.Structure.ActionHandler
{
	public sealed class Point3DReducer : DesignReducer<StructureModel>
	{
		private static Point3DReducer? instance;

		/// <summary>
		/// Created on first access and reused by every later call.
		/// </summary>
		internal static Point3DReducer Instance => instance ??= new Point3DReducer();

		private Point3DReducer()
		{
		}

		public override void Apply(IAction action, object? context, ChangeLogger? changelog)
		{
			ContainerStorageImmutable? storage = context as ContainerStorageImmutable;
			var pointContainer = storage.GetContainer<CI.Geometry3D.IPoint3D>();
			var pointOnLineContainer = storage.GetContainer<CI.Geometry3D.IPointOnLine>();
			var memberContainer = storage.GetContainer<CI.Common.CheckMember.IDesignMember>();
			// A set, so a member touched by several updated points is passed to the update only
			// once.
			var memberUpdate = new HashSet<int>();

			UpdatePoints3DAction? updatePoints3DAction = action as UpdatePoints3DAction;
			foreach (CI.Geometry3D.IPoint3D point in updatePoints3DAction.Points)
			{
				var item = point as CI.DataModel.IModelItem;
				if (point is CI.Geometry3D.IPointOnLine pointOnLine)
				{
					changelog.Log(() => ObjectDiffTools.GetDifferences<CI.Geometry3D.IPoint3D>(pointOnLineContainer[item.Id], point));
					pointOnLineContainer.ReplaceItem(pointOnLine, item.Id);
				}
				else
				{
					changelog.Log(() => ObjectDiffTools.GetDifferences<CI.Geometry3D.IPoint3D>(pointContainer[item.Id], point));
					pointContainer.ReplaceItem(point, item.Id);
				}

				// Each design member is checked against each point, so the work grows with the
				// number of points times the number of members.
				foreach (CI.Common.CheckMember.IDesignMember designMember in memberContainer)
				{
					if (designMember.Items.OfType<GALVENO.StructModel.Structure.IMember1D>().Any(x => IsConnected(x, point)))
					{
						memberUpdate.Add(designMember.Id);
					}
				}
			}

			var result = DesignMemberReducer.UpdateMembers(updatePoints3DAction.Project, memberUpdate.ToList(), storage, null, true);
		}

		private static bool IsConnected(IMember1D member1D, CI.Geometry3D.IPoint3D p)
		{
			foreach (GALVENO.StructModel.Structure.IElement1D? el in member1D.Elements1D)
			{
				// Points match by model-item id rather than by reference, so a new point object
				// that carries an old id still counts as connected.
				if (GetControlPoints(el.Geometry).Any(cp => (cp as CI.DataModel.IModelItem).Id == (p as CI.DataModel.IModelItem).Id))
				{
					return true;
				}
			}

			return false;
		}

		private static IEnumerable<CI.Geometry3D.IPoint3D> GetControlPoints(CI.Geometry3D.ISegment3D geometry)
		{
			if (geometry is CI.Geometry3D.IArcSegment3D arc)
			{
				// An arc adds its middle point. For example, an arc from point 5 through 7 to 9 is
				// connected to an update of point 7, while a straight segment is checked only at
				// its two ends.
				return new CI.Geometry3D.IPoint3D[] { geometry.Start, arc.PointOnArc, geometry.End };
			}
			else
			{
				return new CI.Geometry3D.IPoint3D[] { geometry.Start, geometry.End };
			}
		}		
	}
}
