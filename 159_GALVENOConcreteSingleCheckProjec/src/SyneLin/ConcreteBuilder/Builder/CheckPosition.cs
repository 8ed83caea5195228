using GALVENO.Results;
using GALVENO.Services.Concrete.ServicePoint;

namespace SyneLin.ConcreteBuilder.Builder
{
	/// <summary>
	/// A place on a design member where a section is built and checked: the item it stands for
	/// (a check position of the design member, or none), the place on the member, its coordinate
	/// along the design member, where it lies (start, end or neither), its name and kind.
	/// </summary>
	public class CheckPosition
	{
		public CheckPosition(object data, DesignMemberPosition position, double argument)
			: this(data, position, argument, SectionLocation.Neutral, string.Empty, SectionType.Unknown)
		{
		}

		public CheckPosition(object data, DesignMemberPosition position, double argument, SectionLocation location, string name, SectionType sectionType)
		{
			this.Data = data;
			this.Position = position;
			this.Argument = argument;
			this.Location = location;
			this.Name = name;
			this.SectionType = sectionType;
		}

		/// <summary>Gets the item the place stands for (an ICheckPositionOnDesignMember1D), or null.</summary>
		public object Data { get; }

		public DesignMemberPosition Position { get; }

		/// <summary>Gets the coordinate of the place along the design member.</summary>
		public double Argument { get; }

		public SectionLocation Location { get; }

		public string Name { get; }

		public SectionType SectionType { get; }

	}
}
