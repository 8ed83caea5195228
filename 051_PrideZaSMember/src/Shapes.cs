namespace PrideZa.SMember
{
    /// <summary>
    /// Represents the template tree.
    /// </summary>
    internal sealed class TemplateTree
    {
        /// <summary>
        /// Gets the root category of the template tree.
        /// </summary>
        internal static readonly TemplateTree rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the template tree directory.
    /// </summary>
    internal sealed class TemplateTreeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the template tree directory serializer.
        /// </summary>
        protected internal static readonly TemplateTreeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for the template tree.
    /// </summary>
    internal sealed class TemplateTreeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the template tree XML file invoker.
        /// </summary>
        internal static readonly TemplateTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the template type.
    /// </summary>
    internal sealed class TemplateType
    {
        /// <summary>
        /// Gets the root category of the template type.
        /// </summary>
        protected internal static readonly TemplateType rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for the template type.
    /// </summary>
    internal sealed class TemplateTypeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the template type XML file invoker.
        /// </summary>
        protected internal static readonly TemplateTypeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for templates.
    /// </summary>
    internal sealed class TemplateXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the template XML file invoker.
        /// </summary>
        protected internal static readonly TemplateXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a text file.
    /// </summary>
    internal sealed class TextFile
    {
        /// <summary>
        /// Gets the root category of the text file.
        /// </summary>
        protected internal static readonly TextFile rootCategory;
    }

    /// <summary>
    /// Represents an attribute for a text file.
    /// </summary>
    internal sealed class TextFileAttribute
    {
        /// <summary>
        /// Gets the root category of the text file attribute.
        /// </summary>
        protected internal static readonly TextFileAttribute rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file attributes.
    /// </summary>
    internal sealed class TextFileAttributeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file attribute XML file invoker.
        /// </summary>
        protected internal static readonly TextFileAttributeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a collection of text files.
    /// </summary>
    internal sealed class TextFileCollection
    {
        /// <summary>
        /// Gets the root category of the text file collection.
        /// </summary>
        internal static readonly TextFileCollection rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file collection directory.
    /// </summary>
    internal sealed class TextFileCollectionDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file collection directory serializer.
        /// </summary>
        internal static readonly TextFileCollectionDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file collections.
    /// </summary>
    internal sealed class TextFileCollectionXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file collection XML file invoker.
        /// </summary>
        protected internal static readonly TextFileCollectionXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the context of a text file.
    /// </summary>
    internal sealed class TextFileContext
    {
        /// <summary>
        /// Gets the root category of the text file context.
        /// </summary>
        internal static readonly TextFileContext rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file context directory.
    /// </summary>
    internal sealed class TextFileContextDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file context directory serializer.
        /// </summary>
        protected internal static readonly TextFileContextDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file contexts.
    /// </summary>
    internal sealed class TextFileContextXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file context XML file invoker.
        /// </summary>
        internal static readonly TextFileContextXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a converter for text files.
    /// </summary>
    internal sealed class TextFileConverter
    {
        /// <summary>
        /// Gets the root category of the text file converter.
        /// </summary>
        protected internal static readonly TextFileConverter rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file converter directory.
    /// </summary>
    internal sealed class TextFileConverterDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file converter directory serializer.
        /// </summary>
        protected internal static readonly TextFileConverterDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file converters.
    /// </summary>
    internal sealed class TextFileConverterXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file converter XML file invoker.
        /// </summary>
        internal static readonly TextFileConverterXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a designer for text files.
    /// </summary>
    internal sealed class TextFileDesigner
    {
        /// <summary>
        /// Gets the root category of the text file designer.
        /// </summary>
        protected internal static readonly TextFileDesigner rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file designers.
    /// </summary>
    internal sealed class TextFileDesignerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file designer XML file invoker.
        /// </summary>
        protected internal static readonly TextFileDesignerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a dictionary of text files.
    /// </summary>
    internal sealed class TextFileDictionary
    {
        /// <summary>
        /// Gets the root category of the text file dictionary.
        /// </summary>
        internal static readonly TextFileDictionary rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file dictionary directory.
    /// </summary>
    internal sealed class TextFileDictionaryDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file dictionary directory serializer.
        /// </summary>
        internal static readonly TextFileDictionaryDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file dictionaries.
    /// </summary>
    internal sealed class TextFileDictionaryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file dictionary XML file invoker.
        /// </summary>
        protected internal static readonly TextFileDictionaryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents an editor for text files.
    /// </summary>
    internal sealed class TextFileEditor
    {
        /// <summary>
        /// Gets the root category of the text file editor.
        /// </summary>
        internal static readonly TextFileEditor rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file editor directory.
    /// </summary>
    internal sealed class TextFileEditorDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file editor directory serializer.
        /// </summary>
        internal static readonly TextFileEditorDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file editors.
    /// </summary>
    internal sealed class TextFileEditorXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file editor XML file invoker.
        /// </summary>
        protected internal static readonly TextFileEditorXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents event arguments for text files.
    /// </summary>
    internal sealed class TextFileEventArgs
    {
        /// <summary>
        /// Gets the root category of the text file event arguments.
        /// </summary>
        protected internal static readonly TextFileEventArgs rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file event arguments directory.
    /// </summary>
    internal sealed class TextFileEventArgsDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file event arguments directory serializer.
        /// </summary>
        internal static readonly TextFileEventArgsDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file event arguments.
    /// </summary>
    internal sealed class TextFileEventArgsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file event arguments XML file invoker.
        /// </summary>
        internal static readonly TextFileEventArgsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a factory for creating text files.
    /// </summary>
    internal sealed class TextFileFactory
    {
        /// <summary>
        /// Gets the root category of the text file factory.
        /// </summary>
        protected internal static readonly TextFileFactory rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file factory directory.
    /// </summary>
    internal sealed class TextFileFactoryDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file factory directory serializer.
        /// </summary>
        protected internal static readonly TextFileFactoryDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file factories.
    /// </summary>
    internal sealed class TextFileFactoryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file factory XML file invoker.
        /// </summary>
        protected internal static readonly TextFileFactoryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a helper for working with text files.
    /// </summary>
    internal sealed class TextFileHelper
    {
        /// <summary>
        /// Gets the root category of the text file helper.
        /// </summary>
        protected internal static readonly TextFileHelper rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file helper directory.
    /// </summary>
    internal sealed class TextFileHelperDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file helper directory serializer.
        /// </summary>
        protected internal static readonly TextFileHelperDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file helpers.
    /// </summary>
    internal sealed class TextFileHelperXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file helper XML file invoker.
        /// </summary>
        internal static readonly TextFileHelperXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents information about a text file.
    /// </summary>
    internal sealed class TextFileInfo
    {
        /// <summary>
        /// Gets the root category of the text file information.
        /// </summary>
        protected internal static readonly TextFileInfo rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file information directory.
    /// </summary>
    internal sealed class TextFileInfoDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file information directory serializer.
        /// </summary>
        protected internal static readonly TextFileInfoDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file information.
    /// </summary>
    internal sealed class TextFileInfoXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file information XML file invoker.
        /// </summary>
        internal static readonly TextFileInfoXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents an invoker for text files.
    /// </summary>
    internal sealed class TextFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file invoker.
        /// </summary>
        internal static readonly TextFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file invokers.
    /// </summary>
    internal sealed class TextFileInvokerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file invoker XML file invoker.
        /// </summary>
        protected internal static readonly TextFileInvokerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a layout for text files.
    /// </summary>
    internal sealed class TextFileLayout
    {
        /// <summary>
        /// Gets the root category of the text file layout.
        /// </summary>
        protected internal static readonly TextFileLayout rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file layout directory.
    /// </summary>
    internal sealed class TextFileLayoutDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file layout directory serializer.
        /// </summary>
        internal static readonly TextFileLayoutDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file layouts.
    /// </summary>
    internal sealed class TextFileLayoutXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file layout XML file invoker.
        /// </summary>
        internal static readonly TextFileLayoutXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a list of text files.
    /// </summary>
    internal sealed class TextFileList
    {
        /// <summary>
        /// Gets the root category of the text file list.
        /// </summary>
        internal static readonly TextFileList rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file lists.
    /// </summary>
    internal sealed class TextFileListXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file list XML file invoker.
        /// </summary>
        protected internal static readonly TextFileListXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a loader for text files.
    /// </summary>
    internal sealed class TextFileLoader
    {
        /// <summary>
        /// Gets the root category of the text file loader.
        /// </summary>
        internal static readonly TextFileLoader rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file loader directory.
    /// </summary>
    internal sealed class TextFileLoaderDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file loader directory serializer.
        /// </summary>
        protected internal static readonly TextFileLoaderDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file loaders.
    /// </summary>
    internal sealed class TextFileLoaderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file loader XML file invoker.
        /// </summary>
        protected internal static readonly TextFileLoaderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a manager for text files.
    /// </summary>
    internal sealed class TextFileManager
    {
        /// <summary>
        /// Gets the root category of the text file manager.
        /// </summary>
        internal static readonly TextFileManager rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file manager directory.
    /// </summary>
    internal sealed class TextFileManagerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file manager directory serializer.
        /// </summary>
        protected internal static readonly TextFileManagerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file managers.
    /// </summary>
    internal sealed class TextFileManagerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file manager XML file invoker.
        /// </summary>
        internal static readonly TextFileManagerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the options for text files.
    /// </summary>
    internal sealed class TextFileOptions
    {
        /// <summary>
        /// Gets the root category of the text file options.
        /// </summary>
        internal static readonly TextFileOptions rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file options.
    /// </summary>
    internal sealed class TextFileOptionsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file options XML file invoker.
        /// </summary>
        internal static readonly TextFileOptionsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a provider for text files.
    /// </summary>
    internal sealed class TextFileProvider
    {
        /// <summary>
        /// Gets the root category of the text file provider.
        /// </summary>
        internal static readonly TextFileProvider rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file provider directory.
    /// </summary>
    internal sealed class TextFileProviderDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file provider directory serializer.
        /// </summary>
        protected internal static readonly TextFileProviderDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file providers.
    /// </summary>
    internal sealed class TextFileProviderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file provider XML file invoker.
        /// </summary>
        internal static readonly TextFileProviderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a queue for text files.
    /// </summary>
    internal sealed class TextFileQueue
    {
        /// <summary>
        /// Gets the root category of the text file queue.
        /// </summary>
        internal static readonly TextFileQueue rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file queue directory.
    /// </summary>
    internal sealed class TextFileQueueDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file queue directory serializer.
        /// </summary>
        internal static readonly TextFileQueueDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file queues.
    /// </summary>
    internal sealed class TextFileQueueXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file queue XML file invoker.
        /// </summary>
        protected internal static readonly TextFileQueueXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a resolver for text files.
    /// </summary>
    internal sealed class TextFileResolver
    {
        /// <summary>
        /// Gets the root category of the text file resolver.
        /// </summary>
        protected internal static readonly TextFileResolver rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file resolvers.
    /// </summary>
    internal sealed class TextFileResolverXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file resolver XML file invoker.
        /// </summary>
        protected internal static readonly TextFileResolverXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the scope of a text file.
    /// </summary>
    internal sealed class TextFileScope
    {
        /// <summary>
        /// Gets the root category of the text file scope.
        /// </summary>
        internal static readonly TextFileScope rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file scope directory.
    /// </summary>
    internal sealed class TextFileScopeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file scope directory serializer.
        /// </summary>
        protected internal static readonly TextFileScopeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file scopes.
    /// </summary>
    internal sealed class TextFileScopeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file scope XML file invoker.
        /// </summary>
        internal static readonly TextFileScopeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a serializer for text files.
    /// </summary>
    internal sealed class TextFileSerializer
    {
        /// <summary>
        /// Gets the root category of the text file serializer.
        /// </summary>
        protected internal static readonly TextFileSerializer rootCategory;
    }


    /// <summary>
    /// Represents the serializer for the text file serializer directory.
    /// </summary>
    internal sealed class TextFileSerializerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file serializer directory serializer.
        /// </summary>
        protected internal static readonly TextFileSerializerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file serializers.
    /// </summary>
    internal sealed class TextFileSerializerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file serializer XML file invoker.
        /// </summary>
        internal static readonly TextFileSerializerXmlFileInvoker rootCategory;
    }

	 /// <summary>
    /// Represents a service for text files.
    /// </summary>
    internal sealed class TextFileService
    {
        /// <summary>
        /// Gets the root category of the text file service.
        /// </summary>
        protected internal static readonly TextFileService rootCategory;

        /// <summary>
        /// Gets the font enabled state of the text file service.
        /// </summary>
        internal static readonly TextFileService fontEnabled;
    }

    /// <summary>
    /// Represents the serializer for the text file service directory.
    /// </summary>
    internal sealed class TextFileServiceDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file service directory serializer.
        /// </summary>
        protected internal static readonly TextFileServiceDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file services.
    /// </summary>
    internal sealed class TextFileServiceXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file service XML file invoker.
        /// </summary>
        protected internal static readonly TextFileServiceXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a set of text files.
    /// </summary>
    internal sealed class TextFileSet
    {
        /// <summary>
        /// Gets the root category of the text file set.
        /// </summary>
        protected internal static readonly TextFileSet rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file set directory.
    /// </summary>
    internal sealed class TextFileSetDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file set directory serializer.
        /// </summary>
        protected internal static readonly TextFileSetDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file sets.
    /// </summary>
    internal sealed class TextFileSetXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file set XML file invoker.
        /// </summary>
        protected internal static readonly TextFileSetXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the settings for text files.
    /// </summary>
    internal sealed class TextFileSettings
    {
        /// <summary>
        /// Gets the root category of the text file settings.
        /// </summary>
        protected internal static readonly TextFileSettings rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file settings directory.
    /// </summary>
    internal sealed class TextFileSettingsDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file settings directory serializer.
        /// </summary>
        protected internal static readonly TextFileSettingsDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file settings.
    /// </summary>
    internal sealed class TextFileSettingsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file settings XML file invoker.
        /// </summary>
        protected internal static readonly TextFileSettingsXmlFileInvoker rootCategory;
    }
	 /// <summary>
    /// Represents the site of a text file.
    /// </summary>
    internal sealed class TextFileSite
    {
        /// <summary>
        /// Gets the root category of the text file site.
        /// </summary>
        internal static readonly TextFileSite rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file site directory.
    /// </summary>
    internal sealed class TextFileSiteDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file site directory serializer.
        /// </summary>
        protected internal static readonly TextFileSiteDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file sites.
    /// </summary>
    internal sealed class TextFileSiteXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file site XML file invoker.
        /// </summary>
        protected internal static readonly TextFileSiteXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a stack of text files.
    /// </summary>
    internal sealed class TextFileStack
    {
        /// <summary>
        /// Gets the root category of the text file stack.
        /// </summary>
        protected internal static readonly TextFileStack rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file stacks.
    /// </summary>
    internal sealed class TextFileStackXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file stack XML file invoker.
        /// </summary>
        protected internal static readonly TextFileStackXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a stream of text files.
    /// </summary>
    internal sealed class TextFileStream
    {
        /// <summary>
        /// Gets the root category of the text file stream.
        /// </summary>
        protected internal static readonly TextFileStream rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file stream directory.
    /// </summary>
    internal sealed class TextFileStreamDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file stream directory serializer.
        /// </summary>
        internal static readonly TextFileStreamDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file streams.
    /// </summary>
    internal sealed class TextFileStreamXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file stream XML file invoker.
        /// </summary>
        protected internal static readonly TextFileStreamXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a table of text files.
    /// </summary>
    internal sealed class TextFileTable
    {
        /// <summary>
        /// Gets the root category of the text file table.
        /// </summary>
        protected internal static readonly TextFileTable rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file table directory.
    /// </summary>
    internal sealed class TextFileTableDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file table directory serializer.
        /// </summary>
        protected internal static readonly TextFileTableDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file tables.
    /// </summary>
    internal sealed class TextFileTableXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file table XML file invoker.
        /// </summary>
        protected internal static readonly TextFileTableXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a token for a text file.
    /// </summary>
    internal sealed class TextFileToken
    {
        /// <summary>
        /// Gets the root category of the text file token.
        /// </summary>
        internal static readonly TextFileToken rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file tokens.
    /// </summary>
    internal sealed class TextFileTokenXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file token XML file invoker.
        /// </summary>
        internal static readonly TextFileTokenXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a tree of text files.
    /// </summary>
    internal sealed class TextFileTree
    {
        /// <summary>
        /// Gets the root category of the text file tree.
        /// </summary>
        protected internal static readonly TextFileTree rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file trees.
    /// </summary>
    internal sealed class TextFileTreeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file tree XML file invoker.
        /// </summary>
        protected internal static readonly TextFileTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the type of a text file.
    /// </summary>
    internal sealed class TextFileType
    {
        /// <summary>
        /// Gets the root category of the text file type.
        /// </summary>
        internal static readonly TextFileType rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the text file type directory.
    /// </summary>
    internal sealed class TextFileTypeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the text file type directory serializer.
        /// </summary>
        protected internal static readonly TextFileTypeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text file types.
    /// </summary>
    internal sealed class TextFileTypeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file type XML file invoker.
        /// </summary>
        internal static readonly TextFileTypeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for text files.
    /// </summary>
    internal sealed class TextFileXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the text file XML file invoker.
        /// </summary>
        protected internal static readonly TextFileXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a toolbar.
    /// </summary>
    internal sealed class Toolbar
    {
        /// <summary>
        /// Gets the root category of the toolbar.
        /// </summary>
        internal static readonly Toolbar rootCategory;
    }

    /// <summary>
    /// Represents an attribute for a toolbar.
    /// </summary>
    internal sealed class ToolbarAttribute
    {
        /// <summary>
        /// Gets the root category of the toolbar attribute.
        /// </summary>
        internal static readonly ToolbarAttribute rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar attributes.
    /// </summary>
    internal sealed class ToolbarAttributeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar attribute XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarAttributeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a collection of toolbars.
    /// </summary>
    internal sealed class ToolbarCollection
    {
        /// <summary>
        /// Gets the root category of the toolbar collection.
        /// </summary>
        internal static readonly ToolbarCollection rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar collection directory.
    /// </summary>
    internal sealed class ToolbarCollectionDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar collection directory serializer.
        /// </summary>
        protected internal static readonly ToolbarCollectionDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar collections.
    /// </summary>
    internal sealed class ToolbarCollectionXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar collection XML file invoker.
        /// </summary>
        internal static readonly ToolbarCollectionXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the context of a toolbar.
    /// </summary>
    internal sealed class ToolbarContext
    {
        /// <summary>
        /// Gets the root category of the toolbar context.
        /// </summary>
        protected internal static readonly ToolbarContext rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar context directory.
    /// </summary>
    internal sealed class ToolbarContextDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar context directory serializer.
        /// </summary>
        internal static readonly ToolbarContextDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar contexts.
    /// </summary>
    internal sealed class ToolbarContextXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar context XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarContextXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a converter for toolbars.
    /// </summary>
    internal sealed class ToolbarConverter
    {
        /// <summary>
        /// Gets the root category of the toolbar converter.
        /// </summary>
        internal static readonly ToolbarConverter rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar converters.
    /// </summary>
    internal sealed class ToolbarConverterXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar converter XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarConverterXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar designer directory.
    /// </summary>
    internal sealed class ToolbarDesignerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar designer directory serializer.
        /// </summary>
        protected internal static readonly ToolbarDesignerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar designers.
    /// </summary>
    internal sealed class ToolbarDesignerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar designer XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarDesignerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a dictionary of toolbars.
    /// </summary>
    internal sealed class ToolbarDictionary
    {
        /// <summary>
        /// Gets the root category of the toolbar dictionary.
        /// </summary>
        internal static readonly ToolbarDictionary rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar dictionary directory.
    /// </summary>
    internal sealed class ToolbarDictionaryDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar dictionary directory serializer.
        /// </summary>
        protected internal static readonly ToolbarDictionaryDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar dictionaries.
    /// </summary>
    internal sealed class ToolbarDictionaryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar dictionary XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarDictionaryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar directory.
    /// </summary>
    internal sealed class ToolbarDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar directory serializer.
        /// </summary>
        protected internal static readonly ToolbarDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents an editor for toolbars.
    /// </summary>
    internal sealed class ToolbarEditor
    {
        /// <summary>
        /// Gets the root category of the toolbar editor.
        /// </summary>
        protected internal static readonly ToolbarEditor rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar editor directory.
    /// </summary>
    internal sealed class ToolbarEditorDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar editor directory serializer.
        /// </summary>
        protected internal static readonly ToolbarEditorDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar editors.
    /// </summary>
    internal sealed class ToolbarEditorXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar editor XML file invoker.
        /// </summary>
        internal static readonly ToolbarEditorXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents event arguments for toolbars.
    /// </summary>
    internal sealed class ToolbarEventArgs
    {
        /// <summary>
        /// Gets the root category of the toolbar event arguments.
        /// </summary>
        protected internal static readonly ToolbarEventArgs rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar event arguments directory.
    /// </summary>
    internal sealed class ToolbarEventArgsDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar event arguments directory serializer.
        /// </summary>
        internal static readonly ToolbarEventArgsDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar event arguments.
    /// </summary>
    internal sealed class ToolbarEventArgsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar event arguments XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarEventArgsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a factory for creating toolbars.
    /// </summary>
    internal sealed class ToolbarFactory
    {
        /// <summary>
        /// Gets the root category of the toolbar factory.
        /// </summary>
        internal static readonly ToolbarFactory rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar factory directory.
    /// </summary>
    internal sealed class ToolbarFactoryDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar factory directory serializer.
        /// </summary>
        internal static readonly ToolbarFactoryDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar factories.
    /// </summary>
    internal sealed class ToolbarFactoryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar factory XML file invoker.
        /// </summary>
        internal static readonly ToolbarFactoryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a helper for working with toolbars.
    /// </summary>
    internal sealed class ToolbarHelper
    {
        /// <summary>
        /// Gets the root category of the toolbar helper.
        /// </summary>
        internal static readonly ToolbarHelper rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar helper directory.
    /// </summary>
    internal sealed class ToolbarHelperDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar helper directory serializer.
        /// </summary>
        protected internal static readonly ToolbarHelperDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar helpers.
    /// </summary>
    internal sealed class ToolbarHelperXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar helper XML file invoker.
        /// </summary>
        internal static readonly ToolbarHelperXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents information about a toolbar.
    /// </summary>
    internal sealed class ToolbarInfo
    {
        /// <summary>
        /// Gets the root category of the toolbar information.
        /// </summary>
        protected internal static readonly ToolbarInfo rootCategory;

        /// <summary>
        /// Gets the font enabled state of the toolbar information.
        /// </summary>
        internal static readonly ToolbarInfo fontEnabled;
    }

    /// <summary>
    /// Represents the serializer for the toolbar information directory.
    /// </summary>
    internal sealed class ToolbarInfoDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar information directory serializer.
        /// </summary>
        protected internal static readonly ToolbarInfoDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar information.
    /// </summary>
    internal sealed class ToolbarInfoXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar information XML file invoker.
        /// </summary>
        internal static readonly ToolbarInfoXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents an invoker for toolbars.
    /// </summary>
    internal sealed class ToolbarInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar invoker.
        /// </summary>
        protected internal static readonly ToolbarInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar invoker directory.
    /// </summary>
    internal sealed class ToolbarInvokerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar invoker directory serializer.
        /// </summary>
        protected internal static readonly ToolbarInvokerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar invokers.
    /// </summary>
    internal sealed class ToolbarInvokerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar invoker XML file invoker.
        /// </summary>
        internal static readonly ToolbarInvokerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a layout for toolbars.
    /// </summary>
    internal sealed class ToolbarLayout
    {
        /// <summary>
        /// Gets the root category of the toolbar layout.
        /// </summary>
        internal static readonly ToolbarLayout rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar layout directory.
    /// </summary>
    internal sealed class ToolbarLayoutDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar layout directory serializer.
        /// </summary>
        protected internal static readonly ToolbarLayoutDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar layouts.
    /// </summary>
    internal sealed class ToolbarLayoutXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar layout XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarLayoutXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a list of toolbars.
    /// </summary>
    internal sealed class ToolbarList
    {
        /// <summary>
        /// Gets the root category of the toolbar list.
        /// </summary>
        protected internal static readonly ToolbarList rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar list directory.
    /// </summary>
    internal sealed class ToolbarListDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar list directory serializer.
        /// </summary>
        internal static readonly ToolbarListDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar lists.
    /// </summary>
    internal sealed class ToolbarListXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar list XML file invoker.
        /// </summary>
        internal static readonly ToolbarListXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a loader for toolbars.
    /// </summary>
    internal sealed class ToolbarLoader
    {
        /// <summary>
        /// Gets the root category of the toolbar loader.
        /// </summary>
        protected internal static readonly ToolbarLoader rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar loaders.
    /// </summary>
    internal sealed class ToolbarLoaderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar loader XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarLoaderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar manager directory.
    /// </summary>
    internal sealed class ToolbarManagerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar manager directory serializer.
        /// </summary>
        internal static readonly ToolbarManagerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar managers.
    /// </summary>
    internal sealed class ToolbarManagerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar manager XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarManagerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the options for toolbars.
    /// </summary>
    internal sealed class ToolbarOptions
    {
        /// <summary>
        /// Gets the root category of the toolbar options.
        /// </summary>
        protected internal static readonly ToolbarOptions rootCategory;

        /// <summary>
        /// Gets the font enabled state of the toolbar options.
        /// </summary>
        internal static readonly ToolbarOptions fontEnabled;
    }

    /// <summary>
    /// Represents the serializer for the toolbar options directory.
    /// </summary>
    internal sealed class ToolbarOptionsDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar options directory serializer.
        /// </summary>
        internal static readonly ToolbarOptionsDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar options.
    /// </summary>
    internal sealed class ToolbarOptionsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar options XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarOptionsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a provider for toolbars.
    /// </summary>
    internal sealed class ToolbarProvider
    {
        /// <summary>
        /// Gets the root category of the toolbar provider.
        /// </summary>
        protected internal static readonly ToolbarProvider rootCategory;

        /// <summary>
        /// Gets the font enabled state of the toolbar provider.
        /// </summary>
        internal static readonly ToolbarProvider fontEnabled;
    }

    /// <summary>
    /// Represents the serializer for the toolbar provider directory.
    /// </summary>
    internal sealed class ToolbarProviderDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar provider directory serializer.
        /// </summary>
        protected internal static readonly ToolbarProviderDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar providers.
    /// </summary>
    internal sealed class ToolbarProviderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar provider XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarProviderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a queue for toolbars.
    /// </summary>
    internal sealed class ToolbarQueue
    {
        /// <summary>
        /// Gets the root category of the toolbar queue.
        /// </summary>
        internal static readonly ToolbarQueue rootCategory;

        /// <summary>
        /// Gets the font enabled state of the toolbar queue.
        /// </summary>
        protected internal static readonly ToolbarQueue fontEnabled;
    }

    /// <summary>
    /// Represents the serializer for the toolbar queue directory.
    /// </summary>
    internal sealed class ToolbarQueueDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar queue directory serializer.
        /// </summary>
        protected internal static readonly ToolbarQueueDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar queues.
    /// </summary>
    internal sealed class ToolbarQueueXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar queue XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarQueueXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a resolver for toolbars.
    /// </summary>
    internal sealed class ToolbarResolver
    {
        /// <summary>
        /// Gets the root category of the toolbar resolver.
        /// </summary>
        internal static readonly ToolbarResolver rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar resolver directory.
    /// </summary>
    internal sealed class ToolbarResolverDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar resolver directory serializer.
        /// </summary>
        protected internal static readonly ToolbarResolverDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar resolvers.
    /// </summary>
    internal sealed class ToolbarResolverXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar resolver XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarResolverXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the scope of a toolbar.
    /// </summary>
    internal sealed class ToolbarScope
    {
        /// <summary>
        /// Gets the root category of the toolbar scope.
        /// </summary>
        protected internal static readonly ToolbarScope rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar scope directory.
    /// </summary>
    internal sealed class ToolbarScopeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar scope directory serializer.
        /// </summary>
        internal static readonly ToolbarScopeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar scopes.
    /// </summary>
    internal sealed class ToolbarScopeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar scope XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarScopeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar serializer directory.
    /// </summary>
    internal sealed class ToolbarSerializerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar serializer directory serializer.
        /// </summary>
        internal static readonly ToolbarSerializerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar serializers.
    /// </summary>
    internal sealed class ToolbarSerializerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar serializer XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarSerializerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a service for toolbars.
    /// </summary>
    internal sealed class ToolbarService
    {
        /// <summary>
        /// Gets the root category of the toolbar service.
        /// </summary>
        protected internal static readonly ToolbarService rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar service directory.
    /// </summary>
    internal sealed class ToolbarServiceDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar service directory serializer.
        /// </summary>
        internal static readonly ToolbarServiceDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar services.
    /// </summary>
    internal sealed class ToolbarServiceXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar service XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarServiceXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a set of toolbars.
    /// </summary>
    internal sealed class ToolbarSet
    {
        /// <summary>
        /// Gets the root category of the toolbar set.
        /// </summary>
        protected internal static readonly ToolbarSet rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar set directory.
    /// </summary>
    internal sealed class ToolbarSetDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar set directory serializer.
        /// </summary>
        protected internal static readonly ToolbarSetDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar sets.
    /// </summary>
    internal sealed class ToolbarSetXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar set XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarSetXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the settings for toolbars.
    /// </summary>
    internal sealed class ToolbarSettings
    {
        /// <summary>
        /// Gets the root category of the toolbar settings.
        /// </summary>
        internal static readonly ToolbarSettings rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar settings.
    /// </summary>
    internal sealed class ToolbarSettingsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar settings XML file invoker.
        /// </summary>
        internal static readonly ToolbarSettingsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the site of a toolbar.
    /// </summary>
    internal sealed class ToolbarSite
    {
        /// <summary>
        /// Gets the root category of the toolbar site.
        /// </summary>
        protected internal static readonly ToolbarSite rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar site directory.
    /// </summary>
    internal sealed class ToolbarSiteDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar site directory serializer.
        /// </summary>
        protected internal static readonly ToolbarSiteDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar sites.
    /// </summary>
    internal sealed class ToolbarSiteXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar site XML file invoker.
        /// </summary>
        internal static readonly ToolbarSiteXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a stack of toolbars.
    /// </summary>
    internal sealed class ToolbarStack
    {
        /// <summary>
        /// Gets the root category of the toolbar stack.
        /// </summary>
        protected internal static readonly ToolbarStack rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar stack directory.
    /// </summary>
    internal sealed class ToolbarStackDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar stack directory serializer.
        /// </summary>
        protected internal static readonly ToolbarStackDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar stacks.
    /// </summary>
    internal sealed class ToolbarStackXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar stack XML file invoker.
        /// </summary>
        internal static readonly ToolbarStackXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a stream of toolbars.
    /// </summary>
    internal sealed class ToolbarStream
    {
        /// <summary>
        /// Gets the root category of the toolbar stream.
        /// </summary>
        internal static readonly ToolbarStream rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar streams.
    /// </summary>
    internal sealed class ToolbarStreamXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar stream XML file invoker.
        /// </summary>
        protected internal static readonly ToolbarStreamXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a table of toolbars.
    /// </summary>
    internal sealed class ToolbarTable
    {
        /// <summary>
        /// Gets the root category of the toolbar table.
        /// </summary>
        protected internal static readonly ToolbarTable rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar table directory.
    /// </summary>
    internal sealed class ToolbarTableDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar table directory serializer.
        /// </summary>
        internal static readonly ToolbarTableDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar tables.
    /// </summary>
    internal sealed class ToolbarTableXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar table XML file invoker.
        /// </summary>
        internal static readonly ToolbarTableXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a token for a toolbar.
    /// </summary>
    internal sealed class ToolbarToken
    {
        /// <summary>
        /// Gets the root category of the toolbar token.
        /// </summary>
        internal static readonly ToolbarToken rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar token directory.
    /// </summary>
    internal sealed class ToolbarTokenDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar token directory serializer.
        /// </summary>
        internal static readonly ToolbarTokenDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar tokens.
    /// </summary>
    internal sealed class ToolbarTokenXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar token XML file invoker.
        /// </summary>
        internal static readonly ToolbarTokenXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a tree of toolbars.
    /// </summary>
    internal sealed class ToolbarTree
    {
        /// <summary>
        /// Gets the root category of the toolbar tree.
        /// </summary>
        internal static readonly ToolbarTree rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar tree directory.
    /// </summary>
    internal sealed class ToolbarTreeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar tree directory serializer.
        /// </summary>
        protected internal static readonly ToolbarTreeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar trees.
    /// </summary>
    internal sealed class ToolbarTreeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar tree XML file invoker.
        /// </summary>
        internal static readonly ToolbarTreeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbar type directory.
    /// </summary>
    internal sealed class ToolbarTypeDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbar type directory serializer.
        /// </summary>
        protected internal static readonly ToolbarTypeDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbar types.
    /// </summary>
    internal sealed class ToolbarTypeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar type XML file invoker.
        /// </summary>
        internal static readonly ToolbarTypeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbars.
    /// </summary>
    internal sealed class ToolbarXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbar XML file invoker.
        /// </summary>
        internal static readonly ToolbarXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a toolbox.
    /// </summary>
    internal sealed class Toolbox
    {
        /// <summary>
        /// Gets the root category of the toolbox.
        /// </summary>
        internal static readonly Toolbox rootCategory;
    }

    /// <summary>
    /// Represents an attribute for a toolbox.
    /// </summary>
    internal sealed class ToolboxAttribute
    {
        /// <summary>
        /// Gets the root category of the toolbox attribute.
        /// </summary>
        internal static readonly ToolboxAttribute rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox attributes.
    /// </summary>
    internal sealed class ToolboxAttributeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox attribute XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxAttributeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a collection of toolbox items.
    /// </summary>
    internal sealed class ToolboxCollection
    {
        /// <summary>
        /// Gets the root category of the toolbox collection.
        /// </summary>
        protected internal static readonly ToolboxCollection rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox collection directory.
    /// </summary>
    internal sealed class ToolboxCollectionDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox collection directory serializer.
        /// </summary>
        internal static readonly ToolboxCollectionDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox collections.
    /// </summary>
    internal sealed class ToolboxCollectionXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox collection XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxCollectionXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox context directory.
    /// </summary>
    internal sealed class ToolboxContextDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox context directory serializer.
        /// </summary>
        protected internal static readonly ToolboxContextDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox contexts.
    /// </summary>
    internal sealed class ToolboxContextXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox context XML file invoker.
        /// </summary>
        internal static readonly ToolboxContextXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a converter for toolbox items.
    /// </summary>
    internal sealed class ToolboxConverter
    {
        /// <summary>
        /// Gets the root category of the toolbox converter.
        /// </summary>
        internal static readonly ToolboxConverter rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox converters.
    /// </summary>
    internal sealed class ToolboxConverterXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox converter XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxConverterXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a designer for toolbox items.
    /// </summary>
    internal sealed class ToolboxDesigner
    {
        /// <summary>
        /// Gets the root category of the toolbox designer.
        /// </summary>
        protected internal static readonly ToolboxDesigner rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox designer directory.
    /// </summary>
    internal sealed class ToolboxDesignerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox designer directory serializer.
        /// </summary>
        internal static readonly ToolboxDesignerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox designers.
    /// </summary>
    internal sealed class ToolboxDesignerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox designer XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxDesignerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a dictionary of toolbox items.
    /// </summary>
    internal sealed class ToolboxDictionary
    {
        /// <summary>
        /// Gets the root category of the toolbox dictionary.
        /// </summary>
        internal static readonly ToolboxDictionary rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox dictionaries.
    /// </summary>
    internal sealed class ToolboxDictionaryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox dictionary XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxDictionaryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox directory.
    /// </summary>
    internal sealed class ToolboxDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox directory serializer.
        /// </summary>
        protected internal static readonly ToolboxDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents an editor for toolbox items.
    /// </summary>
    internal sealed class ToolboxEditor
    {
        /// <summary>
        /// Gets the root category of the toolbox editor.
        /// </summary>
        protected internal static readonly ToolboxEditor rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox editor directory.
    /// </summary>
    internal sealed class ToolboxEditorDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox editor directory serializer.
        /// </summary>
        protected internal static readonly ToolboxEditorDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox editors.
    /// </summary>
    internal sealed class ToolboxEditorXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox editor XML file invoker.
        /// </summary>
        internal static readonly ToolboxEditorXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents event arguments for toolbox items.
    /// </summary>
    internal sealed class ToolboxEventArgs
    {
        /// <summary>
        /// Gets the root category of the toolbox event arguments.
        /// </summary>
        protected internal static readonly ToolboxEventArgs rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox event arguments.
    /// </summary>
    internal sealed class ToolboxEventArgsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox event arguments XML file invoker.
        /// </summary>
        internal static readonly ToolboxEventArgsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a factory for creating toolbox items.
    /// </summary>
    internal sealed class ToolboxFactory
    {
        /// <summary>
        /// Gets the root category of the toolbox factory.
        /// </summary>
        internal static readonly ToolboxFactory rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox factory directory.
    /// </summary>
    internal sealed class ToolboxFactoryDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox factory directory serializer.
        /// </summary>
        protected internal static readonly ToolboxFactoryDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox factories.
    /// </summary>
    internal sealed class ToolboxFactoryXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox factory XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxFactoryXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a helper for working with toolbox items.
    /// </summary>
    internal sealed class ToolboxHelper
    {
        /// <summary>
        /// Gets the root category of the toolbox helper.
        /// </summary>
        protected internal static readonly ToolboxHelper rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox helper directory.
    /// </summary>
    internal sealed class ToolboxHelperDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox helper directory serializer.
        /// </summary>
        protected internal static readonly ToolboxHelperDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox helpers.
    /// </summary>
    internal sealed class ToolboxHelperXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox helper XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxHelperXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents information about a toolbox item.
    /// </summary>
    internal sealed class ToolboxInfo
    {
        /// <summary>
        /// Gets the root category of the toolbox information.
        /// </summary>
        internal static readonly ToolboxInfo rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox information directory.
    /// </summary>
    internal sealed class ToolboxInfoDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox information directory serializer.
        /// </summary>
        internal static readonly ToolboxInfoDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox information.
    /// </summary>
    internal sealed class ToolboxInfoXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox information XML file invoker.
        /// </summary>
        internal static readonly ToolboxInfoXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents an invoker for toolbox items.
    /// </summary>
    internal sealed class ToolboxInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox invoker.
        /// </summary>
        protected internal static readonly ToolboxInvoker rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox invoker directory.
    /// </summary>
    internal sealed class ToolboxInvokerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox invoker directory serializer.
        /// </summary>
        protected internal static readonly ToolboxInvokerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox invokers.
    /// </summary>
    internal sealed class ToolboxInvokerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox invoker XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxInvokerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a layout for toolbox items.
    /// </summary>
    internal sealed class ToolboxLayout
    {
        /// <summary>
        /// Gets the root category of the toolbox layout.
        /// </summary>
        internal static readonly ToolboxLayout rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox layout directory.
    /// </summary>
    internal sealed class ToolboxLayoutDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox layout directory serializer.
        /// </summary>
        internal static readonly ToolboxLayoutDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox layouts.
    /// </summary>
    internal sealed class ToolboxLayoutXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox layout XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxLayoutXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a list of toolbox items.
    /// </summary>
    internal sealed class ToolboxList
    {
        /// <summary>
        /// Gets the root category of the toolbox list.
        /// </summary>
        protected internal static readonly ToolboxList rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox list directory.
    /// </summary>
    internal sealed class ToolboxListDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox list directory serializer.
        /// </summary>
        protected internal static readonly ToolboxListDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox lists.
    /// </summary>
    internal sealed class ToolboxListXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox list XML file invoker.
        /// </summary>
        internal static readonly ToolboxListXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a loader for toolbox items.
    /// </summary>
    internal sealed class ToolboxLoader
    {
        /// <summary>
        /// Gets the root category of the toolbox loader.
        /// </summary>
        internal static readonly ToolboxLoader rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox loader directory.
    /// </summary>
    internal sealed class ToolboxLoaderDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox loader directory serializer.
        /// </summary>
        internal static readonly ToolboxLoaderDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox loaders.
    /// </summary>
    internal sealed class ToolboxLoaderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox loader XML file invoker.
        /// </summary>
        internal static readonly ToolboxLoaderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a manager for toolbox items.
    /// </summary>
    internal sealed class ToolboxManager
    {
        /// <summary>
        /// Gets the root category of the toolbox manager.
        /// </summary>
        internal static readonly ToolboxManager rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox manager directory.
    /// </summary>
    internal sealed class ToolboxManagerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox manager directory serializer.
        /// </summary>
        protected internal static readonly ToolboxManagerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox managers.
    /// </summary>
    internal sealed class ToolboxManagerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox manager XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxManagerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the options for toolbox items.
    /// </summary>
    internal sealed class ToolboxOptions
    {
        /// <summary>
        /// Gets the root category of the toolbox options.
        /// </summary>
        protected internal static readonly ToolboxOptions rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox options.
    /// </summary>
    internal sealed class ToolboxOptionsXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox options XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxOptionsXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a provider for toolbox items.
    /// </summary>
    internal sealed class ToolboxProvider
    {
        /// <summary>
        /// Gets the root category of the toolbox provider.
        /// </summary>
        internal static readonly ToolboxProvider rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox providers.
    /// </summary>
    internal sealed class ToolboxProviderXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox provider XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxProviderXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a queue for toolbox items.
    /// </summary>
    internal sealed class ToolboxQueue
    {
        /// <summary>
        /// Gets the root category of the toolbox queue.
        /// </summary>
        protected internal static readonly ToolboxQueue rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox queue directory.
    /// </summary>
    internal sealed class ToolboxQueueDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox queue directory serializer.
        /// </summary>
        internal static readonly ToolboxQueueDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox queues.
    /// </summary>
    internal sealed class ToolboxQueueXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox queue XML file invoker.
        /// </summary>
        internal static readonly ToolboxQueueXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a resolver for toolbox items.
    /// </summary>
    internal sealed class ToolboxResolver
    {
        /// <summary>
        /// Gets the root category of the toolbox resolver.
        /// </summary>
        protected internal static readonly ToolboxResolver rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox resolver directory.
    /// </summary>
    internal sealed class ToolboxResolverDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox resolver directory serializer.
        /// </summary>
        protected internal static readonly ToolboxResolverDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox resolvers.
    /// </summary>
    internal sealed class ToolboxResolverXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox resolver XML file invoker.
        /// </summary>
        internal static readonly ToolboxResolverXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents the scope of a toolbox item.
    /// </summary>
    internal sealed class ToolboxScope
    {
        /// <summary>
        /// Gets the root category of the toolbox scope.
        /// </summary>
        internal static readonly ToolboxScope rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox scopes.
    /// </summary>
    internal sealed class ToolboxScopeXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox scope XML file invoker.
        /// </summary>
        protected internal static readonly ToolboxScopeXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a serializer for toolbox items.
    /// </summary>
    internal sealed class ToolboxSerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox serializer.
        /// </summary>
        protected internal static readonly ToolboxSerializer rootCategory;
    }

    /// <summary>
    /// Represents the serializer for the toolbox serializer directory.
    /// </summary>
    internal sealed class ToolboxSerializerDirectorySerializer
    {
        /// <summary>
        /// Gets the root category of the toolbox serializer directory serializer.
        /// </summary>
        internal static readonly ToolboxSerializerDirectorySerializer rootCategory;
    }

    /// <summary>
    /// Represents the XML file invoker for toolbox serializers.
    /// </summary>
    internal sealed class ToolboxSerializerXmlFileInvoker
    {
        /// <summary>
        /// Gets the root category of the toolbox serializer XML file invoker.
        /// </summary>
        internal static readonly ToolboxSerializerXmlFileInvoker rootCategory;
    }

    /// <summary>
    /// Represents a service for toolbox items.
    /// </summary>
    internal sealed class ToolboxService
    {
        /// <summary>
        /// Gets the root category of the toolbox service.
        /// </summary>
        internal static readonly ToolboxService rootCategory;
    }
}
