/*
 * Builds the materials chapter of an EC2 HTML report from the shared physicalParameters list. It
 * adds a heading, then concrete, reinforcement, prestressing-steel and structural-steel sections
 * in that fixed order. Each section method filters the list by type, drops duplicates with a
 * type-specific comparer, wraps each material in a view model formatted with the culture field,
 * and adds a table. Reinforcement and tendons are split by UserDiagram: materials without a user
 * diagram go into a table, followed by a nonconformity table when any of them uses an
 * inclined-branch diagram. Each material with a user diagram is rendered as its own diagram
 * picture.
 */
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Globalization;
using CI.Geometry2D;
using GALVENO.UI.StructModel.Libraries.Material.Html.EC2;
using GALVENO.UI.Common.HtmlProtocol;
using DRDModeler.Report.HtmlReport.Chapters;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using DRDModeler.DRDPlugIn;

namespace DRDModeler.Report.HtmlReport.EC2
{
    public class ChapterMaterialsEc2 : ProtocolChapterDRD
    {
				/// <summary>
				/// Captured once, when the chapter is constructed; every view model and column
				/// definition uses it, while the diagram pictures read CultureInfo.CurrentUICulture
				/// at render time instead.
				/// </summary>
				private CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
        public ChapterMaterialsEc2(DRDesignReportModel model, IList<PhysicalParameter> physicalParameters) : base(model, physicalParameters)
        {
        }

        /// <summary>
        /// The order of the calls below is the order the sections appear in the report. When
        /// physicalParameters is null, the chapter gets neither its heading nor any section.
        /// </summary>
        protected override void SetItemSource()
        {
            if (this.physicalParameters == null)
                return;

            AddChapterDestription(string.Format("{0}", Properties.Resources.Materials), 1);
            ConcreteTable();
            ReinforcementTable();
            PreStressSteelTable();
            SteelTable();
        }

        private void ConcreteTable()
        {
          if (physicalParameters.Any(x => x is MaterialDiagramConcreteULSEc2))
          {
              // Equality is decided by ConcreteComparer, so of several parameters it treats as
              // equal, Distinct keeps the first one met.
              var materialConcretes = physicalParameters.Where(m => m is MaterialDiagramConcreteULSEc2).Select(y => y as MaterialDiagramConcreteULSEc2).Distinct(new ConcreteComparer());
              var arr = new List<DRMaterialConcreteEc2VM>();
              foreach (MaterialDiagramConcreteULS item in materialConcretes)
              {
                  // The SLS counterpart is matched by OperationId; when none exists, sls is null
                  // and the view model is built from the ULS data alone.
                  var sls = physicalParameters.OfType<MaterialDiagramConcreteSLSEc2>().FirstOrDefault(c => c.OperationId == item.OperationId);
                  var drconc = new DRMaterialConcreteEc2VM(item as MaterialDiagramConcreteULSEc2, sls, culture);                  
                  arr.Add(drconc);
              }

              // arr is created just above, so it is never null; only the count decides whether the
              // table is added.
              if (arr != null && arr.Count > 0)
              {
                  AddTable(new SimpleTable(arr, DRMaterialConcreteEc2VM.GetMaterialConcreteEc2ColDef(culture)), Properties.Resources.Concrete, false, model.Data.MainData.ReportSetup.Explanation, false, 4);
              }
          }
        }

