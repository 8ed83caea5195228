// Stand-in for AutoCAD's Customization (CUI) API (host API, not served): a customization file's menu group
// with its ribbon panels, tabs, macros and workspaces, kept in memory per file name; Save keeps what was changed.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Customization
{
    public class CustomizationSection
    {
        private static readonly Dictionary<string, (MenuGroup Group, WorkspaceCollection Workspaces)> Files = new Dictionary<string, (MenuGroup, WorkspaceCollection)>();

        /// <summary>Opens the named customization file; a new one holds the host's current workspace.</summary>
        public CustomizationSection(string fileName)
        {
            FileName = fileName ?? "";
            if (!Files.TryGetValue(FileName, out var file))
            {
                var workspaces = new WorkspaceCollection();
                if (ApplicationServices.Core.Application.GetSystemVariable("WSCURRENT") is string current)
                    workspaces.Add(new Workspace(current));
                file = (null, workspaces);
            }
            MenuGroup = file.Group ?? new MenuGroup(this);
            Workspaces = file.Workspaces;
        }

        public string FileName { get; }
        public MenuGroup MenuGroup { get; }
        public WorkspaceCollection Workspaces { get; }

        public bool Save()
        {
            Files[FileName] = (MenuGroup, Workspaces);
            return true;
        }
    }

    public class MenuGroup
    {
        internal MenuGroup(CustomizationSection section) { RibbonRoot = new RibbonRoot(section); }
        public RibbonRoot RibbonRoot { get; }
        public MacroGroupCollection MacroGroups { get; } = new MacroGroupCollection();
    }

    public class RibbonRoot
    {
        internal RibbonRoot(CustomizationSection section) { CustomizationSection = section; }
        public CustomizationSection CustomizationSection { get; }
        public RibbonPanelSourceCollection RibbonPanelSources { get; } = new RibbonPanelSourceCollection();
        public List<RibbonTabSource> RibbonTabSources { get; } = new List<RibbonTabSource>();
    }

    public class RibbonPanelSourceCollection : List<RibbonPanelSource>
    {
        public RibbonPanelSource FindRibbonPanelWithText(string text) => this.FirstOrDefault(p => p.Text == text);
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(object parent, CustomizationSection section) { Parent = parent; CustomizationSection = section; }
        public object Parent { get; }
        public CustomizationSection CustomizationSection { get; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string ElementID { get; set; }
        public string Id { get; set; }
    }

    public class RibbonPanelSource : RibbonItem
    {
        public RibbonPanelSource(RibbonRoot root) : base(root, root.CustomizationSection) { }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonRow : RibbonItem
    {
        public RibbonRow(RibbonPanelSource panel) : base(panel, panel.CustomizationSection) { }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonCommandButton : RibbonItem
    {
        public RibbonCommandButton(RibbonRow row) : base(row, row.CustomizationSection) { }
        public string MacroID { get; set; }
        public RibbonButtonStyle ButtonStyle { get; set; }
    }

    public enum RibbonButtonStyle { LargeWithText }

    public class RibbonTabSource : RibbonItem
    {
        public RibbonTabSource(RibbonRoot root) : base(root, root.CustomizationSection) { }
        public List<RibbonPanelSourceReference> Items { get; } = new List<RibbonPanelSourceReference>();
    }

    public class RibbonPanelSourceReference
    {
        public RibbonPanelSourceReference(RibbonTabSource tab) { Parent = tab; }
        public RibbonTabSource Parent { get; }
        public string PanelId { get; set; }
    }

    public class MacroGroupCollection : List<MacroGroup> { }

    public class MacroGroup
    {
        public MacroGroup(string name, MenuGroup menuGroup) { Name = name; menuGroup.MacroGroups.Add(this); }
        public string Name { get; }
        public List<MenuMacro> MenuMacros { get; } = new List<MenuMacro>();

        public MenuMacro CreateMenuMacro(string name, string command, string tag, string helpString, MacroType type, string smallImage, string largeImage, string labelId)
        {
            var macro = new MenuMacro(new Macro { Name = name, Command = command }, tag);
            MenuMacros.Add(macro);
            return macro;
        }
    }

    public class MenuMacro
    {
        internal MenuMacro(Macro macro, string elementId) { this.macro = macro; ElementID = elementId; }
        public Macro macro { get; }
        public string ElementID { get; }
    }

    public class Macro
    {
        public string Name { get; set; }
        public string Command { get; set; }
        public string CLICommand { get; set; }
    }

    public enum MacroType { Any }

    public class WorkspaceCollection : List<Workspace>
    {
        public int IndexOfWorkspaceName(string name) => FindIndex(w => w.Name == name);
    }

    public class Workspace
    {
        public Workspace(string name) { Name = name; }
        public string Name { get; }
        public WSRibbonRoot WorkspaceRibbonRoot { get; } = new WSRibbonRoot();
    }

    public class WSRibbonRoot
    {
        public List<WSRibbonTabSourceReference> WorkspaceTabs { get; } = new List<WSRibbonTabSourceReference>();
    }

    public class WSRibbonTabSourceReference
    {
        private WSRibbonTabSourceReference(RibbonTabSource tab) { TabId = tab.Id; }
        public string TabId { get; }
        public WSRibbonRoot Parent { get; private set; }
        public static WSRibbonTabSourceReference Create(RibbonTabSource tab) => new WSRibbonTabSourceReference(tab);
        public void SetParent(WSRibbonRoot root) => Parent = root;
    }
}
