using System;

namespace SyneLin.MprlModel.Fasteners
{
	/// <summary>
	/// A bolt assembly of the MPRL library as its users read it: the bolt, grade, nut and washer it
	/// is made of, each named by the id of its table and of its element there, and where its washers
	/// sit.
	/// </summary>
	public interface IBoltAssembly
	{
		Guid SelectedBoltTableID { get; set; }

		Guid SelectedBoltID { get; set; }

		Guid BoltGradeTableID { get; set; }

		Guid BoltGradeID { get; set; }

		Guid SelectedNutTableID { get; set; }

		Guid SelectedNutID { get; set; }

		Guid SelectedWasherTableID { get; set; }

		Guid SelectedWasherID { get; set; }

		/// <summary>The name of the assembly's bolt grade.</summary>
		string GradeName { get; }

		bool WasherAtHeat { get; set; }

		bool WasherAtNut { get; set; }
	}
}
