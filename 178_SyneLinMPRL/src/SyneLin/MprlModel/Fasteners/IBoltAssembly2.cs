namespace SyneLin.MprlModel.Fasteners
{
	/// <summary>
	/// A bolt assembly with its bolt's diameter (m) and whether it is preloaded.
	/// </summary>
	public interface IBoltAssembly2 : IBoltAssembly
	{
		double Diameter { get; }

		bool Preloaded { get; set; }
	}
}
