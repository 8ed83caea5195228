/*
 * Declares a flat set of internal sealed classes in PrideZa.SMember, each holding one static
 * readonly field typed as its own class. None declares a method, constructor, static constructor
 * or field initializer, so every one of these fields keeps its default null and no instance
 * carries state. The classes share nothing: each static field belongs to the type that declares
 * it, and no class refers to another. Two classes, Queue and RegistryInvokerDirectorySerializer,
 * carry a second field named fontEnabled. Because these types are members of the namespace being
 * compiled, their names are found here before same-named types from the imported namespaces.
 */
using PrideZa.SMember;
using System.Collections;
using System.Collections.Generic;
using System.IO.IsolatedStorage;

namespace PrideZa.SMember
{
    /// <summary>
    /// ProjectXmlFileInvoker declares no constructor, so the compiler supplies a public
    /// parameterless one. Because the class is internal, new ProjectXmlFileInvoker() compiles only
    /// inside this assembly, and the object it yields has no instance fields at all.
    /// </summary>
    internal sealed class ProjectXmlFileInvoker
    {
        /// <summary>
        /// No subclass of a sealed class can exist, so the protected half of protected internal
        /// grants nothing extra. The field is reachable from exactly the code an internal field
        /// would reach, and the internal class limits it to this assembly either way. Switching any
        /// field in this file between the two modifiers changes no caller.
        /// </summary>
        protected internal static readonly ProjectXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Inside namespace PrideZa.SMember, this class takes precedence over
    /// System.Collections.Queue. Members of the enclosing namespace are found before types brought
    /// in by the using directives above, so an unqualified Queue in this namespace means this
    /// class. Code in another namespace that imports both System.Collections and PrideZa.SMember
    /// gets an ambiguity error on an unqualified Queue. Such code must write the namespace or use
    /// an alias. Queue&lt;T&gt; from System.Collections.Generic does not clash, because its arity
    /// differs.
    /// </summary>
    internal sealed class Queue
    {
        /// <summary>
        /// With no initializer and no static constructor, this self-typed field stays null, so
        /// Queue.rootCategory.ToString() throws NullReferenceException. Because it is readonly, it
        /// can be set only in a field initializer or static constructor of Queue itself, and an
        /// assignment from any other type fails to compile.
        /// </summary>
        protected internal static readonly Queue rootCategory;
        /// <summary>
        /// A second, independent static slot of the same type, also null. Setting one of these
        /// readonly fields in a static constructor leaves the other null, since neither is derived
        /// from the other.
        /// </summary>
        internal static readonly Queue fontEnabled;
    }

    /// <summary>
    /// QueueAttribute does not derive from System.Attribute, so writing [QueueAttribute] or [Queue]
    /// on a declaration fails to compile despite the suffix. Inside square brackets the compiler
    /// tries both the written name and the name with Attribute appended, and here neither candidate
    /// is an attribute class.
    /// </summary>
    internal sealed class QueueAttribute
    {
        /// <summary>
        /// Static fields belong to the type that declares them, so this slot is separate from
        /// Queue.rootCategory even though both share a name. Reading one tells nothing about the
        /// other.
        /// </summary>
        internal static readonly QueueAttribute rootCategory;
    }

    internal sealed class QueueAttributeDirectorySerializer
    {
        internal static readonly QueueAttributeDirectorySerializer rootCategory;
    }

    internal sealed class QueueAttributeXmlFileInvoker
    {
        protected internal static readonly QueueAttributeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// System.Collections is imported, yet QueueCollection implements neither IEnumerable nor
    /// ICollection and has no GetEnumerator method. A foreach over an instance therefore does not
    /// compile, and an instance cannot be passed where an ICollection is expected.
    /// </summary>
    internal sealed class QueueCollection
    {
        internal static readonly QueueCollection rootCategory;
    }

    internal sealed class QueueCollectionXmlFileInvoker
    {
        internal static readonly QueueCollectionXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Sealed, so it cannot serve as a base class, and any behavior has to be added here. A member
    /// later declared protected in a sealed class can be reached only from the class itself, the
    /// same as private.
    /// </summary>
    internal sealed class QueueContext
    {
        protected internal static readonly QueueContext rootCategory;
    }

    internal sealed class QueueContextXmlFileInvoker
    {
        protected internal static readonly QueueContextXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// It derives only from object, so Equals and GetHashCode compare by reference. For example,
    /// two calls to new QueueConverter() give objects for which Equals returns false, although
    /// neither holds any data.
    /// </summary>
    internal sealed class QueueConverter
    {
        internal static readonly QueueConverter rootCategory;
    }

    internal sealed class QueueConverterDirectorySerializer
    {
        internal static readonly QueueConverterDirectorySerializer rootCategory;
    }

