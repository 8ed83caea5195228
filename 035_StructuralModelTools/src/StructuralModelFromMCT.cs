/*
 * Builds or updates a structural model from a text file whose sections start with star keywords
 * such as *TITLE, *RIGIDLINK and *CONSTRAINT. UpdateFromMCT reads the file into a list of lines
 * once and passes that list to a fixed chain of Add/Read steps: units, materials, cross-sections,
 * project data, geometry, supports, links, then loads, tendons, stages and combinations. Supports
 * and rigid links find their nodes by label in the model's point container, so they only work
 * after AddNodes has filled it. Each created support or link gets a text label, and a named
 * conversion table maps that label to an id. When the id helper reports a new entry, the new
 * object's id is written back to the table.
 */
using AnalysisModel;
using GALVENO;
using CI.DataModel;
using CI.DataStorage.Container;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Imp;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Definitions.SectionTypes;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Security.AccessControl;

namespace StructuralModelTools
{
  public partial class StructuralModelFromMCT
  {
    /// <summary>
    /// Static, so all instances share one logger, created once for this type with system creation
    /// options.
    /// </summary>
    private static IIdeaLogger ideaLogger = GALVENO.App.Core.Diagnostics.IdeaLogger.Factory.Create(
        typeof(StructuralModelFromMCT), LoggerCreationOptions.System);

    /// <summary>
    /// Keeps a reference to the caller's issue list rather than copying it.
    /// </summary>
    public StructuralModelFromMCT(IList<INonConformityIssue> nonConf)
    {
      this.nonConf = nonConf;
      // Starts empty so LastStageAnalysis returns an empty string, not null, until something else
      // assigns it.
      lastStageAnalysis = string.Empty;
    }

    public string LastStageAnalysis { get { return lastStageAnalysis; } }

    private IContainer<IMaterial> contMaterial;
    private IContainer<ICrossSection> contCsss;
    private IContainer<IPoint3D> contPoints;
    private IContainer<ISegment3D> contSegs;
    private IContainer<IPolyLine3D> contPolyLines;
    private IContainer<IElement1D> contElems;
    private IContainer<IMember1D> contMems;

    public IList<int> UnrecognizedCss { get { return unrecognizedCss; } }
    public IDictionary<int, string> CssNames { get { return cssNames; } }

    private IDictionary<int, IList<ICrossSection>> mapCsss;
    private IDictionary<int, IMaterial> mapMaterials;
    private IDictionary<int, OffsetCss> mapCssOffsets;
    private IDictionary<int, OffsetCss> mapElementOffsets;
    private IList<TaperedGroup> taperedGroups;
    private IDictionary<int, TaperedCss> taperedCss;
    private IDictionary<string, string> conversionTableCss;
    private IList<int> unrecognizedCss;
    private IDictionary<int, string> cssNames;

    /// <summary>
    /// Both factors start at 1, which leaves values unchanged unless ReadUnits assigns other
    /// factors.
    /// </summary>
    private double unitCoeffLength = 1;
    private double unitCoeffStress = 1;

    private NonConformityImportItems nonConfItems;
    private IList<INonConformityIssue> nonConf;

    private IList<IFemElement2D> anmFemel2D;
    private IDictionary<int, int> mapMaterialElem2D;
    private IDictionary<int, int> mapThicknessElem2D;
    private IDictionary<int, MidasThickness> mapThickness;
    private IDictionary<int, int> mapCssMaterials;

    private string lastStageAnalysis;

    private bool beamSectionProperyChanges;
    public bool BeamSectionProperyChanges { get { return beamSectionProperyChanges; } }

    private IDictionary<int, IList<ILoadCase>> movingLoadsMaster;

    private IDictionary<string, IList<IMember1D>> tendonAllocation;
    private IDictionary<string, IList<IMember1D>> tendonAllocationFull;
    private IDictionary<string, IMatPrestressSteel> nameProperty; // properties of tendons
    private IDictionary<string, IMatPrestressSteel> tendonProperty; // properties of tendons

    private IList<ILoadCase> movingLoads;
    private IList<ILoadGroup> movingLoadGroups;
    public IList<ILoadGroup> MovingLoadGroups { get { return movingLoadGroups; } }

    private IList<ILoadGroup> settlementLoadGroups;
    public IList<ILoadGroup> SettlementLoadGroups { get { return settlementLoadGroups; } }

    private IDictionary<int, int> mapLoadCasesMvl;
    public IDictionary<int, int> MapLoadCasesMvl { get { return mapLoadCasesMvl; } }

    private IDictionary<int, int> mapLoadCasesSett;
    public IDictionary<int, int> MapLoadCasesSett { get { return mapLoadCasesSett; } }

    private IDictionary<int, double> mapCompositeEmod;
    private IList<ILoadCase> settlementLoads;

    private IDictionary<string, string> mapTendonGroups;
    public IDictionary<string, string> MapTendonGroups { get { return mapTendonGroups; } }

