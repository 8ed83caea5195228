/*
 * Interactive export of one Tekla connection to an IDEA connection project, with the actual
 * writing delegated to an IProjectStorage. Export goes through IdeaWindowTools.OpenDialog, which
 * loads shared resources and hands the main window to ExportConnection. That method checks the
 * Tekla connection, then asks the user to pick a point, one or more beams (de-duplicated by
 * identifier) and optional connection parts. It packs them with the design code into
 * SelectedItemsInTS and passes them to the storage. A non-empty returned path leads to a done
 * prompt, an optional blocking launch of IdeaConnection.exe, and ProjectPath being stored. A
 * missing Tekla connection, point or beam selection throws instead of returning false.
 */
#region Includes
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.UI;
using Operation = Tekla.Structures.Model.Operations.Operation;
using MessageBox = System.Windows.MessageBox;
using GALVENO.UI.Common.Properties;
using Window = System.Windows.Window;
using ConModeler.DataProviderService;
using Tekla.Structures.Model;
using PrideZa.Tekla;
using GALVENO;
using System.Linq;
using PrideZa.Diagnostics;
#endregion

namespace SyneLin.TeklaLink
{
	public class TeklaToIdeaCon : ExportStrategy
    {
        /// <summary>
        /// Static so the static picking and launch helpers can log too.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.teklalink.teklatoideacon");
        readonly int designCode;
        readonly bool startIdea;
        /// <summary>
        /// Set only after a successful export and after IdeaConnection has closed when it is
        /// launched; a failed or cancelled export leaves the previous value.
        /// </summary>
        public string ProjectPath { get; set; }

        public TeklaToIdeaCon(IProjectStorage storage, int designCode, bool startIdea)
        {
            this.designCode = designCode;
            this.startIdea = startIdea;
            // Storage decides where and how the project is written; WriteProject here returns
            // empty on cancel or error.
            this.ProjectStorage = storage;
        }

        /// <summary>
        /// Read at export time, so replacing it after construction changes where the next export is
        /// written.
        /// </summary>
        public IProjectStorage ProjectStorage { get; set; }

        /// <summary>
        /// Returns false when the storage wrote nothing; picking errors propagate as exceptions.
        /// </summary>
        public override bool Export()
        {
            // the export will be done in Dialog level.
            return IdeaWindowTools.OpenDialog(ExportConnection);
        }
        
        /// <summary>
        /// Source tag recorded in written project files.
        /// </summary>
        internal static string GetName()
        {
            return "TS";
        }

        private bool ExportConnection(Window window)
        {
            Model model = new Model();

            if (!model.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }
            ModelInfo modelInfo = model.GetInfo();

            Picker picker = new Picker();
            // select connection point:
            ideaLogger.LogInformation("Picking point");
            // A null point, for example when picking yields nothing, aborts the export with an
            // exception.
            Point p = picker.PickPoint(Resources.SelectConnPointMsg);
            
            if (p == null)
            {
                throw new Exception(Resources.InvalidPointMsg);
            }

            // select the beam(s):
            var beams = new List<Beam>();
            ModelObjectEnumerator mo = null;
            // The picker reports an interrupted pick as ApplicationException; it is treated as an
            // empty selection, leaving mo null.
            try
            {
                ideaLogger.LogInformation("Picking beams");
                mo = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, Resources.SelectBeamsMsg);
            }
            catch (ApplicationException)
            {
                // nothing selected
            }
            if (mo != null)
            {
                ideaLogger.LogInformation(string.Format("{0} beams were selected", mo.GetSize()));
                //unique
                var unique = new HashSet<Identifier>();
                while (mo.MoveNext())
                {
                    if (mo.Current is Beam b && !unique.Contains(b.Identifier))
                    {
                        beams.Add(b);
                        unique.Add(b.Identifier);
                    }
                }
            }
            // At least one distinct beam is required; two picks of the same beam count as one.
            if (beams.Count < 1)
            {
                throw new Exception(Resources.NoSelectedBeamMsg);
            }

            // Select connection parts
            var otherParts = SelectConnectionParts(picker);

            var selection = new SelectedItemsInTS()
            {
                DesignCode = designCode,
                ConnectionPoint = p,
                SelectedBeams = beams,
                ConnectionParts = otherParts
            };

            // The dialog owner window is forwarded so the storage's save dialog can be modal to
            // it.
            var projectPath = ProjectStorage.WriteProject(window, model, selection);

            if (string.IsNullOrEmpty(projectPath))
            {
                return false;
            }

            Operation.DisplayPrompt(Resources.DoneMsg);

            // OpenIdeaConnApp blocks until the launched application exits, so ProjectPath is
            // assigned only afterwards.
            if (startIdea)
            {
                OpenIdeaConnApp(projectPath);
            }
            ProjectPath = projectPath;
            return true;
        }
        
        /// <summary>
        /// Returns an empty list when nothing is picked or the pick is interrupted; unlike beam
        /// picking, duplicates are kept.
        /// </summary>
        internal static List<Part> SelectConnectionParts(Picker picker)
        {
            ideaLogger.LogInformation("Picking parts of the connection");
            ModelObjectEnumerator mo = null;
            try
            {
                mo = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, Resources.SelectPartsMsg);
            }
            catch (ApplicationException)
            {
                // nothing selected
            }

            var otherParts = new List<Part>();
            if (mo != null)
            {
                ideaLogger.LogInformation(string.Format("{0} parts of the connection were selected", mo.GetSize()));
                while (mo.MoveNext())
                {
                    // A Beam is also a Part, so both branches add to the same list; objects that
                    // are not parts are dropped.
                    if (mo.Current is Beam b)
                    {
                        otherParts.Add(b);
                    }
                    else if (mo.Current is Part part)
                    {
                        otherParts.Add(part);
                    }

                }
            }
            return otherParts;
        }

        internal static void OpenIdeaConnApp(string fileName)
        {
            // The executable is expected next to the running assembly; if it is absent the method
            // returns silently.
            string pathIdea = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IdeaConnection.exe");
            if (File.Exists(pathIdea))
            {
                using (Process proc = new Process())
                {
                    // The path is quoted so a file name containing spaces arrives as one argument.
                    string args = string.Format("\"{0}\"", fileName);
                    var startinfo = new ProcessStartInfo(pathIdea, args);
                    proc.StartInfo = startinfo;
                    proc.Start();
                    // Blocks the calling thread until the launched application closes.
                    proc.WaitForExit();
                    while (!proc.HasExited)
                    {
                        proc.WaitForExit(500);
                    }
                }
            }
        }
    }
}
