/*
 * Builds the Materials chapter of an ACI design report from the physical parameters passed in.
 * SetItemSource adds a level-1 heading and then the concrete, reinforcement and steel sections, in
 * that order. Each section first checks for its material type, removes duplicates with a comparer,
 * and wraps each diagram in a view model formatted with the culture captured at construction.
 * Reinforcement is split into two groups: code-defined diagrams go into a table, and user-defined
 * diagrams are each drawn as a picture.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.ReportTools.ProtocolChapter;
using DRDModeler.Report.HtmlReport.Chapters;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity.Issues;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;


namespace DRDModeler.Report.HtmlReport.ACI
{
  public class ChapterMaterialsACI : ProtocolChapterDRD
  {
    /// <summary>
    /// Captured once, when the instance is created. It is used for the view models and column
    /// definitions, while the user diagram pictures are formatted with the culture current when
    /// they are drawn.
    /// </summary>
    private CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

    public ChapterMaterialsACI(DRDesignReportModel model, System.Collections.Generic.IList<SyneLin.DRDesign.PhysicalParameter> physicalParameters)
      : base(model, physicalParameters)
    {

    }

    protected override void SetItemSource()
    {
      // With no parameters the chapter stays empty, and not even the heading is added.
      if (this.physicalParameters == null)
      {
        return;
      }

      this.AddChapterDestription(string.Format("{0}", DRDModeler.Properties.Resources.Materials), 1);

      // Called after the heading, so the sections are appended below it in this order.
      this.ConcreteTable();
      this.ReinforcementTable();
      this.SteelTable();
    }
    private void ConcreteTable()
    {
      if (this.physicalParameters.Any(x => x is SyneLin.DRDesign.MaterialDiagramConcreteULSACI))
      {
        // Only ULS concrete of the ACI type is listed, and ConcreteComparer decides which entries
        // count as duplicates.
        IEnumerable<SyneLin.DRDesign.MaterialDiagramConcreteULS> listULS = this.physicalParameters.Where(m => m is SyneLin.DRDesign.MaterialDiagramConcreteULSACI).Select(y => y as SyneLin.DRDesign.MaterialDiagramConcreteULSACI).Distinct(new ConcreteComparer());
        System.Collections.Generic.List<GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialConcreteACIVM> diagrams = new System.Collections.Generic.List<GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialConcreteACIVM>();

        foreach (var item in listULS)
        {
          // Pairs each ULS diagram with the first ACI SLS concrete diagram that has the same
          // OperationId. The pair's SLS side is null when no such diagram exists.
          SyneLin.DRDesign.MaterialDiagramConcreteSLSACI slsMaterialConcreteAci = physicalParameters.OfType<SyneLin.DRDesign.MaterialDiagramConcreteSLSACI>().FirstOrDefault(c => c.OperationId == item.OperationId);

          diagrams.Add(new GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialConcreteACIVM(item as SyneLin.DRDesign.MaterialDiagramConcreteULSACI, slsMaterialConcreteAci, this.culture));
        }

        // The table is added only when at least one row was built.
        if (diagrams != null && diagrams.Count > 0)
        {
          this.AddTable(new SimpleTable(diagrams, GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialConcreteACIVM.GetMaterialConcreteColDef(this.culture)), DRDModeler.Properties.Resources.Concrete, false, this.model.Data.MainData.ReportSetup.Explanation, false, 4);
        }
      }
    }

    private void ReinforcementTable()
    {
      if (this.physicalParameters.Any(x => x is SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI))
      {
        // Reinforcement diagrams whose UserDiagram flag is set go here and are drawn as pictures.
        // Both queries are deferred, so they are evaluated again at each Any call and at each
        // enumeration.
        IEnumerable<GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialReinforcementACIVM> listULS = this.physicalParameters.Where(m => m is SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI && (m as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI).UserDiagram).Select(y => y as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI).Distinct(new ReinforcementComparer()).Select(x => new GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialReinforcementACIVM(x as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI, this.culture));
        //Predpis
        System.Collections.Generic.IEnumerable<GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialReinforcementACIVM> diagrams = this.physicalParameters.Where(m => m is SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI && !(m as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI).UserDiagram).Select(y => y as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI).Distinct(new ReinforcementComparer()).Select(x => new GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialReinforcementACIVM(x as SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI, this.culture));

        if (diagrams != null && diagrams.Any())
        {
          this.AddTable(new SimpleTable(diagrams, GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialReinforcementACIVM.GetMaterialReinfENColDef(this.culture)), DRDModeler.Properties.Resources.Reinforcement, false, this.model.Data.MainData.ReportSetup.Explanation, false, 4);
          new System.Collections.Generic.List<GALVENO.Services.NonConformity.INonConformity>().Add(new SyneLin.DRDesign.Nonconformity.Issues.IssueDiagramInclinedBranch().GetNonConformity());
        }

        if (listULS != null && listULS.Any())
        {
          foreach (var item in listULS)
          {
            // Each user diagram is turned into a polyline and drawn at scale 0.6 into the model's
            // output directory.
            MaterialsDiagramUserPicture mDUP = new MaterialsDiagramUserPicture(CI.Geometry2D.GeomTools2D.CreatePolyline(item.Diagram), this.model.OutputDir, 0.6);
            string sDiagramUP = mDUP.ToHtmlString(System.Globalization.CultureInfo.CurrentUICulture);

            // A picture that renders to empty HTML adds no entry. The title has the form
            // "<Reinforcement> - <diagram name>".
            if (!string.IsNullOrEmpty(sDiagramUP))
            {
              this.AddText(sDiagramUP, Properties.Resources.Reinforcement + " - " + item.Name, false, -1, 4);
            }
          }
        }
      }
    }

    private void SteelTable()
    {
      if (this.physicalParameters.Any(x => x is SyneLin.DRDesign.MaterialDiagramSteel))
      {
        // This matches every MaterialDiagramSteel, not only an ACI-specific type, and
        // SteelComparer removes the duplicates.
        IEnumerable<GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialSteelACIVM> diagrams = this.physicalParameters.Where(m => m is SyneLin.DRDesign.MaterialDiagramSteel).Select(y => y as SyneLin.DRDesign.MaterialDiagramSteel).Distinct(new SteelComparer()).Select(x => new GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialSteelACIVM(x, culture));

        if (diagrams != null && diagrams.Any())
        {
          this.AddTable(new SimpleTable(diagrams, GALVENO.UI.StructModel.Libraries.Material.Html.ACI.DRMaterialSteelACIVM.GetMaterialSteelENColDef(this.culture)), DRDModeler.Properties.Resources.Steel, false, this.model.Data.MainData.ReportSetup.Explanation, false, 4);
        }
      }
    }
  }
}
