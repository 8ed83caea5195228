using System.Collections.Generic;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// What a project conversion from EN to another design code replaces: the target code and, for
	/// each kind of library item, the EN name mapped to the name in the target code's libraries.
	/// The program reads it from JSON with camel-case keys (targetDesignCode, steel, ...). A name
	/// missing from a map is replaced with the map's first entry.
	/// </summary>
	public class ConversionSettings
	{
		/// <summary>The target design code by name ("Canada", "AUS", "RUS", "CHN", "India", "HKG"; any other converts to US).</summary>
		public string TargetDesignCode { get; set; }

		/// <summary>Steel material names, EN name to target name.</summary>
		public Dictionary<string, string> Steel { get; set; } = new Dictionary<string, string>();

		/// <summary>Concrete material names, EN name to target name.</summary>
		public Dictionary<string, string> Concrete { get; set; } = new Dictionary<string, string>();

		/// <summary>Bolt grade names, EN name to target name.</summary>
		public Dictionary<string, string> BoltGrade { get; set; } = new Dictionary<string, string>();

		/// <summary>Cross-section names, EN name to target name.</summary>
		public Dictionary<string, string> CrossSections { get; set; } = new Dictionary<string, string>();

		/// <summary>Fastener (bolt assembly) names, EN name to target name.</summary>
		public Dictionary<string, string> Fasteners { get; set; } = new Dictionary<string, string>();
	}
}
