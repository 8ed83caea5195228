/*
 * Declares a long run of internal sealed classes in DRDModeler that carry no instance data, no
 * constructors and no methods. Each exposes one or two static readonly fields typed as the class
 * itself, and most of those fields are set by an initializer to a new instance of that class.
 * Since the objects hold nothing, instances of one class behave alike and can be told apart only
 * by reference. The runtime runs a class's static initializers once, no later than the first read
 * of one of its static fields, and after that the references cannot be reassigned. None of the
 * classes uses another, so they share no state and need no call order.
 */
namespace DRDModeler
{
	/// <summary>
	/// Has no members besides the static field, so the compiler supplies a public parameterless
	/// constructor. Because the class is internal, any code in the assembly may still create more
	/// instances, which makes categoryPosition a shared instance rather than the only one.
	/// </summary>
	internal sealed class StoreManagerGroupConverter 
	{	
		/// <summary>
		/// The class is sealed, so no derived type exists for the protected half of protected
		/// internal to reach. The field is therefore visible to exactly the code that internal
		/// alone would admit.
		/// </summary>
		protected internal static readonly StoreManagerGroupConverter categoryPosition = new StoreManagerGroupConverter();
	}
	internal sealed class StoreOptionsControlSet 
	{	
		/// <summary>
		/// Assigned once by the static field initializer and guarded by readonly, so every read of
		/// StoreOptionsControlSet.categoryPosition after initialization yields the same reference.
		/// </summary>
		protected internal static readonly StoreOptionsControlSet categoryPosition = new StoreOptionsControlSet();
	}
	internal sealed class StoreOptionsGroupConverter 
	{	
		/// <summary>
		/// Declared plain internal while its neighbours use protected internal. Inside sealed
		/// classes the two modifiers give the same reach, so swapping them changes accessibility
		/// for no caller.
		/// </summary>
		internal static readonly StoreOptionsGroupConverter categoryPosition = new StoreOptionsGroupConverter();
	}
	internal sealed class StoreProviderControlSet 
	{	
		/// <summary>
		/// The runtime holds a lock while it runs a type's static initializer. Threads that read
		/// this field for the first time at the same moment therefore all see the single object it
		/// creates.
		/// </summary>
		protected internal static readonly StoreProviderControlSet categoryPosition = new StoreProviderControlSet();
	}
	internal sealed class StoreQueueControlSet 
	{	
		/// <summary>
		/// No Equals or GetHashCode override exists, so equality is reference equality. For
		/// example, new StoreQueueControlSet().Equals(StoreQueueControlSet.categoryPosition) is
		/// false even though both objects are empty.
		/// </summary>
		internal static readonly StoreQueueControlSet categoryPosition = new StoreQueueControlSet();
	}
	internal sealed class StoreQueueGroupConverter 
	{	
		/// <summary>
		/// Because the class is sealed, the object held here has exactly this runtime type. Calling
		/// GetType() on it gives StoreQueueGroupConverter and never a subclass.
		/// </summary>
		protected internal static readonly StoreQueueGroupConverter categoryPosition = new StoreQueueGroupConverter();
	}
	internal sealed class StoreResolverControlSet 
	{	
		/// <summary>
		/// ToString() on this object falls through to object.ToString(), which returns the full
		/// type name DRDModeler.StoreResolverControlSet because the class overrides nothing.
		/// </summary>
		protected internal static readonly StoreResolverControlSet categoryPosition = new StoreResolverControlSet();
	}
	internal sealed class StoreScopeControlSet 
	{	
		/// <summary>
		/// A static field typed as its own class is stored once per type, not once per object.
		/// Creating the instance here therefore does not create another one recursively, and the
		/// object itself carries no fields at all.
		/// </summary>
		protected internal static readonly StoreScopeControlSet categoryPosition = new StoreScopeControlSet();
	}
	internal sealed class StoreSerializerControlSet 
	{	
		/// <summary>
		/// As a Dictionary or HashSet key, this object hashes by identity through the default
		/// GetHashCode. A lookup matches only this exact reference, not a freshly made
		/// StoreSerializerControlSet.
		/// </summary>
		internal static readonly StoreSerializerControlSet categoryPosition = new StoreSerializerControlSet();
	}
	internal sealed class StoreServiceControlSet 
	{	
		/// <summary>
		/// readonly fixes only the reference. The object behind it has no fields, so nothing inside
		/// it can change later either.
		/// </summary>
		protected internal static readonly StoreServiceControlSet categoryPosition = new StoreServiceControlSet();
	}
	internal sealed class StoreServiceGroupConverter 
	{	
		/// <summary>
		/// StoreServiceGroupConverter and StoreServiceControlSet are unrelated sealed types.
		/// Neither field can hold the other's instance, and an explicit cast between them is
		/// rejected at compile time.
		/// </summary>
		protected internal static readonly StoreServiceGroupConverter categoryPosition = new StoreServiceGroupConverter();
	}
	internal sealed class StoreSetControlSet 
	{	
		internal static readonly StoreSetControlSet categoryPosition = new StoreSetControlSet();
	}
	internal sealed class StoreSetGroupConverter 
	{	
		/// <summary>
		/// Object.ReferenceEquals(StoreSetGroupConverter.categoryPosition,
		/// StoreSetGroupConverter.categoryPosition) is true on every read, because the field is
		/// never reassigned after its initializer.
		/// </summary>
		internal static readonly StoreSetGroupConverter categoryPosition = new StoreSetGroupConverter();
	}
	internal sealed class StoreSettingsControlSet 
	{	
		/// <summary>
		/// Reading another class's categoryPosition does not by itself run this initializer. Each
		/// class in the run initializes on its own.
		/// </summary>
		internal static readonly StoreSettingsControlSet categoryPosition = new StoreSettingsControlSet();
	}
	internal sealed class StoreSettingsGroupConverter 
	{	
		/// <summary>
		/// The object's behaviour comes entirely from System.Object. Its public instance surface is
		/// Equals, GetHashCode, GetType and ToString, all with their default meanings.
		/// </summary>
		internal static readonly StoreSettingsGroupConverter categoryPosition = new StoreSettingsGroupConverter();
	}
	internal sealed class StoreSiteControlSet 
	{	
		/// <summary>
		/// Making this field private would hide it from every other type. Making it public would
		/// add nothing beyond the assembly, because the enclosing class is internal.
		/// </summary>
		protected internal static readonly StoreSiteControlSet categoryPosition = new StoreSiteControlSet();
	}
	internal sealed class StoreSiteGroupConverter 
	{	
		/// <summary>
		/// A member's effective accessibility is capped by its declaring type. This internal field
		/// in an internal class is therefore reachable from exactly the places that can name the
		/// class.
		/// </summary>
		internal static readonly StoreSiteGroupConverter categoryPosition = new StoreSiteGroupConverter();
	}
	internal sealed class StoreStackControlSet 
	{	
		/// <summary>
		/// Comparing a StoreStackControlSet with this field using == gives the default reference
		/// comparison, because no operator overload is declared.
		/// </summary>
		protected internal static readonly StoreStackControlSet categoryPosition = new StoreStackControlSet();
	}
	internal sealed class StoreStreamControlSet 
	{	
		internal static readonly StoreStreamControlSet categoryPosition = new StoreStreamControlSet();
	}
	internal sealed class StoreTableControlSet 
	{	
		/// <summary>
		/// The instance comes from the compiler-supplied constructor, which only runs object's
		/// constructor. Building it touches no other class and reads no outside state.
		/// </summary>
		protected internal static readonly StoreTableControlSet categoryPosition = new StoreTableControlSet();
	}
	internal sealed class StoreTableGroupConverter 
	{	
		/// <summary>
		/// A static field keeps its object reachable for as long as the type stays loaded, so this
		/// instance is not garbage-collected in that time.
		/// </summary>
		internal static readonly StoreTableGroupConverter categoryPosition = new StoreTableGroupConverter();
	}
	internal sealed class StoreTokenControlSet 
	{	
		internal static readonly StoreTokenControlSet categoryPosition = new StoreTokenControlSet();
	}
	internal sealed class StoreTokenGroupConverter 
	{	
		/// <summary>
		/// Pairs by name with StoreTokenControlSet just above, yet the two share no base class or
		/// interface other than object. Code can treat them through a common type only as object.
		/// </summary>
		protected internal static readonly StoreTokenGroupConverter categoryPosition = new StoreTokenGroupConverter();
	}
	internal sealed class StoreTreeControlSet 
	{	
		protected internal static readonly StoreTreeControlSet categoryPosition = new StoreTreeControlSet();
	}
	internal sealed class StoreTypeControlSet 
	{	
		internal static readonly StoreTypeControlSet categoryPosition = new StoreTypeControlSet();
	}
	/// <summary>
	/// Starts the Stream-prefixed classes, which repeat the same shape: an empty sealed class, an
	/// implicit public constructor, and one static readonly self-typed field.
	/// </summary>
	internal sealed class StreamAttributeControlSet 
	{	
		internal static readonly StreamAttributeControlSet categoryPosition = new StreamAttributeControlSet();
	}
	internal sealed class StreamCollectionControlSet 
	{	
		/// <summary>
		/// new StreamCollectionControlSet() is legal anywhere in the assembly and yields an object
		/// unequal to this field. Identity checks against categoryPosition therefore recognise only
		/// this one shared instance.
		/// </summary>
		protected internal static readonly StreamCollectionControlSet categoryPosition = new StreamCollectionControlSet();
	}
	internal sealed class StreamContextControlSet 
	{	
		internal static readonly StreamContextControlSet categoryPosition = new StreamContextControlSet();
	}
	internal sealed class StreamContextGroupConverter 
	{	
		internal static readonly StreamContextGroupConverter categoryPosition = new StreamContextGroupConverter();
	}
	/// <summary>
	/// The shortest name in the Stream run, shaped like the rest. The compiler-supplied public
	/// constructor is the only way its instances get made.
	/// </summary>
	internal sealed class StreamControlSet 
	{	
		internal static readonly StreamControlSet categoryPosition = new StreamControlSet();
	}
	internal sealed class StreamConverterControlSet 
	{	
		protected internal static readonly StreamConverterControlSet categoryPosition = new StreamConverterControlSet();
	}
	internal sealed class StreamDesignerControlSet 
	{	
		protected internal static readonly StreamDesignerControlSet categoryPosition = new StreamDesignerControlSet();
	}
	internal sealed class StreamDictionaryControlSet 
	{	
		protected internal static readonly StreamDictionaryControlSet categoryPosition = new StreamDictionaryControlSet();
	}
	internal sealed class StreamEditorControlSet 
	{	
		/// <summary>
		/// StreamEditorControlSet and StreamEditorGroupConverter each run their own initializer.
		/// Reading this field does not by itself run the converter's initializer, and the reverse
		/// is also true.
		/// </summary>
		internal static readonly StreamEditorControlSet categoryPosition = new StreamEditorControlSet();
	}
	internal sealed class StreamEditorGroupConverter 
	{	
		internal static readonly StreamEditorGroupConverter categoryPosition = new StreamEditorGroupConverter();
	}
	internal sealed class StreamEventArgsControlSet 
	{	
		/// <summary>
		/// A static readonly field may be assigned only in a static initializer or static
		/// constructor of its own class. No code outside StreamEventArgsControlSet can replace this
		/// object.
		/// </summary>
		protected internal static readonly StreamEventArgsControlSet categoryPosition = new StreamEventArgsControlSet();
	}
	internal sealed class StreamEventArgsGroupConverter 
	{	
		internal static readonly StreamEventArgsGroupConverter categoryPosition = new StreamEventArgsGroupConverter();
	}
	internal sealed class StreamFactoryControlSet 
	{	
		internal static readonly StreamFactoryControlSet categoryPosition = new StreamFactoryControlSet();
	}
	internal sealed class StreamFactoryGroupConverter 
	{	
		internal static readonly StreamFactoryGroupConverter categoryPosition = new StreamFactoryGroupConverter();
	}
	internal sealed class StreamHelperControlSet 
	{	
		/// <summary>
		/// Equality is by reference. A HashSet&lt;object&gt; that already holds this value rejects
		/// a second Add of it but accepts a new StreamHelperControlSet().
		/// </summary>
		protected internal static readonly StreamHelperControlSet categoryPosition = new StreamHelperControlSet();
	}
	internal sealed class StreamHelperGroupConverter 
	{	
		protected internal static readonly StreamHelperGroupConverter categoryPosition = new StreamHelperGroupConverter();
	}
	internal sealed class StreamInfoControlSet 
	{	
		protected internal static readonly StreamInfoControlSet categoryPosition = new StreamInfoControlSet();
	}
	internal sealed class StreamInvokerControlSet 
	{	
		/// <summary>
		/// If a static initializer throws, the runtime wraps the error in a
		/// TypeInitializationException and rethrows it on every later access to the class. The
		/// constructor used here does nothing beyond object's constructor.
		/// </summary>
		protected internal static readonly StreamInvokerControlSet categoryPosition = new StreamInvokerControlSet();
	}
	internal sealed class StreamInvokerGroupConverter 
	{	
		protected internal static readonly StreamInvokerGroupConverter categoryPosition = new StreamInvokerGroupConverter();
	}
	internal sealed class StreamLayoutControlSet 
	{	
		internal static readonly StreamLayoutControlSet categoryPosition = new StreamLayoutControlSet();
	}
	internal sealed class StreamLayoutGroupConverter 
	{	
		protected internal static readonly StreamLayoutGroupConverter categoryPosition = new StreamLayoutGroupConverter();
	}
	internal sealed class StreamListControlSet 
	{	
		/// <summary>
		/// The field is static, so it is read through the class name as
		/// StreamListControlSet.categoryPosition. There is no instance field to reach through an
		/// object.
		/// </summary>
		protected internal static readonly StreamListControlSet categoryPosition = new StreamListControlSet();
	}
	internal sealed class StreamLoaderControlSet 
	{	
		protected internal static readonly StreamLoaderControlSet categoryPosition = new StreamLoaderControlSet();
	}
	internal sealed class StreamLoaderGroupConverter 
	{	
		protected internal static readonly StreamLoaderGroupConverter categoryPosition = new StreamLoaderGroupConverter();
	}
	/// <summary>
	/// Reading this field in a loop repeats no construction. The object is made once by the
	/// initializer, and each read just returns the stored reference.
	/// </summary>
	internal sealed class StreamManagerControlSet 
	{	
		protected internal static readonly StreamManagerControlSet categoryPosition = new StreamManagerControlSet();
	}
	internal sealed class StreamOptionsControlSet 
	{	
		protected internal static readonly StreamOptionsControlSet categoryPosition = new StreamOptionsControlSet();
	}
	internal sealed class StreamOptionsGroupConverter 
	{	
		protected internal static readonly StreamOptionsGroupConverter categoryPosition = new StreamOptionsGroupConverter();
	}
	/// <summary>
	/// Plain internal, so code in this assembly reads it freely while other assemblies can see
	/// neither the field nor its class.
	/// </summary>
	internal sealed class StreamProviderControlSet 
	{	
		internal static readonly StreamProviderControlSet categoryPosition = new StreamProviderControlSet();
	}
	internal sealed class StreamQueueControlSet 
	{	
		internal static readonly StreamQueueControlSet categoryPosition = new StreamQueueControlSet();
	}
	internal sealed class StreamQueueGroupConverter 
	{	
		/// <summary>
		/// A type pattern such as case StreamQueueGroupConverter matches this object exactly.
		/// Because the class is sealed, no other type can satisfy that case.
		/// </summary>
		internal static readonly StreamQueueGroupConverter categoryPosition = new StreamQueueGroupConverter();
	}
	internal sealed class StreamResolverControlSet 
	{	
		protected internal static readonly StreamResolverControlSet categoryPosition = new StreamResolverControlSet();
	}
	internal sealed class StreamScopeControlSet 
	{	
		internal static readonly StreamScopeControlSet categoryPosition = new StreamScopeControlSet();
	}
	internal sealed class StreamScopeGroupConverter 
	{	
		protected internal static readonly StreamScopeGroupConverter categoryPosition = new StreamScopeGroupConverter();
	}
	internal sealed class StreamSerializerControlSet 
	{	
		protected internal static readonly StreamSerializerControlSet categoryPosition = new StreamSerializerControlSet();
	}
	internal sealed class StreamServiceControlSet 
	{	
		internal static readonly StreamServiceControlSet categoryPosition = new StreamServiceControlSet();
	}
	internal sealed class StreamServiceGroupConverter 
	{	
		protected internal static readonly StreamServiceGroupConverter categoryPosition = new StreamServiceGroupConverter();
	}
	/// <summary>
	/// StreamSetControlSet has no StreamSetGroupConverter partner in this run, unlike
	/// StreamSettingsControlSet below. Each class stands alone, so the absent partner affects
	/// nothing here.
	/// </summary>
	internal sealed class StreamSetControlSet 
	{	
		internal static readonly StreamSetControlSet categoryPosition = new StreamSetControlSet();
	}
	internal sealed class StreamSettingsControlSet 
	{	
		protected internal static readonly StreamSettingsControlSet categoryPosition = new StreamSettingsControlSet();
	}
	internal sealed class StreamSettingsGroupConverter 
	{	
		protected internal static readonly StreamSettingsGroupConverter categoryPosition = new StreamSettingsGroupConverter();
	}
	internal sealed class StreamSiteControlSet 
	{	
		internal static readonly StreamSiteControlSet categoryPosition = new StreamSiteControlSet();
	}
	internal sealed class StreamStackControlSet 
	{	
		protected internal static readonly StreamStackControlSet categoryPosition = new StreamStackControlSet();
	}
	internal sealed class StreamStreamControlSet 
	{	
		internal static readonly StreamStreamControlSet categoryPosition = new StreamStreamControlSet();
	}
	internal sealed class StreamTableControlSet 
	{	
		protected internal static readonly StreamTableControlSet categoryPosition = new StreamTableControlSet();
	}
	internal sealed class StreamTableGroupConverter 
	{	
		protected internal static readonly StreamTableGroupConverter categoryPosition = new StreamTableGroupConverter();
	}
	internal sealed class StreamTokenControlSet 
	{	
		internal static readonly StreamTokenControlSet categoryPosition = new StreamTokenControlSet();
	}
	internal sealed class StreamTreeControlSet 
	{	
		protected internal static readonly StreamTreeControlSet categoryPosition = new StreamTreeControlSet();
	}
	internal sealed class StreamTypeControlSet 
	{	
		internal static readonly StreamTypeControlSet categoryPosition = new StreamTypeControlSet();
	}
	internal sealed class StreamTypeGroupConverter 
	{	
		/// <summary>
		/// Last Stream-prefixed class. Its field is fixed once initialized, so caching the value in
		/// a local gives the same object as reading the field again.
		/// </summary>
		internal static readonly StreamTypeGroupConverter categoryPosition = new StreamTypeGroupConverter();
	}
	internal sealed class StubAttributeControlSet 
	{	
		/// <summary>
		/// Every field in the Stub run follows the same rule: one object per field, made by the
		/// class's static initializer. The modifier only chooses between internal and protected
		/// internal.
		/// </summary>
		protected internal static readonly StubAttributeControlSet categoryPosition = new StubAttributeControlSet();
	}
	internal sealed class StubCollectionControlSet 
	{	
		internal static readonly StubCollectionControlSet categoryPosition = new StubCollectionControlSet();
	}
	internal sealed class StubCollectionGroupConverter 
	{	
		internal static readonly StubCollectionGroupConverter categoryPosition = new StubCollectionGroupConverter();
	}
	internal sealed class StubContextControlSet 
	{	
		internal static readonly StubContextControlSet categoryPosition = new StubContextControlSet();
	}
	internal sealed class StubContextGroupConverter 
	{	
		protected internal static readonly StubContextGroupConverter categoryPosition = new StubContextGroupConverter();
	}
	/// <summary>
	/// Holds two static instances, not one. They are separate objects of the same type, so code
	/// that picks parentQuery instead of categoryPosition gets a different reference with identical
	/// behaviour.
	/// </summary>
	internal sealed class StubControlSet 
	{	
		/// <summary>
		/// Declared first, so its initializer runs before categoryPosition's, because static field
		/// initializers run in textual order. StubControlSet.parentQuery ==
		/// StubControlSet.categoryPosition evaluates to false.
		/// </summary>
		protected internal static readonly StubControlSet parentQuery = new StubControlSet();
		/// <summary>
		/// Plain internal beside the protected internal parentQuery. In a sealed class both reach
		/// the same code, so only the name decides which object a caller receives.
		/// </summary>
		internal static readonly StubControlSet categoryPosition = new StubControlSet();
	}
	internal sealed class StubConverterControlSet 
	{	
		internal static readonly StubConverterControlSet categoryPosition = new StubConverterControlSet();
	}
	internal sealed class StubDesignerControlSet 
	{	
		protected internal static readonly StubDesignerControlSet categoryPosition = new StubDesignerControlSet();
	}
	internal sealed class StubDictionaryControlSet 
	{	
		internal static readonly StubDictionaryControlSet categoryPosition = new StubDictionaryControlSet();
	}
	internal sealed class StubDictionaryGroupConverter 
	{	
		protected internal static readonly StubDictionaryGroupConverter categoryPosition = new StubDictionaryGroupConverter();
	}
	internal sealed class StubEditorControlSet 
	{	
		internal static readonly StubEditorControlSet categoryPosition = new StubEditorControlSet();
	}
	internal sealed class StubEditorGroupConverter 
	{	
		protected internal static readonly StubEditorGroupConverter categoryPosition = new StubEditorGroupConverter();
	}
	internal sealed class StubEventArgsControlSet 
	{	
		protected internal static readonly StubEventArgsControlSet categoryPosition = new StubEventArgsControlSet();
	}
	internal sealed class StubFactoryControlSet 
	{	
		internal static readonly StubFactoryControlSet categoryPosition = new StubFactoryControlSet();
	}
	internal sealed class StubFactoryGroupConverter 
	{	
		protected internal static readonly StubFactoryGroupConverter categoryPosition = new StubFactoryGroupConverter();
	}
	/// <summary>
	/// Same two-field layout as StubControlSet, but the types are unrelated.
	/// StubGroupConverter.parentQuery can never equal StubControlSet.parentQuery.
	/// </summary>
	internal sealed class StubGroupConverter 
	{	
		/// <summary>
		/// Created first, then categoryPosition. Neither initializer reads the other field, so
		/// their order affects only which object is allocated first, not either field's final
		/// value.
		/// </summary>
		protected internal static readonly StubGroupConverter parentQuery = new StubGroupConverter();
		internal static readonly StubGroupConverter categoryPosition = new StubGroupConverter();
	}
	internal sealed class StubHelperControlSet 
	{	
		internal static readonly StubHelperControlSet categoryPosition = new StubHelperControlSet();
	}
	internal sealed class StubHelperGroupConverter 
	{	
		protected internal static readonly StubHelperGroupConverter categoryPosition = new StubHelperGroupConverter();
	}
	internal sealed class StubInfoControlSet 
	{	
		protected internal static readonly StubInfoControlSet categoryPosition = new StubInfoControlSet();
	}
	internal sealed class StubInfoGroupConverter 
	{	
		internal static readonly StubInfoGroupConverter categoryPosition = new StubInfoGroupConverter();
	}
	/// <summary>
	/// Only the static initializer stores into this field. The compiler rejects any other
	/// assignment, even one inside StubInvokerControlSet, because the field is readonly.
	/// </summary>
	internal sealed class StubInvokerControlSet 
	{	
		protected internal static readonly StubInvokerControlSet categoryPosition = new StubInvokerControlSet();
	}
	internal sealed class StubInvokerGroupConverter 
	{	
		protected internal static readonly StubInvokerGroupConverter categoryPosition = new StubInvokerGroupConverter();
	}
	internal sealed class StubLayoutControlSet 
	{	
		protected internal static readonly StubLayoutControlSet categoryPosition = new StubLayoutControlSet();
	}
	/// <summary>
	/// Nothing in StubListControlSet overrides Equals. Searches that rely on Equals, such as
	/// List&lt;object&gt;.Contains, find this object only by its exact reference.
	/// </summary>
	internal sealed class StubListControlSet 
	{	
		protected internal static readonly StubListControlSet categoryPosition = new StubListControlSet();
	}
	internal sealed class StubLoaderControlSet 
	{	
		internal static readonly StubLoaderControlSet categoryPosition = new StubLoaderControlSet();
	}
	internal sealed class StubLoaderGroupConverter 
	{	
		protected internal static readonly StubLoaderGroupConverter categoryPosition = new StubLoaderGroupConverter();
	}
	internal sealed class StubManagerControlSet 
	{	
		internal static readonly StubManagerControlSet categoryPosition = new StubManagerControlSet();
	}
	internal sealed class StubOptionsControlSet 
	{	
		protected internal static readonly StubOptionsControlSet categoryPosition = new StubOptionsControlSet();
	}
	/// <summary>
	/// The Options pair differs only in modifier: StubOptionsControlSet.categoryPosition is
	/// protected internal and this one is internal. In sealed classes that makes no difference in
	/// reach.
	/// </summary>
	internal sealed class StubOptionsGroupConverter 
	{	
		internal static readonly StubOptionsGroupConverter categoryPosition = new StubOptionsGroupConverter();
	}
	internal sealed class StubProviderControlSet 
	{	
		protected internal static readonly StubProviderControlSet categoryPosition = new StubProviderControlSet();
	}
	internal sealed class StubProviderGroupConverter 
	{	
		internal static readonly StubProviderGroupConverter categoryPosition = new StubProviderGroupConverter();
	}
	internal sealed class StubQueueControlSet 
	{	
		internal static readonly StubQueueControlSet categoryPosition = new StubQueueControlSet();
	}
	/// <summary>
	/// GetHashCode on this object returns the runtime's identity hash, which stays stable for the
	/// object's lifetime. It can therefore key a Dictionary&lt;object, T&gt; across repeated reads
	/// of the field.
	/// </summary>
	internal sealed class StubResolverControlSet 
	{	
		internal static readonly StubResolverControlSet categoryPosition = new StubResolverControlSet();
	}
	internal sealed class StubScopeControlSet 
	{	
		protected internal static readonly StubScopeControlSet categoryPosition = new StubScopeControlSet();
	}
	internal sealed class StubSerializerControlSet 
	{	
		protected internal static readonly StubSerializerControlSet categoryPosition = new StubSerializerControlSet();
	}
	internal sealed class StubServiceControlSet 
	{	
		internal static readonly StubServiceControlSet categoryPosition = new StubServiceControlSet();
	}
	internal sealed class StubSetControlSet 
	{	
		/// <summary>
		/// The type initializer for StubSetControlSet allocates exactly one object here. Any
		/// further instance has to come from an explicit new elsewhere.
		/// </summary>
		protected internal static readonly StubSetControlSet categoryPosition = new StubSetControlSet();
	}
	internal sealed class StubSetGroupConverter 
	{	
		protected internal static readonly StubSetGroupConverter categoryPosition = new StubSetGroupConverter();
	}
	internal sealed class StubSettingsControlSet 
	{	
		protected internal static readonly StubSettingsControlSet categoryPosition = new StubSettingsControlSet();
	}
	internal sealed class StubSiteControlSet 
	{	
		internal static readonly StubSiteControlSet categoryPosition = new StubSiteControlSet();
	}
	internal sealed class StubStackControlSet 
	{	
		/// <summary>
		/// Never null once initialized, because the initializer stores the result of new, and new
		/// cannot return null.
		/// </summary>
		protected internal static readonly StubStackControlSet categoryPosition = new StubStackControlSet();
	}
	internal sealed class StubStreamControlSet 
	{	
		internal static readonly StubStreamControlSet categoryPosition = new StubStreamControlSet();
	}
	internal sealed class StubStreamGroupConverter 
	{	
		protected internal static readonly StubStreamGroupConverter categoryPosition = new StubStreamGroupConverter();
	}
	internal sealed class StubTableControlSet 
	{	
		internal static readonly StubTableControlSet categoryPosition = new StubTableControlSet();
	}
	internal sealed class StubTokenControlSet 
	{	
		internal static readonly StubTokenControlSet categoryPosition = new StubTokenControlSet();
	}
	internal sealed class StubTokenGroupConverter 
	{	
		protected internal static readonly StubTokenGroupConverter categoryPosition = new StubTokenGroupConverter();
	}
	/// <summary>
	/// StubTreeControlSet and StubTreeGroupConverter are unrelated sealed types. An object of one
	/// is never an instance of the other, so is-checks between them are always false.
	/// </summary>
	internal sealed class StubTreeControlSet 
	{	
		internal static readonly StubTreeControlSet categoryPosition = new StubTreeControlSet();
	}
	internal sealed class StubTreeGroupConverter 
	{	
		internal static readonly StubTreeGroupConverter categoryPosition = new StubTreeGroupConverter();
	}
	internal sealed class StubTypeControlSet 
	{	
		protected internal static readonly StubTypeControlSet categoryPosition = new StubTypeControlSet();
	}
	internal sealed class StubTypeGroupConverter 
	{	
		/// <summary>
		/// Last of the Stub run. Its protected internal field behaves exactly like the internal
		/// ones, because nothing can derive from the sealed class.
		/// </summary>
		protected internal static readonly StubTypeGroupConverter categoryPosition = new StubTypeGroupConverter();
	}
	/// <summary>
	/// Begins the Symbol-prefixed classes, each declared with the same empty sealed shape and a
	/// single categoryPosition field.
	/// </summary>
	internal sealed class SymbolAttributeControlSet 
	{	
		internal static readonly SymbolAttributeControlSet categoryPosition = new SymbolAttributeControlSet();
	}
	internal sealed class SymbolAttributeGroupConverter 
	{	
		protected internal static readonly SymbolAttributeGroupConverter categoryPosition = new SymbolAttributeGroupConverter();
	}
	internal sealed class SymbolCollectionControlSet 
	{	
		protected internal static readonly SymbolCollectionControlSet categoryPosition = new SymbolCollectionControlSet();
	}
	internal sealed class SymbolCollectionGroupConverter 
	{	
		protected internal static readonly SymbolCollectionGroupConverter categoryPosition = new SymbolCollectionGroupConverter();
	}
	internal sealed class SymbolContextControlSet 
	{	
		internal static readonly SymbolContextControlSet categoryPosition;
	}
	internal sealed class SymbolContextGroupConverter 
	{	
		internal static readonly SymbolContextGroupConverter categoryPosition;
	}
	internal sealed class SymbolControlSet 
	{	
		/// <summary>
		/// ToString() on this object yields DRDModeler.SymbolControlSet, the default type-name text
		/// from object, and that is the only readable output the object can give.
		/// </summary>
		internal static readonly SymbolControlSet categoryPosition = new SymbolControlSet();
	}
	internal sealed class SymbolConverterControlSet 
	{	
		protected internal static readonly SymbolConverterControlSet categoryPosition = new SymbolConverterControlSet();
	}
	internal sealed class SymbolDesignerControlSet 
	{	
		internal static readonly SymbolDesignerControlSet categoryPosition = new SymbolDesignerControlSet();
	}
	internal sealed class SymbolDictionaryControlSet 
	{	
		internal static readonly SymbolDictionaryControlSet categoryPosition = new SymbolDictionaryControlSet();
	}
	internal sealed class SymbolDictionaryGroupConverter 
	{	
		/// <summary>
		/// readonly stops reassignment of the field but not the creation of look-alikes. new
		/// SymbolDictionaryGroupConverter() compiles anywhere in the assembly and gives an object
		/// unequal to this one.
		/// </summary>
		protected internal static readonly SymbolDictionaryGroupConverter categoryPosition = new SymbolDictionaryGroupConverter();
	}
	internal sealed class SymbolEditorControlSet 
	{	
		protected internal static readonly SymbolEditorControlSet categoryPosition = new SymbolEditorControlSet();
	}
	internal sealed class SymbolEventArgsControlSet 
	{	
		protected internal static readonly SymbolEventArgsControlSet categoryPosition = new SymbolEventArgsControlSet();
	}
	internal sealed class SymbolEventArgsGroupConverter 
	{	
		protected internal static readonly SymbolEventArgsGroupConverter categoryPosition = new SymbolEventArgsGroupConverter();
	}
	internal sealed class SymbolFactoryControlSet 
	{	
		internal static readonly SymbolFactoryControlSet categoryPosition = new SymbolFactoryControlSet();
	}
	internal sealed class SymbolGroupConverter 
	{	
		/// <summary>
		/// The field type and the held object's type are the same sealed class. A pattern match "is
		/// SymbolGroupConverter g" on this value therefore succeeds, and g is this very object.
		/// </summary>
		protected internal static readonly SymbolGroupConverter categoryPosition = new SymbolGroupConverter();
	}
	internal sealed class SymbolHelperControlSet 
	{	
		internal static readonly SymbolHelperControlSet categoryPosition = new SymbolHelperControlSet();
	}
	internal sealed class SymbolHelperGroupConverter 
	{	
		internal static readonly SymbolHelperGroupConverter categoryPosition = new SymbolHelperGroupConverter();
	}
	internal sealed class SymbolInfoControlSet 
	{	
		protected internal static readonly SymbolInfoControlSet categoryPosition = new SymbolInfoControlSet();
	}
	internal sealed class SymbolInvokerControlSet 
	{	
		/// <summary>
		/// Storing this value in two places and comparing them with ReferenceEquals yields true.
		/// Comparing it with another new SymbolInvokerControlSet yields false.
		/// </summary>
		internal static readonly SymbolInvokerControlSet categoryPosition = new SymbolInvokerControlSet();
	}
	internal sealed class SymbolLayoutControlSet 
	{	
		protected internal static readonly SymbolLayoutControlSet categoryPosition = new SymbolLayoutControlSet();
	}
	internal sealed class SymbolLayoutGroupConverter 
	{	
		internal static readonly SymbolLayoutGroupConverter categoryPosition = new SymbolLayoutGroupConverter();
	}
	internal sealed class SymbolListControlSet 
	{	
		protected internal static readonly SymbolListControlSet categoryPosition = new SymbolListControlSet();
	}
	internal sealed class SymbolLoaderControlSet 
	{	
		internal static readonly SymbolLoaderControlSet categoryPosition = new SymbolLoaderControlSet();
	}
	internal sealed class SymbolManagerControlSet 
	{	
		internal static readonly SymbolManagerControlSet categoryPosition = new SymbolManagerControlSet();
	}
	internal sealed class SymbolManagerGroupConverter 
	{	
		/// <summary>
		/// Both Manager classes in the Symbol run use plain internal, so each field is reachable
		/// from exactly the code that can name its declaring class.
		/// </summary>
		internal static readonly SymbolManagerGroupConverter categoryPosition = new SymbolManagerGroupConverter();
	}
	internal sealed class SymbolOptionsControlSet 
	{	
		protected internal static readonly SymbolOptionsControlSet categoryPosition = new SymbolOptionsControlSet();
	}
	internal sealed class SymbolProviderControlSet 
	{	
		protected internal static readonly SymbolProviderControlSet categoryPosition = new SymbolProviderControlSet();
	}
	internal sealed class SymbolQueueControlSet 
	{	
		protected internal static readonly SymbolQueueControlSet categoryPosition = new SymbolQueueControlSet();
	}
	internal sealed class SymbolQueueGroupConverter 
	{	
		/// <summary>
		/// The Queue converter's initializer runs independently of SymbolQueueControlSet's. Which
		/// class is first used decides which of the two objects is built first.
		/// </summary>
		internal static readonly SymbolQueueGroupConverter categoryPosition = new SymbolQueueGroupConverter();
	}
	internal sealed class SymbolResolverControlSet 
	{	
		internal static readonly SymbolResolverControlSet categoryPosition = new SymbolResolverControlSet();
	}
	internal sealed class SymbolResolverGroupConverter 
	{	
		internal static readonly SymbolResolverGroupConverter categoryPosition = new SymbolResolverGroupConverter();
	}
	internal sealed class SymbolScopeControlSet 
	{	
		internal static readonly SymbolScopeControlSet categoryPosition = new SymbolScopeControlSet();
	}
	internal sealed class SymbolSerializerControlSet 
	{	
		protected internal static readonly SymbolSerializerControlSet categoryPosition = new SymbolSerializerControlSet();
	}
	internal sealed class SymbolServiceControlSet 
	{	
		/// <summary>
		/// This static field keeps the object alive for as long as SymbolServiceControlSet is
		/// loaded, so a weak reference to it is not cleared while the type remains loaded.
		/// </summary>
		internal static readonly SymbolServiceControlSet categoryPosition = new SymbolServiceControlSet();
	}
	internal sealed class SymbolServiceGroupConverter 
	{	
		protected internal static readonly SymbolServiceGroupConverter categoryPosition = new SymbolServiceGroupConverter();
	}
	internal sealed class SymbolSetControlSet 
	{	
		protected internal static readonly SymbolSetControlSet categoryPosition = new SymbolSetControlSet();
	}
	internal sealed class SymbolSetGroupConverter 
	{	
		internal static readonly SymbolSetGroupConverter categoryPosition = new SymbolSetGroupConverter();
	}
	internal sealed class SymbolSettingsControlSet 
	{	
		protected internal static readonly SymbolSettingsControlSet categoryPosition = new SymbolSettingsControlSet();
	}
	internal sealed class SymbolSettingsGroupConverter 
	{	
		protected internal static readonly SymbolSettingsGroupConverter categoryPosition = new SymbolSettingsGroupConverter();
	}
	internal sealed class SymbolSiteControlSet 
	{	
		protected internal static readonly SymbolSiteControlSet categoryPosition = new SymbolSiteControlSet();
	}
	internal sealed class SymbolSiteGroupConverter 
	{	
		protected internal static readonly SymbolSiteGroupConverter categoryPosition = new SymbolSiteGroupConverter();
	}
	internal sealed class SymbolStackControlSet 
	{	
		protected internal static readonly SymbolStackControlSet categoryPosition = new SymbolStackControlSet();
	}
	internal sealed class SymbolStreamControlSet 
	{	
		/// <summary>
		/// Whichever thread first touches SymbolStreamControlSet runs the initializer. Threads that
		/// arrive during that run wait, then read the finished reference.
		/// </summary>
		internal static readonly SymbolStreamControlSet categoryPosition = new SymbolStreamControlSet();
	}
	internal sealed class SymbolTableControlSet 
	{	
		internal static readonly SymbolTableControlSet categoryPosition = new SymbolTableControlSet();
	}
	internal sealed class SymbolTokenControlSet 
	{	
		protected internal static readonly SymbolTokenControlSet categoryPosition = new SymbolTokenControlSet();
	}
	internal sealed class SymbolTokenGroupConverter 
	{	
		internal static readonly SymbolTokenGroupConverter categoryPosition = new SymbolTokenGroupConverter();
	}
	internal sealed class SymbolTreeControlSet 
	{	
		protected internal static readonly SymbolTreeControlSet categoryPosition = new SymbolTreeControlSet();
	}
	internal sealed class SymbolTypeControlSet 
	{	
		/// <summary>
		/// Ends the Symbol run. This field points at an object whose only type is
		/// SymbolTypeControlSet, since sealed rules out subtypes.
		/// </summary>
		protected internal static readonly SymbolTypeControlSet categoryPosition = new SymbolTypeControlSet();
	}
	internal sealed class TemplateAttributeControlSet 
	{	
		/// <summary>
		/// Template-prefixed classes begin here. Several of them, unlike most classes above, keep
		/// two static instances under the names parentQuery and categoryPosition.
		/// </summary>
		internal static readonly TemplateAttributeControlSet categoryPosition = new TemplateAttributeControlSet();
	}
	internal sealed class TemplateAttributeGroupConverter 
	{	
		protected internal static readonly TemplateAttributeGroupConverter categoryPosition = new TemplateAttributeGroupConverter();
	}
	internal sealed class TemplateCollectionControlSet 
	{	
		protected internal static readonly TemplateCollectionControlSet categoryPosition = new TemplateCollectionControlSet();
	}
	internal sealed class TemplateContextControlSet 
	{	
		internal static readonly TemplateContextControlSet categoryPosition = new TemplateContextControlSet();
	}
	internal sealed class TemplateContextGroupConverter 
	{	
		internal static readonly TemplateContextGroupConverter categoryPosition = new TemplateContextGroupConverter();
	}
	internal sealed class TemplateControlSet 
	{	
		internal static readonly TemplateControlSet categoryPosition = new TemplateControlSet();
	}
	internal sealed class TemplateConverterControlSet 
	{	
		protected internal static readonly TemplateConverterControlSet categoryPosition = new TemplateConverterControlSet();
	}
	internal sealed class TemplateConverterGroupConverter 
	{	
		protected internal static readonly TemplateConverterGroupConverter categoryPosition = new TemplateConverterGroupConverter();
	}
	internal sealed class TemplateDesignerControlSet 
	{	
		internal static readonly TemplateDesignerControlSet categoryPosition = new TemplateDesignerControlSet();
	}
	internal sealed class TemplateDesignerGroupConverter 
	{	
		protected internal static readonly TemplateDesignerGroupConverter categoryPosition = new TemplateDesignerGroupConverter();
	}
	internal sealed class TemplateDictionaryControlSet 
	{	
		internal static readonly TemplateDictionaryControlSet categoryPosition = new TemplateDictionaryControlSet();
	}
	internal sealed class TemplateEditorControlSet 
	{	
		internal static readonly TemplateEditorControlSet categoryPosition = new TemplateEditorControlSet();
	}
	internal sealed class TemplateEventArgsControlSet 
	{	
		/// <summary>
		/// parentQuery is assigned first because it precedes categoryPosition in the class. The two
		/// objects differ, so
		/// TemplateEventArgsControlSet.parentQuery.Equals(TemplateEventArgsControlSet.categoryPosition)
		/// returns false.
		/// </summary>
		internal static readonly TemplateEventArgsControlSet parentQuery = new TemplateEventArgsControlSet();
		/// <summary>
		/// The modifiers here are the reverse of StubControlSet's pair: parentQuery is internal and
		/// categoryPosition is protected internal. The sealed class makes the two equivalent.
		/// </summary>
		protected internal static readonly TemplateEventArgsControlSet categoryPosition = new TemplateEventArgsControlSet();
	}
	internal sealed class TemplateFactoryControlSet 
	{	
		protected internal static readonly TemplateFactoryControlSet categoryPosition = new TemplateFactoryControlSet();
	}
	internal sealed class TemplateGroupConverter 
	{	
		protected internal static readonly TemplateGroupConverter categoryPosition = new TemplateGroupConverter();
	}
	internal sealed class TemplateHelperControlSet 
	{	
		protected internal static readonly TemplateHelperControlSet categoryPosition = new TemplateHelperControlSet();
	}
	internal sealed class TemplateHelperGroupConverter 
	{	
		protected internal static readonly TemplateHelperGroupConverter categoryPosition = new TemplateHelperGroupConverter();
	}
	internal sealed class TemplateInfoControlSet 
	{	
		internal static readonly TemplateInfoControlSet categoryPosition = new TemplateInfoControlSet();
	}
	internal sealed class TemplateInfoGroupConverter 
	{	
		protected internal static readonly TemplateInfoGroupConverter categoryPosition = new TemplateInfoGroupConverter();
	}
	internal sealed class TemplateInvokerControlSet 
	{	
		/// <summary>
		/// Same two-object arrangement as TemplateEventArgsControlSet. Code holding a
		/// TemplateInvokerControlSet can tell which field it came from only by calling
		/// ReferenceEquals against each field.
		/// </summary>
		internal static readonly TemplateInvokerControlSet parentQuery = new TemplateInvokerControlSet();
		protected internal static readonly TemplateInvokerControlSet categoryPosition = new TemplateInvokerControlSet();
	}
	internal sealed class TemplateInvokerGroupConverter 
	{	
		internal static readonly TemplateInvokerGroupConverter categoryPosition = new TemplateInvokerGroupConverter();
	}
	internal sealed class TemplateLayoutControlSet 
	{	
		protected internal static readonly TemplateLayoutControlSet categoryPosition = new TemplateLayoutControlSet();
	}
	internal sealed class TemplateListControlSet 
	{	
		/// <summary>
		/// For TemplateListControlSet, parentQuery is created before categoryPosition. Both are
		/// non-null once the type initializer finishes, because each initializer stores a fresh
		/// object.
		/// </summary>
		internal static readonly TemplateListControlSet parentQuery = new TemplateListControlSet();
		protected internal static readonly TemplateListControlSet categoryPosition = new TemplateListControlSet();
	}
	internal sealed class TemplateListGroupConverter 
	{	
		protected internal static readonly TemplateListGroupConverter categoryPosition = new TemplateListGroupConverter();
	}
	internal sealed class TemplateLoaderControlSet 
	{	
		internal static readonly TemplateLoaderControlSet categoryPosition = new TemplateLoaderControlSet();
	}
	internal sealed class TemplateLoaderGroupConverter 
	{	
		internal static readonly TemplateLoaderGroupConverter categoryPosition = new TemplateLoaderGroupConverter();
	}
	internal sealed class TemplateManagerControlSet 
	{	
		/// <summary>
		/// In this class the order is reversed. categoryPosition is declared, and therefore
		/// initialized, before parentQuery, because static initializers follow declaration order.
		/// </summary>
		protected internal static readonly TemplateManagerControlSet categoryPosition = new TemplateManagerControlSet();
		/// <summary>
		/// The second object made by the type initializer, distinct from categoryPosition. A
		/// dictionary keyed by these objects keeps two separate entries for
		/// TemplateManagerControlSet.
		/// </summary>
		internal static readonly TemplateManagerControlSet parentQuery = new TemplateManagerControlSet();
	}
	internal sealed class TemplateManagerGroupConverter 
	{	
		protected internal static readonly TemplateManagerGroupConverter categoryPosition = new TemplateManagerGroupConverter();
	}
	internal sealed class TemplateOptionsControlSet 
	{	
		internal static readonly TemplateOptionsControlSet categoryPosition = new TemplateOptionsControlSet();
	}
	internal sealed class TemplateProviderControlSet 
	{	
		internal static readonly TemplateProviderControlSet categoryPosition = new TemplateProviderControlSet();
	}
	internal sealed class TemplateQueueControlSet 
	{	
		/// <summary>
		/// A reference to this object held in a local or passed as an argument stays equal to
		/// TemplateQueueControlSet.categoryPosition, because no code can swap the field afterwards.
		/// </summary>
		internal static readonly TemplateQueueControlSet categoryPosition = new TemplateQueueControlSet();
	}
	internal sealed class TemplateResolverControlSet 
	{	
		internal static readonly TemplateResolverControlSet categoryPosition = new TemplateResolverControlSet();
	}
	internal sealed class TemplateScopeControlSet 
	{	
		protected internal static readonly TemplateScopeControlSet categoryPosition = new TemplateScopeControlSet();
	}
	internal sealed class TemplateSerializerControlSet 
	{	
		protected internal static readonly TemplateSerializerControlSet categoryPosition = new TemplateSerializerControlSet();
	}
	internal sealed class TemplateSerializerGroupConverter 
	{	
		protected internal static readonly TemplateSerializerGroupConverter categoryPosition = new TemplateSerializerGroupConverter();
	}
	internal sealed class TemplateServiceControlSet 
	{	
		protected internal static readonly TemplateServiceControlSet categoryPosition = new TemplateServiceControlSet();
	}
	internal sealed class TemplateSetControlSet 
	{	
		protected internal static readonly TemplateSetControlSet categoryPosition = new TemplateSetControlSet();
	}
	internal sealed class TemplateSettingsControlSet 
	{	
		/// <summary>
		/// TemplateSettingsControlSet uses the parentQuery-first order. Neither initializer reads
		/// the other field, so declaration order decides only which object is allocated first.
		/// </summary>
		internal static readonly TemplateSettingsControlSet parentQuery = new TemplateSettingsControlSet();
		protected internal static readonly TemplateSettingsControlSet categoryPosition = new TemplateSettingsControlSet();
	}
	internal sealed class TemplateSiteControlSet 
	{	
		protected internal static readonly TemplateSiteControlSet categoryPosition = new TemplateSiteControlSet();
	}
	internal sealed class TemplateStackControlSet 
	{	
		protected internal static readonly TemplateStackControlSet categoryPosition = new TemplateStackControlSet();
	}
	internal sealed class TemplateStreamControlSet 
	{	
		/// <summary>
		/// This object is fixed by TemplateStreamControlSet's own type initializer and is
		/// unaffected by TemplateStreamGroupConverter below.
		/// </summary>
		protected internal static readonly TemplateStreamControlSet categoryPosition = new TemplateStreamControlSet();
	}
	internal sealed class TemplateStreamGroupConverter 
	{	
		protected internal static readonly TemplateStreamGroupConverter categoryPosition = new TemplateStreamGroupConverter();
	}
	internal sealed class TemplateTableControlSet 
	{	
		protected internal static readonly TemplateTableControlSet categoryPosition = new TemplateTableControlSet();
	}
	internal sealed class TemplateTableGroupConverter 
	{	
		internal static readonly TemplateTableGroupConverter categoryPosition = new TemplateTableGroupConverter();
	}
	internal sealed class TemplateTokenControlSet 
	{	
		protected internal static readonly TemplateTokenControlSet categoryPosition = new TemplateTokenControlSet();
	}
	internal sealed class TemplateTokenGroupConverter 
	{	
		internal static readonly TemplateTokenGroupConverter categoryPosition = new TemplateTokenGroupConverter();
	}
	internal sealed class TemplateTreeControlSet 
	{	
		internal static readonly TemplateTreeControlSet categoryPosition = new TemplateTreeControlSet();
	}
	internal sealed class TemplateTypeControlSet 
	{	
		/// <summary>
		/// TemplateTypeControlSet gives parentQuery protected internal and categoryPosition
		/// internal. Declaration order still puts parentQuery's object first.
		/// </summary>
		protected internal static readonly TemplateTypeControlSet parentQuery = new TemplateTypeControlSet();
		internal static readonly TemplateTypeControlSet categoryPosition = new TemplateTypeControlSet();
	}
	internal sealed class TextFileAttributeControlSet 
	{	
		/// <summary>
		/// TextFile-prefixed classes finish the namespace and return to the single-field layout,
		/// each with a self-typed static readonly instance.
		/// </summary>
		protected internal static readonly TextFileAttributeControlSet categoryPosition = new TextFileAttributeControlSet();
	}
	internal sealed class TextFileCollectionControlSet 
	{	
		internal static readonly TextFileCollectionControlSet categoryPosition = new TextFileCollectionControlSet();
	}
	internal sealed class TextFileContextControlSet 
	{	
		internal static readonly TextFileContextControlSet categoryPosition = new TextFileContextControlSet();
	}
	internal sealed class TextFileContextGroupConverter 
	{	
		internal static readonly TextFileContextGroupConverter categoryPosition = new TextFileContextGroupConverter();
	}
	internal sealed class TextFileControlSet 
	{	
		/// <summary>
		/// TextFileControlSet has no middle word in its name but otherwise matches its neighbours.
		/// Its implicit public constructor lets more instances exist alongside this one.
		/// </summary>
		internal static readonly TextFileControlSet categoryPosition = new TextFileControlSet();
	}
	internal sealed class TextFileConverterControlSet 
	{	
		protected internal static readonly TextFileConverterControlSet categoryPosition = new TextFileConverterControlSet();
	}
	internal sealed class TextFileConverterGroupConverter 
	{	
		internal static readonly TextFileConverterGroupConverter categoryPosition = new TextFileConverterGroupConverter();
	}
	internal sealed class TextFileDesignerControlSet 
	{	
		protected internal static readonly TextFileDesignerControlSet categoryPosition = new TextFileDesignerControlSet();
	}
	internal sealed class TextFileDictionaryControlSet 
	{	
		internal static readonly TextFileDictionaryControlSet categoryPosition = new TextFileDictionaryControlSet();
	}
	internal sealed class TextFileEditorControlSet 
	{	
		internal static readonly TextFileEditorControlSet categoryPosition = new TextFileEditorControlSet();
	}
	internal sealed class TextFileEditorGroupConverter 
	{	
		protected internal static readonly TextFileEditorGroupConverter categoryPosition = new TextFileEditorGroupConverter();
	}
	internal sealed class TextFileEventArgsControlSet 
	{	
		internal static readonly TextFileEventArgsControlSet categoryPosition = new TextFileEventArgsControlSet();
	}
	internal sealed class TextFileEventArgsGroupConverter 
	{	
		/// <summary>
		/// An is-check of this value against TextFileEventArgsControlSet is always false. The
		/// classes are unrelated sealed types, and neither can hold the other's object.
		/// </summary>
		protected internal static readonly TextFileEventArgsGroupConverter categoryPosition = new TextFileEventArgsGroupConverter();
	}
	internal sealed class TextFileFactoryControlSet 
	{	
		protected internal static readonly TextFileFactoryControlSet categoryPosition = new TextFileFactoryControlSet();
	}
	internal sealed class TextFileFactoryGroupConverter 
	{	
		internal static readonly TextFileFactoryGroupConverter categoryPosition = new TextFileFactoryGroupConverter();
	}
	internal sealed class TextFileGroupConverter 
	{	
		protected internal static readonly TextFileGroupConverter categoryPosition = new TextFileGroupConverter();
	}
	internal sealed class TextFileHelperControlSet 
	{	
		internal static readonly TextFileHelperControlSet categoryPosition = new TextFileHelperControlSet();
	}
	internal sealed class TextFileHelperGroupConverter 
	{	
		/// <summary>
		/// Both TextFileHelper classes are internal, so their fields are visible to the same code
		/// that can name the classes.
		/// </summary>
		internal static readonly TextFileHelperGroupConverter categoryPosition = new TextFileHelperGroupConverter();
	}
	internal sealed class TextFileInfoControlSet 
	{	
		protected internal static readonly TextFileInfoControlSet categoryPosition = new TextFileInfoControlSet();
	}
	internal sealed class TextFileInfoGroupConverter 
	{	
		protected internal static readonly TextFileInfoGroupConverter categoryPosition = new TextFileInfoGroupConverter();
	}
	internal sealed class TextFileInvokerControlSet 
	{	
		internal static readonly TextFileInvokerControlSet categoryPosition = new TextFileInvokerControlSet();
	}
	internal sealed class TextFileInvokerGroupConverter 
	{	
		internal static readonly TextFileInvokerGroupConverter categoryPosition = new TextFileInvokerGroupConverter();
	}
	internal sealed class TextFileLayoutControlSet 
	{	
		internal static readonly TextFileLayoutControlSet categoryPosition = new TextFileLayoutControlSet();
	}
	internal sealed class TextFileLayoutGroupConverter 
	{	
		/// <summary>
		/// The Layout pair are both internal. Their objects compare unequal to each other under any
		/// default comparison, because they are different objects of different types.
		/// </summary>
		internal static readonly TextFileLayoutGroupConverter categoryPosition = new TextFileLayoutGroupConverter();
	}
	internal sealed class TextFileListControlSet 
	{	
		protected internal static readonly TextFileListControlSet categoryPosition = new TextFileListControlSet();
	}
	internal sealed class TextFileListGroupConverter 
	{	
		protected internal static readonly TextFileListGroupConverter categoryPosition = new TextFileListGroupConverter();
	}
	internal sealed class TextFileLoaderControlSet 
	{	
		protected internal static readonly TextFileLoaderControlSet categoryPosition = new TextFileLoaderControlSet();
	}
	internal sealed class TextFileLoaderGroupConverter 
	{	
		/// <summary>
		/// The field's value never changes after initialization. Code may store it once and compare
		/// later reads with ReferenceEquals, and the result is always true.
		/// </summary>
		internal static readonly TextFileLoaderGroupConverter categoryPosition = new TextFileLoaderGroupConverter();
	}
	internal sealed class TextFileManagerControlSet 
	{	
		protected internal static readonly TextFileManagerControlSet categoryPosition = new TextFileManagerControlSet();
	}
	internal sealed class TextFileOptionsControlSet 
	{	
		internal static readonly TextFileOptionsControlSet categoryPosition = new TextFileOptionsControlSet();
	}
	internal sealed class TextFileOptionsGroupConverter 
	{	
		protected internal static readonly TextFileOptionsGroupConverter categoryPosition = new TextFileOptionsGroupConverter();
	}
	internal sealed class TextFileProviderControlSet 
	{	
		internal static readonly TextFileProviderControlSet categoryPosition = new TextFileProviderControlSet();
	}
	internal sealed class TextFileProviderGroupConverter 
	{	
		/// <summary>
		/// The Provider converter and control set use different modifiers, protected internal here
		/// and internal above, which has no effect on reach in sealed classes.
		/// </summary>
		protected internal static readonly TextFileProviderGroupConverter categoryPosition = new TextFileProviderGroupConverter();
	}
	internal sealed class TextFileQueueControlSet 
	{	
		protected internal static readonly TextFileQueueControlSet categoryPosition = new TextFileQueueControlSet();
	}
	internal sealed class TextFileResolverControlSet 
	{	
		protected internal static readonly TextFileResolverControlSet categoryPosition = new TextFileResolverControlSet();
	}
	internal sealed class TextFileScopeControlSet 
	{	
		protected internal static readonly TextFileScopeControlSet categoryPosition = new TextFileScopeControlSet();
	}
	internal sealed class TextFileSerializerControlSet 
	{	
		protected internal static readonly TextFileSerializerControlSet categoryPosition = new TextFileSerializerControlSet();
	}
	internal sealed class TextFileServiceControlSet 
	{	
		protected internal static readonly TextFileServiceControlSet categoryPosition = new TextFileServiceControlSet();
	}
	internal sealed class TextFileServiceGroupConverter 
	{	
		/// <summary>
		/// Last class in the namespace block. Like every TextFile class, its single field is set by
		/// an initializer to a new object of its own type, and readonly keeps that object in place.
		/// </summary>
		protected internal static readonly TextFileServiceGroupConverter categoryPosition = new TextFileServiceGroupConverter();
	}
}
