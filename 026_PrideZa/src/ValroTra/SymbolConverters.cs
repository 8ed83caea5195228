using System;
using System.Windows;
using SyneLin.OpenModel;

namespace ValroTra
{
	/// <summary>
	/// Each class in this file has the same shape: sealed, with one static readonly field of its
	/// own type and nothing else. Nothing shown assigns the field, so it holds null for the life of
	/// the process. Because it is readonly, only a field initializer or a static constructor of
	/// this same class could ever give it a value, so a caller reading it must handle null.
	/// </summary>
	internal sealed class ResourceEventArgsSymbolConverter
	{
		/// <summary>
		/// A static field of the declaring type compiles without trouble because statics are not
		/// part of an instance's layout. The same field made non-static would also compile for a
		/// class, since it is only a reference, but in a struct it would be a layout cycle and be
		/// rejected.
		/// </summary>
		protected internal static readonly ResourceEventArgsSymbolConverter variableCache;
	}
	internal sealed class ResourceFactorySymbolConverter
	{
		/// <summary>
		/// Plain internal here gives the same reach as protected internal on the neighbouring
		/// classes. Changing one form to the other does not change who can read the field.
		/// </summary>
		internal static readonly ResourceFactorySymbolConverter variableCache;
	}

	internal sealed class ResourceHelperSymbolConverter
	{
		protected internal static readonly ResourceHelperSymbolConverter variableCache;
	}
	internal sealed class ResourceInfoSymbolConverter
	{
		protected internal static readonly ResourceInfoSymbolConverter variableCache;
	}
	internal sealed class ResourceInvokerSymbolConverter
	{
		protected internal static readonly ResourceInvokerSymbolConverter variableCache;
	}
	internal sealed class ResourceLayoutSymbolConverter
	{
		protected internal static readonly ResourceLayoutSymbolConverter variableCache;
	}
	internal sealed class ResourceListSymbolConverter
	{
		internal static readonly ResourceListSymbolConverter variableCache;
	}

	internal sealed class ResourceProviderSymbolConverter
	{
		protected internal static readonly ResourceProviderSymbolConverter variableCache;
	}

	internal sealed class ResourceResolverSymbolConverter
	{
		internal static readonly ResourceResolverSymbolConverter variableCache;
	}

	internal sealed class ResourceSerializerSymbolConverter
	{
		protected internal static readonly ResourceSerializerSymbolConverter variableCache;
	}

	internal sealed class ResourceSetSymbolConverter
	{
		internal static readonly ResourceSetSymbolConverter variableCache;
	}

	internal sealed class ResourceSiteSymbolConverter
	{
		protected internal static readonly ResourceSiteSymbolConverter variableCache;
	}

	internal sealed class ResourceStackSymbolConverter
	{
		internal static readonly ResourceStackSymbolConverter variableCache;
	}

	internal sealed class ResourceStreamSymbolConverter
	{
		internal static readonly ResourceStreamSymbolConverter variableCache;
	}

	internal sealed class ResourceTableSymbolConverter
	{
		internal static readonly ResourceTableSymbolConverter variableCache;
	}

	internal sealed class ResourceTokenSymbolConverter
	{
		protected internal static readonly ResourceTokenSymbolConverter variableCache;
	}

	internal sealed class ResourceTypeSymbolConverter
	{
		protected internal static readonly ResourceTypeSymbolConverter variableCache;
	}

	internal sealed class SelectionAttributeSymbolConverter
	{
		protected internal static readonly SelectionAttributeSymbolConverter variableCache;
	}

	internal sealed class SelectionContextSymbolConverter
	{
		protected internal static readonly SelectionContextSymbolConverter variableCache;
	}

	internal sealed class SelectionDesignerSymbolConverter
	{
		internal static readonly SelectionDesignerSymbolConverter variableCache;
	}

	internal sealed class SelectionDictionarySymbolConverter
	{
		protected internal static readonly SelectionDictionarySymbolConverter variableCache;
	}

	internal sealed class SelectionEditorSymbolConverter
	{
		protected internal static readonly SelectionEditorSymbolConverter variableCache;
	}

	internal sealed class SelectionEventArgsSymbolConverter
	{
		protected internal static readonly SelectionEventArgsSymbolConverter variableCache;
	}

	internal sealed class SelectionInfoSymbolConverter
	{
		internal static readonly SelectionInfoSymbolConverter variableCache;
	}

	internal sealed class SelectionInvokerSymbolConverter
	{
		protected internal static readonly SelectionInvokerSymbolConverter variableCache;
	}

	internal sealed class SelectionLayoutSymbolConverter
	{
		protected internal static readonly SelectionLayoutSymbolConverter variableCache;
	}

	internal sealed class SelectionListSymbolConverter
	{
		protected internal static readonly SelectionListSymbolConverter variableCache;
	}

