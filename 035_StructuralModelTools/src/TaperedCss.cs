using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	/// <summary>
	/// A tapered section of the MCT import: the sections at its two ends, between which the
	/// members of a tapered group take their sections.
	/// </summary>
	public class TaperedCss
	{
		private ICrossSection endCs;

		/// <summary>True when the members' lengths are to be worked out from the taper.</summary>
		public bool CalculateMemberlength { get; set; }

		/// <summary>The section at the taper's start.</summary>
		public ICrossSection StartCs { get; set; }

		/// <summary>The section at the taper's start (<see cref="StartCs"/>).</summary>
		public ICrossSection CssDef1
		{
			get { return this.StartCs; }
		}

		/// <summary>The section at the taper's end.</summary>
		public ICrossSection CssDef2
		{
			get { return this.endCs; }
		}

		/// <summary>True when both end sections are known.</summary>
		public bool IsValid
		{
			get { return this.StartCs != null && this.endCs != null; }
		}

		/// <summary>Sets the section at the taper's end.</summary>
		public void AddEndCs(ICrossSection css)
		{
			this.endCs = css;
		}
	}
}
