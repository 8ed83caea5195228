namespace PrideZa.Plugin
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Windows;
	using System.Xml.Serialization;
	using PrideZa.LinkTools;
	using SyneLin.OpenModel;

	/// <summary>
	/// Base of a link to a CAD program: it imports each group of items on its own, and its
	/// selection is the items of the model it handed over last. The stored selections and the
	/// conversion tables (host objects to open model ids, host names to the project's
	/// cross-sections and materials) are kept in the application's folder beside the drawing.
	/// </summary>
	public abstract class CADApplicationBIM : ApplicationBIM
	{
		/// <summary>The CAD programs draw in millimetres; the open model is in metres.</summary>
		public const double CssUnitScale = 0.001;

		private const string ConversionTablesFileName = "ConversionTables.xml";

		protected ConversionIdTable conversionPointIdTable;

		protected ConversionIdTable conversionSelectionIdTable;

		protected ConversionIdTable conversionMemberIdTable;

		protected ConversionDictionaryString tableCrossSection;

		protected ConversionDictionaryString tableMaterials;

		public abstract string GetProjetPath();

		protected abstract ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup);

		public override bool IsCAD() => true;

		protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
		{
			return items.Select(group => ImportSelection(countryCode, group)).ToList();
		}

		/// <summary>
		/// The application's folder beside the drawing (PrideZa_ and the drawing's name), where
		/// the selections are stored as .selection files.
		/// </summary>
		public string GetProjetSelectionPath()
		{
			string projectPath = GetProjetPath();
			string projectName = Path.GetFileNameWithoutExtension(projectPath).TrimEnd(',', '.', ' ');
			return Path.Combine(Path.GetDirectoryName(projectPath) ?? string.Empty, CI.Common.DefaultFileNames.PrideZaDir + projectName);
		}

		/// <summary>
		/// The cross-sections of the application's current project, with their materials.
		/// </summary>
		public List<CrossSectionProjectItem> GetCrossectionsInProject() => PrideZaApp?.GetCssInProjectV2() ?? new List<CrossSectionProjectItem>();

		/// <summary>
		/// The materials of the application's current project.
		/// </summary>
		public List<ProjectItem> GetMaterialsInProject() => PrideZaApp?.GetMaterialsInProject() ?? new List<ProjectItem>();

		/// <summary>
		/// Reads the tables saved beside the drawing; where there are none, the tables start empty.
		/// </summary>
		protected void InitConversiontTables()
		{
			SavedConversionTables saved = null;
			string file = Path.Combine(GetProjetSelectionPath(), ConversionTablesFileName);
			if (File.Exists(file))
			{
				using (Stream stream = File.OpenRead(file))
				{
					saved = (SavedConversionTables)new XmlSerializer(typeof(SavedConversionTables)).Deserialize(stream);
				}
			}

			conversionPointIdTable = saved?.Points ?? new ConversionIdTable();
			conversionSelectionIdTable = saved?.Selections ?? new ConversionIdTable();
			conversionMemberIdTable = saved?.Members ?? new ConversionIdTable();
			tableCrossSection = saved?.CrossSections ?? new ConversionDictionaryString();
			tableMaterials = saved?.Materials ?? new ConversionDictionaryString();
		}

		/// <summary>
		/// Writes the tables beside the drawing, so that the next export gives each object the
		/// same id.
		/// </summary>
		protected void SaveConversiontTables()
		{
			string dir = GetProjetSelectionPath();
			Directory.CreateDirectory(dir);
			using (Stream stream = File.Create(Path.Combine(dir, ConversionTablesFileName)))
			{
				new XmlSerializer(typeof(SavedConversionTables)).Serialize(stream, new SavedConversionTables
				{
					Points = conversionPointIdTable,
					Selections = conversionSelectionIdTable,
					Members = conversionMemberIdTable,
					CrossSections = tableCrossSection,
					Materials = tableMaterials,
				});
			}
		}

		/// <summary>
		/// Asks the user whether the welds that the program recommends are imported with the
		/// connection.
		/// </summary>
		protected bool AskImportRecommendedWelds()
		{
			return MessageBox.Show("Import recommended welds?", GetApplicationName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
		}

		/// <summary>
		/// True where a file can be written in the folder of the file.
		/// </summary>
		protected static bool HasWritePermissionOnDir(string filePath)
		{
			string dir = string.IsNullOrEmpty(filePath) ? null : Path.GetDirectoryName(filePath);
			if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
			{
				return false;
			}

			string probe = Path.Combine(dir, Path.GetRandomFileName());
			try
			{
				File.WriteAllText(probe, string.Empty);
				File.Delete(probe);
				return true;
			}
			catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Where a drawing's folder can't be written: the same file name in the user's own
		/// application data folder.
		/// </summary>
		protected static string GetBackUpProjectPath(string filePath)
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", "BackUpProjects");
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, Path.GetFileName(filePath));
		}

		/// <summary>
		/// The name of a cross-section's material in the open model ("" when it names none): the links key a
		/// section by its name and this name, so that one profile in two materials is two sections.
		/// </summary>
		public static string GetCssMaterialName(OpenModel model, SyneLin.OpenModel.CrossSection.CrossSection css)
		{
			ReferenceElement material = css switch
			{
				SyneLin.OpenModel.CrossSection.CrossSectionGeneralColdFormed coldFormed => coldFormed.MaterialLink,
				SyneLin.OpenModel.CrossSection.CrossSectionParameter parameter => parameter.Material,
				SyneLin.OpenModel.CrossSection.CrossSectionComponent component => component.Components.FirstOrDefault()?.Material,
				_ => null
			};
			if (material == null)
				return "";
			var found = material.Element as SyneLin.OpenModel.Material.Material
				?? model.MatSteel.Cast<SyneLin.OpenModel.Material.Material>()
					.Concat(model.MatConcrete).Concat(model.MatReinforcement)
					.FirstOrDefault(m => m.Id == material.Id);
			return found?.Name ?? "";
		}

		/// <summary>
		/// Brings the host's window to the front, once the application hands the work back to it.
		/// </summary>
		public static void ForceForegroundWindow(IntPtr handle)
		{
			if (handle != IntPtr.Zero)
			{
				SetForegroundWindow(handle);
			}
		}

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr handle);

		/// <summary>
		/// The tables as they are saved beside the drawing.
		/// </summary>
		public class SavedConversionTables
		{
			public ConversionIdTable Points { get; set; }

			public ConversionIdTable Selections { get; set; }

			public ConversionIdTable Members { get; set; }

			public ConversionDictionaryString CrossSections { get; set; }

			public ConversionDictionaryString Materials { get; set; }
		}
	}
}
