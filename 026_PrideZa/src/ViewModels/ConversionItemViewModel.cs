/*
 * Shows one Conversion record as text rows in a property grid. SetModel copies the record's fields
 * into notifying string properties and then calls BuildProperties. On the way, the code becomes a
 * display label and the timestamp becomes short date and time text. BuildProperties adds a basic
 * category and then one row per property, bound by its name. It does nothing until IsBuilded is
 * true.
 */
using SyneLin.Controls.PropertyGrid;
using PrideZa.Category;
using PrideZa.Common;
using PrideZa.Services;
using System;

namespace PrideZa.ViewModels
{
	public class ConversionItemViewModel : PropertyGridViewModelBase
	{
		#region Private Fields

		private string code;
		private string date;
		private string link;
		private string sourceProject;

		private string originalName;
		private string assignedName;

		#endregion Private Fields

		#region Public Constructors

		public ConversionItemViewModel()
		{
		}

		#endregion Public Constructors

		#region Public Properties

		public string Code { get => code; set => SetProperty(ref code, value); }

		public string Link { get => link; set => SetProperty(ref link, value); }

		public string Date { get => date; set => SetProperty(ref date, value); }
		public string SourceProject { get => sourceProject; set => SetProperty(ref sourceProject, value); }

		public string OriginalName { get => originalName; set => SetProperty(ref originalName, value); }

		public string AssignedName { get => assignedName; set => SetProperty(ref assignedName, value); }
		#endregion Public Properties

		#region Protected Methods

		protected override void BuildProperties()
		{
			// Before the base reports the grid as built, no rows are added, and SetModel only
			// updates the property values.
			if (!IsBuilded)
				return;

			PGCategory basicCategory =
				AddItem(PropertyStrings.BasicCategory, StringCategory.BasicPropertyInfo, null);

			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(OriginalName), StringCategory.OriginalName, null, null, true, null);
			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(AssignedName), StringCategory.AssignedName, null, null, true, null);
			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(Code), StringCategory.Code, null, null, true, null);
			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(Link), StringCategory.Link, null, null, true, null);

			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(Date), StringCategory.Date, null, null, true, null);

			_ = AddItem(
				PropertyStrings.BasicCategory, nameof(SourceProject), StringCategory.SourceProject, null, null, true, null);
		}
		#endregion Protected Methods

		internal void SetModel(Conversion conversion)
		{
			// A null conversion leaves every current value as it is and builds no rows.
			if (conversion is null)
				return;

			Code = TranformCode(conversion.Code);
			Link = conversion.Link;
			// Uses the current culture's short date and time formats joined by a space, so the
			// text differs between locales.
			Date = conversion.Time.ToShortDateString() + " " + conversion.Time.ToShortTimeString();
			SourceProject = conversion.EditorPath;
			OriginalName = conversion.OriginalName;
			AssignedName = conversion.AssignedName;
			BuildProperties();
		}

		/// <summary>
		/// Maps known source codes to display labels; a code that matches none of them, including
		/// null, is returned unchanged.
		/// </summary>
		private string TranformCode(string code)
		{
			if (code != null)
			{
				// The length switch narrows the candidates before the exact, case-sensitive Equals
				// check. For example, a 4-character code is compared only with RCS2, and any other
				// 4-character code falls through and returns itself.
				switch (code.Length)
				{
					case 3:
						switch (code[0])
						{
							case 'C':
								if (code.Equals("CBFEM"))
								{
									return "IDEA connection";
								}

								break;

							case 'R':
								if (code.Equals("RC4"))
								{
									return "NORRIVIO";
								}

								break;

							case 'H':
								if (code.Equals("HSS"))
								{
									return "HSS";
								}

								break;
						}

						break;

					case 4:
						if (code.Equals("RCS2"))
						{
							return "NORRIVIO connection";
						}
						break;

					case 5:
						if (code.Equals("CBFEM"))
						{
							return "IDEA Connection (scripting model)";
						}
						break;

					case 8:
						if (code.Equals("Teldaedoc"))
						{
							return "Teldaedoc";
						}
						break;

					case 6:
						if (code.Equals("SCIApp"))
						{
							return "PrideZa";
						}
						break;

					case 9:
						if (code.Equals("CBFEMNode"))
						{
							return "IDEA Connection";
						}
						break;
				}
			}

			// Unmatched codes reach this line as they are, so an unknown code is shown raw rather
			// than blanked.
			return code;
		}
	}
}
