/*
 * Runs an interactive export from a running Tekla model. The user picks a joint point, then the
 * main parts and then optional other parts, and chooses a target file in a save dialog. The picked
 * items go to Helper.ExportIxvolixToPath along with the design code given at construction. Before
 * the dialog, a missing connection, a missing point or no main beams throw out of Export. After
 * it, a cancel or an export failure returns false, and success shows a message and returns true.
 */
using SyneLin.ConnectionService;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.TeklaToIOM;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using static PrideZa.TeklaShared.Descriptors.MemberDescriptor;
using Beam = Tekla.Structures.Model.Beam;
using Point = Tekla.Structures.Geometry3d.Point;

namespace SyneLin.TeklaLink
{
	public class TeklaToIxvolixProject : ExportStrategy
	{
		/// <summary>
		/// Passed unchanged to ExportIxvolixToPath as its first argument.
		/// </summary>
		private readonly int _designCode;

		private readonly IIdeaLogger _logger = LoggerHolder.CreateLogger("TeklaLink.TeklaToIxvolixProject", LoggerCreationOptions.None);

		public TeklaToIxvolixProject(int designCode)
		{
			_designCode = designCode;
		}

		#region public members

		/// <summary>
		/// Export function must be called after pressing export button 
		/// What it does:
		/// - waiting interactively for the joint point
		/// - waiting interactively for the main parts
		/// - waiting interactively for other parts/beams
		/// - show save dialog
		/// - exports the picked parts to the chosen file
		///
		/// </summary>
		public override bool Export()
		{
			var model = new Model();
			// Checked first, so nothing is picked when Tekla is not connected.
			if (!model.GetConnectionStatus())
			{
				throw new Exception(MessageBoxes.TeklaNotRunning);
			}

			// Read now so its ModelName can be passed to the export after the picking.
			ModelInfo modelInfo = model.GetInfo();

			// select the joint point
			Picker picker = new Picker();
			_logger.Info("In Picker.PickPoint");
			Point jointPoint = picker.PickPoint(MessageBoxes.SelectJoint);
			if (jointPoint == null)
			{
				throw new Exception(MessageBoxes.PointNotSelected);
			}

			List<Beam> beamsInConnection = new List<Beam>();

			// primary part
			ModelObjectEnumerator beamsetPrimary = null;
			// An ApplicationException from PickObjects is swallowed, leaving the enumerator null,
			// which is handled the same as an empty pick.
			try
			{
				_logger.Info("In Picker.PickObject");
				beamsetPrimary = picker.PickObjects(
					Picker.PickObjectsEnum.PICK_N_PARTS,
					MessageBoxes.SelectMainPart
				);
			}
			catch (ApplicationException)
			{
			}

			if (beamsetPrimary != null)
			{
				_logger.Info($"{nameof(beamsetPrimary)} == {beamsetPrimary.GetSize()}");

				// Deduplicates by Identifier, so a beam picked twice is added once; picked objects
				// that are not Beam are dropped from the main list.
				HashSet<Identifier> ids = new HashSet<Identifier>();
				while (beamsetPrimary.MoveNext())
				{
					if (beamsetPrimary.Current is Beam beamObj && !ids.Contains(beamObj.Identifier))
					{
						beamsInConnection.Add(beamObj);
						ids.Add(beamObj.Identifier);
					}
				}
			}

			// At least one main beam is required; zero ends the export with an exception.
			if (beamsInConnection.Count < 1)
			{
				throw new Exception(MessageBoxes.NoElementsSelected);
			}


			// others parts
			_logger.Info("In Picker.PickObject");
			ModelObjectEnumerator otherParts = null;
			try
			{
				otherParts = picker.PickObjects(
					Picker.PickObjectsEnum.PICK_N_PARTS,
					MessageBoxes.SelectOtherParts
				);
			}
			catch (ApplicationException)
			{
			}

			// Other parts are not deduplicated, and any object that is not a Part is ignored. The
			// Beam branch runs first, but a Beam is also a Part, so both branches add to the same
			// list.
			List<Part> otherPartsInConnection = new List<Part>();
			// otherParts is not null only if some objects are picked
			if (otherParts != null)
			{
				_logger.Info($"{nameof(otherParts)} == {otherParts.GetSize()}");
				while (otherParts.MoveNext())
				{
					if (otherParts.Current is Beam beamObj)
					{
						otherPartsInConnection.Add(beamObj);
					}
					else if (otherParts.Current is Part part)
					{
						otherPartsInConnection.Add(part);
					}
				}
			}

			var fileDialog = new SaveFileDialog();
			fileDialog.SetInitialDirectory(FolderDirectory.GetInitialDirectory());
			fileDialog.SetDialogFilter(FolderDirectory.GetSaveDialogFilter());
			fileDialog.SetDefaultExtension(FolderDirectory.GetDefaultExtension());
			// A zero-size borderless window is shown only to own the modal dialog, because Export
			// has no window of its own; it is closed as soon as the dialog returns.
			Window proxyOwner = new Window
			{
				Width = 0,
				Height = 0,
				WindowStyle = WindowStyle.None,
				AllowsTransparency = false,
				ShowInTaskbar = false,
				ShowActivated = true
			};

			proxyOwner.Show();
			var save = fileDialog.ShowDialog(proxyOwner);
			proxyOwner.Close();

			// A null or false result is treated as a cancel: nothing is exported and no message is
			// shown.
			if (save != true)
			{
				return false;
			}

			_logger.Info($"{nameof(fileDialog)} == {fileDialog.FileName}");

			try
			{
				// Errors here are logged, traced and shown, and Export returns false; the success
				// message appears only after this call completes.
				Helper.ExportIxvolixToPath(
					_designCode,
					jointPoint,
					beamsInConnection,
					otherPartsInConnection,
					modelInfo.ModelName,
					fileDialog.FileName
				);
			}
			catch (Exception e)
			{
				_logger.Error("Export", e);
				Trace.WriteLine(ExceptionFormatter.Format(e, 10));
				IdeaMessageBox.Show(e.Message);
				return false;
			}

			IdeaMessageBox.Show(MessageBoxes.SuccessfulExport);
			return true;
		}

		#endregion
	}
}