	internal sealed class SelectionLoaderSymbolConverter
	{
		protected internal static readonly SelectionLoaderSymbolConverter variableCache;
	}

	internal sealed class SelectionManagerSymbolConverter
	{
		protected internal static readonly SelectionManagerSymbolConverter variableCache;
	}

	internal sealed class SelectionProviderSymbolConverter
	{
		protected internal static readonly SelectionProviderSymbolConverter variableCache;
	}

	internal sealed class SelectionResolverSymbolConverter
	{
		protected internal static readonly SelectionResolverSymbolConverter variableCache;
	}

	internal sealed class SelectionSerializerSymbolConverter
	{
		protected internal static readonly SelectionSerializerSymbolConverter variableCache;
	}

	internal sealed class SelectionServiceSymbolConverter
	{
		internal static readonly SelectionServiceSymbolConverter variableCache;
	}

	internal sealed class SelectionSettingsSymbolConverter
	{
		protected internal static readonly SelectionSettingsSymbolConverter variableCache;
	}

	internal sealed class SelectionStackSymbolConverter
	{
		internal static readonly SelectionStackSymbolConverter variableCache;
	}

	internal sealed class SelectionSymbolConverter
	{
		protected internal static readonly SelectionSymbolConverter variableCache;
	}

	internal sealed class SelectionTableSymbolConverter
	{
		internal static readonly SelectionTableSymbolConverter variableCache;
	}

	internal sealed class SelectionTokenSymbolConverter
	{
		protected internal static readonly SelectionTokenSymbolConverter variableCache;
	}

	internal sealed class SelectionTypeSymbolConverter
	{
		protected internal static readonly SelectionTypeSymbolConverter variableCache;
	}

	internal sealed class ServerAttributeSymbolConverter
	{
		protected internal static readonly ServerAttributeSymbolConverter variableCache;
	}

	internal sealed class ServerContextSymbolConverter
	{
		internal static readonly ServerContextSymbolConverter variableCache;
	}

	internal sealed class ServerConverterSymbolConverter
	{
		internal static readonly ServerConverterSymbolConverter variableCache;
	}

	internal sealed class ServerDesignerSymbolConverter
	{
		internal static readonly ServerDesignerSymbolConverter variableCache;
	}

	internal sealed class ServerEditorSymbolConverter
	{
		protected internal static readonly ServerEditorSymbolConverter variableCache;
	}

	internal sealed class ServerEventArgsSymbolConverter
	{
		protected internal static readonly ServerEventArgsSymbolConverter variableCache;
	}

	internal sealed class ServerFactorySymbolConverter
	{
		protected internal static readonly ServerFactorySymbolConverter variableCache;
	}

	internal sealed class ServerLayoutSymbolConverter
	{
		protected internal static readonly ServerLayoutSymbolConverter variableCache;
	}

	/// <summary>
	/// The name lacks the SymbolConverter suffix of its neighbours, but the shape is identical: a
	/// sealed class whose only member is a null static readonly field of its own type.
	/// </summary>
	internal sealed class ServerLoader
	{
		protected internal static readonly ServerLoader variableCache;
	}

	internal sealed class ServerOptionsSymbolConverter
	{
		protected internal static readonly ServerOptionsSymbolConverter variableCache;
	}

	internal sealed class ServerSerializerSymbolConverter
	{
		protected internal static readonly ServerSerializerSymbolConverter variableCache;
	}

	internal sealed class ServerServiceSymbolConverter
	{
		internal static readonly ServerServiceSymbolConverter variableCache;
	}

	internal sealed class ServerSetSymbolConverter
	{
		protected internal static readonly ServerSetSymbolConverter variableCache;
	}

	internal sealed class ServerSettingsSymbolConverter
	{
		internal static readonly ServerSettingsSymbolConverter variableCache;
	}

	internal sealed class ServerStreamSymbolConverter
	{
		protected internal static readonly ServerStreamSymbolConverter variableCache;
	}

	internal sealed class ServerSymbolConverter
	{
		protected internal static readonly ServerSymbolConverter variableCache;
	}

	internal sealed class ServerTableSymbolConverter
	{
		internal static readonly ServerTableSymbolConverter variableCache;
	}

	internal sealed class ServerTreeSymbolConverter
	{
		protected internal static readonly ServerTreeSymbolConverter variableCache;
	}

	internal sealed class ServerTypeSymbolConverter
	{
		protected internal static readonly ServerTypeSymbolConverter variableCache;
	}

	internal sealed class SolutionAttributeSymbolConverter
	{
		protected internal static readonly SolutionAttributeSymbolConverter variableCache;
	}

	/// <summary>
	/// As with the other classes, a readonly static can be set only inside this type's own static
	/// constructor or initializer. Assigning it from elsewhere in the assembly is a compile error,
	/// even though the field is internal.
	/// </summary>
	internal sealed class SolutionCollection
	{
		internal static readonly SolutionCollection variableCache;
	}

