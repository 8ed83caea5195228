using System;
using System.Diagnostics;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using PrideZa.Diagnostics;

namespace PrideZa.AdvanceSteel
{
    /// <summary>
    /// AutoCAD-side entry point. Initialize and Terminate are called through the explicit
    /// interface, so the ribbon setup is not reachable as a public instance method.
    /// </summary>
    public sealed class IdeaPlugin : Autodesk.AdvanceSteel.Runtime.IExtensionApplication
    {
        private const string name = "PrideZa";
        private const string ribbonPanelDesktopName = "PrideZa";
        private const string ribbonDesktopTabSourceName = "PrideZa_TabSourceID";
        private const string buttonName = "Checkbot";

        /// <summary>
        /// Created at construction, before Initialize sets up diagnostics, so early log calls
        /// depend on how the logger behaves before Init.
        /// </summary>
        IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("as.plugin.plugin");
        private IDisposable ideaDiagnostics;

        #region IExtensionApplication Members
        public IdeaPlugin()
        {
        }

        void Autodesk.AdvanceSteel.Runtime.IExtensionApplication.Initialize()
        {
            // Diagnostics start first so that everything after this, including the ribbon edits,
            // can be logged. The returned handle is disposed last in Terminate.
            ideaDiagnostics = PrideZa.Diagnostics.IdeaDiagnostics.Init(
                "IdeaAdvanceSteelPlugin.log",
                false,
                "SENTRY_DSN_PLACEHOLDER",
                true,
                "Idea Advance Steel Plugin",
                "bim.as");

            // Get ribbon tab  
            CustomizationSection cs = new CustomizationSection((string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("MENUNAME"));

            // Get current workspace
            var toWorkspace = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("WSCURRENT");

            // Create new ribbon tab
            CreateRibbonTabAndPanel(cs, toWorkspace);

            // Write changes to disk
            cs.Save();

            // Message and tooltip hooks work together. The message handler only reacts to F1 while
            // the tooltip handlers report the Checkbot button as hovered.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.PreTranslateMessage += new PreTranslateMessageEventHandler(AutoCadMessageHandler);
            Autodesk.Windows.ComponentManager.ToolTipOpened += ComponentManager_ToolTipOpened;
            Autodesk.Windows.ComponentManager.ToolTipClosed += ComponentManager_ToolTipClosed;

            // try to detect version
            string version;
            // A failure here only downgrades the version tag. The loaded event below is always
            // logged either way.
            try
            {
                // This records the plugin's module file name, not a numeric version, so the tag
                // value changes if the DLL is renamed.
                version = Assembly.GetExecutingAssembly().ManifestModule.Name;
                IdeaDiagnostics.SetGlobalScopeTag("as.version", version);
            }
            catch (Exception e)
            {
                ideaLogger.LogWarning("Getting of the Advanced Steel assembly version failed with error ", e);
                version = "failed to detect";
            }
            ideaLogger.LogEventInformation(new BimPluginLoadedEvent("Advance Steel", version), null);
        }

        /// <summary>
        /// Teardown mirrors Initialize. It unhooks handlers, removes the ribbon elements and saves,
        /// and only then disposes diagnostics so removal can still be logged.
        /// </summary>
        void Autodesk.AdvanceSteel.Runtime.IExtensionApplication.Terminate()
        {
            ideaLogger.LogEventInformation(new BimPluginUnloadedEvent(), null);

            // Removing a newly constructed delegate works because delegate equality compares
            // target and method, so this matches the instance added in Initialize.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.PreTranslateMessage -= new PreTranslateMessageEventHandler(AutoCadMessageHandler);
            Autodesk.Windows.ComponentManager.ToolTipOpened -= ComponentManager_ToolTipOpened;
            Autodesk.Windows.ComponentManager.ToolTipClosed -= ComponentManager_ToolTipClosed;

            // Get ribbon tab  
            CustomizationSection cs = new CustomizationSection((string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("MENUNAME"));

            // Get current workspace
            var toWorkspace = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("WSCURRENT");

            // Remove ribbon tab
            RemoveRibbonTabAndPanel(cs, toWorkspace);

            // Write changes to disk
            cs.Save();
            ideaDiagnostics?.Dispose();
        }

        /// <summary>
        /// WM_KEYDOWN is the standard Win32 key-down message id. WM_ACAD_HELP is matched only by
        /// its value here.
        /// </summary>
        public enum WndMsg
        {
            WM_KEYDOWN = 0x0100,
            WM_ACAD_HELP = 0x4D,
        }
        public enum WndKey
        {
            VK_F1 = 0x70,
        }

        /// <summary>
        /// Static state shared between the message and tooltip handlers. All of them run on the UI
        /// thread.
        /// </summary>
        static bool dropNextHelpCall = false;
        static string currentTooltip = null;
        private void AutoCadMessageHandler(object sender, PreTranslateMessageEventArgs e)
        {
            // F1 is intercepted only while the Checkbot tooltip is open. Other F1 presses pass
            // through to normal help.
            if (e.Message.message == (int)WndMsg.WM_KEYDOWN &&
                (int)e.Message.wParam == (int)WndKey.VK_F1 &&
                currentTooltip == "Checkbot")
            {
                // in this situation there are normally 2 F1 messages - handle them differently      
                dropNextHelpCall = true;
                // Suppresses the key-down. The flag makes the handler also swallow the help
                // message that follows, so the built-in help does not open alongside ours.
                e.Handled = true;
            }
            else if (e.Message.message == (int)WndMsg.WM_ACAD_HELP && dropNextHelpCall == true)
            {
                // The flag is reset before opening the page, so only one help message per F1 press
                // is consumed.
                dropNextHelpCall = false;
                e.Handled = true;
                Process.Start("https://www.vendor.example/support-center/advance-steel-bim-link-for-connection-design");
            }
        }
        #endregion

        // OnMouseEnter/OnMouseLeave seem to be called with a noticeable delay and not always (e.g. pressing F1 when a tooltip is
        // shown doesn't call OnMouseLeave) So handling tooltip events instead
        private static void ComponentManager_ToolTipOpened(object sender, EventArgs e)
        {
            // Only real ribbon tooltips count. Other tooltip sources leave currentTooltip
            // unchanged.
            if (!(sender is Autodesk.Internal.Windows.ToolTip))
                return;
            // Comparison is by button Text, so this only works while buttonName and the literal in
            // AutoCadMessageHandler stay equal.
            if (e is Autodesk.Windows.RibbonItemToolTipEventArgs toolTipArgs)
                currentTooltip = toolTipArgs.Item.Text;
        }

        private static void ComponentManager_ToolTipClosed(object sender, EventArgs e)
        {
            // Any tooltip closing clears the state. After this, F1 is no longer intercepted.
            currentTooltip = null;
        }

        /// <summary>
        /// Idempotent. Each element (panel, row, button, macro, tab, panel reference, workspace
        /// tab) is looked up first and only created if missing, so repeated loads do not duplicate
        /// entries in the saved CUI file.
        /// </summary>
        public static void CreateRibbonTabAndPanel(CustomizationSection cs, string toWorkspace)
        {
            // Get the ribbon root
            RibbonRoot ribbonRoot = cs.MenuGroup.RibbonRoot;

            // First we create a ribboPanelSource element to contain a row in the ribbon
            // And set some properties on it
            RibbonPanelSourceCollection ribbonPanelSources = ribbonRoot.RibbonPanelSources;

            // Look for a panel with the name we have chosen
            RibbonPanelSource ribbonPanelSource = ribbonPanelSources.FindRibbonPanelWithText(ribbonPanelDesktopName);

            // If we didn't find one, then create a new one 
            bool newRibbonPanel = false;
            // Panels are found by display text, while tabs are found by ElementID. Both names must
            // stay stable across releases to be found again.
            if (ribbonPanelSource == null)
            {
                ribbonPanelSource = new RibbonPanelSource(ribbonRoot);
                newRibbonPanel = true;
            }

            // Either way (new panel or an existing one), set its properties
            ribbonPanelSource.Text = ribbonPanelSource.Name = ribbonPanelDesktopName;
            // The Id is derived from the display name, e.g. "PrideZa" becomes "IDEA
            // StatiCa_PanelSourceID". Changing ribbonPanelDesktopName orphans panels saved under
            // the old Id.
            ribbonPanelSource.ElementID = ribbonPanelSource.Id = ribbonPanelDesktopName + "_PanelSourceID";

            // Now we add a row to the ribbon panel - but first we have to check
            RibbonRow ribbonRow = null;

            // Look for an existing RibbonRow that is a child of ribbonPanelSource
            for (int i = 0; i < ribbonPanelSource.Items.Count; i++)
            {
                RibbonRow r = ribbonPanelSource.Items[i] as RibbonRow;
                if (r != null)
                {
                    RibbonPanelSource rp = r.Parent as RibbonPanelSource;
                    // Only rows owned by this panel qualify. If several match, the last one wins.
                    if (rp != null && rp.ElementID == ribbonPanelSource.ElementID)
                    {
                        ribbonRow = r;
                    }
                }
            }

            // If we didn't find the RibbonRow then create a new one
            if (ribbonRow == null)
            {
                ribbonRow = new RibbonRow(ribbonPanelSource);
                ribbonPanelSource.Items.Add(ribbonRow);
            }

            // Now we create macros we need for our ribbon command button. 
            CustomizationSection customizationSection = ribbonRow.CustomizationSection;
            MacroGroupCollection macroGroups = customizationSection.MenuGroup.MacroGroups;
            MacroGroup macroGroup;

            //  If there are no MacroGroups then create a new one
            if (macroGroups.Count == 0)
            {
                // With no existing group, a new one is created under the menu group, and the macro
                // is added to it below.
                macroGroup = new MacroGroup("MacroGroup", customizationSection.MenuGroup);
            }
            // Otherwise use the first existing one
            else
            {
                // Reuses the first group, so the macro lookup below searches only that group.
                macroGroup = macroGroups[0];
            }

            // Now let's create the RibbonRow button and some settings
            bool newCommandButton = true;
            RibbonCommandButton ribbonCommandButton = null;

            // Buttons are matched by Text. If several match, the last one found is reused.
            for (int i = 0; i < ribbonRow.Items.Count; i++)
            {
                RibbonCommandButton r = ribbonRow.Items[i] as RibbonCommandButton;
                if (r != null && r.Text == buttonName)
                {
                    ribbonCommandButton = r;
                    newCommandButton = false;
                }
            }

            if (ribbonCommandButton == null)
            {
                // A new button is only attached to the row further down, after its properties are
                // set.
                ribbonCommandButton = new RibbonCommandButton(ribbonRow);
            }

            ribbonCommandButton.Text = buttonName;

            //  Create a menu macro to put on the command button (if there is not one already)         
            MenuMacro ribbonMenu = null;
            for (int i = 0; i < macroGroup.MenuMacros.Count; i++)
            {
                if (macroGroup.MenuMacros[i].macro.Name == buttonName)
                {
                    ribbonMenu = macroGroup.MenuMacros[i];
                }
            }

            // The icon is expected in a Pictures folder next to the plugin DLL and is used for
            // both the small and large image.
            string temp2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Pictures\FileManager.png");
            //Create a MenuMacro if there is not one already with the same name

            if (ribbonMenu == null)
            {
                // The "^C^C" prefix cancels any running command twice before starting CONUI, so
                // the button works mid-command.
                ribbonMenu = macroGroup.CreateMenuMacro(buttonName, "^C^C_CONUI", "ID_CONUI", buttonName, MacroType.Any, temp2, temp2, "lblCONUI");
            }

            // Let's set our command button properties
            ribbonMenu.macro.CLICommand = "CONUI";
            // Links the button to the macro by ElementID. This must be set every time because the
            // button may be newly created.
            ribbonCommandButton.MacroID = ribbonMenu.ElementID;
            ribbonCommandButton.ButtonStyle = RibbonButtonStyle.LargeWithText;

            // Add our new ribbon command button to the ribbon row we created earlier           
            if (newCommandButton == true)
                ribbonRow.Items.Add(ribbonCommandButton);

            // Now add the ribbon panel to the panel sources collection
            if (newRibbonPanel == true)
                ribbonPanelSources.Add(ribbonPanelSource);

            //   ***************************************   //

            // Now we have to create a ribbon tab source to contain our ribbon panel
            // And add our ribbon panel to it, then add it to the tab sources collection

            // By the way, if the ribbon tab source doesn't get saved, then the tab would not show up in the workspace

            // First let's look for an existing ribbon tab source
            RibbonTabSource ribbonTabSource = null;
            bool newTab = true;
            // Tabs are matched by ElementID, not display text.
            for (int i = 0; i < ribbonRoot.RibbonTabSources.Count; i++)
            {
                if (ribbonDesktopTabSourceName == ribbonRoot.RibbonTabSources[i].ElementID)
                {
                    ribbonTabSource = ribbonRoot.RibbonTabSources[i];
                    newTab = false;
                    break;
                }
            }

            // If we didn't find one, then create a new one
            if (ribbonTabSource == null)
            {
                ribbonTabSource = new RibbonTabSource(ribbonRoot);
            }

            // Set it's properties
            ribbonTabSource.Name = ribbonTabSource.Text = name;
            // The Id must equal ribbonDesktopTabSourceName or the lookup above will not find the
            // tab on the next load.
            ribbonTabSource.ElementID = ribbonTabSource.Id = ribbonDesktopTabSourceName;

            // and add it to the tab source collection..
            if (newTab == true)
                ribbonRoot.RibbonTabSources.Add(ribbonTabSource);

            // But wait.. there's PanelSourceReferences we have to deal with too 
            // These point from the tab source to the panel source that it contains
            // So we have to look for it - and if we don't find one
            // Then we create a new one 

            RibbonPanelSourceReference ribbonPanelSourceReference = null;
            for (int i = 0; i < ribbonTabSource.Items.Count; i++)
            {
                // The tab shows the panel only through this reference by PanelId, so it has to
                // track the panel's ElementID.
                if (ribbonTabSource.Items[i].PanelId == ribbonPanelSource.ElementID)
                {
                    ribbonPanelSourceReference = ribbonTabSource.Items[i];
                }
            }

            if (ribbonPanelSourceReference == null)
            {
                ribbonPanelSourceReference = new RibbonPanelSourceReference(ribbonTabSource);
                ribbonPanelSourceReference.PanelId = ribbonPanelSource.ElementID;
                ribbonTabSource.Items.Add(ribbonPanelSourceReference);
            }

            // Now we have to deal with the workspace so our tab will show up
            // Workspaces are stored in the New Workspace Model (NWM) folder

            WSRibbonTabSourceReference wsRibbonTabSource = WSRibbonTabSourceReference.Create(ribbonTabSource);
            // If the current workspace name is not in this CUI file, the index returned is not a
            // valid position, so the workspace tab step is skipped.
            int workspaceIndex = cs.Workspaces.IndexOfWorkspaceName(toWorkspace);
            if (workspaceIndex < 0)
                return;

            WSRibbonRoot wsRibbonRoot = cs.Workspaces[workspaceIndex].WorkspaceRibbonRoot;
            // The reference is parented before the duplicate check. It is only added to
            // WorkspaceTabs when the tab is not already listed.
            wsRibbonTabSource.SetParent(wsRibbonRoot);

            // And finally add the tab to the collection (but only if we don't already have it)
            var newTabInWorkspace = true;
            for (int i = 0; i < wsRibbonRoot.WorkspaceTabs.Count; i++)
            {
                // The check is by TabId, so the workspace keeps exactly one entry for this tab
                // across loads.
                if (wsRibbonRoot.WorkspaceTabs[i].TabId == ribbonTabSource.Id)
                {
                    newTabInWorkspace = false;
                    break;
                }
            }

            if (newTabInWorkspace == true)
                wsRibbonRoot.WorkspaceTabs.Add(wsRibbonTabSource);
        }

        /// <summary>
        /// Exits quietly at the first missing element, so partially created ribbons are handled
        /// without exceptions. The workspace tab reference added at load is not touched here.
        /// </summary>
        public static void RemoveRibbonTabAndPanel(CustomizationSection cs, string toWorkspace)
        {
            // Get the ribbon root
            RibbonRoot ribbonRoot = cs.MenuGroup.RibbonRoot;

            // First we get our ribboPanelSoruce element we created earlier
            // compare by name name
            RibbonPanelSourceCollection ribbonPanelSources = ribbonRoot.RibbonPanelSources;
            RibbonPanelSource ribbonPanelSource = ribbonPanelSources.FindRibbonPanelWithText(ribbonPanelDesktopName);
            if (ribbonPanelSource == null)
            {
                // With no panel there is nothing to remove, and the tab source search below is
                // skipped as well.
                return;
            }
            
            // after finding our panel search for a row associated with our panel, and delete it
            RibbonRow ribbonRow = null;
            for (int i = 0; i < ribbonPanelSource.Items.Count; i++)
            {
                RibbonRow r = ribbonPanelSource.Items[i] as RibbonRow;
                if (r != null)
                {
                    RibbonPanelSource rp = r.Parent as RibbonPanelSource;
                    if (rp != null && rp.ElementID == ribbonPanelSource.ElementID)
                    {
                        ribbonRow = r;
                    }
                }
            }

            if (ribbonRow == null)
            {
                // Without a row, the panel and tab are left in place.
                return;
            }

            // After finding our row - search for our command button inside and delete it
            for (int j = 0; j < ribbonRow.Items.Count; j++)
            {
                RibbonCommandButton r = ribbonRow.Items[j] as RibbonCommandButton;
                if (r != null && r.Text == buttonName)
                {
                    ribbonRow.Items.RemoveAt(j);
                }
            }

            // now removedthe row first from the panel, and then the panel from the CustomizationSection
            ribbonPanelSource.Items.Remove(ribbonRow);
            // The panel is removed from the collection before the tab lookup. The tab's panel
            // reference is dropped along with the tab source.
            ribbonPanelSources.Remove(ribbonPanelSource);

            // Now find our tab source and remove it
            RibbonTabSource ribbonTabSource = null;
            for (int i = 0; i < ribbonRoot.RibbonTabSources.Count; i++)
            {
                if (ribbonDesktopTabSourceName == ribbonRoot.RibbonTabSources[i].ElementID)
                {
                    ribbonTabSource = ribbonRoot.RibbonTabSources[i];
                    break;
                }
            }

            if (ribbonTabSource == null)
            {
                return;
            }

            // remove the tab from the collection
            ribbonRoot.RibbonTabSources.Remove(ribbonTabSource);
        }
    }

}
