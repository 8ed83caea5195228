/*
 * Exports a connection the user picks in the running Tekla model. Export passes ExportStart as the
 * callback to IdeaWindowTools.OpenDialog and returns its bool. ExportStart checks the model
 * connection and asks the user for a point, the connection members and the attached parts. It
 * packs these with the design code into SelectedItemsInTS and hands them to Exporter.Export. A
 * non-empty path from the exporter is stored in ProjectPath and, when startIdea was set, first
 * passed to an external executable that runs until it exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// TeklaToIdeaCon class export picked Tekla connection to PrideZa. 
	/// </summary>
	public class TeklaToIdeaCon : ExportStrategy
	{
		/// <summary>
		/// Copied unchanged into SelectedItemsInTS.DesignCode for each export.
		/// </summary>
		private int mDesignCode;

		/// <summary>
		/// When true, a successful export launches the external tool on the new project and waits
		/// for it to exit.
		/// </summary>
		private bool mStartIdea;

        private IProjectStorage mStorage;

		/// <summary>
		/// Set only after a successful export, so it keeps its earlier value (null at first) when
		/// ExportStart returns false or throws.
		/// </summary>
		private string mProjectPath;

		private static IIdeaLogger mLogger = PrideZa.Diagnostics.LoggerFactory.CreateLogger(typeof(TeklaToIdeaCon));
		
		/// <summary>
		/// ProjectPath
		/// </summary>
		public string ProjectPath
		{
			get { return mProjectPath; }
			set { mProjectPath = value; }
		}

		public IProjectStorage ProjectStorage
		{
			get { return mStorage; }
			set { mStorage = value; }
		}

		/// <summary>
		/// Construct TeklaToIdeaCon
		/// </summary>
		/// <param name="designCode">Design code enumeration from Idea.OpenModel.DesignCode.DesignCodeType</param>
		/// <param name="startIdea">Start PrideZa IDEA mode after export from Tekla done. </param>
		public TeklaToIdeaCon(IProjectStorage storage, int designCode, bool startIdea) {
			this.mDesignCode = designCode;
			this.mStartIdea = startIdea;
			this.ProjectStorage = storage;
		}

		/// <summary>
		/// Virtual method from parent ExportStrategy called by TeklaOpenApi.ExportToIdea
		/// This method launch PrideZa exporter.
		/// </summary>
		public override bool Export()
		{
			// ExportStart is the dialog's callback and receives the parent window; the bool that
			// OpenDialog produces is the export result.
			var    t = IdeaWindowTools.OpenDialog<bool>(ExportStart);
			return t;
		}

		internal static string GetDisplayName()
		{
			return "TS";
		}

		private bool ExportStart(Window parent)
		{
			Model model = new Model();
			// Fails before any picking when no Tekla model can be reached.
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
			// An interrupted pick throws ApplicationException; it is swallowed, so memberPicks
			// stays null and the empty-list check below throws NoMemberSelected instead.
			try {
                mLogger.LogTrace("START picking connection");	
				memberPicks = picker.PickObjects(Tekla.Structures.Model.UI.Picker.PickObjectsEnum.PICK_N_PARTS, Properties.Resources.PickConnectionMembers);
			}
			catch (ApplicationException) { }

			if (memberPicks != null) {
                mLogger.LogTrace(string.Format("Connection selected {0}", memberPicks.GetSize()));

                // Only Beam objects become members, and other part types are dropped; a beam
                // picked twice is added once, keyed by Identifier, with pick order kept.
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
            // Attached parts are optional, and an empty list is passed on as is.
            List<Part> attachedParts = PickParts(picker);

			SelectedItemsInTS item = new SelectedItemsInTS()
			{
				DesignCode = mDesignCode,
				Point = point,
				Beams = members,
				Parts = attachedParts
			};
            string    esw = Exporter.Export(parent, model, item);

            // A null or empty path means nothing was exported, so false is returned without a
            // prompt and ProjectPath is left unchanged.
            if (string.IsNullOrEmpty(esw))
            {
                return false;
            }

            Operation.DisplayPrompt(Properties.Resources.ExportFinished);
            if (mStartIdea) {
				// Blocks until the external tool exits, so ProjectPath is assigned only
				// afterwards.
				RunExternalTool(esw);
			}

			this.ProjectPath = esw;

			return true;
		}

		/// <summary>
		/// Unlike members, attached parts are not deduplicated and any Part is kept; an interrupted
		/// pick yields an empty list rather than an exception.
		/// </summary>
		internal static List<Part> PickParts(Picker picker) {
			mLogger.LogTrace("START picking attached parts");
			ModelObjectEnumerator partPicks = null;
			try {
				partPicks = picker.PickObjects(Tekla.Structures.Model.UI.Picker.PickObjectsEnum.PICK_N_PARTS, Properties.Resources.PickAttachedParts);
			}
			catch (ApplicationException _) {
			}

			List<Part> attachedParts = new List<Part>();
			if (partPicks != null) {
				mLogger.LogTrace(string.Format("Part selected {0}", partPicks.GetSize()));
				while (partPicks.MoveNext()) {
					// Beam is itself a Part, so both branches add the same object; the Beam check
					// only decides which cast succeeds first.
					Beam beam = partPicks.Current as Beam;
					if (beam != null) {
						attachedParts.Add(beam);
						continue;
					}
					Part part = partPicks.Current as Part;
					if (part != null) {
						attachedParts.Add(part);
					}
				}
			}
			return attachedParts;
		}

		internal static void RunExternalTool(string projectPath)
		{
			// Looks up the executable next to this assembly; if the file is absent, the method
			// returns without doing anything.
			string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IdeaConnection.exe");
			if (File.Exists(path)) {
				Process process = new Process();
				try {
					// Quoting keeps a project path that contains spaces as a single argument.
					string arguments = string.Format("\"{0}\"", projectPath);
					ProcessStartInfo processStartInfo = new ProcessStartInfo(path, arguments);
					process.StartInfo = processStartInfo;
					process.Start();
					process.Refresh();
					// Polls every 500 ms until the process exits, holding the caller for the
					// tool's whole run; the finally block disposes the Process even if Start
					// throws.
					while (!process.HasExited) {
						process.WaitForExit(500);
					}
				} finally {
					if (process != null) {
						process.Dispose();
					}
				}
			}
		}
	}
}
