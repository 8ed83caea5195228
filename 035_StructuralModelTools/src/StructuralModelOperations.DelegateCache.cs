/*
 * Bundles small forwarding, projection and predicate methods that other code can hand out as
 * callbacks over points, point loads, line loads, members and construction stages. The
 * MeasurePointValue methods only forward a Point to Brook or InstanceHolder1403 and return the
 * double they get back. Each filter class keeps its inputs in public fields that the caller must
 * set before calling its predicate, because none has a constructor. LoadSpanFilter and
 * PositionRangeFilter reach their member length and point list through a shared MemberLoadFilter.
 * Tolerances differ per check, and some apply to positions scaled by lenGeom rather than to raw
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using System.Windows;
using Singletons;

namespace StructuralModelTools
{
	/// <summary>
	/// Static class of the structural model operations
	/// </summary>
	public static partial class StructuralModelOperations
	{
		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// Forwards the point to Brook by reference, so if Brook reassigns it, only this
			/// method's parameter changes, not the caller's variable. The numbered methods that
			/// follow keep the same shape and differ only in whether Brook or InstanceHolder1403
			/// receives the point.
			/// </summary>
			internal double MeasurePointValue01(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue02(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue03(Point p)
			{
				return Brook.Invoke(ref p);
			}

			/// <summary>
			/// Same forwarding pattern as the Brook methods above, but the point goes to
			/// InstanceHolder1403. Swapping the target here changes only this numbered entry, not
			/// its neighbours.
			/// </summary>
			internal double MeasurePointValue04(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue05(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue06(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue07(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue08(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue09(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue10(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue11(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue12(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue13(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue14(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue15(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue16(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue17(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue18(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue19(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue20(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue21(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue22(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue23(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue24(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue25(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue26(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue27(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue28(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue29(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue30(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue31(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue32(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue33(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue34(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue35(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue36(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue37(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue38(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue39(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue40(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue41(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue42(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue43(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue44(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue45(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue46(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue47(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue48(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue49(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue50(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue51(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue52(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue53(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue54(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue55(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue56(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue57(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue58(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue59(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue60(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue61(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue62(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue63(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue64(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue65(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue66(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue67(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue68(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue69(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue70(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue71(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue72(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue73(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue74(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue75(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue76(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue77(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue78(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue79(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue80(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue81(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue82(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue83(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue84(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue85(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue86(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue87(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue88(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue89(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue90(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue91(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue92(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue93(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue94(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue95(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue96(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue97(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue98(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue99(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue100(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue101(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue102(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue103(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue104(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue105(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue106(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue107(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue108(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue109(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue110(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue111(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue112(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue113(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue114(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue115(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue116(Point p)
			{
				return InstanceHolder1403.Invoke(ref p);
			}

			internal double MeasurePointValue117(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue118(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue119(Point p)
			{
				return Brook.Invoke(ref p);
			}

			internal double MeasurePointValue120(Point p)
			{
				return Brook.Invoke(ref p);
			}

			/// <summary>
			/// Unlike the numbered Point methods, this one takes an IPoint3D and passes it to
			/// SingletonHolder1354 by value, without ref.
			/// </summary>
			internal double MeasurePoint3D(IPoint3D p)
			{
				return SingletonHolder1354.Invoke(p);
			}

			/// <summary>
			/// Returns its argument unchanged, so it fits where a selector over load points is
			/// required but the items should pass through as they are.
			/// </summary>
			internal ILoadInPoint IdentityLoadInPoint(ILoadInPoint ll)
			{
				return ll;
			}

			/// <summary>
			/// Resolves the load's point with LocaleResolver and casts it to IPointOnLine with
			/// `as`, which gives null instead of throwing when the point is some other type.
			/// InstanceHolder1144 then receives the value InstanceHolder0885 yields for that point,
			/// together with the tolerance 1E-09.
			/// </summary>
			internal bool IsPointOnLineNearZero(ILoadInPoint it)
			{
				return InstanceHolder1144.Invoke(InstanceHolder0885.Invoke(LocaleResolver.Invoke(it) as IPointOnLine), 1E-09);
			}

			/// <summary>
			/// Uses the same resolve, cast and InstanceHolder0885 chain as the previous method, but
			/// hands the value to Sentinel74 against 1 with a tolerance of 1E-10. That is a
			/// different tolerance from the 1E-09 above, so tuning one does not tune the other.
			/// </summary>
			internal bool IsPointOnLineNearOne(ILoadInPoint it)
			{
				return Sentinel74.Invoke(InstanceHolder0885.Invoke(LocaleResolver.Invoke(it) as IPointOnLine), 1d, 1E-10);
			}

			internal ILoadInPoint SelectLoadInPoint(ILoadInPoint it)
			{
				return it;
			}

			internal double PassThroughValue(double p1)
			{
				return p1;
			}

			/// <summary>
			/// Returns the same tuple quantity that TupleRangeFilter compares against its `to`
			/// field, so values picked here line up with that filter's upper check.
			/// </summary>
			internal double GetTupleRangeValue(Tuple<double, double, IList<ILoadInPoint>> it)
			{
				return Holder43.Invoke(it);
			}

			internal ILoadInPoint SelectLoadInPointAlt(ILoadInPoint ll)
			{
				return ll;
			}

			internal ILoadOnLine SelectLoadOnLine(ILoadOnLine l)
			{
				return l;
			}

			/// <summary>
			/// Negates SelfInstanceHolder018 at a tolerance of 1E-06, so it is true exactly when
			/// that check fails for the load point.
			/// </summary>
			internal bool IsLoadInPointOutsideTolerance(ILoadInPoint it)
			{
				return !SelfInstanceHolder018.Invoke(it, 1E-06);
			}

			/// <summary>
			/// Returns the same LocaleResolver result that the filters below cast to IPointOnLine
			/// before reading positions or members from it.
			/// </summary>
			internal IPoint3D GetPoint3DOfLoadInPoint(ILoadInPoint lp)
			{
				return LocaleResolver.Invoke(lp);
			}

			/// <summary>
			/// InstanceHolder1343 is the same projection that MatchesLoadOnMember and
			/// LoadOnLineMemberFilter compare with SingletonHolder0194 of a member.
			/// </summary>
			internal IPolyLine3D GetPolyLineOfLoadOnLine(ILoadOnLine ll)
			{
				return InstanceHolder1343.Invoke(ll);
			}

			internal ILoadInPoint SelectLoadInPointAgain(ILoadInPoint it)
			{
				return it;
			}
		}

		/// <summary>
		/// The item field must be set before the predicate runs. Both sides of the comparison pass
		/// through DuskValleyHolder.Convert, so the match is made on converted values rather than
		/// on the raw member objects.
		/// </summary>
		internal sealed class ConnectedMemberFilter
		{
			public IConnectedMember item;

			internal bool MatchesMemberOfConnectedItem(IMember1D c)
			{
				return DuskValleyHolder.Convert(c) == DuskValleyHolder.Convert(ValueHolder068.Invoke(item));
			}
		}

		/// <summary>
		/// Shared state for member-based filtering. Its own predicates read only member. lenGeom
		/// and listOut exist for LoadSpanFilter and PositionRangeFilter, which hold a reference to
		/// this object, so changing these fields after setup affects those filters too. If lenGeom
		/// is left at its default of 0, every scaled position in those filters becomes 0.
		/// </summary>
		internal sealed class MemberLoadFilter
		{
			public IMember1D member;
			public double lenGeom;
			public List<ILoadInPoint> listOut;

			/// <summary>
			/// A load point matches when KestrelFjordHolder, applied to its IPointOnLine, gives the
			/// same value as SingletonHolder0194 of the stored member. LoadInPointState runs the
			/// same comparison from the member side.
			/// </summary>
			internal bool MatchesPointOnMember(ILoadInPoint it)
			{
				return KestrelFjordHolder.Invoke(LocaleResolver.Invoke(it) as IPointOnLine) == SingletonHolder0194.Invoke(member);
			}

			/// <summary>
			/// A line load matches when its InstanceHolder1343 projection equals
			/// SingletonHolder0194 of the stored member, compared with ==.
			/// </summary>
			internal bool MatchesLoadOnMember(ILoadOnLine it)
			{
				return InstanceHolder1343.Invoke(it) == SingletonHolder0194.Invoke(member);
			}
		}

		/// <summary>
		/// Index selects an entry of MemberFilter.listOut through Holder54, so it must fit that
		/// list at the time the predicate runs.
		/// </summary>
		internal sealed class LoadSpanFilter
		{
			public int Index;
			public StructuralModelOperations.MemberLoadFilter MemberFilter;

			internal bool IsWithinLoadSpan(ILoadOnLine it)
			{
				// Both sides are multiplied by lenGeom before Holder0712 compares them, so the
				// 0.0001 tolerance applies to scaled values. For example, with lenGeom 5 a value
				// of 0.4 becomes 2.0, and the tolerance corresponds to 0.00002 before scaling.
				return Holder0712.Invoke(ServiceHolder114.Invoke(it) * MemberFilter.lenGeom, InstanceHolder0885.Invoke(LocaleResolver.Invoke(Holder54.Invoke(MemberFilter.listOut, Index)) as IPointOnLine) * MemberFilter.lenGeom, 0.0001);
			}
		}

		/// <summary>
		/// from1 and ToPosition must use the same units as the tested value p, because all three
		/// are scaled by the same MemberFilter.lenGeom.
		/// </summary>
		internal sealed class PositionRangeFilter
		{
			public double from1;
			public double ToPosition;
			public StructuralModelOperations.MemberLoadFilter MemberFilter;

			internal bool IsWithinPositionRange(double p)
			{
				// The lower check runs first, and Weir is evaluated only when it passes. Each
				// bound uses its own 0.0001 tolerance on scaled values; with lenGeom 0, both sides
				// of each check become 0.
				if (SingletonHolder0852.Invoke(p * MemberFilter.lenGeom, from1 * MemberFilter.lenGeom, 0.0001))
				{
					return Weir.Invoke(p * MemberFilter.lenGeom, ToPosition * MemberFilter.lenGeom, 0.0001);
				}

				return false;
			}
		}

		/// <summary>
		/// Unlike PositionRangeFilter, these bounds are compared to the tuple values without any
		/// length scaling, using the tighter tolerance 1E-10.
		/// </summary>
		internal sealed class TupleRangeFilter
		{
			public double from;
			public double to;

			internal bool MatchesTupleRange(Tuple<double, double, IList<ILoadInPoint>> it)
			{
				// Holder127 of the tuple must agree with from before Holder43 is checked against
				// to. If the first check fails, the result is false without evaluating the second.
				if (Sentinel74.Invoke(Holder127.Invoke(it), from, 1E-10))
				{
					return Sentinel74.Invoke(Holder43.Invoke(it), to, 1E-10);
				}

				return false;
			}
		}

		/// <summary>
		/// The stored load point is the concrete LoadInPoint type, while candidates arrive as
		/// ILoadInPoint. The stored point is read through SingletonHolder1173 and
		/// InstanceHolder1374, but candidates are read through LocaleResolver and Sentinel1043.
		/// </summary>
		internal sealed class LoadInPointMatchFilter
		{
			public LoadInPoint LoadInPoint;

			internal bool MatchesLoadInPoint(ILoadInPoint it)
			{
				// First compares the two resolved points within 1E-06 using InstanceHolder0232.
				// Only when they agree are the Sentinel1043 and InstanceHolder1374 values compared
				// with ==.
				if (InstanceHolder0232.Invoke(LocaleResolver.Invoke(it), SingletonHolder1173.Invoke(LoadInPoint), 1E-06))
				{
					return Sentinel1043.Invoke(it) == InstanceHolder1374.Invoke(LoadInPoint);
				}

				return false;
			}
		}

		/// <summary>
		/// loadCase must be assigned before use. A stage matches when Sentinel20 accepts the value
		/// InstanceHolder0924 reads from it, together with that load case.
		/// </summary>
		internal sealed class ConstructionStageFilter
		{
			public ILoadCase loadCase;

			internal bool MatchesConstructionStage(SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage st)
			{
				return Sentinel20.Invoke(InstanceHolder0924.Invoke(st), loadCase);
			}
		}

		internal sealed class LoadInPointState
		{
			public ILoadInPoint LoadInPoint;

			/// <summary>
			/// This is the mirror of MemberLoadFilter.MatchesPointOnMember. The load point is fixed
			/// and members are tested, with the same two sides compared by ==.
			/// </summary>
			internal bool MatchesMemberOfPoint(IMember1D m)
			{
				return SingletonHolder0194.Invoke(m) == KestrelFjordHolder.Invoke(LocaleResolver.Invoke(LoadInPoint) as IPointOnLine);
			}
		}

		internal sealed class LoadOnLineMemberFilter
		{
			public ILoadOnLine LoadOnLine;

			/// <summary>
			/// This is the mirror of MemberLoadFilter.MatchesLoadOnMember. The line load is fixed
			/// and each candidate member's SingletonHolder0194 value is compared with its
			/// InstanceHolder1343 projection.
			/// </summary>
			internal bool MatchesMemberOfLoad(IMember1D m)
			{
				return SingletonHolder0194.Invoke(m) == InstanceHolder1343.Invoke(LoadOnLine);
			}
		}
	}
}
