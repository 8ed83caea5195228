/*
 * Calls TextFileType.ToggleVector once in the constructor and keeps its int result, which decides
 * whether Enable does anything. When the result is not 1, Enable first reads hostState through
 * reflection, then builds strings from it and passes them to several calls before setting enabled.
 * BuildStateReport and BuildStatusMessage read hostState as a key/value collection keyed by int,
 * so LoadHostState must run before them. Dispose follows the usual pattern with a disposed flag.
 */
namespace ValroTra;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

internal sealed class SolutionLayout : System.IDisposable
{
    private const int TextLength = 80;

    /// <summary>
    /// The initializer 1 is replaced by the constructor's result; 1 is the value that makes Enable
    /// return without doing anything.
    /// </summary>
    private readonly int installResult = 1;

    private bool disposed;

    /// <summary>
    /// Set in the constructor and later passed to Icon.ToggleVector while LoadHostState builds the
    /// type-name pieces.
    /// </summary>
    private string baseName;

    /// <summary>
    /// Filled by LoadHostState; the builders cast it to ICollection and IDictionary of int and
    /// object.
    /// </summary>
    private object hostState;

    private bool enabled;

    public SolutionLayout(string appName)
    {
        this.baseName = this.ResolveText(() => FileAttribute.ToggleVector(42383));
        string folder = this.ResolveText(() => FileAttribute.ToggleVector(42394));
        // The path is built from the local application data folder plus three texts and goes with
        // appName and version into the call whose result is stored.
        string path = ControlType.ToggleVector(Aspect.ToggleVector(Environment.SpecialFolder.LocalApplicationData), this.ResolveText(() => FileAttribute.ToggleVector(42409)), folder, this.ResolveText(() => FileAttribute.ToggleVector(42422)));
        string version = EditorManager.ToggleVector(EmulatorAttribute.ToggleVector(CommandLoader.ToggleVector(ProjectQueue.ToggleVector())));
        this.installResult = TextFileType.ToggleVector(appName, version, path);
    }

    /// <summary>
    /// Once enabled, later calls return at once; when installResult is 1, enabled stays false, so
    /// every call checks again.
    /// </summary>
    public void Enable()
    {
        if (this.enabled)
        {
            return;
        }
        if (this.installResult != 1)
        {
            // Must run first, because BuildStateReport and BuildStatusMessage read hostState.
            this.LoadHostState();
            PackageDictionary.ToggleVector(this.BuildTitle(), true);
            AspectManager.ToggleVector(this.BuildStateReport(), true);
            FormSerializer.ToggleVector(this.BuildCaption(), this.BuildStatusMessage(), true);
            ImageScope.ToggleVector();
            ServerType.ToggleVector(1);
            MenuItemScope.ToggleVector();
            this.enabled = true;
        }
    }

    /// <summary>
    /// Resolves a public static member from six joined pieces, including a value derived from
    /// baseName, then reads a public instance property of the result into hostState.
    /// </summary>
    private void LoadHostState()
    {
        string typeSuffix = this.ResolveText(() => FileAttribute.ToggleVector(42429));
        string typePrefix = this.ResolveText(() => FileAttribute.ToggleVector(42442));
        object host = DockingPaneScope.ToggleVector(ToolbarManager.ToggleVector(ProcessEditor.ToggleVector(DeploymentDictionary.ToggleVector(new string[] { typePrefix, typeSuffix, Icon.ToggleVector(this.baseName, 0, 2), FileAttribute.ToggleVector(1350), typePrefix, this.ResolveText(() => FileAttribute.ToggleVector(42451)) })), this.ResolveText(() => FileAttribute.ToggleVector(42462)), BindingFlags.Static | BindingFlags.Public), null);
        PropertyInfo property = ToolbarManager.ToggleVector(NetworkLayout.ToggleVector(host), this.ResolveText(() => FileAttribute.ToggleVector(42479)), BindingFlags.Instance | BindingFlags.Public);
        this.hostState = DockingPaneScope.ToggleVector(property, host);
    }

    private string BuildTitle()
    {
        return string.Empty;
    }

    /// <summary>
    /// Appends entries whose key is strictly between 859 and 3000: 860 and 2999 pass, 859 and 3000
    /// do not. If hostState is not such a collection, the as cast yields null and the foreach
    /// throws NullReferenceException.
    /// </summary>
    private string BuildStateReport()
    {
        var report = new StringBuilder();
        foreach (KeyValuePair<int, object> entry in this.hostState as ICollection<KeyValuePair<int, object>>)
        {
            int key = entry.Key;
            if (key > ResolveNumber(() => 859))
            {
                if (entry.Key < ResolveNumber(() => 3000))
                {
                    DeploymentEditor.ToggleVector(report, DomainScope.ToggleVector(this.ResolveText(() => FileAttribute.ToggleVector(42488)), entry.Key, entry.Value));
                }
            }
        }
        return report.ToString();
    }

    private string BuildCaption()
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns the first text when key 1040 holds a nonzero int; otherwise the second text when key
    /// 860 holds exactly 1 and key 868 yields null; otherwise empty. Example: {860: 1} gives the
    /// second text, while {860: 1, 868: x} gives empty. The int casts throw if the stored values
    /// are of another type.
    /// </summary>
    private string BuildStatusMessage()
    {
        IDictionary<int, object> state = this.hostState as IDictionary<int, object>;
        object flag = null;
        if (ImageTree.ToggleVector(state, ResolveNumber(() => 1040), ref flag) && flag != null && (int)flag != 0)
        {
            return this.ResolveText(() => FileAttribute.ToggleVector(42507));
        }
        object first = null;
        ImageTree.ToggleVector(this.hostState as IDictionary<int, object>, ResolveNumber(() => 868), ref first);
        object second = null;
        ImageTree.ToggleVector(this.hostState as IDictionary<int, object>, ResolveNumber(() => 860), ref second);
        if (second != null && (int)second == 1 && first == null)
        {
            return this.ResolveText(() => FileAttribute.ToggleVector(42512));
        }
        return string.Empty;
    }

    public void Dispose()
    {
        this.Dispose(true);
        NetworkStack.ToggleVector(this);
    }

    private void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls run AspectStream.ToggleVector only once.
        if (!this.disposed)
        {
            if (disposing)
            {
                AspectStream.ToggleVector();
            }
            this.disposed = true;
        }
    }

    private string ResolveText(Func<string> getter)
    {
        return getter();
    }

    private static int ResolveNumber(Func<int> getter)
    {
        return getter();
    }
}
