/*
 * Declares a flat set of empty internal sealed classes in the PrideZa.SMember namespace. Each
 * class holds one static readonly field named rootCategory, typed as its own class, and a few also
 * hold a second such field named fontEnabled. No type here declares a method, constructor, base
 * type or interface, and none refers to another, so no data or control passes between them and no
 * call order applies. Every field lacks an initializer and no static constructor exists, so each
 * field keeps its null default for the whole run, and reading any of them returns null.
 */
namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed with no declared constructor, so the compiler supplies a public parameterless one.
	/// Because the class is internal, only code in this assembly (or a friend assembly) can write
	/// new ToolboxServiceDirectorySerializer(). Such an instance has no instance state, so two
	/// instances differ only by reference identity under the Equals and GetHashCode inherited from
	/// object.
	/// </summary>
	internal sealed class ToolboxServiceDirectorySerializer
	{
		/// <summary>
		/// protected internal means protected or internal, and the class is sealed, so no subclass
		/// can exist. The protected half therefore adds nothing, and the field is reachable exactly
		/// where an internal one would be. The field has no initializer and there is no static
		/// constructor, and readonly forbids assignment anywhere else, so the value stays null.
		/// ToolboxServiceDirectorySerializer.rootCategory is null evaluates to true.
		/// </summary>
		protected internal static readonly ToolboxServiceDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxServiceXmlFileInvoker
	{
		/// <summary>
		/// Plain internal here and protected internal in neighbouring classes give the same reach
		/// inside a sealed type, so switching one for the other leaves callers compiling unchanged.
		/// Narrowing the field to private would hide it from every other type in the assembly.
		/// </summary>
		internal static readonly ToolboxServiceXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Declares no base type, so it derives directly from object. ToString therefore returns the
	/// full type name, PrideZa.SMember.ToolboxSet, which is the only text an instance can produce.
	/// </summary>
	internal sealed class ToolboxSet
	{
		/// <summary>
		/// To give this field a value, the assignment must sit in an initializer on this line or in
		/// a static constructor of ToolboxSet, the only places readonly allows. An initializer such
		/// as = new ToolboxSet() would run once, when the type is first initialized.
		/// </summary>
		protected internal static readonly ToolboxSet rootCategory;
	}

	internal sealed class ToolboxSetDirectorySerializer
	{
		/// <summary>
		/// Reading the field triggers type initialization at most once. Nothing runs in that step
		/// for this class, so the read has no side effect and simply yields the default.
		/// </summary>
		protected internal static readonly ToolboxSetDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxSetXmlFileInvoker
	{
		/// <summary>
		/// Reflection finds this field only when it passes BindingFlags.Static together with
		/// BindingFlags.NonPublic, because internal members count as non-public. For this field
		/// FieldInfo.IsAssembly is true, while for a protected internal field such as
		/// ToolboxSet.rootCategory FieldInfo.IsFamilyOrAssembly is true instead.
		/// FieldInfo.IsInitOnly reports the readonly modifier in both cases.
		/// </summary>
		internal static readonly ToolboxSetXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxSettings
	{
		/// <summary>
		/// The field is typed as its declaring class, and that class is sealed. It can therefore
		/// refer only to an exact ToolboxSettings instance or to null, never to a derived object.
		/// </summary>
		protected internal static readonly ToolboxSettings rootCategory;
	}

	internal sealed class ToolboxSettingsDirectorySerializer
	{
		/// <summary>
		/// The classes in this file share no base type or interface beyond object. This field
		/// cannot hold a ToolboxSettings or a ToolboxSettingsXmlFileInvoker despite the matching
		/// names, and an explicit cast between any two of these classes fails at compile time.
		/// </summary>
		internal static readonly ToolboxSettingsDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxSettingsXmlFileInvoker
	{
		internal static readonly ToolboxSettingsXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxSite
	{
		/// <summary>
		/// Callers must allow for null here. ToolboxSite.rootCategory?.ToString() yields null,
		/// while ToolboxSite.rootCategory.ToString() throws NullReferenceException.
		/// </summary>
		internal static readonly ToolboxSite rootCategory;
	}

	internal sealed class ToolboxSiteXmlFileInvoker
	{
		protected internal static readonly ToolboxSiteXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxStack
	{
		/// <summary>
		/// The class exposes only the members inherited from object and implements no collection
		/// interface. It cannot be passed where a Stack&lt;T&gt; or an IEnumerable is required.
		/// </summary>
		internal static readonly ToolboxStack rootCategory;
	}

	internal sealed class ToolboxStackXmlFileInvoker
	{
		protected internal static readonly ToolboxStackXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxStream
	{
		/// <summary>
		/// Not derived from System.IO.Stream and not IDisposable. An instance cannot be passed
		/// where a Stream is expected, and it cannot appear in a using statement.
		/// </summary>
		internal static readonly ToolboxStream rootCategory;
	}

	internal sealed class ToolboxStreamDirectorySerializer
	{
		internal static readonly ToolboxStreamDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxStreamXmlFileInvoker
	{
		internal static readonly ToolboxStreamXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxTable
	{
		internal static readonly ToolboxTable rootCategory;
	}

	internal sealed class ToolboxTableDirectorySerializer
	{
		internal static readonly ToolboxTableDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxTableXmlFileInvoker
	{
		protected internal static readonly ToolboxTableXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxToken
	{
		/// <summary>
		/// Unrelated to System.Threading.CancellationToken. It is a reference type, so the field
		/// can hold null, which a struct-typed field could not.
		/// </summary>
		internal static readonly ToolboxToken rootCategory;
	}

	internal sealed class ToolboxTokenXmlFileInvoker
	{
		protected internal static readonly ToolboxTokenXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxTreeDirectorySerializer
	{
		protected internal static readonly ToolboxTreeDirectorySerializer rootCategory;
	}

	internal sealed class ToolboxTreeXmlFileInvoker
	{
		internal static readonly ToolboxTreeXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxType
	{
		internal static readonly ToolboxType rootCategory;
	}

	internal sealed class ToolboxTypeDirectorySerializer
	{
		protected internal static readonly ToolboxTypeDirectorySerializer rootCategory;
		/// <summary>
		/// A second static readonly field of the same type, likewise never assigned, so it is null
		/// too. The two fields are independent.
		/// object.ReferenceEquals(ToolboxTypeDirectorySerializer.rootCategory,
		/// ToolboxTypeDirectorySerializer.fontEnabled) returns true only because both hold null.
		/// </summary>
		internal static readonly ToolboxTypeDirectorySerializer fontEnabled;
	}

	internal sealed class ToolboxTypeXmlFileInvoker
	{
		protected internal static readonly ToolboxTypeXmlFileInvoker rootCategory;
	}

	internal sealed class ToolboxXmlFileInvoker
	{
		protected internal static readonly ToolboxXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// A file that imports both PrideZa.SMember and any other namespace declaring a TreeNode gets
	/// an ambiguous-reference error. It must qualify the name or use a using alias.
	/// </summary>
	internal sealed class TreeNode
	{
		internal static readonly TreeNode rootCategory;
	}

	/// <summary>
	/// Does not derive from System.Attribute, so C# rejects it in attribute syntax. While this
	/// class is what the name resolves to, [TreeNode] or [TreeNodeAttribute] on a declaration does
	/// not compile.
	/// </summary>
	internal sealed class TreeNodeAttribute
	{
		protected internal static readonly TreeNodeAttribute rootCategory;
	}

	internal sealed class TreeNodeAttributeXmlFileInvoker
	{
		protected internal static readonly TreeNodeAttributeXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Declares no GetEnumerator and implements no IEnumerable, so foreach over an instance does
	/// not compile. Collection initializer syntax is also unavailable, since it needs IEnumerable
	/// plus an Add method.
	/// </summary>
	internal sealed class TreeNodeCollection
	{
		protected internal static readonly TreeNodeCollection rootCategory;
	}

	internal sealed class TreeNodeCollectionDirectorySerializer
	{
		internal static readonly TreeNodeCollectionDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeCollectionXmlFileInvoker
	{
		protected internal static readonly TreeNodeCollectionXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeContextDirectorySerializer
	{
		protected internal static readonly TreeNodeContextDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeContextXmlFileInvoker
	{
		protected internal static readonly TreeNodeContextXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// No conversion operators are declared. Apart from the reference conversion to object, no
	/// implicit or explicit cast exists between TreeNodeConverter and another type.
	/// </summary>
	internal sealed class TreeNodeConverter
	{
		internal static readonly TreeNodeConverter rootCategory;
	}

	internal sealed class TreeNodeConverterDirectorySerializer
	{
		protected internal static readonly TreeNodeConverterDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeConverterXmlFileInvoker
	{
		internal static readonly TreeNodeConverterXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeDesigner
	{
		protected internal static readonly TreeNodeDesigner rootCategory;
	}

	internal sealed class TreeNodeDesignerXmlFileInvoker
	{
		protected internal static readonly TreeNodeDesignerXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// No indexer is declared, so an expression such as instance[key] does not compile.
	/// </summary>
	internal sealed class TreeNodeDictionary
	{
		protected internal static readonly TreeNodeDictionary rootCategory;
	}

	internal sealed class TreeNodeDictionaryDirectorySerializer
	{
		protected internal static readonly TreeNodeDictionaryDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeDictionaryXmlFileInvoker
	{
		internal static readonly TreeNodeDictionaryXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeDirectorySerializer
	{
		internal static readonly TreeNodeDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeEditor
	{
		protected internal static readonly TreeNodeEditor rootCategory;
	}

	internal sealed class TreeNodeEditorXmlFileInvoker
	{
		protected internal static readonly TreeNodeEditorXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Derives from object rather than System.EventArgs. An instance cannot be passed where an
	/// EventArgs parameter is expected, such as the second argument of an EventHandler delegate.
	/// </summary>
	internal sealed class TreeNodeEventArgs
	{
		protected internal static readonly TreeNodeEventArgs rootCategory;
	}

	internal sealed class TreeNodeEventArgsDirectorySerializer
	{
		protected internal static readonly TreeNodeEventArgsDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeEventArgsXmlFileInvoker
	{
		protected internal static readonly TreeNodeEventArgsXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Declares no creation method, so an instance comes only from new TreeNodeFactory() inside the
	/// assembly. The class itself creates none.
	/// </summary>
	internal sealed class TreeNodeFactory
	{
		internal static readonly TreeNodeFactory rootCategory;
	}

	internal sealed class TreeNodeFactoryDirectorySerializer
	{
		internal static readonly TreeNodeFactoryDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeFactoryXmlFileInvoker
	{
		internal static readonly TreeNodeFactoryXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeHelper
	{
		protected internal static readonly TreeNodeHelper rootCategory;
	}

	internal sealed class TreeNodeHelperXmlFileInvoker
	{
		protected internal static readonly TreeNodeHelperXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeInfo
	{
		protected internal static readonly TreeNodeInfo rootCategory;
	}

	internal sealed class TreeNodeInfoDirectorySerializer
	{
		protected internal static readonly TreeNodeInfoDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeInfoXmlFileInvoker
	{
		protected internal static readonly TreeNodeInfoXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeInvoker
	{
		protected internal static readonly TreeNodeInvoker rootCategory;
	}

	internal sealed class TreeNodeInvokerDirectorySerializer
	{
		protected internal static readonly TreeNodeInvokerDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeInvokerXmlFileInvoker
	{
		internal static readonly TreeNodeInvokerXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeLayout
	{
		protected internal static readonly TreeNodeLayout rootCategory;
		/// <summary>
		/// C# runs static field initializers in textual order. If both fields here later gain
		/// initializers, rootCategory's runs before fontEnabled's, and an initializer reading the
		/// other field early would see null.
		/// </summary>
		internal static readonly TreeNodeLayout fontEnabled;
	}

	internal sealed class TreeNodeLayoutDirectorySerializer
	{
		internal static readonly TreeNodeLayoutDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeLayoutXmlFileInvoker
	{
		protected internal static readonly TreeNodeLayoutXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeList
	{
		protected internal static readonly TreeNodeList rootCategory;
	}

	internal sealed class TreeNodeListXmlFileInvoker
	{
		protected internal static readonly TreeNodeListXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeLoader
	{
		protected internal static readonly TreeNodeLoader rootCategory;
	}

	internal sealed class TreeNodeLoaderXmlFileInvoker
	{
		protected internal static readonly TreeNodeLoaderXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeManager
	{
		protected internal static readonly TreeNodeManager rootCategory;
	}

	internal sealed class TreeNodeManagerDirectorySerializer
	{
		protected internal static readonly TreeNodeManagerDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeManagerXmlFileInvoker
	{
		internal static readonly TreeNodeManagerXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeOptions
	{
		protected internal static readonly TreeNodeOptions rootCategory;
	}

	internal sealed class TreeNodeOptionsDirectorySerializer
	{
		protected internal static readonly TreeNodeOptionsDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeOptionsXmlFileInvoker
	{
		internal static readonly TreeNodeOptionsXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeProvider
	{
		protected internal static readonly TreeNodeProvider rootCategory;
	}

	internal sealed class TreeNodeProviderDirectorySerializer
	{
		protected internal static readonly TreeNodeProviderDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeProviderXmlFileInvoker
	{
		internal static readonly TreeNodeProviderXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeQueue
	{
		internal static readonly TreeNodeQueue rootCategory;
		/// <summary>
		/// Here rootCategory is internal and fontEnabled is protected internal, the reverse of
		/// ToolboxTypeDirectorySerializer. Inside a sealed class both arrangements grant identical
		/// access.
		/// </summary>
		protected internal static readonly TreeNodeQueue fontEnabled;
	}

	internal sealed class TreeNodeQueueXmlFileInvoker
	{
		protected internal static readonly TreeNodeQueueXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeResolver
	{
		internal static readonly TreeNodeResolver rootCategory;
	}

	internal sealed class TreeNodeResolverXmlFileInvoker
	{
		protected internal static readonly TreeNodeResolverXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeScope
	{
		internal static readonly TreeNodeScope rootCategory;
	}

	internal sealed class TreeNodeScopeDirectorySerializer
	{
		protected internal static readonly TreeNodeScopeDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeScopeXmlFileInvoker
	{
		internal static readonly TreeNodeScopeXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Static fields are not instance state. Serializers that write instance members, such as
	/// XmlSerializer or System.Text.Json's JsonSerializer, do not write rootCategory when given an
	/// instance of this class.
	/// </summary>
	internal sealed class TreeNodeSerializer
	{
		protected internal static readonly TreeNodeSerializer rootCategory;
	}

	internal sealed class TreeNodeSerializerDirectorySerializer
	{
		internal static readonly TreeNodeSerializerDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeSerializerXmlFileInvoker
	{
		internal static readonly TreeNodeSerializerXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeService
	{
		internal static readonly TreeNodeService rootCategory;
	}

	internal sealed class TreeNodeServiceDirectorySerializer
	{
		internal static readonly TreeNodeServiceDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeServiceXmlFileInvoker
	{
		protected internal static readonly TreeNodeServiceXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeSet
	{
		protected internal static readonly TreeNodeSet rootCategory;
	}

	internal sealed class TreeNodeSetDirectorySerializer
	{
		protected internal static readonly TreeNodeSetDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeSetXmlFileInvoker
	{
		internal static readonly TreeNodeSetXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeSettings
	{
		internal static readonly TreeNodeSettings rootCategory;
	}

	internal sealed class TreeNodeSettingsDirectorySerializer
	{
		protected internal static readonly TreeNodeSettingsDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeSettingsXmlFileInvoker
	{
		internal static readonly TreeNodeSettingsXmlFileInvoker rootCategory;
		/// <summary>
		/// These two fields are separate static slots on this type. They are not shared with the
		/// same-named fields of other classes, so TreeNodeQueue.fontEnabled and this fontEnabled
		/// are unrelated members.
		/// </summary>
		protected internal static readonly TreeNodeSettingsXmlFileInvoker fontEnabled;
	}

	internal sealed class TreeNodeSite
	{
		protected internal static readonly TreeNodeSite rootCategory;
	}

	internal sealed class TreeNodeSiteDirectorySerializer
	{
		protected internal static readonly TreeNodeSiteDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeSiteXmlFileInvoker
	{
		protected internal static readonly TreeNodeSiteXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeStack
	{
		protected internal static readonly TreeNodeStack rootCategory;
	}

	internal sealed class TreeNodeStackDirectorySerializer
	{
		internal static readonly TreeNodeStackDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeStackXmlFileInvoker
	{
		protected internal static readonly TreeNodeStackXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeStream
	{
		protected internal static readonly TreeNodeStream rootCategory;
	}

	internal sealed class TreeNodeStreamDirectorySerializer
	{
		internal static readonly TreeNodeStreamDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeStreamXmlFileInvoker
	{
		internal static readonly TreeNodeStreamXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeTable
	{
		protected internal static readonly TreeNodeTable rootCategory;
	}

	internal sealed class TreeNodeTableDirectorySerializer
	{
		protected internal static readonly TreeNodeTableDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeTableXmlFileInvoker
	{
		protected internal static readonly TreeNodeTableXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeToken
	{
		protected internal static readonly TreeNodeToken rootCategory;
		/// <summary>
		/// A type pattern does not match null. For TreeNodeToken.fontEnabled is TreeNodeToken t the
		/// test is false and t stays unassigned, so code that branches on such a pattern takes the
		/// else path with today's values.
		/// </summary>
		internal static readonly TreeNodeToken fontEnabled;
	}

	internal sealed class TreeNodeTokenDirectorySerializer
	{
		protected internal static readonly TreeNodeTokenDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeTokenXmlFileInvoker
	{
		internal static readonly TreeNodeTokenXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeTree
	{
		protected internal static readonly TreeNodeTree rootCategory;
	}

	internal sealed class TreeNodeTreeDirectorySerializer
	{
		protected internal static readonly TreeNodeTreeDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeTreeXmlFileInvoker
	{
		internal static readonly TreeNodeTreeXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeType
	{
		internal static readonly TreeNodeType rootCategory;
	}

	internal sealed class TreeNodeTypeDirectorySerializer
	{
		internal static readonly TreeNodeTypeDirectorySerializer rootCategory;
	}

	internal sealed class TreeNodeTypeXmlFileInvoker
	{
		internal static readonly TreeNodeTypeXmlFileInvoker rootCategory;
	}

	internal sealed class TreeNodeXmlFileInvoker
	{
		protected internal static readonly TreeNodeXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Inside namespace PrideZa.SMember, an unqualified Vector binds to this class. Members of the
	/// enclosing namespace are looked up before types brought in by using directives at file level.
	/// </summary>
	internal sealed class Vector
	{
		protected internal static readonly Vector rootCategory;
	}

	/// <summary>
	/// typeof(VectorAttribute).IsSubclassOf(typeof(Attribute)) returns false. Reflection over
	/// custom attributes therefore cannot return an instance of it.
	/// </summary>
	internal sealed class VectorAttribute
	{
		protected internal static readonly VectorAttribute rootCategory;
	}

	internal sealed class VectorAttributeDirectorySerializer
	{
		protected internal static readonly VectorAttributeDirectorySerializer rootCategory;
	}

	internal sealed class VectorAttributeXmlFileInvoker
	{
		protected internal static readonly VectorAttributeXmlFileInvoker rootCategory;
	}

	internal sealed class VectorCollection
	{
		protected internal static readonly VectorCollection rootCategory;
	}

	internal sealed class VectorCollectionXmlFileInvoker
	{
		protected internal static readonly VectorCollectionXmlFileInvoker rootCategory;
	}

	internal sealed class VectorContext
	{
		internal static readonly VectorContext rootCategory;
	}

	internal sealed class VectorContextDirectorySerializer
	{
		protected internal static readonly VectorContextDirectorySerializer rootCategory;
	}

	internal sealed class VectorContextXmlFileInvoker
	{
		internal static readonly VectorContextXmlFileInvoker rootCategory;
	}

	internal sealed class VectorConverter
	{
		protected internal static readonly VectorConverter rootCategory;
	}

	internal sealed class VectorConverterDirectorySerializer
	{
		internal static readonly VectorConverterDirectorySerializer rootCategory;
	}

	internal sealed class VectorConverterXmlFileInvoker
	{
		protected internal static readonly VectorConverterXmlFileInvoker rootCategory;
	}

	internal sealed class VectorDesigner
	{
		internal static readonly VectorDesigner rootCategory;
	}

	internal sealed class VectorDesignerDirectorySerializer
	{
		protected internal static readonly VectorDesignerDirectorySerializer rootCategory;
	}

	internal sealed class VectorDesignerXmlFileInvoker
	{
		internal static readonly VectorDesignerXmlFileInvoker rootCategory;
	}

	internal sealed class VectorDictionary
	{
		protected internal static readonly VectorDictionary rootCategory;
	}

	internal sealed class VectorDictionaryDirectorySerializer
	{
		internal static readonly VectorDictionaryDirectorySerializer rootCategory;
	}

	internal sealed class VectorDictionaryXmlFileInvoker
	{
		internal static readonly VectorDictionaryXmlFileInvoker rootCategory;
	}

	internal sealed class VectorEditor
	{
		protected internal static readonly VectorEditor rootCategory;
		/// <summary>
		/// Both fields compare equal to null with ==. The class defines no operator overloads, so
		/// == here is reference equality.
		/// </summary>
		internal static readonly VectorEditor fontEnabled;
	}

	internal sealed class VectorEditorDirectorySerializer
	{
		protected internal static readonly VectorEditorDirectorySerializer rootCategory;
	}

	internal sealed class VectorEditorXmlFileInvoker
	{
		protected internal static readonly VectorEditorXmlFileInvoker rootCategory;
	}

	internal sealed class VectorEventArgs
	{
		/// <summary>
		/// Like the other EventArgs-named classes here, it carries no payload fields. An instance
		/// created with new offers a handler nothing to read beyond its type.
		/// </summary>
		internal static readonly VectorEventArgs rootCategory;
	}

	internal sealed class VectorEventArgsDirectorySerializer
	{
		protected internal static readonly VectorEventArgsDirectorySerializer rootCategory;
	}

	internal sealed class VectorEventArgsXmlFileInvoker
	{
		internal static readonly VectorEventArgsXmlFileInvoker rootCategory;
	}

	internal sealed class VectorFactory
	{
		internal static readonly VectorFactory rootCategory;
	}

	internal sealed class VectorFactoryDirectorySerializer
	{
		protected internal static readonly VectorFactoryDirectorySerializer rootCategory;
	}

	internal sealed class VectorFactoryXmlFileInvoker
	{
		internal static readonly VectorFactoryXmlFileInvoker rootCategory;
	}

	internal sealed class VectorHelper
	{
		protected internal static readonly VectorHelper rootCategory;
	}

	internal sealed class VectorHelperXmlFileInvoker
	{
		protected internal static readonly VectorHelperXmlFileInvoker rootCategory;
	}

	internal sealed class VectorInfo
	{
		protected internal static readonly VectorInfo rootCategory;
	}

	internal sealed class VectorInfoXmlFileInvoker
	{
		protected internal static readonly VectorInfoXmlFileInvoker rootCategory;
	}

	internal sealed class VectorInvoker
	{
		protected internal static readonly VectorInvoker rootCategory;
	}

	internal sealed class VectorInvokerDirectorySerializer
	{
		internal static readonly VectorInvokerDirectorySerializer rootCategory;
	}

	internal sealed class VectorInvokerXmlFileInvoker
	{
		protected internal static readonly VectorInvokerXmlFileInvoker rootCategory;
	}

	internal sealed class VectorLayout
	{
		internal static readonly VectorLayout rootCategory;
	}

	internal sealed class VectorLayoutDirectorySerializer
	{
		protected internal static readonly VectorLayoutDirectorySerializer rootCategory;
	}

	internal sealed class VectorLayoutXmlFileInvoker
	{
		internal static readonly VectorLayoutXmlFileInvoker rootCategory;
	}

	internal sealed class VectorList
	{
		protected internal static readonly VectorList rootCategory;
	}

	internal sealed class VectorListDirectorySerializer
	{
		internal static readonly VectorListDirectorySerializer rootCategory;
	}

	internal sealed class VectorListXmlFileInvoker
	{
		protected internal static readonly VectorListXmlFileInvoker rootCategory;
	}

	internal sealed class VectorLoader
	{
		internal static readonly VectorLoader rootCategory;
	}

	internal sealed class VectorLoaderDirectorySerializer
	{
		internal static readonly VectorLoaderDirectorySerializer rootCategory;
	}

	internal sealed class VectorLoaderXmlFileInvoker
	{
		protected internal static readonly VectorLoaderXmlFileInvoker rootCategory;
	}

	internal sealed class VectorManager
	{
		protected internal static readonly VectorManager rootCategory;
	}

	internal sealed class VectorManagerDirectorySerializer
	{
		protected internal static readonly VectorManagerDirectorySerializer rootCategory;
	}

	internal sealed class VectorManagerXmlFileInvoker
	{
		protected internal static readonly VectorManagerXmlFileInvoker rootCategory;
	}

	internal sealed class VectorOptions
	{
		protected internal static readonly VectorOptions rootCategory;
	}

	internal sealed class VectorOptionsDirectorySerializer
	{
		protected internal static readonly VectorOptionsDirectorySerializer rootCategory;
	}

	internal sealed class VectorOptionsXmlFileInvoker
	{
		protected internal static readonly VectorOptionsXmlFileInvoker rootCategory;
	}

	internal sealed class VectorProvider
	{
		internal static readonly VectorProvider rootCategory;
	}

	internal sealed class VectorProviderXmlFileInvoker
	{
		protected internal static readonly VectorProviderXmlFileInvoker rootCategory;
	}

	internal sealed class VectorQueue
	{
		protected internal static readonly VectorQueue rootCategory;
	}

	internal sealed class VectorQueueXmlFileInvoker
	{
		protected internal static readonly VectorQueueXmlFileInvoker rootCategory;
	}

	internal sealed class VectorResolver
	{
		protected internal static readonly VectorResolver rootCategory;
	}

	internal sealed class VectorResolverDirectorySerializer
	{
		protected internal static readonly VectorResolverDirectorySerializer rootCategory;
	}

	internal sealed class VectorResolverXmlFileInvoker
	{
		internal static readonly VectorResolverXmlFileInvoker rootCategory;
	}

	internal sealed class VectorScope
	{
		internal static readonly VectorScope rootCategory;
	}

	internal sealed class VectorScopeDirectorySerializer
	{
		protected internal static readonly VectorScopeDirectorySerializer rootCategory;
	}

	internal sealed class VectorScopeXmlFileInvoker
	{
		internal static readonly VectorScopeXmlFileInvoker rootCategory;
	}

	internal sealed class VectorSerializer
	{
		/// <summary>
		/// An XmlSerializer built for this type is refused, because that serializer handles only
		/// public types and this class is internal.
		/// </summary>
		internal static readonly VectorSerializer rootCategory;
	}

	internal sealed class VectorSerializerXmlFileInvoker
	{
		internal static readonly VectorSerializerXmlFileInvoker rootCategory;
	}

	internal sealed class VectorService
	{
		protected internal static readonly VectorService rootCategory;
	}

	internal sealed class VectorServiceDirectorySerializer
	{
		internal static readonly VectorServiceDirectorySerializer rootCategory;
	}

	internal sealed class VectorServiceXmlFileInvoker
	{
		protected internal static readonly VectorServiceXmlFileInvoker rootCategory;
	}

	internal sealed class VectorSet
	{
		internal static readonly VectorSet rootCategory;
	}

	internal sealed class VectorSetXmlFileInvoker
	{
		protected internal static readonly VectorSetXmlFileInvoker rootCategory;
	}

	internal sealed class VectorSettings
	{
		protected internal static readonly VectorSettings rootCategory;
	}

	internal sealed class VectorSettingsDirectorySerializer
	{
		internal static readonly VectorSettingsDirectorySerializer rootCategory;
	}

	internal sealed class VectorSettingsXmlFileInvoker
	{
		protected internal static readonly VectorSettingsXmlFileInvoker rootCategory;
	}

	internal sealed class VectorSite
	{
		protected internal static readonly VectorSite rootCategory;
	}

	internal sealed class VectorSiteDirectorySerializer
	{
		internal static readonly VectorSiteDirectorySerializer rootCategory;
	}

	internal sealed class VectorSiteXmlFileInvoker
	{
		protected internal static readonly VectorSiteXmlFileInvoker rootCategory;
	}

	internal sealed class VectorStack
	{
		protected internal static readonly VectorStack rootCategory;
	}

	internal sealed class VectorStackDirectorySerializer
	{
		protected internal static readonly VectorStackDirectorySerializer rootCategory;
	}

	internal sealed class VectorStackXmlFileInvoker
	{
		internal static readonly VectorStackXmlFileInvoker rootCategory;
	}

	internal sealed class VectorStream
	{
		internal static readonly VectorStream rootCategory;
	}

	internal sealed class VectorStreamXmlFileInvoker
	{
		protected internal static readonly VectorStreamXmlFileInvoker rootCategory;
	}

	internal sealed class VectorTable
	{
		internal static readonly VectorTable rootCategory;
	}

	internal sealed class VectorTableXmlFileInvoker
	{
		protected internal static readonly VectorTableXmlFileInvoker rootCategory;
	}

	internal sealed class VectorToken
	{
		internal static readonly VectorToken rootCategory;
	}

	internal sealed class VectorTokenDirectorySerializer
	{
		internal static readonly VectorTokenDirectorySerializer rootCategory;
	}

	internal sealed class VectorTokenXmlFileInvoker
	{
		protected internal static readonly VectorTokenXmlFileInvoker rootCategory;
	}

	internal sealed class VectorTreeDirectorySerializer
	{
		protected internal static readonly VectorTreeDirectorySerializer rootCategory;
	}

	internal sealed class VectorTreeXmlFileInvoker
	{
		internal static readonly VectorTreeXmlFileInvoker rootCategory;
	}

	internal sealed class VectorType
	{
		internal static readonly VectorType rootCategory;
	}

	internal sealed class VectorTypeXmlFileInvoker
	{
		internal static readonly VectorTypeXmlFileInvoker rootCategory;
	}

	internal sealed class VectorXmlFileInvoker
	{
		protected internal static readonly VectorXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// View is internal, so using it in the signature of a public member of a public type causes an
	/// inconsistent-accessibility compile error. The same holds for the other classes here.
	/// </summary>
	internal sealed class View
	{
		protected internal static readonly View rootCategory;
	}

	internal sealed class ViewAttribute
	{
		/// <summary>
		/// Same situation as TreeNodeAttribute. No Attribute base means the name cannot be used in
		/// square-bracket attribute syntax.
		/// </summary>
		protected internal static readonly ViewAttribute rootCategory;
	}

	internal sealed class ViewAttributeXmlFileInvoker
	{
		protected internal static readonly ViewAttributeXmlFileInvoker rootCategory;
	}

	internal sealed class ViewCollection
	{
		protected internal static readonly ViewCollection rootCategory;
	}

	internal sealed class ViewCollectionDirectorySerializer
	{
		protected internal static readonly ViewCollectionDirectorySerializer rootCategory;
	}

	internal sealed class ViewCollectionXmlFileInvoker
	{
		internal static readonly ViewCollectionXmlFileInvoker rootCategory;
	}

	internal sealed class ViewContext
	{
		protected internal static readonly ViewContext rootCategory;
	}

	internal sealed class ViewContextXmlFileInvoker
	{
		protected internal static readonly ViewContextXmlFileInvoker rootCategory;
	}

	internal sealed class ViewConverter
	{
		internal static readonly ViewConverter rootCategory;
	}

	internal sealed class ViewConverterDirectorySerializer
	{
		internal static readonly ViewConverterDirectorySerializer rootCategory;
	}

	internal sealed class ViewConverterXmlFileInvoker
	{
		internal static readonly ViewConverterXmlFileInvoker rootCategory;
		/// <summary>
		/// The fontEnabled pairs differ only in which field is protected internal. Here it is
		/// fontEnabled, as in TreeNodeQueue and TreeNodeSettingsXmlFileInvoker, which changes
		/// nothing about who can read it.
		/// </summary>
		protected internal static readonly ViewConverterXmlFileInvoker fontEnabled;
	}

	internal sealed class ViewDesigner
	{
		internal static readonly ViewDesigner rootCategory;
	}

	internal sealed class ViewDesignerDirectorySerializer
	{
		protected internal static readonly ViewDesignerDirectorySerializer rootCategory;
	}

	internal sealed class ViewDesignerXmlFileInvoker
	{
		internal static readonly ViewDesignerXmlFileInvoker rootCategory;
	}

	internal sealed class ViewDictionary
	{
		protected internal static readonly ViewDictionary rootCategory;
	}

	internal sealed class ViewDictionaryDirectorySerializer
	{
		internal static readonly ViewDictionaryDirectorySerializer rootCategory;
	}

	internal sealed class ViewDictionaryXmlFileInvoker
	{
		internal static readonly ViewDictionaryXmlFileInvoker rootCategory;
	}

	internal sealed class ViewDirectorySerializer
	{
		internal static readonly ViewDirectorySerializer rootCategory;
	}

	internal sealed class ViewEditor
	{
		internal static readonly ViewEditor rootCategory;
	}

	internal sealed class ViewEditorXmlFileInvoker
	{
		protected internal static readonly ViewEditorXmlFileInvoker rootCategory;
	}

	internal sealed class ViewEventArgs
	{
		internal static readonly ViewEventArgs rootCategory;
	}

	internal sealed class ViewEventArgsDirectorySerializer
	{
		protected internal static readonly ViewEventArgsDirectorySerializer rootCategory;
	}

	internal sealed class ViewEventArgsXmlFileInvoker
	{
		internal static readonly ViewEventArgsXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// sealed rules out subclassing ViewFactory to vary its behaviour. New members must be added to
	/// this class itself.
	/// </summary>
	internal sealed class ViewFactory
	{
		internal static readonly ViewFactory rootCategory;
	}

	internal sealed class ViewFactoryXmlFileInvoker
	{
		internal static readonly ViewFactoryXmlFileInvoker rootCategory;
	}

	internal sealed class ViewHelperDirectorySerializer
	{
		protected internal static readonly ViewHelperDirectorySerializer rootCategory;
	}

	internal sealed class ViewHelperXmlFileInvoker
	{
		internal static readonly ViewHelperXmlFileInvoker rootCategory;
	}

	internal sealed class ViewInfo
	{
		internal static readonly ViewInfo rootCategory;
	}

	internal sealed class ViewInfoDirectorySerializer
	{
		internal static readonly ViewInfoDirectorySerializer rootCategory;
	}

	internal sealed class ViewInfoXmlFileInvoker
	{
		internal static readonly ViewInfoXmlFileInvoker rootCategory;
	}

	internal sealed class ViewInvoker
	{
		internal static readonly ViewInvoker rootCategory;
	}

	internal sealed class ViewInvokerXmlFileInvoker
	{
		protected internal static readonly ViewInvokerXmlFileInvoker rootCategory;
	}

	internal sealed class ViewLayout
	{
		protected internal static readonly ViewLayout rootCategory;
	}

	internal sealed class ViewLayoutDirectorySerializer
	{
		protected internal static readonly ViewLayoutDirectorySerializer rootCategory;
	}

	internal sealed class ViewLayoutXmlFileInvoker
	{
		internal static readonly ViewLayoutXmlFileInvoker rootCategory;
	}

	/// <summary>
	/// Generic code constrained with where T : class, new() accepts ViewList, because it is a
	/// reference type with an accessible parameterless constructor. new T() then yields a fresh
	/// instance with no state.
	/// </summary>
	internal sealed class ViewList
	{
		internal static readonly ViewList rootCategory;
	}

	internal sealed class ViewListXmlFileInvoker
	{
		internal static readonly ViewListXmlFileInvoker rootCategory;
	}

	internal sealed class ViewLoader
	{
		protected internal static readonly ViewLoader rootCategory;
	}

	internal sealed class ViewLoaderXmlFileInvoker
	{
		protected internal static readonly ViewLoaderXmlFileInvoker rootCategory;
	}

	internal sealed class ViewManager
	{
		internal static readonly ViewManager rootCategory;
	}

	internal sealed class ViewManagerDirectorySerializer
	{
		protected internal static readonly ViewManagerDirectorySerializer rootCategory;
	}

	internal sealed class ViewManagerXmlFileInvoker
	{
		protected internal static readonly ViewManagerXmlFileInvoker rootCategory;
	}

	internal sealed class ViewOptions
	{
		protected internal static readonly ViewOptions rootCategory;
	}

	internal sealed class ViewOptionsDirectorySerializer
	{
		internal static readonly ViewOptionsDirectorySerializer rootCategory;
	}

	/// <summary>
	/// default(ViewOptionsXmlFileInvoker) == ViewOptionsXmlFileInvoker.rootCategory is true, since
	/// both are null references compared by reference.
	/// </summary>
	internal sealed class ViewOptionsXmlFileInvoker
	{
		protected internal static readonly ViewOptionsXmlFileInvoker rootCategory;
	}
}
