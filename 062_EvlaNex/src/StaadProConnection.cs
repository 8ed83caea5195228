/*
 * Bridges a running or newly started structural modeler, reached through late-bound COM calls on a
 * dynamic object, to the OpenModel export and the connection wizard. CreateIDEAOpenModel opens a
 * model file, drives a StaadProToIOM importer through geometry, beams, load cases, combinations
 * and results, and saves the result as XML files. StartProjectManager records the requested
 * extension and shows the wizard. StartFromPM gathers the node and beam selection and hands
 * CreateIOM to IdeaLinkHelper.RunIDEAEvents as the callback that builds the model. The staadPro,
 * Importer, selNodes, selBeams and extension fields carry state between these entry points, so
 * StartProjectManager must run before StartFromPM for the selection checks to match the chosen
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Public;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using WelleNex;
using SyneLin.OpenModel.Connection;
using System.Linq;
using PrideZa.BIMLink;
using System.Diagnostics;
using SyneLin.ConnectionHelper;
using System.Windows.Interop;
using Application = System.Windows.Application;
using EvlaNex.Properties;
using System.ComponentModel;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.ConProjectManager;
using StaadProPlugIn_IDEA_Connection.Connector;
using System.Net.Http;
using SyneLin.Controls;

namespace EvlaNex
{
    ///<summary>Main plugin class.</summary>
    public class StaadProConnection : IProjectManagerStaadPro, IDisposable
	{
        /// <summary>
        /// One static logger is shared by every instance, so the static AddErrMessage can write to
        /// it without an instance.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.staadpro.con.connection");

        /// <summary>
        /// Source project path
        /// </summary>
        string sourceProjectPath;

        /// <summary>
        /// Source project name
        /// </summary>
        string projectName;

        /// <summary>
        /// Selected nodes
        /// </summary>
        List<int> selNodes;

        /// <summary>
        /// Selected beams
        /// </summary>
        List<int> selBeams;

        /// <summary>
        /// Main driving object - Bentley STAAD.Pro object
        /// </summary>
        private dynamic staadPro;

        /// <summary>
        /// IDEA OpenModel importer
        /// </summary>
        StaadProToIOM Importer;

        
        /// <summary>
        /// Logger name.
        /// </summary>
        private const string LoggerName = "STAADProConnectionLink";

        /// <summary>
        /// IDEA diagnostics
        /// </summary>
        private IDisposable ideaDiagnostics;

        /// <summary>
        /// SYNELIN CallerManager
        /// </summary>
        private CallerManager myCallerManager;

        /// <summary>
        /// Project connection VM
        /// </summary>
        private ProjectConnectionsVM myProjectConnectionsVM;


        /// <summary>
        /// Extension Cnn or smem
        /// </summary>
        private string extension = string.Empty;

        /// <summary>
        /// Constructor of the plugin class
        /// </summary>
        public StaadProConnection()
        {
            // Starts diagnostics logging to the named log file; the returned handle is kept in
            // ideaDiagnostics.
            ideaDiagnostics = IdeaDiagnostics.Init("STAADProConnectionLink.log", false, "<SENTRY_DSN>", false, null, null, true, null, null, null, null);
        }

        /// <summary>
        /// Creates IDEA XML Input File
        /// </summary> 
        /// <param name="worker">worker Backround worker</param>
        /// <param name="workingPath">workingPath Path to folder which will StaadPro connect export XML IDEA to.</param>
        /// <param name="p">p Path to Staad Project File</param>
        /// <param name="mynonConf">mynonConf A colection of information why non conformity ocured</param> 
		public string CreateIDEAOpenModel(BackgroundWorker worker, string workingPath, string p, IDictionary<string, IList<Guid>> mynonConf, ref string nonConformity)
		{
            // Records whether this call started the modeler itself; only then does the finally
            // block quit it, so an instance the user already had open is left running.
            bool bOpen = true;


            if (StaadProHelper.AnySTAADInstanceRunning())
            {
                bOpen = false;
            }


            // The type is looked up by COM ProgID; when the ProgID is not registered the lookup
            // gives null and the method returns null instead of a path.
            Type staadType = Type.GetTypeFromProgID("StaadPro.OpenSTAAD");
            object staad = staadType != null ? Activator.CreateInstance(staadType) : null;
		
		if (staad != null)		
            {
                staadPro = staad;
			// Calls on the dynamic reference are bound at run time, so a misspelled member fails
			// only when the line runs.
			dynamic sp = staadPro;
			sp.OpenSTAADFile(p);
			// A new importer is bound to the freshly opened model on each call, replacing any
			// importer left by an earlier call.
			Importer = new StaadProToIOM(staadPro);
				
                Importer.Worker = worker;
                if (worker != null)
                {
                    worker.ReportProgress(0, Properties.Resources.Initialize);
                }



                // IDEA OpenModel
                OpenModel openStructModel = new OpenModel();
                OpenModelResult openStructModelR = new OpenModelResult();
                OpenMessages openMessages = new OpenMessages();
                try
                {
                    if (sp != null)
                    {
                        worker?.ReportProgress(10, Properties.Resources.ImportStarted);
                      
                        IIOMSettings strSettings = new IOMSettings()
                        {
                            CountryCode = CountryCode.ECEN
                        };

                        // The order matters: CreateIDEAOpenModel fills the empty model through the
                        // ref parameters first, and the beam, load case, combination and result
                        // steps then add to that same model.
                        Importer.CreateIDEAOpenModel(strSettings, ref openStructModel, ref openMessages);

                        Importer.AddBeams(openStructModel, openMessages);

                        worker?.ReportProgress(55, Properties.Resources.LoadCases);
                        Importer.GetLoadCases(openStructModel);

                        worker?.ReportProgress(60, Properties.Resources.Combination);
                        Importer.GetCombination(openStructModel);

                        worker?.ReportProgress(80, Properties.Resources.InternalForces);
                        Importer.CreateIDEAOpenModelResults(openStructModel, ref openStructModelR);

                        // workingPath is joined by plain concatenation, so it must already end
                        // with a separator; for example "C:\work\" gives
                        // "C:\work\IDEAOpenModel.xml".
                        string filename = workingPath + @"IDEAOpenModel.xml";
                        if (!SaveToFiles(openStructModel, openStructModelR, openMessages, filename))
                        {
                            // An empty string signals a failed save, unlike the null returned when
                            // no COM object could be created.
                            return "";
                        }
                    }

                }
                catch (Exception err)
                {
                    // Any exception from the import steps is logged and reported as an empty
                    // string; the finally block still closes the model.
                    AddErrMessage(err);
                    return "";
                }
                finally
                {
                    if (sp != null)
                    {
                        // Runs on success, on a failed save and on an exception, so the model file
                        // is always closed once it was opened here.
                        sp.CloseSTAADFile();
                        if (bOpen)
                        {
                            //After finishing this command the model is imported, so close and invisible the app.
                            sp.Quit();
                        }
                    }
                }


                // This path is returned only after SaveToFiles reported success.
                return workingPath + @"IDEAOpenModel.xml";
			}

			// Null is returned only when no COM object was obtained, so callers can tell this case
			// from a failed import ("").
			return null;
		}

        /// <summary>
        /// Starting from PM  
        /// </summary>
        /// <param name="staadPro">STAADPRo</param>
        /// <param name="CallerManager">SYNELIN CallerManager</param>
        /// <param name="myDesignCode">Design code</param>
        /// <param name="selectedItem">Selected item</param>
        /// <returns></returns>
        public string StartFromPM(dynamic staadPro, int myDesignCode, CallerManager CallerManager, IConnectionVM selectedItem)
        {
            // The passed object replaces the stored one, so later calls such as CreateIOM use this
            // modeler instance.
            this.staadPro = staadPro;
            // Without a selected item the selection is read live from the modeler; with one, the
            // item's own node and member ids are used and the modeler's selection is ignored.
            if (selectedItem == null)
            {
                // Selected Nodes
                long lNoOfNodes = staadPro.Geometry.GetNoOfSelectedNodes();
                // The array is sized from the reported count, and only that many entries are
                // copied into selNodes.
                int[] intArrayForSelectedNodes = new int[lNoOfNodes];
                staadPro.Geometry.GetSelectedNodes(ref intArrayForSelectedNodes, 1);
                selNodes = new List<int>();
                for (int i = 0; i < lNoOfNodes; i++)
                {
                    selNodes.Add(intArrayForSelectedNodes[i]);
                }

                // Selected Beams
                long lNoOfBeams = staadPro.Geometry.GetNoOfSelectedBeams();
                int[] intArrayForSelectedBeams = new int[lNoOfBeams];
                staadPro.Geometry.GetSelectedBeams(ref intArrayForSelectedBeams, 0);
                selBeams = new List<int>();
                for (int i = 0; i < lNoOfBeams; i++)
                {
                    selBeams.Add(intArrayForSelectedBeams[i]);
                }
            }
            else
            {
                selNodes = new List<int>();
                for (int i =0; i < selectedItem.Nodes.Count; i++)
                {
                    selNodes.Add(selectedItem.Nodes[i].Id);
                }

                selBeams = new List<int>();
                for (int i = 0; i < selectedItem.Members.Count; i++)
                {
                    selBeams.Add(selectedItem.Members[i].Id);
                }
            }

            // A fresh importer is created for this modeler so that CreateIOM, called back later,
            // reads from the same instance.
            Importer = new StaadProToIOM(staadPro);

            return StartIDEA_Connection(true, myDesignCode, CallerManager);
        }

        /// <summary>
        /// Starts IDEA Connection according to selection from STAAD
        /// </summary>
        private string StartIDEA_Connection(bool waitForExit, int myDesignCode, CallerManager CallerManager)
        {
            // The checks depend on the extension stored by StartProjectManager: connection mode
            // needs exactly one node and at least one beam, member mode needs at least one beam.
            // Any other extension skips both checks.
            if (string.Equals(extension, "ideacon", StringComparison.OrdinalIgnoreCase) &&
                (selNodes.Count != 1 || selBeams.Count < 1))
            {
                System.Windows.Forms.MessageBox.Show(Resources.NoSelNodeBeam, Resources.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return null;
            }

            if (string.Equals(extension, "ideasmem", StringComparison.OrdinalIgnoreCase) && selBeams.Count < 1)
            {
                System.Windows.Forms.MessageBox.Show(Resources.NoSelNodeBeam, Resources.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return null;
            }

            object staadFile = string.Empty;

            ideaLogger.LogInformation($"StartIDEA_Connection - GetSTAADFile Start");

            // The file path comes back through a ref object argument; if the value is not a
            // string, file becomes null.
            staadPro.GetSTAADFile(ref staadFile, true);
            string file = staadFile as string;

            ideaLogger.LogInformation($"StartIDEA_Connection - GetSTAADFile End");

            string projectDir;
            string projectName;
            string connectionFile;
            // The output names are built from the model file, the caller's selected item and the
            // id of the first selected beam; for example, beam ids [12, 7] use "12".
            IdeaLinkHelper.GetProjectDirectoryAndNames(file, extension, CallerManager.SelectedItem.ToString(), selBeams[0].ToString(), out projectDir, out projectName, out connectionFile);

            try
            {
                IdeaConImportSettings setting = new IdeaConImportSettings();
                // extension smem
                if (string.Equals(extension, "ideasmem", StringComparison.OrdinalIgnoreCase))
                    setting = new IdeaSMemberImportSettings();

                setting.ConnectionFileName = connectionFile;
                setting.WaitForExit = waitForExit;
                setting.CanChangeDesignCodeInWizard = false;
                IdeaLinkHelper.SetSettingsByDesingCode(myDesignCode, setting);

                // The caller manager is held only while RunIDEAEvents runs and cleared afterwards,
                // so myCallerManager is non-null only during that call.
                myCallerManager = CallerManager;
                // CreateIOM is passed as the callback that builds the model when the link asks for
                // it, which is why the selection and importer must be prepared first.
                IdeaLinkHelper.RunIDEAEvents(CallerManager, setting, CreateIOM, projectName, projectDir, extension, false);
                myCallerManager = null;
            }
            catch (Exception e)
            {
                // Errors are logged only; the method returns null in every case.
                AddErrMessage(e);
            }

            return null;
        }


        public void StartProjectManagerSMember(dynamic staadPro)
        {
            // Member mode: the "ideasmem" extension controls both the selection check and the
            // settings type used later.
            StartProjectManager(staadPro, this, "ideasmem");
        }

        public void StartProjectManagerConnection(dynamic staadPro)
        {
            // Connection mode: "ideacon" requires exactly one node and at least one beam when the
            // connection is started.
            StartProjectManager(staadPro, this, "ideacon");
        }


        public void StartProjectManager(dynamic staadPro, IProjectManagerStaadPro pm, string extension)
        {
            // The extension is stored on the instance because StartIDEA_Connection reads it later,
            // not this call.
            this.extension = extension;
            string file = string.Empty;
            object staadFile = file;
            string projectPath = string.Empty;
            this.staadPro = staadPro;
            if (this.staadPro != null)
            {
                this.staadPro.GetSTAADFile(ref staadFile, true);
                file = staadFile as string;
                // Only the folder of the model file is kept here; the name is derived separately
                // below.
                projectPath = Path.GetDirectoryName(file);
            }

            // only work with a WPF application
            if (System.Windows.Application.Current == null)
            {
                // The wizard needs a WPF Application. When the host has none, a TalvoRix is
                // created, and constructing it sets Application.Current.
                new TalvoRix();
            }
            bool alwaysShowModalDialog = false;

            if (System.Windows.Application.Current.ToString() == "Bentley.Staad.ScriptEditor.ScriptEditorApp")
            {
                alwaysShowModalDialog = false;
            }

            IdeaWindowTools.ReadIdeaResources(true);

            
            // Trailing commas, dots and spaces are stripped; for example "frame ,.std" becomes
            // "frame ," and then "frame".
            string projectName = Path.GetFileNameWithoutExtension(file).TrimEnd(',', '.', ' ');
            ideaLogger.LogInformation("StartProjectManager");

            // The view model receives this object as its IProjectManagerStaadPro, so wizard
            // actions come back to this class.
            myProjectConnectionsVM = new ProjectConnectionsVM(pm, this.staadPro, projectName, projectPath, extension);           
            // The returned task is not awaited, so the code below runs without waiting for the
            // initialization to finish.
            myProjectConnectionsVM.InitAsync();
           
            IdeaConController cont = new IdeaConController(myProjectConnectionsVM);
            IntPtr hwnd = new IntPtr();
            bool? result = false;
            Wizard wizardWindow = new Wizard(cont, hwnd, delegate (WizardArgs ret)
            {
                // Closing the wizard disposes the view model; Dispose of this class disposes the
                // same object again if it is still referenced.
                myProjectConnectionsVM.Dispose();

                if (ret.Result.HasValue)
                {
                    result = ret.Result.Value;
                }
            });

            // Links the view model back to the window it runs in, which exists only after the
            // wizard is constructed.
            myProjectConnectionsVM.ParentWizard = wizardWindow;

            var questionOnLowGui = true;
            var topMost = true;
            wizardWindow.Show(alwaysShowModalDialog, questionOnLowGui, topMost);
        }

        /// <summary>
        /// A minimal WPF Application used only to host the wizard when the caller has no
        /// Application of its own.
        /// </summary>
        public class TalvoRix : Application
        {
            public TalvoRix()
            {
                // With explicit shutdown, closing the wizard window does not end the application
                // object's lifetime.
                ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
        }






        /// <summary>
        /// Create iom
        /// </summary>
        private void CreateIOM(IIOMSettings structuralSettings, IDEAProgress progress)
        {
            // The importer is created lazily, so the callback also works when StartFromPM did not
            // create one.
            if (Importer == null)
            {
                Importer = new StaadProToIOM(staadPro);
            }

            // IDEA OpenModel
            OpenModel openStructModel = new OpenModel();
            OpenModelResult openStructModelR = new OpenModelResult();
            OpenMessages openMessages = new OpenMessages();

            // The output folder and name come from the settings' file name; for
            // "C:\models\frame.std" the model is saved as "C:\models\frame.xml".
            sourceProjectPath = Path.GetDirectoryName(structuralSettings.FileName);
            projectName = Path.GetFileNameWithoutExtension(structuralSettings.FileName).TrimEnd(',', '.', ' ');

            try
            {
                ideaLogger.LogInformation("CreateIDEAOpenModel");
                // Each stage has its own try block, so a failure is logged and the later stages
                // still run on whatever the model holds so far.
                Importer.CreateIDEAOpenModel(structuralSettings, ref openStructModel, ref openMessages);
            }
            catch (Exception err)
            {
                AddErrMessage(err);
            }


            if (progress != null)
            {
                // The progress values 20, 40, 45, 50 and 60 are fixed milestones and do not
                // measure actual work.
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 20
                });
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 40
                });
            }

            try
            {
                ideaLogger.LogInformation("GetLoadCases");
                Importer.GetLoadCases(openStructModel);
            }
            catch (Exception err)
            {
                AddErrMessage(err);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 45
                });
            }
            try
            {
                ideaLogger.LogInformation("GetCombination");
                Importer.GetCombination(openStructModel);
            }
            catch (Exception err)
            {
                AddErrMessage(err);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 50
                });
            }

            try
            {
                ideaLogger.LogInformation("CreateIDEAOpenModelResults");
                Importer.CreateIDEAOpenModelResults(openStructModel, ref openStructModelR);
            }
            catch (Exception err)
            {
                AddErrMessage(err);
            }

            string fileName = sourceProjectPath + @"\" + projectName + ".xml";

            bool bSaved = false;

            try
            {
                ideaLogger.LogInformation("CreateIDEAOpenModel");
                bSaved = SaveToFiles(openStructModel, openStructModelR, openMessages, fileName);
            }
            catch (Exception err)
            {
                AddErrMessage(err);
            }

            if (progress != null)
            {
                progress.Report(new IDEAProgressReport()
                {
                    CurrentProgressAmount = 60
                });
            }

            // Success reflects only whether the files were saved; errors logged by the earlier
            // stages do not clear it.
            structuralSettings.CreatedSuccessfully = bSaved;
        }

        public static ProjectSelection CreateProject(int designCode,PrideZa.ConProjectManager.SelectionDescriptorSerializable selectionDesc, string projectName)
        {
            // Input codes map to indexes: 1→0, 8→1, 9→2, 6→3, 10→4 and 11→5. Any other code keeps
            // 0, the same as code 1.
            int iDesignCode = 0;
            switch (designCode)
            {
                case 1:
                    iDesignCode = 0;
                    break;
                case 8:
                    iDesignCode = 1;
                    break;
                case 9:
                    iDesignCode = 2;
                    break;
                case 6:
                    iDesignCode = 3;
                    break;
                case 10:
                    iDesignCode = 4;
                    break;
                case 11:
                    iDesignCode = 5;
                    break;
            }
            ProjectSelection projectSelection = new ProjectSelection();

            projectSelection.DesignCode = iDesignCode;
            projectSelection.SelectionDescriptorSerializable = selectionDesc;
            projectSelection.Description = projectName;

            return projectSelection;
        }




        /// <summary>
        /// Save all xml part os the PrideZa connection
        /// </summary>
        /// <param name="openStructModel"></param>
		/// <param name="openStructModelR"></param>
		/// <param name="openMessages"></param>
        /// <param name="saveFileDialog"></param>
        protected bool SaveToFiles(OpenModel openStructModel, OpenModelResult openStructModelR, OpenMessages openMessages, string saveFileDialog)
		{
			// Writes up to three files: the model to the given path, results to the path with "R"
			// appended and messages to the path with "E" appended; for "frame.xml" these are
			// "frame.xmlR" and "frame.xmlE".
			try
			{
				// Connection Model
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(OpenModel));
				// FileMode.Create overwrites an existing file, and Encoding.Unicode writes UTF-16
				// text.
				using (Stream fs = new FileStream(saveFileDialog, FileMode.Create))
				using (XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Unicode))
				{
					writer.Formatting = Formatting.Indented;
					xmlSerializer.Serialize(writer, openStructModel);
					writer.Close();
					fs.Close();
				}
               
				// The results and messages files are skipped when their objects are null; the
				// model file is always attempted.
				if (openStructModelR != null)
				{
                    XmlSerializer XmlStructModelResult = new XmlSerializer(typeof(OpenModelResult));
					using (FileStream StructResult = new FileStream(saveFileDialog + "R", FileMode.Create))
					using (XmlTextWriter writer2 = new XmlTextWriter(StructResult, Encoding.Unicode))
					{
						writer2.Formatting = Formatting.Indented;
						XmlStructModelResult.Serialize(writer2, openStructModelR);
						writer2.Close();
						StructResult.Close();
					}
				}

				if (openMessages != null)
				{
                    XmlSerializer xmlOpenMessages = new XmlSerializer(typeof(OpenMessages));
					using (FileStream fsErr = new FileStream(saveFileDialog + "E", FileMode.Create))
					using (XmlTextWriter writer3 = new XmlTextWriter(fsErr, Encoding.Unicode))
					{
						writer3.Formatting = Formatting.Indented;
						xmlOpenMessages.Serialize(writer3, openMessages);
						writer3.Close();
						fsErr.Close();
					}
				}
				// True means all requested files were written without an exception.
				return true;
			}
			catch (Exception )
			{
				// Any failure returns false without logging. Files written before the failure stay
				// on disk.
				return false;
			}

		}

        private static void AddErrMessage(Exception ex)
        {
            // The logged text reads "Error : <message> Line: <stack trace>", with the full stack
            // trace placed after the "Line:" label.
            string text = "Error : ";
            text += ex.Message;
            text += " Line: ";
            text += ex.StackTrace;
            ideaLogger.LogError(text);
        }

        public void TestFile(dynamic staadPro, FileInfo file)
        {
            // Only the first line is examined; an empty file has no first line, so the indexing
            // throws.
            string txt = File.ReadAllLines(file.FullName)[0];
            // Files whose first line lacks "STAAD SPACE" are skipped without being opened.
            if (!txt.Contains("STAAD SPACE"))
                return;

            // The model stays open in the passed instance while the importer's TestFile runs, and
            // is closed afterwards.
            staadPro.OpenSTAADFile(file.FullName);
            StaadProToIOM imp = new StaadProToIOM(staadPro);
            imp.TestFile(file);
            staadPro.CloseSTAADFile();
        }

        /// <summary>
        /// The Dispose method is called by the using statement
        /// </summary> 
        public void Dispose()
        {
            // Only the view model is disposed here; the diagnostics handle and the modeler object
            // are not released.
            if (myProjectConnectionsVM != null)
                myProjectConnectionsVM.Dispose();
        }

        public string TestConnection(List<int> selNodes, List<int> selBeams, List<int> mergBeams, string IxvolixProjectFile, bool quitSTAAD, string fileName, string countryCode, ref string errorCode)
        {
            return null;
        }

    }
}
