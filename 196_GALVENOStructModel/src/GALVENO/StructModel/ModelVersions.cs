using System.Collections.Generic;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The data versions a structural model was written in, by name (for example "DataVersion1").
	/// </summary>
	public class ModelVersions
	{
		private readonly Dictionary<string, int> versions = new Dictionary<string, int>();

		/// <summary>
		/// Sets the version under the name, in place of what was there.
		/// </summary>
		public void SetVersion(string name, int version)
		{
			this.versions[name] = version;
		}

		/// <summary>
		/// The version set under the name; false where none was set.
		/// </summary>
		public bool TryGetVersion(string name, out int version)
		{
			return this.versions.TryGetValue(name, out version);
		}
	}
}