    internal sealed class QueueConverterXmlFileInvoker
    {
        internal static readonly QueueConverterXmlFileInvoker rootCategory;
    }

    internal sealed class QueueDesigner
    {
        protected internal static readonly QueueDesigner rootCategory;
    }

    internal sealed class QueueDesignerDirectorySerializer
    {
        protected internal static readonly QueueDesignerDirectorySerializer rootCategory;
    }

    internal sealed class QueueDesignerXmlFileInvoker
    {
        protected internal static readonly QueueDesignerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// No indexer and no Add method are declared, so dict[key] does not compile against it. A
    /// collection initializer such as new QueueDictionary { { k, v } } fails as well, because that
    /// form needs IEnumerable and an accessible Add.
    /// </summary>
    internal sealed class QueueDictionary
    {
        protected internal static readonly QueueDictionary rootCategory;
    }

    internal sealed class QueueDictionaryDirectorySerializer
    {
        protected internal static readonly QueueDictionaryDirectorySerializer rootCategory;
    }
    internal sealed class QueueDictionaryXmlFileInvoker
    {
        internal static readonly QueueDictionaryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// rootCategory is static, so it belongs to the type and forms no part of any object's state.
    /// An instance of this class has no fields of its own for any instance-based serializer to read
    /// or write.
    /// </summary>
    internal sealed class QueueDirectorySerializer
    {
        protected internal static readonly QueueDirectorySerializer rootCategory;
    }

    internal sealed class QueueEditor
    {
        protected internal static readonly QueueEditor rootCategory;
    }

    internal sealed class QueueEditorDirectorySerializer
    {
        internal static readonly QueueEditorDirectorySerializer rootCategory;
    }

    internal sealed class QueueEditorXmlFileInvoker
    {
        protected internal static readonly QueueEditorXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Despite its name it derives from object, not System.EventArgs. It cannot be passed where an
    /// EventArgs parameter is expected, such as the second argument of the non-generic EventHandler
    /// delegate.
    /// </summary>
    internal sealed class QueueEventArgs
    {
        protected internal static readonly QueueEventArgs rootCategory;
    }

    internal sealed class QueueEventArgsDirectorySerializer
    {
        internal static readonly QueueEventArgsDirectorySerializer rootCategory;
    }

    internal sealed class QueueEventArgsXmlFileInvoker
    {
        internal static readonly QueueEventArgsXmlFileInvoker rootCategory;
    }

    internal sealed class QueueFactoryDirectorySerializer
    {
        protected internal static readonly QueueFactoryDirectorySerializer rootCategory;
    }

    internal sealed class QueueFactoryXmlFileInvoker
    {
        internal static readonly QueueFactoryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Being sealed rather than static, QueueHelper can be instantiated through its
    /// compiler-supplied constructor. A static class could not be instantiated and could declare
    /// only static members.
    /// </summary>
    internal sealed class QueueHelper
    {
        protected internal static readonly QueueHelper rootCategory;
    }

    internal sealed class QueueHelperDirectorySerializer
    {
        protected internal static readonly QueueHelperDirectorySerializer rootCategory;
    }

    internal sealed class QueueHelperXmlFileInvoker
    {
        internal static readonly QueueHelperXmlFileInvoker rootCategory;
    }

    internal sealed class QueueInfo
    {
        protected internal static readonly QueueInfo rootCategory;
    }

    internal sealed class QueueInfoDirectorySerializer
    {
        protected internal static readonly QueueInfoDirectorySerializer rootCategory;
    }

    internal sealed class QueueInfoXmlFileInvoker
    {
        internal static readonly QueueInfoXmlFileInvoker rootCategory;
    }

    internal sealed class QueueInvoker
    {
        protected internal static readonly QueueInvoker rootCategory;
    }

    internal sealed class QueueInvokerDirectorySerializer
    {
        protected internal static readonly QueueInvokerDirectorySerializer rootCategory;
    }

    internal sealed class QueueInvokerXmlFileInvoker
    {
        protected internal static readonly QueueInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class QueueLayout
    {
        protected internal static readonly QueueLayout rootCategory;
    }

    internal sealed class QueueLayoutDirectorySerializer
    {
        internal static readonly QueueLayoutDirectorySerializer rootCategory;
    }

    internal sealed class QueueLayoutXmlFileInvoker
    {
        internal static readonly QueueLayoutXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Unrelated to List&lt;T&gt; from the imported System.Collections.Generic. It has no Add,
    /// Count or indexer, so list-style code written against List&lt;T&gt; does not compile against
    /// it.
    /// </summary>
    internal sealed class QueueList
    {
        internal static readonly QueueList rootCategory;
    }

