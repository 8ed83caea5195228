#pragma warning disable

namespace PrideZa.SMember
{
    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one and new Package()
    /// works inside the assembly; creating an instance does not touch Package.rootCategory, which
    /// belongs to the type, not to any instance.
    /// </summary>
    internal sealed class Package
    {
        /// <summary>
        /// A static readonly field can be set only by its own initializer or by a static
        /// constructor of Package; an assignment anywhere else fails to compile, so a value would
        /// have to be written as = new Package() on this line.
        /// </summary>
        internal static readonly Package rootCategory;
    }

    internal sealed class PackageAttribute
    {
        internal static readonly PackageAttribute rootCategory;
    }

    internal sealed class PackageAttributeXmlFileInvoker
    {
        protected internal static readonly PackageAttributeXmlFileInvoker rootCategory;
    }

    internal sealed class PackageCollection
    {
        /// <summary>
        /// As a static field it must be read as PackageCollection.rootCategory; C# rejects reading
        /// it through an instance, as in new PackageCollection().rootCategory.
        /// </summary>
        internal static readonly PackageCollection rootCategory;
    }

    internal sealed class PackageCollectionXmlFileInvoker
    {
        protected internal static readonly PackageCollectionXmlFileInvoker rootCategory;
    }

    internal sealed class PackageContext
    {
        /// <summary>
        /// In a sealed class, protected internal grants the same reach as internal, because no type
        /// can derive from PackageContext; swapping one modifier for the other changes no caller.
        /// </summary>
        protected internal static readonly PackageContext rootCategory;
    }

    internal sealed class PackageContextDirectorySerializer
    {
        internal static readonly PackageContextDirectorySerializer rootCategory;
    }

    internal sealed class PackageContextXmlFileInvoker
    {
        protected internal static readonly PackageContextXmlFileInvoker rootCategory;
    }

    internal sealed class PackageConverter
    {
        internal static readonly PackageConverter rootCategory;
    }

    internal sealed class PackageConverterDirectorySerializer
    {
        protected internal static readonly PackageConverterDirectorySerializer rootCategory;
    }

    internal sealed class PackageConverterXmlFileInvoker
    {
        protected internal static readonly PackageConverterXmlFileInvoker rootCategory;
    }

    internal sealed class PackageDesigner
    {
        internal static readonly PackageDesigner rootCategory;

        /// <summary>
        /// Holds the same null as rootCategory, so code that branches on which of the two a
        /// reference equals cannot tell them apart: PackageDesigner.fontEnabled ==
        /// PackageDesigner.rootCategory evaluates to true.
        /// </summary>
        protected internal static readonly PackageDesigner fontEnabled;
    }

    internal sealed class PackageDesignerDirectorySerializer
    {
        internal static readonly PackageDesignerDirectorySerializer rootCategory;
    }

    internal sealed class PackageDesignerXmlFileInvoker
    {
        protected internal static readonly PackageDesignerXmlFileInvoker rootCategory;
    }

    internal sealed class PackageDictionary
    {
        protected internal static readonly PackageDictionary rootCategory;
    }

    internal sealed class PackageDictionaryXmlFileInvoker
    {
        protected internal static readonly PackageDictionaryXmlFileInvoker rootCategory;
    }

    internal sealed class PackageEditor
    {
        internal static readonly PackageEditor rootCategory;
    }

    internal sealed class PackageEditorDirectorySerializer
    {
        internal static readonly PackageEditorDirectorySerializer rootCategory;
    }

    internal sealed class PackageEditorXmlFileInvoker
    {
        protected internal static readonly PackageEditorXmlFileInvoker rootCategory;
    }

    internal sealed class PackageEventArgs
    {
        internal static readonly PackageEventArgs rootCategory;
    }

    internal sealed class PackageEventArgsXmlFileInvoker
    {
        protected internal static readonly PackageEventArgsXmlFileInvoker rootCategory;
    }

    internal sealed class PackageFactoryDirectorySerializer
    {
        protected internal static readonly PackageFactoryDirectorySerializer rootCategory;
    }

    internal sealed class PackageFactoryXmlFileInvoker
    {
        internal static readonly PackageFactoryXmlFileInvoker rootCategory;
    }

    internal sealed class PackageHelper
    {
        internal static readonly PackageHelper rootCategory;
    }

    internal sealed class PackageHelperDirectorySerializer
    {
        protected internal static readonly PackageHelperDirectorySerializer rootCategory;
    }

    internal sealed class PackageHelperXmlFileInvoker
    {
        internal static readonly PackageHelperXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// PackageInfo.rootCategory.ToString() throws NullReferenceException because the field is null;
    /// the null-conditional form PackageInfo.rootCategory?.ToString() yields null instead.
    /// </summary>
    internal sealed class PackageInfo
    {
        internal static readonly PackageInfo rootCategory;
    }

    internal sealed class PackageInfoDirectorySerializer
    {
        internal static readonly PackageInfoDirectorySerializer rootCategory;
    }