	internal sealed class SolutionCollectionSymbolConverter
	{
		protected internal static readonly SolutionCollectionSymbolConverter variableCache;
	}

	internal sealed class SolutionDesignerSymbolConverter
	{
		protected internal static readonly SolutionDesignerSymbolConverter variableCache;
	}

	internal sealed class SolutionDictionarySymbolConverter
	{
		protected internal static readonly SolutionDictionarySymbolConverter variableCache;
	}

	/// <summary>
	/// Sealed, with a protected internal field that therefore behaves as internal. The field stays
	/// null because nothing in the class assigns it.
	/// </summary>
	internal sealed class SolutionEditor
	{
		protected internal static readonly SolutionEditor variableCache;
	}

	internal sealed class SolutionEditorSymbolConverter
	{
		internal static readonly SolutionEditorSymbolConverter variableCache;
	}

	internal sealed class SolutionFactorySymbolConverter
	{
		protected internal static readonly SolutionFactorySymbolConverter variableCache;
	}

	internal sealed class SolutionHelperSymbolConverter
	{
		protected internal static readonly SolutionHelperSymbolConverter variableCache;
	}

	internal sealed class SolutionInfoSymbolConverter
	{
		internal static readonly SolutionInfoSymbolConverter variableCache;
	}

	internal sealed class SolutionLayoutSymbolConverter
	{
		protected internal static readonly SolutionLayoutSymbolConverter variableCache;
	}

	internal sealed class SolutionListSymbolConverter
	{
		internal static readonly SolutionListSymbolConverter variableCache;
	}

	internal sealed class SolutionLoaderSymbolConverter
	{
		internal static readonly SolutionLoaderSymbolConverter variableCache;
	}

	internal sealed class SolutionManagerSymbolConverter
	{
		protected internal static readonly SolutionManagerSymbolConverter variableCache;
	}

	internal sealed class SolutionProviderSymbolConverter
	{
		internal static readonly SolutionProviderSymbolConverter variableCache;
	}

	internal sealed class SolutionQueueSymbolConverter
	{
		protected internal static readonly SolutionQueueSymbolConverter variableCache;
	}

	internal sealed class SolutionResolverSymbolConverter
	{
		internal static readonly SolutionResolverSymbolConverter variableCache;
	}

	internal sealed class SolutionScopeSymbolConverter
	{
		protected internal static readonly SolutionScopeSymbolConverter variableCache;
	}

	internal sealed class SolutionSerializerSymbolConverter
	{
		protected internal static readonly SolutionSerializerSymbolConverter variableCache;
	}

	internal sealed class SolutionServiceSymbolConverter
	{
		protected internal static readonly SolutionServiceSymbolConverter variableCache;
	}

	internal sealed class SolutionSetSymbolConverter
	{
		protected internal static readonly SolutionSetSymbolConverter variableCache;
	}

	internal sealed class SolutionSettingsSymbolConverter
	{
		internal static readonly SolutionSettingsSymbolConverter variableCache;
	}

	internal sealed class SolutionSiteSymbolConverter
	{
		internal static readonly SolutionSiteSymbolConverter variableCache;
	}

	internal sealed class SolutionStackSymbolConverter
	{
		protected internal static readonly SolutionStackSymbolConverter variableCache;
	}

	internal sealed class SolutionSymbolConverter
	{
		internal static readonly SolutionSymbolConverter variableCache;
	}

	internal sealed class SolutionTokenSymbolConverter
	{
		protected internal static readonly SolutionTokenSymbolConverter variableCache;
	}

	internal sealed class SolutionTypeSymbolConverter
	{
		protected internal static readonly SolutionTypeSymbolConverter variableCache;
	}

	internal sealed class StoreAttributeSymbolConverter
	{
		protected internal static readonly StoreAttributeSymbolConverter variableCache;
	}

	internal sealed class StoreCollectionSymbolConverter
	{
		internal static readonly StoreCollectionSymbolConverter variableCache;
	}

	internal sealed class StoreContextSymbolConverter
	{
		internal static readonly StoreContextSymbolConverter variableCache;
	}

	internal sealed class StoreConverterSymbolConverter
	{
		protected internal static readonly StoreConverterSymbolConverter variableCache;
	}

	internal sealed class StoreDesignerSymbolConverter
	{
		internal static readonly StoreDesignerSymbolConverter variableCache;
	}

	internal sealed class StoreDictionarySymbolConverter
	{
		protected internal static readonly StoreDictionarySymbolConverter variableCache;
	}

	internal sealed class StoreEventArgsSymbolConverter
	{
		protected internal static readonly StoreEventArgsSymbolConverter variableCache;
	}

	internal sealed class StoreFactorySymbolConverter
	{
		internal static readonly StoreFactorySymbolConverter variableCache;
	}