    public IDictionary<string, IList<IMember1D>> TendonAllocation { get { return tendonAllocation; } }
    public IDictionary<string, IList<IMember1D>> TendonAllocationFull { get { return tendonAllocationFull; } }
    public IDictionary<string, IMatPrestressSteel> TendonProperty { get { return tendonProperty; } }

    private IDictionary<int, IList<IMaterial>> mapCompositeMaterial;
    public IDictionary<int, IList<IMaterial>> MapCompositeMaterial { get { return mapCompositeMaterial; } }

    public IDictionary<int, IMaterial> MapSimpleMaterials { get { return mapMaterials; } }

    public IDictionary<int, IList<ICrossSection>> MapCsss { get { return mapCsss; } }

    public IDictionary<int, TaperedCss> TaperedCss { get { return taperedCss; } }

    public IDictionary<int, OffsetCss> MapElementOffsets { get { return mapElementOffsets; } }

    private IList<int> valueCssIds;

    /// <summary>
    /// Runs the whole import in order and returns 0 on every path shown. The worker is optional and
    /// every progress call is guarded. The first report carries the file path at 0 percent, later
    /// ones carry resource text at 33, 50 and 70.
    /// </summary>
    public int UpdateFromMCT(BackgroundWorker worker, IStructuralModel structuralModel, IAnalysisModel analysisModel, string filePathMCT)
    {
      if (worker != null)
      {
        worker.ReportProgress(0, filePathMCT);
      }
      // The file is read once. Every later step scans this same list of lines for its own section.
      var textLines = ReadTextLines(filePathMCT);
      // Must run before any Add step so the model containers exist when entities are created.
      InitContainers(structuralModel);
      ReadUnits(textLines);
      AddMaterials(structuralModel, textLines);
      AddCrossSections(structuralModel, textLines);
      AddProjectData(structuralModel, textLines, filePathMCT);
      if (worker != null)
      {
        worker.ReportProgress(33, Properties.Resources.ProgressImportingStructure);
      }
      // Nodes come before elements, supports and rigid links, which all look points up by label.
      AddNodes(structuralModel, textLines);
      AddElements(structuralModel, textLines);
      ReadThickness(textLines);
      AddSupports(structuralModel, textLines);
      AddRigidLinks(structuralModel, textLines);
      if (worker != null)
      {
        worker.ReportProgress(50, Properties.Resources.ProgressImportingLoads);
      }
      AddLoadGroups(structuralModel, textLines);
      AddLoadCases(structuralModel);
      AddNodalLoads(structuralModel, textLines);
      AddBeamLoads(structuralModel, textLines);
      AddPressureLoads(structuralModel, textLines);
      AddTemperatureLoads(structuralModel, textLines);
      AddTendons(structuralModel, textLines);
      AddTendonPrestress(structuralModel, textLines);
      AddConstructionStages(structuralModel, textLines);
      AddMovingLoads(structuralModel);
      AddSettlements(structuralModel, textLines);
      AddCombinations(structuralModel, textLines);
      if (worker != null)
      {
        worker.ReportProgress(70, Properties.Resources.ProgressFinishingImport);
      }
      // Refresh runs once, after every step has added its entities. The conversion table container
      // is then saved with the label-to-id entries written by the steps.
      structuralModel.Refresh();
      structuralModel.GetConversionTableContainer().Save();
      return 0;
    }

    public void PrintValues(IStructuralModel structuralModel)
    {
    }

    /// <summary>
    /// Defaults the name to the file name without extension, so a file named bridge.mct gives
    /// "bridge". A line "*TITLE=Span 2" splits on '=' into two parts and sets the name to "Span 2",
    /// untrimmed. A title containing a second '=' splits into three parts and is ignored.
    /// </summary>
    private void AddProjectData(IStructuralModel structuralModel, IList<string> textLines, string filePathMCT)
    {
      var nameProjectData = Path.GetFileNameWithoutExtension(filePathMCT); ;
      foreach (var line in GetSectionLines(textLines, "*TITLE"))
      {
        if (line.StartsWith("*TITLE"))
        {
          var items = line.Split('=');
          if (items.Length == 2)
          {
            nameProjectData = items[1];
            break;
          }
        }
      }
      // Reuses the first project data already in the model and creates one only if none exists.
      // JobDescription and ComputedBy both receive the same name.
      var projectData = structuralModel.GetContainer<IProjectData>().OfType<IProjectData>().FirstOrDefault();
      if (projectData == null)
      {
        projectData = structuralModel.CreateProjectData();
      }
      if (projectData != null)
      {
        projectData.JobDescription = nameProjectData;
        projectData.ComputedBy = nameProjectData;
      }
    }

