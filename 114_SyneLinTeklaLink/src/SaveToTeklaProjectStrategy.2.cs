using Tekla.Structures.Model.Operations;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Flags lets members combine, for example Plate | Beam gives 3, so each member needs a
	/// distinct bit.
	/// </summary>
	[System.Flags]
	internal enum PartType
	{
		Plate = 1,
		Beam = 2
	}

	enum ConnectedEndType
	{
		Start = 0,
		Middle = 1,
		End = 2
	}

	public interface IProjectStorage
	{
		/// <summary>
		/// Write the project of the selected objects
		/// </summary>
		/// <param name="window">The window the operation belongs to</param>
		/// <param name="teklaSelection">Objects in Tekla</param>
		string WriteProject(System.Windows.Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection);
	}
}
