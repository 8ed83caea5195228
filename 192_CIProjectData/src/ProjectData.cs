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
		private string partOfProject;
		private string projectNo;
		private string author;
		private DateTime dateOfCreate = DateTime.Now;
		private string description;
		private object codeDependentData;
		private bool fireResistanceCheck;
		private GALVENO.CountryCode code;
		private string comment;
		private string designerComment;
		private string descriptor;
		private string designer;
		private string job;

		/// <inheritdoc/>
		public string ProjectName
		{
			get => this.projectName;
			set => this.Set(ref this.projectName, value, nameof(this.ProjectName));
		}

		/// <inheritdoc/>
		public string PartOfProject
		{
			get => this.partOfProject;
			set => this.Set(ref this.partOfProject, value, nameof(this.PartOfProject));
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

		public string Comment
		{
			get => this.comment;
			set => this.Set(ref this.comment, value, nameof(this.Comment));
		}

		public string DesignerComment
		{
			get => this.designerComment;
			set => this.Set(ref this.designerComment, value, nameof(this.DesignerComment));
		}

		public string Descriptor
		{
			get => this.descriptor;
			set => this.Set(ref this.descriptor, value, nameof(this.Descriptor));
		}

		public string Designer
		{
			get => this.designer;
			set => this.Set(ref this.designer, value, nameof(this.Designer));
		}

		public string Job
		{
			get => this.job;
			set => this.Set(ref this.job, value, nameof(this.Job));
		}

		/// <summary>
		/// The design code's project data: another name of <see cref="CodeDependentData"/>.
		/// </summary>
		public object DesignMethod
		{
			get => this.CodeDependentData;
			set => this.CodeDependentData = value;
		}

		/// <summary>Returns a copy of the values without the listeners; the code-dependent data is copied
		/// too, so that edits to the copy (the annex, the fatigue check) leave the source's alone.</summary>
		/// <returns>The copy.</returns>
		public override object Clone()
		{
			var copy = (ProjectData)base.Clone();
			if (this.codeDependentData is ICloneable data)
			{
				copy.codeDependentData = data.Clone();
			}

			return copy;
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
