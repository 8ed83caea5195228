using System;
using System.Linq;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Customization;
using PrideZa.AdvanceSteel;
using Xunit;

namespace Tests
{
	// The host programs' jobs, run through the plain stand-ins of stubs/ (Tekla Structures, Advance Steel, AutoCAD).
	public class HostsATests
	{
		// Advance Steel loads the plug-in: a "Checkbot" button that runs CONUI goes on the plug-in's own ribbon
		// tab, in the current workspace; a second load finds them and adds nothing twice, and unloading takes
		// panel and tab out of the customization file again.
		[Fact]
		public void AdvanceSteelPluginPutsItsRibbonButtonInOnLoadAndTakesItOutOnUnload()
		{
			string menu = "acad-" + Guid.NewGuid().ToString("N");
			Application.SetSystemVariable("MENUNAME", menu);
			Application.SetSystemVariable("WSCURRENT", "Steel");

			IExtensionApplication plugin = new IdeaPlugin();
			plugin.Initialize();
			((IExtensionApplication)new IdeaPlugin()).Initialize();

			var cs = new CustomizationSection(menu);
			RibbonRoot root = cs.MenuGroup.RibbonRoot;
			RibbonPanelSource panel = root.RibbonPanelSources.Single();
			RibbonCommandButton button = panel.Items.OfType<RibbonRow>().Single().Items.OfType<RibbonCommandButton>().Single();
			MenuMacro macro = cs.MenuGroup.MacroGroups.Single().MenuMacros.Single();
			RibbonTabSource tab = root.RibbonTabSources.Single();
			Assert.Equal("Checkbot", button.Text);
			Assert.Equal(macro.ElementID, button.MacroID);
			Assert.Equal(("CONUI", "^C^C_CONUI"), (macro.macro.CLICommand, macro.macro.Command));
			Assert.Equal(panel.ElementID, tab.Items.Single().PanelId);
			WSRibbonRoot workspace = cs.Workspaces[cs.Workspaces.IndexOfWorkspaceName("Steel")].WorkspaceRibbonRoot;
			Assert.Equal(tab.Id, workspace.WorkspaceTabs.Single().TabId);

			plugin.Terminate();
			cs = new CustomizationSection(menu);
			Assert.Empty(cs.MenuGroup.RibbonRoot.RibbonPanelSources);
			Assert.Empty(cs.MenuGroup.RibbonRoot.RibbonTabSources);
		}

		// The current workspace is defined in another customization file than the main one: the plug-in still loads,
		// with its button on its tab in the main file, and leaves the workspaces of that file alone; the workspace
		// lookup found no index there and the load broke off.
		[Fact]
		public void AdvanceSteelPluginLoadsWhenTheCurrentWorkspaceIsInAnotherFile()
		{
			string menu = "acad-" + Guid.NewGuid().ToString("N");
			Application.SetSystemVariable("MENUNAME", menu);
			Application.SetSystemVariable("WSCURRENT", "Steel");
			new CustomizationSection(menu).Save();
			Application.SetSystemVariable("WSCURRENT", "Drafting");

			IExtensionApplication plugin = new IdeaPlugin();
			plugin.Initialize();

			var cs = new CustomizationSection(menu);
			RibbonPanelSource panel = cs.MenuGroup.RibbonRoot.RibbonPanelSources.Single();
			Assert.Equal("Checkbot", panel.Items.OfType<RibbonRow>().Single().Items.OfType<RibbonCommandButton>().Single().Text);
			Assert.Equal(panel.ElementID, cs.MenuGroup.RibbonRoot.RibbonTabSources.Single().Items.Single().PanelId);
			Assert.Empty(cs.Workspaces.Single().WorkspaceRibbonRoot.WorkspaceTabs);
			plugin.Terminate();
		}
	}
}