	internal sealed class StoreHelperSymbolConverter
	{
		protected internal static readonly StoreHelperSymbolConverter variableCache;
	}

	internal sealed class StoreLayoutSymbolConverter
	{
		protected internal static readonly StoreLayoutSymbolConverter variableCache;
	}

	internal sealed class StoreListSymbolConverter
	{
		protected internal static readonly StoreListSymbolConverter variableCache;
	}

	internal sealed class StoreProviderSymbolConverter
	{
		protected internal static readonly StoreProviderSymbolConverter variableCache;
	}

	internal sealed class StoreResolverSymbolConverter
	{
		protected internal static readonly StoreResolverSymbolConverter variableCache;
	}

	internal sealed class StoreSerializerSymbolConverter
	{
		internal static readonly StoreSerializerSymbolConverter variableCache;
	}

	internal sealed class StoreSetSymbolConverter
	{
		internal static readonly StoreSetSymbolConverter variableCache;
	}

	internal sealed class StoreSiteSymbolConverter
	{
		protected internal static readonly StoreSiteSymbolConverter variableCache;
	}

	internal sealed class StoreStackSymbolConverter
	{
		internal static readonly StoreStackSymbolConverter variableCache;
	}

	internal sealed class StoreStreamSymbolConverter
	{
		protected internal static readonly StoreStreamSymbolConverter variableCache;
	}

	internal sealed class StoreSymbolConverter
	{
		protected internal static readonly StoreSymbolConverter variableCache;
	}

	internal sealed class StoreTypeSymbolConverter
	{
		protected internal static readonly StoreTypeSymbolConverter variableCache;
	}

	internal sealed class StreamAttributeSymbolConverter
	{
		internal static readonly StreamAttributeSymbolConverter variableCache;
	}

	internal sealed class StreamContextSymbolConverter
	{
		protected internal static readonly StreamContextSymbolConverter variableCache;
	}

	internal sealed class StreamConverterSymbolConverter
	{
		internal static readonly StreamConverterSymbolConverter variableCache;
	}

	internal sealed class StreamDesignerSymbolConverter
	{
		protected internal static readonly StreamDesignerSymbolConverter variableCache;
	}

	internal sealed class StreamDictionarySymbolConverter
	{
		internal static readonly StreamDictionarySymbolConverter variableCache;
	}

	internal sealed class StreamFactorySymbolConverter
	{
		protected internal static readonly StreamFactorySymbolConverter variableCache;
	}

	internal sealed class StreamInfoSymbolConverter
	{
		protected internal static readonly StreamInfoSymbolConverter variableCache;
	}

	internal sealed class StreamInvokerSymbolConverter
	{
		internal static readonly StreamInvokerSymbolConverter variableCache;
	}

	internal sealed class StreamListSymbolConverter
	{
		protected internal static readonly StreamListSymbolConverter variableCache;
	}

	internal sealed class StreamLoaderSymbolConverter
	{
		protected internal static readonly StreamLoaderSymbolConverter variableCache;
	}

	internal sealed class StreamManagerSymbolConverter
	{
		protected internal static readonly StreamManagerSymbolConverter variableCache;
	}

	internal sealed class StreamOptionsSymbolConverter
	{
		internal static readonly StreamOptionsSymbolConverter variableCache;
	}

	internal sealed class StreamProviderSymbolConverter
	{
		protected internal static readonly StreamProviderSymbolConverter variableCache;
	}

	internal sealed class StreamResolverSymbolConverter
	{
		protected internal static readonly StreamResolverSymbolConverter variableCache;
	}

	internal sealed class StreamSerializerSymbolConverter
	{
		protected internal static readonly StreamSerializerSymbolConverter variableCache;
	}

	internal sealed class StreamSetSymbolConverter
	{
		internal static readonly StreamSetSymbolConverter variableCache;
	}

	internal sealed class StreamSettingsSymbolConverter
	{
		protected internal static readonly StreamSettingsSymbolConverter variableCache;
	}

	internal sealed class StreamSiteSymbolConverter
	{
		internal static readonly StreamSiteSymbolConverter variableCache;
	}

	internal sealed class StreamStackSymbolConverter
	{
		internal static readonly StreamStackSymbolConverter variableCache;
	}

	internal sealed class StreamStreamSymbolConverter
	{
		internal static readonly StreamStreamSymbolConverter variableCache;
	}

	internal sealed class StreamSymbolConverter
	{
		protected internal static readonly StreamSymbolConverter variableCache;
	}

	internal sealed class StreamTableSymbolConverter
	{
		internal static readonly StreamTableSymbolConverter variableCache;
	}

	internal sealed class StreamTreeSymbolConverter
	{
		protected internal static readonly StreamTreeSymbolConverter variableCache;
	}

