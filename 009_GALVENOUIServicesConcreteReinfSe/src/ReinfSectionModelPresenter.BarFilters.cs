/*
 * Small private helper classes hold a value in public fields and expose one bool predicate each,
 * over section components, points, bar groups or bar layouts. A caller sets the fields first and
 * then passes the method as a delegate, as IsSoleTendonInGroups does when it hands
 * GroupContainsComponent to LINQ Count. The component predicates follow the same order: first
 * GetSectCompModelType, then the material's interface type, then CallAdapter.BarMatcher. Any
 * component whose type or material does not fit returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;

using App.Metadata;
using GALVENO.CrossSection.ConcreteReinfSect;
using CI.GiCL2D;
using CI.Geometry2D;
using GALVENO.CrossSection;
using CI.Math;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.SceneDrw.Drw2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	using GALVENO.Services.Concrete.ReinforcedSection;
	using GALVENO.Services.Concrete.SectionModel;

	public static partial class ReinfSectionModelPresenter
	{
		private sealed partial class ReinforcementBarFilter
		{
			/// <summary>
			/// True only for a ReinfBar component whose IReinfBarBase material has a
			/// MatReinforcement that BarMatcher does not match with Reinforcement. Every other
			/// component type or material gives false.
			/// </summary>
			internal bool IsBarOutsideReinforcement(ISectCompModel sectComponent)
			{
				if (sectComponent.GetSectCompModelType() == CssCompModelAttribute.ReinfBar)
					if (sectComponent.GetMaterial() is IReinfBarBase)
						return !CallAdapter.BarMatcher.Matches((sectComponent.GetMaterial() as IReinfBarBase).MatReinforcement, Reinforcement);

				return false;
			}

			/// <summary>
			/// Same test as IsBarOutsideReinforcement, but it accepts only PlainBar components,
			/// which carry IReinfBarBase material as well.
			/// </summary>
			internal bool IsPlainBarOutsideReinforcement(ISectCompModel sectComponent)
			{
				if (sectComponent.GetSectCompModelType() == CssCompModelAttribute.PlainBar)
					if (sectComponent.GetMaterial() is IReinfBarBase)
						return !CallAdapter.BarMatcher.Matches((sectComponent.GetMaterial() as IReinfBarBase).MatReinforcement, Reinforcement);

				return false;
			}

			/// <summary>
			/// The stirrup variant needs IOneStirrup material. The type check and the material
			/// check sit in one short-circuited condition, so the cast never runs on other
			/// materials.
			/// </summary>
			internal bool IsStirrupOutsideReinforcement(ISectCompModel sectComponent)
			{
				if (sectComponent.GetSectCompModelType() == CssCompModelAttribute.Stirrup && sectComponent.GetMaterial() is IOneStirrup)
					return !CallAdapter.BarMatcher.Matches((sectComponent.GetMaterial() as IOneStirrup).MatReinforcement, Reinforcement);

				return false;
			}
		}

		private sealed class PrestressMaterialFinder
		{
			/// <summary>
			/// Must be assigned before IsSoleTendonInGroups runs, because Count throws on a null
			/// source.
			/// </summary>
			public IList<IReinfBarsGroupBase> Groups;
			public IMatPrestressSteel PrestressSteel;

			/// <summary>
			/// Returns true only for a TendonBar with ITendonBar material that lies in exactly one
			/// group and whose MatReinforcement does not match PrestressSteel. A tendon found in
			/// zero groups or in two groups gives false, whatever its steel.
			/// </summary>
			internal bool IsSoleTendonInGroups(ISectCompModel sectComponent)
			{
				// A fresh filter per call carries this component into the Count predicate.
				GroupContainsComponentFilter filter = new GroupContainsComponentFilter();
				filter.Component = sectComponent;

				if (filter.Component.GetSectCompModelType() == CssCompModelAttribute.TendonBar)
					if (filter.Component.GetMaterial() is ITendonBar)
						if (Groups.Count(filter.GroupContainsComponent) == 1)
							return !CallAdapter.BarMatcher.Matches((filter.Component.GetMaterial() as ITendonBar).MatReinforcement, PrestressSteel);

				return false;
			}
		}

		private sealed class GroupContainsComponentFilter
		{
			public ISectCompModel Component;

			/// <summary>
			/// Passes the group to InstanceHolder1462 and looks for this component's material in
			/// the result, using object-typed Contains. Component must be set first.
			/// </summary>
			internal bool GroupContainsComponent(IReinfBarsGroupBase group)
			{
				return CallAdapter.InstanceHolder1462.Invoke(group).Contains<object>(Component.GetMaterial());
			}
		}

		private sealed class ComponentFilter
		{
			public ICssComponent Component;

			/// <summary>
			/// True only for CssComponent entries whose material BarMatcher matches with Component.
			/// </summary>
			internal bool IsComponentOfType1(ISectCompModel sectComponent)
			{
				if (sectComponent.GetSectCompModelType() == CssCompModelAttribute.CssComponent)
					return CallAdapter.BarMatcher.Matches(sectComponent.GetMaterial(), Component);

				return false;
			}
		}

		private sealed class JointFilter
		{
			public ICssJoint Joint;

			/// <summary>
			/// True for CssJoint entries whose material BarMatcher matches with Joint. Any other
			/// type short-circuits to false.
			/// </summary>
			internal bool IsUnmatchedJoint(ISectCompModel sectComponent)
			{
				return sectComponent.GetSectCompModelType() == CssCompModelAttribute.CssJoint && CallAdapter.BarMatcher.Matches(sectComponent.GetMaterial(), Joint);
			}
		}

		private sealed class CrossSectionClosure
		{
			public Rect2D Rect;
			public Func<Point, bool> ContainsFilter;
			public Func<Point, bool> OtherFilter;

			/// <summary>
			/// Reads only point.Y and ignores X. It is passed with the SingletonHolder1212 value of
			/// Rect and 1e-10 to SelfInstanceHolder51.
			/// </summary>
			internal bool IsPointInRect(Point point)
			{
				return CallAdapter.SelfInstanceHolder51.Invoke(point.Y, CallAdapter.SingletonHolder1212.Invoke(ref Rect), 1e-10);
			}

			internal bool IsPointOnRectEdge(Point point)
			{
				// Both tests must pass. The SelfInstanceHolder21 check against SingletonHolder050
				// of Rect runs first, then the same check as IsPointInRect.
				if (CallAdapter.SelfInstanceHolder21.Invoke(point.Y, CallAdapter.SingletonHolder050.Invoke(ref Rect), 1e-10))
					return CallAdapter.SelfInstanceHolder51.Invoke(point.Y, CallAdapter.SingletonHolder1212.Invoke(ref Rect), 1e-10);

				return false;
			}
		}

		private sealed class LevelClosure
		{
			public Point Point;

			internal bool IsSamePoint(Point point)
			{
				// Compares only the X coordinates. Y has no effect on the result.
				return CallAdapter.SelfInstanceHolder51.Invoke(point.X, Point.X, 1e-10);
			}

			internal bool IsSameCoordinatePair(Point point)
			{
				// The Y test runs before the X test, and a failing Y returns false without
				// reaching X.
				if (CallAdapter.InstanceHolder105.Invoke(point.Y, Point.Y, 1e-10))
					return CallAdapter.SelfInstanceHolder51.Invoke(point.X, Point.X, 1e-10);

				return false;
			}
		}

		private sealed class BarBaseFilter
		{
			public IReinfBarBase Bar;

			internal bool IsBarOfBase(ISectCompModel sectComponent)
			{
				if (sectComponent.GetSectCompModelType() == CssCompModelAttribute.ReinfBar)
					return CallAdapter.BarMatcher.Matches(sectComponent.GetMaterial(), Bar);

				return false;
			}
		}

		private sealed class LabelHolder
		{
			public BarLayoutBase Other;

			internal bool AreEquivalentPair(BarLayoutBase layout)
			{
				// Runs in two stages. SingletonHolder0092 values are compared with 1e-05, then
				// SingletonHolder014 values with 1e-10. A failure in the first stage returns
				// false.
				if (CallAdapter.InstanceHolder105.Invoke(CallAdapter.SingletonHolder0092.Invoke(layout), CallAdapter.SingletonHolder0092.Invoke(Other), 1e-05))
					return CallAdapter.InstanceHolder105.Invoke(CallAdapter.SingletonHolder014.Invoke(layout), CallAdapter.SingletonHolder014.Invoke(Other), 1e-10);

				return false;
			}
		}

		private sealed class CoordinateFilter
		{
			public double Coordinate;

			internal bool IsAtCoordinate(Point point)
			{
				// Reads only point.X against Coordinate.
				return CallAdapter.InstanceHolder90.Invoke(point.X, Coordinate, 1e-10);
			}
		}

		private sealed class CornerPointFilter
		{
			public IdaComPoint2D Corner;
			public Point Reference;
			public Func<Point, bool> Test;
			public Predicate<Point> OnXBranch;
			public Predicate<Point> OnYBranch;

			internal bool IsCornerBranchA(Point point)
			{
				// True when InstanceHolder105 accepts the X against Corner.X but rejects the Y
				// against Corner.Y.
				if (CallAdapter.InstanceHolder105.Invoke(point.X, Corner.X, 1e-10))
					return !CallAdapter.InstanceHolder105.Invoke(point.Y, Corner.Y, 1e-10);

				return false;
			}

			internal bool IsCornerBranchB(Point point)
			{
				// Adds a third condition to IsCornerBranchA: point.Y must also fail
				// InstanceHolder105 against Reference.Y.
				if (CallAdapter.InstanceHolder105.Invoke(point.X, Corner.X, 1e-10))
					if (!CallAdapter.InstanceHolder105.Invoke(point.Y, Corner.Y, 1e-10))
						return !CallAdapter.InstanceHolder105.Invoke(point.Y, Reference.Y, 1e-10);

				return false;
			}

			/// <summary>
			/// IsOnCornerLevel, IsOnCornerLevelAlt and IsOnCornerLevelSecond have identical bodies
			/// and test Y only.
			/// </summary>
			internal bool IsOnCornerLevel(Point point)
			{
				return CallAdapter.InstanceHolder105.Invoke(point.Y, Corner.Y, 1e-10);
			}

			internal bool IsOnCornerLevelAlt(Point point)
			{
				return CallAdapter.InstanceHolder105.Invoke(point.Y, Corner.Y, 1e-10);
			}

			internal bool IsOnCornerLevelSecond(Point point)
			{
				return CallAdapter.InstanceHolder105.Invoke(point.Y, Corner.Y, 1e-10);
			}
		}

		private sealed class NotNearPointFilter
		{
			public Point Anchor;

			internal bool IsFarFromAnchor(Point point)
			{
				// True when InstanceHolder1053 returns false for the point and Anchor with 1e-09.
				return !CallAdapter.InstanceHolder1053.Invoke(point, Anchor, 1e-09);
			}
		}

		private sealed class LowerPassContext
		{
			public Point Anchor;

			internal bool IsFarFromOtherAnchor(Point point)
			{
				// Same body as NotNearPointFilter.IsFarFromAnchor, applied to this class's own
				// Anchor.
				return !CallAdapter.InstanceHolder1053.Invoke(point, Anchor, 1e-09);
			}
		}
	}
}
