/*
 * Declares internal sealed classes in PrideZa.SMember, each with exactly one static readonly field
 * named rootCategory typed as the class itself. No code in any class assigns the field, so every
 * one reads as null. No class defines behaviour beyond what object supplies, and none refers to
 * another, so there is no flow of data and no order of calls to keep.
 */
namespace PrideZa.SMember
{
    internal sealed class ConfigAttribute { protected internal static readonly ConfigAttribute rootCategory; }
    internal sealed class ConfigAttributeDirectorySerializer { protected internal static readonly ConfigAttributeDirectorySerializer rootCategory; }
    internal sealed class ConfigAttributeXmlFileInvoker { internal static readonly ConfigAttributeXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConfigCollection, ConfigCollectionDirectorySerializer and ConfigCollectionXmlFileInvoker
    /// share a name stem but no code. None has a field or parameter of another's type, so changing
    /// one of them cannot break the others.
    /// </summary>
    internal sealed class ConfigCollection { protected internal static readonly ConfigCollection rootCategory; }
    internal sealed class ConfigCollectionDirectorySerializer { protected internal static readonly ConfigCollectionDirectorySerializer rootCategory; }
    internal sealed class ConfigCollectionXmlFileInvoker { internal static readonly ConfigCollectionXmlFileInvoker rootCategory; }
    internal sealed class ConfigContext { protected internal static readonly ConfigContext rootCategory; }
    internal sealed class ConfigContextXmlFileInvoker { protected internal static readonly ConfigContextXmlFileInvoker rootCategory; }
    internal sealed class ConfigConverter { protected internal static readonly ConfigConverter rootCategory; }
    internal sealed class ConfigConverterDirectorySerializer { protected internal static readonly ConfigConverterDirectorySerializer rootCategory; }
    internal sealed class ConfigConverterXmlFileInvoker { internal static readonly ConfigConverterXmlFileInvoker rootCategory; }
    internal sealed class ConfigDesigner { protected internal static readonly ConfigDesigner rootCategory; }
    internal sealed class ConfigDesignerDirectorySerializer { protected internal static readonly ConfigDesignerDirectorySerializer rootCategory; }
    internal sealed class ConfigDesignerXmlFileInvoker { internal static readonly ConfigDesignerXmlFileInvoker rootCategory; }
    internal sealed class ConfigDictionary { protected internal static readonly ConfigDictionary rootCategory; }
    internal sealed class ConfigDictionaryDirectorySerializer { protected internal static readonly ConfigDictionaryDirectorySerializer rootCategory; }
    internal sealed class ConfigDictionaryXmlFileInvoker { internal static readonly ConfigDictionaryXmlFileInvoker rootCategory; }
    internal sealed class ConfigDirectorySerializer { protected internal static readonly ConfigDirectorySerializer rootCategory; }
    internal sealed class ConfigEditor { internal static readonly ConfigEditor rootCategory; }
    internal sealed class ConfigEditorDirectorySerializer { protected internal static readonly ConfigEditorDirectorySerializer rootCategory; }
    internal sealed class ConfigEditorXmlFileInvoker { internal static readonly ConfigEditorXmlFileInvoker rootCategory; }
    internal sealed class ConfigEventArgs { protected internal static readonly ConfigEventArgs rootCategory; }
    internal sealed class ConfigEventArgsDirectorySerializer { protected internal static readonly ConfigEventArgsDirectorySerializer rootCategory; }
    internal sealed class ConfigEventArgsXmlFileInvoker { protected internal static readonly ConfigEventArgsXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConfigFactory has no methods and creates nothing. Getting a ConfigFactory means calling new
    /// ConfigFactory() directly, because ConfigFactory.rootCategory holds no shared instance.
    /// </summary>
    internal sealed class ConfigFactory { protected internal static readonly ConfigFactory rootCategory; }
    internal sealed class ConfigFactoryXmlFileInvoker { protected internal static readonly ConfigFactoryXmlFileInvoker rootCategory; }
    /// <summary>
    /// This field is internal, while many neighbouring classes mark theirs protected internal. In
    /// sealed classes both reach the same code, so the mix of modifiers in this file has no effect
    /// on who can read the fields.
    /// </summary>
    internal sealed class ConfigHelper { internal static readonly ConfigHelper rootCategory; }
    internal sealed class ConfigHelperDirectorySerializer { internal static readonly ConfigHelperDirectorySerializer rootCategory; }
    internal sealed class ConfigHelperXmlFileInvoker { protected internal static readonly ConfigHelperXmlFileInvoker rootCategory; }
    internal sealed class ConfigInfo { internal static readonly ConfigInfo rootCategory; }
    internal sealed class ConfigInfoDirectorySerializer { protected internal static readonly ConfigInfoDirectorySerializer rootCategory; }
    internal sealed class ConfigInfoXmlFileInvoker { internal static readonly ConfigInfoXmlFileInvoker rootCategory; }
    internal sealed class ConfigInvoker { protected internal static readonly ConfigInvoker rootCategory; }
    internal sealed class ConfigInvokerDirectorySerializer { internal static readonly ConfigInvokerDirectorySerializer rootCategory; }
    internal sealed class ConfigInvokerXmlFileInvoker { protected internal static readonly ConfigInvokerXmlFileInvoker rootCategory; }
    internal sealed class ConfigLayout { protected internal static readonly ConfigLayout rootCategory; }
    internal sealed class ConfigLayoutDirectorySerializer { protected internal static readonly ConfigLayoutDirectorySerializer rootCategory; }
    internal sealed class ConfigLayoutXmlFileInvoker { protected internal static readonly ConfigLayoutXmlFileInvoker rootCategory; }
    internal sealed class ConfigList { protected internal static readonly ConfigList rootCategory; }
    internal sealed class ConfigListDirectorySerializer { internal static readonly ConfigListDirectorySerializer rootCategory; }
    internal sealed class ConfigListXmlFileInvoker { protected internal static readonly ConfigListXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConfigLoader reads no file or stream. Code that asks it for anything gets only the null in
    /// ConfigLoader.rootCategory.
    /// </summary>
    internal sealed class ConfigLoader { protected internal static readonly ConfigLoader rootCategory; }
    internal sealed class ConfigLoaderXmlFileInvoker { internal static readonly ConfigLoaderXmlFileInvoker rootCategory; }
    internal sealed class ConfigManagerDirectorySerializer { internal static readonly ConfigManagerDirectorySerializer rootCategory; }
    internal sealed class ConfigManagerXmlFileInvoker { internal static readonly ConfigManagerXmlFileInvoker rootCategory; }
    internal sealed class ConfigOptions { protected internal static readonly ConfigOptions rootCategory; }
    internal sealed class ConfigOptionsXmlFileInvoker { protected internal static readonly ConfigOptionsXmlFileInvoker rootCategory; }
    internal sealed class ConfigProvider { internal static readonly ConfigProvider rootCategory; }
    internal sealed class ConfigProviderDirectorySerializer { protected internal static readonly ConfigProviderDirectorySerializer rootCategory; }
    internal sealed class ConfigProviderXmlFileInvoker { internal static readonly ConfigProviderXmlFileInvoker rootCategory; }
    /// <summary>
    /// ConfigQueue holds no items and exposes neither Enqueue nor Dequeue. It has no empty, full or
    /// overflow case, and its only member beyond those from object is one static field.
    /// </summary>
    internal sealed class ConfigQueue { internal static readonly ConfigQueue rootCategory; }
    internal sealed class ConfigQueueDirectorySerializer { internal static readonly ConfigQueueDirectorySerializer rootCategory; }
    internal sealed class ConfigQueueXmlFileInvoker { protected internal static readonly ConfigQueueXmlFileInvoker rootCategory; }
    internal sealed class ConfigResolver { internal static readonly ConfigResolver rootCategory; }
    internal sealed class ConfigResolverXmlFileInvoker { protected internal static readonly ConfigResolverXmlFileInvoker rootCategory; }
    internal sealed class ConfigScope { internal static readonly ConfigScope rootCategory; }
    internal sealed class ConfigScopeXmlFileInvoker { protected internal static readonly ConfigScopeXmlFileInvoker rootCategory; }
    /// <summary>
    /// This is the final class in the file. Its field is readonly with no initializer and no static
    /// constructor, so null is the value every reader gets. Only an initializer or static
    /// constructor added inside this class could change that.
    /// </summary>
    internal sealed class ConfigSerializer { protected internal static readonly ConfigSerializer rootCategory; }
}
