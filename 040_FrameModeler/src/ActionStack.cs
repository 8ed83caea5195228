using SyneLin.Common;
using System.Runtime.CompilerServices;

namespace FrameModeler
{
	/// <summary>
	/// Each holder below exposes one static Instance field that is never assigned here, so it stays
	/// null.
	/// </summary>
	internal sealed class ActionStack
	{
		// Fields
		internal static readonly ActionStack Instance;
		internal static string SelectDisk(string first, string second) => string.Concat(first, second);
	}
	/// <summary>
	/// The sealed types in this file only carry that field and have no other members.
	/// </summary>
	internal sealed class ActivityLayout
	{
		// Fields
		internal static readonly ActivityLayout Instance;
		internal static int SelectDisk(ref System.Collections.Generic.KeyValuePair<int, object> entry) => entry.Key;
	}
	internal sealed class AddinCollection
	{
		/// <summary>
		/// Protected internal on a sealed class gives no more access than internal.
		/// </summary>
		protected internal static readonly AddinCollection Instance;
		internal static string SelectDisk(System.UriBuilder builder) => builder.Fragment;
	}
	internal sealed class AddinFactory
	{
		internal static readonly AddinFactory Instance;
		internal static string SelectDisk(string[] parts) => string.Concat(parts);
	}
	internal sealed class AddinResolver
	{
		protected internal static readonly AddinResolver Instance;
		internal static System.Reflection.MethodInfo SelectDisk(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetMethod(name, flags);
	}
	internal sealed class AspectType
	{
		internal static readonly AspectType Instance;
		internal static System.Text.StringBuilder SelectDisk() => new System.Text.StringBuilder();
	}
	internal sealed class AssemblyProvider
	{
		protected internal static readonly AssemblyProvider Instance;
		internal static string SelectDisk(System.Func<string> value) => value();
	}
	internal sealed class Bookmark
	{
		internal static readonly Bookmark Instance;
	}
	internal sealed class BuilderDesigner
	{
		protected internal static readonly BuilderDesigner Instance;
		internal static object SelectDisk(System.Reflection.Assembly assembly, string typeName) => assembly.CreateInstance(typeName);
	}
	internal sealed class ConditionDictionary
	{
		internal static readonly ConditionDictionary Instance;
		internal static string SelectDisk(string text) => System.Uri.UnescapeDataString(text);
	}
	internal sealed class ConnectionLoader
	{
		internal static readonly ConnectionLoader Instance;
		internal static System.Reflection.Assembly SelectDisk() => System.Reflection.Assembly.GetExecutingAssembly();
	}
	internal sealed class ContextEventArgs
	{
		internal static readonly ContextEventArgs Instance;
		internal static System.UriBuilder SelectDisk(string uri) => new System.UriBuilder(uri);
	}
	internal sealed class Device
	{
		protected internal static readonly Device Instance;
		internal static System.Text.StringBuilder SelectDisk(System.Text.StringBuilder builder, string text) => builder.Append(text);
	}
	internal sealed class DiskEditor
	{
		internal static readonly DiskEditor Instance;
		internal static bool SelectDisk() => System.Environment.Is64BitProcess;
	}
	internal sealed class DockingPaneLoader
	{
		protected internal static readonly DockingPaneLoader Instance;
		internal static void SelectDisk(System.IDisposable item) => item.Dispose();
	}
	internal sealed class DomainResolver
	{
		internal static readonly DomainResolver Instance;
		internal static object SelectDisk(ref System.Collections.Generic.KeyValuePair<int, object> entry) => entry.Value;
	}
	internal sealed class DriveType
	{
		internal static readonly DriveType Instance;
		internal static string SelectDisk(string format, int key, object value) => string.Format(format, key, value);
	}
	internal sealed class Editor
	{
		protected internal static readonly Editor Instance;
		internal static System.Collections.Generic.KeyValuePair<int, object> SelectDisk(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) => enumerator.Current;
	}
	internal sealed class FormEditor
	{
		internal static readonly FormEditor Instance;
	}
	internal sealed class GroupTree
	{
		internal static readonly GroupTree Instance;
		internal static object SelectDisk() => new object();
	}
}
