/*
 * Declares a flat set of internal sealed classes in PrideZa.SMember, each holding nothing but one
 * static readonly field named rootCategory that is typed as its own class. No type here defines a
 * method, constructor or initializer, and none refers to another, so no data or control passes
 * between them and they share no state. Each field belongs to its own class and no code in that
 * class writes it, so it keeps its default value. Reading rootCategory through any of these
 * classes gives null, and a caller must check for null before using it.
 */
namespace PrideZa.SMember
{
    /// <summary>
    /// Only the default parameterless constructor that the language provides exists. Code in the
    /// assembly can therefore write new CommandSettings(), but the instance carries no instance
    /// state, and rootCategory stays the single static null.
    /// </summary>
    internal sealed class CommandSettings { internal static readonly CommandSettings rootCategory; }
    internal sealed class CommandSettingsDirectorySerializer { internal static readonly CommandSettingsDirectorySerializer rootCategory; }
    internal sealed class CommandSettingsXmlFileInvoker { internal static readonly CommandSettingsXmlFileInvoker rootCategory; }
    /// <summary>
    /// This is the first class in the file whose field is protected internal. A sealed class can
    /// have no subclass, so this reaches the same code as plain internal, and code in the assembly
    /// reads it exactly like the internal fields above.
    /// </summary>
    internal sealed class CommandSiteDirectorySerializer { protected internal static readonly CommandSiteDirectorySerializer rootCategory; }
    internal sealed class CommandSiteXmlFileInvoker { protected internal static readonly CommandSiteXmlFileInvoker rootCategory; }
    internal sealed class CommandStack { protected internal static readonly CommandStack rootCategory; }
    internal sealed class CommandStackDirectorySerializer { protected internal static readonly CommandStackDirectorySerializer rootCategory; }
    internal sealed class CommandStackXmlFileInvoker { internal static readonly CommandStackXmlFileInvoker rootCategory; }
    internal sealed class CommandStream { protected internal static readonly CommandStream rootCategory; }
    internal sealed class CommandStreamXmlFileInvoker { internal static readonly CommandStreamXmlFileInvoker rootCategory; }
    internal sealed class CommandTable { internal static readonly CommandTable rootCategory; }
    internal sealed class CommandTableDirectorySerializer { internal static readonly CommandTableDirectorySerializer rootCategory; }
    internal sealed class CommandTableXmlFileInvoker { protected internal static readonly CommandTableXmlFileInvoker rootCategory; }
    internal sealed class CommandTokenDirectorySerializer { protected internal static readonly CommandTokenDirectorySerializer rootCategory; }
    internal sealed class CommandTokenXmlFileInvoker { internal static readonly CommandTokenXmlFileInvoker rootCategory; }
    internal sealed class CommandTree { protected internal static readonly CommandTree rootCategory; }
    internal sealed class CommandTreeXmlFileInvoker { protected internal static readonly CommandTreeXmlFileInvoker rootCategory; }
    internal sealed class CommandType { protected internal static readonly CommandType rootCategory; }
    internal sealed class CommandTypeDirectorySerializer { protected internal static readonly CommandTypeDirectorySerializer rootCategory; }
    internal sealed class CommandTypeXmlFileInvoker { protected internal static readonly CommandTypeXmlFileInvoker rootCategory; }
    /// <summary>
    /// No class here overrides Equals or GetHashCode, so instances made with new
    /// CommandXmlFileInvoker() compare by reference only. Two fresh instances are never equal to
    /// each other, and neither equals the null rootCategory.
    /// </summary>
    internal sealed class CommandXmlFileInvoker { protected internal static readonly CommandXmlFileInvoker rootCategory; }
}
