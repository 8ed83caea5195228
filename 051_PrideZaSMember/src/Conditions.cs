/*
 * Declares internal sealed classes in PrideZa.SMember, each with a static readonly field named
 * rootCategory typed as its own class. Three of them, ConditionCollection, ConditionInvoker and
 * ConditionTreeXmlFileInvoker, add a second field named fontEnabled of the same kind. No class has
 * methods, constructors or initializers, and none refers to another, so no control passes between
 * them and no state is shared. Every one of these fields keeps its default null, so nothing read
 * from them can be dereferenced without a null check.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// Condition holds a single static reference slot and nothing else. Instances created with new
    /// Condition() carry no data, so any two instances differ only in identity.
    /// </summary>
    internal sealed class Condition { internal static readonly Condition rootCategory; }
    /// <summary>
    /// ConditionAttribute names no base class, so it does not derive from System.Attribute. It
    /// therefore cannot be applied as [ConditionAttribute] or [Condition] to any declaration.
    /// </summary>
    internal sealed class ConditionAttribute { protected internal static readonly ConditionAttribute rootCategory; }
    internal sealed class ConditionAttributeXmlFileInvoker { internal static readonly ConditionAttributeXmlFileInvoker rootCategory; }
    /// <summary>
    /// Here rootCategory is internal and fontEnabled is protected internal, the reverse of
    /// ConditionInvoker below. Because the class is sealed, the difference does not change who can
    /// read them, and both remain null.
    /// </summary>
    internal sealed class ConditionCollection
    {
        internal static readonly ConditionCollection rootCategory;
        /// <summary>
        /// fontEnabled shares only its type with rootCategory. It is a separate slot, so giving one
        /// of them an initializer would leave the other null.
        /// </summary>
        protected internal static readonly ConditionCollection fontEnabled;
    }
    internal sealed class ConditionCollectionXmlFileInvoker { protected internal static readonly ConditionCollectionXmlFileInvoker rootCategory; }
    internal sealed class ConditionContext { protected internal static readonly ConditionContext rootCategory; }
    internal sealed class ConditionContextDirectorySerializer { internal static readonly ConditionContextDirectorySerializer rootCategory; }
    internal sealed class ConditionContextXmlFileInvoker { internal static readonly ConditionContextXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConditionConverter does not derive from System.ComponentModel.TypeConverter and declares no
    /// conversion method or operator. It inherits only from object, so no value can be converted
    /// through it.
    /// </summary>
    internal sealed class ConditionConverter { protected internal static readonly ConditionConverter rootCategory; }
    internal sealed class ConditionConverterXmlFileInvoker { protected internal static readonly ConditionConverterXmlFileInvoker rootCategory; }
    internal sealed class ConditionDesigner { internal static readonly ConditionDesigner rootCategory; }
    internal sealed class ConditionDesignerXmlFileInvoker { protected internal static readonly ConditionDesignerXmlFileInvoker rootCategory; }
    internal sealed class ConditionDictionary { internal static readonly ConditionDictionary rootCategory; }
    internal sealed class ConditionDictionaryXmlFileInvoker { internal static readonly ConditionDictionaryXmlFileInvoker rootCategory; }
    internal sealed class ConditionDirectorySerializer { protected internal static readonly ConditionDirectorySerializer rootCategory; }
    internal sealed class ConditionEditor { internal static readonly ConditionEditor rootCategory; }
    internal sealed class ConditionEditorDirectorySerializer { protected internal static readonly ConditionEditorDirectorySerializer rootCategory; }
    internal sealed class ConditionEditorXmlFileInvoker { protected internal static readonly ConditionEditorXmlFileInvoker rootCategory; }
    internal sealed class ConditionEventArgs { internal static readonly ConditionEventArgs rootCategory; }
    internal sealed class ConditionEventArgsDirectorySerializer { protected internal static readonly ConditionEventArgsDirectorySerializer rootCategory; }
    internal sealed class ConditionEventArgsXmlFileInvoker { protected internal static readonly ConditionEventArgsXmlFileInvoker rootCategory; }
    internal sealed class ConditionFactory { internal static readonly ConditionFactory rootCategory; }
    internal sealed class ConditionFactoryDirectorySerializer { internal static readonly ConditionFactoryDirectorySerializer rootCategory; }
    internal sealed class ConditionFactoryXmlFileInvoker { protected internal static readonly ConditionFactoryXmlFileInvoker rootCategory; }
    internal sealed class ConditionHelper { internal static readonly ConditionHelper rootCategory; }
    internal sealed class ConditionHelperDirectorySerializer { internal static readonly ConditionHelperDirectorySerializer rootCategory; }
    internal sealed class ConditionHelperXmlFileInvoker { protected internal static readonly ConditionHelperXmlFileInvoker rootCategory; }
    internal sealed class ConditionInfo { internal static readonly ConditionInfo rootCategory; }
    internal sealed class ConditionInfoDirectorySerializer { protected internal static readonly ConditionInfoDirectorySerializer rootCategory; }
    internal sealed class ConditionInfoXmlFileInvoker { protected internal static readonly ConditionInfoXmlFileInvoker rootCategory; }
    /// <summary>
    /// This class marks rootCategory protected internal and fontEnabled internal. Both are static
    /// readonly fields of the class's own type that nothing assigns.
    /// </summary>
    internal sealed class ConditionInvoker
    {
        protected internal static readonly ConditionInvoker rootCategory;
        /// <summary>
        /// Worked example: ConditionInvoker.fontEnabled ?? ConditionInvoker.rootCategory evaluates
        /// both operands and yields null, because neither field is assigned.
        /// </summary>
        internal static readonly ConditionInvoker fontEnabled;
    }
    internal sealed class ConditionInvokerXmlFileInvoker { protected internal static readonly ConditionInvokerXmlFileInvoker rootCategory; }
    internal sealed class ConditionLayoutDirectorySerializer { protected internal static readonly ConditionLayoutDirectorySerializer rootCategory; }
    internal sealed class ConditionLayoutXmlFileInvoker { internal static readonly ConditionLayoutXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConditionList holds no elements and has no GetEnumerator or indexer. It cannot be iterated
    /// with foreach or indexed, and its only member beyond those from object is the static field.
    /// </summary>
    internal sealed class ConditionList { internal static readonly ConditionList rootCategory; }
    internal sealed class ConditionListDirectorySerializer { internal static readonly ConditionListDirectorySerializer rootCategory; }
    internal sealed class ConditionListXmlFileInvoker { internal static readonly ConditionListXmlFileInvoker rootCategory; }
    internal sealed class ConditionLoader { protected internal static readonly ConditionLoader rootCategory; }
    internal sealed class ConditionLoaderDirectorySerializer { internal static readonly ConditionLoaderDirectorySerializer rootCategory; }
    internal sealed class ConditionLoaderXmlFileInvoker { protected internal static readonly ConditionLoaderXmlFileInvoker rootCategory; }
    internal sealed class ConditionManager { protected internal static readonly ConditionManager rootCategory; }
    internal sealed class ConditionManagerXmlFileInvoker { protected internal static readonly ConditionManagerXmlFileInvoker rootCategory; }
    internal sealed class ConditionOptionsDirectorySerializer { internal static readonly ConditionOptionsDirectorySerializer rootCategory; }
    internal sealed class ConditionOptionsXmlFileInvoker { internal static readonly ConditionOptionsXmlFileInvoker rootCategory; }
    internal sealed class ConditionProvider { protected internal static readonly ConditionProvider rootCategory; }
    internal sealed class ConditionProviderXmlFileInvoker { internal static readonly ConditionProviderXmlFileInvoker rootCategory; }
    internal sealed class ConditionQueue { protected internal static readonly ConditionQueue rootCategory; }
    internal sealed class ConditionQueueDirectorySerializer { protected internal static readonly ConditionQueueDirectorySerializer rootCategory; }
    internal sealed class ConditionQueueXmlFileInvoker { internal static readonly ConditionQueueXmlFileInvoker rootCategory; }
    internal sealed class ConditionResolver { protected internal static readonly ConditionResolver rootCategory; }
    internal sealed class ConditionResolverDirectorySerializer { protected internal static readonly ConditionResolverDirectorySerializer rootCategory; }
    internal sealed class ConditionResolverXmlFileInvoker { internal static readonly ConditionResolverXmlFileInvoker rootCategory; }
    /// <summary>
    /// Only ConditionScope's own field initializer or static constructor could set rootCategory.
    /// The readonly rule is checked at compile time, so no other type in the namespace can change
    /// the field.
    /// </summary>
    internal sealed class ConditionScope { internal static readonly ConditionScope rootCategory; }
    internal sealed class ConditionScopeXmlFileInvoker { protected internal static readonly ConditionScopeXmlFileInvoker rootCategory; }
    internal sealed class ConditionSerializer { internal static readonly ConditionSerializer rootCategory; }
    internal sealed class ConditionSerializerDirectorySerializer { protected internal static readonly ConditionSerializerDirectorySerializer rootCategory; }
    internal sealed class ConditionSerializerXmlFileInvoker { internal static readonly ConditionSerializerXmlFileInvoker rootCategory; }
    internal sealed class ConditionService { protected internal static readonly ConditionService rootCategory; }
    internal sealed class ConditionServiceDirectorySerializer { internal static readonly ConditionServiceDirectorySerializer rootCategory; }
    internal sealed class ConditionServiceXmlFileInvoker { protected internal static readonly ConditionServiceXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConditionSet declares no storage and takes no input. It therefore has no uniqueness rule,
    /// and duplicate or empty input has no meaning for it.
    /// </summary>
    internal sealed class ConditionSet { internal static readonly ConditionSet rootCategory; }
    internal sealed class ConditionSetXmlFileInvoker { protected internal static readonly ConditionSetXmlFileInvoker rootCategory; }
    internal sealed class ConditionSettings { internal static readonly ConditionSettings rootCategory; }
    internal sealed class ConditionSettingsXmlFileInvoker { protected internal static readonly ConditionSettingsXmlFileInvoker rootCategory; }
    internal sealed class ConditionSite { protected internal static readonly ConditionSite rootCategory; }
    internal sealed class ConditionSiteDirectorySerializer { protected internal static readonly ConditionSiteDirectorySerializer rootCategory; }
    internal sealed class ConditionSiteXmlFileInvoker { protected internal static readonly ConditionSiteXmlFileInvoker rootCategory; }
    /// <summary>
    /// A ConditionStack used as a dictionary key relies on object's identity-based Equals and
    /// GetHashCode. Only the very same instance finds the entry again.
    /// </summary>
    internal sealed class ConditionStack { protected internal static readonly ConditionStack rootCategory; }
    internal sealed class ConditionStackDirectorySerializer { protected internal static readonly ConditionStackDirectorySerializer rootCategory; }
    internal sealed class ConditionStackXmlFileInvoker { internal static readonly ConditionStackXmlFileInvoker rootCategory; }
    internal sealed class ConditionStream { protected internal static readonly ConditionStream rootCategory; }
    internal sealed class ConditionStreamDirectorySerializer { protected internal static readonly ConditionStreamDirectorySerializer rootCategory; }
    internal sealed class ConditionStreamXmlFileInvoker { internal static readonly ConditionStreamXmlFileInvoker rootCategory; }
    internal sealed class ConditionTable { protected internal static readonly ConditionTable rootCategory; }
    internal sealed class ConditionTableDirectorySerializer { internal static readonly ConditionTableDirectorySerializer rootCategory; }
    internal sealed class ConditionTableXmlFileInvoker { protected internal static readonly ConditionTableXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConditionToken carries no text, position or value. Its only state is the static null field.
    /// </summary>
    internal sealed class ConditionToken { internal static readonly ConditionToken rootCategory; }
    internal sealed class ConditionTokenDirectorySerializer { internal static readonly ConditionTokenDirectorySerializer rootCategory; }
    internal sealed class ConditionTokenXmlFileInvoker { protected internal static readonly ConditionTokenXmlFileInvoker rootCategory; }
    internal sealed class ConditionTree { internal static readonly ConditionTree rootCategory; }
    internal sealed class ConditionTreeDirectorySerializer { internal static readonly ConditionTreeDirectorySerializer rootCategory; }
    /// <summary>
    /// This class has the same field layout as ConditionCollection: rootCategory is internal and
    /// fontEnabled is protected internal, and both are null.
    /// </summary>
    internal sealed class ConditionTreeXmlFileInvoker
    {
        internal static readonly ConditionTreeXmlFileInvoker rootCategory;
        /// <summary>
        /// fontEnabled is declared after rootCategory. Neither field has an initializer, so the
        /// order of the two declarations has no effect on their values.
        /// </summary>
        protected internal static readonly ConditionTreeXmlFileInvoker fontEnabled;
    }
    internal sealed class ConditionType { internal static readonly ConditionType rootCategory; }
    internal sealed class ConditionTypeDirectorySerializer { protected internal static readonly ConditionTypeDirectorySerializer rootCategory; }
    internal sealed class ConditionTypeXmlFileInvoker { internal static readonly ConditionTypeXmlFileInvoker rootCategory; }
    /// <summary>
    /// An array created as new ConditionXmlFileInvoker[3] starts with three null elements, the same
    /// value rootCategory holds. A null check cannot tell an unset slot from a copy of the field.
    /// </summary>
    internal sealed class ConditionXmlFileInvoker { protected internal static readonly ConditionXmlFileInvoker rootCategory; }
}
