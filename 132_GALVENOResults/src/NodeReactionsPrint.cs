/*
 * Presents support reactions at nodes: three forces and three moments. InitService registers the
 * six components and reuses BeamInternalDeformationSettins for selecting the active component. The
 * document printout adds a header control, then turns each extreme item into a NodeResults row.
 * Each row holds a node label, a combination label and the six reaction values copied from the
 * item's float array. The rows are bound as a list to a reaction table control. The
 * dangerous-combination methods map reaction idents to node support DangerousItem values.
 */
using System;
using GALVENO.StructModel;
using CI.BasicTypes;
using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using CI.Common.UnitConverters;
using System.Collections;
using System.Resources;
using GALVENO.Results.Properties;
using System.Globalization;
using System.Windows.Documents;
using System.Windows.Controls;
using GALVENO.StructModel.SyneLin;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.StructModel.HtmlProtocol;
using System.Text;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.StructModel.Interface.LoadingsForFBD;
using GALVENO.UI.ProjectData;
using GALVENO.UI.Documents.Content;
using GALVENO.StructModel.ModelersManagers;

namespace GALVENO.Results
{
  internal class NodeReactionsPrint : IDABaseService, IResultsPresentationService, IResultsComparer
  {

    public override void InitService()
    {
      ResultsSettings.TypeResults = TypeResults.TR_Node;

      CI.Common.UnitConverters.ForceConverter frc = new CI.Common.UnitConverters.ForceConverter();
      CI.Common.UnitConverters.BendMomentConverter bmc = new CI.Common.UnitConverters.BendMomentConverter();

      // Indices 0 to 5 run Rx, Ry, Rz, Rmx, Rmy, Rmz, in the same order they are added. Forces use
      // the force converter and moments the bending-moment converter, all with factor 1 and a
      // downward graph direction.
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rx", "Rx", 0, frc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Ry", "Ry", 1, frc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rz", "Rz", 2, frc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rmx", "Rmx", 3, bmc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rmy", "Rmy", 4, bmc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rmz", "Rmz", 5, bmc, 1, GraphDirection.GDDown));

      // The first entry that MyList returns is active initially.
      ResultsSettings.ActResultsProp = ResultsSettings.ListResultsProp.MyList()[0];

      // Reuses the deformation settings class, so in a 2D scene the active reaction is picked by
      // the same dot-plus-ident match.
      ResultsSettings.ResultsSettingsFinal = new BeamInternalDeformationSettins();

    }

    public TypeResultsClass GetTypeClass(IResultClassProviderCore resClasspr)
    {
      return TypeResultsClass.CombiClass;
    }

    public bool IsItemAvailable(IModelItem item)
    {
      return true;
    }

    public void UpdateSettings(IStructuralModel structModel, ResultsSettings idaResultsSetings, Object obj)
    {
      idaResultsSetings.ResultsSettingsFinal.UpdateSettings(structModel, idaResultsSetings, obj);
    }


    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model, IResultClass resultClassSA)
    {

    }

    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
    {
      GALVENO.UI.Documents.Content.HeaderTableOfResultsControl ctrlHead = new HeaderTableOfResultsControl();
      // The header control is added before the table, so it comes first in the BlockCollection.
      HeaderTableOfResults header = new HeaderTableOfResults(GALVENO.Results.Properties.Resources.Reactions, serviceInputParam.StructuralModel.ContainerStorage, ResultsSettings, extremeSelectionList.ListExt, true, resultClassSA);
      ctrlHead.DataContext = header;
      document.Add(ctrlHead);

      Dictionary<int, int> usedmshid = new Dictionary<int, int>();

      ArrayList tableSource = new ArrayList();
      // Produces one table row per extreme item, in list order; rows for the same node are not
      // merged.
      foreach (ExtremeItem item in extremeSelectionList.ListExt)
      {
        int index;
        int id = item.SelectedItem.ModelItem.Id;
        if (!usedmshid.TryGetValue(id, out index))
        {
          usedmshid.Add(id, 0);
        }

        // item.obj must be a float array holding at least six values, and the model item must be a
        // Point3D. Otherwise the cast, the array indexing or p.Id throws.
        float[] obj = (float[])item.obj;
        Point3D p = item.SelectedItem.ModelItem as Point3D;

        NodeResults nres = new NodeResults(p);
        nres.Node = "N" + p.Id.ToString();
        // A combination named "\0" is shown as "--" with its id, e.g. "--(3)"; any other name is
        // shown as the name plus the id, e.g. "C1(3)".
        if (item.CombiDescription.CombinationInput.Name == "\0")
        {
          nres.Lc = "--(" + item.CombiDescription.Id.ToString() + ")";
        }
        else
        {
          nres.Lc = item.CombiDescription.CombinationInput.Name + "(" + item.CombiDescription.Id.ToString() + ")";
        }

        // Array slots 0 to 5 map to Rx through Rmz, matching the indices registered in
        // InitService.
        nres.Result = new NodeReactionData();
        (nres.Result as NodeReactionData).Rx = obj[0];
        (nres.Result as NodeReactionData).Ry = obj[1];
        (nres.Result as NodeReactionData).Rz = obj[2];
        (nres.Result as NodeReactionData).Rmx = obj[3];
        (nres.Result as NodeReactionData).Rmy = obj[4];
        (nres.Result as NodeReactionData).Rmz = obj[5];
        tableSource.Add(nres);
      } // next

      // The whole row list becomes the DataContext of the reaction table control, which goes after
      // the header.
      NodeReactionDataPresent rpd = new NodeReactionDataPresent();
      rpd.DataContext = tableSource;
      document.Add(rpd);
    }

    public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
    {
      // Starts at the X support force, so an ident that matches no case still adds that item.
      // Matching is exact and case-sensitive.
      DangerousItem di = DangerousItem.NodeSupportForce;
      switch (resultsProperty.IdentString)
      {
        case "Rx":
          di = DangerousItem.NodeSupportForce;
          break;
        case "Ry":
          di = DangerousItem.NodeSupportForceY;
          break;
        case "Rz":
          di = DangerousItem.NodeSupportForceZ;
          break;
        case "Rmx":
          di = DangerousItem.NodeSupportMomentX;
          break;
        case "Rmy":
          di = DangerousItem.NodeSupportMomentY;
          break;
        case "Rmz":
          di = DangerousItem.NodeSupportMomentZ;
          break;
      }
      setup.Add(di);
    }

    public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
    {
      // The report always requests all six reaction components.
      setup.Add(DangerousItem.NodeSupportForce);
      setup.Add(DangerousItem.NodeSupportForceY);
      setup.Add(DangerousItem.NodeSupportForceZ);
      setup.Add(DangerousItem.NodeSupportMomentX);
      setup.Add(DangerousItem.NodeSupportMomentY);
      setup.Add(DangerousItem.NodeSupportMomentZ);

    }

    #region Brief Report
    #region Summary of Results

    public void GetHeaderTableHtml(StringBuilder sb, GALVENO.Services.Common.IServiceInputParam serviceInputParam, CultureInfo cultureInfo, IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
    {

    }
    public IEnumerable<TableColumnDefinition> GetBriefColumnDefinition(CultureInfo cultureInfo, bool p)
    {
      return null;
    }


    #endregion
    #endregion
  }
}