	internal sealed class StreamTypeSymbolConverter
	{
		protected internal static readonly StreamTypeSymbolConverter variableCache;
	}

	internal sealed class StubContextSymbolConverter
	{
		protected internal static readonly StubContextSymbolConverter variableCache;
	}

	internal sealed class StubConverterSymbolConverter
	{
		protected internal static readonly StubConverterSymbolConverter variableCache;
	}

	internal sealed class StubEditorSymbolConverter
	{
		internal static readonly StubEditorSymbolConverter variableCache;
	}

	internal sealed class StubEventArgsSymbolConverter
	{
		internal static readonly StubEventArgsSymbolConverter variableCache;
	}

	internal sealed class StubFactorySymbolConverter
	{
		protected internal static readonly StubFactorySymbolConverter variableCache;
	}

	internal sealed class StubHelperSymbolConverter
	{
		internal static readonly StubHelperSymbolConverter variableCache;
	}

	internal sealed class StubInfoSymbolConverter
	{
		internal static readonly StubInfoSymbolConverter variableCache;
	}

	internal sealed class StubInvokerSymbolConverter
	{
		internal static readonly StubInvokerSymbolConverter variableCache;
	}

	internal sealed class StubLoaderSymbolConverter
	{
		internal static readonly StubLoaderSymbolConverter variableCache;
	}

	internal sealed class StubManagerSymbolConverter
	{
		internal static readonly StubManagerSymbolConverter variableCache;
	}

	internal sealed class StubOptionsSymbolConverter
	{
		protected internal static readonly StubOptionsSymbolConverter variableCache;
	}

	internal sealed class StubProviderSymbolConverter
	{
		protected internal static readonly StubProviderSymbolConverter variableCache;
	}

	internal sealed class StubScopeSymbolConverter
	{
		protected internal static readonly StubScopeSymbolConverter variableCache;
	}

	internal sealed class StubSerializerSymbolConverter
	{
		protected internal static readonly StubSerializerSymbolConverter variableCache;
	}

	internal sealed class StubServiceSymbolConverter
	{
		protected internal static readonly StubServiceSymbolConverter variableCache;
	}

	internal sealed class StubSetSymbolConverter
	{
		protected internal static readonly StubSetSymbolConverter variableCache;
	}

	internal sealed class StubStackSymbolConverter
	{
		internal static readonly StubStackSymbolConverter variableCache;
	}

	/// <summary>
	/// Same single-field shape as the rest. Comparing this field with another class's field using
	/// == compares two null references and is always true, since both are unassigned.
	/// </summary>
	internal sealed class StubStream
	{
		internal static readonly StubStream variableCache;
	}

	internal sealed class StubStreamSymbolConverter
	{
		internal static readonly StubStreamSymbolConverter variableCache;
	}

	internal sealed class StubSymbolConverter
	{
		protected internal static readonly StubSymbolConverter variableCache;
	}

	internal sealed class StubTableSymbolConverter
	{
		protected internal static readonly StubTableSymbolConverter variableCache;
	}

	/// <summary>
	/// As elsewhere, the field is null until something in this class assigns it. A member access
	/// through it, such as StubToken.variableCache.ToString(), throws NullReferenceException.
	/// </summary>
	internal sealed class StubToken
	{
		protected internal static readonly StubToken variableCache;
	}

	internal sealed class StubTokenSymbolConverter
	{
		protected internal static readonly StubTokenSymbolConverter variableCache;
	}

	internal sealed class SymbolAttributeSymbolConverter
	{
		protected internal static readonly SymbolAttributeSymbolConverter variableCache;
	}

	/// <summary>
	/// Bit flags for a Windows credential prompt. Members combine with bitwise OR, so GENERIC |
	/// CHECKBOX gives 3 and GENERIC | SECURE_PROMPT gives 4097 (0x1001). Because of the Flags
	/// attribute, ToString on 3 yields "CREDUIWIN_GENERIC, CREDUIWIN_CHECKBOX". A value holding a
	/// bit that has no member, such as 4, prints as the bare number.
	/// </summary>
	[System.FlagsAttribute()]
	internal enum SymbolConverter
	{
		/// <summary>
		/// Each member is a single distinct power of two, so no two overlap and any subset can be
		/// recovered from the combined value. A member added later keeps that property only if it
		/// takes a bit none of these use.
		/// </summary>
		CREDUIWIN_GENERIC = 1,
		CREDUIWIN_CHECKBOX = 2,
		/// <summary>
		/// 16 and 32 are bits 4 and 5. Bits 2 and 3 (values 4 and 8) have no member here.
		/// </summary>
		CREDUIWIN_AUTHPACKAGE_ONLY = 16,
		CREDUIWIN_IN_CRED_ONLY = 32,
		/// <summary>
		/// 256 (0x100) and 512 (0x200) are bits 8 and 9.
		/// </summary>
		CREDUIWIN_ENUMERATE_ADMINS = 256,
		CREDUIWIN_ENUMERATE_CURRENT_USER = 512,
		/// <summary>
		/// 4096 is 0x1000, bit 12. OR-ing every member from GENERIC through SECURE_PROMPT gives
		/// 0x1333.
		/// </summary>
		CREDUIWIN_SECURE_PROMPT = 4096,
		/// <summary>
		/// 0x10000000 is 268435456, bit 28. It still fits the default int underlying type as a
		/// positive value. A member at bit 31 (0x80000000) would exceed int.MaxValue and fail to
		/// compile without an unchecked cast or a uint base type. OR-ing all eight members gives
		/// 0x10001333.
		/// </summary>
		CREDUIWIN_PACK_32_WOW = 0x10000000
	}

