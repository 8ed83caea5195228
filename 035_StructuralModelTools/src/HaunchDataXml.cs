namespace StructuralModelTools
{
	/// <summary>
	/// A haunch on a member as the XML import reads it: the haunch's section, where it sits and
	/// how long it is; the import turns it into the spans of an arbitrary beam.
	/// </summary>
	public class HaunchDataXml
	{
		/// <summary>The haunch's own id, under which its conversion is kept.</summary>
		public int id { get; set; }

		/// <summary>The source id of the member the haunch is on.</summary>
		public int idMember { get; set; }

		/// <summary>The source id of the member the haunch is on (another name of <see cref="idMember"/>).</summary>
		public int IdeMember
		{
			get { return this.idMember; }
			set { this.idMember = value; }
		}

		/// <summary>The source id of the haunch's section.</summary>
		public int shapeId { get; set; }

		/// <summary>Where the haunch sits: 0 and 1 over the whole member towards or away from the haunch section, 2 and 3 at the start or end.</summary>
		public int position { get; set; }

		/// <summary>The haunch's length.</summary>
		public double length { get; set; }

		/// <summary>True when <see cref="length"/> is a fraction of the member, false when it is a length.</summary>
		public bool shapeOffset { get; set; }

		/// <summary>How the haunch's section is aligned to the member's.</summary>
		public int alignment { get; set; }
	}
}
