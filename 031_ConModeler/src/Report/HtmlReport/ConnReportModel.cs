/*
 * Builds the data for a project-wide connection report. GetGriefTable walks the connections chosen
 * for the report in ascending order and makes each one active in the editor. If results are
 * missing, it runs plastic analysis and, when requested, stability analysis, then turns the
 * connection's parameters and check results into one brief table row. Rows are read from whichever
 * connection is active, so the method switches connections one at a time and reactivates the
 * original one at the end. The material lists read the project's material table. BOM counts
 * connectors per bolt assembly by activating each connection that is flagged for the report.
 */
namespace ConModeler.Report.HtmlReport
{
    using ConModeler.ConDesigner;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.Data;
    using ConModeler.Report.HtmlReport.Common;
    using ConModeler.ReportTools;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using global::Unity;
    using SyneLin.Common;
    using SyneLin.Connections.Model;
    using SyneLin.WsBase.Converters;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using SyneLin.WsService.Service;
    using PrideZa.ConnectionBasicTypes.Data;
    using PrideZa.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using ConnectionPlugIn.Data;
    using ConDataProvider.Service.BuilderUtils;
    using PrideZa.ConnectionModel;
    using Newtonsoft.Json;
    using System.Resources;
    using CI.ControlLibraryWpf.Graphics.GraphicsControl;
    using ConModeler.Print;
    using SyneLin.WsBase;
    using ConDataProvider.Base.Tools;
    using CI.GraphicModel;
    using Print.Model;
    using ConDataProvider.Base;
    public partial class ConnReportModel : ProtocolModelBase
    {
        /// <summary>
        /// Kept so that GetConnectionParameters can pass the same output directory to the
        /// per-connection report model it builds to collect bolt types.
        /// </summary>
        string outputDir = null;
        public ConnReportModel(ConnectionEditor editor, ConReportData mainData, string outputDir)
            : base(outputDir)
        {
            Data = mainData;
            this.Editor = editor;
            this.outputDir = outputDir;
        }

        public ConReportData Data { get; private set; }
        public ConnectionEditor Editor { get; private set; }

        // Brief table list
        public List<BriefReportTableRow> GetGriefTable(IWsCallback wsCallback, CancellationToken cancellationToken)
        {
            List<BriefReportTableRow> briefReportTableRow = new List<BriefReportTableRow>();
            // Captured before the loop so that the finally block can reactivate the connection
            // that was open. Guid.Empty means no connection was active, and then nothing is
            // restored.
            Guid id = this.ActualConItemId;
            List<int> conns = MainConReport.GetConnectionListForReport(Data, Editor.ActualConnectionId);
            // Sorting makes the rows follow ascending connection index, whatever order the list
            // came back in.
            conns.Sort();
            int nConn = conns.Count;
            int i = 0;
            try
            {
            for (int n = 0; n < nConn; n++)
            {
                var conn = Data.MainData.Connections[conns[n]];
                Editor.Container.Resolve<IProjItemTelemetryReporter>().Report(conn.Header.ConnectionID.ToString());
                i++;
                // Progress is reported before any work on the connection starts. With 4
                // connections the fractions are 0.25, 0.5, 0.75 and 1.0, each paired with the
                // connection name.
                wsCallback.RaiseProgress(i/(double)nConn, conn.Header.Name);
                // Cancellation is checked once per connection, so a cancel takes effect only
                // between connections. The finally block still restores the previously active
                // connection.
                cancellationToken.ThrowIfCancellationRequested();

                // Makes the connection active in the editor, and every Editor call below works on
                // the active connection, so this step must come first. A null item skips the
                // connection without adding a row.
                var item = SetActualConnItem(conn.Header.ConnectionID, Data.MainData);
                if (item != null)
                {
                    // Plastic analysis runs only when not all results are ready, so connections
                    // that are already calculated are not recomputed.
                    if (!Editor.AnalysisResultsReadyAll().Value)
                    {                      
                        Editor.PlasticAnalysis(new SyneLin.WsLib.BoolParam() { Value = true });
                    }

                    // Stability analysis needs all three conditions: buckling results requested in
                    // the report setup, buckling available for this connection, and buckling
                    // results not yet complete.
                    if (Data.MainData.ReportSetup.ResBuckling && Editor.GetBucklingAvailable().Value && !Editor.BucklingAnalysisResultsReadyAll().Value)
                    {                   
                        Editor.StabilityAnalysis(new SyneLin.WsLib.BoolParam() { Value = true });
                    }
                   
                    var resData = Editor.GetCheckResultsData();
                    // When no check results come back, the connection adds no row, so the table
                    // can have fewer rows than there are connections.
                    if (resData != null)
                    {
                        string conParam = GetConnectionParameters(item);
                        var conRes = GetConnectionResults(item, resData);
                        briefReportTableRow.Add(new BriefReportTableRow()
                        {
                            ConectionName = conn.Header.Name,
                            Parameters = conParam,
                            Results = conRes
                        });
                    }
                }
            }
            }
            finally
            {
            if (id != Guid.Empty)
            {
                SetActualConnItem(id, Data.MainData);
            }
            }

            return briefReportTableRow;
        }