        private void ReinforcementTable()
        {            
            if (physicalParameters.Any(x => x is MaterialDiagramReinfSteelULSEc2))
            {   
                // Keeps only materials with UserDiagram false. The query is lazy, so each
                // enumeration (the two Any calls and the table) re-runs the filter and Distinct
                // and builds new view models.
                var reinforcements = physicalParameters.Where(m => m is MaterialDiagramReinfSteelULSEc2 && ((m as MaterialDiagramReinfSteelULSEc2) is MaterialDiagramReinfSteelULS ReinforcSteelULS) && !ReinforcSteelULS.UserDiagram).Select(y => y as MaterialDiagramReinfSteelULSEc2).Distinct(new ReinforcementComparer()).Select(x => new DRMaterialReinforcementEc2VM(x as MaterialDiagramReinfSteelULSEc2, culture));
                // The complement of the query above: materials with UserDiagram true, which are
                // shown as pictures rather than in the table.
                var reinforcementDefault = physicalParameters.Where(m => m is MaterialDiagramReinfSteelULSEc2 && ((m as MaterialDiagramReinfSteelULSEc2) is MaterialDiagramReinfSteelULS ReinforcSteelULS) && ReinforcSteelULS.UserDiagram).Select(y => y as MaterialDiagramReinfSteelULSEc2).Distinct(new ReinforcementComparer()).Select(x => new DRMaterialReinforcementEc2VM(x as MaterialDiagramReinfSteelULSEc2, culture));
                // Checked only over the non-user materials; a user diagram never triggers the
                // inclined-branch nonconformity here.
                bool existsInclinedBranch = reinforcements.Any(x => x.DiagrmaType == GALVENO.StructModel.Libraries.Material.ReinfDiagramType.InclinedBranch);
                if (reinforcements != null && reinforcements.Any())
                {
                    AddTable(new SimpleTable(reinforcements, DRMaterialReinforcementEc2VM.GetMaterialReinfENColDef(culture)), Properties.Resources.Reinforcement, false, model.Data.MainData.ReportSetup.Explanation, false, 4);

                    // The list holds exactly one issue, and it is reported only when
                    // existsInclinedBranch is true.
                    IList<INonConformity> nonConformities = new List<INonConformity>();
                    nonConformities.Add(new IssueDiagramInclinedBranch().GetNonConformity());
                
                    if (existsInclinedBranch)
                    {
                        var nonformity = new NonConformityDRD(nonConformities, new string[0]);
                        // The nonconformity setup is taken from the first entry of MainData.Items,
                        // made the editor's current item; when SetActualDRDesignItem returns null,
                        // no nonconformity table is written.
                        var data = model.Data.MainData.Items.Values.FirstOrDefault();
                        var item = model.Editor.SetActualDRDesignItem(data.Header.ItemID, model.Data.MainData);
                        
                        if (item != null)
                        {
                            var setup = item.DRDesignModel2D.Nonconformities.NonConformitySetup;

                            var tablenonformity = ProtocolHelpersCs.WriteNonconformityTable(nonformity, setup);

                            if (tablenonformity != null)
                            {
                                AddText(tablenonformity.ToString(), Properties.Resources.Nonconformities, false, -1, 4);
                            }
                        }                   
                    }

                }
              
                // Runs even when the table above was skipped, so a report holding only
                // user-diagram reinforcement still shows the diagrams.
                if (reinforcementDefault != null && reinforcementDefault.Any())
                {   
                    foreach (var item in reinforcementDefault)
                    {
                        // The polyline of the user diagram is drawn with a scale of 0.6 against
                        // OutputDir; an empty HTML result is silently skipped.
                        var htmldiagram = new MaterialsDiagramUserPicture(item.Diagram.CreatePolyline(), this.model.OutputDir, 0.6).ToHtmlString(CultureInfo.CurrentUICulture);
                        if(!string.IsNullOrEmpty(htmldiagram))
                            AddText(htmldiagram, Properties.Resources.Reinforcement + " - " + item.Name, false, -1, 4);                        
                    }
                }
            }
        }

