/*
 * Generates and updates connection project files on disk for single connection points of a
 * structural model, and renders 2D scenes to PNG thumbnails. GenerateIdeaConProject is the entry
 * point: it fills in the connection point's topology code, description, file name and name. It
 * then either merges fresh connection data into an existing project through
 * UpdateExistingConProject, or builds a new one through CreateConProjectFromSM, which writes the
 * bytes returned by CreateConnectionProject. UpdateExistingConProject returns 0 after writing the
 * merged data and 2 when a member count differs, which makes the caller delete and recreate the
 * file. IsOnlyMaterialType checks whether all materials on a connection's members belong to given
 * types.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.Tools;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.BimToConnections.Service
{
	using IdeaProject = SyneLin.IdeaProject.IdeaProject;

	public static class ConGenerator
    {
        private const string LoggerName = "BIMWizardVM";
        /// <summary>
        /// Logger shared by all methods of the class; entries carry the method name and the
        /// connection point id so that one generate or update run can be followed.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bimtoconnections.congenerator");

        /// <summary>
        /// Creates an IdeaConnection connection project (ideaCon)  from the given connection.
        /// </summary>
        /// <param name="wholeStructureData">Whole interpreted structural model including connection.</param>
        /// <param name="importSettings">Various connection project creation settings.</param>
        /// <param name="connectionPoint">The connection point.</param>
        /// <param name="update">if set to <c>true</c> the file will be updated.</param>
        public static void GenerateIdeaConProject(
            IIdeaProject wholeStructureData,
            IdeaConImportSettings importSettings,
            IConnectionPoint connectionPoint,
            bool update)
        {
			ideaLogger.LogDebug($"GenerateIdeaConProject : connection point = '{connectionPoint?.Id}'");

            // Checked first, so a missing analysis model stops the run before the connection point
            // or any file is changed.
            if (wholeStructureData.ServiceInputParam.AnalysisModel == null)
            {
                throw new Exception($"AnalysisModel is required!");
            }

            var mprlM = new SyneLin.MprlManager.MprlManager();

            ConDescriptorProviderSM csm = new ConDescriptorProviderSM(wholeStructureData.ServiceInputParam);
            // Looks up the descriptor and text description of this connection; the topology code
            // becomes null when GetTopology returns null, and the description is used as the
            // project description on both the update and the create paths.
            csm.GetConnectionDescriptor(connectionPoint.Id, out ConnectionDescriptor scntnRoot, out string scntnDescription);

            connectionPoint.TopologicalCode = scntnRoot.GetTopology()?.TopologyCode.ToString();
            importSettings.ProjectDescription = scntnDescription;

            // The file name is relative to the working directory, e.g. Id 42 gives
            // Connections\conn-42.ideaCon, and a blank name becomes Conn-42.
            connectionPoint.ProjectFileName = @"Connections\conn-" + connectionPoint?.Id + ".ideaCon";

            if (string.IsNullOrWhiteSpace(connectionPoint.Name))
                connectionPoint.Name = "Conn-" + connectionPoint?.Id;

            connectionPoint.Modify();
            var ideaConFileName = connectionPoint.ProjectFileName;
            // The project is opened into thisInputData only when an update is requested and the
            // file exists; otherwise update is cleared so that a new project is created instead,
            // and the using block disposes the project after either path.
            using (IdeaProject thisInputData = new IdeaProject(mprlM))
            {
                if (!string.IsNullOrEmpty(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName)))
                {
                    var projectFile = Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName);
                    if (update && System.IO.File.Exists(projectFile))
                        thisInputData.Open(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName));
                    else
                        update = false;
                }
                if (update)
                {
					ideaLogger.LogDebug($"GenerateIdeaConProject : updating the existing connection = '{connectionPoint?.Id}'");

					// Merges new data into the project's temporary model file; a result of 2 means
					// a member count changed and the merge was abandoned without writing.
					var ret = UpdateExistingConProject(
                        wholeStructureData.ServiceInputParam,
                        ((IModelItem)connectionPoint).Id,
                        importSettings,
                        thisInputData);

                    if (ret == 2)
                    {
                        // since the model structure changed - recreate the ideaConProject entirely 
                        if (File.Exists(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName)))
                            File.Delete(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName));
                        // The node list holds only this connection point's id, so the rebuilt
                        // project contains just this connection, as on the non-update path.
                        var selectedNodeIds = new List<int>();
                        selectedNodeIds.Add(((IModelItem)connectionPoint).Id);
                        CreateConProjectFromSM(
                            wholeStructureData.ServiceInputParam,
                            importSettings,
                            Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName),
                            selectedNodeIds);
                    }
                    else
                    {
						// On a 0 result the opened project is saved; the merged data has already
						// been written to the file named by ConProjectTools.GetConProjFileName.
						thisInputData.Save();
					}
                }
                else
                {
					var selectedNodeIds = new List<int>();
					selectedNodeIds.Add(((IModelItem)connectionPoint).Id);
					CreateConProjectFromSM(
                        wholeStructureData.ServiceInputParam,
                        importSettings,
                        Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName), selectedNodeIds);
                }
                // Any .Archiv file beside the project, e.g. Connections\conn-42.ideaCon.Archiv, is
                // removed after either path, while the project is still open inside the using
                // block.
                if (System.IO.File.Exists(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName) + ".Archiv"))
                    System.IO.File.Delete(Path.Combine(wholeStructureData.ServiceInputParam.StructModelWorkingDirectory, ideaConFileName) + ".Archiv");
            }
        }

        /// <summary>
        /// Builds the connection project in memory for the given node ids and returns its bytes;
        /// OpenData is called on a new ConnectionExportService before GetConnectionProject, and the
        /// template buffer, open model and picture are passed through as given.
        /// </summary>
        public static byte[] CreateConnectionProject(IServiceInputParam serviceInputParam, IdeaConImportSettings importSettings, List<int> selectedNodes, byte[] templateDataBuff, SyneLin.OpenModel.OpenModel openModel, System.IO.MemoryStream picture = null)
        {
            ConnectionExportService service = new ConnectionExportService(SharedAppData.Container, serviceInputParam);
            service.OpenData();

            var result = service.GetConnectionProject(selectedNodes, importSettings, templateDataBuff, openModel, picture);
            return result;
        }

        /// <summary>
        /// Creates and saves expored connection project 
        /// </summary>
        /// <returns>The IdeaConnection file name</returns>
        internal static string CreateConProjectFromSM(IServiceInputParam serviceInputParam, IdeaConImportSettings importSettings, string fullprojFullName, List<int> selectedNodes, byte[] templateDataBuff = null, SyneLin.OpenModel.OpenModel openModel = null, MemoryStream ms = null)
        {
            // Exceptions from building or writing are logged and rethrown; a null buffer returns
            // null and leaves any existing file untouched, while FileMode.Create overwrites an
            // existing file.
            try
            {
                var conProjectBuffer = CreateConnectionProject(serviceInputParam, importSettings, selectedNodes, templateDataBuff, openModel, ms);
                if (conProjectBuffer == null)
                    return null;
                using (System.IO.FileStream fs = new System.IO.FileStream(fullprojFullName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(conProjectBuffer, 0, conProjectBuffer.Length);
                    fs.Close();
                }
                return fullprojFullName;
            }
            catch (Exception ex)
			{
				ideaLogger.LogError("CreateConProjectFromSM failed with errror:", ex);
				throw;
            }
        }

		/// <summary>
		/// Updates the connection project.
		/// </summary>
		/// <param name="serviceInputParam">The service input parameter.</param>
		/// <param name="connectionPointId">The connection point identifier.</param>
		/// <param name="importSettings">The import settings.</param>
		/// <param name="updatedProject">The updated project.</param>
		/// <param name="thumbnailStream">The thumbnail stream.</param>
		internal static int UpdateExistingConProject(
            IServiceInputParam serviceInputParam,
            int connectionPointId,
            IdeaConImportSettings importSettings,
            IdeaProject updatedProject,
            MemoryStream thumbnailStream = null)
        {
            ideaLogger.LogDebug($"UpdateExistingConProject() starting connection point = {connectionPointId}");

			ConnectionExportService service = new ConnectionExportService(SharedAppData.Container, serviceInputParam);
            service.OpenData();
            // Fresh connection data for this one connection point is built from the structural
            // model; it supplies the materials, cross-sections and connections merged below.
            var cntData = service.GetConnectionData(new List<int>() { connectionPointId }, importSettings);

			// The existing project is read from the temporary model file resolved from the working
			// directory, and the merged result is written back to that same path.
			string modelTemp = ConProjectTools.GetConProjFileName(updatedProject.ServiceInputParam.StructModelWorkingDirectory, true);
            string summaryDir = Path.Combine(updatedProject.ServiceInputParam.StructModelWorkingDirectory, DefaultFileNames.SummaryDirectory);
            // The summary directory under the working directory is removed before merging, when
            // present.
            if (Directory.Exists(summaryDir))
            {
                ideaLogger.LogDebug($"UpdateExistingConProject() deleting '{summaryDir}'");
				DiskOperations.DeleteDirectory(summaryDir);
			}
            if (!File.Exists(modelTemp))
            {
                ideaLogger.LogDebug($"UpdateExistingConProject: Invalid existing project.Missing temporary file '{modelTemp}'");
            }
            // load existing con. project
            ConDataContract existingConProjectData = ConProjectTools.ReadConnectionData(modelTemp);

            // overwrite changes in the existing project
            ConDataContract newProjectData = cntData;
            ConDataContract mergedProjectData = existingConProjectData;
            ideaLogger.LogTrace("UpdateExistingConProject : updating materials.");
            // Materials and cross-sections are upserted by key: new keys are added, matching keys
            // get the new data, and keys found only in the existing project are kept.
            foreach (var item in newProjectData.Material)
            {
                var data = item.Value;
                MaterialData dataToChange;
                if (!mergedProjectData.Material.TryGetValue(item.Key, out dataToChange))
                    mergedProjectData.Material.Add(item.Key, data);
                else
                    mergedProjectData.Material[item.Key] = data;
            }
            ideaLogger.LogTrace("UpdateExistingConProject : updating cross-sections.");
            foreach (var item in newProjectData.CrossSection)
            {
                var data = item.Value;
                CrossSectionData dataToChange;
                if (!mergedProjectData.CrossSection.TryGetValue(item.Key, out dataToChange))
                    mergedProjectData.CrossSection.Add(item.Key, data);
                else
                    mergedProjectData.CrossSection[item.Key] = data;
            }
            ideaLogger.LogTrace("UpdateExistingConProject : updating connections.");
            foreach (var item in newProjectData.Connections)
            {
                ideaLogger.LogTrace($"UpdateExistingConProject : connectionId = {item.Key}");
                var data = item.Value;
                ConnData dataToChange;
                // When the connection id is not found and the existing project holds exactly one
                // connection, that connection is updated anyway; with zero or several connections
                // the id is logged and skipped.
                if (!mergedProjectData.Connections.TryGetValue(item.Key, out dataToChange))
                {
                    if (mergedProjectData.Connections.Count == 1)
                    {
                        KeyValuePair<int, ConnData> connectionToChange = mergedProjectData.Connections.First();
                        dataToChange = connectionToChange.Value;
                    }
                    else
                    {
                        ideaLogger.LogDebug($"UpdateExistingConProject : missing connection '{item.Key}' in the existing project");
                        continue;
                    }
                }
                // Members are replaced only when the member counts match; e.g. 3 existing beams
                // and 4 new ones return 2 at once, so nothing is written even though materials and
                // cross-sections were already merged in memory.
                if (dataToChange.Beams.Count == item.Value.Beams.Count)
                {
                    ideaLogger.LogTrace("UpdateExistingConProject : updating members.");
                    // Before the beams are replaced, slots 8, 19 and 20 of each existing beam's
                    // Data are saved by beam key and then written back into the new beam with the
                    // same key, so these values survive the update; saved values for keys absent
                    // from the new data are dropped.
                    var beamZalohas = new Dictionary<int, BeamZaloha>();
                    foreach (KeyValuePair<int, ConModeler.ConnectionPlugIn.BeamData> item2 in dataToChange.Beams)
                    {
                        BeamZaloha backpage = new BeamZaloha()
                        {           
                            BeamSegmentModelType = item2.Value.Data.ReadEnum<BeamSegmentModelType>(8),
                            ForcesIn = item2.Value.Data.ReadEnum<SyneLin.Connections.Data.ForcesIn>(19),
                            ForcesPosition = item2.Value.Data.ReadDouble(20),
                        };
                        beamZalohas.Add(item2.Key, backpage);
                    }

                    dataToChange.Beams = item.Value.Beams;

                    foreach (KeyValuePair<int, BeamZaloha> item2 in beamZalohas)
                    {
                        if (dataToChange.Beams.ContainsKey(item2.Key))
                        {
                            dataToChange.Beams[item2.Key].Data.WriteEnum(8, item2.Value.BeamSegmentModelType);
                            dataToChange.Beams[item2.Key].Data.WriteEnum(19, item2.Value.ForcesIn);
                            dataToChange.Beams[item2.Key].Data.WriteDouble(20, item2.Value.ForcesPosition);

                        }
                    }

                    // Loads and forces are taken from the new data; no other part of the existing
                    // connection is assigned here.
                    dataToChange.Loads = item.Value.Loads;
                    dataToChange.Forces = item.Value.Forces;
                }
                else
                {
                    ideaLogger.LogDebug($"UpdateExistingConProject : different number of members in connections. existingData = '{dataToChange.Beams.Count}' newData = '{item.Value.Beams.Count}'");
                    return 2;
                }
            }

            ideaLogger.LogTrace($"UpdateExistingConProject : writing data to disk '{modelTemp}', Is existing file = '{File.Exists(modelTemp)}'");
			// Reached only when every matched connection had equal member counts; FileMode.Create
			// truncates the old content before the merged contract is serialised as XML.
			using (FileStream fs = new FileStream(modelTemp, FileMode.Create, FileAccess.Write))
			{
				DataSerializer<ConDataContract>.WriteXML(fs, mergedProjectData);
				fs.Close();
			}

			if (thumbnailStream != null)
            {
                // save also thumbnail
                ideaLogger.LogTrace($"UpdateExistingConProject : creating thumbnail");
                var tmbDir = Path.Combine(updatedProject.ServiceInputParam.StructModelWorkingDirectory, "Thumbnails");
                if(!Directory.Exists(tmbDir))
                {
                    ideaLogger.LogDebug($"UpdateExistingConProject: Creating the directory for thumbnails '{tmbDir}'");
                    Directory.CreateDirectory(tmbDir);
                }
                // The picture is named after the ConnectionID of the first merged connection, e.g.
                // Thumbnails\42.png, which needs at least one connection in the merged data;
                // WriteTo copies the whole stream buffer regardless of its position.
                var connPict = Path.Combine(tmbDir, mergedProjectData.Connections.First().Value.Header.ConnectionID.ToString() + ".png");
                ideaLogger.LogDebug($"UpdateExistingConProject: Creating the thumbnails '{connPict}'");
                using (System.IO.FileStream fs = new System.IO.FileStream(connPict, System.IO.FileMode.Create))
                {
                    thumbnailStream.WriteTo(fs);
                }
            }
            ideaLogger.LogDebug($"UpdateExistingConProject() connection point = {connectionPointId} succeeded");
            // 0 tells GenerateIdeaConProject to save the opened project.
            return 0;
        }

		//to generate a scene and export a picture
		public static MemoryStream GeneratePicture(Scene2D scene, double pictWidth, double pictHeight, bool adaptSize)
		{
			// A null scene yields null and no control is created. Otherwise the control is
			// arranged at the requested size before the scene is loaded and the layout updated, so
			// it renders at that size; sizes are truncated to whole pixels, e.g. 200.7 becomes
			// 200.
			if (scene == null)
			{
                return null;
			}

            ideaLogger.LogDebug($"GeneratePicture: Creating the thumbnail");

            GALVENO.ControlLibraryWpf.Controls.Scene2DAutoZoom scene2DControl = new GALVENO.ControlLibraryWpf.Controls.Scene2DAutoZoom();
			scene2DControl.Description = scene.Name;
			scene2DControl.Background = Brushes.White;
			GALVENO.ControlLibraryWpf.Controls.Scene2DAutoZoom scene2DControlToCreatePicture = scene2DControl as GALVENO.ControlLibraryWpf.Controls.Scene2DAutoZoom;
			Rect rect = new Rect(new System.Windows.Size(pictWidth, pictHeight));
			scene2DControlToCreatePicture.Arrange(rect);
			scene2DControlToCreatePicture.UpdateScene(scene);
			scene2DControlToCreatePicture.UpdateLayout();

			// With adaptSize the full-size PNG is decoded into a bitmap, trimmed by
			// BitmapFactory.CreateTrimmedBitmap and re-encoded into a new stream; the temporary
			// stream and bitmaps are disposed, and the returned stream belongs to the caller and
			// is left positioned at its end after Save.
			if (adaptSize)
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					BitmapFactory.WritePNG(scene2DControlToCreatePicture, memoryStream, (int)pictWidth, (int)pictHeight);

					using (System.Drawing.Bitmap srcImage = new System.Drawing.Bitmap(memoryStream))
					{
						using (System.Drawing.Bitmap resizedImage = BitmapFactory.CreateTrimmedBitmap(srcImage))
						{
							MemoryStream memoryStreamPng = new MemoryStream();
							resizedImage.Save(memoryStreamPng, System.Drawing.Imaging.ImageFormat.Png);

							return memoryStreamPng;
						}
					}
				}
			}
			else
			{
				// Without adaptSize the PNG is written straight into the returned stream at the
				// arranged size.
				MemoryStream memoryStreamPng = new MemoryStream();
				BitmapFactory.WritePNG(scene2DControlToCreatePicture, memoryStreamPng, (int)pictWidth, (int)pictHeight);

				return memoryStreamPng;
			}
		}

		/// <summary>
		/// Single-type form of the overload below, wrapping the type in a one-element array.
		/// </summary>
		public static bool IsOnlyMaterialType(Type material, IConnectionPoint con)
		{
			return IsOnlyMaterialType(new[] { material }, con);
		}

		/// <summary>
		/// Returns true only when the connection has at least one connected member and every
		/// material type on its 1D members is assignable to one of the given types. An empty member
		/// list returns false; members that are neither IDesignMember nor IMember1D are not checked
		/// but still count as present.
		/// </summary>
		public static bool IsOnlyMaterialType(IList<Type> materials, IConnectionPoint con)
        {
            var atLeastOneExists = false;

            foreach (var item in con.ConnectedMembers)
            {
                atLeastOneExists = true;
                IDesignMember designMember = item.DesignMember as IDesignMember;
                if (designMember != null)
                {
                    foreach (var item2 in designMember.Members.OfType<IMember1D>())
                    {
                        // IsAssignableFrom accepts a listed type itself and any type derived from
                        // it; the first material with no match ends the search with false.
                        if (item2.GetMaterialTypesOnMember().Any(it => !materials.Any(it2 => it2.IsAssignableFrom(it))))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    IMember1D desM = item.DesignMember as IMember1D;
                    if (desM != null)
                    {
                        if (desM.GetMaterialTypesOnMember().Any(it => !materials.Any(it2 => it2.IsAssignableFrom(it))))
                        {
                            return false;
                        }
                    }
                }
            }
            return atLeastOneExists;
        }

        /// <summary>
        /// Holds the three beam values saved across a beam replacement in UpdateExistingConProject.
        /// </summary>
        private class BeamZaloha
        {
            public BeamSegmentModelType BeamSegmentModelType;
            public SyneLin.Connections.Data.ForcesIn ForcesIn;
            public double ForcesPosition;
        }
    }

}
