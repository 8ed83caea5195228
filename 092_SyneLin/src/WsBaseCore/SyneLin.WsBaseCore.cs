#pragma warning disable 1591

namespace SyneLin.WsBaseCore
{
	internal sealed class TreeNodeSettings
	{
		
		/// <summary>
		/// The field has no initializer and the class has no static constructor, so it can never be
		/// assigned and always reads as null. Every class below follows the same pattern.
		/// </summary>
		protected internal static readonly TreeNodeSettings logEnabled;
	}
	
	internal sealed class VectorEditor
	{
		
		protected internal static readonly VectorEditor logEnabled;
	}
	
	internal sealed class VectorEventArgs
	{
		
		protected internal static readonly VectorEventArgs logEnabled;
	}
	
	internal sealed class VectorFactory
	{
		
		protected internal static readonly VectorFactory logEnabled;
	}
	
	internal sealed class VectorInfo
	{
		
		internal static readonly VectorInfo logEnabled;
	}
	
	internal sealed class VectorTable
	{
		
		protected internal static readonly VectorTable logEnabled;
	}
	
	internal sealed class View
	{
		
		internal static readonly View logEnabled;
	}
	
	internal sealed class ViewAttribute
	{
		
		internal static readonly ViewAttribute logEnabled;
	}
	
	internal sealed class ViewInfo
	{
		
		internal static readonly ViewInfo logEnabled;
	}
	
	internal sealed class ViewStack
	{
		
		internal static readonly ViewStack logEnabled;
	}
	
	internal sealed class ViewStream
	{
		
		protected internal static readonly ViewStream logEnabled;
	}
	
	internal sealed class WindowLayout
	{
		
		protected internal static readonly WindowLayout logEnabled;
	}
	
	internal sealed class WindowList
	{
		
		protected internal static readonly WindowList logEnabled;
	}
	
	internal sealed class XmlFileConverter
	{
		
		protected internal static readonly XmlFileConverter logEnabled;
	}
	
	internal sealed class XmlFileInfo
	{
		
		protected internal static readonly XmlFileInfo logEnabled;
	}
	
	internal sealed class XmlFileQueue
	{
		
		protected internal static readonly XmlFileQueue logEnabled;
	}
	
	internal sealed class XmlFileResolver
	{
		
		internal static readonly XmlFileResolver logEnabled;
	}
	
	internal sealed class XmlFileService
	{
		
		internal static readonly XmlFileService logEnabled;
	}
	
	/// <summary>
	/// Each Write method pairs with the Read method of the same type. The shown code sets no rule
	/// for what a Read returns when that category and key were never written.
	/// </summary>
	internal interface XmlFileToken
	{
		
		void WriteString(string category, string key, string value);
		
		void WriteInt(string category, string key, int value);
		
		void WriteDouble(string category, string key, double value);
		
		void WriteBool(string category, string key, bool value);
		
		/// <summary>
		/// Reading a key back through a different typed method than the one that wrote it has no
		/// behavior defined by this interface.
		/// </summary>
		string ReadString(string category, string key);
		
		int ReadInt(string category, string key);
		
		double ReadDouble(string category, string key);
		
		bool ReadBool(string category, string key);
	}
}

#pragma warning restore 1591
