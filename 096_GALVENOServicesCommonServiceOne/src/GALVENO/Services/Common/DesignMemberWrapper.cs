using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Reads a design member as one line: its members one after another, its length, and where a
	/// position on one of its members lies along it.
	/// </summary>
	public class DesignMemberWrapper
	{
		public DesignMemberWrapper(IDesignMember designMember)
		{
			this.DesignMember = designMember;
		}

		public IDesignMember DesignMember { get; }

		/// <summary>Gets the members of the design member, in order along it.</summary>
		public IList<IMember1D> Members => this.DesignMember.Members.OfType<IMember1D>().ToList();

		/// <summary>Gets the length of the design member: its members' lengths added up.</summary>
		public double Length => this.Members.Sum(member => this.Member1DLength(member));

		/// <summary>Gets the length of a member's axis.</summary>
		public double Member1DLength(IMember1D member)
		{
			return member.Geometry != null && member.Geometry.Count > 0 ? member.Geometry.GetLength() : 0.0;
		}

		/// <summary>
		/// Gets where a position on one of the members lies along the design member, relative to
		/// its length. The position on the member is relative to the member's length, or a length
		/// along it where relative is false.
		/// </summary>
		public double GetRelativePosition(IMember1D member, double positionOnMember, bool relative = true)
		{
			double length = this.Length;
			if (length <= 0.0)
			{
				return 0.0;
			}

			double before = 0.0;
			foreach (IMember1D item in this.Members)
			{
				double memberLength = this.Member1DLength(item);
				if (item.Id == member.Id)
				{
					return (before + (relative ? positionOnMember * memberLength : positionOnMember)) / length;
				}

				before += memberLength;
			}

			return 0.0;
		}

		/// <summary>Gets the member of the given id, or null.</summary>
		public IMember1D GetMemberById(int id)
		{
			return this.Members.FirstOrDefault(member => member.Id == id);
		}

		/// <summary>Gets the place of a member in the design member (from 0), or -1.</summary>
		public int GetMemberIndex(IMember1D member)
		{
			return member == null ? -1 : this.DesignMember.Members.OfType<IMember1D>().ToList().FindIndex(item => item.Id == member.Id);
		}
	}
}
