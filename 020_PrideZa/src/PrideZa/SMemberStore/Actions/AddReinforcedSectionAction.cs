using GALVENO.Services.Concrete.ReinforcedSection;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Puts a reinforced section into the member's storage and lays it in the reinforced design member
	/// of the design member, at the element (the member's reinforced section for that element).
	/// </summary>
	public class AddReinforcedSectionAction : IChangeModelAction
	{
		public AddReinforcedSectionAction(IReinforcedSection item, int memberId, int elementId)
		{
			Item = item;
			MemberId = memberId;
			ElementId = elementId;
		}

		/// <summary>Gets the section; a negative id asks for a new one.</summary>
		public IReinforcedSection Item { get; }

		/// <summary>Gets the id of the design member (and of its reinforced design member).</summary>
		public int MemberId { get; }

		/// <summary>Gets the id of the element that the section is laid at.</summary>
		public int ElementId { get; }
	}
}
