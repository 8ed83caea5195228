/*
 * Declares the sealed helper types that ActionDictionary and ProjectService call through. Each
 * type here carries only a static readonly field of its own type named rootLine. Nothing in these
 * declarations assigns that field, so by language rules it holds null. Callers reach these types
 * through static EditProcess calls and pass the result of one helper to the next, as in the chain
 * that fills a VersionData record or the one that obtains an Assembly.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Reflection;

namespace ConModeler
{
    internal sealed class Activity
    {
        protected internal static readonly Activity rootLine;
    }

    /// <summary>
    /// In ActionDictionary its result goes to Network. Its input is built inside out from
    /// BuilderDesigner, then DatabaseSettings, then PackageManager.
    /// </summary>
    internal sealed class ActivityInfo
    {
        protected internal static readonly ActivityInfo rootLine;
    }

    /// <summary>
    /// Supplies ProjectService.DelegateCache.Instance, the single object that all cached delegates
    /// are bound to.
    /// </summary>
    internal sealed class AspectStack
    {
        internal static readonly AspectStack rootLine;
    }

    /// <summary>
    /// Its result feeds ContextScope, whose result is the first argument of every WindowService
    /// lookup. Each of the seven lookups rebuilds this chain.
    /// </summary>
    internal sealed class AssemblyStack
    {
        internal static readonly AssemblyStack rootLine;
    }

    /// <summary>
    /// Produces ProjectService's base directory string from the TextFileOptions result.
    /// </summary>
    internal sealed class AssistantSite
    {
        internal static readonly AssistantSite rootLine;
    }

    internal sealed class BitmapManager
    {
        internal static readonly BitmapManager rootLine;
    }

    internal sealed class Bookmark
    {
        protected internal static readonly Bookmark rootLine;
    }

    /// <summary>
    /// Called with no arguments at the start of the Network chain in ActionDictionary and at the
    /// start of the UriBuilder chain in ProjectService.
    /// </summary>
    internal sealed class BuilderDesigner
    {
        internal static readonly BuilderDesigner rootLine;
    }

    internal sealed class BuilderTable
    {
        protected internal static readonly BuilderTable rootLine;
    }

    internal sealed class ClientSettings
    {
        protected internal static readonly ClientSettings rootLine;
    }

    /// <summary>
    /// Takes two looked-up strings around middlePart. Its result is passed to MemoryAttribute
    /// together with the Assembly.
    /// </summary>
    internal sealed class CommandTable
    {
        internal static readonly CommandTable rootLine;
    }

    /// <summary>
    /// Turns the NodeLoader result into the Assembly that ProjectService builds on.
    /// </summary>
    internal sealed class CommandTree
    {
        internal static readonly CommandTree rootLine;
    }

    internal sealed class ConfigContext
    {
        protected internal static readonly ConfigContext rootLine;
    }

    internal sealed class ConnectionHelper
    {
        protected internal static readonly ConnectionHelper rootLine;
    }

    internal sealed class ContextCollection
    {
        protected internal static readonly ContextCollection rootLine;
    }

    internal sealed class ContextLayout
    {
        protected internal static readonly ContextLayout rootLine;
    }

    /// <summary>
    /// Wraps the AssemblyStack result that every WindowService lookup takes as its context.
    /// </summary>
    internal sealed class ContextScope
    {
        protected internal static readonly ContextScope rootLine;
    }

    internal sealed class Control
    {
        protected internal static readonly Control rootLine;
    }

    internal sealed class ControlInfo
    {
        protected internal static readonly ControlInfo rootLine;
    }

    /// <summary>
    /// Receives values for a record twice when keys 868 and 864 both return a value: first the
    /// converted license data, then the OutlineDesigner result.
    /// </summary>
    internal sealed class ControlTree
    {
        protected internal static readonly ControlTree rootLine;
    }

    internal sealed class DatabaseAttribute
    {
        protected internal static readonly DatabaseAttribute rootLine;
    }

    internal sealed class DatabaseSettings
    {
        protected internal static readonly DatabaseSettings rootLine;
    }

    internal sealed class DeploymentInfo
    {
        protected internal static readonly DeploymentInfo rootLine;
    }

    internal sealed class DeploymentLoader
    {
        internal static readonly DeploymentLoader rootLine;
    }

    internal sealed class DialogConverter
    {
        internal static readonly DialogConverter rootLine;
    }

    /// <summary>
    /// Supplies the new VersionData that ActionDictionary.FindPlugin fills.
    /// </summary>
    internal sealed class DirectoryConverter
    {
        internal static readonly DirectoryConverter rootLine;
    }

    internal sealed class DirectoryInvoker
    {
        protected internal static readonly DirectoryInvoker rootLine;
    }

    /// <summary>
    /// Releases ProjectService's lock object in the finally block. It runs only when ProcessManager
    /// set lockTaken to true.
    /// </summary>
    internal sealed class DirectoryLayout
    {
        internal static readonly DirectoryLayout rootLine;
    }

    internal sealed class DriveList
    {
        protected internal static readonly DriveList rootLine;
    }

    internal sealed class DriveQueue
    {
        internal static readonly DriveQueue rootLine;
    }

    internal sealed class EmulatorHelper
    {
        internal static readonly EmulatorHelper rootLine;
    }

    internal sealed class FileQueue
    {
        protected internal static readonly FileQueue rootLine;
    }

    internal sealed class FormLoader
    {
        protected internal static readonly FormLoader rootLine;
    }

    /// <summary>
    /// Receives the list and the finished record as the last step of ActionDictionary.FindPlugin.
    /// </summary>
    internal sealed class GroupInfo
    {
        protected internal static readonly GroupInfo rootLine;
    }

    /// <summary>
    /// Supplies the object ProjectService locks on. It is created once, when ProjectService's
    /// static fields are initialized.
    /// </summary>
    internal sealed class LineSite
    {
        internal static readonly LineSite rootLine;
    }

    internal sealed class MemoryAttribute
    {
        protected internal static readonly MemoryAttribute rootLine;
    }

    internal sealed class MethodInfo
    {
        internal static readonly MethodInfo rootLine;
    }

    internal sealed class Network
    {
        protected internal static readonly Network rootLine;
    }

    internal sealed class NodeList
    {
        internal static readonly NodeList rootLine;
    }

    /// <summary>
    /// Takes the base directory and three strings and returns what CommandTree turns into an
    /// Assembly.
    /// </summary>
    internal sealed class NodeLoader
    {
        internal static readonly NodeLoader rootLine;
    }

    internal sealed class OptionsInvoker
    {
        internal static readonly OptionsInvoker rootLine;
    }

    /// <summary>
    /// Its bool result decides which pair of looked-up strings ProjectService passes to NodeLoader.
    /// </summary>
    internal sealed class OptionsService
    {
        internal static readonly OptionsService rootLine;
    }

    internal sealed class OutlineDesigner
    {
        internal static readonly OutlineDesigner rootLine;
    }

    internal sealed class OutlineTree
    {
        protected internal static readonly OutlineTree rootLine;
    }

    internal sealed class PackageManager
    {
        protected internal static readonly PackageManager rootLine;
    }

    /// <summary>
    /// Returns the UriBuilder that both MethodProvider and BuilderTable read in ProjectService.
    /// </summary>
    internal sealed class PaneEventArgs
    {
        internal static readonly PaneEventArgs rootLine;
    }

    internal sealed class PaneSite
    {
        internal static readonly PaneSite rootLine;
    }

    internal sealed class PartitionProvider
    {
        protected internal static readonly PartitionProvider rootLine;
    }

    internal sealed class PartitionStack
    {
        protected internal static readonly PartitionStack rootLine;
    }

    internal sealed class PartitionStream
    {
        protected internal static readonly PartitionStream rootLine;
    }

    /// <summary>
    /// Takes the lock object and sets lockTaken through ref. The caller releases the lock only when
    /// lockTaken became true.
    /// </summary>
    internal sealed class ProcessManager
    {
        internal static readonly ProcessManager rootLine;
    }

    internal sealed class ProjectFactory
    {
        internal static readonly ProjectFactory rootLine;
    }

    internal sealed class QueueHelper
    {
        internal static readonly QueueHelper rootLine;
    }

    internal sealed class ReferenceSettings
    {
        protected internal static readonly ReferenceSettings rootLine;
    }

    internal sealed class ResourceStream
    {
        protected internal static readonly ResourceStream rootLine;
    }

    internal sealed class SolutionCollection
    {
        protected internal static readonly SolutionCollection rootLine;
    }

    internal sealed class StoreSite
    {
        internal static readonly StoreSite rootLine;
    }

    internal sealed class StoreTree
    {
        protected internal static readonly StoreTree rootLine;
    }

    internal sealed class StreamFactory
    {
        protected internal static readonly StreamFactory rootLine;
    }

    internal sealed class StreamService
    {
        protected internal static readonly StreamService rootLine;
    }

    /// <summary>
    /// Creates the list that ActionDictionary uses when its caller passes null.
    /// </summary>
    internal sealed class StubInvoker
    {
        internal static readonly StubInvoker rootLine;
    }

    /// <summary>
    /// Receives every cached Func&lt;string&gt; in ProjectService. Its result is used as the member
    /// name or path part that the delegate stands for.
    /// </summary>
    internal sealed class StubTable
    {
        protected internal static readonly StubTable rootLine;
    }

    internal sealed class TextFileOptions
    {
        internal static readonly TextFileOptions rootLine;
    }

    internal sealed class ToolboxConverter
    {
        protected internal static readonly ToolboxConverter rootLine;
    }

    internal sealed class ToolboxManager
    {
        protected internal static readonly ToolboxManager rootLine;
    }

    internal sealed class TreeNodeResolver
    {
        internal static readonly TreeNodeResolver rootLine;
    }

    /// <summary>
    /// Always gets a bool from ActionDictionary: the key 875 value, or false when that lookup gives
    /// nothing.
    /// </summary>
    internal sealed class VectorLoader
    {
        protected internal static readonly VectorLoader rootLine;
    }

    /// <summary>
    /// Takes a context value, a numeric key and a ref slot. Callers treat a slot left at null as
    /// meaning no value.
    /// </summary>
    internal sealed class WindowService
    {
        protected internal static readonly WindowService rootLine;
    }
}