        /// <summary>
        /// Builds the result lines of one brief row. Stiffness checks list the analysed member and
        /// one line per rotational and axial stiffness entry. Every other check type lists the
        /// summary checks, preceded by the lowest applied load percentage when the check is total
        /// capacity. AISC connections get a trailing design-code line in both branches.
        /// </summary>
        private List<BriefReportTableRow.RowDetail> GetConnectionResults(IConnEditorItem actItem, CheckResultsData resData)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;
            CheckStatusConverter checkConverter = new CheckStatusConverter();
            CI.Common.UnitConverters.CheckValueConverter checkConv = new CI.Common.UnitConverters.CheckValueConverter();
            CI.Common.UnitConverters.STIF_FG_AngleConverter angleConverter = new CI.Common.UnitConverters.STIF_FG_AngleConverter();
            SpecialCharactersConverter specCharConv = new SpecialCharactersConverter();
            CI.Common.UnitConverters.STIF_F_GConverter forceConverter = new CI.Common.UnitConverters.STIF_F_GConverter();
            // Converting 1.0 with the signOnly parameter gives only the unit label, which is then
            // appended after each converted stiffness value.
            string angleUnit = (string)angleConverter.Convert(1.0, typeof(string), "signOnly", null);
            string forceUnit = (string)forceConverter.Convert(1.0, typeof(string), "signOnly", null);
            List<BriefReportTableRow.RowDetail> rowData = new List<BriefReportTableRow.RowDetail>();

