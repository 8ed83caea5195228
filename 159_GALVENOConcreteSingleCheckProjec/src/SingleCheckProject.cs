using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A project of the concrete section check: the storage of its containers (project data,
	/// concrete data, setup, members, reinforced sections, sections), the modeler that handed the
	/// model in, the design code, the results of its checks and its file.
	/// </summary>
	public class SingleCheckProject
	{
		/// <summary>
		/// Initializes a project on the containers of a storage.
		/// </summary>
		/// <param name="containerStorage">The storage of the project's containers.</param>
		/// <param name="rcsModeler">The modeler that hands the model in and lists the functions offered.</param>
		/// <param name="designCode">The design code of the project.</param>
		/// <param name="isStandAloneRcs">True when the check runs as a program of its own.</param>
		public SingleCheckProject(IContainerStorage containerStorage, IRcsModeler rcsModeler, GALVENO.CountryCode designCode, bool isStandAloneRcs)
		{
			this.ContainerStorage = containerStorage;
			this.RcsModeler = rcsModeler;
			this.DesignCode = designCode;
			this.SingleCheckFactory = new SingleCheckFactory(containerStorage);
			this.SectionProvider = new SectionProvider(containerStorage.GetContainer<ISingleCheckSection>());
			this.ProjectOperations = new SingleCheckProjectOperations(containerStorage);
		}

		/// <summary>Gets or sets whether the check runs as a program of its own (the stand-alone program sets it at its start).</summary>
		public static bool IsStandAloneRcs { get; set; }

		/// <summary>Gets the storage of the project's containers.</summary>
		public IContainerStorage ContainerStorage { get; }

		/// <summary>Gets the storage of the project's containers (the name the services read it under).</summary>
		public IContainerStorage Model => this.ContainerStorage;

		/// <summary>Gets the modeler that handed the model in.</summary>
		public IRcsModeler RcsModeler { get; }

		/// <summary>Gets the design code of the project.</summary>
		public GALVENO.CountryCode DesignCode { get; }

		/// <summary>Gets the project data held in the storage.</summary>
		public IProjectData ProjectData => this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();

		/// <summary>Gets the concrete data of the project (code and its setup) held in the storage.</summary>
		public IProjectDataConcrete ProjectDataConcrete => this.ContainerStorage.GetContainer<IProjectDataConcrete>().FirstOrDefault();

		/// <summary>Gets the setup of the design code held in the storage.</summary>
		public ICalculationSetup ConcreteSetup => this.ContainerStorage.GetContainer<ICalculationSetup>().FirstOrDefault();

		/// <summary>Gets the setup of the design code (the name the services read it under).</summary>
		public ICalculationSetup CalculationSetup => this.ConcreteSetup;

		/// <summary>Gets the sections of the project.</summary>
		public IEnumerable<ISingleCheckSection> Sections => this.ContainerStorage.GetContainer<ISingleCheckSection>();

		/// <summary>Gets the sections of the project as a list that tells of its changes.</summary>
		public ISectionProvider SectionProvider { get; }

		/// <summary>Gets the reinforced sections of the project.</summary>
		public IEnumerable<IReinforcedSection> ReinfSections => this.ContainerStorage.GetContainer<IReinforcedSection>();

		/// <summary>Gets the factory of the project's items.</summary>
		public SingleCheckFactory SingleCheckFactory { get; }

		/// <summary>Gets the operations on the project's storage (its data, setup and default materials).</summary>
		public SingleCheckProjectOperations ProjectOperations { get; }

		/// <summary>Gets the results of the checks.</summary>
		public SingleCheckProjectResults ProjectResults { get; } = new SingleCheckProjectResults();

		/// <summary>Gets the settings of the results' presentation (graphs, strain depiction, report type, forces moved to the section's centre).</summary>
		public GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter ResultPresentationSetting { get; } = new GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter();

		/// <summary>Gets or sets what the licence allows with the report.</summary>
		public StudentVersionData StudentVersionData { get; set; } = new StudentVersionData();

		/// <summary>Gets or sets the path and name of the project's file.</summary>
		public string ProjectPathName { get; set; }

		/// <summary>Gets the name of the project's file (null where it has none).</summary>
		public string ProjectFileName => string.IsNullOrEmpty(this.ProjectPathName) ? null : Path.GetFileName(this.ProjectPathName);

		/// <summary>Gets or sets the stamp of the saving in progress (empty while none is).</summary>
		public Guid SavedProjectStamp { get; set; }

		/// <summary>Gets or sets the nonconformities found when the model was imported.</summary>
		public IList<INonConformityIssues> ImportIssues { get; set; }

		/// <summary>Gets whether the project has a section to check.</summary>
		public bool IsProjectReady => this.Sections.Any();

		/// <summary>Writes the project to its file; with setAsProjectFile the file becomes the project's.</summary>
		public void SaveProject(string fileName, bool overwrite, bool setAsProjectFile)
		{
			if (!overwrite && File.Exists(fileName))
			{
				throw new IOException($"The file {fileName} exists.");
			}

			SingleCheckProjectFile.Write(this, fileName);
			if (setAsProjectFile)
			{
				this.ProjectPathName = fileName;
			}
		}

		/// <summary>Writes the project in the XML format (.rcs, .xml).</summary>
		public void XmlSerialize(string fileName, bool overwrite)
		{
			this.SaveProject(fileName, overwrite, false);
		}

		/// <summary>Forgets the results of every section; gives the sections whose results went.</summary>
		public IEnumerable<ISingleCheckSection> DeleteResultAllSections()
		{
			this.ProjectResults.Clear();
			return this.Sections.ToList();
		}

		/// <summary>Forgets the results of the section and of its extremes.</summary>
		public void DeleteSectionResults(ISingleCheckSection section)
		{
			this.ProjectResults.DeleteSectionResults(section);
		}

		/// <summary>Forgets the results of the section and of its extremes in the results given; gives those sections.</summary>
		public IEnumerable<ISingleCheckSection> DeleteSectionResults(ISingleCheckSection section, SingleCheckProjectResults results)
		{
			results.DeleteSectionResults(section);
			var affected = new List<ISingleCheckSection> { section };
			if (section is ISectionBase sectionBase)
			{
				affected.AddRange(sectionBase.Extremes);
			}

			return affected;
		}

		/// <summary>Forgets the results of every section on the member; each such section is handed to onDeleted.</summary>
		public IEnumerable<ISingleCheckSection> DeleteResultsOnMember(ICheckMember member, SingleCheckProjectResults results, Action<ISingleCheckSection> onDeleted)
		{
			var affected = new List<ISingleCheckSection>();
			foreach (ISingleCheckSection section in this.Sections.Where(s => s.CheckMember == member).ToList())
			{
				affected.AddRange(this.DeleteSectionResults(section, results));
				onDeleted?.Invoke(section);
			}

			return affected;
		}

		/// <summary>Forgets the results of every section that has the reinforced section.</summary>
		public IEnumerable<ISingleCheckSection> DeleteResultsIdenticalReinfSection(IReinforcedSection reinfSection, SingleCheckProjectResults results)
		{
			var affected = new List<ISingleCheckSection>();
			foreach (ISingleCheckSection section in this.Sections.Where(s => s.ReinfSection == reinfSection).ToList())
			{
				affected.AddRange(this.DeleteSectionResults(section, results));
			}

			return affected;
		}

		/// <summary>Closes the project: its results are forgotten.</summary>
		public void Close()
		{
			this.ProjectResults.Clear();
		}

		/// <summary>The material and profile library the project takes its materials from.</summary>
		public SyneLin.MPRL.IMprlManager MprlManager { get; set; }

		private readonly string outputHtmlDirectory = Path.Combine(Path.GetTempPath(), "Rcs", Guid.NewGuid().ToString("N"));

		/// <summary>The folder of the project's temporary HTML output (its reports), made where it is missing.</summary>
		public string GetOutputHtmlDirectory()
		{
			Directory.CreateDirectory(this.outputHtmlDirectory);
			return this.outputHtmlDirectory;
		}

		/// <summary>Deletes the project's temporary HTML output.</summary>
		public void DeleteOutputHtmlDirectory()
		{
			if (Directory.Exists(this.outputHtmlDirectory))
			{
				Directory.Delete(this.outputHtmlDirectory, true);
			}
		}

		/// <summary>True where the status ends a calculation that succeeded.</summary>
		public bool IsCalculationOk(GALVENO.ServiceTypes.CalculationControl.CalculationStatus status)
		{
			return status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Finished || status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.LimitStateOk;
		}

		/// <summary>True where the status ends a calculation that failed or was stopped.</summary>
		public bool IsCalculationFailed(GALVENO.ServiceTypes.CalculationControl.CalculationStatus status)
		{
			switch (status)
			{
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Canceled:
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted:
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Error:
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Interrupted:
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Forced:
				case GALVENO.ServiceTypes.CalculationControl.CalculationStatus.FatalError:
					return true;
				default:
					return false;
			}
		}

		/// <summary>The name of an element of the project's XML files.</summary>
		public string GetXmlName(string name)
		{
			return name;
		}

		/// <summary>Writes a backup of the project to the file, leaving the project's own file as it is.</summary>
		public void Autosave(string fileName)
		{
			this.SaveProject(fileName, true, false);
		}

		private GALVENO.StructModel.IStructuralModel structuralModelFake;

		/// <summary>The project's data seen as a structural model, as the cross-section and material library dialogs take it.</summary>
		public GALVENO.StructModel.IStructuralModel StructuralModelFake => this.structuralModelFake ?? (this.structuralModelFake = new GALVENO.StructModel.StructuralModel(this.ContainerStorage));

		/// <summary>The factory that adds the project's cross-sections (<see cref="SingleCheckFactory"/>).</summary>
		public SingleCheckFactory CssFact => this.SingleCheckFactory;

		/// <summary>A new cross-section of one component of the region, in the project's default concrete, added to the project.</summary>
		public ICrossSection CreateCrossSection(IRegion2D shape)
		{
			var crossSection = new GALVENO.StructModel.Libraries.CrossSection.CrossSection();
			this.CreateCrossSectionComponent(crossSection, shape, false);
			this.CssFact.AddCrossSection(crossSection);
			return crossSection;
		}

		/// <summary>Adds a component of the region, in the project's default concrete, to the cross-section; its old components go where asked.</summary>
		public void CreateCrossSectionComponent(ICrossSection crossSection, IRegion2D shape, bool replace)
		{
			if (replace)
			{
				crossSection.Components.Items.Clear();
			}

			crossSection.Components.Add(new CssComponent(shape, this.ProjectDataConcrete?.DefaultConcreteMaterial) { Phase = 1 });
			crossSection.RecalcCharacteristic = true;
		}

		/// <summary>A new composite cross-section (its first part cast in phase 1, its second in phase 2), added to the project.</summary>
		public ICrossSection CreateCompositeCrossSectionComponents(IRegions2D shapes)
		{
			var crossSection = new GALVENO.StructModel.Libraries.CrossSection.CrossSection();
			this.CreateCompositeCrossSectionComponents(crossSection, shapes, false);
			this.CssFact.AddCrossSection(crossSection);
			return crossSection;
		}

		/// <summary>Adds the composite shape's parts to the cross-section as components of phases 1 and 2; its old components go where asked.</summary>
		public void CreateCompositeCrossSectionComponents(ICrossSection crossSection, IRegions2D shapes, bool replace)
		{
			if (replace)
			{
				crossSection.Components.Items.Clear();
			}

			var parts = shapes as Regions2D;
			if (parts?.CrossSection_1stPart != null)
			{
				crossSection.Components.Add(new CssComponent(parts.CrossSection_1stPart, this.ProjectDataConcrete?.DefaultConcreteMaterial) { Phase = 1 });
			}

			if (parts?.CrossSection_2ndPart != null)
			{
				crossSection.Components.Add(new CssComponent(parts.CrossSection_2ndPart, this.ProjectDataConcrete?.DefaultConcreteMaterial) { Phase = 2 });
			}

			crossSection.RecalcCharacteristic = true;
		}
	}
}
