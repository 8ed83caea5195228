namespace StructuralModelTools
{
	/// <summary>
	/// A tapered group of the MCT import: the run of members (by id, from and to) that one
	/// tapered section spans, the direction it runs in and how the section varies along it in
	/// each local direction, as the file gives them.
	/// </summary>
	public class TaperedGroup
	{
		/// <summary>The id of the group's first member.</summary>
		public int From { get; set; }

		/// <summary>The id of the group's last member.</summary>
		public int To { get; set; }

		/// <summary>The direction of the taper ("FORWARD" from the first member on).</summary>
		public string Dir { get; set; }

		/// <summary>How the section varies along the group in the local z direction.</summary>
		public string ZVar { get; set; }

		/// <summary>How the section varies along the group in the local y direction.</summary>
		public string YVar { get; set; }
	}
}