            if ((actItem as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
            {
                // The analysed member is the first beam flagged as bearing.
                var mainMember = (actItem as IConnectionDataRepository).DataWs.Beams.First(beam => beam.Value.IsBearing);
                rowData.Add(new BriefReportTableRow.RowDetail()
                {
                    ItemName = resources.GetString("AnalysedMemberCaption"),
                    Value = (string)specCharConv.Convert(mainMember.Value.Name, typeof(string), null, RequiredCulture)
                });
                string comName = string.Empty;
                foreach (var stiffness in resData.Stiffnesess)
                {

                    // An entry with a blank component inherits the last non-blank component name,
                    // so components A, blank, B are labelled A, A, B. The name also carries over
                    // from this loop into the axial loop.
                    comName = string.IsNullOrWhiteSpace(stiffness.Value.Component) ? comName : stiffness.Value.Component;
                    rowData.Add(new BriefReportTableRow.RowDetail()
                    {
                        ItemName = $"Sj,ini({comName}, {stiffness.Value.LoadCase})",
                        Value = $"{angleConverter.Convert(stiffness.Value.Sjini, typeof(string), null, RequiredCulture)} {angleUnit}",
                        Status = stiffness.Value.KyzClassification
                    });
                }
                foreach (var stiffness in resData.StiffnesessAxial)
                {

                    comName = string.IsNullOrWhiteSpace(stiffness.Value.Component) ? comName : stiffness.Value.Component;
                    rowData.Add(new BriefReportTableRow.RowDetail()
                    {
                        ItemName = $"Sj({comName}, {stiffness.Value.LoadCase})",
                        Value = $"{forceConverter.Convert(stiffness.Value.Kx, typeof(string), null, RequiredCulture)} {forceUnit}",
                        Status = string.Empty
                    });
                }

                if ((actItem as IConnectionDataRepository).DataWs.HeaderData.DesignCode == CodeType.AISC)
                {
                    // Produces the text AISC, a dash, then the design subcode, for example "AISC -
                    // " followed by the subcode's name.
                    string des = $"{nameof(CodeType.AISC)} - {(actItem as IConnectionDataRepository).DataWs.HeaderData.DesignSubcode.ToString()}";
                    rowData.Add(new BriefReportTableRow.RowDetail()
                    {
                        ItemName = resources.GetString("DesignCode"),
                        Value = $"{des}"
                    });
                }
            }
            else
            {
                if ((actItem as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
                {
                    double tempVal = 0;
                    foreach (var total in resData.TotalCapacity)
                    {
                        // Zero stands for "no value taken yet", so the loop keeps the smallest
                        // applied load percentage: for 80, 65 and 90 the row shows 65. With no
                        // total-capacity entries, the value stays 0.
                        if (GALVENO.Extension.IsEqual(tempVal, 0))
                        {
                            tempVal = total.Value.AppliedLoadPercentage;
                        }
                        else
                        {
                            tempVal = Math.Min(total.Value.AppliedLoadPercentage, tempVal);
                        }
                    }
                    string totCapUnit = (string)checkConv.Convert(1.0, typeof(string), "signOnly", null);


                    rowData.Add(new BriefReportTableRow.RowDetail()
                    {
                        ItemName = resources.GetString("LoadFactor"),
                        Value = $"{checkConv.Convert(tempVal, typeof(string), null, RequiredCulture)}{totCapUnit}"
                    });
                }

                foreach (var sum in resData.Summary)
                {
                    BriefReportTableRow.RowDetail rowDetail = new BriefReportTableRow.RowDetail();
                    rowDetail.ItemName = sum.Value.Name;
                    rowDetail.Value = sum.Value.UnityCheckMessage();
                    // Checks in the crippling, haunch plastic resistance, buckling, fin local
                    // buckling and material utilization contexts show an empty status. All other
                    // checks get their check status converted to text.
                    rowDetail.Status = ((sum.Value.CheckContext == SummaryCheckResData.Context.BeamCrippling || sum.Value.CheckContext == SummaryCheckResData.Context.HaunchPlasticResistance ||
                        sum.Value.CheckContext == SummaryCheckResData.Context.Buckling || sum.Value.CheckContext == SummaryCheckResData.Context.FinLocalBuckling 
                        || sum.Value.CheckContext == SummaryCheckResData.Context.MaterialUtilization)
                        ? string.Empty : (string)checkConverter.Convert(sum.Value.CheckStatus, typeof(string), null, RequiredCulture));
                    rowData.Add(rowDetail);
                }

                if ((actItem as IConnectionDataRepository).DataWs.HeaderData.DesignCode == CodeType.AISC)
                {
                    string des = $"{nameof(CodeType.AISC)} - {(actItem as IConnectionDataRepository).DataWs.HeaderData.DesignSubcode.ToString()}";
                    rowData.Add(new BriefReportTableRow.RowDetail()
                    {
                        ItemName = resources.GetString("DesignCode"),
                        Value = $"{des}",
                    });
                }
            }

            return rowData;
        }

        /// <summary>
        /// Returns an HTML fragment with a line break after each line: the distinct cross-sections,
        /// then the material name when exactly one material is used, then the distinct bolt types
        /// if there are any, then the analysis type.
        /// </summary>
        private string GetConnectionParameters(IConnEditorItem actItem)
        {
            SpecialCharactersConverter specCharConv = new SpecialCharactersConverter();
            StringBuilder mat = new StringBuilder();
            List<int> usedMat = new List<int>();
            bool matFirst = true;
            foreach (var beam in actItem.ConnectionModel.Beams)
            {
                // A beam's material is taken from the first component of its cross-section. Each
                // material id is listed once, in beam order, separated by commas.
                if (!usedMat.Contains(beam.Value.CrossSection.Components.Items[0].Material.Id))
                {
                    if (matFirst)
                    {
                        mat.Append((string)specCharConv.Convert(beam.Value.CrossSection.Components.Items[0].Material.Name, typeof(string), null, RequiredCulture));
                        matFirst = false;
                    }
                    else
                    {
                        mat.Append($", {(string)specCharConv.Convert(beam.Value.CrossSection.Components.Items[0].Material.Name, typeof(string), null, RequiredCulture)}");
                    }
                    usedMat.Add(beam.Value.CrossSection.Components.Items[0].Material.Id);
                }
            }

            StringBuilder csL = new StringBuilder();// -   HEA 180 ocel (steel) | HEA140 (concrete)
            List<int> usedSecLib = new List<int>();
            bool csFirst = true;
            // With more than one material, each section name gets its material in parentheses, and
            // the separate material line is left out further down.
            bool multipleCsMat = usedMat.Count > 1;
            foreach (var beam in actItem.ConnectionModel.Beams)
            {
                if (!usedSecLib.Contains(beam.Value.CrossSection.Id))
                {
                    string name = (string)specCharConv.Convert(beam.Value.CrossSection.Name, typeof(string), null, RequiredCulture);

                    if (multipleCsMat)
                    {
                        string materialName = (string)specCharConv.Convert(beam.Value.CrossSection.Components.Items[0].Material.Name, typeof(string), null, RequiredCulture);
                        if (csFirst)
                        {
                            csL.AppendFormat("{0}({1})", name, materialName);
                            csFirst = false;
                        }
                        else
                        {
                            csL.AppendFormat(", {0}({1})", name, materialName);
                        }
                    }
                    else
                    {
                        if (csFirst)
                        {
                            csL.Append(name);
                            csFirst = false;
                        }
                        else
                        {
                            csL.AppendFormat(", {0}", name);
                        }
                    }
                    usedSecLib.Add(beam.Value.CrossSection.Id);
                }
            }

            StringBuilder boltTypes = new StringBuilder();
            List<string> usedBoltTypes = new List<string>();
            bool boltFirst = true;
            // Bolt types come from the bill of materials of a per-connection report model built
            // with a BOM-only setup. Each type string is listed once, in the order first met.
            ConnItemReportModel model = new ConnItemReportModel(actItem, ReportSetupData.CreateBOMReportSetup(), outputDir, false);
            foreach (var boltItem in model.BOMItems)
            {
                foreach (var bt in boltItem.Bolts)
                {
                    if (!usedBoltTypes.Contains(bt.Type))
                    {
                        if (boltFirst)
                        {
                            boltTypes.Append(bt.Type);
                            boltFirst = false;
                        }
                        else
                        {
                            boltTypes.AppendFormat(", {0}", bt.Type);
                        }
                        usedBoltTypes.Add(bt.Type);
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(csL.ToString());
            sb.Append("<br/>");
            if (usedMat.Count == 1)
            {
                sb.Append(mat.ToString());
                sb.Append("<br/>");
            }
            if (usedBoltTypes.Any())
            {
                sb.Append(boltTypes.ToString());
                sb.Append("<br/>");
            }

            ResourceManager resources = Properties.Resources.ResourceManager;
            // Stress-strain is the fallback label for any check type other than stiffness, maximum
            // capacity or total capacity.
            string analysisType = resources.GetString("AnalysisType_StresStrain");
            if ((actItem as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
            {
                analysisType = resources.GetString("AnalysisType_Stiffness");
            }
            else if ((actItem as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MaximumCapacity)
            {
                analysisType = resources.GetString("AnalysisType_MaxCapacity");
            }
            else if ((actItem as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
            {
                analysisType = resources.GetString("AnalysisType_TotalCapacity");
            }
            sb.Append(analysisType);
            sb.Append("<br/>");

            return sb.ToString();
        }

        /// <summary>
        /// Callers treat a null return as a connection that could not be activated and skip it.
        /// </summary>
        public IConnEditorItem SetActualConnItem(Guid id, ConDataContract data)
        {
            return ConnectionEditorTools.SetActualConnItem(Editor, id, data);
        }

        public Guid ActualConItemId
        {
            get
            {
                var actConn = this.Editor.ActualConnection;
                // Returns Guid.Empty when the editor has no active connection. GetGriefTable
                // relies on this to decide whether to restore one.
                return actConn != null ? (actConn as IConnectionDataRepository).DataWs.HeaderData.ConnectionID : Guid.Empty;
            }
        }

        public IList<string> MaterialsSteel
        {
            get
            {
                List<string> materials = new List<string>();
                // Returns an empty list when the project has no material table; otherwise it
                // returns the steel material names in table order.
                if (Data.MainData.Material == null)
                {
                    return materials;
                }

                foreach (var mat in Data.MainData.Material)
                {
                    if (mat.Value.IdMprl.Type == MaterialType.Steel)
                    {
                        materials.Add(mat.Value.ReadName());
                    }
                }
                return materials;
            }
        }

        public IList<string> MaterialsConcrete
        {
            get
            {
                List<string> materials = new List<string>();
                if (Data.MainData.Material == null)
                {
                    // Same empty-list rule as the steel list, filtered to concrete.
                    return materials;
                }
                foreach (var mat in Data.MainData.Material)
                {
                    if (mat.Value.IdMprl.Type == MaterialType.Concrete)
                    {
                        materials.Add(mat.Value.ReadName());
                    }
                }
                return materials;
            }
        }

        public BOMData BOM
        {
            get
            {
                BOMData bom = new BOMData();
                IDictionary<string, BOMData.BoltData> bolts = new Dictionary<string, BOMData.BoltData>();
                // Seeds one zero-count entry per distinct bolt assembly name, so assemblies that
                // no reported connection uses still appear with count 0, and duplicate names merge
                // into one entry.
                foreach (var boltAss in Data.MainData.BoltAssembly)
                {
                    if (!bolts.ContainsKey(boltAss.Value.GetName()))
                    {
                        BOMData.BoltData boltData = new BOMData.BoltData() { Type = boltAss.Value.GetName(), Count = 0 };
                        bolts.Add(boltAss.Value.GetName(), boltData);
                    }
                }
                foreach (var conn in Data.MainData.Connections.Values)
                {
                    if (conn.Header.IsReportON)
                    {
                        // Reading this property changes the editor's active connection: each
                        // connection with reporting switched on is activated in turn, and the last
                        // one stays active.
                        var item = SetActualConnItem(conn.Header.ConnectionID, Data.MainData);

                        if (item != null)
                        {
                            foreach (var connector in item.ConnectionModel.AllConnectors)
                            {
                                BOMData.BoltData data = null;
                                // Each connector adds one to the count of its assembly. Connectors
                                // whose assembly name is not in the table are not counted.
                                if (bolts.TryGetValue(connector.Value.Properties.BoltAssemblyName, out data))
                                {
                                    data.Count++;
                                }
                            }
                        }
                    }
                }

                bom.Bolts = bolts.Values.ToList();

                return bom;
            }
        }
    }
}
