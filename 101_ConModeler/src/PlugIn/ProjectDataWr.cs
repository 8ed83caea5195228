/*
 * Wraps the single ProjectData record of a project through a DiWrapper. Each setter assigns, and
 * calls ChangedOn with its property name, only when the new value differs, so repeated assignments
 * stay silent. Name, Description, Author and Number pass through CopyString in both directions.
 * ReportCommentary is stored as given. The project has a fixed identity, and IsExternalData
 * derives from the counts of original cross-section and matrix data.
 */
#region using

using System;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using Unity;
#endregion using

namespace ConModeler.PlugIn
{
	public class ProjectDataWr :
		DiWrapper<ProjectData>
	{
		[InjectionConstructor]
		public ProjectDataWr(IUnityContainer unity) : base(unity)
		{
		}

		#region Name

		public string Name
		{
			get
			{
				return CopyString(myValue.Name);
			}
			set
			{
				// String != compares contents, so assigning equal text from a different instance
				// neither writes nor notifies.
				if (myValue.Name != value)
				{
					myValue.Name = CopyString(value);
					ChangedOn("Name");
				}
			}
		}

		#endregion Name

		#region Description

		public string Description
		{
			get
			{
				return CopyString(myValue.Description);
			}
			set
			{
				if (myValue.Description != value)
				{
					myValue.Description = CopyString(value);
					ChangedOn("Description");
				}
			}
		}

		#endregion Description

		#region Author

		public string Author
		{
			get
			{
				return CopyString(myValue.Author);
			}
			set
			{
				if (myValue.Author != value)
				{
					myValue.Author = CopyString(value);
					ChangedOn("Author");
				}
			}
		}

		#endregion Author

		#region Number

		public string Number
		{
			get
			{
				return CopyString(myValue.Number);
			}
			set
			{
				if (myValue.Number != value)
				{
					myValue.Number = CopyString(value);
					ChangedOn("Number");
				}
			}
		}

		#endregion Number

		#region Date

		public DateTime Date
		{
			get
			{
				return myValue.Date;
			}
			set
			{
				// DateTime == compares ticks only, so a value that differs just in Kind counts as
				// equal and is not stored.
				if (myValue.Date == value) return;
				myValue.Date = value;

				ChangedOn("Date");
			}
		}
		#endregion Date

		#region CountrySCode

		public CodeType CountryCode
		{
			get
			{
				return myValue.CountryCode;
			}
			set
			{
				if (myValue.CountryCode != value)
				{
					myValue.CountryCode = value;
					ChangedOn("CountryCode");
				}
			}
		}

		#endregion CountrySCode

		#region AnnexCode
		/// <summary>
		/// Cof Annex of Design Code EUROCODE
		/// </summary>
		public AnnexType AnnexCode
		{
			get
			{
				return myValue.AnnexCode;
			}
			set
			{
				if (myValue.AnnexCode != value)
				{
					myValue.AnnexCode = value;
					ChangedOn("AnnexCode");
				}
			}
		}
		#endregion AnnexCode

		#region AmericanSubcode

		public AmericanSubcode AmericanSubcode
		{
			get
			{
				return myValue.AmericanSubcode;
			}
			set
			{
				if (myValue.AmericanSubcode != value)
				{
					myValue.AmericanSubcode = value;
					ChangedOn("AmericanSubcode");
				}
			}
		}
		#endregion AmericanSubcode

		#region Functionality

		/// <summary>
		/// Functionality of connection
		/// </summary>
		public ConnectionFunctionality Functionality
		{
			get
			{
				return myValue.Functionality;
			}
			set
			{
				if (myValue.Functionality != value)
				{
					myValue.Functionality = value;
					ChangedOn("Functionality");
				}
			}
		}

		#endregion Functionality

		#region mateial

		/// <summary>
		/// default material for connection project
		/// </summary>
		public MaterialType Material
		{
			get
			{
				return myValue.Material;
			}
			set
			{
				if (myValue.Material != value)
				{
					myValue.Material = value;
					ChangedOn("Material");
				}
			}
		}

		#endregion mateial

		#region  ReportCommentary

		/// <summary>
		/// Self defined commentary about the connection
		/// </summary>
		public string ReportCommentary
		{
			get
			{
				return myValue.ReportCommentary;
			}
			set
			{
				if (myValue.ReportCommentary != value)
				{
					myValue.ReportCommentary = value;
					ChangedOn("ReportCommentary");
				}
			}
		}

		#endregion

		public bool IsExternalData
		{
			get
			{
				// True when either count is nonzero. For example, 0 and 3 gives true, and 0 and 0
				// gives false.
				return myValue.CountOriginalCss != 0 || myValue.CountOriginalMatrix != 0;
			}
		}

		#region IWrapperought

		/// <summary>
		/// Copying is handed to ProjectData.Copy.
		/// </summary>
		public override void Copy(ProjectData from, ProjectData to)
		{
			ProjectData.Copy(from, to);
		}
		#endregion IWrapperought
		
		#region IWrapper

		/// <summary>
		/// GetID returns 1 for any ProjectData and SetID leaves the record unchanged, so the
		/// wrapper always treats the project as item 1.
		/// </summary>
		public override int GetID(ProjectData from)
		{
			return 1;
		}

		public override void SetID(ProjectData to, int id)
		{
		}
		#endregion IWrapper
	}
}
