/*
 * Joint gathers what the sorter assigns to one point: members, stiffening members, plates, welds
 * and fastener grids, each exposed as a read-only list that only code in the same assembly can
 * set. SetMembers replaces the member list, while the Add methods extend plates, welds and
 * fasteners through Append, which builds a new list on each call. SorterResult keeps the finished
 * joints as an array copied from its input.
 */
using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	public sealed class Joint
	{
		private readonly IPoint3D location;

		/// <summary>
		/// Each list stays null until its setter or an Add method runs, so readers must allow for
		/// null.
		/// </summary>
		private IReadOnlyList<Member> members;
		private IReadOnlyList<Member> stiffeningMembers;
		private IReadOnlyList<Plate> plates;
		private IReadOnlyList<Weld> welds;
		private IReadOnlyList<FastenerGrid> fasteners;

		public Joint(IPoint3D location)
		{
			this.location = location;
		}

		public IPoint3D Location => location;
		public IReadOnlyList<Member> Members
		{
			get => members;
			internal set => members = value;
		}

		public IReadOnlyList<Member> StiffeningMembers
		{
			get => stiffeningMembers;
			internal set => stiffeningMembers = value;
		}

		public IReadOnlyList<Plate> Plates
		{
			get => plates;
			internal set => plates = value;
		}

		public IReadOnlyList<Weld> Welds
		{
			get => welds;
			internal set => welds = value;
		}

		public IReadOnlyList<FastenerGrid> Fasteners
		{
			get => fasteners;
			internal set => fasteners = value;
		}

		/// <summary>
		/// Members that lie whole inside the joint (stiffeners, tapers): the sorter's name for StiffeningMembers.
		/// </summary>
		public IReadOnlyList<Member> TaperedMembers
		{
			get => StiffeningMembers;
			internal set => StiffeningMembers = value;
		}

		/// <summary>
		/// Sets the joint's members; the first is the one the joint is built on.
		/// </summary>
		internal void SetMembers(IEnumerable<Member> jointMembers)
		{
			// The input is copied, so later changes to the caller's sequence do not reach the
			// joint; a second call replaces the members rather than adding to them.
			Members = new List<Member>(jointMembers);
		}

		internal void AddPlates(IEnumerable<Plate> jointPlates)
		{
			Plates = Append(Plates, jointPlates);
		}

		internal void AddFasteners(IEnumerable<FastenerGrid> jointFasteners)
		{
			Fasteners = Append(Fasteners, jointFasteners);
		}

		internal void AddWelds(IEnumerable<Weld> jointWelds)
		{
			Welds = Append(Welds, jointWelds);
		}

		private static IReadOnlyList<T> Append<T>(IReadOnlyList<T> current, IEnumerable<T> added)
		{
			// A null current list counts as empty, so the first Add call works before any list is
			// set; a null added sequence makes AddRange throw.
			List<T> all = current == null ? new List<T>() : new List<T>(current);
			all.AddRange(added);
			return all;
		}
	}

	public sealed class SorterResult
	{
		private readonly IReadOnlyList<Joint> joints;

		public SorterResult(List<Joint> joints)
		{
			// Copying to an array keeps later changes to the caller's list out of the result.
			this.joints = joints.ToArray();
		}

		public IReadOnlyList<Joint> Joints => joints;
	}
}