        private void PreStressSteelTable()
        {
            if (physicalParameters.Any(x => x is MaterialDiagramPrestressSteelULSEc2))
            {             
                // Despite the name, this holds the tendons whose UserDiagram is true, that is, the
                // ones drawn as pictures. ToList materializes both lists once, so the view models
                // here are built a single time.
                var materialPreStressSteelDefaultEc2 = physicalParameters.Where(m => m is MaterialDiagramPrestressSteelULSEc2 && ((m as MaterialDiagramPrestressSteelULSEc2) is MaterialDiagramPrestressSteelULS PrestressSteelULS) && PrestressSteelULS.UserDiagram).Select(y => y as MaterialDiagramPrestressSteelULSEc2).Distinct(new PreStressSteelComparer()).Select(x => new DRMaterialPreStressSteelEc2VM(x as MaterialDiagramPrestressSteelULSEc2, culture)).ToList();
                var materialPreStressSteelEc2 = physicalParameters.Where(m => m is MaterialDiagramPrestressSteelULSEc2 && ((m as MaterialDiagramPrestressSteelULSEc2) is MaterialDiagramPrestressSteelULS PrestressSteelULS) && !PrestressSteelULS.UserDiagram).Select(y => y as MaterialDiagramPrestressSteelULSEc2).Distinct(new PreStressSteelComparer()).Select(x => new DRMaterialPreStressSteelEc2VM(x as MaterialDiagramPrestressSteelULSEc2, culture)).ToList();
                // As with reinforcement, only tendons without a user diagram are checked for the
                // inclined-branch type.
                bool existsInclinedBranch = materialPreStressSteelEc2.Any(x => x.DiagrmaType == GALVENO.StructModel.Libraries.Material.ReinfDiagramType.InclinedBranch);
                if (materialPreStressSteelEc2 != null && materialPreStressSteelEc2.Count > 0)
                {
                    AddTable(new SimpleTable(materialPreStressSteelEc2, DRMaterialPreStressSteelEc2VM.GetMaterialReinfENColDef(culture)), Properties.Resources.Tendons, false, model.Data.MainData.ReportSetup.Explanation, false, 4);

                    IList<INonConformity> nonConformities = new List<INonConformity>();
                    // Uses the prestress-specific inclined-branch issue; the rest of the
                    // nonconformity path matches the reinforcement section.
                    nonConformities.Add(new IssuePrestressDiagramInclinedBranch().GetNonConformity());

                    if (existsInclinedBranch)
                    {
                        var nonformity = new NonConformityDRD(nonConformities, new string[0]);
                        var data = model.Data.MainData.Items.Values.FirstOrDefault();
                        var item = model.Editor.SetActualDRDesignItem(data.Header.ItemID, model.Data.MainData);

                        if (item != null)
                        {
                            var setup = item.DRDesignModel2D.Nonconformities.NonConformitySetup;

                            var tablenonformity = ProtocolHelpersCs.WriteNonconformityTable(nonformity, setup);

                            if (tablenonformity != null)
                            {
                                AddText(tablenonformity.ToString(), Properties.Resources.Nonconformities, false, -1, 4);
                            }
                        }
                    }

                }
                if (materialPreStressSteelDefaultEc2 != null && materialPreStressSteelDefaultEc2.Count > 0)
                {
                    foreach (var item in materialPreStressSteelDefaultEc2)
                    {
                        // Same picture path as for reinforcement, but drawn at 0.4 instead of 0.6.
                        var htmldiagram = new MaterialsDiagramUserPicture(item.Diagram.CreatePolyline(), this.model.OutputDir, 0.4).ToHtmlString(CultureInfo.CurrentUICulture);
                        if (!string.IsNullOrEmpty(htmldiagram))
                            AddText(htmldiagram, Properties.Resources.Tendons + " - " + item.Name, false, -1, 4);
                    }
                }
            } 
        }

        private void SteelTable()
        {
            if (physicalParameters.Any(x => x is MaterialDiagramSteel))
            {                
                // Structural steel has no UserDiagram split, so every MaterialDiagramSteel
                // surviving SteelComparer's Distinct appears in the one table, and no
                // nonconformity or picture is added.
                var materialSteels = physicalParameters.Where(m => m is MaterialDiagramSteel).Select(y => y as MaterialDiagramSteel).Distinct(new SteelComparer()).Select(x => new DRMaterialSteelEc2VM(x, culture));
                if (materialSteels != null && materialSteels.Any())
                {
                    AddTable(new SimpleTable(materialSteels, DRMaterialSteelEc2VM.GetMaterialSteelENColDef(culture)), Properties.Resources.Steel, false, model.Data.MainData.ReportSetup.Explanation, false, 4);
                }
            }
        }
    }
}
