/*
 * Maps the material and cross-section names in a loaded OpenModel onto names from the target
 * country's libraries, and keeps the user's choices in a per-country XML table.
 * InitInstanceForModel stores the model and country, reads the stored table and appends in-memory
 * default entries from the library provider. Converse then collects one item per distinct name for
 * steels, bolt grades, concretes, reinforcement, prestressing steel and cross-sections, and fills
 * each item from the stored entries. If any item is still unconverted, it opens a dialog;
 * confirmed items are saved back to the file and written into the model in place.
 * InitInstanceForEdit loads the same table without a model so that EditTable can rewrite it. The
 * model, the country and the table are instance state that every step reads, so one of the Init
 * methods must run first.
 */
using GALVENO;
using SyneLin.MprlModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.Plugin;
using PrideZa.Store;
using PrideZa.Store.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace PrideZa.Services
{
	public class ConversionService : IConversionService
	{
		/// <summary>
		/// These values equal the literal type strings used throughout the class, and stored
		/// entries are compared against those literals exactly, so editing a key here alone does
		/// not change any matching.
		/// </summary>
		public const string CrosssectionKey = "Crossection";
		public const string SteelKey = "Steel";
		public const string ConcreteKey = "Concrete";
		public const string BoltGradeKey = "BoltGrade";
		public const string ReinforcementKey = "Reinforcement";
		public const string PrestressSteelKey = "PrestressSteel";

		/// <summary>
		/// This is the layout DateTime.ToString(CultureInfo.InvariantCulture) produces, which is
		/// how SaveConversions writes LastConvert, so Convert can read it back on any culture.
		/// </summary>
		private const string StoredDateFormat = "MM/dd/yyyy HH:mm:ss";
		/// <summary>
		/// Name of the cross-section parameter that ConvertMaterialCrossSections overwrites or
		/// appends from an item's ConvertedParameter.
		/// </summary>
		private const string ConvertedParameterName = "Material";

		/// <summary>
		/// Model being converted. It stays null until InitInstanceForModel runs, and while it is
		/// null every Check method returns an empty list.
		/// </summary>
		private SyneLin.OpenModel.OpenModel activeContainer;

		/// <summary>
		/// Target country. It tags every item's CountryName, and stored entries and model lookups
		/// must match its enum name exactly.
		/// </summary>
		private SyneLin.OpenModel.CountryCode oritmpCC;

		private string actionName;

		/// <summary>
		/// Stored table. File entries come first and, after InitInstanceForModel, library defaults
		/// follow them, so the first-match scan in ApplyStoredConversion prefers file entries.
		/// </summary>
		private PesistentContainer pesistentContainer { get; set; }

		private static readonly PrideZa.Diagnostics.IIdeaLogger logger = PrideZa.Diagnostics.LoggerProvider.GetLogger(
			"TalvoRix", default(PrideZa.Diagnostics.LoggerCreationOptions));
		
		protected readonly IConversionDatabaseItemsProvider itemsProvider;
		protected readonly IDialogService dialogService;
		
		/// <summary>
		/// Library steels and bolt grades for the target country. They are handed to the dialog and
		/// also turned into identity default entries.
		/// </summary>
		private List<LibraryItem> steels;
		private List<LibraryItem> bolts;

		/// <summary>
		/// The conversion report
		/// </summary>
		private List<IConversionItem> convReport;

		public ConversionService(IConversionDatabaseItemsProvider conversionDatabaseItemsProvider
			, IDialogService dialogService)
		{
			this.itemsProvider = conversionDatabaseItemsProvider;
			this.dialogService = dialogService;
		}

		public void InitInstanceForModel(SyneLin.OpenModel.OpenModel openModel, string appName, GALVENO.CountryCode countryCode)
		{
			logger.LogDebug("Initialize ConversionService for IODM: " + countryCode);
			this.activeContainer = openModel;
			this.actionName = appName;
			// The enum is parsed by member name, so the GALVENO code needs a member with the same
			// name in the OpenModel enum, or Enum.Parse throws ArgumentException.
			this.oritmpCC = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), countryCode.ToString());
			// activeContainer must be set before this call, because GetExportPath takes the
			// country from the model's OriginSettings when present. AddLibraryConversions also
			// needs the table and the library lists that InitDatabases loads.
			InitDatabases();
			this.AddLibraryConversions();
		}

		/// <summary>
		/// activeContainer is left as it was and no library defaults are appended, so without an
		/// earlier model call only file entries are loaded for editing.
		/// </summary>
		public void InitInstanceForEdit(GALVENO.CountryCode countryCode)
		{
			logger.LogDebug("Initialize ConversionService for Edit: " + countryCode);
			this.oritmpCC = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), countryCode.ToString());
			InitDatabases();
		}

		private void InitDatabases()
		{
			logger.LogDebug("Initialize Databases");

			ReadPesistentContainer();

			steels = this.itemsProvider.Steels(oritmpCC);

			bolts = this.itemsProvider.Bolts(oritmpCC);
		}

		/// <summary>
		/// Returns the enum name unchanged, except that ESP becomes SPA.
		/// </summary>
		public static string CountryCodeAdapt(GALVENO.CountryCode code)
		{
			if (code == GALVENO.CountryCode.ESP)
			{
				return "SPA";
			}
			return code.ToString();
		}

		public void EditTable()
		{
			logger.LogDebug("Edit conversion table");
			List<IConversionItem> list = GetItemsForConversion();
			// The dialog runs with editing allowed. On OK, SaveConversions is called with replace
			// set, so the file is rewritten from the edited list alone; the returned list is not
			// used any further.
			list = Edit(list, true);
		}

		public SyneLin.OpenModel.OpenModel Converse()
		{
			logger.LogDebug("Begin conversion");
			List<IConversionItem> list = GetItemsForConversion();
			// The dialog appears only when some item is still unconverted; otherwise the stored
			// entries alone drive the conversion.
			if (list.Exists(o => !o.IsConverted))
			{
				list = Edit(list, false);
				// Null means the dialog closed without OK, and the model is left untouched.
				if (list == null)
				{
					return null;
				}
			}
			// When there is no dialog service, this runs even if items remain unconverted; such
			// items have no ConvertedName and are skipped.
			ModyfyModelByConversion(list);
			convReport = list;
			return activeContainer;
		}

		public List<IConversionItem> GetConversionReport()
		{
			// Null until Converse has completed at least once.
			return convReport;
		}

		private List<IConversionItem> Edit(List<IConversionItem> conversionItems, bool canEdit)
		{
			logger.LogDebug("Edit table: " + conversionItems.Count);
			List<IConversionItem> result = conversionItems;
			IDialogService dialogService = this.dialogService;
			// Without a dialog service, the input list is returned unchanged.
			if (dialogService != null)
			{ 
				// Prism's ShowDialog is modal, so the callback has set result before the return
				// below. The Cast requires every item to be a Conversion, which holds for items
				// built in this class.
				dialogService.ShowDialog(
				"ConversionPaneView",
				new DialogParameters()
				{
					 { "ConversionItems", conversionItems.Cast<Conversion>().ToList() },
					 { "ModelBoltGrades", this.bolts },
					 { "ModelSteels", this.steels },
					 { "CanEdit", canEdit }
				}, 
				(IDialogResult dialogResult) =>
				{
					if (dialogResult.Result == ButtonResult.OK)
					{
						logger.LogDebug("Conversion table confirmed");
						List<Conversion> edited = dialogResult.Parameters.GetValue<List<Conversion>>("ConversionItems");
						result = edited.Cast<IConversionItem>().ToList();
						// canEdit doubles as the replace flag: EditTable rewrites the whole table,
						// while Converse only appends new mappings.
						SaveConversions(result, canEdit);
						return;
					}
					// Any result other than OK yields null, which Converse treats as cancellation.
					result = null;
				}
				);
			}

			return result;
		}

		private void AddLibraryConversions()
		{
			// Each library bolt grade and steel maps to itself and is flagged IsDefault. It
			// therefore counts as converted when matched, but SaveConversions never writes it to
			// the file.
			foreach (LibraryItem current in this.bolts)
			{
				PersistentConversion item = new PersistentConversion
				{
					Country = this.oritmpCC.ToString(),
					Type = current.Type,
					Name = current.Name,
					ConvertedName = current.Name,
					IsDefault = true
				};
				this.pesistentContainer.Conversions.Add(item);
			}
			foreach (LibraryItem current2 in this.steels)
			{
				// Steels also carry their library Description as ConvertedParameter, which a later
				// step can copy into a cross-section's Material parameter.
				PersistentConversion item = new PersistentConversion
				{
					Country = this.oritmpCC.ToString(),
					Type = current2.Type,
					Name = current2.Name,
					ConvertedName = current2.Name,
					IsDefault = true,
					ConvertedParameter = current2.Description
				};
				this.pesistentContainer.Conversions.Add(item);
			}
			// Provider defaults go last, after the file entries and the library identities, so any
			// earlier entry with the same key wins.
			this.pesistentContainer.Conversions.AddRange(this.itemsProvider.GetDefaultConversions(this.oritmpCC));
		}

		public List<IConversionItem> GetItemsForConversion()
		{
			// Each Check method removes duplicate names only within its own category, so one name
			// can appear once per type. ApplyAvailableConversion then fills in converted names in
			// place before the list is returned.
			List<IConversionItem> list = CheckMaterialSteels();
			list.AddRange(CheckMaterialBolts());
			list.AddRange(CheckMaterialConcretes());
			list.AddRange(CheckMaterialReinforcements());
			list.AddRange(CheckMaterialPrestressSteels());
			list.AddRange(CheckMaterialCrossSections());
			ApplyAvailableConversion(list);
			logger.LogDebug("Conversion items found: " + list.Count);
			return list;
		}

		public List<IConversionItem> GetStoredConversion()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			// Default entries are included here as well.
			foreach (PersistentConversion current in this.pesistentContainer.Conversions)
			{
				list.Add(Convert(current));
			}
			logger.LogDebug("Stored conversions found: " + list.Count);
			return list;
		}

		private List<IConversionItem> CheckMaterialSteels()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			// Material objects go through the Material overload, so their LoadFromLibrary flag
			// decides whether stored entries are consulted.
			foreach (MatSteel material in this.activeContainer.MatSteel.EnsureNotNull())
			{
				if (!list.Exists(m => m.ModelName == material.Name))
				{
					list.Add(ConvertItem((SyneLin.OpenModel.Material.Material)material, "Steel"));
				}
			}
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				foreach (PlateData plate in connection.Plates.EnsureNotNull())
				{
					// Plate and weld materials are plain names and go through the string overload,
					// which always asks for a stored replacement.
					if (!list.Exists(m => m.ModelName == plate.Material))
					{
						list.Add(ConvertItem(plate.Material, "Steel"));
					}
				}
				foreach (FoldedPlateData foldedPlate in connection.FoldedPlates.EnsureNotNull())
				{
					foreach (PlateData plate in foldedPlate.Plates)
					{
						if (!list.Exists(m => m.ModelName == plate.Material))
						{
							list.Add(ConvertItem(plate.Material, "Steel"));
						}
					}
				}
				foreach (WeldData weld in connection.Welds.EnsureNotNull())
				{
					if (!list.Exists(m => m.ModelName == weld.Material))
					{
						// Welds without a material produce no item.
						if (weld.Material != null)
						{
							list.Add(ConvertItem(weld.Material, "Steel"));
						}
					}
				}
			}
			return list;
		}

		private IConversionItem ConvertItem(SyneLin.OpenModel.Material.Material material, string modelType)
		{
			Conversion item = new Conversion
			{
				CountryName = this.oritmpCC.ToString(),
				ModelType = modelType,
				IsConverted = false,
				ModelName = material.Name,
				UseReplaceValue = material.LoadFromLibrary,
				Material = material,
				LastConvert = DateTime.Now,
				ApplicationName = this.actionName
			};
			// Null when the model has no OriginSettings.
			item.ProjectName = this.activeContainer?.OriginSettings?.ProjectName;

			return item;
		}

		private IConversionItem ConvertItem(string material, string modelType)
		{
			string projectName = this.activeContainer?.OriginSettings?.ProjectName;
			// Plain names always get UseReplaceValue set to true, so ApplyAvailableConversion
			// looks them up in the stored table.
			Conversion item = new Conversion
			{
				CountryName = this.oritmpCC.ToString(),
				ModelType = modelType,
				IsConverted = false,
				ModelName = material,
				UseReplaceValue = true,
				LastConvert = DateTime.Now,
				ApplicationName = this.actionName,
				ProjectName = projectName
			};
			return item;
		}

		/// <summary>
		/// Stored dates are tried first in the invariant layout that SaveConversions writes, for
		/// example "03/14/2024 09:05:00", and then in the current culture. If neither parses, the
		/// current time is used.
		/// </summary>
		private IConversionItem Convert(PersistentConversion source)
		{
			DateTime lastConvert;
			if (!DateTime.TryParseExact(source.LastConvert, StoredDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastConvert))
			{
				if (!DateTime.TryParse(source.LastConvert, out lastConvert))
				{
					lastConvert = DateTime.Now;
				}
			}
			// The stored Pattern is not copied, and every item starts unconverted with
			// UseReplaceValue set.
			return new Conversion
			{
				CountryName = source.Country,
				ConversionOptions = source.ConversionOptions,
				ModelType = source.Type,
				IsConverted = false,
				ModelName = source.Name,
				UseReplaceValue = true,
				LastConvert = lastConvert,
				ApplicationName = source.ApplicationName,
				ProjectName = source.ProjectName,
				ConvertedName = source.ConvertedName
			};
		}

		private List<IConversionItem> CheckMaterialBolts()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				foreach (AnchorGrid anchor in connection.AnchorGrids.EnsureNotNull())
				{
					// Anchors and bolts share the BoltGrade type, so a grade used by both yields a
					// single item.
					if (!list.Exists(m => m.ModelName == anchor.Material))
					{
						list.Add(ConvertItem(anchor.Material, "BoltGrade"));
					}
				}
				foreach (BoltGrid bolt in connection.BoltGrids.EnsureNotNull())
				{
					if (!list.Exists(m => m.ModelName == bolt.Material))
					{
						list.Add(ConvertItem(bolt.Material, "BoltGrade"));
					}
				}
			}
			return list;
		}

		private List<IConversionItem> CheckMaterialConcretes()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			foreach (MatConcrete material in this.activeContainer.MatConcrete.EnsureNotNull())
			{
				if (!list.Exists(m => m.ModelName == material.Name))
				{
					list.Add(ConvertItem((SyneLin.OpenModel.Material.Material)material, "Concrete"));
				}
			}
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				// Concrete blocks reference their material by name, so these items always ask for
				// a stored replacement.
				foreach (ConcreteBlockData concreteBlock in connection.ConcreteBlocks.EnsureNotNull())
				{
					if (!list.Exists(m => m.ModelName == concreteBlock.Material))
					{
						list.Add(ConvertItem(concreteBlock.Material, "Concrete"));
					}
				}
			}
			return list;
		}

		private List<IConversionItem> CheckMaterialReinforcements()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			foreach (MatReinforcement material in this.activeContainer.MatReinforcement.EnsureNotNull())
			{
				if (!list.Exists(m => m.ModelName == material.Name))
				{
					list.Add(ConvertItem((SyneLin.OpenModel.Material.Material)material, "Reinforcement"));
				}
			}
			return list;
		}

		private List<IConversionItem> CheckMaterialPrestressSteels()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			foreach (MatPrestressSteel material in this.activeContainer.MatPrestressSteel.EnsureNotNull())
			{
				if (!list.Exists(m => m.ModelName == material.Name))
				{
					list.Add(ConvertItem((SyneLin.OpenModel.Material.Material)material, "PrestressSteel"));
				}
			}
			return list;
		}

		private List<IConversionItem> CheckMaterialCrossSections()
		{
			List<IConversionItem> list = new List<IConversionItem>();
			if (this.activeContainer == null)
			{
				return list;
			}
			foreach (SyneLin.OpenModel.CrossSection.CrossSection current in this.activeContainer.CrossSection.EnsureNotNull())
			{
				// Parametric sections are keyed by their string parameter named W. A section whose
				// W parameter is missing or is not a ParameterString produces no item.
				CrossSectionParameter crossSectionParameter = current as CrossSectionParameter;
				if (crossSectionParameter != null)
				{
					ParameterString parameterString = crossSectionParameter.Parameters.Find(o => o.Name == "W") as ParameterString;
					if (parameterString != null && !list.Exists(m => m.ModelName == parameterString.Value))
					{
						list.Add(ConvertItem(parameterString.Value, "Crossection"));
					}
				}
				else if (!list.Exists(m => m.ModelName == current.Name))
				{
					// Other sections start as already converted to their own name. A stored entry
					// can still override this, but ConvertMaterialCrossSections never renames
					// them, because it handles parametric sections only.
					Conversion item = new Conversion
					{
						CountryName = this.oritmpCC.ToString(),
						ModelType = "Crossection",
						IsConverted = true,
						ModelName = current.Name,
						ConvertedName = current.Name,
						UseReplaceValue = true
					};
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Apply conversion to pesistentContainer
		/// </summary>
		/// <param name="conversionList"></param>
		public void ApplyAvailableConversion(List<IConversionItem> conversionList)
		{
			logger.LogDebug("Conversion start " + conversionList.Count);
			foreach (IConversionItem item in conversionList)
			{
				// Materials not loaded from a library keep their own name and count as converted
				// without any lookup.
				if (item.UseReplaceValue)
				{
					ApplyStoredConversion(item);
				}
				else
				{
					item.ConvertedName = item.ModelName;
					item.IsConverted = true;
				}
			}
		}

		private void ApplyStoredConversion(IConversionItem conversionItem)
		{
			// Entries are scanned in table order, and the first match ends the search. If nothing
			// matches, the item keeps its current state.
			foreach (PersistentConversion current in this.pesistentContainer.Conversions)
			{
				if (string.IsNullOrEmpty(current.Pattern))
				{
					// Plain entries must match type, name and country exactly.
					if (current.Type == conversionItem.ModelType && current.Name == conversionItem.ModelName && current.Country == conversionItem.CountryName)
					{
						conversionItem.ConvertedName = current.ConvertedName;
						conversionItem.ConvertedParameter = current.ConvertedParameter;
						conversionItem.IsConverted = true;
						conversionItem.ConversionOptions = current.ConversionOptions;
						return;
					}
					// For cross-section items the stored type is ignored, so any entry with the
					// same name and country applies.
					if (conversionItem.ModelType == "Crossection" && current.Name == conversionItem.ModelName && current.Country == conversionItem.CountryName)
					{
						conversionItem.ConvertedName = current.ConvertedName;
						conversionItem.ConvertedParameter = current.ConvertedParameter;
						conversionItem.IsConverted = true;
						conversionItem.ConversionOptions = current.ConversionOptions;
						return;
					}
				}
				else if (conversionItem.ModelType == "Crossection")
				{
					// Pattern entries apply only to cross-section items. The regex is
					// case-sensitive and culture-invariant, and the entry's ConvertedName is the
					// replacement string, so it may use group references.
					Regex regex = new Regex(current.Pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant);
					if (regex.IsMatch(conversionItem.ModelName))
					{
						// The replacement can yield several candidates separated by ';'. For
						// example, pattern ^HEB(\d+)$ with replacement HEB$1;HEB $1 turns HEB200
						// into the candidates HEB200 and HEB 200, which are tried in that order.
						string[] array = regex.Replace(conversionItem.ModelName, current.ConvertedName).Split(new char[]
						{
							';'
						});
						foreach (string modelName in array)
						{
							IStorage storage = MprlStorage.GetInstance().Storage;
							MprlFilter mprlFilter = new MprlFilter();
							mprlFilter.SetTable(TableContainerType.CrossSectionTable);
							// A candidate counts only if its trimmed name exists in the
							// cross-section table of the shared MPRL storage; the first one found
							// wins, and if none is found the scan moves on to the next entry.
							if (storage.GetItem(mprlFilter, modelName.Trim(), null) != null)
							{
								conversionItem.ConvertedName = modelName.Trim();
								conversionItem.IsConverted = true;
								// IsParameterConverted marks a regex-derived result.
								// SaveConversions does not store these results, and no
								// ConvertedParameter is set for them.
								conversionItem.IsParameterConverted = true;
								conversionItem.ConversionOptions = current.ConversionOptions;
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Modify model according to List<ConversionItem>
		/// </summary>
		/// <param name="conversionList"></param>
		public void ModyfyModelByConversion(List<IConversionItem> conversionList)
		{
			logger.LogDebug("Modify model " + conversionList.Count);
			// Each step matches items by type, target country and original model name. It changes
			// the model only for items that have UseReplaceValue set and a non-empty
			// ConvertedName.
			ConvertMaterialSteel(conversionList);
			ConvertMaterialBolts(conversionList);
			ConvertMaterialConcrete(conversionList);
			ConvertMaterialReinforcement(conversionList);
			ConvertMaterialPrestressSteel(conversionList);
			ConvertMaterialCrossSections(conversionList);
		}

		private void ConvertMaterialSteel(List<IConversionItem> conversionList)
		{
			// Unlike the Check methods, this loop expects activeContainer and its MatSteel list to
			// be non-null; the same holds for the material loops in the methods below.
			foreach (MatSteel material in this.activeContainer.MatSteel)
			{
				IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Steel" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == material.Name);
				if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
				{
					material.Name = conversionItem.ConvertedName;
					// Renamed steels are marked as library materials.
					material.LoadFromLibrary = true;
				}
			}
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				foreach (PlateData plate in connection.Plates.EnsureNotNull())
				{
					IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Steel" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == plate.Material);
					if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
					{
						plate.Material = conversionItem.ConvertedName;
					}
				}
				foreach (FoldedPlateData foldedPlate in connection.FoldedPlates.EnsureNotNull())
				{
					foreach (PlateData plate in foldedPlate.Plates)
					{
						IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Steel" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == plate.Material);
						if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
						{
							plate.Material = conversionItem.ConvertedName;
						}
					}
				}
				foreach (WeldData weld in connection.Welds.EnsureNotNull())
				{
					IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Steel" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == weld.Material);
					if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
					{
						weld.Material = conversionItem.ConvertedName;
					}
				}
			}
		}

		private void ConvertMaterialBolts(List<IConversionItem> conversionList)
		{
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				foreach (AnchorGrid anchor in connection.AnchorGrids.EnsureNotNull())
				{
					IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "BoltGrade" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == anchor.Material);
					if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
					{
						anchor.Material = conversionItem.ConvertedName;
					}
				}
				foreach (BoltGrid bolt in connection.BoltGrids.EnsureNotNull())
				{
					IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "BoltGrade" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == bolt.Material);
					if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
					{
						bolt.Material = conversionItem.ConvertedName;
					}
				}
			}
		}

		private void ConvertMaterialConcrete(List<IConversionItem> conversionList)
		{
			foreach (MatConcrete material in this.activeContainer.MatConcrete)
			{
				IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Concrete" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == material.Name);
				if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
				{
					material.Name = conversionItem.ConvertedName;
				}
			}
			foreach (ConnectionData connection in this.activeContainer.Connections.EnsureNotNull())
			{
				foreach (ConcreteBlockData concreteBlock in connection.ConcreteBlocks.EnsureNotNull())
				{
					IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Concrete" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == concreteBlock.Material);
					if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
					{
						concreteBlock.Material = conversionItem.ConvertedName;
					}
				}
			}
		}

		private void ConvertMaterialReinforcement(List<IConversionItem> conversionList)
		{
			foreach (MatReinforcement material in this.activeContainer.MatReinforcement)
			{
				IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Reinforcement" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == material.Name);
				if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
				{
					material.Name = conversionItem.ConvertedName;
				}
			}
		}

		private void ConvertMaterialPrestressSteel(List<IConversionItem> conversionList)
		{
			foreach (MatPrestressSteel material in this.activeContainer.MatPrestressSteel)
			{
				IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "PrestressSteel" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == material.Name);
				if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
				{
					material.Name = conversionItem.ConvertedName;
				}
			}
		}

		private void ConvertMaterialCrossSections(List<IConversionItem> conversionList)
		{
			foreach (SyneLin.OpenModel.CrossSection.CrossSection css in this.activeContainer.CrossSection)
			{
				CrossSectionParameter crossSectionParameter = css as CrossSectionParameter;
				if (crossSectionParameter != null)
				{
					ParameterString parameterString = crossSectionParameter.Parameters.Find(o => o.Name == "W") as ParameterString;
					if (parameterString != null)
					{
						// The lookup uses the W value, the same key CheckMaterialCrossSections
						// used when it built the item.
						IConversionItem conversionItem = conversionList.Find(m => m.ModelType == "Crossection" && m.CountryName == this.oritmpCC.ToString() && m.ModelName == parameterString.Value);
						if (conversionItem != null && conversionItem.UseReplaceValue && !string.IsNullOrEmpty(conversionItem.ConvertedName))
						{
							parameterString.Value = conversionItem.ConvertedName;
							// The section's own name is replaced along with its W value.
							css.Name = conversionItem.ConvertedName;
							if (!string.IsNullOrEmpty(conversionItem.ConvertedParameter))
							{
								// An existing Material parameter is overwritten; otherwise a new
								// one is appended.
								ParameterString convertedParameter = crossSectionParameter.Parameters.Find(o => o.Name == ConvertedParameterName) as ParameterString;
								if (convertedParameter != null)
								{
									convertedParameter.Value = conversionItem.ConvertedParameter;
								}
								else
								{
									crossSectionParameter.Parameters.Add(new ParameterString
									{
										Name = ConvertedParameterName,
										Value = conversionItem.ConvertedParameter
									});
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Read pesistentContainer object from storage xml file
		/// </summary>
		private void ReadPesistentContainer()
		{
			string fileName = GetExportPath();
			logger.LogDebug("Read pesistentContainer '" + fileName + "'");

			XmlSerializer xmlSerializer 
				= new XmlSerializer(typeof(PesistentContainer));

			// If no file exists, the table starts empty.
			if (File.Exists(fileName))
			{
				try
				{
					using (XmlReader reader = XmlReader.Create(fileName))
					{
						this.pesistentContainer = (PesistentContainer)xmlSerializer.Deserialize(reader);
					}
				}
				catch (Exception ex)
				{
					// After a read error the field keeps whatever it held before, possibly a table
					// from an earlier initialization; it is replaced below only if it is null.
					logger.LogError("Error when reading pesistentContainer '" + GetExportPath() + "'", ex);
				}
			}
			else
			{
				this.pesistentContainer = new PesistentContainer();
			}

			if (this.pesistentContainer == null)
			{
				this.pesistentContainer = new PesistentContainer();
			}
			// This guarantees a non-null Conversions list for every later step.
			if (this.pesistentContainer.Conversions == null)
			{
				this.pesistentContainer.Conversions = new List<PersistentConversion>();
			}
		}

		/// <summary>
		/// Merge conversionList into pesistentContainer and save it to the storage xml file
		/// </summary>
		/// <param name="conversionList"></param>
		/// <param name="replace"></param>
		private void SaveConversions(List<IConversionItem> conversionList, bool replace)
		{
			logger.LogDebug("Convert to pesistentContainer '" + GetExportPath() + "'");
			if (replace)
			{
				// Replacing drops all in-memory entries, library defaults included, so until the
				// next initialization only the edited mappings are matched.
				this.pesistentContainer = new PesistentContainer
				{ 
					Conversions = new List<PersistentConversion>()
				}; 
			}
			List<PersistentConversion> items 
				= this.pesistentContainer.Conversions;
			bool isRequestedSave = false;

			foreach (IConversionItem conversion in conversionList)
			{
				// Regex-derived results are recomputed on every run and are never stored.
				if (conversion.IsParameterConverted)
				{
					continue;
				}
				// An existing entry with the same type and name wins, whatever its country, so
				// append mode never overwrites a mapping.
				if (items.Exists(o => o.Type == conversion.ModelType && o.Name == conversion.ModelName))
				{
					continue;
				}
				// Only real renames are stored; identity mappings are dropped. New entries also go
				// into the in-memory table, so later lookups in this session see them.
				if (!string.IsNullOrEmpty(conversion.ConvertedName) && conversion.ModelName != conversion.ConvertedName)
				{
					items.Add(new PersistentConversion
					{
						ConvertedParameter = conversion.ConvertedParameter,
						Type = conversion.ModelType,
						Name = conversion.ModelName,
						ConvertedName = conversion.ConvertedName,
						Country = this.oritmpCC.ToString(),
						LastConvert = conversion.LastConvert.ToString(CultureInfo.InvariantCulture),
						ApplicationName = conversion.ApplicationName,
						ProjectName = conversion.ProjectName,
						IsDefault = false
					});
					isRequestedSave = true;
				}
			}

			PesistentContainer container = new PesistentContainer
			{
				Conversions = new List<PersistentConversion>()
			};
			// Default entries are filtered out, so the file holds only user mappings.
			container.Conversions.AddRange(items.FindAll(o => !o.IsDefault));

			// The file is written only when a new entry was added or the table is being replaced.
			if (isRequestedSave | replace)
			{
				string fileName = GetExportPath();
				string directory = Path.GetDirectoryName(fileName);
				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(PesistentContainer));
				// FileMode.Create truncates any existing file.
				using (Stream stream = new FileStream(fileName, FileMode.Create))
				using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
				{
					writer.Formatting = Formatting.Indented;
					xmlSerializer.Serialize(writer, container);
					writer.Flush();
				}
			}
		}

		/// <summary>
		/// Export app storage xml path
		/// </summary>
		/// <returns></returns>
		private string GetExportPath()
		{
			SyneLin.OpenModel.CountryCode countryCode = this.oritmpCC;

			// The model's own country takes precedence for the file name, so after
			// InitInstanceForModel the file chosen can belong to a different country than the one
			// used for matching.
			if (this.activeContainer?.OriginSettings != null)
			{
				countryCode = this.activeContainer.OriginSettings.CountryCode;
			}

			// The path is ConversionTable_ followed by the enum name, with no extension, inside a
			// StructuralDesign folder under the local application data folder.
			return Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
				"StructuralDesign", 
				"ConversionTable_" + countryCode.ToString());
		}

    }
}
