/*
 * Exports a picked Tekla connection to a file the user chooses. Export checks the model
 * connection, then picks a point, the connection members (beams, deduplicated by Identifier) and
 * the attached parts, in the same way as the connection exporter. It then asks for a .bm1 target
 * in a save dialog. The design code, picks, model path and chosen file go to
 * TeklaToIxvolixExporter.InvokeExporter. A missing point or missing members throws, while a
 * cancelled dialog or a failed exporter returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink
{
	public class TeklaToIxvolixProject : ExportStrategy {
		/// <summary>
		/// Passed unchanged as the first argument to InvokeExporter.
		/// </summary>
		private int mDesignCode;

		private static IIdeaLogger mLogger = PrideZa.Diagnostics.LoggerFactory.CreateLogger(typeof(TeklaToIxvolixProject));

		/// <summary>
		/// Construct TeklaToIxvolixProject
		/// </summary>
		/// <param name="designCode">Design code enumeration from Idea.OpenModel.DesignCode.DesignCodeType</param>
		public TeklaToIxvolixProject(int designCode)	{
			this.mDesignCode = designCode;
		}

		/// <summary>
		/// Virtual method from parent ExportStrategy called by TeklaOpenApi.ExportToIdea
		/// This method launch StandAlone exporter.
		/// </summary>
		public override bool Export()
		{
			Model model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("No Tekla connection available!");
			}
			
			ModelInfo info = model.GetInfo();
			Picker picker = new Picker();
			mLogger.LogTrace("START picking point");
			Tekla.Structures.Geometry3d.Point point = picker.PickPoint(Properties.Resources.PickConnectionPoint);
			if (point == null)
			{
				throw new Exception(Properties.Resources.NoPointSelected);
			}
			List<Beam> members = new List<Beam>();
			ModelObjectEnumerator memberPicks = null;
			try {
				mLogger.LogTrace("START picking connection");
				memberPicks = picker.PickObjects(Tekla.Structures.Model.UI.Picker.PickObjectsEnum.PICK_N_PARTS, Properties.Resources.PickConnectionMembers);
			}
			catch (ApplicationException e) {
				// The failure is logged and then handled as no selection, which ends in the
				// NoMemberSelected exception below.
				mLogger.Error("Pick beam failed: ", e, null);
			}

			if (memberPicks != null) {
				
				mLogger.LogTrace(string.Format("Connection selected {0}", memberPicks.GetSize()));
				HashSet<Identifier> hashSet = new HashSet<Identifier>();
				while (memberPicks.MoveNext()) {
					Beam beam = memberPicks.Current as Beam;
					if (beam != null && !hashSet.Contains(beam.Identifier)) {
						members.Add(beam);
						hashSet.Add(beam.Identifier);
					}
				}
			}
			if (members.Count < 1) {
				throw new Exception(Properties.Resources.NoMemberSelected);
			}
			mLogger.LogTrace("START picking attached parts");
			ModelObjectEnumerator partPicks = null;
			try {
				partPicks = picker.PickObjects(Tekla.Structures.Model.UI.Picker.PickObjectsEnum.PICK_N_PARTS, Properties.Resources.PickAttachedParts);
			}
			catch (ApplicationException _) {
			}

			// Every Part is kept without deduplication, and an interrupted pick leaves the list
			// empty.
			List<Part> attachedParts = new List<Part>();
			if (partPicks != null) {
				mLogger.LogTrace(string.Format("Part selected {0}", partPicks.GetSize()));
				while (partPicks.MoveNext()) {
					Beam attachedBeam = partPicks.Current as Beam;
					if (attachedBeam != null) {
						attachedParts.Add(attachedBeam);
						continue;
					}
					Part part = partPicks.Current as Part;
					if (part != null) {
						attachedParts.Add(part);
					}
				}
			}

			SaveFileDialog dlg = new SaveFileDialog()
			{
				Title = "Select Tekla file",
				DefaultExt = ".bm1",
				Filter = "tekla model file|*.bm1"
			};

			// A zero-size, borderless window exists only to own the save dialog and is closed as
			// soon as the dialog returns.
			Window owner = new Window()
			{
				Width = 0,
				Height = 0,
				WindowStyle = WindowStyle.None,
				ShowActivated = false,
				Topmost = false,
				ShowInTaskbar = true
			};
			owner.Show();
			var dialogRes = dlg.ShowDialog(owner);
			owner.Close();
			// ShowDialog returns bool?, and both null and false (cancel) end the export with false
			// before anything is written.
			if (dialogRes != true)	{
				return false;
			}
    
			mLogger.LogTrace("Storage path selected: " + dlg.FileName);

			try {
				// info.ModelPath gives the exporter the location of the open Tekla model,
				// alongside the target file name.
				TeklaToIxvolixExporter.InvokeExporter(this.mDesignCode, point, members, attachedParts, info.ModelPath, dlg.FileName);
			}
			catch (Exception e) {
				mLogger.Error("Exporting to " + dlg.FileName + " failed", e, null);
				Operation.DisplayPrompt(e.Message);
				return false;
			}

			Operation.DisplayPrompt(Properties.Resources.ExportFinished);
			
			return true;
		}
	}

}
