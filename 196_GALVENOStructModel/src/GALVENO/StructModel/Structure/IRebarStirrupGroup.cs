using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A group of stirrups of a member with the rebars that lie in them.
	/// </summary>
	public interface IRebarStirrupGroup : CI.DataModel.IModelItem
	{
		/// <summary>Gets or sets the stirrups.</summary>
		IRebarStirrups Stirrups { get; set; }

		/// <summary>Gets the stirrups.</summary>
		IRebarStirrups RebarStirrups { get; }

		/// <summary>Gets the stirrups, as 020's reducer names them.</summary>
		IRebarStirrups RebarStirrupGroupPattern { get; }

		/// <summary>Gets the parts of the member where the group's rebars lie.</summary>
		IList<IRebarPatternBase> Rebars { get; }

		/// <summary>Gets the parts of the member where the group's rebars lie.</summary>
		IList<IRebarPatternBase> RebarPatternBases { get; }

		/// <summary>Takes the name, the stirrups and the parts of another group.</summary>
		void CopyFrom(IRebarStirrupGroup source);
	}
}
