using System;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A reinforced section of a reinforced design member.
	/// </summary>
	[Serializable]
	public class DesignMemberReinforcedSection : ElementBase, IDesignMemberReinforcedSection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DesignMemberReinforcedSection"/> class.
		/// </summary>
		/// <param name="reinforcedDesignMember">The reinforced design member the section belongs to.</param>
		public DesignMemberReinforcedSection(ReinforcedDesignMember reinforcedDesignMember)
		{
			this.ReinforcedDesignMember = reinforcedDesignMember;
		}

		/// <summary>Gets the reinforced design member the section belongs to.</summary>
		public ReinforcedDesignMember ReinforcedDesignMember { get; }

		/// <inheritdoc/>
		public IReinforcedSection ReinforcedSection { get; set; }

		/// <summary>Gets or sets the element of the member that the section is laid at; null where none was given.</summary>
		public IElement1D Element { get; set; }
	}
}
