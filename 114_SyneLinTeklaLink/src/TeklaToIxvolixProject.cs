/*
 * Picks a connection in Tekla as TeklaToIdeaCon does, but saves the raw pick instead of a built
 * connection project. After the point, beams and parts are chosen, a save dialog asks for an .agp
 * path. IxvolixProjectFactory.CreateProjectFile then writes the design code, point, beams, parts
 * and current model path there. Export returns true after writing and showing the done message,
 * and false on cancel or write failure. No connection, no point or no beams throw.
 */
using PrideZa.Diagnostics;

using SyneLin.TeklaLink.Properties;
using System;
using System.Collections.Generic;
using System.Windows;

using Microsoft.Win32;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Picks a connection in Tekla and saves it as an Ixvolix project (.agp) instead of a connection
    /// project.
    /// </summary>
    public class TeklaToIxvolixProject : ExportStrategy
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.exportlink.toagata");

        /// <summary>
        /// Passed unchanged into the project file.
        /// </summary>
        private int designCode;

        public TeklaToIxvolixProject(int designCode)
        {
            this.designCode = designCode;
        }

        public override bool Export()
        {
            Model myModel = new Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }
            // Read before picking; its ModelPath is stored in the project file.
            ModelInfo modelInfo = myModel.GetInfo();

            Picker mySelection = new Picker();
            ideaLogger.LogInformation("Picking point");
            Tekla.Structures.Geometry3d.Point pointInModel = mySelection.PickPoint(Resources.SelectConnPointMsg);

            if (pointInModel == null)
            {
                throw new Exception(Resources.InvalidPointMsg);
            }

            List<Beam> mySelectedBeams = new List<Beam>();
            ModelObjectEnumerator msel = null;
            try
            {
                ideaLogger.LogInformation("Picking beams");
                // A failed pick is logged as a warning and leaves msel null, so the empty-beam
                // check throws.
                msel = mySelection.PickObjects(Picker.PickObjectsEnum.PICK_TWO_OBJECTS, Resources.SelectBeamsMsg);
            }
            catch (ApplicationException aex)
            {
                ideaLogger.LogWarning("Pick objects failed", aex);
            }

            if (msel != null)
            {
                ideaLogger.LogInformation(String.Format("{0} beams were selected.", msel.GetSize()));
                // Drops a beam returned more than once and skips objects that are not beams.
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

            ideaLogger.LogInformation("Picking parts of the connection");
            ModelObjectEnumerator parts = null;
            try
            {
                // A failed parts pick is ignored silently, and the project is written with an
                // empty parts list.
                parts = mySelection.PickObjects(Picker.PickObjectsEnum.PICK_TWO_OBJECTS, Resources.SelectPartsMsg);
            }
            catch (ApplicationException)
            {
            }

            List<Part> connectionParts = new List<Part>();
            if (parts != null)
            {
                ideaLogger.LogDebug(String.Format("{0} parts of the connection were selected.", parts.GetSize()));
                // Beams and other parts both go into the list; objects that are neither are
                // skipped.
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

            //save dialog
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = "idea-tekla"; // Default file name
            dlg.DefaultExt = ".agp"; // Default file extension
            dlg.Filter = "Ixvolix project (.agp)|*.agp"; // Filter files by extension
            // Zero-size, borderless, topmost window kept off the taskbar and not activated; it
            // only serves as the save dialog's owner.
            Window win = new Window
            {
                Width = 0.0,
                Height = 0.0,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
            };
            win.Show();
            Nullable<bool> result = dlg.ShowDialog(win);
            // Closed right after the dialog returns, whatever the result.
            win.Close();

            // Process save file dialog box results
            if (result != true)
            {
                // Cancelling the dialog writes nothing.
                return false;
            }
            ideaLogger.LogDebug("Writing file '" + dlg.FileName + "'.");
            // The stored model path is the one read before the picks started.
            try
            {
                // Create the project and write it to specified file
                IxvolixProjectFactory.CreateProjectFile(designCode, pointInModel, mySelectedBeams, connectionParts, modelInfo.ModelPath, dlg.FileName);
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Creating of project file '" + dlg.FileName + "' failed", ex);
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                // Write failures are logged and shown in Tekla, then reported as false rather than
                // thrown.
                return false;
            }

            Tekla.Structures.Model.Operations.Operation.DisplayPrompt(Resources.DoneMsg);
            return true;
        }
    }
}
