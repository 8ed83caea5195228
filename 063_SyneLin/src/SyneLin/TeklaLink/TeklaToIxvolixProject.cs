/*
 * Runs an interactive export from Tekla. It checks the model connection, then has the user pick a
 * node point, one or more beams and any connected plates or parts, and finally a file name. The
 * stored design code, the picks and the model name then go to TeklaToIOM.ConvertModelAndSave. A
 * missing connection, point or beam throws MessageBoxExeption to the caller. Errors during
 * conversion are logged and shown, and Export returns false. A cancelled save dialog also returns
 * false.
 */
using System;
using System.Windows;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;
using Picker = Tekla.Structures.Model.UI.Picker;
using Point = Tekla.Structures.Geometry3d.Point;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using PrideZa.BasicData;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using System.Diagnostics.CodeAnalysis;
using PrideZa.Diagnostics;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Class TeklaToIxvolixProject
    /// Implements the <see cref="SyneLin.TeklaLink.ExportStrategy" />
    /// </summary>
    /// <seealso cref="SyneLin.TeklaLink.ExportStrategy" />
    public class TeklaToIxvolixProject : ExportStrategy
    {
        /// <summary>
        /// The code
        /// </summary>
        private readonly int code;
        /// <summary>
        /// The idea logger
        /// </summary>
        private IIdeaLogger ideaLogger = IdeaLogger.CreateIdeaLogger(typeof(TeklaToIxvolixProject).ToString());

        /// <summary>
        /// Initializes a new instance of the <see cref="TeklaToIxvolixProject" /> class.
        /// </summary>
        /// <param name="designCode">The design code.</param>
        public TeklaToIxvolixProject(int designCode)
        {
            // The design code is kept unchanged and is passed only to ConvertModelAndSave.
            this.code = designCode;
        }

        /// <summary>
        /// Exports this instance.
        /// </summary>
        /// <returns>true if success, false otherwise.</returns>
        /// <exception cref="SyneLin.TeklaLink.Exceptions.MessageBoxExeption"></exception>
        public override bool Export()
        {
            Model myModel = new Model();
            // Without a live model connection nothing is picked and the export stops with an
            // exception.
            if (!myModel.GetConnectionStatus())
            {
                throw new MessageBoxExeption("Error_connection_with_Tekla_model");
            }

            ModelInfo modelInfo = myModel.GetInfo();
            Picker picker = new Picker();

            ideaLogger.LogDebug("CBFEM_beam_selection");
            // The picked point is the node location that is later passed to the conversion; a null
            // pick aborts the export.
            Point point = picker.PickPoint(Resources.Click_on_the_beam_axis_near_the_node);
            if (point == null)
            {
                throw new MessageBoxExeption(Resources.No_point_selected);
            }

            List<Beam> beams = new List<Beam>();
            ModelObjectEnumerator enumerator = null;
            // An ApplicationException from PickObjects leaves enumerator null, so the selection is
            // treated as empty and the beam check below throws.
            try
            {
                ideaLogger.LogDebug("CBFEM_ask_Tekla_for_beam_near_point");
                enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, Resources.Select_beams_and_confirm_selection_using_Finish_Fabrication_button_Middle_button);
            }
            catch (System.ApplicationException)
            {
            }

            if (enumerator != null)
            {
                ideaLogger.LogDebug("CBFEM_beam_selection_start" + enumerator.GetSize());
                // Identifiers track beams already added, so a beam picked twice appears once;
                // picked objects that are not beams are ignored.
                HashSet<Identifier> selectedBeams = new HashSet<Identifier>();
                while (enumerator.MoveNext())
                {
                    Beam beam = enumerator.Current as Beam;
                    if (beam != null)
                    {
                        if (!selectedBeams.Contains(beam.Identifier))
                        {
                            beams.Add(beam);
                            selectedBeams.Add(beam.Identifier);
                        }
                    }
                }
            }
            if (beams.Count < 1)
            {
                throw new MessageBoxExeption(Resources.No_beam_selected);
            }

            List<Part> otherPart = new List<Part>();
            ideaLogger.LogDebug("CBFEM_selection_of_plates");
            // Resetting to null keeps a failed second pick from reusing the spent beam enumerator.
            enumerator = null;
            try
            {
                enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, Resources.CBFEM_select_plates_connected_to_beams_and_confirm_using_finish_fabrication_button);
            }
            catch (System.ApplicationException)
            {
            }

            if (enumerator != null)
            {
                ideaLogger.LogDebug("CBFEM_plates_selection_start" + enumerator.GetSize());
                // Beams are tested before the general Part cast; objects that are neither are
                // skipped, duplicates are kept, and an empty list is allowed.
                while (enumerator.MoveNext())
                {
                    Beam beam = enumerator.Current as Beam;
                    if (beam != null)
                    {
                        otherPart.Add(beam);
                    }
                    else
                    {
                        Part part = enumerator.Current as Part;
                        if (part != null)
                        {
                            otherPart.Add(part);
                        }
                    }
                }
            }

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Title = "Save_file";
            saveFileDialog.Filter = "CBFEM_Files___prideZa_files_|_ideaCon*.xml";
            saveFileDialog.DefaultExt = "CBFEM_ideaCon";
            // A borderless, untasked, non-activated topmost window at 0,0 is shown only to own the
            // save dialog and is closed as soon as the dialog returns.
            Window main = new Window();
            main.Top = 0;
            main.Left = 0;
            main.WindowStyle = WindowStyle.None;
            main.ShowInTaskbar = false;
            main.ShowActivated = false;
            main.Topmost = true;
            main.Show();
            Nullable<bool> saveFileDialogResult = saveFileDialog.ShowDialog(main);
            main.Close();
            // A null or false dialog result ends the export before any conversion.
            if (saveFileDialogResult == null || !(bool)saveFileDialogResult)
            {
                return false;
            }
            ideaLogger.LogDebug("CBFEM_exporting_to_tekcon_file" + saveFileDialog.FileName + " __from_tekla");
            
            try
            {
                TeklaToIOM.ConvertModelAndSave(code, point, beams, otherPart, modelInfo.ModelName, saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                // Only conversion failures are caught here; MessageBoxExeption thrown earlier
                // reaches the caller. Caught errors are logged, their messages are shown and the
                // stack trace goes to the Tekla prompt.
                ideaLogger.LogError("CBFEM_Error_in_project_export_to_tekcon_file", ex); // do not throw to prevent exit from Tekla Catch
                Helper.ShowErrorMessage(Helper.GetExceptionAllMessages(ex, 10));
                Operation.DisplayPrompt(Helper.GetExceptionAllStackTrace(ex));
                return false;
            }

            // The finish prompt is shown only after ConvertModelAndSave returns without throwing.
            Operation.DisplayPrompt(Resources.CBFEM_exporting_finished);
            return true;
        }
    }
}
