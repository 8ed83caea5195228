/*
 * Connects a host structural-analysis application, reached through a dynamic automation object, to
 * the BIM plugin base class by reading and setting its node and member selection and by importing
 * that selection into an OpenModel with results and messages. ImportActive and ImportSelection
 * take the input file name from the host, create empty ModelBIM containers and pass them to
 * GetModelFEAForSelection. That method drives a StaadProToIOM importer step by step, reports
 * progress and writes XML files beside the input file. Conversion tables on disk are read,
 * optionally merged with project materials and sections, and saved again. Imports always work from
 * the host's current selection, so ImportSelection activates each group before reading it.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.StructuralAnalysisModel;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using WelleNex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace EvlaNex
{
    public class StaadPro_PrideZa : ApplicationBIM
    {
        /// <summary>
        /// Late-bound host automation object; every geometry and file call on it is resolved at run
        /// time, so a wrong member name only fails when that call runs.
        /// </summary>
        private dynamic mystaadPro;
        /// <summary>
        /// Progress sink handed to each import; GetModelFEAForSelection skips every report while it
        /// is null.
        /// </summary>
        private IDEAProgress iDEAProgress;
        /// <summary>
        /// Public switch read at the start of each GetModelFEAForSelection call, so changing it
        /// affects the next import only.
        /// </summary>
        public bool IxvolixRun;

        /// <summary>
        /// The host object is stored as given, and every later call goes through it.
        /// </summary>
        public StaadPro_PrideZa(dynamic mystaadPro)
        {
            this.mystaadPro = mystaadPro;
        }

        protected override string ApplicationName => "STAAD.Pro";

        /// <summary>
        /// Reads the host selection and turns it into BIM ids, members first and then nodes, so
        /// callers see that order.
        /// </summary>
        public override List<BIMItemId> GetActiveSelection()
        {
            List<BIMItemId> bimItems = new List<BIMItemId>();
                
            //calling the function
            var selectObj = GetSelection();

            foreach (int beam in selectObj.SelBeams)
            {
                // Ids of zero or below are dropped, so they never reach the returned list.
                if (beam > 0)
                {
                    bimItems.Add(new BIMItemId() { Type = BIMItemType.Member, Id = beam });
                }    
            }

            foreach (int node in selectObj.SelNodes)
            {
                if (node > 0)
                {
                    bimItems.Add(new BIMItemId() { Type = BIMItemType.Node, Id = node });
                }
            }

            return bimItems;
        }

        /// <summary>
        /// Replaces the host selection with the given items: both node and member selections are
        /// cleared first, so the host ends up holding only these ids.
        /// </summary>
        public override void ActivateInBIM(List<BIMItemId> items)
        {
            //clear selection
            mystaadPro.Geometry.ClearNodeSelection();
            mystaadPro.Geometry.ClearMemberSelection();
            ArrayList arrBeam = new ArrayList();
            ArrayList arrNode = new ArrayList();

            var itms = items;
            // A null list leaves the host with nothing selected, because the clearing above has
            // already run.
            if (itms != null)
            {
                foreach (var item in itms)
                {
                    // Item types other than Member and Node fall through the switch and are
                    // ignored.
                    switch (item.Type)
                    {
                        case BIMItemType.Member:
                            arrBeam.Add(item.Id);
                            break;

                        case BIMItemType.Node:
                            arrNode.Add(item.Id);
                            break;
                    }
                }
            }

            #region select beam and node 
            // Each id is selected in the host one at a time, in the order the items were given.
            int[] arrSelBeam = new int[arrBeam.Count];
            for (int i = 0; i < arrBeam.Count; i++)
            {
                arrSelBeam[i] = (int)arrBeam[i];
                //SelectBeam
                mystaadPro.Geometry.SelectBeam((int)arrBeam[i]);
            }

            int[] arrSelNode = new int[arrNode.Count];
            for (int i = 0; i < arrNode.Count; i++)
            {
                arrSelNode[i] = (int)arrNode[i];
                mystaadPro.Geometry.SelectNode((int)arrNode[i]);
            }
            #endregion
        }

        /// <summary>
        /// Merges the project's materials and cross sections into the on-disk conversion table and
        /// registers their names with the importer.
        /// </summary>
        private void UpdateMaterialsCssFromPrideZa(StaadProToIOM importer)
        {
            var materialsInProject = PrideZaApp.GetMaterialsInProject();
            // Cross sections are reduced to identifier and name so they match the item type the
            // conversion table's Merge takes.
            var crossSectionsInProject = PrideZaApp.GetCssInProjectV2().Select(css =>
             new PrideZa.Plugin.ProjectItem()
             { Identifier = css.Identifier, Name = css.Name }).ToList();

            var materialsInMprl = PrideZaApp.GetMaterialsInMPRL(CountryCode.ECEN); 
            var crossSectionsInMprl = PrideZaApp.GetCssInMPRL(CountryCode.ECEN); 

            object pbstrInputFile = string.Empty;
            // The host writes the current input file path into the ref argument; it is read back
            // as a string and is null if the host gives something that is not a string.
            mystaadPro.GetSTAADFile(ref pbstrInputFile, true);
            string strInputFile = pbstrInputFile as string;

            string directoryPath = StaadProToIOM.GetIDAEStaticaDir(strInputFile);
            var conversionTable = StaadProToIOM.GetConversionTable(directoryPath);

            conversionTable.TableMaterials.Merge(materialsInProject);

            conversionTable.TableCrossSection.Merge(crossSectionsInProject);

            // The merged table is saved and then read back from disk, so the importer works with
            // what was actually stored rather than the in-memory copy.
            StaadProToIOM.SaveConversiontTables(directoryPath, conversionTable);
            importer.myConversionTable = StaadProToIOM.GetConversionTable(directoryPath);

            foreach (var matPlugin in materialsInProject)
            {
                // Names are added with null values only when absent, so a name that is already
                // present or repeated in the project list is added once.
                if (!importer.dictMaterial.ContainsKey(matPlugin.Name))
                {
                    importer.dictMaterial.Add(matPlugin.Name, null);
                }
            }

            foreach (var cs in crossSectionsInProject)
            {
                if (!importer.dictCrossSectionParameter.ContainsKey(cs.Name))
                {
                    importer.dictCrossSectionParameter.Add(cs.Name, null);
                }
            }
        }

        /// <summary>
        /// Imports whatever is currently selected in the host as one model; the project name is the
        /// input file name with its extension, for example "Frame.std" for "C:\m\Frame.std".
        /// </summary>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            SelectionStaadPro selection = GetSelection();
            IOMSettings settings = new IOMSettings();
            settings.CountryCode = countryCode;
           
                #region 1. Get filename
                object pbstrInputFile = string.Empty;
                mystaadPro.GetSTAADFile(ref pbstrInputFile, true);
                settings.FileName = pbstrInputFile as string;
            #endregion

            ModelBIM res = new ModelBIM();
            res.Project = Path.GetFileName(settings.FileName);
            res.Model = new OpenModel();
            res.Results = new OpenModelResult();
            res.Messages = new OpenMessages();
            res.Items = new List<BIMItemId>();

            GetModelFEAForSelection(ref res, requestedType, selection, settings, iDEAProgress);
            res.RequestedItems = requestedType;
            return res;
        }

        /// <summary>
        /// Imports one model per group, in group order; each group becomes the host selection
        /// before it is read, which leaves the last group selected when the loop ends.
        /// </summary>
        protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
        {
            List<ModelBIM> modelBIMs = new List<ModelBIM>();
            IOMSettings settings = new IOMSettings();
            settings.CountryCode = countryCode;
     
                #region 1. Get filename
                object pbstrInputFile = string.Empty;
                mystaadPro.GetSTAADFile(ref pbstrInputFile, true);
                settings.FileName = pbstrInputFile as string;
            #endregion
            foreach (var group in items)
            {
                ModelBIM res = new ModelBIM();
                res.Model = new OpenModel();
                res.Results = new OpenModelResult();
                res.Messages = new OpenMessages();
                res.Items = new List<BIMItemId>();
                // Activation must come before GetSelection, since GetModelFEAForSelection reads
                // the selection object and not the group's items.
                ActivateInBIM(group.Items);
                SelectionStaadPro selection = GetSelection();
                GetModelFEAForSelection(ref res, group.Type, selection, settings, iDEAProgress);

                res.RequestedItems = group.Type;
                modelBIMs.Add(res);

            }
            return modelBIMs;
        }

        /// <summary>
        /// Fills the containers in res by running the importer steps in order: base model, then
        /// connections or a single member, load cases, combinations and results, then saving the
        /// files and the conversion table.
        /// </summary>
        private void GetModelFEAForSelection(ref ModelBIM res, RequestedItemsType requestedType, SelectionStaadPro selection, IIOMSettings structuralSettings, IDEAProgress progress)
        {
            // Import from StaadPro
            StaadProToIOM importer = new StaadProToIOM(mystaadPro);

            object pbstrInputFile = string.Empty;
            mystaadPro.GetSTAADFile(ref pbstrInputFile, true);
            string strInputFile = pbstrInputFile as string;

            // The folder used for conversion tables is derived from the host's file path, while
            // the output file path further down comes from structuralSettings.FileName.
            string directoryPath = StaadProToIOM.GetIDAEStaticaDir(strInputFile);

            // When IxvolixRun is set the conversion table is only read from disk, and project
            // materials and sections are not merged in.
            if (!IxvolixRun)
            {
                UpdateMaterialsCssFromPrideZa(importer);
            }
            else
            {
                importer.myConversionTable = StaadProToIOM.GetConversionTable(directoryPath);
            }

            List<BIMItemId> bIMItemIds = new List<BIMItemId>();
            // Local references to the parts of res are what the importer receives, so its
            // additions show up in the returned ModelBIM.
            OpenModel openStructModel = res.Model;
            OpenModelResult openStructModelR = res.Results;
            OpenMessages openMessages = res.Messages;
            bIMItemIds = res.Items;

            char[] charsToTrim = { ',', '.', ' ' };
            string strInputFileFolder = Path.GetDirectoryName(structuralSettings.FileName);
            // Trailing commas, dots and spaces are stripped from the bare file name, so "Frame. "
            // becomes "Frame" before it is used in folder and file names.
            string strInputFileNameOnly = Path.GetFileNameWithoutExtension(structuralSettings.FileName).TrimEnd(charsToTrim);

            #region 5. Create Open model
            // Each step has its own try block: a failing step is logged and the next one still
            // runs on the partly built model.
            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModel");
                importer.CreateIDEAOpenModel(structuralSettings, ref openStructModel, ref openMessages);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }
            // Progress rises through 20, 40, 45, 50 and 60 as the steps finish.
            if (progress != null)
            {
                progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 20 });
            }

            // Connections take both the selected nodes and beams; the SingleMember case below uses
            // only the beams.
            if (requestedType == RequestedItemsType.Connections)
            {
                try
                {
                    ideaLogger.LogDebug("AddConnectionToOpenModel");
                    importer.AddConnectionToOpenModel(openStructModel, openMessages, selection.SelNodes, selection.SelBeams, bIMItemIds);

                }
                catch (Exception ex)
                {
                    AddErrMessage(ex);
                }
            }

            if (requestedType == RequestedItemsType.SingleMember)
            {
                try
                {
                    ideaLogger.LogDebug("AddSMemberToOpenModel");
                    importer.AddSMemberToOpenModel(openStructModel, openMessages, selection.SelBeams, bIMItemIds);
                }
                catch (Exception ex)
                {
                    AddErrMessage(ex);
                }
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 40 });
            }

            // Load cases come before combinations, since combinations are built on the same model
            // after the cases are added.
            try
            {
                ideaLogger.LogDebug("GetLoadCases");
                importer.GetLoadCases(openStructModel);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 45 });
            }


            try
            {
                ideaLogger.LogDebug("GetCombination");
                importer.GetCombination(openStructModel);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 50 });
            }

            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModelResults");
                importer.CreateIDEAOpenModelResults(openStructModel, ref openStructModelR);
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }
            #endregion
            #region 6. Save File

            // With folder "C:\m" and name "Frame", this yields the folder followed by the
            // PrideZaDir name and "Frame", then "\Frame.xml".
            string strXmlPath = strInputFileFolder + @"\" + CI.Common.DefaultFileNames.PrideZaDir + strInputFileNameOnly + @"\" + strInputFileNameOnly + ".xml";

            bool SaveResult = false;
            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModel");
                // For connections the file name gets the first selected node id appended, for
                // example "Frame12.xml" for node 12; with no node selected the indexing throws and
                // the catch logs it.
                if (requestedType == RequestedItemsType.Connections)
                {
                    SaveToFiles(openStructModel, openStructModelR, openMessages, Path.Combine(strInputFileFolder, CI.Common.DefaultFileNames.PrideZaDir + strInputFileNameOnly, strInputFileNameOnly + selection.SelNodes[0] + ".xml"));
                }
                else
                {
                    SaveResult = SaveToFiles(openStructModel, openStructModelR, openMessages, strXmlPath);
                }
            }
            catch (Exception ex)
            {
                AddErrMessage(ex);
            }
            #endregion
            if (progress != null)
            {
                progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 60 });
            }

            #region 7. Update Conversion table
            ConversionTable conversionTable = StaadProToIOM.GetConversionTable(directoryPath);
            // The importer's table is written back so entries it gathered during import persist
            // for the next run.
            StaadProToIOM.SaveConversiontTables(directoryPath, importer.myConversionTable);
            #endregion
 
            // The flag is set from SaveResult, which only the non-connection branch assigns.
            structuralSettings.CreatedSuccessfully = SaveResult;

        }

        /// <summary>
        /// Exceptions from the import steps are only logged here; nothing is added to the
        /// OpenMessages sent back.
        /// </summary>
        private void AddErrMessage(Exception ex)
        {
            ideaLogger.LogError("Error", ex);
        }

        #region Selection
        /// <summary>
        /// Counts are read first so the arrays passed by reference are sized before the host fills
        /// them; each array is then copied element by element into the selection lists.
        /// </summary>
        private SelectionStaadPro GetSelection()
        {
            SelectionStaadPro sel = new SelectionStaadPro();
            long lNodeCount = mystaadPro.Geometry.GetNoOfSelectedNodes();
            int[] arrSelNode = new int[lNodeCount];
            mystaadPro.Geometry.GetSelectedNodes(ref arrSelNode, 1);
            for (int i = 0; i < lNodeCount; i++)
            {
                sel.SelNodes.Add(arrSelNode[i]);
            }

            long lBeamCount = mystaadPro.Geometry.GetNoOfSelectedBeams();
            int[] arrSelBeam = new int[lBeamCount];
            mystaadPro.Geometry.GetSelectedBeams(ref arrSelBeam, 1);
            for (int i = 0; i < lBeamCount; i++)
            {
                sel.SelBeams.Add(arrSelBeam[i]);
            }

            return sel;
        }
        #endregion


        /// <summary>
        /// One static logger is shared by all instances of this class.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("staadpro.plugin.prideza");

        #region Save calculation
        /// <summary>
        /// Writes up to three UTF-16, indented XML files: the model at the given path, results at
        /// the path plus "R" and messages at the path plus "E", for example "Frame.xmlR" and
        /// "Frame.xmlE".
        /// </summary>
        protected bool SaveToFiles(OpenModel openStructModel, OpenModelResult openStructModelR, OpenMessages openMessages, string saveFileDialog)
        {
            try
            {
                #region create file
                XmlSerializer serializer = new XmlSerializer(typeof(OpenModel));
                // FileMode.Create overwrites an existing file; a missing target folder makes the
                // constructor throw, which ends in a false result.
                Stream saveFileStream = new FileStream(saveFileDialog, FileMode.Create);
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(saveFileStream, System.Text.Encoding.Unicode);
                writer.Formatting = System.Xml.Formatting.Indented;
                serializer.Serialize(writer, openStructModel);
                writer.Close();
                saveFileStream.Close();
                #endregion

                #region create Message
                // Results and messages are written only when not null, so a null one leaves any
                // older file of that kind in place.
                if (openStructModelR != null)
                {
                    XmlSerializer serializer1 = new XmlSerializer(typeof(OpenModelResult));
                    FileStream saveFileStream1 = new FileStream(saveFileDialog + "R", FileMode.Create);
                    System.Xml.XmlTextWriter writer1 = new System.Xml.XmlTextWriter(saveFileStream1, System.Text.Encoding.Unicode);
                    writer1.Formatting = System.Xml.Formatting.Indented;
                    serializer1.Serialize(writer1, openStructModelR);
                    writer1.Close();
                    saveFileStream1.Close();
                }
                if (openMessages != null)
                {
                    XmlSerializer serializer2 = new XmlSerializer(typeof(OpenMessages));
                    FileStream saveFileStream2 = new FileStream(saveFileDialog + "E", FileMode.Create);
                    System.Xml.XmlTextWriter writer2 = new System.Xml.XmlTextWriter(saveFileStream2, System.Text.Encoding.Unicode);
                    writer2.Formatting = System.Xml.Formatting.Indented;
                    serializer2.Serialize(writer2, openMessages);
                    writer2.Close();
                    saveFileStream2.Close();
                }
                #endregion
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
