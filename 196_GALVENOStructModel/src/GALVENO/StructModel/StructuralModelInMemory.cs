using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// A structural model over a storage held in memory (the checkbot's immutable store), with the
	/// folder that its project works in.
	/// </summary>
	public class StructuralModelInMemory : StructuralModel
	{
		public StructuralModelInMemory(IContainerStorage containerStorage)
			: base(containerStorage)
		{
		}

		/// <summary>The project's working (temporary) folder.</summary>
		public string WorkingDirectory { get; set; }
	}
}