	/// <summary>
	/// Despite the name, this class has no tie to the enum above. It holds no field of that type,
	/// and the two are separate types in the same namespace.
	/// </summary>
	internal sealed class SymbolConverterSymbolConverter
	{
		protected internal static readonly SymbolConverterSymbolConverter variableCache;
	}

	internal sealed class SymbolDesignerSymbolConverter
	{
		protected internal static readonly SymbolDesignerSymbolConverter variableCache;
	}

	internal sealed class SymbolDictionarySymbolConverter
	{
		protected internal static readonly SymbolDictionarySymbolConverter variableCache;
	}

	internal sealed class SymbolEditorSymbolConverter
	{
		protected internal static readonly SymbolEditorSymbolConverter variableCache;
	}

	internal sealed class SymbolEventArgsSymbolConverter
	{
		internal static readonly SymbolEventArgsSymbolConverter variableCache;
	}

	internal sealed class SymbolHelperSymbolConverter
	{
		protected internal static readonly SymbolHelperSymbolConverter variableCache;
	}

	internal sealed class SymbolInvokerSymbolConverter
	{
		internal static readonly SymbolInvokerSymbolConverter variableCache;
	}

	internal sealed class SymbolLayoutSymbolConverter
	{
		protected internal static readonly SymbolLayoutSymbolConverter variableCache;
	}

	internal sealed class SymbolLoaderSymbolConverter
	{
		protected internal static readonly SymbolLoaderSymbolConverter variableCache;
	}

	/// <summary>
	/// The field is internal and readonly. Code in this assembly can read it but not replace it,
	/// and reading it yields null.
	/// </summary>
	internal sealed class SymbolManager
	{
		internal static readonly SymbolManager variableCache;
	}

	internal sealed class SymbolOptionsSymbolConverter
	{
		protected internal static readonly SymbolOptionsSymbolConverter variableCache;
	}

	internal sealed class SymbolQueueSymbolConverter
	{
		internal static readonly SymbolQueueSymbolConverter variableCache;
	}

	internal sealed class SymbolSetSymbolConverter
	{
		internal static readonly SymbolSetSymbolConverter variableCache;
	}

	internal sealed class SymbolSettingsSymbolConverter
	{
		internal static readonly SymbolSettingsSymbolConverter variableCache;
	}

	internal sealed class SymbolStackSymbolConverter
	{
		internal static readonly SymbolStackSymbolConverter variableCache;
	}

	internal sealed class SymbolTableSymbolConverter
	{
		protected internal static readonly SymbolTableSymbolConverter variableCache;
	}

	internal sealed class SymbolTokenSymbolConverter
	{
		protected internal static readonly SymbolTokenSymbolConverter variableCache;
	}

	internal sealed class SymbolTypeSymbolConverter
	{
		internal static readonly SymbolTypeSymbolConverter variableCache;
	}

	internal sealed class TemplateCollectionSymbolConverter
	{
		protected internal static readonly TemplateCollectionSymbolConverter variableCache;
	}

	internal sealed class TemplateConverterSymbolConverter
	{
		internal static readonly TemplateConverterSymbolConverter variableCache;
	}

	internal sealed class TemplateDesignerSymbolConverter
	{
		internal static readonly TemplateDesignerSymbolConverter variableCache;
	}

	internal sealed class TemplateDictionarySymbolConverter
	{
		protected internal static readonly TemplateDictionarySymbolConverter variableCache;
	}

	internal sealed class TemplateEditorSymbolConverter
	{
		internal static readonly TemplateEditorSymbolConverter variableCache;
	}

	internal sealed class TemplateHelperSymbolConverter
	{
		protected internal static readonly TemplateHelperSymbolConverter variableCache;
	}

	internal sealed class TemplateInfoSymbolConverter
	{
		internal static readonly TemplateInfoSymbolConverter variableCache;
	}

	internal sealed class TemplateLayoutSymbolConverter
	{
		protected internal static readonly TemplateLayoutSymbolConverter variableCache;
	}

