using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using static GALVENO.StructModel.Structure.CheckMember;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// A check member of design members of 1D members that are checked as one: its validator
	/// admits each member beside those held, the first admitted leads, and the check zones lie
	/// along the leader.
	/// </summary>
	[Serializable]
	public class CompoundCheckMember1D : CheckMember, ICompoundCheckMember1D
	{
		private List<IModelItem> groupMembers = new List<IModelItem>();

		private List<ICheckZone> checkZones = new List<ICheckZone>();

		/// <summary>
		/// Initializes a new instance of the <see cref="CompoundCheckMember1D"/> class.
		/// </summary>
		/// <param name="validator">The validator that admits the members; without one every member is taken.</param>
		public CompoundCheckMember1D(IValidator validator)
		{
			this.Validator = validator;
		}

		/// <inheritdoc/>
		public IValidator Validator { get; private set; }

		/// <inheritdoc/>
		public IModelItem Member => this.groupMembers.FirstOrDefault();

		/// <inheritdoc/>
		public IEnumerable<IModelItem> GroupMembers => this.groupMembers;

		/// <inheritdoc/>
		public IEnumerable<CI.Common.CheckMember.IDesignMember> CheckMembers => this.groupMembers.OfType<CI.Common.CheckMember.IDesignMember>();

		/// <inheritdoc/>
		public int MemberCount => this.groupMembers.Count;

		/// <inheritdoc/>
		public IList<ICheckZone> CheckZones => this.checkZones;

		/// <inheritdoc/>
		public Member1DType MemberType
		{
			get
			{
				IMember1D leading = this.Member as IMember1D ?? (this.Member as CI.Common.CheckMember.IDesignMember)?.Members.OfType<IMember1D>().FirstOrDefault();
				return leading?.Type ?? default(Member1DType);
			}
		}

		/// <inheritdoc/>
		public bool AddMember(IModelItem member, IContainerStorage storage)
		{
			if (this.groupMembers.Contains(member))
			{
				return true;
			}

			if (this.Validator != null && !this.Validator.IsCorrect(member, this.groupMembers, storage))
			{
				return false;
			}

			this.groupMembers.Add(member);
			this.Modify();
			return true;
		}

		/// <inheritdoc/>
		public bool AddDesignMember(CI.Common.CheckMember.IDesignMember designMember, IContainerStorage storage)
		{
			return this.AddMember(designMember, storage);
		}

		/// <inheritdoc/>
		public void RemoveMember(IModelItem member)
		{
			if (!this.groupMembers.Remove(member))
			{
				return;
			}

			if (this.Validator != null && this.Validator.LeadingMember == member)
			{
				this.Validator.LeadingMember = this.groupMembers.FirstOrDefault();
			}

			this.Modify();
		}

		/// <summary>Returns a copy with its own lists of the same members and zones, and its own validator.</summary>
		/// <returns>The copy.</returns>
		public override object Clone()
		{
			var copy = (CompoundCheckMember1D)base.Clone();
			copy.groupMembers = new List<IModelItem>(this.groupMembers);
			copy.checkZones = new List<ICheckZone>(this.checkZones);
			copy.Validator = this.Validator?.Clone() as IValidator;
			return copy;
		}
	}
}
