using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	/// <summary>
	/// A cross-section the import made from an original one and the parameters it was made with
	/// (a haunch's section at a position), so that the same parameters find it again.
	/// </summary>
	public class GeneratedCss
	{
		private readonly int origCssId;

		public GeneratedCss(int origCssId, IDictionary<string, double> param, ICrossSection generatedCss)
		{
			this.origCssId = origCssId;
			this.param = param;
			this.generatedCss = generatedCss;
		}

		/// <summary>The parameters the section was made with, by name.</summary>
		public IDictionary<string, double> param { get; }

		/// <summary>The section made.</summary>
		public ICrossSection generatedCss { get; }

		/// <summary>Gets the id of the original cross-section.</summary>
		public int GetOrigCssID()
		{
			return this.origCssId;
		}
	}
}
