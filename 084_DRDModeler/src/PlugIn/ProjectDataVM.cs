/*
 * Exposes a project's design code, annex, name, author, material and report template to a property
 * grid, reading and writing each value straight through to the Model. Initialize fills the grid
 * collection in display order: a country category with a code combo, the material items from
 * PGProjectDataFactory, then a project data category with an HTML report editor. Any edit raised
 * by the collection marks the view model modified and notifies the Model, while report text edits
 * come back through OnReportTextChanged. Initialize must run before Material is read, since it
 * sets the combo list that the getter searches.
 */
using DRDModeler.PlugIn.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsBase.PropertyGrid;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace DRDModeler.PlugIn
{
	/// <summary>
	/// ViewModel of the project data
	/// </summary>
	public class ProjectDataVM : DiViewModel<ProjectDataWr>, IPGViewModel
	{
		#region public Properties

		/// <summary>
		/// Propertygrid collection that is refferenced in xaml 
		/// </summary>
		PGItemCollection myPGCollection;

		/// <summary>
		/// The Id strings must equal CodeType enum member names exactly, because CountryCode
		/// matches them against CodeType.ToString() and parses them back with a case-sensitive
		/// Enum.Parse.
		/// </summary>
		private CountryCodecRec[] codeArray = new CountryCodecRec[]
		{
					new CountryCodecRec(Language.Common.Resources.str0505, "CEN"), // Eurocodecs
					new CountryCodecRec(Language.Common.Resources.str0504, "ACI"), // The American Concrete Institute
					new CountryCodecRec(Language.Common.Resources.str0509, "DNV")  // dnv standards
		};

		[InjectionConstructor]
		public ProjectDataVM(IUnityContainer container) : base(container)
		{
			myPGCollection = new PGItemCollection();
			// The handler is attached once here, so every later Add to the collection reports its
			// edits through it.
			myPGCollection.OnChanged += myPropGridCollection_OnChanged;
		}

		private void myPropGridCollection_OnChanged(IPropertyGridItem obj)
		{
			// Every grid edit first flags unsaved changes and then notifies the Model, whichever
			// item raised it.
			SetModified();
			Model.SelectionChanged();
		}

		public override void Initialize()
		{
			// Country
			PGItemCollection collection = myPGCollection;
			PGCategory catCountry = new PGCategory(Language.Common.Resources.str0500);
			catCountry.Id = "Country";
			catCountry.Description = "";
			collection.Add(catCountry);
			// Country Code
			collection = myPGCollection;
			PGCombo itemCountryCode = new PGCombo(Language.Common.Resources.str0501, this, CodeArray);
			itemCountryCode.Category = Language.Common.Resources.str0500;
			itemCountryCode.SetBinding(nameof(CountryCode));
			itemCountryCode.DisplayMember = "Name";
			itemCountryCode.Typical = false;
			collection.Add(itemCountryCode);

			// This must be assigned before anything reads Material, whose getter searches this
			// array.
			myMaterialCombo = Def_MaterialType;

			//Material
			PGProjectDataFactory.CreateMaterial(Model, myPGCollection, false);

			// Project Data
			collection = myPGCollection;
			PGCategory catProjectData = new PGCategory(Language.Common.Resources.str1824);
			catProjectData.Id = "ProjectData";
			catProjectData.Description = "";
			collection.Add(catProjectData);

			// The same index is given to both the help definition and the data record so the two
			// describe one report entry.
			const int _index = 20;
			var helpItem = new DefineRec
			{
				Id = _index,
				Name = "ProjectData",
				Description = "Report",
				Typ = TypeValue.Object,
				RefType = typeof(ObjectParam)
			};
			var dataRec = new DataRec();
			dataRec.Id = _index;
			dataRec.Name = helpItem.Name;

			// The DataRec is viewed as an ObjectParam wrapper, and the current template is placed
			// in it and Update called before its DataRecord is handed to the editor item below.
			DataWrapper<ObjectParam> reportData = dataRec;
			reportData.Data.Value = Model.ReportTemplate;
			reportData.Update();

			// HTML report
			var itemReport = new HtmlEditorPropertyItem(
				helpItem, reportData.DataRecord,
				Language.Common.Resources.str1824, TemplateProvider.GetReportTemplatePath(Model), OnReportTextChanged);
			myPGCollection.Add(itemReport);
			// Building the grid itself counts as a change, so the view model is marked modified
			// once all items are added.
			SetModified();
		}

		public void ChangeVisibility()
		{
			// The report item is looked up by its display name, the same resource string used as
			// its category and caption in Initialize, and then the main editor is refreshed so the
			// hidden state shows.
			myPGCollection.GetItem(Language.Common.Resources.str1824).Visible = false;
			Container.Resolve<IMainEditorVM>().Refresh();
		}

		#endregion // public Properties 

		#region Country Code

		internal CountryCodecRec[] CodeArray => codeArray;

		/// <summary>
		/// National annexes
		/// </summary>
		internal NationalAnnexRec[] NationalAnnexArray => PGProjectDataFactory.NationalAnnexArray;

		/// <summary>
		/// American subcodes
		/// </summary>
		internal NationalAnnexRec[] NationalAnnexArray_American => PGProjectDataFactory.AmericanSubcodeArray;

		/// <summary>
		/// Current design code
		/// </summary>
		public CountryCodecRec CountryCode
		{
			// Finds the entry whose Id equals the enum name, so CodeType.ACI selects the "ACI"
			// entry; Array.Find returns null when no entry matches.
			get => Array.Find(CodeArray, it => it.Id == Model.CodeType.ToString());

			set
			{
				// Setting the code already in use returns early, so no change notification is
				// raised.
				if (Model.CodeType.ToString().Equals(value.Id))
					return;
				Model.CodeType = (CodeType)Enum.Parse(typeof(CodeType), value.Id, false);
				PGProperyChanged(Language.Common.Resources.str0501);
			}
		}

		/// <summary>
		/// Name of the project
		/// </summary>
		public string Name
		{
			get => Model.Id;
			set
			{
				Model.Id = value;
				PGProperyChanged(Language.Common.Resources.str3177);
			}
		}

		/// <summary>
		/// Author of the project
		/// </summary>
		public string Author
		{
			get => Model.Author;
			set
			{
				Model.Author = value;
				PGProperyChanged(Language.Common.Resources.str0272);
			}
		}

		/// <summary>
		/// National annex or subcode of the current design code
		/// </summary>
		public NationalAnnexRec AnnexCode
		{
			get
			{
				// The lookup list depends on the current code: under ACI the American subcode
				// value is matched in AmericanSubcodeArray, otherwise the Annex value is matched
				// in NationalAnnexArray.
				if (Model.CodeType == CodeType.ACI)
					return Array.Find(PGProjectDataFactory.AmericanSubcodeArray, it => it.Id == Model.AnnexAmerican.ToString());
				else
					return Array.Find(PGProjectDataFactory.NationalAnnexArray, it => it.Id == Model.Annex.ToString());
			}
			set
			{
				// The branch is chosen by CodeType at the time of the set, so the same Id string
				// is parsed as an AmericanSubcode under ACI and as an AnnexType otherwise.
				if (Model.CodeType == CodeType.ACI)
				{
					if (Model.AnnexAmerican.ToString().Equals(value.Id)) return;
					Model.AnnexAmerican = (AmericanSubcode)Enum.Parse(typeof(AmericanSubcode), value.Id, false);
					PGProperyChanged(Language.Common.Resources.str1689);
				}
				else
				{
					if (Model.Annex.ToString().Equals(value.Id)) return;
					Model.Annex = (AnnexType)Enum.Parse(typeof(AnnexType), value.Id, false);
					PGProperyChanged(Language.Common.Resources.str1689);
				}
			}
		}

		/// <summary>
		/// Propertygrid collection 
		/// </summary>
		public IEnumerable<IPropertyGridItem> PropertyCollection => myPGCollection;

		/// <summary>
		/// Refresh item sources of the collection
		/// </summary>
		public void Refresh()
		{
			// Rebuilds the combo item sources, for example after code or annex lists change.
			myPGCollection.RefreshItemSource();
		}

		/// <summary>
		/// Callback from the HTML editor: the record is viewed as an ObjectParam wrapper again and
		/// its value is copied into the Model's template.
		/// </summary>
		private void OnReportTextChanged(DataRec obj)
		{
			DataWrapper<ObjectParam> reportTable = obj;
			Model.ReportTemplate = reportTable.Data.Value;
			Model.SelectionChanged();
		}

		#endregion

		#region Material code

		public EnumRec<SyneLin.WsLibCssService.MaterialType> Material
		{
			// Returns the entry of myMaterialCombo whose Id equals the Model's material, so the
			// Model's value is expected to be one of that list's entries.
			get => myMaterialCombo.First((obj) =>
			{
				return obj.Id == Model.Material;
			});
			set
			{
				// A null value leaves the Model unchanged but still raises the change
				// notification; an unchanged value returns early.
				if (value != null)
				{
					if (Model.Material == value.Id)
						return;
					Model.Material = value.Id;
				}
				PGProperyChanged(Language.Common.Resources.str0311);
			}
		}

		#endregion
		/// <summary>
		/// The options the Material property searches, assigned from Def_MaterialType in
		/// Initialize.
		/// </summary>
		private SyneLin.WsLib.EnumRec<MaterialType>[] myMaterialCombo;
		private static SyneLin.WsLib.EnumRec<SyneLin.WsLibCssService.MaterialType>[] Def_MaterialType =
		{
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.concrete, Language.Common.Resources.str0305/*Concrete*/),
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.composite, Language.Common.Resources.str0303/*Composite*/),
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.steel, Language.Common.Resources.str0306/*Steel*/)
								};

		private static SyneLin.WsLib.EnumRec<SyneLin.WsLibCssService.MaterialType>[] Def_MaterialTypeConcrete =
		{
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.concrete, Language.Common.Resources.str0305/*Concrete*/),
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.composite, Language.Common.Resources.str0303/*Composite*/),
								};
		private static SyneLin.WsLib.EnumRec<SyneLin.WsLibCssService.MaterialType>[] Def_MaterialTypeSteel =
		{
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.concrete, Language.Common.Resources.str0305/*Concrete*/),
										new EnumRec<SyneLin.WsLibCssService.MaterialType>( SyneLin.WsLibCssService.MaterialType.steel, Language.Common.Resources.str0306/*Steel*/)
								};
    }
}
