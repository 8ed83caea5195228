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
	}
	/// <summary>
	/// The sealed types in this file only carry that field and have no other members.
	/// </summary>
	internal sealed class ActivityLayout
	{
		// Fields
		internal static readonly ActivityLayout Instance;
	}
	internal sealed class AddinCollection
	{
		/// <summary>
		/// Protected internal on a sealed class gives no more access than internal.
		/// </summary>
		protected internal static readonly AddinCollection Instance;
	}
	internal sealed class AddinFactory
	{
		internal static readonly AddinFactory Instance;
	}
	internal sealed class AddinResolver
	{
		protected internal static readonly AddinResolver Instance;
	}
	internal sealed class AspectType
	{
		internal static readonly AspectType Instance;
	}
	internal sealed class AssemblyProvider
	{
		protected internal static readonly AssemblyProvider Instance;
	}
	internal sealed class Bookmark
	{
		internal static readonly Bookmark Instance;
	}
	internal sealed class BuilderDesigner
	{
		protected internal static readonly BuilderDesigner Instance;
	}
	internal sealed class ConditionDictionary
	{
		internal static readonly ConditionDictionary Instance;
	}
	internal sealed class ConnectionLoader
	{
		internal static readonly ConnectionLoader Instance;
	}
	internal sealed class ContextEventArgs
	{
		internal static readonly ContextEventArgs Instance;
	}
	internal sealed class Device
	{
		protected internal static readonly Device Instance;
	}
	internal sealed class DiskEditor
	{
		internal static readonly DiskEditor Instance;
	}
	internal sealed class DockingPaneLoader
	{
		protected internal static readonly DockingPaneLoader Instance;
	}
	internal sealed class DomainResolver
	{
		internal static readonly DomainResolver Instance;
	}
	internal sealed class DriveType
	{
		internal static readonly DriveType Instance;
	}
	internal sealed class Editor
	{
		protected internal static readonly Editor Instance;
	}
	internal sealed class FormEditor
	{
		internal static readonly FormEditor Instance;
	}
	internal sealed class GroupTree
	{
		internal static readonly GroupTree Instance;
	}
}
