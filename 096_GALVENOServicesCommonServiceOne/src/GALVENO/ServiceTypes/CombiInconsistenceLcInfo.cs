using System.Collections.Generic;

namespace GALVENO.ServiceTypes
{
	/// <summary>
	/// A combination whose load cases do not agree with those of its construction stage: the load
	/// cases the stage has and the combination lacks, and those the combination has beyond it.
	/// </summary>
	public class CombiInconsistenceLcInfo
	{
		public string CombiName { get; set; }

		public string StageName { get; set; }

		public IList<string> MissingLcs { get; set; } = new List<string>();

		public IList<string> MoreoverLcs { get; set; } = new List<string>();
	}
}