    internal sealed class QueueListDirectorySerializer
    {
        internal static readonly QueueListDirectorySerializer rootCategory;
    }

    internal sealed class QueueListXmlFileInvoker
    {
        protected internal static readonly QueueListXmlFileInvoker rootCategory;
    }

    internal sealed class QueueLoaderDirectorySerializer
    {
        internal static readonly QueueLoaderDirectorySerializer rootCategory;
    }

    internal sealed class QueueLoaderXmlFileInvoker
    {
        protected internal static readonly QueueLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class QueueManager
    {
        protected internal static readonly QueueManager rootCategory;
    }

    internal sealed class QueueManagerDirectorySerializer
    {
        internal static readonly QueueManagerDirectorySerializer rootCategory;
    }

    internal sealed class QueueManagerXmlFileInvoker
    {
        internal static readonly QueueManagerXmlFileInvoker rootCategory;
    }

    internal sealed class QueueOptions
    {
        protected internal static readonly QueueOptions rootCategory;
    }

    internal sealed class QueueOptionsDirectorySerializer
    {
        protected internal static readonly QueueOptionsDirectorySerializer rootCategory;
    }

    internal sealed class QueueOptionsXmlFileInvoker
    {
        internal static readonly QueueOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class QueueProvider
    {
        protected internal static readonly QueueProvider rootCategory;
    }

    internal sealed class QueueProviderDirectorySerializer
    {
        protected internal static readonly QueueProviderDirectorySerializer rootCategory;
    }

    internal sealed class QueueProviderXmlFileInvoker
    {
        protected internal static readonly QueueProviderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// A distinct type from Queue: the shared prefix implies no nesting or inheritance.
    /// QueueQueue.rootCategory is typed QueueQueue, and since neither type converts to the other, a
    /// Queue value cannot be stored in it.
    /// </summary>
    internal sealed class QueueQueue
    {
        protected internal static readonly QueueQueue rootCategory;
    }

    internal sealed class QueueQueueDirectorySerializer
    {
        protected internal static readonly QueueQueueDirectorySerializer rootCategory;
    }

    internal sealed class QueueQueueXmlFileInvoker
    {
        protected internal static readonly QueueQueueXmlFileInvoker rootCategory;
    }

    internal sealed class QueueResolver
    {
        protected internal static readonly QueueResolver rootCategory;
    }

    internal sealed class QueueResolverXmlFileInvoker
    {
        protected internal static readonly QueueResolverXmlFileInvoker rootCategory;
    }

    internal sealed class QueueScope
    {
        internal static readonly QueueScope rootCategory;
    }

    internal sealed class QueueScopeDirectorySerializer
    {
        internal static readonly QueueScopeDirectorySerializer rootCategory;
    }

    internal sealed class QueueScopeXmlFileInvoker
    {
        internal static readonly QueueScopeXmlFileInvoker rootCategory;
    }

    internal sealed class QueueSerializer
    {
        protected internal static readonly QueueSerializer rootCategory;
    }

    internal sealed class QueueSerializerDirectorySerializer
    {
        internal static readonly QueueSerializerDirectorySerializer rootCategory;
    }

    internal sealed class QueueSerializerXmlFileInvoker
    {
        protected internal static readonly QueueSerializerXmlFileInvoker rootCategory;
    }

    internal sealed class QueueService
    {
        protected internal static readonly QueueService rootCategory;
    }

    internal sealed class QueueServiceDirectorySerializer
    {
        internal static readonly QueueServiceDirectorySerializer rootCategory;
    }

    internal sealed class QueueServiceXmlFileInvoker
    {
        internal static readonly QueueServiceXmlFileInvoker rootCategory;
    }

    internal sealed class QueueSet
    {
        protected internal static readonly QueueSet rootCategory;
    }

    internal sealed class QueueSetDirectorySerializer
    {
        internal static readonly QueueSetDirectorySerializer rootCategory;
    }

    internal sealed class QueueSetXmlFileInvoker
    {
        protected internal static readonly QueueSetXmlFileInvoker rootCategory;
    }

    internal sealed class QueueSettingsDirectorySerializer
    {
        internal static readonly QueueSettingsDirectorySerializer rootCategory;
    }

    internal sealed class QueueSettingsXmlFileInvoker
    {
        internal static readonly QueueSettingsXmlFileInvoker rootCategory;
    }

    internal sealed class QueueSite
    {
        internal static readonly QueueSite rootCategory;
    }

    internal sealed class QueueSiteDirectorySerializer
    {
        protected internal static readonly QueueSiteDirectorySerializer rootCategory;
    }