    /// <summary>
    /// Accepts only lines with exactly nine comma-separated fields. Fields 1 and 2 are the two node
    /// labels, and the other fields are not read.
    /// </summary>
    private void AddRigidLinks(IStructuralModel structuralModel, IList<string> textLines)
    {
      var conversionTable = structuralModel.GetConversionTableContainer().GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "ID of rigid node");
      // Passed by ref to the id helper on every line, so the helper can advance the counter across
      // links.
      int idLbl = GetNewLabel(conversionTable);

      var containerPnts = structuralModel.GetContainer<IPoint3D>();

      foreach (var line in GetSectionLines(textLines, "*RIGIDLINK"))
      {
        var items = line.Split(',');
        if (items.Length == 9)
        {
          var iNodes = items[1].Trim();
          var jNodes = items[2].Trim();
          int iNode = 0;
          int jNode = 0;
          // A field that fails to parse leaves the label at 0, which is then looked up like any
          // other label.
          int.TryParse(iNodes.Trim(), out iNode);
          int.TryParse(jNodes.Trim(), out jNode);

          IPoint3D pi = null;
          IPoint3D pj = null;
          // If either node is not in the point container, the line is skipped and no link or table
          // entry is created.
          if (!containerPnts.GetEntityByLabel(iNode, ref pi))
          {
            continue;
          }
          if (!containerPnts.GetEntityByLabel(jNode, ref pj))
          {
            continue;
          }
          // Uses the trimmed field text, so the pair 5 and 7 always gives the key "*RIGIDLINK 5 -
          // 7". A repeated import of the same pair hits the same table entry.
          var rllbl = string.Format("*RIGIDLINK {0} - {1}", iNodes, jNodes);
          bool added;
          var id = GetIdToolsSimpleObject(conversionTable, rllbl, false, ref idLbl, out added);
          var rl = structuralModel.CreateRigidLink(id);
          rl.AddSupportedNode(pj);
          rl.AddRestraint(RigidLinkRestraint.Rigid);
          rl.AddSupportedNode(pi);
          // Only labels the helper reports as new are written. Existing labels already map to an
          // id.
          if (added)
          {
            conversionTable.SetValue(rllbl, rl.Id);
          }
        }
      }
    }

    /// <summary>
    /// Accepts lines with exactly three comma fields. Field 0 lists node numbers separated by
    /// spaces, and field 1 is a flag string read one character per direction. For "3 4 9, 111000, "
    /// three supports are made, each fixed in X, Y and Z and free in all three rotations.
    /// </summary>
    private void AddSupports(IStructuralModel structuralModel, IList<string> textLines)
    {
      var conversionTable = structuralModel.GetConversionTableContainer().GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "ID of support node");
      int idLbl = GetNewLabel(conversionTable);

      var containerPnts = structuralModel.GetContainer<IPoint3D>();

      foreach (var line in GetSectionLines(textLines, "*CONSTRAINT"))
      {
        var items = line.Split(',');
        if (items.Length == 3)
        {
          var ids = items[0].Trim().Split(' ');
          var constraint = items[1].Trim();
          foreach (var idn in ids)
          {
            int nodeNo = 0;
            if (!int.TryParse(idn.Trim(), out nodeNo))
            {
              // Repeated spaces produce empty pieces after Split(' '). These fail to parse and are
              // skipped here.
              continue;
            }
            IPoint3D p = null;
            if (!containerPnts.GetEntityByLabel(nodeNo, ref p))
            {
              continue;
            }

            // One label per node, for example "Support node no.3". Each node listed on the line
            // gets its own support and table entry.
            var suplbl = $"Support node no.{idn.Trim()}";
            bool added;
            var id = GetIdToolsSimpleObject(conversionTable, suplbl, false, ref idLbl, out added);
            var support = structuralModel.CreateSupportNode(id);
            support.AddPoint(p);
            (support as ISupportGeneral).SupportX = SuppType(constraint, 0);
            (support as ISupportGeneral).SupportY = SuppType(constraint, 1);
            (support as ISupportGeneral).SupportZ = SuppType(constraint, 2);
            (support as ISupportGeneral).AxialRotationXX = SuppType(constraint, 3);
            (support as ISupportGeneral).AxialRotationYY = SuppType(constraint, 4);
            (support as ISupportGeneral).AxialRotationZZ = SuppType(constraint, 5);
            if (added)
            {
              conversionTable.SetValue(suplbl, support.Id);
            }
          }
        }
      }
    }

    /// <summary>
    /// Reads the character at position p, with 0 to 2 for translations and 3 to 5 for rotations.
    /// Only '0' gives Free, and any other character gives Fixed. The string must be at least p + 1
    /// characters long, otherwise indexing throws.
    /// </summary>
    private SupportTypeInDirrection SuppType(string sep, int p)
    {
      char x = sep[p];
      if (x == '0')
      {
        return SupportTypeInDirrection.Free;
      }
      else
      {
        return SupportTypeInDirrection.Fixed;
      }
    }

  }
}
