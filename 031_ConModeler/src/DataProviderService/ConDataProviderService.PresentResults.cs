/*
 * Answers service queries about a connection by resolving the connection editor from the
 * container, making a connection current through ConnectionEditorTools.SetActualConnItem, and
 * reading beams, plates or analysis results from the returned editor item. Report and project
 * settings are copied straight onto the model data. GetResults configures a results presentation
 * and a check setup, loads results, then flattens nodes, per-node values, plate element
 * connectivity and displacements into one ResultOnMesh. Where a connection id is taken, Guid.Empty
 * stands for the first connection in the model.
 */
namespace ConModeler.DataProviderService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using SyneLin.Common;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Result;
    using SyneLin.WsBase.DataProvider;
    using ConnectionPlugIn;
    using ConModeler.Services;
    using ConModeler.Data;
    using AnalysisModel;
    using Unity;
    using BeamData = ConModeler.ConnectionPlugIn.BeamData;
    using ResultOnMeshType = ConModeler.ConnectionPlugIn.eSelectedPresentation;


    /// <summary>
    /// Open model service for Connection (ConDataService). Redirect commands/queries to ConModel.
    /// </summary>
    public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IConDataService
    {
        /// <inheritdoc/>
        public IDictionary<BeamData, bool> GetBeamDefinitions()
        {
            var existsBasePlate = false;
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionEditor;
            // Only the first connection is used here, and Enumerable.First throws if the model
            // holds no connections.
            var data = myModel.Data.Connections.Values.First();

            // The flag is true when any operation command of that connection creates a base plate,
            // and the same single flag is later given to every beam.
            existsBasePlate = data.OpCommands.Values.Any(c => c.CommandId == SyneLin.Connections.ConnectionCmdTypes.CreateBasePlateCommandGuid);

            // Making the connection current yields the editor item whose beams are read;
            // deactivated beams are left out of the dictionary.
            return (ConnectionEditorTools.SetActualConnItem(connEditor, data.Header.ConnectionID, myModel.Data) as ConnectionPlugIn.ConnEditorItem).DataWs.Beams.Values.Where(b => !b.Deactive).ToDictionary(b => b, b => existsBasePlate);
        }

        /// <inheritdoc/>
        public bool UpdateReportSettings(ReportSettings reportSettings)
        {
            // Only the detailed calculation report changes settings; any other report type leaves
            // ReportSetup as it is.
            if (reportSettings.ReportType == ReportType.DetailedCalculationReport)
            {
                ConModeler.ConnectionPlugIn.ReportSetupData report = myModel.Data.ReportSetup;
                report.ProjData = true;
                report.Geometry = true;
                report.GTable = true;
                report.GPictureAxo = true;
                // One Views flag drives all three plane pictures, while the axonometric picture is
                // switched on regardless.
                report.GPictureXY = reportSettings.Views;
                report.GPictureXZ = reportSettings.Views;
                report.GPictureYZ = reportSettings.Views;
                report.GGallery = false;
                report.GPictureWB = false;
                report.Css = true;
                report.CssList = true;
                report.CssList2 = false;
                report.Results = true;
                report.ResPlates = reportSettings.ResultsPictures;
                report.Explanation = reportSettings.SymbolExplanations;
                report.Bom = true;
                report.BomThumbnail = true;
                report.BomDrawing = reportSettings.PlatesDrawings;
                report.CodeSetup = true;
                report.TheoreticalBckg = reportSettings.TheoreticalBackground;
                report.Formulas = reportSettings.Formulas;
            }

            // True is returned in every case, including when nothing was changed.
            return true;
        }

        /// <inheritdoc/>
        public bool UpdateProjectData(SyneLin.OpenModel.ProjectData projectData)
        {
            // The five fields are written onto the existing project data object, replacing
            // whatever it held.
            ConModeler.Data.ProjectData data = myModel.Data.ProjectData;
            data.Author = projectData.Author;
            data.Name = projectData.Name;
            data.Description = projectData.Description;
            data.Number = projectData.Number;
            data.Date = projectData.Date;

            return true;
        }

        /// <inheritdoc/>
        public List<ConnectedBeamPlates> GetConnectedBeamPlates(Guid connectionId)
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionEditor;
            ConnectionPlugIn.ConnEditorItem ce = null;
            // An empty id picks the first connection in the model instead of looking one up.
            if (connectionId == Guid.Empty)
            {
                var data = myModel.Data.Connections.Values.First();
                ce = ConnectionEditorTools.SetActualConnItem(connEditor, data.Header.ConnectionID, myModel.Data) as ConnectionPlugIn.ConnEditorItem;
            }
            else
            {
                ce = ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data) as ConnectionPlugIn.ConnEditorItem;
            }

            var result = new List<ConnectedBeamPlates>();
            // One entry is produced per beam of the connection model, in the dictionary's
            // enumeration order.
            foreach (var beam in ce.ConnectionModel.Beams)
            {
                var beamPlates = new ConnectedBeamPlates()
                {
                     UniqueId = beam.Value.UniqueId,
                     Name = beam.Value.Name,
                     PlatesUids = new List<int>(),
                };

                // The entry is added before its plate list is filled; the list is held by
                // reference, so the later adds still reach the returned entry.
                result.Add(beamPlates);

                foreach (var plate in beam.Value.Plates)
                {
                    beamPlates.PlatesUids.Add(plate.Value.UniqueId);
                }
            }

            return result;
        }

        /// <inheritdoc/>
        public Tuple<string, string> PresentResults(Guid connectionId, ConnectionResultsData resultData, ConCloudPresentSetup setup) => GetObject3D(connectionId, resultData, setup);

        public ResultOnMesh GetResults(Guid connectionId, ResultOnMeshType resultType, int idLoadCase)
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionEditor;
            ConnectionPlugIn.ConnEditorItem ce = null;
            if (connectionId == Guid.Empty)
            {
                var data = myModel.Data.Connections.Values.First();
                ce = ConnectionEditorTools.SetActualConnItem(connEditor, data.Header.ConnectionID, myModel.Data) as ConnectionPlugIn.ConnEditorItem;
            }
            else
            {
                ce = ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data) as ConnectionPlugIn.ConnEditorItem;
            }

            // Results are shown on nodes over a deformed mesh with beams transparent and
            // deformation scaled by 10, for the requested load case.
            ConnectionPlugIn.ConnectionDrawingSetup cs = new ConnectionPlugIn.ConnectionDrawingSetup()
            {
                SelectedPresentation = resultType,
                Transparency = ConnectionPlugIn.eConnectionTransparency.Beams,
                ActualIdLoadCase = idLoadCase,
                ResultNodesElements = ConnectionPlugIn.eResultNodesElements.Nodes,
                SceneAction = ConnectionPlugIn.eSceneAction.PresentResults,
                DrawMesh = true,
                AnalysisModelDeformed = true,
                AnalysisResultsReady = true,
                BoltForces = false,
                BucklingAnalysisResultsReady = false,
                DisplayLoad = true,
                DisplayMemberLabel = true,
                DisplayPlateLabel = false,
                DeformationIncrease = 10.0,
            };

            // The check setup asks for the resulting plate stress table for the same load case as
            // the drawing setup.
            ConnectionPlugIn.CheckSetupData checkSetupData = new ConnectionPlugIn.CheckSetupData()
            {
                CurrentExtremCaseItemData = 1,
                SelectedTable = ConnectionPlugIn.CheckSetupData.TypeTable.ResultingPlateStresses,
                ActualIdLoadCase = idLoadCase,
                ActualItemBucklingTable = 1,
            };

            // Results must be loaded before AnalysisModel and ResultsData are read below, since
            // those are what the mesh is built from.
            ce.LoadResults(cs, checkSetupData);

            ResultOnMesh result = new ResultOnMesh();
            // Nodes are stored by 0-based index, but their values are looked up by id i + 1, so
            // node ids are taken as 1-based and consecutive; for example Nodes[0] receives the
            // value of node id 1.
            for (int i = 0; i < ce.AnalysisModel.Nodes.Count; i++)
            {
                result.Nodes.Add(new double[3] { ce.AnalysisModel.Nodes[i].X, ce.AnalysisModel.Nodes[i].Y, ce.AnalysisModel.Nodes[i].Z });
                result.Value.Add(GetValue(ce.ResultsData.Member2DResultsValue, i + 1));
            }

            foreach (var plate in ce.AnalysisModel.MapStructuralElem2D)
            {
                PlateElements plateElements = new PlateElements(ce.AnalysisModel.MapStructuralElem2D.Count);
                plateElements.PlateUID = plate.Key;
                
                result.PlatesElement.Add(plateElements);
                // A plate is marked as welds when its key also appears in the weld element map;
                // otherwise it is an ordinary plate.
                plateElements.PlateType = ce.AnalysisModel.MapWeldElements.ContainsKey(plate.Key) ? StructuralPlateType.Welds : StructuralPlateType.Plate;
                foreach (var ele in plate.Value)
                {
                    if (ele.IsQuad4)
                    {
                        // Node ids are shifted to 0-based indices into result.Nodes, so node id 1
                        // becomes index 0; Quad4 elements get four indices and all others three.
                        plateElements.Elements.Add(new FemElement(ele.IdNode0 - 1, ele.IdNode1 - 1, ele.IdNode2 - 1, ele.IdNode3 - 1));
                    }
                    else
                    {
                        plateElements.Elements.Add(new FemElement(ele.IdNode0 - 1, ele.IdNode1 - 1, ele.IdNode2 - 1));
                    }

                }
            }

            // Displacements are added only when NodesDxyz is present, in its enumeration order;
            // otherwise the list stays empty.
            if (ce.ResultsData.NodesDxyz != null)
            {
                foreach (var item in ce.ResultsData.NodesDxyz)
                {
                    result.Displacement.Add(new double[3] { item.Value.X, item.Value.Y, item.Value.Z });
                }
            }

            return result;
        }

        /// <summary>
        /// Each call scans every member and every element until the node id is found, so the cost
        /// per node grows with the number of elements.
        /// </summary>
        private double GetValue(IDictionary<int, GALVENO.Results.Presenter.IMember2DResultValue> member2DResultsValue, int key)
        {
            foreach (var item in member2DResultsValue)
            {
                // The key is a node id, searched in the node results of every element. The first
                // match in dictionary order wins.
                foreach (var eleRes in item.Value.ElementResults.Values)
                {
                    if (eleRes.NodeResults.TryGetValue(key, out GALVENO.Results.Presenter.INodeResult noRes))
                    {
                        return noRes.Value;
                    }
                }
            }

            // A node with no result in any element gets 0, which cannot be told apart from a real
            // zero value.
            return 0d;
        }
    }
}
