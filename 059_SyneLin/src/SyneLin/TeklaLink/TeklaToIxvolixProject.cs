/*
 * Interactive export of one Tekla connection straight to an Ixvolix project file. Export runs the
 * same picking sequence as the IDEA export: a point, at least one distinct beam and optional
 * connection parts. It then asks for an .agp file name. A hidden topmost window is the dialog
 * owner because no application window is passed in. The design code, picks and model path go to
 * IxvolixProjectFactory.CreateProjectFile. Missing Tekla, point or beams throw, while cancelling
 * or a failed write returns false.
 */
#region Includes
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Win32;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Operation = Tekla.Structures.Model.Operations.Operation;
using Point = Tekla.Structures.Geometry3d.Point;
using PrideZa.Diagnostics;
using GALVENO;
using GALVENO.UI.Common.Properties;
using MessageBox = System.Windows.MessageBox;
#endregion

namespace SyneLin.TeklaLink
{
	public class TeklaToIxvolixProject : ExportStrategy
	{
		/// <summary>
		/// Passed unchanged to the project factory.
		/// </summary>
		readonly int designCode;

        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("pridezateklalink.teklatoagataproject");


        public TeklaToIxvolixProject(int designCode)
		{
			this.designCode = designCode;
		}

		/// <summary>
		/// No storage strategy is involved here; file creation happens inline.
		/// </summary>
		public override bool Export()
		{
			Model model = new Model();

			if (!model.GetConnectionStatus())
			{
				throw new Exception("Tekla is not running. Press Enter.");
			}

			ModelInfo modelInfo = model.GetInfo();

			Picker picker = new Picker();
            // select connection point
			ideaLogger.LogInformation("Picking point");
            // A null point stops the export with an exception before any beam is picked.
            Point p = picker.PickPoint(Resources.SelectConnPointMsg);

			if (p == null)
			{
				throw new Exception(Resources.InvalidPointMsg);
			}

            // select beams.
			var beams = new List<Beam>();
            Tekla.Structures.Model.ModelObjectEnumerator mo = null;
			// An interrupted pick arrives as ApplicationException and counts as no selection.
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
					// Each beam identifier is taken once; non-beam objects are skipped.
					if (mo.Current is Beam b && !unique.Contains(b.Identifier))
					{
						beams.Add(b);
						unique.Add(b.Identifier);
					}
				}
			}
			// Export cannot continue without at least one beam.
			if (beams.Count < 1)
			{
				throw new Exception(Resources.NoSelectedBeamMsg);
			}

            // select other parts?
			ideaLogger.LogInformation("Picking parts of the connection");
            Tekla.Structures.Model.ModelObjectEnumerator m2 = null;
			try
			{
				m2 = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, Resources.SelectPartsMsg);
			}
			catch (ApplicationException)
			{
				// nothing selected
			}

			// Parts may stay empty; duplicates and beams picked here are kept as they come.
			var parts = new List<Part>();
			if (m2 != null)
			{
				ideaLogger.LogInformation(string.Format("{0} parts of the connection were selected", m2.GetSize()));
				while (m2.MoveNext())
				{
					if (m2.Current is Beam b)
					{
						parts.Add(b);
					}
					else if (m2.Current is Part part)
					{
						parts.Add(part);
					}
				}
			}


			// SAVE TO the file
			SaveFileDialog saveFileDialog = new SaveFileDialog()
			{
				FileName = "idea-tekla",
				DefaultExt = ".agp",
				Filter = "Ixvolix project (.agp)|*.agp"
			};

			// A zero-size, borderless, non-activating topmost window shown only to own the save
			// dialog, and closed as soon as the dialog returns.
			Window window = new Window
			{
				Width = 0,
				Height = 0,
				WindowStyle = WindowStyle.None,
				ShowInTaskbar = false,
				ShowActivated = false,
				Topmost = true
			};
			window.Show();

			var result = saveFileDialog.ShowDialog(window);
			window.Close();
			// Cancel or close returns false without writing.
			if (!result.GetValueOrDefault())
			{
				return false;
			}

            ideaLogger.LogInformation("Writing file '" + saveFileDialog.FileName + "'");
			// Only file creation is guarded; errors during picking propagate to the caller.
			try
			{
				// The model path is handed over along with the picks and the chosen file name.
				IxvolixProjectFactory.CreateProjectFile(designCode, p, beams, parts, modelInfo.ModelPath, saveFileDialog.FileName);
			}
            catch (Exception ex)
			{
                ideaLogger.LogError("Export()failed with error ", ex);
                Console.WriteLine(ex.GetDescription());
				Operation.DisplayPrompt(ex.Message);
				return false;
			}

			Operation.DisplayPrompt(Resources.DoneMsg);
			return true;
		}
	}
}
