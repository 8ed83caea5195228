using System;
using CI.DataModel;

namespace CI.ProjectData
{
	/// <summary>
	/// The data of a project, kept as an item of the model.
	/// </summary>
	[Serializable]
	public class ProjectData : ElementBase, IProjectData
	{
		private string projectName;
		private string projectNo;
		private string author;
		private DateTime dateOfCreate = DateTime.Now;
		private string description;
		private object codeDependentData;
		private bool fireResistanceCheck;
		private GALVENO.CountryCode code;

		/// <inheritdoc/>
		public string ProjectName
		{
			get => this.projectName;
			set => this.Set(ref this.projectName, value, nameof(this.ProjectName));
		}

		/// <inheritdoc/>
		public string ProjectNo
		{
			get => this.projectNo;
			set => this.Set(ref this.projectNo, value, nameof(this.ProjectNo));
		}

		/// <inheritdoc/>
		public string Author
		{
			get => this.author;
			set => this.Set(ref this.author, value, nameof(this.Author));
		}

		/// <inheritdoc/>
		public DateTime DateOfCreate
		{
			get => this.dateOfCreate;
			set => this.Set(ref this.dateOfCreate, value, nameof(this.DateOfCreate));
		}

		/// <inheritdoc/>
		public string Description
		{
			get => this.description;
			set => this.Set(ref this.description, value, nameof(this.Description));
		}

		/// <inheritdoc/>
		public object CodeDependentData
		{
			get => this.codeDependentData;
			set => this.Set(ref this.codeDependentData, value, nameof(this.CodeDependentData));
		}

		/// <inheritdoc/>
		public bool FireResistanceCheck
		{
			get => this.fireResistanceCheck;
			set => this.Set(ref this.fireResistanceCheck, value, nameof(this.FireResistanceCheck));
		}

		public GALVENO.CountryCode Code
		{
			get => this.code;
			set => this.Set(ref this.code, value, nameof(this.Code));
		}

		private void Set<T>(ref T field, T value, string propertyName)
		{
			if (!Equals(field, value))
			{
				field = value;
				this.NotifyPropertyChanged(propertyName);
			}
		}
	}
}
