/*
 * Builds two ribbon tab groups with RibbonTabGrBase helpers: a data group with undo, redo and
 * project commands, and a report group with setup and generate commands. Each AddChildrenCommand
 * call takes a control name, a command key, a label, a tooltip, a small image path and a large
 * image path. Passing null for the large image leaves that command with only a small icon. The
 * export command is added only for some sub-applications.
 */
namespace SyneLin.WsBase.ToolBar
{
	/// <summary>
	/// Two groups: command and undo
	/// </summary>
	public class RibbonTabGrModelerData : RibbonTabGrBase
	{
		public RibbonTabGrModelerData()
		{
			SetTitle(Properties.Resources.Data_tab);

			string openTT = Properties.Resources.Open_tooltip;
			string newTT = Properties.Resources.New_tooltip;
			//===============================================
			// Undo Redo
			//===============================================
			AddChildrenCommand("undoBtn", "Undo", Properties.Resources.Undo, Properties.Resources.UndoTT, ImagePath("Undo.png"), null);
			// Undo and redo pass null for the large image, as do open and save below.
			AddChildrenCommand("redoBtn", "Redo", Properties.Resources.Redo, Properties.Resources.RedoTT, ImagePath("Redo.png"), null);

			//===============================================
			// Data command
			//===============================================
			AddChildrenCommand("newProjectBtn", "New", Properties.Resources.New, newTT, ImagePath("DocumentNew16x16.png"), ImagePath("DocumentNew32x32.png"));
			AddChildrenCommand("closeProjectBtn", "Close", Properties.Resources.Close, Properties.Resources.Close_tooltip, ImagePath("Close 32x32.png"), ImagePath("Close 32x32.png"));   
			AddChildrenCommand("calculateBtn", "Calculate", Properties.Resources.Calc, Properties.Resources.Calc_tooltip, ImagePath("gear16x16.png"), ImagePath("gear32x32.png"));

			AddChildrenCommand("openProjectBtn", "Open", Properties.Resources.Open, openTT, ImagePath("open_16.png"), null);
			AddChildrenCommand("saveProjectBtn", "Save", Properties.Resources.Save, Properties.Resources.Save_tooltip, ImagePath("save16.png"), null);
			// The export command is skipped when SharedAppData.SubApp is "beam" or "column", and
			// added for any other value.
			if (SharedAppData.SubApp != "beam" && SharedAppData.SubApp != "column")
				AddChildrenCommand("exportIdeaBtn", "IdeaExport", Properties.Resources.ExportToIdea, Properties.Resources.ExportToIdea_tooltip, ImagePath("IDEA_16x16.png"), null);

		}
	}
	public class RibbonTabGrReport : RibbonTabGrBase
	{
		public RibbonTabGrReport()
		{
			SetTitle(Properties.Resources.Report);
			// Passes "FlagGroupe" as the flag name and "Report" as its value.
			SetVisibilityFlag("FlagGroupe", "Report");

			AddChildrenCommand("reportSetupBtn", "SetupReport", Properties.Resources.ReportSetup, Properties.Resources.ReportSetupTT, ImagePath("document_add_16.png"), ImagePath("document_add_32.png"));
			AddChildrenCommand("createReportBtn", "GoReport", Properties.Resources.GoReport, Properties.Resources.GoReportTT, ImagePath("document_16.png"), ImagePath("document_32.png"));
		}
	}
}