    internal sealed class QueueSiteXmlFileInvoker
    {
        protected internal static readonly QueueSiteXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// System.Collections also declares a non-generic Stack, but only an exact name match hides an
    /// imported type. QueueStack therefore clashes with nothing, unlike Queue, which shares its
    /// name with System.Collections.Queue.
    /// </summary>
    internal sealed class QueueStack
    {
        internal static readonly QueueStack rootCategory;
    }

    internal sealed class QueueStackDirectorySerializer
    {
        protected internal static readonly QueueStackDirectorySerializer rootCategory;
    }

    internal sealed class QueueStackXmlFileInvoker
    {
        internal static readonly QueueStackXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Importing System.IO.IsolatedStorage brings in only the types declared directly in that
    /// namespace, such as IsolatedStorageFileStream, not those of System.IO itself. QueueStream
    /// does not derive from System.IO.Stream and cannot be read or written like one.
    /// </summary>
    internal sealed class QueueStream
    {
        protected internal static readonly QueueStream rootCategory;
    }

    internal sealed class QueueStreamDirectorySerializer
    {
        protected internal static readonly QueueStreamDirectorySerializer rootCategory;
    }

    internal sealed class QueueStreamXmlFileInvoker
    {
        internal static readonly QueueStreamXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// The imported System.Collections supplies Hashtable, which shares no members with QueueTable.
    /// This class offers no key lookup, and its only member is the static field.
    /// </summary>
    internal sealed class QueueTable
    {
        protected internal static readonly QueueTable rootCategory;
    }

    internal sealed class QueueTableDirectorySerializer
    {
        internal static readonly QueueTableDirectorySerializer rootCategory;
    }

    internal sealed class QueueTableXmlFileInvoker
    {
        protected internal static readonly QueueTableXmlFileInvoker rootCategory;
    }

    internal sealed class QueueToken
    {
        protected internal static readonly QueueToken rootCategory;
    }

    internal sealed class QueueTokenXmlFileInvoker
    {
        internal static readonly QueueTokenXmlFileInvoker rootCategory;
    }

    internal sealed class QueueTree
    {
        internal static readonly QueueTree rootCategory;
    }

    internal sealed class QueueTreeDirectorySerializer
    {
        protected internal static readonly QueueTreeDirectorySerializer rootCategory;
    }

    internal sealed class QueueTreeXmlFileInvoker
    {
        protected internal static readonly QueueTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// An ordinary class unrelated to System.Type. For example, typeof(QueueType) yields the
    /// System.Type object that describes this class, while QueueType.rootCategory yields a null
    /// QueueType reference.
    /// </summary>
    internal sealed class QueueType
    {
        internal static readonly QueueType rootCategory;
    }

    internal sealed class QueueTypeDirectorySerializer
    {
        protected internal static readonly QueueTypeDirectorySerializer rootCategory;
    }

    internal sealed class QueueTypeXmlFileInvoker
    {
        internal static readonly QueueTypeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Reading rootCategory runs no code of this class. With no static constructor and no
    /// initializer, type initialization has nothing to execute, so the first access simply returns
    /// null.
    /// </summary>
    internal sealed class QueueXmlFileInvoker
    {
        protected internal static readonly QueueXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Reference and the Reference-prefixed classes after it are separate sealed types. None of
    /// them derives from Reference, because sealed forbids any class from deriving from it.
    /// </summary>
    internal sealed class Reference
    {
        protected internal static readonly Reference rootCategory;
    }

    internal sealed class ReferenceAttribute
    {
        protected internal static readonly ReferenceAttribute rootCategory;
    }

