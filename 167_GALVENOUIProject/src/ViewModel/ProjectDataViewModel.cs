/*
 * Wraps a project data object for WPF binding. Each settable property writes straight through to
 * the wrapped object and then raises a change notification under its own name. Getters read the
 * wrapped object directly rather than a copy. Changes made to that object elsewhere are not
 * announced. Read-only properties derive display values from the object's code: its code name,
 * whether it equals ECEN, and a localized national annex label.
 */
using System;
using CI.Common;


namespace GALVENO.UI.Project.ViewModel
{
	using Services = GALVENO.Services;

	public class ProjectDataViewModel : CI.Common.NotifyPropertyChangedImpl
	{

		/// <summary>
		/// Every property reads and writes this object; the constructor does not check for null, so
		/// a null argument fails on the first property access.
		/// </summary>
		CI.ProjectData.IProjectData projdata;

		public ProjectDataViewModel(CI.ProjectData.IProjectData projdata)
		{
			this.projdata = projdata;
		}

		public string ProjectName
		{
			set
			{
				// The value is stored before the notification is raised, so bound listeners that
				// re-read the property get the new value.
				this.projdata.ProjectName = value;
				RaisePropertyChanged("ProjectName");
			}
			get
			{
				return this.projdata.ProjectName;
			}
		}

		public string PartOfProject
		{
			set
			{
				this.projdata.PartOfProject = value;
				RaisePropertyChanged("PartOfProject");
			}
			get
			{
				return this.projdata.PartOfProject;
			}
		}

		public DateTime DateOfCreate
		{
			set
			{
				this.projdata.DateOfCreate = value;
				RaisePropertyChanged("DateOfCreate");
			}
			get
			{
				return this.projdata.DateOfCreate;
			}
		}

		public string Description
		{
			set
			{
				this.projdata.Description = value;
				RaisePropertyChanged("Description");
			}
			get
			{
				return this.projdata.Description;
			}
		}

		public string Author
		{
			set
			{
				this.projdata.Author = value;
				RaisePropertyChanged("Author");
			}
			get
			{
				return this.projdata.Author;
			}
		}

		public string ProjectNo
		{
			set
			{
				this.projdata.ProjectNo = value;
				RaisePropertyChanged("ProjectNo");
			}
			get
			{
				return this.projdata.ProjectNo;
			}
		}

		public string Code
		{
			get { return projdata.Code.GetCodeName(); }
		}

		public bool IsAnnex
		{
			// True only for the ECEN code; all other codes give false.
			get { return projdata.Code == GALVENO.CountryCode.ECEN; }
		}

		public string Annex
		{
			get
			{
				// The pattern test also binds the EC view; any other kind of dependent data,
				// including null, has no annex and yields an empty label.
				if( !(projdata.CodeDependentData is CI.ProjectData.IProjectDataEc projectECdata) )
				{
					return string.Empty;
				}

				switch( projectECdata.AnnexCode )
				{
					case Services.Setup.NationalAnnexCode.Austria:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeAustria;
					case Services.Setup.NationalAnnexCode.Belgium:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeBelgium;
					case Services.Setup.NationalAnnexCode.Czech:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeCzech;
					case Services.Setup.NationalAnnexCode.Dutch:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeDutch;
					case Services.Setup.NationalAnnexCode.Slovak:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeSlovak;
					case Services.Setup.NationalAnnexCode.Singapore:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeSingapore;
					case Services.Setup.NationalAnnexCode.Poland:
						return SyneLin.WsResources.Properties.Resources.AnnexCodePoland;
					case Services.Setup.NationalAnnexCode.Germany:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeGermany;
					case Services.Setup.NationalAnnexCode.BritishStandard:
						return SyneLin.WsResources.Properties.Resources.AnnexCodeBritish;
					// Default maps to the fixed text EN instead of a resource string.
					case Services.Setup.NationalAnnexCode.Default:
						return "EN";
				}

				// Any annex value not listed in the switch also yields an empty string.
				return string.Empty;
			}
		}
	}
}