    internal sealed class PackageInfoXmlFileInvoker
    {
        internal static readonly PackageInfoXmlFileInvoker rootCategory;
    }

    internal sealed class PackageInvoker
    {
        protected internal static readonly PackageInvoker rootCategory;
    }

    internal sealed class PackageInvokerDirectorySerializer
    {
        internal static readonly PackageInvokerDirectorySerializer rootCategory;
    }

    internal sealed class PackageInvokerXmlFileInvoker
    {
        protected internal static readonly PackageInvokerXmlFileInvoker rootCategory;
    }

    internal sealed class PackageLayout
    {
        protected internal static readonly PackageLayout rootCategory;
    }

    internal sealed class PackageLayoutXmlFileInvoker
    {
        protected internal static readonly PackageLayoutXmlFileInvoker rootCategory;
    }

    internal sealed class PackageListDirectorySerializer
    {
        internal static readonly PackageListDirectorySerializer rootCategory;
    }

    internal sealed class PackageListXmlFileInvoker
    {
        internal static readonly PackageListXmlFileInvoker rootCategory;
    }

    internal sealed class PackageLoader
    {
        /// <summary>
        /// Reflection sees this field as non-public: typeof(PackageLoader).GetField("rootCategory",
        /// BindingFlags.Static | BindingFlags.NonPublic) finds it, and its IsInitOnly is true
        /// because it is readonly.
        /// </summary>
        protected internal static readonly PackageLoader rootCategory;
    }

    internal sealed class PackageLoaderDirectorySerializer
    {
        internal static readonly PackageLoaderDirectorySerializer rootCategory;
    }

    internal sealed class PackageLoaderXmlFileInvoker
    {
        internal static readonly PackageLoaderXmlFileInvoker rootCategory;
    }

    internal sealed class PackageManager
    {
        internal static readonly PackageManager rootCategory;
    }

    internal sealed class PackageManagerXmlFileInvoker
    {
        internal static readonly PackageManagerXmlFileInvoker rootCategory;
    }

    internal sealed class PackageOptions
    {
        internal static readonly PackageOptions rootCategory;
    }

    internal sealed class PackageOptionsDirectorySerializer
    {
        internal static readonly PackageOptionsDirectorySerializer rootCategory;
    }

    internal sealed class PackageOptionsXmlFileInvoker
    {
        internal static readonly PackageOptionsXmlFileInvoker rootCategory;
    }

    internal sealed class PackageProvider
    {
        protected internal static readonly PackageProvider rootCategory;
    }

    internal sealed class PackageProviderXmlFileInvoker
    {
        protected internal static readonly PackageProviderXmlFileInvoker rootCategory;
    }

    internal sealed class PackageQueue
    {
        /// <summary>
        /// lock (PackageQueue.rootCategory) throws ArgumentNullException, since the field is null
        /// and a lock needs an object.
        /// </summary>
        protected internal static readonly PackageQueue rootCategory;
    }

    internal sealed class PackageQueueDirectorySerializer
    {
        protected internal static readonly PackageQueueDirectorySerializer rootCategory;
    }

    internal sealed class PackageQueueXmlFileInvoker
    {
        protected internal static readonly PackageQueueXmlFileInvoker rootCategory;
    }

    internal sealed class PackageResolver
    {
        internal static readonly PackageResolver rootCategory;
    }

    internal sealed class PackageResolverXmlFileInvoker
    {
        protected internal static readonly PackageResolverXmlFileInvoker rootCategory;
    }

    internal sealed class PackageScope
    {
        protected internal static readonly PackageScope rootCategory;
    }

    internal sealed class PackageScopeXmlFileInvoker
    {
        internal static readonly PackageScopeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Being sealed, PackageSerializer cannot serve as a base class; a declaration such as class X
    /// : PackageSerializer does not compile.
    /// </summary>
    internal sealed class PackageSerializer
    {
        internal static readonly PackageSerializer rootCategory;
    }

    internal sealed class PackageSerializerDirectorySerializer
    {
        internal static readonly PackageSerializerDirectorySerializer rootCategory;
    }

    internal sealed class PackageSerializerXmlFileInvoker
    {
        internal static readonly PackageSerializerXmlFileInvoker rootCategory;
    }

    internal sealed class PackageService
    {
        protected internal static readonly PackageService rootCategory;
    }

    internal sealed class PackageServiceDirectorySerializer
    {
        internal static readonly PackageServiceDirectorySerializer rootCategory;
    }

    internal sealed class PackageServiceXmlFileInvoker
    {
        internal static readonly PackageServiceXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// PackageSet.rootCategory ?? new PackageSet() builds a fresh instance on every evaluation,
    /// because the left side stays null and the result is stored nowhere.
    /// </summary>
    internal sealed class PackageSet
    {
        internal static readonly PackageSet rootCategory;
    }

