using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using PrideZa.Diagnostics;
using PrideZa.Services;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;

namespace PrideZa.Plugin.ConversionTables
{
	/// <summary>
	/// Applies the user's stored conversions (the file StructuralDesign/ConversionTable_&lt;country&gt;
	/// under LocalApplicationData) to the cross-sections and materials of an open model whose names
	/// are not in the application's library.
	/// </summary>
	public class ConverseFactory
	{
		/// <summary>
		/// The group of a stored cross-section conversion; every other group is a material kind.
		/// </summary>
		public const string CrossSectionGroup = "Crossection";

		private const string ParametricNameParameter = "W";

		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("PrideZa.Plugin.ConversionTables");

		private readonly OpenModel openModel;
		private readonly HashSet<string> libraryCrossSections;
		private readonly HashSet<string> libraryMaterials;
		private readonly List<PersistentConversion> conversions;

		public ConverseFactory(OpenModel openModel, List<LibraryItem> crossSections, List<LibraryItem> materials)
			: this(openModel, crossSections?.Select(c => c.Name), materials?.Select(m => m.Name))
		{
		}

		/// <summary>
		/// Takes the library lists as the connection service returns them: the name is the first
		/// field of each tuple.
		/// </summary>
		public ConverseFactory(OpenModel openModel, IList<Tuple<string, string, string, string>> crossSections, IList<Tuple<string, string, string>> materials)
			: this(openModel, crossSections?.Select(c => c.Item1), materials?.Select(m => m.Item1))
		{
		}

		private ConverseFactory(OpenModel openModel, IEnumerable<string> crossSectionNames, IEnumerable<string> materialNames)
		{
			this.openModel = openModel;
			this.libraryCrossSections = new HashSet<string>(crossSectionNames ?? Enumerable.Empty<string>());
			this.libraryMaterials = new HashSet<string>(materialNames ?? Enumerable.Empty<string>());
			this.conversions = ReadConversions(GetStoragePath(openModel?.OriginSettings?.CountryCode ?? default(CountryCode)));
		}

		/// <summary>
		/// Path of the stored conversions of a country.
		/// </summary>
		public static string GetStoragePath(CountryCode countryCode)
		{
			return Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"StructuralDesign",
				"ConversionTable_" + countryCode.ToString());
		}

		/// <summary>
		/// The stored material conversions given by name (a pattern conversion has no single
		/// original name).
		/// </summary>
		public List<PersistentConversion> GetPersistentMaterialConversions()
		{
			return conversions.FindAll(c => c.Group != CrossSectionGroup && string.IsNullOrEmpty(c.Regex));
		}

		/// <summary>
		/// Renames each material and cross-section of the model that the library lacks to its stored
		/// conversion, together with the connections' material names, and returns the model.
		/// </summary>
		public OpenModel CheckConversion()
		{
			if (openModel == null)
			{
				return null;
			}

			Dictionary<string, string> renamedMaterials = new Dictionary<string, string>();
			IEnumerable<SyneLin.OpenModel.Material.Material> materials = openModel.MatSteel.Cast<SyneLin.OpenModel.Material.Material>()
				.Concat(openModel.MatConcrete).Concat(openModel.MatReinforcement).Concat(openModel.MatPrestressSteel);
			foreach (SyneLin.OpenModel.Material.Material material in materials)
			{
				string converted = FindConversion(material.Name, false, libraryMaterials);
				if (converted != null)
				{
					renamedMaterials[material.Name] = converted;
					material.Name = converted;
					material.LoadFromLibrary = true;
				}
			}

			foreach (ConnectionData connection in openModel.Connections ?? new List<ConnectionData>())
			{
				foreach (PlateData plate in connection.Plates.Concat(connection.FoldedPlates.SelectMany(f => f.Plates)))
				{
					plate.Material = Rename(renamedMaterials, plate.Material);
				}
				foreach (WeldData weld in connection.Welds)
				{
					weld.Material = Rename(renamedMaterials, weld.Material);
				}
				foreach (ConcreteBlockData block in connection.ConcreteBlocks)
				{
					block.Material = Rename(renamedMaterials, block.Material);
				}
			}

			foreach (SyneLin.OpenModel.CrossSection.CrossSection css in openModel.CrossSection)
			{
				// A parametric section is known by its catalogue name, the "W" parameter.
				ParameterString nameParameter = (css as CrossSectionParameter)?.Parameters.Find(p => p.Name == ParametricNameParameter) as ParameterString;
				string converted = FindConversion(nameParameter != null ? nameParameter.Value : css.Name, true, libraryCrossSections);
				if (converted == null)
				{
					continue;
				}
				if (nameParameter != null)
				{
					nameParameter.Value = converted;
				}
				css.Name = converted;
			}

			return openModel;
		}

		/// <summary>
		/// The first stored conversion of the kind that matches a name the library lacks: by its
		/// original name, or by its pattern, replaced by the new name.
		/// </summary>
		private string FindConversion(string name, bool crossSection, HashSet<string> library)
		{
			if (string.IsNullOrEmpty(name) || library.Contains(name))
			{
				return null;
			}
			foreach (PersistentConversion conversion in conversions)
			{
				if ((conversion.Group == CrossSectionGroup) != crossSection || string.IsNullOrEmpty(conversion.New))
				{
					continue;
				}
				if (string.IsNullOrEmpty(conversion.Regex))
				{
					if (conversion.Original == name)
					{
						return conversion.New;
					}
				}
				else if (Regex.IsMatch(name, conversion.Regex, RegexOptions.CultureInvariant))
				{
					return Regex.Replace(name, conversion.Regex, conversion.New, RegexOptions.CultureInvariant).Trim();
				}
			}
			return null;
		}

		private static string Rename(Dictionary<string, string> renamed, string name)
		{
			return name != null && renamed.TryGetValue(name, out string converted) ? converted : name;
		}

		private static List<PersistentConversion> ReadConversions(string fileName)
		{
			if (File.Exists(fileName))
			{
				try
				{
					using (XmlReader reader = XmlReader.Create(fileName))
					{
						PesistentContainer container = (PesistentContainer)new XmlSerializer(typeof(PesistentContainer)).Deserialize(reader);
						if (container?.Conversions != null)
						{
							return container.Conversions;
						}
					}
				}
				catch (Exception ex) when (ex is InvalidOperationException || ex is XmlException || ex is IOException)
				{
					logger.LogError("Error when reading the stored conversions '" + fileName + "'", ex);
				}
			}
			return new List<PersistentConversion>();
		}
	}
}
