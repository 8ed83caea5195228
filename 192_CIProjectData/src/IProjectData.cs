using System;
using CI.DataModel;

namespace CI.ProjectData
{
	/// <summary>
	/// The data of a project: its name, number, author, date and description, and the data that
	/// depend on the design code.
	/// </summary>
	public interface IProjectData : IModelItem
	{
		/// <summary>Gets or sets the name of the project.</summary>
		string ProjectName { get; set; }

		/// <summary>Gets or sets the part of the project that this one is.</summary>
		string PartOfProject { get; set; }

		/// <summary>Gets or sets the number of the project.</summary>
		string ProjectNo { get; set; }

		/// <summary>Gets or sets the author.</summary>
		string Author { get; set; }

		/// <summary>Gets or sets the date the project was made.</summary>
		DateTime DateOfCreate { get; set; }

		/// <summary>Gets or sets the description.</summary>
		string Description { get; set; }

		/// <summary>Gets or sets the data that depend on the design code.</summary>
		object CodeDependentData { get; set; }

		/// <summary>Gets or sets whether the fire resistance is checked.</summary>
		bool FireResistanceCheck { get; set; }

		/// <summary>Gets or sets the design code of the project.</summary>
		GALVENO.CountryCode Code { get; set; }

		/// <summary>Makes a copy of the project data (its values and a copy of the code dependent data).</summary>
		object Clone();
	}
}
