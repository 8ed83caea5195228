using System;
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class Addin : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.Addin uriSet = new SyneLin.WsBaseCore.Addin();
    }

    internal sealed class AddinDesigner : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AddinDesigner uriSet;
    }

    internal sealed class AddinManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AddinManager uriSet;
    }

    internal sealed class AddinProvider : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AddinProvider uriSet;
    }

    internal sealed class AddinStack : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AddinStack uriSet;
    }

    internal sealed class AspectAttribute : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AspectAttribute uriSet;
    }

    internal sealed class AspectConverter : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AspectConverter uriSet;
    }

    internal sealed class AspectDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AspectDesigner uriSet;
    }

    internal sealed class AspectService : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AspectService uriSet;
    }

    internal sealed class AspectType : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AspectType uriSet;
    }

    internal sealed class Assembly : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.Assembly uriSet;
    }

    internal sealed class AssemblyCollection : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AssemblyCollection uriSet;
    }

    internal sealed class AssemblySet : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AssemblySet uriSet;
    }

    internal sealed class AssemblySite : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AssemblySite uriSet;
    }

    internal sealed class AssemblyType : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.AssemblyType uriSet;
    }

    internal sealed class AssistantList : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.AssistantList uriSet;
    }

    internal enum WinTrustDataStateAction : uint
    {
        Ignore = 0u,
        Verify = 1u,
        Close = 2u,
        AutoCache = 3u,
        AutoCacheFlush = 4u,
    }

    internal sealed class BitmapEditor : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.BitmapEditor uriSet;
    }

    internal sealed class BitmapQueue : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.BitmapQueue uriSet;
    }

    internal sealed class BookmarkAttribute : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.BookmarkAttribute uriSet;
    }

    internal sealed class BookmarkScope : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.BookmarkScope uriSet;
    }

    internal sealed class BuilderEventArgs : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.BuilderEventArgs uriSet;
    }

    internal sealed class BuilderInvoker : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.BuilderInvoker uriSet;
    }

    internal sealed class BuilderOptions : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.BuilderOptions uriSet;
    }

    internal sealed class BuilderStream : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.BuilderStream uriSet;
    }

    internal sealed class BuilderType : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.BuilderType uriSet;
    }

    internal sealed class ClientDesigner : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ClientDesigner uriSet;
    }

    internal sealed class ClientFactory : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ClientFactory uriSet;
    }

    internal sealed class CommandLayout : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.CommandLayout uriSet;
    }

    internal sealed class CommandSerializer : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.CommandSerializer uriSet;
    }

    internal sealed class CommandSet : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.CommandSet uriSet;
    }

    internal sealed class ComponentContext : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ComponentContext uriSet;
    }

    internal sealed class ComponentDictionary : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ComponentDictionary uriSet;
    }

    internal sealed class ComponentLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ComponentLayout uriSet;
    }

    internal sealed class ConditionCollection : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConditionCollection uriSet;
    }

    internal sealed class ConditionLoader : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConditionLoader uriSet;
    }

    internal sealed class ConditionService : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ConditionService uriSet;
    }

    internal sealed class ConfigEventArgs : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConfigEventArgs uriSet;
    }

    internal sealed class ConfigSite : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConfigSite uriSet;
    }

    internal sealed class ConfigStream : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConfigStream uriSet;
    }

    internal sealed class ConfigToken : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ConfigToken uriSet;
    }

    internal sealed class Connection : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.Connection uriSet;
    }

    internal sealed class ConnectionTable : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ConnectionTable uriSet;
    }

    internal sealed class ContextOptions : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ContextOptions uriSet;
    }

    internal sealed class ContextSite : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ContextSite uriSet;
    }

    internal sealed class ControlManager : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ControlManager uriSet;
    }

    internal sealed class ControlService : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ControlService uriSet;
    }

    internal sealed class ControlSite : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ControlSite uriSet;
    }

    internal sealed class DatabaseCollection : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DatabaseCollection uriSet;
    }

    internal sealed class DatabaseList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DatabaseList uriSet;
    }

    internal sealed class DatabaseSerializer : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DatabaseSerializer uriSet;
    }

    internal sealed class DeploymentProvider : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DeploymentProvider uriSet;
    }

    internal sealed class DeploymentToken : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DeploymentToken uriSet;
    }

    internal sealed class DeviceLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DeviceLayout uriSet;
    }

    internal enum WinTrustDataChoice : uint
    {
        File = 1u,
        Catalog = 2u,
        Blob = 3u,
        Signer = 4u,
        Certificate = 5u,
    }

    internal sealed class DialogAttribute : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DialogAttribute uriSet;
    }

    internal sealed class DialogLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DialogLayout uriSet;
    }

    internal sealed class DialogLoader : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DialogLoader uriSet;
    }

    internal sealed class DialogOptions : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DialogOptions uriSet;
    }

    internal sealed class DirectoryConverter : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DirectoryConverter uriSet;
    }

    internal sealed class DirectoryHelper : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DirectoryHelper uriSet;
    }

    internal sealed class DiskEditor : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DiskEditor uriSet;
    }

    internal sealed class DiskInfo : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DiskInfo uriSet;
    }

    internal sealed class DiskSerializer : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DiskSerializer uriSet;
    }

    internal sealed class DiskTable : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DiskTable uriSet;
    }

    internal sealed class DockingPane : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DockingPane uriSet;
    }

    internal sealed class DockingPaneEditor : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DockingPaneEditor uriSet;
    }

    internal sealed class DockingPaneHelper : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DockingPaneHelper uriSet;
    }

    internal sealed class DockingPaneInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DockingPaneInfo uriSet;
    }

    internal sealed class DockingPaneList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DockingPaneList uriSet;
    }

    internal sealed class DomainDictionary : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DomainDictionary uriSet;
    }

    internal sealed class DomainSite : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DomainSite uriSet;
    }

    internal sealed class DomainTable : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DomainTable uriSet;
    }

    internal sealed class DriveAttribute : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DriveAttribute uriSet;
    }

    internal sealed class DriveInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DriveInfo uriSet;
    }

    internal sealed class DriveInvoker : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DriveInvoker uriSet;
    }

    internal sealed class DriveLoader : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.DriveLoader uriSet;
    }

    internal sealed class DriveManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DriveManager uriSet;
    }

    internal sealed class DriveType : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.DriveType uriSet;
    }

    internal enum WinVerifyTrustResult : uint
    {
        Success = 0u,
        ProviderUnknown = 2148204545u,
        ActionUnknown = 2148204546u,
        SubjectFormUnknown = 2148204547u,
        SubjectNotTrusted = 2148204548u,
        FileNotSigned = 2148204800u,
        SubjectExplicitlyDistrusted = 2148204817u,
        SignatureOrFileCorrupt = 2148098064u,
        SubjectCertExpired = 2148204801u,
        SubjectCertificateRevoked = 2148204812u,
        UntrustedRoot = 2148204809u,
    }

    internal sealed class EmulatorLayout : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.EmulatorLayout uriSet;
    }

    internal sealed class EmulatorManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.EmulatorManager uriSet;
    }

    internal sealed class FileEditor : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FileEditor uriSet;
    }

    internal sealed class FormEditor : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FormEditor uriSet;
    }

    internal sealed class FormInvoker : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FormInvoker uriSet;
    }

    internal sealed class FormResolver : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.FormResolver uriSet;
    }

    internal sealed class FormScope : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FormScope uriSet;
    }

    internal sealed class FunctionDictionary : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.FunctionDictionary uriSet;
    }

    internal sealed class FunctionList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FunctionList uriSet;
    }

    internal sealed class FunctionResolver : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.FunctionResolver uriSet;
    }

    internal sealed class GroupAttribute : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.GroupAttribute uriSet;
    }

    internal sealed class GroupScope : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.GroupScope uriSet;
    }

    internal sealed class GroupSite : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.GroupSite uriSet;
    }

    internal sealed class GroupTree : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.GroupTree uriSet;
    }

    internal sealed class IconAttribute : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.IconAttribute uriSet;
    }

    internal sealed class IconContext : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.IconContext uriSet;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct CredUiInfo
    {
        public int cbSize;
        public System.IntPtr hwndParent;
        public string pszMessageText;
        public string pszCaptionText;
        public System.IntPtr hbmBanner;
    }

    internal sealed class ImageContext : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ImageContext uriSet;
    }

    internal sealed class ImageFactory : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ImageFactory uriSet;
    }

    internal sealed class ImageInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ImageInfo uriSet;
    }

    internal sealed class ImageManager : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ImageManager uriSet;
    }

    internal sealed class ImageProvider : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ImageProvider uriSet;
    }

    internal sealed class ImageResolver : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ImageResolver uriSet;
    }

    internal sealed class ImageService : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ImageService uriSet;
    }

    internal sealed class LineHelper : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.LineHelper uriSet;
    }

    internal sealed class LineSerializer : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.LineSerializer uriSet;
    }

    internal sealed class LineType : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.LineType uriSet;
    }

    internal sealed class MemoryManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.MemoryManager uriSet;
    }

    internal sealed class MemoryScope : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.MemoryScope uriSet;
    }

    internal sealed class MemoryTree : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.MemoryTree uriSet;
    }

    internal sealed class MenuItemDesigner : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.MenuItemDesigner uriSet;
    }

    internal sealed class MenuItemInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.MenuItemInfo uriSet;
    }

    internal sealed class MenuQueue : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.MenuQueue uriSet;
    }

    internal sealed class MethodOptions : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.MethodOptions uriSet;
    }

    internal sealed class MethodToken : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.MethodToken uriSet;
    }

    internal sealed class NetworkFactory : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.NetworkFactory uriSet;
    }

    internal sealed class NetworkList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.NetworkList uriSet;
    }

    internal sealed class NetworkManager : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.NetworkManager uriSet;
    }

    internal sealed class NodeSerializer : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.NodeSerializer uriSet;
    }

    internal sealed class NodeToken : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.NodeToken uriSet;
    }

    internal sealed class OptionsEventArgs : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.OptionsEventArgs uriSet;
    }

    internal sealed class OutlineFactory : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.OutlineFactory uriSet;
    }

    internal sealed class OutlineSerializer : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.OutlineSerializer uriSet;
    }

    internal sealed class PackageInfo : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.PackageInfo uriSet;
    }

    internal sealed class PackageSet : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PackageSet uriSet;
    }

    internal sealed class PageQueue : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PageQueue uriSet;
    }

    internal sealed class PaneScope : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PaneScope uriSet;
    }

    internal sealed class PaneService : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PaneService uriSet;
    }

    internal sealed class PaneType : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PaneType uriSet;
    }

    internal sealed class PartitionResolver : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.PartitionResolver uriSet;
    }

    internal sealed class PathDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PathDesigner uriSet;
    }

    internal sealed class PathStream : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PathStream uriSet;
    }

    internal sealed class Pciture : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.Pciture uriSet;
    }

    internal sealed class PcitureConverter : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PcitureConverter uriSet;
    }

    internal sealed class PcitureDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PcitureDesigner uriSet;
    }

    internal sealed class PcitureList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.PcitureList uriSet;
    }

    internal sealed class PcitureProvider : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PcitureProvider uriSet;
    }

    internal sealed class PcitureType : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PcitureType uriSet;
    }

    internal sealed class PluginEditor : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.PluginEditor uriSet;
    }

    internal sealed class ProcessEventArgs : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ProcessEventArgs uriSet;
    }

    internal sealed class ProcessList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ProcessList uriSet;
    }

    internal sealed class ProcessResolver : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ProcessResolver uriSet;
    }

    internal sealed class ProcessSet : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ProcessSet uriSet;
    }

    internal sealed class ProcessStream : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ProcessStream uriSet;
    }

    internal sealed class ProjectResolver : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ProjectResolver uriSet;
    }

    internal sealed class QueueCollection : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.QueueCollection uriSet;
    }

    internal sealed class Reference : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.Reference uriSet;
    }

    internal sealed class ReferenceLayout : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ReferenceLayout uriSet;
    }

    internal sealed class RegistryAttribute : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.RegistryAttribute uriSet;
    }

    internal sealed class RegistryResolver : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.RegistryResolver uriSet;
    }

    internal sealed class RegistryStack : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.RegistryStack uriSet;
    }

    internal sealed class ResourceAttribute : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ResourceAttribute uriSet;
    }

    internal sealed class ResourceDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ResourceDesigner uriSet;
    }

    internal sealed class ResourceEditor : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ResourceEditor uriSet;
    }

    internal sealed class ResourceInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ResourceInfo uriSet;
    }

    internal sealed class ResourceToken : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ResourceToken uriSet;
    }

    internal sealed class SelectionDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.SelectionDesigner uriSet;
    }

    internal sealed class SelectionEditor : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.SelectionEditor uriSet;
    }

    internal sealed class SelectionHelper : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.SelectionHelper uriSet;
    }

    internal sealed class SelectionSerializer : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.SelectionSerializer uriSet;
    }

    internal sealed class ServerFactory : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ServerFactory uriSet;
    }

    internal sealed class ServerLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ServerLayout uriSet;
    }

    internal sealed class ServerSite : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ServerSite uriSet;
    }

    internal sealed class ServerToken : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ServerToken uriSet;
    }

    internal sealed class SolutionLayout : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.SolutionLayout uriSet;
    }

    internal sealed class SolutionManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.SolutionManager uriSet;
    }

    internal sealed class SolutionQueue : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.SolutionQueue uriSet;
    }

    internal sealed class StoreContext : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.StoreContext uriSet;
    }

    internal sealed class StoreInvoker : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.StoreInvoker uriSet;
    }

    internal sealed class StreamStack : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.StreamStack uriSet;
    }

    internal sealed class StreamStream : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.StreamStream uriSet;
    }

    internal sealed class StubCollection : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.StubCollection uriSet;
    }

    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0u,
        Install = 1u,
    }

    internal sealed class SymbolTable : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.SymbolTable uriSet;
    }

    internal sealed class Template : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.Template uriSet;
    }

    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0u,
        WholeChain = 1u,
    }

    internal sealed class TemplateDictionary : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TemplateDictionary uriSet;
    }

    internal sealed class TemplateInfo : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.TemplateInfo uriSet;
    }

    internal sealed class TextFile : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TextFile uriSet;
    }

    internal sealed class TextFileContext : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TextFileContext uriSet;
    }

    internal sealed class TextFileDictionary : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.TextFileDictionary uriSet;
    }

    internal sealed class TextFileSettings : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.TextFileSettings uriSet;
    }

    internal sealed class TextFileTree : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TextFileTree uriSet;
    }

    internal sealed class ToolbarAttribute : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ToolbarAttribute uriSet;
    }

    internal sealed class ToolbarManager : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ToolbarManager uriSet;
    }

    internal interface ISettingsStore
    {
        void WriteString(string category, string key, string value);
        void WriteInt(string category, string key, int value);
        void WriteDouble(string category, string key, double value);
        void WriteBool(string category, string key, bool value);
        string ReadString(string category, string key);
        int ReadInt(string category, string key);
        double ReadDouble(string category, string key);
        bool ReadBool(string category, string key);
    }

    internal sealed class ToolboxLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ToolboxLayout uriSet;
    }

    internal sealed class ToolboxList : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ToolboxList uriSet;
    }

    internal sealed class ToolboxLoader : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ToolboxLoader uriSet;
    }

    internal sealed class ToolboxToken : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.ToolboxToken uriSet;
    }

    internal sealed class TreeNodeLayout : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TreeNodeLayout uriSet;
    }

    internal sealed class TreeNodeQueue : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.TreeNodeQueue uriSet;
    }

    internal sealed class TreeNodeType : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.TreeNodeType uriSet;
    }

    internal sealed class VectorManager : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.VectorManager uriSet;
    }

    internal sealed class VectorSerializer : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.VectorSerializer uriSet;
    }

    internal sealed class ViewDesigner : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ViewDesigner uriSet;
    }

    internal sealed class ViewLayout : System.Object
    {
        internal static readonly SyneLin.WsBaseCore.ViewLayout uriSet;
    }

    [System.Flags]
    internal enum CredUiWinFlags : int
    {
        CREDUIWIN_GENERIC = 1,
        CREDUIWIN_CHECKBOX = 2,
        CREDUIWIN_AUTHPACKAGE_ONLY = 16,
        CREDUIWIN_IN_CRED_ONLY = 32,
        CREDUIWIN_ENUMERATE_ADMINS = 256,
        CREDUIWIN_ENUMERATE_CURRENT_USER = 512,
        CREDUIWIN_SECURE_PROMPT = 4096,
        CREDUIWIN_PACK_32_WOW = 268435456,
    }

    internal sealed class XmlFileFactory : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.XmlFileFactory uriSet;
    }

    internal sealed class XmlFileType : System.Object
    {
        protected internal static readonly SyneLin.WsBaseCore.XmlFileType uriSet;
    }
}
