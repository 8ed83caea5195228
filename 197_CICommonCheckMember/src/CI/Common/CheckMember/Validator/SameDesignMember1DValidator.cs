using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;

namespace CI.Common.CheckMember.Validator
{
	/// <summary>
	/// Tells whether design members of 1D members may stand in one check member: the first one
	/// accepted leads, and each other one must be as long as the leader (within
	/// <see cref="DestanceToMergeNodes"/>) and have its elements' cross-sections, in order, where
	/// those tests are on.
	/// </summary>
	public class SameDesignMember1DValidator : IValidator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SameDesignMember1DValidator"/> class that
		/// tests both the cross-sections and the length.
		/// </summary>
		public SameDesignMember1DValidator()
			: this(true, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SameDesignMember1DValidator"/> class.
		/// </summary>
		/// <param name="testSameCrossSection">Whether a member must have the leader's cross-sections.</param>
		/// <param name="testSameLength">Whether a member must be as long as the leader.</param>
		public SameDesignMember1DValidator(bool testSameCrossSection, bool testSameLength)
		{
			this.TestSameCrossSection = testSameCrossSection;
			this.TestSameLength = testSameLength;
		}

		/// <summary>Gets the leading design member of the group.</summary>
		public IModelItem LeadingMember { get; set; }

		/// <summary>Gets or sets whether a member must have the leader's cross-sections.</summary>
		public bool TestSameCrossSection { get; set; }

		/// <summary>Gets or sets whether a member must be as long as the leader.</summary>
		public bool TestSameLength { get; set; }

		/// <summary>Gets or sets the distance under which two nodes are one, the tolerance of the lengths.</summary>
		public double DestanceToMergeNodes { get; set; } = 1e-3;

		/// <summary>Gets why the last member was refused.</summary>
		public string LastErrorText { get; private set; }

		/// <summary>All the items pass; an empty collection passes.</summary>
		public bool IsCorrect(IEnumerable<IModelItem> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			return collection.All(item => this.IsCorrect(item, groupContent, contStorage));
		}

		/// <summary>
		/// A design member of 1D members passes: the first becomes the leader, the others are
		/// compared with it.
		/// </summary>
		public bool IsCorrect(IModelItem member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			this.LastErrorText = null;
			if (!(member is IDesignMember designMember) || designMember.Members.Count == 0 || !designMember.Members.All(m => m is IMember1D))
			{
				this.LastErrorText = "Not a design member of 1D members";
				return false;
			}

			if (!(this.LeadingMember is IDesignMember leader) || leader == member)
			{
				this.LeadingMember = member;
				return true;
			}

			if (this.TestSameLength && System.Math.Abs(new DesignMemberWrapper(leader).Length - new DesignMemberWrapper(designMember).Length) > this.DestanceToMergeNodes)
			{
				this.LastErrorText = "The length differs from the leading member";
				return false;
			}

			if (this.TestSameCrossSection && !GetCrossSectionIds(leader).SequenceEqual(GetCrossSectionIds(designMember)))
			{
				this.LastErrorText = "The cross-sections differ from the leading member";
				return false;
			}

			return true;
		}

		/// <summary>All the items pass, taken as model items.</summary>
		public bool IsCorrect(IEnumerable<object> collection, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			return collection.All(item => this.IsCorrect(item, groupContent, contStorage));
		}

		/// <summary>The item passes as a model item; anything else fails.</summary>
		public bool IsCorrect(object member, IEnumerable<IModelItem> groupContent, IContainerStorage contStorage)
		{
			return this.IsCorrect(member as IModelItem, groupContent, contStorage);
		}

		/// <summary>
		/// The leader is a design member of 1D members with a length, and, where asked, every one
		/// of its elements has its cross-sections.
		/// </summary>
		public bool ValidateLeadingMember(IContainerStorage storage, bool includeCrossSection)
		{
			if (!(this.LeadingMember is IDesignMember leader) || leader.Members.Count == 0 || !leader.Members.All(m => m is IMember1D))
			{
				return false;
			}

			if (new DesignMemberWrapper(leader).Length <= this.DestanceToMergeNodes)
			{
				return false;
			}

			return !includeCrossSection || leader.Members.OfType<IMember1D>().SelectMany(m => m.Elements1D).All(e => e.CrossSectionBegin != null && e.CrossSectionEnd != null);
		}

		/// <summary>A copy that shares the leading member.</summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>The begin and end cross-section ids of the elements of the design member, in order.</summary>
		private static IEnumerable<int> GetCrossSectionIds(IDesignMember designMember)
		{
			return designMember.Members.OfType<IMember1D>().SelectMany(m => m.Elements1D).SelectMany(e => new[] { e.CrossSectionBegin?.Id ?? 0, e.CrossSectionEnd?.Id ?? 0 });
		}
	}
}