    internal sealed class ReferenceAttributeDirectorySerializer
    {
        protected internal static readonly ReferenceAttributeDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceAttributeXmlFileInvoker
    {
        internal static readonly ReferenceAttributeXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceCollection
    {
        protected internal static readonly ReferenceCollection rootCategory;
    }

    internal sealed class ReferenceCollectionXmlFileInvoker
    {
        protected internal static readonly ReferenceCollectionXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceContext
    {
        protected internal static readonly ReferenceContext rootCategory;
    }

    internal sealed class ReferenceContextDirectorySerializer
    {
        protected internal static readonly ReferenceContextDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceContextXmlFileInvoker
    {
        internal static readonly ReferenceContextXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// System.ComponentModel also declares a type named ReferenceConverter. That namespace is not
    /// imported here, so this class is what the name means here. Where both System.ComponentModel
    /// and PrideZa.SMember are imported, an unqualified ReferenceConverter is ambiguous and must
    /// be qualified.
    /// </summary>
    internal sealed class ReferenceConverter
    {
        /// <summary>
        /// The field's type is this class, not System.ComponentModel.ReferenceConverter. In a file
        /// that imports both namespaces, the name must be qualified in a type position as well as
        /// in member access such as PrideZa.SMember.ReferenceConverter.rootCategory.
        /// </summary>
        internal static readonly ReferenceConverter rootCategory;
    }

    internal sealed class ReferenceConverterDirectorySerializer
    {
        internal static readonly ReferenceConverterDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceConverterXmlFileInvoker
    {
        internal static readonly ReferenceConverterXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceDesigner
    {
        internal static readonly ReferenceDesigner rootCategory;
    }

    internal sealed class ReferenceDesignerDirectorySerializer
    {
        protected internal static readonly ReferenceDesignerDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceDesignerXmlFileInvoker
    {
        internal static readonly ReferenceDesignerXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceDictionary
    {
        protected internal static readonly ReferenceDictionary rootCategory;
    }

    internal sealed class ReferenceDictionaryXmlFileInvoker
    {
        internal static readonly ReferenceDictionaryXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceDirectorySerializer
    {
        internal static readonly ReferenceDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceEditor
    {
        protected internal static readonly ReferenceEditor rootCategory;
    }

    internal sealed class ReferenceEditorXmlFileInvoker
    {
        internal static readonly ReferenceEditorXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceEventArgs
    {
        protected internal static readonly ReferenceEventArgs rootCategory;
    }

    internal sealed class ReferenceEventArgsDirectorySerializer
    {
        protected internal static readonly ReferenceEventArgsDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceEventArgsXmlFileInvoker
    {
        protected internal static readonly ReferenceEventArgsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// No factory method is declared. Instances come only from new ReferenceFactory() through the
    /// compiler-supplied constructor, and rootCategory provides no shared instance because it holds
    /// null.
    /// </summary>
    internal sealed class ReferenceFactory
    {
        protected internal static readonly ReferenceFactory rootCategory;
    }

    internal sealed class ReferenceFactoryDirectorySerializer
    {
        internal static readonly ReferenceFactoryDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceFactoryXmlFileInvoker
    {
        protected internal static readonly ReferenceFactoryXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceHelper
    {
        internal static readonly ReferenceHelper rootCategory;
    }

    internal sealed class ReferenceHelperDirectorySerializer
    {
        protected internal static readonly ReferenceHelperDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceHelperXmlFileInvoker
    {
        internal static readonly ReferenceHelperXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceInfo
    {
        protected internal static readonly ReferenceInfo rootCategory;
    }

    internal sealed class ReferenceInfoDirectorySerializer
    {
        internal static readonly ReferenceInfoDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceInfoXmlFileInvoker
    {
        internal static readonly ReferenceInfoXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceInvoker
    {
        protected internal static readonly ReferenceInvoker rootCategory;
    }

    internal sealed class ReferenceInvokerDirectorySerializer
    {
        protected internal static readonly ReferenceInvokerDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceInvokerXmlFileInvoker
    {
        protected internal static readonly ReferenceInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceLayout
    {
        protected internal static readonly ReferenceLayout rootCategory;
    }

    internal sealed class ReferenceLayoutDirectorySerializer
    {
        protected internal static readonly ReferenceLayoutDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceLayoutXmlFileInvoker
    {
        internal static readonly ReferenceLayoutXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceList
    {
        internal static readonly ReferenceList rootCategory;
    }

    internal sealed class ReferenceListDirectorySerializer
    {
        protected internal static readonly ReferenceListDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceListXmlFileInvoker
    {
        internal static readonly ReferenceListXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceLoader
    {
        protected internal static readonly ReferenceLoader rootCategory;
    }

    internal sealed class ReferenceLoaderXmlFileInvoker
    {
        internal static readonly ReferenceLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceManager
    {
        internal static readonly ReferenceManager rootCategory;
    }

    internal sealed class ReferenceManagerXmlFileInvoker
    {
        protected internal static readonly ReferenceManagerXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceOptions
    {
        protected internal static readonly ReferenceOptions rootCategory;
    }

    internal sealed class ReferenceOptionsDirectorySerializer
    {
        protected internal static readonly ReferenceOptionsDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceOptionsXmlFileInvoker
    {
        internal static readonly ReferenceOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceProvider
    {
        protected internal static readonly ReferenceProvider rootCategory;
    }

    internal sealed class ReferenceProviderDirectorySerializer
    {
        protected internal static readonly ReferenceProviderDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceProviderXmlFileInvoker
    {
        protected internal static readonly ReferenceProviderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Unlike Queue, ReferenceQueue shadows no type from System.Collections or
    /// System.Collections.Generic. It can be named unqualified from any namespace that imports
    /// PrideZa.SMember together with those two.
    /// </summary>
    internal sealed class ReferenceQueue
    {
        protected internal static readonly ReferenceQueue rootCategory;
    }

    internal sealed class ReferenceQueueDirectorySerializer
    {
        protected internal static readonly ReferenceQueueDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceQueueXmlFileInvoker
    {
        protected internal static readonly ReferenceQueueXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceResolver
    {
        internal static readonly ReferenceResolver rootCategory;
    }

    internal sealed class ReferenceResolverDirectorySerializer
    {
        protected internal static readonly ReferenceResolverDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceResolverXmlFileInvoker
    {
        protected internal static readonly ReferenceResolverXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// System.IO.IsolatedStorage, imported above, declares the enum IsolatedStorageScope.
    /// ReferenceScope and QueueScope are classes with no connection to it and cannot be passed
    /// where an IsolatedStorageScope is expected.
    /// </summary>
    internal sealed class ReferenceScope
    {
        internal static readonly ReferenceScope rootCategory;
    }

    internal sealed class ReferenceScopeDirectorySerializer
    {
        protected internal static readonly ReferenceScopeDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceScopeXmlFileInvoker
    {
        internal static readonly ReferenceScopeXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceSerializer
    {
        protected internal static readonly ReferenceSerializer rootCategory;
    }

    internal sealed class ReferenceSerializerDirectorySerializer
    {
        protected internal static readonly ReferenceSerializerDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceSerializerXmlFileInvoker
    {
        internal static readonly ReferenceSerializerXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceService
    {
        protected internal static readonly ReferenceService rootCategory;
    }

    internal sealed class ReferenceServiceDirectorySerializer
    {
        protected internal static readonly ReferenceServiceDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceServiceXmlFileInvoker
    {
        protected internal static readonly ReferenceServiceXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceSet
    {
        protected internal static readonly ReferenceSet rootCategory;
    }

    internal sealed class ReferenceSetDirectorySerializer
    {
        protected internal static readonly ReferenceSetDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceSetXmlFileInvoker
    {
        internal static readonly ReferenceSetXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceSettings
    {
        protected internal static readonly ReferenceSettings rootCategory;
    }

    internal sealed class ReferenceSettingsDirectorySerializer
    {
        protected internal static readonly ReferenceSettingsDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceSettingsXmlFileInvoker
    {
        internal static readonly ReferenceSettingsXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceSite
    {
        internal static readonly ReferenceSite rootCategory;
    }

    internal sealed class ReferenceSiteDirectorySerializer
    {
        protected internal static readonly ReferenceSiteDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceSiteXmlFileInvoker
    {
        internal static readonly ReferenceSiteXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceStack
    {
        protected internal static readonly ReferenceStack rootCategory;
    }

    internal sealed class ReferenceStackXmlFileInvoker
    {
        protected internal static readonly ReferenceStackXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceStream
    {
        protected internal static readonly ReferenceStream rootCategory;
    }

    internal sealed class ReferenceStreamDirectorySerializer
    {
        protected internal static readonly ReferenceStreamDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceStreamXmlFileInvoker
    {
        internal static readonly ReferenceStreamXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceTable
    {
        internal static readonly ReferenceTable rootCategory;
    }

    internal sealed class ReferenceTableXmlFileInvoker
    {
        internal static readonly ReferenceTableXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceToken
    {
        internal static readonly ReferenceToken rootCategory;
    }

    internal sealed class ReferenceTokenDirectorySerializer
    {
        protected internal static readonly ReferenceTokenDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceTokenXmlFileInvoker
    {
        protected internal static readonly ReferenceTokenXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceTree
    {
        internal static readonly ReferenceTree rootCategory;
    }

    internal sealed class ReferenceTreeXmlFileInvoker
    {
        protected internal static readonly ReferenceTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Being a class, ReferenceType is itself a reference type, so its rootCategory field defaults
    /// to null. A struct field of the same shape would instead default to a value with every field
    /// zeroed.
    /// </summary>
    internal sealed class ReferenceType
    {
        protected internal static readonly ReferenceType rootCategory;
    }

    internal sealed class ReferenceTypeDirectorySerializer
    {
        internal static readonly ReferenceTypeDirectorySerializer rootCategory;
    }

    internal sealed class ReferenceTypeXmlFileInvoker
    {
        protected internal static readonly ReferenceTypeXmlFileInvoker rootCategory;
    }

    internal sealed class ReferenceXmlFileInvoker
    {
        protected internal static readonly ReferenceXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Microsoft.Win32 declares a static class named Registry. Where Microsoft.Win32 and
    /// PrideZa.SMember are both imported, an unqualified Registry is ambiguous and must be
    /// qualified or aliased. Inside this namespace, the name always binds to this class first. The
    /// field below is never assigned and holds null.
    /// </summary>
    internal sealed class Registry
    {
        internal static readonly Registry rootCategory;
    }

    /// <summary>
    /// The word Attribute inside this name has no effect. Attribute-name lookup only adds or drops
    /// that suffix at the end of a name, and this class does not derive from System.Attribute in
    /// any case.
    /// </summary>
    internal sealed class RegistryAttributeDirectorySerializer
    {
        internal static readonly RegistryAttributeDirectorySerializer rootCategory;
    }

    internal sealed class RegistryAttributeXmlFileInvoker
    {
        protected internal static readonly RegistryAttributeXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryCollection
    {
        protected internal static readonly RegistryCollection rootCategory;
    }

    internal sealed class RegistryCollectionDirectorySerializer
    {
        protected internal static readonly RegistryCollectionDirectorySerializer rootCategory;
    }

    internal sealed class RegistryCollectionXmlFileInvoker
    {
        protected internal static readonly RegistryCollectionXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryContext
    {
        internal static readonly RegistryContext rootCategory;
    }

    internal sealed class RegistryContextDirectorySerializer
    {
        internal static readonly RegistryContextDirectorySerializer rootCategory;
    }

    internal sealed class RegistryContextXmlFileInvoker
    {
        protected internal static readonly RegistryContextXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryConverter
    {
        internal static readonly RegistryConverter rootCategory;
    }

    internal sealed class RegistryConverterDirectorySerializer
    {
        protected internal static readonly RegistryConverterDirectorySerializer rootCategory;
    }

    internal sealed class RegistryConverterXmlFileInvoker
    {
        internal static readonly RegistryConverterXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryDesigner
    {
        internal static readonly RegistryDesigner rootCategory;
    }

    internal sealed class RegistryDesignerDirectorySerializer
    {
        internal static readonly RegistryDesignerDirectorySerializer rootCategory;
    }

    internal sealed class RegistryDesignerXmlFileInvoker
    {
        protected internal static readonly RegistryDesignerXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryDictionary
    {
        protected internal static readonly RegistryDictionary rootCategory;
    }

    internal sealed class RegistryDictionaryDirectorySerializer
    {
        internal static readonly RegistryDictionaryDirectorySerializer rootCategory;
    }

    internal sealed class RegistryDictionaryXmlFileInvoker
    {
        internal static readonly RegistryDictionaryXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryDirectorySerializer
    {
        internal static readonly RegistryDirectorySerializer rootCategory;
    }

    internal sealed class RegistryEditor
    {
        protected internal static readonly RegistryEditor rootCategory;
    }

    internal sealed class RegistryEditorDirectorySerializer
    {
        internal static readonly RegistryEditorDirectorySerializer rootCategory;
    }

    internal sealed class RegistryEditorXmlFileInvoker
    {
        internal static readonly RegistryEditorXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Like QueueEventArgs, this derives from object and cannot stand in for System.EventArgs. Code
    /// that raises events with it needs a delegate type whose parameter is RegistryEventArgs
    /// itself.
    /// </summary>
    internal sealed class RegistryEventArgs
    {
        internal static readonly RegistryEventArgs rootCategory;
    }

    internal sealed class RegistryEventArgsDirectorySerializer
    {
        protected internal static readonly RegistryEventArgsDirectorySerializer rootCategory;
    }

    internal sealed class RegistryEventArgsXmlFileInvoker
    {
        protected internal static readonly RegistryEventArgsXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryFactory
    {
        protected internal static readonly RegistryFactory rootCategory;
    }

    internal sealed class RegistryFactoryXmlFileInvoker
    {
        internal static readonly RegistryFactoryXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryHelper
    {
        protected internal static readonly RegistryHelper rootCategory;
    }

    internal sealed class RegistryHelperDirectorySerializer
    {
        protected internal static readonly RegistryHelperDirectorySerializer rootCategory;
    }

    internal sealed class RegistryHelperXmlFileInvoker
    {
        internal static readonly RegistryHelperXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryInfo
    {
        internal static readonly RegistryInfo rootCategory;
    }

    internal sealed class RegistryInfoDirectorySerializer
    {
        protected internal static readonly RegistryInfoDirectorySerializer rootCategory;
    }

    internal sealed class RegistryInfoXmlFileInvoker
    {
        internal static readonly RegistryInfoXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// The class carries two static readonly fields of its own type, both unassigned and therefore
    /// null. rootCategory is protected internal while fontEnabled is internal, which in a sealed
    /// class gives both the same reach.
    /// </summary>
    internal sealed class RegistryInvokerDirectorySerializer
    {
        protected internal static readonly RegistryInvokerDirectorySerializer rootCategory;
        /// <summary>
        /// Independent of Queue.fontEnabled: the matching name links nothing, since each static
        /// field is stored per declaring type and their types differ.
        /// </summary>
        internal static readonly RegistryInvokerDirectorySerializer fontEnabled;
    }

    internal sealed class RegistryInvokerXmlFileInvoker
    {
        internal static readonly RegistryInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryLayout
    {
        internal static readonly RegistryLayout rootCategory;
    }

    internal sealed class RegistryLayoutXmlFileInvoker
    {
        protected internal static readonly RegistryLayoutXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryListDirectorySerializer
    {
        protected internal static readonly RegistryListDirectorySerializer rootCategory;
    }

    internal sealed class RegistryListXmlFileInvoker
    {
        internal static readonly RegistryListXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryLoader
    {
        internal static readonly RegistryLoader rootCategory;
    }

    internal sealed class RegistryLoaderDirectorySerializer
    {
        protected internal static readonly RegistryLoaderDirectorySerializer rootCategory;
    }

    internal sealed class RegistryLoaderXmlFileInvoker
    {
        protected internal static readonly RegistryLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryManager
    {
        internal static readonly RegistryManager rootCategory;
    }

    internal sealed class RegistryManagerDirectorySerializer
    {
        protected internal static readonly RegistryManagerDirectorySerializer rootCategory;
    }

    internal sealed class RegistryManagerXmlFileInvoker
    {
        protected internal static readonly RegistryManagerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Microsoft.Win32 also declares RegistryOptions, an enum taken by RegistryKey.CreateSubKey.
    /// Where both namespaces are imported, an unqualified RegistryOptions is ambiguous. Inside this
    /// namespace the name binds to this class, which has no enum values and cannot be passed to
    /// CreateSubKey.
    /// </summary>
    internal sealed class RegistryOptions
    {
        internal static readonly RegistryOptions rootCategory;
    }

    internal sealed class RegistryOptionsXmlFileInvoker
    {
        internal static readonly RegistryOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryProvider
    {
        protected internal static readonly RegistryProvider rootCategory;
    }

    internal sealed class RegistryProviderDirectorySerializer
    {
        internal static readonly RegistryProviderDirectorySerializer rootCategory;
    }

    internal sealed class RegistryProviderXmlFileInvoker
    {
        internal static readonly RegistryProviderXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryQueue
    {
        protected internal static readonly RegistryQueue rootCategory;
    }

    internal sealed class RegistryQueueDirectorySerializer
    {
        protected internal static readonly RegistryQueueDirectorySerializer rootCategory;
    }

    internal sealed class RegistryQueueXmlFileInvoker
    {
        internal static readonly RegistryQueueXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryResolver
    {
        protected internal static readonly RegistryResolver rootCategory;
    }

    internal sealed class RegistryResolverDirectorySerializer
    {
        internal static readonly RegistryResolverDirectorySerializer rootCategory;
    }

    internal sealed class RegistryResolverXmlFileInvoker
    {
        protected internal static readonly RegistryResolverXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryScopeDirectorySerializer
    {
        protected internal static readonly RegistryScopeDirectorySerializer rootCategory;
    }

    internal sealed class RegistryScopeXmlFileInvoker
    {
        internal static readonly RegistryScopeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Declares no serialization methods and no instance data. Its one static field is null, so
    /// code that reads RegistrySerializer.rootCategory and then calls a member on the result throws
    /// NullReferenceException.
    /// </summary>
    internal sealed class RegistrySerializer
    {
        protected internal static readonly RegistrySerializer rootCategory;
    }

    internal sealed class RegistrySerializerDirectorySerializer
    {
        internal static readonly RegistrySerializerDirectorySerializer rootCategory;
    }

    internal sealed class RegistrySerializerXmlFileInvoker
    {
        internal static readonly RegistrySerializerXmlFileInvoker rootCategory;
    }

    internal sealed class RegistryService
    {
        internal static readonly RegistryService rootCategory;
    }

    internal sealed class RegistryServiceDirectorySerializer
    {
        protected internal static readonly RegistryServiceDirectorySerializer rootCategory;
    }

    internal sealed class RegistryServiceXmlFileInvoker
    {
        internal static readonly RegistryServiceXmlFileInvoker rootCategory;
    }

    internal sealed class RegistrySet
    {
        internal static readonly RegistrySet rootCategory;
    }

    internal sealed class RegistrySetXmlFileInvoker
    {
        protected internal static readonly RegistrySetXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// The last class in the namespace follows the same shape as the others: one self-typed static
    /// readonly field with no initializer. That field is null, so callers must check it before use.
    /// </summary>
    internal sealed class RegistrySettings
    {
        protected internal static readonly RegistrySettings rootCategory;
    }

    internal sealed class RegistrySettingsDirectorySerializer
    {
        protected internal static readonly RegistrySettingsDirectorySerializer rootCategory;
    }
}