    internal sealed class PackageSetDirectorySerializer
    {
        internal static readonly PackageSetDirectorySerializer rootCategory;
    }

    internal sealed class PackageSetXmlFileInvoker
    {
        protected internal static readonly PackageSetXmlFileInvoker rootCategory;
    }

    internal sealed class PackageSettings
    {
        internal static readonly PackageSettings rootCategory;
    }

    internal sealed class PackageSettingsDirectorySerializer
    {
        protected internal static readonly PackageSettingsDirectorySerializer rootCategory;
    }

    internal sealed class PackageSettingsXmlFileInvoker
    {
        protected internal static readonly PackageSettingsXmlFileInvoker rootCategory;
    }

    internal sealed class PackageSite
    {
        internal static readonly PackageSite rootCategory;
    }

    internal sealed class PackageSiteDirectorySerializer
    {
        protected internal static readonly PackageSiteDirectorySerializer rootCategory;
    }

    internal sealed class PackageSiteXmlFileInvoker
    {
        internal static readonly PackageSiteXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Members run from 1 to 4 with none at zero, so default(PackageStack), as found in a fresh
    /// field or array element, is an unnamed value: Enum.IsDefined returns false for it and
    /// ToString() gives "0". The uint base lets any 32-bit unsigned value be cast in, so
    /// (PackageStack)7u is legal but also unnamed.
    /// </summary>
    internal enum PackageStack : uint
    {
        All = 1u,
        /// <summary>
        /// None is 2, not 0, so default(PackageStack) != PackageStack.None; test for None by name
        /// rather than by comparing with zero.
        /// </summary>
        None = 2u,
        /// <summary>
        /// The values are sequential rather than powers of two, and the enum has no Flags
        /// attribute, so combining members with | lands on another member: All | None is 1 | 2 = 3,
        /// which equals NoBad.
        /// </summary>
        NoBad = 3u,
        /// <summary>
        /// Comparisons use the underlying numbers, so NoGood &gt; NoBad is true (4 &gt; 3), and
        /// Enum.GetValues lists the members as All, None, NoBad, NoGood.
        /// </summary>
        NoGood = 4u
    }

    internal sealed class PackageStackDirectorySerializer
    {
        protected internal static readonly PackageStackDirectorySerializer rootCategory;
    }

    internal sealed class PackageStackXmlFileInvoker
    {
        protected internal static readonly PackageStackXmlFileInvoker rootCategory;
    }

    internal sealed class PackageStream
    {
        /// <summary>
        /// With no static constructor, the runtime may run PackageStream's type initialization at
        /// any point before the first static field access; an explicit static constructor would
        /// make it run exactly at first use instead.
        /// </summary>
        protected internal static readonly PackageStream rootCategory;
    }

    internal sealed class PackageStreamDirectorySerializer
    {
        internal static readonly PackageStreamDirectorySerializer rootCategory;
    }

    internal sealed class PackageStreamXmlFileInvoker
    {
        protected internal static readonly PackageStreamXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// A Dictionary&lt;PackageTable, T&gt; rejects PackageTable.rootCategory as a key with
    /// ArgumentNullException, since the field is null.
    /// </summary>
    internal sealed class PackageTable
    {
        internal static readonly PackageTable rootCategory;
    }

    internal sealed class PackageTableDirectorySerializer
    {
        protected internal static readonly PackageTableDirectorySerializer rootCategory;
    }

    internal sealed class PackageTableXmlFileInvoker
    {
        internal static readonly PackageTableXmlFileInvoker rootCategory;
    }

    internal sealed class PackageTokenDirectorySerializer
    {
        protected internal static readonly PackageTokenDirectorySerializer rootCategory;
    }

    internal sealed class PackageTokenXmlFileInvoker
    {
        internal static readonly PackageTokenXmlFileInvoker rootCategory;
    }

    internal sealed class PackageTreeDirectorySerializer
    {
        protected internal static readonly PackageTreeDirectorySerializer rootCategory;
    }

    internal sealed class PackageTreeXmlFileInvoker
    {
        protected internal static readonly PackageTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// new PackageType().ToString() returns "PrideZa.SMember.PackageType", because the class
    /// inherits object's ToString and does not override it.
    /// </summary>
    internal sealed class PackageType
    {
        internal static readonly PackageType rootCategory;
    }

    internal sealed class PackageTypeDirectorySerializer
    {
        protected internal static readonly PackageTypeDirectorySerializer rootCategory;
    }

    internal sealed class PackageTypeXmlFileInvoker
    {
        protected internal static readonly PackageTypeXmlFileInvoker rootCategory;
    }

    internal sealed class PackageXmlFileInvoker
    {
        /// <summary>
        /// using static PrideZa.SMember.PackageXmlFileInvoker brings rootCategory into scope by its
        /// bare name; importing two of these classes that way makes rootCategory ambiguous, since
        /// every class here names its field the same.
        /// </summary>
        protected internal static readonly PackageXmlFileInvoker rootCategory;
    }
}