	internal sealed class TemplateOptionsSymbolConverter
	{
		internal static readonly TemplateOptionsSymbolConverter variableCache;
	}

	internal sealed class TemplateProviderSymbolConverter
	{
		internal static readonly TemplateProviderSymbolConverter variableCache;
	}

	internal sealed class TemplateScopeSymbolConverter
	{
		protected internal static readonly TemplateScopeSymbolConverter variableCache;
	}

	internal sealed class TemplateSerializerSymbolConverter
	{
		internal static readonly TemplateSerializerSymbolConverter variableCache;
	}

	internal sealed class TemplateSetSymbolConverter
	{
		protected internal static readonly TemplateSetSymbolConverter variableCache;
	}

	internal sealed class TemplateSettingsSymbolConverter
	{
		protected internal static readonly TemplateSettingsSymbolConverter variableCache;
	}

	internal sealed class TemplateTokenSymbolConverter
	{
		protected internal static readonly TemplateTokenSymbolConverter variableCache;
	}

	internal sealed class TemplateTypeSymbolConverter
	{
		internal static readonly TemplateTypeSymbolConverter variableCache;
	}

	internal sealed class TextFileCollectionSymbolConverter
	{
		internal static readonly TextFileCollectionSymbolConverter variableCache;
	}

	internal sealed class TextFileConverterSymbolConverter
	{
		protected internal static readonly TextFileConverterSymbolConverter variableCache;
	}

	internal sealed class TextFileDesignerSymbolConverter
	{
		protected internal static readonly TextFileDesignerSymbolConverter variableCache;
	}

	internal sealed class TextFileDictionarySymbolConverter
	{
		protected internal static readonly TextFileDictionarySymbolConverter variableCache;
	}

	internal sealed class TextFileEditorSymbolConverter
	{
		protected internal static readonly TextFileEditorSymbolConverter variableCache;
	}

	internal sealed class TextFileEventArgsSymbolConverter
	{
		internal static readonly TextFileEventArgsSymbolConverter variableCache;
	}

	internal sealed class TextFileHelperSymbolConverter
	{
		protected internal static readonly TextFileHelperSymbolConverter variableCache;
	}

	internal sealed class TextFileInfoSymbolConverter
	{
		internal static readonly TextFileInfoSymbolConverter variableCache;
	}

	internal sealed class TextFileInvokerSymbolConverter
	{
		internal static readonly TextFileInvokerSymbolConverter variableCache;
	}

	internal sealed class TextFileLayoutSymbolConverter
	{
		internal static readonly TextFileLayoutSymbolConverter variableCache;
	}

	internal sealed class TextFileListSymbolConverter
	{
		internal static readonly TextFileListSymbolConverter variableCache;
	}

	internal sealed class TextFileLoaderSymbolConverter
	{
		internal static readonly TextFileLoaderSymbolConverter variableCache;
	}

	internal sealed class TextFileOptionsSymbolConverter
	{
		protected internal static readonly TextFileOptionsSymbolConverter variableCache;
	}

	internal sealed class TextFileProviderSymbolConverter
	{
		internal static readonly TextFileProviderSymbolConverter variableCache;
	}

	internal sealed class TextFileScopeSymbolConverter
	{
		internal static readonly TextFileScopeSymbolConverter variableCache;
	}

	internal sealed class TextFileServiceSymbolConverter
	{
		internal static readonly TextFileServiceSymbolConverter variableCache;
	}

	internal sealed class TextFileSettingsSymbolConverter
	{
		protected internal static readonly TextFileSettingsSymbolConverter variableCache;
	}

	internal sealed class TextFileSiteSymbolConverter
	{
		protected internal static readonly TextFileSiteSymbolConverter variableCache;
	}

	/// <summary>
	/// Sealed class whose one member is a protected internal static field of its own type. The
	/// sealed modifier makes the protected part unreachable, so access is assembly-wide only.
	/// </summary>
	internal sealed class TextFileStack
	{
		protected internal static readonly TextFileStack variableCache;
	}

	internal sealed class TextFileStreamSymbolConverter
	{
		internal static readonly TextFileStreamSymbolConverter variableCache;
	}

	internal sealed class TextFileTableSymbolConverter
	{
		internal static readonly TextFileTableSymbolConverter variableCache;
	}

	internal sealed class TextFileTreeSymbolConverter
	{
		protected internal static readonly TextFileTreeSymbolConverter variableCache;
	}

	internal sealed class TextFileTypeSymbolConverter
	{
		protected internal static readonly TextFileTypeSymbolConverter variableCache;
	}

	internal sealed class ToolbarAttributeSymbolConverter
	{
		internal static readonly ToolbarAttributeSymbolConverter variableCache;
	}

	internal sealed class ToolbarCollectionSymbolConverter
	{
		internal static readonly ToolbarCollectionSymbolConverter variableCache;
	}

