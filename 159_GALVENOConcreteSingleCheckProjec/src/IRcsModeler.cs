using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The program that hands a model to the concrete section check: the functions it offers, and
	/// the saving of its file.
	/// </summary>
	public interface IRcsModeler
	{
		/// <summary>Gets the functions that the modeler offers.</summary>
		IList<RcsFuncion> GetFunctionality();

		/// <summary>Saves the model into its file.</summary>
		bool Save();

		/// <summary>Saves the model into a new file.</summary>
		bool SaveAs(string path);

		/// <summary>Gets the filter of the file dialog that saves the model.</summary>
		string SaveFileFilter();

		/// <summary>Gets the path of the model's file.</summary>
		string FilePath();
	}
}
