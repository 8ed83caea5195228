/*
 * Supplies the SAP2000 side of the BIM plug-in: it reads the current SAP selection, converts it
 * through SAP2000v21ToIOM into an OpenModel with results, and maps SAP object names to integer ids
 * through a conversion table stored in a per-project folder. ImportActive exports whatever is
 * selected now. ImportSelection first selects each requested group in SAP through ActivateInBIM
 * and then reads that selection back, so both imports share GetModelFEAForSelection.
 * GetConversionTable reads the table from disk on every call, and each export writes it back
 * together with the XML result files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using SyneLin.ConnectionHelper;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.Plugin;

using PrideZa.Diagnostics;
using PrideZa.Public;
using SAP2000ToIDEAOpenModelBase;

namespace SAP2000v21PlugIn_PrideZa
{
    public class SAP_PrideZa : ApplicationBIM
    {
         private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.sap2000.sap_prideza");

        private SAP2000v1.cSapModel sapModel = null;
        private SAP2000v1.cPluginCallback ISapPlugin = null;
        private IDEAProgress iDEAProgress = null;
        /// <summary>
        /// Defaults to false, and in that state every export first pulls materials and cross
        /// sections from PrideZaApp into the conversion table.
        /// </summary>
        public bool IxvolixRun = false;

        public SAP_PrideZa(SAP2000v1.cSapModel sapModel, SAP2000v1.cPluginCallback sapPlugin) : base()
        {
            this.sapModel = sapModel;
            this.ISapPlugin = sapPlugin;
        }

        protected override string ApplicationName
        {
            get
            {
                return "SAP 2000";
            }
        }

        /// <summary>
        /// Fills the ModelBIM passed in through the objects it already holds. Each conversion step
        /// has its own try/catch that only logs, so a failing step leaves the model partly filled
        /// and the later steps still run. Progress goes through 15, 20, 30, 40, 45 and 50 when a
        /// reporter is present.
        /// </summary>
        private void GetModelFEAForSelection(ref ModelBIM res,
            RequestedItemsType requestedType,
            SelectionSAP selection,
           IIOMSettings settings, IDEAProgress progress)
        {

            // When IxvolixRun is false, the checker must already be reachable through PrideZaApp
            // before any export starts.
            if (!IxvolixRun)
            {
                //PrideZa has to exist only for the complete Ixvolix workflow test to work
                UpdateMaterialsCssFromPrideZa();
            }

            SAP2000v21ToIOM transformation = new SAP2000v21ToIOM();

            this.sapModel.GetModelFilename(true);

            List<BIMItemId> idList = new List<BIMItemId>();

            // These locals start as the objects held by res, and SaveToFiles writes the locals
            // rather than reading res again.
            OpenModel model = res.Model;
            OpenModelResult results = res.Results;
            OpenMessages messages = res.Messages;
            // idList starts as res.Items, so the member and connection steps work on the item list
            // of the returned model.
            idList = res.Items;

            // Every progress report is guarded because the reporter may be null.
            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 15
                });
            };

            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModel");
                transformation.CreateIDEAOpenModel(settings, ref sapModel, ref model);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            };

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 20
                });
            };

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 30
                });
            };

            //SAP
            if (requestedType == RequestedItemsType.Connections)
            {
                try
                {
                    ideaLogger.LogDebug("AddConnectionToOpenModel");
                    // Connections need both the selected nodes and the selected beams, while the
                    // member step below uses only the beams.
                    transformation.AddConnectionToOpenModel(ref sapModel, ref ISapPlugin, model, messages, selection.SelNodes, selection.SelBeams, idList);
                }
                catch (Exception ex)
                {
                    AddErrMessage(ex);
                }
            }

            //SAP
            if (requestedType == RequestedItemsType.Members)
            {
                try
                {
                    ideaLogger.LogDebug("AddSMemberToOpenModel");
                    transformation.AddSMemberToOpenModel(ref sapModel, ref ISapPlugin, model, messages, selection.SelBeams, ref idList);
                }
                catch (Exception ex)
                {
                    AddErrMessage(ex);
                }
            }

            if (progress != null)
            {

                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 40
                });
            };


            try
            {
                ideaLogger.LogDebug("GetLoadCases");
                transformation.GetLoadCases(ref sapModel, model);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }
            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 45
                });
            };

            try
            {
                ideaLogger.LogDebug("GetCombination");
                transformation.GetCombination(ref sapModel, model);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 50
                });
            };

            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModelResults");
                transformation.CreateIDEAOpenModelResults(ref sapModel, model, ref results);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }

            string projectFile = string.Empty;
            string projectFileDir = GetDirectoryStatica(ref projectFile);
            // Saves the mapping tables filled during this export, replacing those written in
            // UpdateMaterialsCssFromPrideZa.
            SAP2000v21ToIOM.SaveConversiontTables(projectFileDir, transformation.myConversionTable);

            // With a folder "C:\Work\<PrideZaDir>Frame 1", this gives "Frame 1.xml" in it, and the
            // files written become "Frame 1.xmlIdea", "Frame 1.xml", "Frame 1.xmlM", "Frame
            // 1.xmlR" and "Frame 1.xmlE".
            string saveFileDialog = Path.Combine(projectFileDir, projectFile + ".xml");

            // Joins the names with commas and no trailing separator: beams "1", "7", "12" give
            // "1,7,12", and an empty selection gives an empty string.
            string beams = string.Empty;
            bool xx = true;
            foreach (string s in selection.SelBeams)
            {
                if (xx)
                {
                    beams += s;
                    xx = false;
                }
                else
                {
                    beams += "," + s;
                }
            }

            string points = string.Empty;
            xx = true;
            foreach (var i in selection.SelNodes)
            {
                if (xx)
                {
                    points += i;
                    xx = false;
                }
                else
                {
                    points += "," + i;
                }
            }

            // Writes, for example, "/members:1,7,12 /nodes:3,4" and replaces any earlier file of
            // the same name.
            File.WriteAllText(saveFileDialog + "Idea", "/members:" + beams + " /nodes:" + points);

            SaveToFiles(res, model, results, messages, saveFileDialog);

        }
        /// <summary>
        /// Merges the project's materials and cross sections from PrideZaApp into the table read
        /// from disk and saves it again. Cross sections keep only their identifier and name, so
        /// they fit the same ProjectItem table as materials.
        /// </summary>
        private void UpdateMaterialsCssFromPrideZa()
        {
            // MATERIALS
            List<ProjectItem> newMat = PrideZaApp.GetMaterialsInProject();
            // CSS
            IEnumerable<CrossSectionProjectItem> newCSS = PrideZaApp.GetCssInProjectV2();
            List<ProjectItem> newCSSList = new List<ProjectItem>();
            foreach (CrossSectionProjectItem css in newCSS)
            {
                ProjectItem item = new ProjectItem() { Identifier = css.Identifier, Name = css.Name };
                newCSSList.Add(item);
            }

            //Update MPRL cache accordingly
            PrideZaApp.GetMaterialsInMPRL(SyneLin.OpenModel.CountryCode.ECEN);
            PrideZaApp.GetCssInMPRL(SyneLin.OpenModel.CountryCode.ECEN);

            var table = GetConversionTable();
            table.TableMaterials.Merge(newMat);
            table.TableCrossSection.Merge(newCSSList);

            string projectName = string.Empty;
            string directoryStatica = GetDirectoryStatica(ref projectName);

            SAP2000v21ToIOM.SaveConversiontTables(directoryStatica, table);
        }

        /// <summary>
        /// Any write error is logged and reported as false, which the caller ignores.
        /// </summary>
        protected bool SaveToFiles(ModelBIM res, OpenModel openStructModel, OpenModelResult openStructModelR, OpenMessages openMessages, string saveFileDialog)
        {
            try
            {
                if (res != null)
                {
                    SaveObjectToFile(res, "M", typeof(ModelBIM), saveFileDialog);
                }

                SaveObjectToFile(openStructModel, "", typeof(OpenModel), saveFileDialog);
                if (openStructModelR != null)
                {
                    SaveObjectToFile(openStructModelR, "R", typeof(OpenModelResult), saveFileDialog);
                }

                if (openMessages != null)
                {
                    SaveObjectToFile(openMessages, "E", typeof(OpenMessages), saveFileDialog);
                }

                return true;
            }
            catch (Exception e)
            {
                AddErrMessage(e);
                return false;
            }
        }

        /// <summary>
        /// Writes UTF-16 indented XML to the path plus the suffix, overwriting any existing file.
        /// The streams are closed even if serialization throws.
        /// </summary>
        public static void SaveObjectToFile(object openStructModel, string ex, Type type, string saveFileDialog)
        {
            XmlSerializer ser = new XmlSerializer(type);
            FileStream myFileStream = new FileStream(saveFileDialog + ex, FileMode.Create);
            XmlTextWriter myXmlTextWriter = null;
            try
            {
                myXmlTextWriter = new XmlTextWriter(myFileStream, System.Text.Encoding.Unicode);
                myXmlTextWriter.Formatting = Formatting.Indented;
                ser.Serialize(myXmlTextWriter, openStructModel);
            }
            finally
            {
                if (myXmlTextWriter != null)
                {
                    myXmlTextWriter.Close();
                }
                myFileStream.Close();
            }
        }

        /// <summary>
        /// Lists every point and frame object, then asks SAP for each one whether it is selected.
        /// Points go to SelNodes and frames to SelBeams, in the order of the name lists. If the
        /// model has no objects of a kind, the count stays 0 and that loop never indexes the name
        /// array.
        /// </summary>
        private SelectionSAP GetSelection(ref SAP2000v1.cSapModel sapModel)
        {
            SelectionSAP selection = new SelectionSAP();

            int NumberNames = 0;
            string[] MyName = null;
            sapModel.PointObj.GetNameList(ref NumberNames, ref MyName);

            int NumberNames2 = 0;
            string[] MyName2 = null;
            sapModel.FrameObj.GetNameList(ref NumberNames2, ref MyName2);

            for (int i = 0; i < NumberNames; i++)
            {
                bool selected = false;
                sapModel.PointObj.GetSelected(MyName[i], ref selected);
                if (selected)
                {
                    selection.SelNodes.Add(MyName[i]);
                }
            }

            for (int i = 0; i < NumberNames2; i++)
            {
                bool selected = false;
                sapModel.FrameObj.GetSelected(MyName2[i], ref selected);

                if (selected)
                {
                    selection.SelBeams.Add(MyName2[i]);
                }
            }
            return selection;
        }

        /// <summary>
        /// Errors are only logged; nothing is added to the OpenMessages of the export or shown to
        /// the user.
        /// </summary>
        private void AddErrMessage(Exception ex)
        {
            ideaLogger.LogError("Error", ex);
        }


        /// <summary>
        /// Maps each selected SAP name to a BIM id, beams first and then nodes. A stored id greater
        /// than 0 is used as is, and any other value falls back to MapId. The table is not saved in
        /// this method.
        /// </summary>
        public override List<BIMItemId> GetActiveSelection()
        {
            List<BIMItemId> items = new List<BIMItemId>();
            SelectionSAP selection = GetSelection(ref sapModel);

            ConversionTable tableCon = GetConversionTable();

            foreach (var beamId in selection.SelBeams)
            {
                int id = 0;
                tableCon.TableMembers.TryGetValue(beamId, out id); //TryGetValue in dictionary
                if (id > 0)
                {
                    items.Add(new BIMItemId()
                    {
                        Type = BIMItemType.Member,
                        Id = id
                    });
                }
                else
                {
                    id = tableCon.TableMembers.MapId(beamId);
                    items.Add(new BIMItemId()
                    {
                        Type = BIMItemType.Member,
                        Id = id
                    });
                }
            }
            foreach (var nodeId in selection.SelNodes)
            {
                int id = 0;
                tableCon.TablePoints3D.TryGetValue(nodeId, out id); //TryGetValue in dictionary
                if (id > 0)
                {
                    items.Add(new BIMItemId()
                    {
                        Type = BIMItemType.Node,
                        Id = id
                    });
                }
                else
                {
                    id = tableCon.TablePoints3D.MapId(nodeId);
                    items.Add(new BIMItemId()
                    {
                        Type = BIMItemType.Node,
                        Id = id
                    });
                }
            }
            return items;
        }

        /// <summary>
        /// The project name is just the file name of the model, and RequestedItems is set only
        /// after the export has filled the result.
        /// </summary>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            SelectionSAP selection = GetSelection(ref sapModel);

            IOMSettings settings = new IOMSettings {
                CountryCode = countryCode,
                FileName = sapModel.GetModelFilename(true)
            };
            ModelBIM result = new ModelBIM
            {
                Project = Path.GetFileName(settings.FileName),
                Model = new OpenModel(),
                Results = new OpenModelResult(),
                Messages = new OpenMessages(),
                Items = new List<BIMItemId>(),
            };
            GetModelFEAForSelection(ref result, requestedType, selection, settings, iDEAProgress);
            result.RequestedItems = requestedType;
            return result;
        }

        /// <summary>
        /// Clears the SAP selection first, so only the given items end up selected. A null list
        /// leaves nothing selected, and item types other than Member and Node are skipped. Ids go
        /// back to SAP names through GetSaveKey.
        /// </summary>
        public override void ActivateInBIM(List<BIMItemId> items)
        {
          ConversionTable tableCon = GetConversionTable();

            sapModel.SelectObj.ClearSelection();
            if (items!=null) // Ixvolix
            {
                foreach (var item in items)
                {
                    switch (item.Type)
                    {
                        case BIMItemType.Member:
                            string sapKey = tableCon.TableMembers.GetSaveKey(item.Id); //GetSaveKey in dictionary
                            sapModel.FrameObj.SetSelected(sapKey, true, SAP2000v1.eItemType.Objects);
                            break;
                        case BIMItemType.Node:
                            string sapKeyPt = tableCon.TablePoints3D.GetSaveKey(item.Id);//GetSaveKey in dictionary
                            sapModel.PointObj.SetSelected(sapKeyPt, true, SAP2000v1.eItemType.Objects);
                            break;
                        default:
                            break;
                    }
                }
            }
         
            // Refreshes the view so the new selection shows in SAP even when nothing was selected.
            sapModel.View.RefreshView(0, true);
        }

        public ConversionTable GetConversionTable()
        {
            string projectName = string.Empty;
            string directoryStatica = GetDirectoryStatica(ref projectName);
            return SAP2000v21ToIOM.GetConversiontTables(directoryStatica);
        }

        /// <summary>
        /// Returns the model folder combined with PrideZaDir and the trimmed model name, and also
        /// hands that name back through projectName. For example, "C:\Work\Frame 1..sdb" loses its
        /// extension to give "Frame 1.", and trailing commas, periods and spaces are then trimmed
        /// to give "Frame 1".
        /// </summary>
        private string GetDirectoryStatica(ref string projectName)
        {
            // filepath
            string projectFileDir = System.IO.Path.GetDirectoryName(sapModel.GetModelFilename(true));

            // projectname
            char[] trimCharacters = new char[] { ',', '.', ' ' };
            projectName = System.IO.Path.GetFileNameWithoutExtension(sapModel.GetModelFilename(true)).TrimEnd(trimCharacters);
            return System.IO.Path.Combine(projectFileDir, CI.Common.DefaultFileNames.PrideZaDir + projectName);
        }

        /// <summary>
        /// Each group changes the live SAP selection, and the last group's selection stays after
        /// return. All groups write to the same file names in the project folder, so the files on
        /// disk hold only the last group. Project is not set on these results, unlike in
        /// ImportActive.
        /// </summary>
        protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
        {
            List<ModelBIM> resultList = new List<ModelBIM>();
            IOMSettings settings = new IOMSettings {
                CountryCode = countryCode,
                FileName = sapModel.GetModelFilename(true)
            };
            foreach (var itemsGroup in items)
            {
                ModelBIM item = new ModelBIM()
                {
                    Model = new OpenModel(),
                    Results = new OpenModelResult(),
                    Messages = new OpenMessages(),
                    Items = new List<BIMItemId>(),
                };
                ActivateInBIM(itemsGroup.Items);
                SelectionSAP selection = GetSelection(ref sapModel);
                GetModelFEAForSelection(ref item, itemsGroup.Type, selection, settings, iDEAProgress);
                item.RequestedItems = itemsGroup.Type;
                resultList.Add(item);
            }

            // The whole list is dumped with the suffix L only when the Windows user name equals
            // this fixed value.
            if (Environment.UserName == "Sample Developer")
            {
                string projectFile = string.Empty;
                string x = GetDirectoryStatica(ref projectFile);
                string saveFileDialog = System.IO.Path.Combine(x, projectFile + ".xml");
                SaveObjectToFile(resultList, "L", typeof(List<ModelBIM>), saveFileDialog);
            }


            return resultList;
        }
    }
}