	internal sealed class ToolbarContextSymbolConverter
	{
		internal static readonly ToolbarContextSymbolConverter variableCache;
	}

	internal sealed class ToolbarDictionarySymbolConverter
	{
		internal static readonly ToolbarDictionarySymbolConverter variableCache;
	}

	internal sealed class ToolbarEventArgsSymbolConverter
	{
		internal static readonly ToolbarEventArgsSymbolConverter variableCache;
	}

	internal sealed class ToolbarFactorySymbolConverter
	{
		protected internal static readonly ToolbarFactorySymbolConverter variableCache;
	}

	internal sealed class ToolbarInfoSymbolConverter
	{
		protected internal static readonly ToolbarInfoSymbolConverter variableCache;
	}

	internal sealed class ToolbarInvokerSymbolConverter
	{
		protected internal static readonly ToolbarInvokerSymbolConverter variableCache;
	}

	internal sealed class ToolbarLayoutSymbolConverter
	{
		internal static readonly ToolbarLayoutSymbolConverter variableCache;
	}

	internal sealed class ToolbarLoaderSymbolConverter
	{
		protected internal static readonly ToolbarLoaderSymbolConverter variableCache;
	}

	internal sealed class ToolbarManagerSymbolConverter
	{
		protected internal static readonly ToolbarManagerSymbolConverter variableCache;
	}

	internal sealed class ToolbarOptionsSymbolConverter
	{
		internal static readonly ToolbarOptionsSymbolConverter variableCache;
	}

	internal sealed class ToolbarProviderSymbolConverter
	{
		internal static readonly ToolbarProviderSymbolConverter variableCache;
	}

	internal sealed class ToolbarResolverSymbolConverter
	{
		protected internal static readonly ToolbarResolverSymbolConverter variableCache;
	}

	internal sealed class ToolbarSerializerSymbolConverter
	{
		internal static readonly ToolbarSerializerSymbolConverter variableCache;
	}

	internal sealed class ToolbarServiceSymbolConverter
	{
		protected internal static readonly ToolbarServiceSymbolConverter variableCache;
	}

	internal sealed class ToolbarSettingsSymbolConverter
	{
		internal static readonly ToolbarSettingsSymbolConverter variableCache;
	}

	internal sealed class ToolbarSiteSymbolConverter
	{
		internal static readonly ToolbarSiteSymbolConverter variableCache;
	}

	internal sealed class ToolbarStackSymbolConverter
	{
		internal static readonly ToolbarStackSymbolConverter variableCache;
	}

	internal sealed class ToolbarStreamSymbolConverter
	{
		internal static readonly ToolbarStreamSymbolConverter variableCache;
	}

	internal sealed class ToolbarSymbolConverter
	{
		protected internal static readonly ToolbarSymbolConverter variableCache;
	}

	internal sealed class ToolbarTableSymbolConverter
	{
		internal static readonly ToolbarTableSymbolConverter variableCache;
	}

	internal sealed class ToolbarTreeSymbolConverter
	{
		protected internal static readonly ToolbarTreeSymbolConverter variableCache;
	}

	internal sealed class ToolboxAttributeSymbolConverter
	{
		internal static readonly ToolboxAttributeSymbolConverter variableCache;
	}

	internal sealed class ToolboxCollectionSymbolConverter
	{
		internal static readonly ToolboxCollectionSymbolConverter variableCache;
	}

	internal sealed class ToolboxContextSymbolConverter
	{
		protected internal static readonly ToolboxContextSymbolConverter variableCache;
	}

	internal sealed class ToolboxEditorSymbolConverter
	{
		protected internal static readonly ToolboxEditorSymbolConverter variableCache;
	}

	internal sealed class ToolboxHelperSymbolConverter
	{
		protected internal static readonly ToolboxHelperSymbolConverter variableCache;
	}

	internal sealed class ToolboxInfoSymbolConverter
	{
		protected internal static readonly ToolboxInfoSymbolConverter variableCache;
	}

	internal sealed class ToolboxInvokerSymbolConverter
	{
		internal static readonly ToolboxInvokerSymbolConverter variableCache;
	}

	internal sealed class ToolboxListSymbolConverter
	{
		protected internal static readonly ToolboxListSymbolConverter variableCache;
	}

	internal sealed class ToolboxProviderSymbolConverter
	{
		internal static readonly ToolboxProviderSymbolConverter variableCache;
	}

	internal sealed class ToolboxResolverSymbolConverter
	{
		protected internal static readonly ToolboxResolverSymbolConverter variableCache;
	}

	internal sealed class ToolboxScopeSymbolConverter
	{
		/// <summary>
		/// Last of the holder classes. Like every other one, it declares no instance state and no
		/// methods, so two instances created with new differ only by reference identity.
		/// </summary>
		protected internal static readonly ToolboxScopeSymbolConverter variableCache;
	}

}
