/*
 * Collects bill-of-material data for the HTML report. The constructor builds a BillOfMaterial from
 * the structural model and the optional selection, hands its steel, concrete-group,
 * concrete-summary and 2D collections to a BillOfMaterialVM, and records whether any rib was
 * found. The view model is built once, in the constructor, and every internal getter reads from
 * it, so the table writer gets lists, summary records and price data without further calculation.
 */
using System.Collections.Generic;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.StructModel;
using GALVENO.StructModel.ReportingModel.BOM;
using GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM;
using GALVENO.UI.StructModel.Properties;
using GALVENO.UI.Services.BillOfMaterial;
using GALVENO.Services.Common;
using GALVENO.UI.Services.BillOfMaterial.Document;
using GALVENO.UI.Common.HtmlProtocol;
using CI.ProjectData;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Resources;
using PrideZa.ReportTools.Helpers;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using System.ComponentModel.DataAnnotations;
using GALVENO.Graph2D.Scene;
using PrideZa.BasicTypes;
using GALVENO.UI.StructModel.Common;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM
{
    /// <summary>
    /// Class represents model for bill of material html table
    /// </summary>
    public class BOMReportModel : ProtocolModelBase
    {
        private IStructuralModel structModel;
        private BillOfMaterialVM bomVM;

        #region Constructors

        /// <summary>
        /// printPrice becomes PrintBOMPrice, which decides whether the price table is written;
        /// selection defaults to null and is passed straight to BillOfMaterial.
        /// </summary>
        public BOMReportModel(IStructuralModel structModel, string outputDir, bool printPrice,
            IEnumerable<IModelItem> selection = null)
            : base(outputDir)
        {
            PrintBOMPrice = printPrice;
            this.structModel = structModel;

            var billOfMaterial = new BillOfMaterial(structModel, selection);

            this.bomVM = new BillOfMaterialVM(
                billOfMaterial.DesignMembersBOMSteelCss,
                billOfMaterial.DesignGroupsBOMConcrete,
                billOfMaterial.DesignGroupsBOMConcreteForSummary,
                billOfMaterial.DesignMembersBOM2D);

            // The rib flag is copied here so IsAnyRibInBOM can answer later without keeping the
            // BillOfMaterial instance, which is only a local of this constructor.
            this.isAnyRib = billOfMaterial.IsAnyRib;
        } 

        #endregion  Constructors

        public bool PrintBOMPrice { get; set; }

        internal IList<BOMRecord> GetBOMForConcreteGroups()
        {
            return this.bomVM.BomConcrete;
        }

        internal IList<BOMRecord> GetBOMForConcrete2DMembers()
        {
            return this.bomVM.Bom2D;
        }
        
        internal IList<BOMRecord> GetBOMForSteelMembers()
        {
            return this.bomVM.BomSteel;
        }

        /// <summary>
        /// Each summary getter wraps its single summation record in a new one-element list so the
        /// writer can render it as a one-row table; the list holds that one entry even when no
        /// members of that kind exist.
        /// </summary>
        internal List<BOMRecord> GetBOMSummaryConcrete()
        {
            return new List<BOMRecord>() { this.bomVM.SummationConcrete };
        }

        internal List<BOMRecord> GetBOMSummarySteel()
        {
            return new List<BOMRecord>() { this.bomVM.SummationSteel };
        }

        internal List<BOMRecord> GetBOMSummary2D()
        {
            return new List<BOMRecord>() { this.bomVM.Summation2D };
        }

        internal List<PriceTableItem> GetPriceTableModel()
        {
            return this.bomVM.GetPriceTableData();
        }
        private bool isAnyRib;
        internal bool IsAnyRibInBOM()
        {
            return this.isAnyRib;
        }
    }
}
