/*
 * Declares internal sealed classes in PrideZa.SMember, each carrying a static readonly field named
 * rootCategory typed as its own class. ComponentInvokerXmlFileInvoker alone adds a second such
 * field, named fontEnabled. None of the classes defines methods, constructors or initializers, and
 * none refers to another, so nothing passes between them. The only state is one null field per
 * field declaration. From outside a class, the fields are reached through the type name, as in
 * ComponentTree.rootCategory, and every such read yields null.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// A static field typed as its own class is legal because it holds a reference, not an embedded
    /// value. There is one rootCategory for the whole Component type rather than one per instance,
    /// and creating Component objects never touches it.
    /// </summary>
    internal sealed class Component { protected internal static readonly Component rootCategory; }
    internal sealed class ComponentAttributeDirectorySerializer { protected internal static readonly ComponentAttributeDirectorySerializer rootCategory; }
    internal sealed class ComponentAttributeXmlFileInvoker { internal static readonly ComponentAttributeXmlFileInvoker rootCategory; }
    /// <summary>
    /// Because rootCategory is readonly, a statement such as ComponentCollection.rootCategory = new
    /// ComponentCollection() outside this class is rejected at compile time. Only an initializer on
    /// the declaration or a static constructor in this class could give it a value, and neither is
    /// present.
    /// </summary>
    internal sealed class ComponentCollection { protected internal static readonly ComponentCollection rootCategory; }
    internal sealed class ComponentCollectionDirectorySerializer { protected internal static readonly ComponentCollectionDirectorySerializer rootCategory; }
    internal sealed class ComponentCollectionXmlFileInvoker { protected internal static readonly ComponentCollectionXmlFileInvoker rootCategory; }
    internal sealed class ComponentContext { protected internal static readonly ComponentContext rootCategory; }
    internal sealed class ComponentContextDirectorySerializer { protected internal static readonly ComponentContextDirectorySerializer rootCategory; }
    internal sealed class ComponentContextXmlFileInvoker { protected internal static readonly ComponentContextXmlFileInvoker rootCategory; }
    internal sealed class ComponentConverter { protected internal static readonly ComponentConverter rootCategory; }
    internal sealed class ComponentConverterDirectorySerializer { internal static readonly ComponentConverterDirectorySerializer rootCategory; }
    internal sealed class ComponentConverterXmlFileInvoker { internal static readonly ComponentConverterXmlFileInvoker rootCategory; }
    internal sealed class ComponentDesigner { internal static readonly ComponentDesigner rootCategory; }
    internal sealed class ComponentDesignerXmlFileInvoker { internal static readonly ComponentDesignerXmlFileInvoker rootCategory; }
    /// <summary>
    /// Worked example: ComponentDictionary.rootCategory ?? new ComponentDictionary() builds a new
    /// instance on every evaluation. The left side is null each time, and nothing stores the result
    /// back into the field.
    /// </summary>
    internal sealed class ComponentDictionary { internal static readonly ComponentDictionary rootCategory; }
    internal sealed class ComponentDictionaryDirectorySerializer { protected internal static readonly ComponentDictionaryDirectorySerializer rootCategory; }
    internal sealed class ComponentDictionaryXmlFileInvoker { internal static readonly ComponentDictionaryXmlFileInvoker rootCategory; }
    internal sealed class ComponentDirectorySerializer { protected internal static readonly ComponentDirectorySerializer rootCategory; }
    internal sealed class ComponentEditor { internal static readonly ComponentEditor rootCategory; }
    internal sealed class ComponentEditorDirectorySerializer { protected internal static readonly ComponentEditorDirectorySerializer rootCategory; }
    internal sealed class ComponentEditorXmlFileInvoker { protected internal static readonly ComponentEditorXmlFileInvoker rootCategory; }
    /// <summary>
    /// Despite its name, this class does not derive from System.EventArgs. It declares no base
    /// class, so it inherits directly from object and cannot be passed where an EventArgs is
    /// expected.
    /// </summary>
    internal sealed class ComponentEventArgs { protected internal static readonly ComponentEventArgs rootCategory; }
    internal sealed class ComponentEventArgsXmlFileInvoker { protected internal static readonly ComponentEventArgsXmlFileInvoker rootCategory; }
    internal sealed class ComponentFactory { internal static readonly ComponentFactory rootCategory; }
    internal sealed class ComponentFactoryDirectorySerializer { protected internal static readonly ComponentFactoryDirectorySerializer rootCategory; }
    internal sealed class ComponentFactoryXmlFileInvoker { protected internal static readonly ComponentFactoryXmlFileInvoker rootCategory; }
    /// <summary>
    /// ComponentHelper.rootCategory.ToString() throws NullReferenceException because the field is
    /// null. ComponentHelper.rootCategory?.ToString() yields null instead.
    /// </summary>
    internal sealed class ComponentHelper { internal static readonly ComponentHelper rootCategory; }
    internal sealed class ComponentHelperXmlFileInvoker { internal static readonly ComponentHelperXmlFileInvoker rootCategory; }
    internal sealed class ComponentInfo { protected internal static readonly ComponentInfo rootCategory; }
    internal sealed class ComponentInfoDirectorySerializer { protected internal static readonly ComponentInfoDirectorySerializer rootCategory; }
    internal sealed class ComponentInfoXmlFileInvoker { internal static readonly ComponentInfoXmlFileInvoker rootCategory; }
    internal sealed class ComponentInvoker { protected internal static readonly ComponentInvoker rootCategory; }
    internal sealed class ComponentInvokerDirectorySerializer { internal static readonly ComponentInvokerDirectorySerializer rootCategory; }
    /// <summary>
    /// This is the only class in the file with two static fields. Both are readonly and both stay
    /// null, so ComponentInvokerXmlFileInvoker.rootCategory ==
    /// ComponentInvokerXmlFileInvoker.fontEnabled evaluates to true, even though they are separate
    /// fields.
    /// </summary>
    internal sealed class ComponentInvokerXmlFileInvoker
    {
        protected internal static readonly ComponentInvokerXmlFileInvoker rootCategory;
        /// <summary>
        /// This field is plain internal, unlike the protected internal rootCategory above. Because
        /// the class is sealed, the two modifiers grant the same reach, and code inside the
        /// assembly reads either field the same way.
        /// </summary>
        internal static readonly ComponentInvokerXmlFileInvoker fontEnabled;
    }
    internal sealed class ComponentLayout { internal static readonly ComponentLayout rootCategory; }
    internal sealed class ComponentLayoutDirectorySerializer { protected internal static readonly ComponentLayoutDirectorySerializer rootCategory; }
    internal sealed class ComponentLayoutXmlFileInvoker { internal static readonly ComponentLayoutXmlFileInvoker rootCategory; }
    internal sealed class ComponentList { protected internal static readonly ComponentList rootCategory; }
    internal sealed class ComponentListDirectorySerializer { protected internal static readonly ComponentListDirectorySerializer rootCategory; }
    internal sealed class ComponentListXmlFileInvoker { protected internal static readonly ComponentListXmlFileInvoker rootCategory; }
    /// <summary>
    /// Type tests on the field behave as for any null reference. ComponentLoader.rootCategory is
    /// null is true, and ComponentLoader.rootCategory is ComponentLoader is false, so a type test
    /// on it never succeeds.
    /// </summary>
    internal sealed class ComponentLoader { internal static readonly ComponentLoader rootCategory; }
    internal sealed class ComponentLoaderDirectorySerializer { internal static readonly ComponentLoaderDirectorySerializer rootCategory; }
    internal sealed class ComponentLoaderXmlFileInvoker { protected internal static readonly ComponentLoaderXmlFileInvoker rootCategory; }
    internal sealed class ComponentManager { internal static readonly ComponentManager rootCategory; }
    internal sealed class ComponentManagerXmlFileInvoker { internal static readonly ComponentManagerXmlFileInvoker rootCategory; }
    internal sealed class ComponentOptions { internal static readonly ComponentOptions rootCategory; }
    internal sealed class ComponentOptionsDirectorySerializer { internal static readonly ComponentOptionsDirectorySerializer rootCategory; }
    internal sealed class ComponentOptionsXmlFileInvoker { protected internal static readonly ComponentOptionsXmlFileInvoker rootCategory; }
    internal sealed class ComponentProvider { internal static readonly ComponentProvider rootCategory; }
    internal sealed class ComponentProviderXmlFileInvoker { protected internal static readonly ComponentProviderXmlFileInvoker rootCategory; }
    internal sealed class ComponentQueue { protected internal static readonly ComponentQueue rootCategory; }
    internal sealed class ComponentQueueDirectorySerializer { protected internal static readonly ComponentQueueDirectorySerializer rootCategory; }
    internal sealed class ComponentQueueXmlFileInvoker { internal static readonly ComponentQueueXmlFileInvoker rootCategory; }
    internal sealed class ComponentResolver { internal static readonly ComponentResolver rootCategory; }
    internal sealed class ComponentResolverDirectorySerializer { protected internal static readonly ComponentResolverDirectorySerializer rootCategory; }
    internal sealed class ComponentResolverXmlFileInvoker { protected internal static readonly ComponentResolverXmlFileInvoker rootCategory; }
    internal sealed class ComponentScope { protected internal static readonly ComponentScope rootCategory; }
    internal sealed class ComponentScopeDirectorySerializer { protected internal static readonly ComponentScopeDirectorySerializer rootCategory; }
    internal sealed class ComponentScopeXmlFileInvoker { internal static readonly ComponentScopeXmlFileInvoker rootCategory; }
    /// <summary>
    /// Code inside this class could name the field simply as rootCategory, while code elsewhere
    /// must write ComponentSerializer.rootCategory. Reaching a static field through an instance
    /// reference is a compile-time error in C#.
    /// </summary>
    internal sealed class ComponentSerializer { internal static readonly ComponentSerializer rootCategory; }
    internal sealed class ComponentSerializerDirectorySerializer { protected internal static readonly ComponentSerializerDirectorySerializer rootCategory; }
    internal sealed class ComponentSerializerXmlFileInvoker { internal static readonly ComponentSerializerXmlFileInvoker rootCategory; }
    /// <summary>
    /// Because the class is internal, it is accessible only inside the declaring assembly unless
    /// that assembly grants friend access. For the same reason, no public member of a public type
    /// there can take or return a ComponentService.
    /// </summary>
    internal sealed class ComponentService { internal static readonly ComponentService rootCategory; }
    internal sealed class ComponentServiceDirectorySerializer { protected internal static readonly ComponentServiceDirectorySerializer rootCategory; }
    internal sealed class ComponentServiceXmlFileInvoker { internal static readonly ComponentServiceXmlFileInvoker rootCategory; }
    internal sealed class ComponentSet { internal static readonly ComponentSet rootCategory; }
    internal sealed class ComponentSetXmlFileInvoker { internal static readonly ComponentSetXmlFileInvoker rootCategory; }
    internal sealed class ComponentSettings { internal static readonly ComponentSettings rootCategory; }
    internal sealed class ComponentSettingsDirectorySerializer { protected internal static readonly ComponentSettingsDirectorySerializer rootCategory; }
    internal sealed class ComponentSettingsXmlFileInvoker { protected internal static readonly ComponentSettingsXmlFileInvoker rootCategory; }
    internal sealed class ComponentSite { internal static readonly ComponentSite rootCategory; }
    internal sealed class ComponentSiteDirectorySerializer { internal static readonly ComponentSiteDirectorySerializer rootCategory; }
    internal sealed class ComponentSiteXmlFileInvoker { protected internal static readonly ComponentSiteXmlFileInvoker rootCategory; }
    /// <summary>
    /// Being sealed, ComponentStack cannot be a base class. The field declared on this line, plus
    /// the members inherited from object, make up all of its behaviour; it exposes no push, pop or
    /// count.
    /// </summary>
    internal sealed class ComponentStack { internal static readonly ComponentStack rootCategory; }
    internal sealed class ComponentStackXmlFileInvoker { internal static readonly ComponentStackXmlFileInvoker rootCategory; }
    internal sealed class ComponentStream { protected internal static readonly ComponentStream rootCategory; }
    internal sealed class ComponentStreamXmlFileInvoker { protected internal static readonly ComponentStreamXmlFileInvoker rootCategory; }
    internal sealed class ComponentTable { protected internal static readonly ComponentTable rootCategory; }
    internal sealed class ComponentTableDirectorySerializer { protected internal static readonly ComponentTableDirectorySerializer rootCategory; }
    internal sealed class ComponentTableXmlFileInvoker { protected internal static readonly ComponentTableXmlFileInvoker rootCategory; }
    /// <summary>
    /// The field reads null at every point in the program, because no statement in the class writes
    /// it. No order of calls or of type initialization changes what callers see.
    /// </summary>
    internal sealed class ComponentToken { protected internal static readonly ComponentToken rootCategory; }
    internal sealed class ComponentTokenDirectorySerializer { internal static readonly ComponentTokenDirectorySerializer rootCategory; }
    internal sealed class ComponentTokenXmlFileInvoker { protected internal static readonly ComponentTokenXmlFileInvoker rootCategory; }
    internal sealed class ComponentTree { protected internal static readonly ComponentTree rootCategory; }
    internal sealed class ComponentTreeXmlFileInvoker { internal static readonly ComponentTreeXmlFileInvoker rootCategory; }
    internal sealed class ComponentType { protected internal static readonly ComponentType rootCategory; }
    internal sealed class ComponentTypeXmlFileInvoker { internal static readonly ComponentTypeXmlFileInvoker rootCategory; }
    /// <summary>
    /// This is the last class in the file. Like every class above it, it declares no base type,
    /// interface or instance member, so an instance offers only the members inherited from object.
    /// </summary>
    internal sealed class ComponentXmlFileInvoker { protected internal static readonly ComponentXmlFileInvoker rootCategory; }
}
