using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Trieda predstavujuca nastavenia pre view TendonDesigner
	/// </summary>
	[Obsolete]
	class TendonDesignerDocumentSetting : PersistentBase, ITendonDesignerDocumentSetting
	{
		#region Fields

		private bool projectDataEx;
		private bool summaryEx;
		private bool constructionStagesEx;
		private bool designBeamsListEx;
		private bool tendonsListEx;
		private bool tableOfContentsEx;
		private bool prestressMatListEx;


		#endregion Fields

		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public TendonDesignerDocumentSetting()
		{
			// These six go through the setters and raise Modify, because every field starts as
			// false.
			ProjectDataEx = true;
			SummaryEx = true;
			ConstructionStagesEx = true;
			DesignBeamsListEx = true;
			TendonsListEx = true;
			TableOfContentsEx = true;
			// Writes the field directly, unlike the lines above, so this flag does not call
			// Modify.
			prestressMatListEx = true;
		}

		#endregion Ctors

		#region Properties

		/// <summary>
		/// Vytlacit Project Data
		/// </summary>
		public bool ProjectDataEx
		{
			get { return projectDataEx; }
			set
			{
				if (projectDataEx != value)
				{
					projectDataEx = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Vytlacit Summary
		/// </summary>
		public bool SummaryEx
		{
			get { return summaryEx; }
			set
			{
				if (summaryEx != value)
				{
					summaryEx = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Vytlacit Construction Stages
		/// </summary>
		public bool ConstructionStagesEx
		{
			get { return constructionStagesEx; }
			set
			{
				if (constructionStagesEx != value)
				{
					constructionStagesEx = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Vytlacit Design Beams List
		/// </summary>
		public bool DesignBeamsListEx
		{
			get { return designBeamsListEx; }
			set
			{
				if (designBeamsListEx != value)
				{
					designBeamsListEx = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Vytlacit Tendons List
		/// </summary>
		public bool TendonsListEx
		{
			get { return tendonsListEx; }
			set
			{
				if (tendonsListEx != value)
				{
					tendonsListEx = value;
					Modify();
				}
			}
		}

        /// <summary>
        /// Vytlacit obsah
        /// </summary>
        public bool TableOfContentsEx
        {
          get { return tableOfContentsEx; }
         set
        {
          if (tableOfContentsEx != value)
          {
            tableOfContentsEx = value;
            Modify();
        }
      }
    }

		/// <summary>
		/// Vytlacit PrestressMat List
		/// </summary>
		public bool PrestressMatListEx
		{
			get { return prestressMatListEx; }
			set
			{
				if (prestressMatListEx != value)
				{
					prestressMatListEx = value;
					Modify();
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Some of properties has changed, document will be modified
		/// </summary>
		public void SomePropertyChanged()
		{
			// Raises PropertyChanged with the object's ToString result as the property name, not
			// with the name of any one property.
			OnPropertyChanged(ToString());
		}

		#endregion Methods

	}
}
