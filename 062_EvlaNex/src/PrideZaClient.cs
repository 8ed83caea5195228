/*
 * Connects to STAAD.Pro through its OpenSTAAD COM object and either hosts the PrideZa plugin over
 * gRPC or exports a model to OpenModel XML files. Start attaches to the running instance, and
 * StartPrideZa then builds a hosting from PluginFactory, subscribes to status changes, derives a
 * save path from the open model, and blocks until the hosting run completes. CreateIDEAOpenModel
 * creates its own OpenSTAAD instance, stores it in the shared staadPro field, runs the WelleNex
 * importer steps in a fixed order while reporting progress, and writes the results through
 * SaveToFiles. Because the field is shared, a later StartPrideZa on the same client uses the
 * instance that CreateIDEAOpenModel created.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using WelleNex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CI.Common;

namespace EvlaNex
{
    public class PrideZaClient
    {
        
        private dynamic staadPro;

        /// <summary>
        /// Set in StartPrideZa and cleared by the Finished status handler, which also detaches
        /// itself.
        /// </summary>
        private IBIMPluginHosting feaAppHosting;

        private WelleNex.StaadProToIOM Importer;
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.staadpro.con.client");  

        /// <summary>
        /// Marshal.GetActiveObject throws a COMException when no STAAD.Pro instance is registered
        /// as running, so STAAD.Pro must already be open.
        /// </summary>
        public static void Start()
        {
            // Start with active object if instance already running
            (new PrideZaClient(Marshal.GetActiveObject("StaadPro.OpenSTAAD"))).StartPrideZa();
        }

        public PrideZaClient(dynamic mystaadPro)
        {
            staadPro = mystaadPro;
        }

        public AppStatus PrideZaStatus { get; set; }

        public void StartPrideZa()
        {
            PluginFactory factory = new PluginFactory(staadPro);
            GrpcBimHostingFactory hostingFactory = new GrpcBimHostingFactory(factory, new PluginLogger(ideaLogger));
            feaAppHosting = hostingFactory.Create();
            // The handler is attached before RunAsync so that the Finished status can detach it
            // and release the hosting.
            feaAppHosting.AppStatusChanged += PrideZappStatusChanged;


            ideaLogger.LogInformation("StaadPro start CCM");
            
            string saveFileDialog = string.Empty;
            // The open model's path comes back through the ref parameter and sets where the plugin
            // output is placed.
            staadPro.GetSTAADFile(ref saveFileDialog, true);
            ideaLogger.LogInformation("Test StaadPro file name :" + saveFileDialog);
            
            string workingPath = System.IO.Path.GetDirectoryName(saveFileDialog);
            var filename = System.IO.Path.GetFileNameWithoutExtension(saveFileDialog);
            // Example: "frame1. .std" loses its extension to become "frame1. ", and the trim then
            // gives "frame1"; PrideZaDir is joined to the name by plain concatenation inside the
            // model's directory.
            char[] charsToTrim = { ',', '.', ' ' };
            string trimmedFilename = filename.TrimEnd(charsToTrim);
            string pathToSave = Path.Combine(workingPath, DefaultFileNames.PrideZaDir + trimmedFilename);
            
            // Wait blocks the calling thread until hosting ends and rethrows any failure wrapped
            // in an AggregateException; the current process id is passed as the first argument.
            feaAppHosting.RunAsync(Process.GetCurrentProcess().Id.ToString(), pathToSave).Wait();

        }

        private void PrideZappStatusChanged(object sender, ISEventArgs e)
        {
            // Other statuses are ignored; after Finished, feaAppHosting is null.
            if (e.Status == AppStatus.Finished)
            {
                feaAppHosting.AppStatusChanged -= PrideZappStatusChanged;
                feaAppHosting = null;
            }
        }

        /// <summary>
        /// Opens the model at p in a new OpenSTAAD instance and writes the exchange files under
        /// workingPath. Returns the model file path, "" when the export fails, or null when no
        /// instance could be created.
        /// </summary>
        public string CreateIDEAOpenModel(BackgroundWorker worker, string workingPath, string p, IDictionary<string, IList<Guid>> mynonConf, ref string nonConformity)
        {
            // The instance is quit at the end only if no STAAD instance was running before this
            // call.
            bool quitSTAAD = true;
            if (StaadProHelper.AnySTAADInstanceRunning())
            {
                quitSTAAD = false;
            }

            // GetTypeFromProgID returns null when the ProgID is not registered, which leads to the
            // null return.
            Type staadType = Type.GetTypeFromProgID("StaadPro.OpenSTAAD");
            var o = staadType != null ? Activator.CreateInstance(staadType) : null;

            if (o != null)
            {
                // This replaces the object given to the constructor, so later calls on this client
                // use the new instance.
                staadPro = o;

                // Opening the file and setting up the importer happen outside the try, so
                // exceptions from them reach the caller instead of producing "".
                staadPro.OpenSTAADFile(p);
                Importer = new WelleNex.StaadProToIOM(staadPro);
                Importer.Worker = worker;
                if (worker != null)
                {
                    worker.ReportProgress(0, EvlaNex.Properties.Resources.Initialize);
                }
                // These starting instances are replaced through the importer's out parameters.
                OpenModel openModel = new OpenModel();
                OpenMessages openMessages = new OpenMessages();
                OpenModelResult openModelResult = new OpenModelResult();
                bool exportFailed = false;
                try
                {
                    if (staadPro != null)
                    {
                        worker?.ReportProgress(10, EvlaNex.Properties.Resources.ImportStarted);

                        IIOMSettings settings = new IOMSettings();
                        // Every export from this method uses the ECEN country code.
                        settings.CountryCode = CountryCode.ECEN;

                        // Order matters: this creates the model and messages, AddBeams,
                        // GetLoadCases and GetCombination fill the model, and results are built
                        // last from the filled model; the progress values 10, 55, 60 and 80 are
                        // fixed percentages.
                        Importer.CreateIDEAOpenModel(settings, out openModel, out openMessages);

                        Importer.AddBeams(openModel, openMessages);
                        
                        worker?.ReportProgress(55, EvlaNex.Properties.Resources.LoadCases);
                        
                        Importer.GetLoadCases(openModel);
                        
                        worker?.ReportProgress(60, EvlaNex.Properties.Resources.Combination);
                        
                        Importer.GetCombination(openModel);
                        
                        worker?.ReportProgress(80, EvlaNex.Properties.Resources.InternalForces);

                        Importer.CreateIDEAOpenModelResults(openModel, out openModelResult);

                        // workingPath is concatenated rather than combined, so it must already end
                        // with a directory separator. A false result from SaveToFiles marks the export as failed.
                        exportFailed = !this.SaveToFiles(openModel, openModelResult, openMessages, workingPath + "IDEAOpenModel.xml");
                    }
                }
                catch (Exception)
                {
                    // Any exception from the import steps or saving is discarded and shows up only
                    // as the "" return value.
                    exportFailed = true;
                }
                finally
                {
                    // The file is closed even when the export fails. Quit still runs afterwards
                    // for an instance started here.
                    if (staadPro != null)
                    {
                        staadPro.CloseSTAADFile();
                    }
                }

                if (quitSTAAD)
                {
                    // This quits only the instance created above, because quitSTAAD is false
                    // whenever another instance was already running.
                    staadPro.Quit();
                }
                if (exportFailed)
                {
                    return "";
                }
                // This is the same concatenated path SaveToFiles wrote to, and the R and E
                // companion files sit beside it.
                return workingPath + "IDEAOpenModel.xml";
            }
            else
                return null;
        }

        /// <summary>
        /// Writes the model to the given path, the results (when not null) to path + "R" and the
        /// messages (when not null) to path + "E", each as indented UTF-16 XML that replaces any
        /// existing file; e.g. "IDEAOpenModel.xml" also yields "IDEAOpenModel.xmlR" and
        /// "IDEAOpenModel.xmlE". Any exception returns false, possibly after earlier files were
        /// already written.
        /// </summary>
        protected bool SaveToFiles(OpenModel openStructModel, OpenModelResult openStructModelR, OpenMessages openMessages, string saveFileDialog)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OpenModel));
                
                using (Stream fileStream = new FileStream(saveFileDialog, FileMode.Create))
                using (XmlTextWriter xmlWriter = new XmlTextWriter(fileStream, System.Text.Encoding.Unicode))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    serializer.Serialize(xmlWriter, openStructModel);
                    xmlWriter.Close();
                    fileStream.Close();
                }

                if (openStructModelR != null)
                {
                    XmlSerializer serializerR = new XmlSerializer(typeof(OpenModelResult));
                   
                    using (FileStream fileStreamR = new FileStream(saveFileDialog + "R", FileMode.Create))
                    using (XmlTextWriter xmlWriterR = new XmlTextWriter(fileStreamR, System.Text.Encoding.Unicode))
                    {
                        xmlWriterR.Formatting = Formatting.Indented;
                    
                        serializerR.Serialize(xmlWriterR, openStructModelR);
                        xmlWriterR.Close();
                        fileStreamR.Close();
                    }
                }

                if (openMessages != null)
                {
                    XmlSerializer serializerE = new XmlSerializer(typeof(OpenMessages));
                   
                    using (FileStream fileStreamE = new FileStream(saveFileDialog + "E", FileMode.Create))
                    using (XmlTextWriter xmlWriterE = new XmlTextWriter(fileStreamE, System.Text.Encoding.Unicode))
                    {
                        xmlWriterE.Formatting = Formatting.Indented;
                   
                        serializerE.Serialize(xmlWriterE, openMessages);
                        xmlWriterE.Close();
                        fileStreamE.Close();
                    }
                }

                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }


        /// <summary>
        /// Files whose first line lacks "STAAD SPACE" are skipped silently; an empty file makes the
        /// index throw IndexOutOfRangeException.
        /// </summary>
        public void TestFile(dynamic staadPro, FileInfo file)
        {
            if (!File.ReadAllLines(file.FullName)[0].Contains("STAAD SPACE"))
                return;

            // This uses the instance passed in rather than the field, and closes the file
            // afterwards without quitting STAAD.
            staadPro.OpenSTAADFile(file.FullName);

            var Importer1 = new StaadProToIOM(staadPro);

            Importer1.TestFile(file);
            
            staadPro.CloseSTAADFile();
        }

        public void Dispose()
        {
        }
    }
}
