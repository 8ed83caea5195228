using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The modeler of a concrete section check that runs on its own, with no host program behind
	/// it: it offers the functions it is given, and the project saves its own file.
	/// </summary>
	public class RcsModeler : IRcsModeler
	{
		/// <summary>Gets or sets the functions that the modeler offers.</summary>
		public IList<RcsFuncion> Functionality { get; set; }

		/// <summary>Gets or sets the functions that the modeler offers (<see cref="Functionality"/>).</summary>
		public IList<RcsFuncion> Functions
		{
			get => this.Functionality;
			set => this.Functionality = value;
		}

		/// <summary>Gets or sets the functions that the modeler offers (<see cref="Functionality"/>).</summary>
		public IList<RcsFuncion> RcsFunctions
		{
			get => this.Functionality;
			set => this.Functionality = value;
		}

		/// <inheritdoc/>
		public IList<RcsFuncion> GetFunctionality()
		{
			return this.Functionality ?? new List<RcsFuncion>();
		}

		/// <summary>No host holds the model, so there is nothing for the modeler to save.</summary>
		public bool Save()
		{
			return false;
		}

		/// <summary>No host holds the model, so there is nothing for the modeler to save.</summary>
		public bool SaveAs(string path)
		{
			return false;
		}

		/// <summary>No host file: no filter.</summary>
		public string SaveFileFilter()
		{
			return string.Empty;
		}

		/// <summary>No host file: no path.</summary>
		public string FilePath()
		{
			return string.Empty;
		}
	}
}
