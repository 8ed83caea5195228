/*
 * Runs the interactive export. It checks that Tekla is connected and asks the user to pick a
 * connection point, then the beams, then more connection parts. The pick and the design code are
 * bundled and passed to the configured IProjectStorage. A non-empty returned path counts as
 * success: it is stored in ProjectPath, a done message is shown, and IdeaConnection.exe may be
 * started on it. Missing connection, point or beams throw, while a cancelled or failed write
 * returns false. SelectConnectionParts and GetName also serve the other export classes.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using SyneLin.ConnectionService.Tools;
using SyneLin.TeklaLink.Properties;

using Microsoft.Win32;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public class TeklaToIdeaCon : ExportStrategy
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.idearsteklalink2017.teklatoidea");

        private int designCode;
        private bool startIdea;
        private IProjectStorage projectStorage;

        /// <summary>
        /// Set only after a successful write, so a failed export keeps the previous value.
        /// </summary>
        public string ProjectPath { get; set; }

        public TeklaToIdeaCon(IProjectStorage storage, int designCode, bool startIdea)
        {
            this.designCode = designCode;
            this.startIdea = startIdea;
            ProjectStorage = storage; 
        }

        /// <summary>
        /// Can be swapped after construction; ExportConnection uses whatever storage is set when it
        /// runs, with no null check.
        /// </summary>
        public IProjectStorage ProjectStorage
        {
            get
            {
                return projectStorage;
            }
            set
            {
                projectStorage = value;
            }
        }

        public override bool Export()
        {
            return IdeaWindowTools.OpenDialog<bool>(ExportConnection);
        }

        /// <summary>
        /// Fixed name passed as the last argument of WriteProjectToFile in each export path.
        /// </summary>
        internal static string GetName()
        {
            return "TS2017";
        }

        private bool ExportConnection(Window window)
        {
            Model myModel = new Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }
            ModelInfo modelInfo = myModel.GetInfo();

            Picker mySelection = new Picker();
            ideaLogger.LogInformation("Picking point");
            Tekla.Structures.Geometry3d.Point pointInModel = mySelection.PickPoint(Resources.SelectConnPointMsg);

            // A null point throws before any beams are picked.
            if (pointInModel == null)
            {
                throw new Exception(Resources.InvalidPointMsg);
            }

            List<Beam> mySelectedBeams = new List<Beam>();
            ModelObjectEnumerator msel = null;
            try
            {
                ideaLogger.LogInformation("Picking beams");
                // An ApplicationException from the pick is swallowed and leaves msel null, so the
                // empty-beam check below then throws.
                msel = mySelection.PickObjects(Picker.PickObjectsEnum.PICK_TWO_OBJECTS, Resources.SelectBeamsMsg);
            }
            catch (ApplicationException)
            {
            }

            if (msel != null)
            {
                ideaLogger.LogInformation(String.Format("{0} beams were selected", msel.GetSize()));
                // Tracks identifiers so a beam returned twice is added once; objects that are not
                // beams are skipped.
                HashSet<Identifier> addedBeams = new HashSet<Identifier>();
                while (msel.MoveNext())
                {
                    Beam b = msel.Current as Beam;
                    if (b != null && !addedBeams.Contains(b.Identifier))
                    {
                        mySelectedBeams.Add(b);
                        addedBeams.Add(b.Identifier);
                    }
                }
                
            }

            if (mySelectedBeams.Count < 1)
            {
                throw new Exception(Resources.NoSelectedBeamMsg);
            }

            // The parts pick is optional; nothing picked gives an empty list.
            var connectionParts = SelectConnectionParts(mySelection);

            SelectedItemsInTS tekSelection = new SelectedItemsInTS()
            {
                DesignCode = designCode,
                ConnectionPoint = pointInModel,
                SelectedBeams = mySelectedBeams,
                ConnectionParts = connectionParts
            };

            // The storage signals cancel or failure with an empty or null path.
            string fileName = ProjectStorage.WriteProject(window, myModel, tekSelection);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            Tekla.Structures.Model.Operations.Operation.DisplayPrompt(Resources.DoneMsg);
            if (startIdea)
            {
                // OpenIdeaConnApp blocks until the application exits, so ProjectPath is set and
                // Export returns only afterwards.
                OpenIdeaConnApp(fileName);
            }

            ProjectPath = fileName;
            return true;
        }

        /// <summary>
        /// Returns the picked objects that are parts, beams included; other objects are skipped and
        /// repeats are kept. A failed or cancelled pick gives an empty list, not an exception.
        /// </summary>
        internal static List<Part> SelectConnectionParts(Picker picker)
        {
            ideaLogger.LogInformation("Picking parts of the connection");
            ModelObjectEnumerator parts = null;
            try
            {
                parts = picker.PickObjects(Picker.PickObjectsEnum.PICK_TWO_OBJECTS, Resources.SelectPartsMsg);
            }
            catch (ApplicationException)
            {
            }

            List<Part> connectionParts = new List<Part>();
            if (parts != null)
            {
                ideaLogger.LogInformation(String.Format("{0} parts of the connection were selected", parts.GetSize()));
                while (parts.MoveNext())
                {
                    Beam b = parts.Current as Beam;
                    if (b != null)
                    {
                        connectionParts.Add(b);
                    }
                    else
                    {
                        Part p = parts.Current as Part;
                        if (p != null)
                        {
                            connectionParts.Add(p);
                        }
                    }
                }
            }

            return connectionParts;

        }

        internal static void OpenIdeaConnApp(string fileName)
        {
            // The executable is looked up next to this assembly; if it is absent nothing starts
            // and no error is raised.
            var newProcessFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string newProcessPath = Path.Combine(newProcessFolder, "IdeaConnection.exe");
            if (File.Exists(newProcessPath))
            {
                using (var p = new Process())
                {
                    // Quoting keeps a path with spaces as one argument.
                    var prm = string.Format("\"{0}\"", fileName);
                    var ps = new ProcessStartInfo(newProcessPath, prm);
                    p.StartInfo = ps;
                    p.Start();
                    // Blocks with no timeout until IdeaConnection exits.
                    p.WaitForExit();
                    while (!p.HasExited)
                    {
                        p.WaitForExit(500);
                    }
                }
            }
        }
    }
}
