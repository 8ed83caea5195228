/*
 * Serves connection results and project archives for the connection data provider. Nearly every
 * method resolves the shared IConnectionEditor from the Unity container and makes one connection
 * current through ConnectionEditorTools.SetActualConnItem before asking the returned item for
 * anything, so the item's answers depend on that selection step. Several entry points call
 * InputOutputManager.ReadData before walking myModel.Data.Connections in key order. The usual
 * calculation order is CreateNasFiles, then the external FEM solver, then EvaluateOutputFiles, and
 * after that the result readers. Result objects are returned as camel-case JSON, as XML or as an
 * HTML protocol, and the archive methods pack or unpack the whole projectWorkingDir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;

using System.ServiceModel;
using System.ServiceModel.Description;

using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using SyneLin.Common;

using SyneLin.WsLib;

using W2D = CI.Geometry2D.GraphicPrimitives;

using SyneLin.WsBase.DataProvider;


using ConModeler.Data;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract;
using CI.ReportTools;
using CI.ReportTools.Settings;
using System.Reflection;
using System.ComponentModel;
using GALVENO.ArchiveTools;

using SyneLin.OpenModel.Material;
using ConModeler.ConnectionPlugIn.InputOutput;
using SyneLin.WsLibCssService;

using Unity;
using Unity.Resolution;

using ConModeler.ConnectionPlugIn.Templates;
using System.Text;
using PrideZa.FemSolverAbstraction.Model;
using GALVENO.Services.NonConformity;
using System.Threading;
using CI.Math;
using SyneLin.OpenModel.Connection;

namespace ConModeler.DataProviderService
{
    public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>,
        IConDataService
    {
        #region IConDataProviderService Members

        public List<WsDataRecord> ApplySimpleTemplateProject(Guid connectionId, string templateFilePath, TemplateSetting setting, int mainMember, List<int> attachedMembers)
        {
            ConnEditorItem editor = null;
            // The editor is resolved from the container and cast with as, so a resolution that is
            // not a ConnectionEditor leaves ed null, and SetActualConnItem then receives null.
            ConnectionEditor ed = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;

            // With an empty id the first connection in dictionary enumeration order is used, and
            // connectionId is overwritten so that the member filter below looks up that same
            // connection; First throws InvalidOperationException when there are no connections.
            if (connectionId == Guid.Empty) // ApplySimpleTemplate is called from test - there is done no nc
            {
                ConnData conn = myModel.Data.Connections.Values.First();
                connectionId = conn.Header.ConnectionID;
                editor = ConnectionEditorTools.SetActualConnItem(ed, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
            }
            else
            {
                editor = ConnectionEditorTools.SetActualConnItem(ed, connectionId, myModel.Data) as ConnEditorItem;
            }

            // get attached members of connection
            attachedMembers = myModel.Data.Connections
                .Where(c => c.Value.Header.ConnectionID == connectionId)
                .OrderBy(v => v.Key).Select(v => v.Value).ToList()[0].Beams
                .Where(v => attachedMembers.Contains(v.Key))
                .Select(v => v.Key).ToList();

            // Any template record produced by the editor item is passed straight back to the
            // caller.
            return (editor.ApplySimpleTemplate(templateFilePath, setting, mainMember, attachedMembers));
        }

        /// <summary>
        /// Creates the solver input files for the plastic analysis of the connection
        /// </summary>
        /// <param name="connectionId">Calculation item Id</param>
        public IEnumerable<CalculationInput> CreateNasFiles(Guid connectionId, CancellationToken cancellationToken)
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            ConnectionEditor ed2 = ed as ConnectionEditor;

            // Input data is read before the connection is selected and regenerated, so the solver
            // files are built from the current inputs.
            ed2.InputOutputManager.ReadData();

            ConnEditorItem editor = (ConnEditorItem)ConnectionEditorTools.SetActualConnItem(ed2, connectionId, myModel.Data);

            // The connection is fully regenerated first, so that the generated solver files
            // describe the current geometry.
            editor.FullRegenerateConnection();

            List<GALVENO.K2Solver.FemSolverServiceTask> resultList;
            List<CalculationInput> calcInputList = null;

            // When PlasticAnalysisNasFile returns false, the method returns null and not an empty
            // list, so callers must check for null.
            if (editor.PlasticAnalysisNasFile(out resultList, cancellationToken))
            {
                calcInputList = new List<CalculationInput>();
                foreach(GALVENO.K2Solver.FemSolverServiceTask result in resultList)
                {
                    // One CalculationInput is built for each solver task. All of them carry the
                    // same CalcItemId and differ in LoadCaseId, which is how EvaluateOutputFiles
                    // can later match outputs back to this connection.
                    var calcInput = new CalculationInput()
                    {
                        CalcMetadata = new CalcMetadata()
                    };

                    calcInput.CalcMetadata.LoadCaseId = result.CalcCaseId.ToString();
                    calcInput.CalcMetadata.CalcItemId = connectionId.ToString();
                    // The stream is opened read-only and is not disposed here, so the consumer of
                    // the returned inputs owns it and must close it to release the file.
                    calcInput.InputFile = new FileStream(result.SolverInputFile, FileMode.Open, FileAccess.Read);

                    calcInputList.Add(calcInput);
                }
            }

            return calcInputList;
        }

        /// <summary>
        /// Processes the output files received from the FemSolver
        /// each OutputFile corresponds to one subtask of the ConnectionTask assigned
        /// to the particular calculation item
        /// </summary>
        /// <param name="connectionId">Calculation item Id</param>
        /// <param name="outputFiles">Assigned output files of the FemSolver</param>
        public void EvaluateOutputFiles(Guid connectionId, IEnumerable<CalculationOutput> outputFiles)
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            // The same connection must be made current here as in CreateNasFiles, because
            // EvaluateResults stores the outputs on whichever item is selected.
            ConnEditorItem editor = (ConnEditorItem)ConnectionEditorTools.SetActualConnItem((ConnectionEditor)ed, connectionId, myModel.Data);

            editor.EvaluateResults(outputFiles);
        }
        /// <summary>
        /// Method prepares data for reporting
        /// </summary>
        public CalculateAllResult PrepareForCreateReport()
        {
            // The returned object is created empty and nothing fills it. What matters is the side
            // effect of regenerating every connection below.
            CalculateAllResult ret = new CalculateAllResult();

            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            ConnectionEditor editor = ed as ConnectionEditor;

            editor.InputOutputManager.ReadData();

            // Connections are taken in key order, so each connection is regenerated exactly once,
            // in a repeatable sequence.
            foreach (ConnData conn in myModel.Data.Connections.OrderBy(v => v.Key).Select(v => v.Value).ToList())
            {
                ConnEditorItem cEd = (ConnEditorItem)ConnectionEditorTools.SetActualConnItem(editor, conn.Header.ConnectionID, myModel.Data);

                cEd.FullRegenerateConnection();
            }
            return ret;

        }

        public void GetModel(Guid connectionId, out SyneLin.Connections.Model.IConnectionModel model, out IConnectionEditorContext context, int maskId = 0)
        {
            // An empty id falls back to the first connection, and First throws when the model has
            // no connections.
            if (connectionId == Guid.Empty) // GetModel is called from test - there is done no nc
                connectionId = myModel.Data.Connections.First().Value.Header.ConnectionID;
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            ConnectionEditor editor = ed as ConnectionEditor;
            ConnEditorItem item = (ConnEditorItem)ConnectionEditorTools.SetActualConnItem((ConnectionEditor)ed, connectionId, myModel.Data);
            // Regeneration happens before the model is read, so the returned model reflects the
            // current inputs. The context is taken from the editor afterwards and belongs to the
            // connection that is now current.
            item.FullRegenerateConnection();

            model = item.ConnectionModel;
            context = editor.ActualContext;
        }
        public SyneLin.WsLib.StringParam GetSummaryResults()
        {
            // GetResultDataObj reads the input data and gathers the results of every connection,
            // so this call can be as slow as the XML variant.
            ConnectionResultsData res = GetResultDataObj();

               JsonSerializerSettings jsSettings = new JsonSerializerSettings();
               // The camel-case resolver turns property names such as CheckValue into checkValue
               // in the output.
               jsSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

               // The JSON is indented, so the string is meant to be readable as well as parsed.
               var json = JsonConvert.SerializeObject(res, Newtonsoft.Json.Formatting.Indented, jsSettings);

            return new SyneLin.WsLib.StringParam() { Value = json };
        }

        public StringParam GetEasyProtocol()
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            ConnectionEditor editor = ed as ConnectionEditor;

            // Input data is read once here, before any connection is selected in the loop.
            editor.InputOutputManager.ReadData();

            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">");

            sb.AppendLine("<head>");
            sb.AppendLine("<meta charset=\"utf-8\" />");
            sb.AppendLine("<title></title>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");

            // Connections are listed in key order, so each one gets its own section with an h1
            // heading carrying its model name, in a stable sequence.
            var listConnData = myModel.Data.Connections.OrderBy(v => v.Key).Select(v => v.Value).ToList();

            // One CheckSetupData instance is created once and shared by every connection in the
            // loop.
            CheckSetupData csd = new CheckSetupData();

            foreach (ConnData conn in listConnData)
            {
                ConnEditorItem cEd = (ConnEditorItem)ConnectionEditorTools.SetActualConnItem(editor, conn.Header.ConnectionID, myModel.Data);

                sb.AppendLine(string.Format("<h1>{0}</h1>", cEd.ConnectionModel.Name));

                CheckResultsData checkResultsData = cEd.GetCheckResultsData(csd);

                // The later tables for plates, welds, bolts and concrete blocks are nested inside
                // this test, so a connection without summary entries shows only the Missing
                // results heading, even when it has other result dictionaries.
                if (checkResultsData != null && checkResultsData.Summary != null && checkResultsData.Summary.Any())
                {
                    sb.AppendLine("<h1>Design Summary</h1>");

                    sb.AppendLine("<table>");

                    sb.AppendLine("<thead>");
                    sb.AppendLine("<tr><th>LC</th><th>Item</th><th>CheckValue</th><th>Status</th><th>Message</th></tr>");
                    sb.AppendLine("</thead>");

                    sb.AppendLine("<tbody>");

                    foreach (SummaryCheckResData item in checkResultsData.Summary.Values)
                    {
                        // Placeholders are reordered so that the load case ({4}) fills the first
                        // LC column, and the Message column is always an empty string. The check
                        // value is multiplied by CheckValRatio, and e8 formatting gives 8 decimals
                        // in exponent form; for example, 0.5 becomes 5.00000000e-001.
                        sb.AppendLine(string.Format(
                            "<tr><td>{4}</td><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>",
                            item.Name, (CheckValRatio * item.CheckValue).ToString("e8"), item.CheckStatus, "", item.LoadCaseId));
                    }

                    sb.AppendLine("</tbody>");

                    sb.AppendLine("</table>");

                    if (checkResultsData.Plates != null && checkResultsData.Plates.Any())
                    {
                        sb.AppendLine("<h1>Plates</h1>");

                        sb.AppendLine("<table>");

                        sb.AppendLine("<thead>");
                        sb.AppendLine("<tr><th>LC</th><th>Plate</th><th>MaxStrain</th><th>MaxStress</th><th>Status</th></tr>");
                        sb.AppendLine("</thead>");

                        sb.AppendLine("<tbody>");

                        foreach (PlateCheckResData item in checkResultsData.Plates.Values)
                        {
                            // Strain is multiplied by 10000 and stress by 0.000001 before
                            // formatting; for example, a MaxStress of 250000000 is printed as
                            // 2.50000000e+002.
                            sb.AppendLine(string.Format(
                                "<tr><td>{4}</td><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>",
                                item.Name, (10000 * item.MaxStrain).ToString("e8"), (0.000001 * item.MaxStress).ToString("e8"), item.CheckStatus, item.LoadCaseId));
                        }

                        sb.AppendLine("</tbody>");

                        sb.AppendLine("</table>");
                    }

                    if (checkResultsData.Welds != null && checkResultsData.Welds.Any())
                    {
                        sb.AppendLine("<h1>Welds</h1>");

                        sb.AppendLine("<table>");

                        sb.AppendLine("<thead>");
                        sb.AppendLine("<tr><th>LC</th><th>Weld</th><th>Length</th><th>MaxEquivalentStress</th><th>SigmaPerpendicular</th><th>SigmaPerpendicularResistance</th><th>Unity check stress</th></tr>");
                        sb.AppendLine("</thead>");
                        
                        sb.AppendLine("<tbody>");

                        foreach (WeldCheckResData item in checkResultsData.Welds.Values)
                        {
                            // The Weld cell joins the weld name and the joined item name with " -
                            // ". Length is printed unscaled, the three stress values are scaled by
                            // 0.000001, and the unity check is scaled by CheckValRatio in the last
                            // column.
                            sb.AppendLine(string.Format(
                                "<tr><td>{5}</td><td>{0} - {6}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{7}</td></tr>",
                                item.Name, item.Length.ToString("e8"), (0.000001 * item.MaxEquivalentStress).ToString("e8"), (0.000001 * item.SigmaPerpendicular).ToString("e8"), (0.000001 * item.SigmaPerpendicularResistance).ToString("e8"), item.LoadCaseId, item.JoinedItemName, (CheckValRatio *item.UnityCheckStress).ToString("e8")));
                        }

                        sb.AppendLine("</tbody>");

                        sb.AppendLine("</table>");
                    }

                    if (checkResultsData.Bolts != null && checkResultsData.Bolts.Any())
                    {
                        sb.AppendLine("<h1>Bolts</h1>");

                        sb.AppendLine("<table>");

                        sb.AppendLine("<thead>");
                        sb.AppendLine("<tr><th>LC</th><th>Bolt</th><th>TensionForce</th><th>ShearForce</th><th>Status</th></tr>");
                        sb.AppendLine("</thead>");

                        sb.AppendLine("<tbody>");

                        foreach (BoltCheckResData item in checkResultsData.Bolts.Values)
                        {
                            // Both forces are scaled by 0.001, so 12000 is printed as
                            // 1.20000000e+001. The last cell, under the Status header, holds
                            // CheckValRatio times MaxUnityCheck.
                            sb.AppendLine(string.Format(
                                "<tr><td>{4}</td><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>",
                                item.Name, (0.001 * item.BoltTensionForce).ToString("e8"), (0.001 * item.BoltShearForce).ToString("e8"), (CheckValRatio * item.MaxUnityCheck).ToString("e8"), item.LoadCaseId));
                        }

                        sb.AppendLine("</tbody>");

                        sb.AppendLine("</table>");
                    }

                    if (checkResultsData.ConcreteBlocks != null && checkResultsData.ConcreteBlocks.Any())
                    {
                        sb.AppendLine("<h1>Concrete block</h1>");

                        sb.AppendLine("<table>");

                        sb.AppendLine("<thead>");
                        sb.AppendLine("<tr><th>LC</th><th>Name</th><th>Aeff</th><th>AverageStress</th><th>UnityCheckStress</th><th>Status</th></tr>");
                        sb.AppendLine("</thead>");

                        sb.AppendLine("<tbody>");

                        foreach (ConcreteBlockCheckResData item in checkResultsData.ConcreteBlocks.Values)
                        {
                            // Unlike the other tables, the placeholders here run in column order,
                            // starting with the load case. Aeff is printed unscaled and the
                            // average stress is scaled by 0.000001.
                            sb.AppendLine(string.Format(
                                "<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td></tr>",
                                item.LoadCaseId, item.Name, item.Aeff.ToString("e8"), (0.000001 * item.AverageStress).ToString("e8"), (CheckValRatio * item.UnityCheckStress).ToString("e8"), item.CheckStatus));
                        }

                        sb.AppendLine("</tbody>");

                        sb.AppendLine("</table>");
                    }
                }
                else
                {
                    sb.AppendLine("<h2>Missing results</h2>");
                }
            }

            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            // The document is closed after the loop, so an empty connection list still gives a
            // valid page with an empty body.
            return new SyneLin.WsLib.StringParam() { Value = sb.ToString() };
        }

        /// <summary>
        /// Returns the results in XML structure
        /// </summary>
        public SyneLin.WsLib.StringParam GetResultData()
        {
            // The result object is serialized against the ConnectionResultsData type, which gives
            // XML, unlike the camel-case JSON of GetSummaryResults.
            StringBuilder sb = SerializeObject(GetResultDataObj(), typeof(SyneLin.OpenModel.Connection.ConnectionResultsData));

            return new SyneLin.WsLib.StringParam() { Value = sb.ToString() };
        }

        public SyneLin.OpenModel.Connection.ConProjectInfo GetProjectInfo()
        {
            // Project info is derived only from the in-memory model data, and no connection is
            // selected or regenerated.
            return DataHelpers.GetProjectInfo(myModel.Data);
        }

        public ConDataContract GetConnData(Guid connectionId)
        {
            return Model.Data;
        }

        /// <summary>
        /// Gets text description to show in connection browser
        /// </summary>
        /// <param name="connectionId">connection ID</param>
        /// <returns>text description from export template</returns>
        public string GetConnTemplateString(System.Guid connectionId)
        {
            string ret = string.Empty;

            // The browser template is built for the item returned by GetConnEditorItem, with null
            // and false as its arguments.
            var cTuple = GetConnEditorItem(connectionId).CreateConnectionBrowserTemplate(null, false);

            // Item1 is returned whenever either tuple member is non-null, so a tuple with Item1
            // null and Item2 set returns null rather than an empty string. Only when both are null
            // does the empty default remain.
            if (cTuple.Item1 != null || cTuple.Item2 != null)
            {
                ret = cTuple.Item1;
            }

            return ret;
        }

        public bool WriteResultDataToFile(string outFileName)
        {
            // The whole working directory is packed with the "-t7z" argument. False is returned,
            // and nothing is written, when the directory is unset or does not exist.
            if (projectWorkingDir != null && Directory.Exists(projectWorkingDir))
            {
                ProjectCompressor compressor = new ProjectCompressor();
                compressor.Compress(projectWorkingDir, outFileName, "-t7z", false);
                return true;
            }

            return false;
        }

        public byte[] GetResultDataFile()
        {
            if (projectWorkingDir == null)
                return null;
            // A GUID prefix gives each call its own temporary file name inside the working
            // directory.
            string tmpFileName = Path.Combine(projectWorkingDir, Guid.NewGuid().ToString() + "temp.ideaCon.Archiv");

            byte[] strm = null;
            try
            {

                // When writing fails the method returns null. File.Delete in the finally block
                // does not throw for a file that was never created.
                bool writtenOk = WriteResultDataToFile(tmpFileName);
                if (writtenOk)
                    strm = File.ReadAllBytes(tmpFileName);
            }
            finally
            {
                // The temporary archive is removed whether reading succeeded or not, so only the
                // returned bytes remain.
                File.Delete(tmpFileName);
            }
            return strm;
        }

        public bool OpenResultDataFromFile(string fileName)
        {
            // Only a null working directory is rejected. The archive is extracted into the
            // directory whether or not it already exists, and true is returned whenever extraction
            // does not throw.
            if (projectWorkingDir != null)
            {
                ProjectExtractor extractor = new ProjectExtractor();
                extractor.Extract(fileName, projectWorkingDir);
                return true;
            }

            return false;
        }

        public bool OpenResultDataFromFile(byte[] file)
        {
            bool ret = false;

            // The temporary path stays null when there is no working directory. File.Exists
            // returns false for null, so the finally block then deletes nothing.
            string tmpFileName = projectWorkingDir != null ? Path.Combine(projectWorkingDir, Guid.NewGuid().ToString() + "temp.idea.Archiv") : null;

            try
            {
                //file must be placed to tmpFileName
                if (projectWorkingDir != null)
                {
                    // The directory is created first, because the archive bytes are written into
                    // it before extraction.
                    System.IO.Directory.CreateDirectory(projectWorkingDir);

                    // write the model archive to file, can be unpacked
                    using (FileStream fs = new FileStream(tmpFileName, FileMode.CreateNew, FileAccess.Write))
                    {
                        fs.Write(file, 0, file.Length);
                    }

                    ProjectExtractor extractor = new ProjectExtractor();
                    extractor.Extract(tmpFileName, projectWorkingDir);
                    ret = true;
                }
            }
            finally
            {
                // The temporary archive is deleted after extraction and also when writing or
                // extraction throws, so only the extracted contents stay in the working directory.
                if (File.Exists(tmpFileName))
                    File.Delete(tmpFileName);
            }

            return ret;
        }

        public string GetDetailedConResultsJson(Guid connectionId)
        {
            // An empty id falls back to the first connection inside GetDetailedConResults.
            var checkResultsData = GetDetailedConResults(connectionId);

            JsonSerializerSettings jsSettings = new JsonSerializerSettings();
            jsSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            var json = JsonConvert.SerializeObject(checkResultsData, Newtonsoft.Json.Formatting.Indented, jsSettings);

            return json;
        }

        public CheckResultsData GetDetailedConResults(Guid connectionId)
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));
            
            ConnectionEditor editor = ed as ConnectionEditor;
            IConnEditorItem item = null;

            // An empty id selects the first connection in dictionary enumeration order, and First
            // throws when there are none.
            if (connectionId == Guid.Empty)
            {
                // called in connection detail window from details page
                var conn = myModel.Data.Connections.Values.First();
                
                item = ConnectionEditorTools.SetActualConnItem((ConnectionEditor)ed,
                    conn.Header.ConnectionID, myModel.Data);
            }
            else
            {
                item = ConnectionEditorTools.SetActualConnItem((ConnectionEditor)ed,
                    connectionId, myModel.Data);
            }

            // A new default CheckSetupData is passed on every call, so any setup a caller made
            // elsewhere has no effect here.
            CheckSetupData csd = new CheckSetupData();

            return item.GetCheckResultsData(csd);
        }

        public INonConformityIssues GetNonconformities(Guid connectionId)
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));

            ConnectionEditor editor = ed as ConnectionEditor;

            IConnEditorItem item = null;

            // Like the other readers, an empty id selects the first connection.
            if (connectionId == Guid.Empty)
            {
                // called in connection detail window from connection browser page
                var conn = myModel.Data.Connections.Values.First();
                item = ConnectionEditorTools.SetActualConnItem(editor,
                    conn.Header.ConnectionID, myModel.Data);
            }
            else
            {
                item = ConnectionEditorTools.SetActualConnItem(editor,
                    connectionId, myModel.Data);
            }

            // The issues come from the item that was just made current, so they cover only the
            // chosen connection.
            return item.GetAllNonconformities();
        }

        public SyneLin.OpenModel.Connection.ConnectionResultsData GetResultDataObj()
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));

            ConnectionEditor editor = ed as ConnectionEditor;

            // Input data must be read before the overload gathers results, which takes the editor
            // and every connection in key order.
            editor.InputOutputManager.ReadData();

            List<ConnData> listConnData = myModel.Data.Connections.OrderBy(v => v.Key).Select(v => v.Value).ToList();

            return GetResultData(editor, listConnData);
        }

        public List<double[]> GetWeldStress(Guid connectionId, int weldId)
        {
            IConnectionEditor ed = (IConnectionEditor)myContainer.Container.Resolve(typeof(IConnectionEditor));

            ConnectionEditor editor = ed as ConnectionEditor;

            IConnEditorItem item = null;

            // An empty id selects the first connection, as in GetDetailedConResults.
            if (connectionId == Guid.Empty)
            {
                // called in connection detail window from details page
                ConnData conn = myModel.Data.Connections.Values.First();
                item = ConnectionEditorTools.SetActualConnItem(editor,
                    conn.Header.ConnectionID, myModel.Data);
            }
            else
            {
                item = ConnectionEditorTools.SetActualConnItem(editor,
                    connectionId, myModel.Data);
            }

            CheckSetupData csd = new CheckSetupData();

            // This uses GetCheckResultsDataSaved, unlike the other readers, which call
            // GetCheckResultsData.
            CheckResultsData checkResultsData = item.GetCheckResultsDataSaved(csd);

            List<double[]> pairs = new List<double[]>();

            // An unknown weld id, or a missing Welds dictionary, gives an empty list. A known id
            // returns the weld's own WeldStressDiagram list rather than a copy, so changes made by
            // the caller reach the stored results.
            if (checkResultsData.Welds != null && checkResultsData.Welds.TryGetValue(weldId, out WeldCheckResData value))
            {
                pairs = value.WeldStressDiagram;
            }

            return pairs;
        }
    }
#endregion
}
