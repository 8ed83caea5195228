/*
 * Declares a flat set of internal sealed classes under name headings, each holding a static
 * readonly field named categoryPosition, typed as the class itself and initialized to null;
 * thirteen of them also declare a parentQuery field of the same kind. No class has methods,
 * instance fields, a base type other than object or a static constructor, so no data or control
 * passes between them and no call order is needed. Every field keeps null after type
 * initialization, because a readonly static can be assigned only in its initializer or its own
 * class's static constructor, and no class here is partial.
 */
namespace DRDModeler
{
    // Forms

    internal sealed class FormCollectionControlSet
    {
        /// <summary>
        /// Inside a sealed class, protected internal reaches no further than internal, since no
        /// type can derive from FormCollectionControlSet; any code in the assembly can read the
        /// field, and it holds null.
        /// </summary>
        protected internal static readonly FormCollectionControlSet categoryPosition = null;
    }

    /// <summary>
    /// The class declares no constructor, so C# gives it a public parameterless one; an instance
    /// built with it carries no state, because every field in the class is static.
    /// </summary>
    internal sealed class FormContextControlSet
    {
        /// <summary>
        /// Reading any member through this field, such as calling ToString, throws
        /// NullReferenceException; a null check, the ?. operator or ?? handles it without an
        /// exception.
        /// </summary>
        internal static readonly FormContextControlSet categoryPosition = null;
    }

    /// <summary>
    /// The field's type is the class itself, but its initializer is null, so initializing the type
    /// creates no instance and cannot recurse into its own initialization.
    /// </summary>
    internal sealed class FormControlSet
    {
        /// <summary>
        /// The explicit null is the same value a reference-type static field gets with no
        /// initializer, so readers see null either way.
        /// </summary>
        internal static readonly FormControlSet categoryPosition = null;
    }

    /// <summary>
    /// Only the declaration can set this value: a readonly static accepts assignment solely in its
    /// initializer or in a static constructor of its own class, and FormConverterControlSet has no
    /// static constructor.
    /// </summary>
    internal sealed class FormConverterControlSet
    {
        /// <summary>
        /// Because the class is sealed, switching this field between protected internal and
        /// internal changes no caller's access.
        /// </summary>
        protected internal static readonly FormConverterControlSet categoryPosition = null;
    }

    /// <summary>
    /// It has no base list, so it derives directly from object and inherits only object's members;
    /// the GroupConverter ending of its name does not make it implement or extend any converter
    /// type.
    /// </summary>
    internal sealed class FormConverterGroupConverter
    {
        /// <summary>
        /// Any code in the assembly can read this field; from type initialization onward it holds
        /// null.
        /// </summary>
        internal static readonly FormConverterGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// With no instance fields, two objects of this class made through the default constructor
    /// differ only by reference, and Equals and == compare identity because neither is overridden.
    /// </summary>
    internal sealed class FormDesignerControlSet
    {
        /// <summary>
        /// Testing this field with "is FormDesignerControlSet" yields false, since a type pattern
        /// never matches a null reference.
        /// </summary>
        internal static readonly FormDesignerControlSet categoryPosition = null;
    }

    /// <summary>
    /// Nothing in the class takes or returns an instance, so none of its behavior depends on
    /// whether an object of it ever exists.
    /// </summary>
    internal sealed class FormDesignerGroupConverter
    {
        protected internal static readonly FormDesignerGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// It is one of the classes with two static fields. Each field has its own storage and both
    /// stay null, so neither field's value tells anything about the other.
    /// </summary>
    internal sealed class FormDictionaryControlSet
    {
        /// <summary>
        /// This field is plain internal while the next is protected internal; in a sealed class
        /// both are readable from exactly the same places.
        /// </summary>
        internal static readonly FormDictionaryControlSet parentQuery = null;
        /// <summary>
        /// Static initializers run in textual order, so this one runs after parentQuery; since both
        /// assign null, swapping the two lines changes nothing observable.
        /// </summary>
        protected internal static readonly FormDictionaryControlSet categoryPosition = null;
    }

    internal sealed class FormDictionaryGroupConverter
    {
        /// <summary>
        /// Without a static constructor the runtime may initialize this type's statics at any point
        /// before the first field access; with a null initializer, the timing has no visible
        /// effect.
        /// </summary>
        protected internal static readonly FormDictionaryGroupConverter categoryPosition = null;
    }

    internal sealed class FormEditorControlSet
    {
        /// <summary>
        /// The expression default(FormEditorControlSet) and this field always compare equal with
        /// ==, since both are null references and the class defines no operator.
        /// </summary>
        internal static readonly FormEditorControlSet categoryPosition = null;
    }

    /// <summary>
    /// Each class in this file keeps its own categoryPosition;
    /// FormEventArgsControlSet.categoryPosition and FormFactoryControlSet.categoryPosition are
    /// separate fields that only share a name.
    /// </summary>
    internal sealed class FormEventArgsControlSet
    {
        /// <summary>
        /// Code outside the class must qualify the field with the type name, because C# does not
        /// allow static members to be reached through an instance reference.
        /// </summary>
        protected internal static readonly FormEventArgsControlSet categoryPosition = null;
    }

    internal sealed class FormFactoryControlSet
    {
        protected internal static readonly FormFactoryControlSet categoryPosition = null;
    }

    /// <summary>
    /// Although its name ends in GroupConverter, it has the same shape as the ControlSet classes:
    /// one self-typed static field and nothing else.
    /// </summary>
    internal sealed class FormFactoryGroupConverter
    {
        protected internal static readonly FormFactoryGroupConverter categoryPosition = null;
    }

    internal sealed class FormHelperControlSet
    {
        /// <summary>
        /// When a caller writes this field ?? someFallback, the fallback is always the result,
        /// because the left side is null.
        /// </summary>
        protected internal static readonly FormHelperControlSet categoryPosition = null;
    }

    internal sealed class FormInfoControlSet
    {
        /// <summary>
        /// Any new non-null value here would need an initializer that creates an instance, or a
        /// static constructor in this class; code elsewhere cannot assign a readonly field.
        /// </summary>
        protected internal static readonly FormInfoControlSet categoryPosition = null;
    }

    internal sealed class FormInvokerControlSet
    {
        /// <summary>
        /// Accessible across the assembly through FormInvokerControlSet.categoryPosition; it holds
        /// null, so callers must treat it as absent.
        /// </summary>
        internal static readonly FormInvokerControlSet categoryPosition = null;
    }

    internal sealed class FormLayoutControlSet
    {
        /// <summary>
        /// Static field initializers have no side effects here, so loading this type touches no
        /// other class in the file.
        /// </summary>
        internal static readonly FormLayoutControlSet categoryPosition = null;
    }

    internal sealed class FormLayoutGroupConverter
    {
        /// <summary>
        /// Protected internal on a sealed class grants no access beyond the assembly, because no
        /// derived class can exist.
        /// </summary>
        protected internal static readonly FormLayoutGroupConverter categoryPosition = null;
    }

    internal sealed class FormListControlSet
    {
        /// <summary>
        /// Dereferencing this field throws NullReferenceException at the point of use, not when the
        /// type is loaded, because loading only stores null.
        /// </summary>
        internal static readonly FormListControlSet categoryPosition = null;
    }

    internal sealed class FormListGroupConverter
    {
        protected internal static readonly FormListGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// This class and FormLoaderGroupConverter below are unrelated at runtime: neither refers to
    /// the other, so changing one leaves the other untouched.
    /// </summary>
    internal sealed class FormLoaderControlSet
    {
        internal static readonly FormLoaderControlSet categoryPosition = null;
    }

    internal sealed class FormLoaderGroupConverter
    {
        /// <summary>
        /// Holds null; the class's only member, so nothing else in it can observe or change this
        /// value.
        /// </summary>
        internal static readonly FormLoaderGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// This class also declares two fields, with parentQuery internal and categoryPosition
    /// protected internal; being sealed, both reach the same code.
    /// </summary>
    internal sealed class FormManagerControlSet
    {
        internal static readonly FormManagerControlSet parentQuery = null;
        /// <summary>
        /// It stays null independently of parentQuery above; there is no link between the two
        /// fields beyond both being of this type.
        /// </summary>
        protected internal static readonly FormManagerControlSet categoryPosition = null;
    }

    internal sealed class FormOptionsControlSet
    {
        /// <summary>
        /// Readable from anywhere in the assembly; like its neighbors it holds a null reference and
        /// never an instance.
        /// </summary>
        internal static readonly FormOptionsControlSet categoryPosition = null;
    }

    internal sealed class FormOptionsGroupConverter
    {
        protected internal static readonly FormOptionsGroupConverter categoryPosition = null;
    }

    internal sealed class FormProviderControlSet
    {
        /// <summary>
        /// nameof(FormProviderControlSet.categoryPosition) is resolved at compile time and never
        /// reads the field, so it works regardless of the null value.
        /// </summary>
        protected internal static readonly FormProviderControlSet categoryPosition = null;
    }

    internal sealed class FormQueueControlSet
    {
        /// <summary>
        /// Within the class, protected internal adds nothing over internal; the sealed modifier
        /// prevents any subclass that could use the protected part.
        /// </summary>
        protected internal static readonly FormQueueControlSet categoryPosition = null;
    }

    internal sealed class FormQueueGroupConverter
    {
        protected internal static readonly FormQueueGroupConverter categoryPosition = null;
    }

    internal sealed class FormResolverControlSet
    {
        /// <summary>
        /// Because it is readonly, assigning it in any other method, even one inside this class, is
        /// rejected at compile time.
        /// </summary>
        internal static readonly FormResolverControlSet categoryPosition = null;
    }

    internal sealed class FormScopeControlSet
    {
        protected internal static readonly FormScopeControlSet categoryPosition = null;
    }

    internal sealed class FormSerializerControlSet
    {
        /// <summary>
        /// Holding null, the field refers to no heap object; the type's static storage contains
        /// only a null reference.
        /// </summary>
        protected internal static readonly FormSerializerControlSet categoryPosition = null;
    }

    internal sealed class FormSerializerGroupConverter
    {
        /// <summary>
        /// This internal field and the protected internal one in FormSerializerControlSet above can
        /// be read from the same places, since both classes are sealed.
        /// </summary>
        internal static readonly FormSerializerGroupConverter categoryPosition = null;
    }

    internal sealed class FormServiceControlSet
    {
        /// <summary>
        /// A switch over this field falls to a null case or the default arm, never to a type
        /// pattern arm, since its value is null.
        /// </summary>
        internal static readonly FormServiceControlSet categoryPosition = null;
    }

    internal sealed class FormServiceGroupConverter
    {
        protected internal static readonly FormServiceGroupConverter categoryPosition = null;
    }

    internal sealed class FormSetControlSet
    {
        /// <summary>
        /// It keeps the class's only state, and that state is the fixed value null.
        /// </summary>
        protected internal static readonly FormSetControlSet categoryPosition = null;
    }

    internal sealed class FormSettingsControlSet
    {
        /// <summary>
        /// The class offers no members that use this field, so any meaning it has comes from code
        /// that reads it.
        /// </summary>
        internal static readonly FormSettingsControlSet categoryPosition = null;
    }

    internal sealed class FormSettingsGroupConverter
    {
        protected internal static readonly FormSettingsGroupConverter categoryPosition = null;
    }

    internal sealed class FormSiteControlSet
    {
        /// <summary>
        /// As with every categoryPosition here, the field's type is its own class, so a value could
        /// only be an instance of FormSiteControlSet.
        /// </summary>
        protected internal static readonly FormSiteControlSet categoryPosition = null;
    }

    internal sealed class FormSiteGroupConverter
    {
        protected internal static readonly FormSiteGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// FormStackControlSet and FormStackGroupConverter each hold their own null field and share no
    /// storage.
    /// </summary>
    internal sealed class FormStackControlSet
    {
        internal static readonly FormStackControlSet categoryPosition = null;
    }

    internal sealed class FormStackGroupConverter
    {
        internal static readonly FormStackGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// It is sealed, so no subclass can add members; any new behavior has to be written in this
    /// class itself.
    /// </summary>
    internal sealed class FormStreamControlSet
    {
        internal static readonly FormStreamControlSet categoryPosition = null;
    }

    internal sealed class FormTableControlSet
    {
        internal static readonly FormTableControlSet categoryPosition = null;
    }

    internal sealed class FormTokenControlSet
    {
        /// <summary>
        /// It holds null, and because nothing in this class can replace that value, readers always
        /// get the same result.
        /// </summary>
        internal static readonly FormTokenControlSet categoryPosition = null;
    }

    internal sealed class FormTokenGroupConverter
    {
        protected internal static readonly FormTokenGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// Here parentQuery is the protected internal field and categoryPosition the internal one, the
    /// reverse of FormDictionaryControlSet; the reach of both is still the assembly.
    /// </summary>
    internal sealed class FormTreeControlSet
    {
        protected internal static readonly FormTreeControlSet parentQuery = null;
        /// <summary>
        /// Initialized after parentQuery in textual order; both are null, so the order has no
        /// effect.
        /// </summary>
        internal static readonly FormTreeControlSet categoryPosition = null;
    }

    internal sealed class FormTypeControlSet
    {
        protected internal static readonly FormTypeControlSet categoryPosition = null;
    }

    internal sealed class FormTypeGroupConverter
    {
        /// <summary>
        /// This is the last class under the Form heading; it holds one null field like the rest.
        /// </summary>
        protected internal static readonly FormTypeGroupConverter categoryPosition = null;
    }

    // Functions

    internal sealed class FunctionAttributeControlSet
    {
        /// <summary>
        /// Headings are comments only: every class under every heading lives in the one DRDModeler
        /// namespace, so each class name must be unique across all headings.
        /// </summary>
        internal static readonly FunctionAttributeControlSet categoryPosition = null;
    }

    internal sealed class FunctionCollectionControlSet
    {
        /// <summary>
        /// It holds null and is reachable only by code compiled into the same assembly, because
        /// both the field and its class are at most internal.
        /// </summary>
        protected internal static readonly FunctionCollectionControlSet categoryPosition = null;
    }

    internal sealed class FunctionCollectionGroupConverter
    {
        protected internal static readonly FunctionCollectionGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionContextControlSet
    {
        internal static readonly FunctionContextControlSet categoryPosition = null;
    }

    /// <summary>
    /// Its name has no middle part, yet it has the same single self-typed static field as its
    /// neighbors.
    /// </summary>
    internal sealed class FunctionControlSet
    {
        protected internal static readonly FunctionControlSet categoryPosition = null;
    }

    /// <summary>
    /// This class declares two null fields, the first under the Function heading to do so.
    /// </summary>
    internal sealed class FunctionConverterControlSet
    {
        /// <summary>
        /// The protected part of this modifier is inert because the class is sealed, so the field
        /// is effectively internal, like categoryPosition below it.
        /// </summary>
        protected internal static readonly FunctionConverterControlSet parentQuery = null;
        internal static readonly FunctionConverterControlSet categoryPosition = null;
    }

    internal sealed class FunctionDesignerControlSet
    {
        internal static readonly FunctionDesignerControlSet categoryPosition = null;
    }

    internal sealed class FunctionDesignerGroupConverter
    {
        /// <summary>
        /// An object of this type would have no fields to read, so only the static member has
        /// meaning.
        /// </summary>
        protected internal static readonly FunctionDesignerGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionDictionaryControlSet
    {
        protected internal static readonly FunctionDictionaryControlSet categoryPosition = null;
    }

    internal sealed class FunctionEditorControlSet
    {
        protected internal static readonly FunctionEditorControlSet categoryPosition = null;
    }

    internal sealed class FunctionEditorGroupConverter
    {
        /// <summary>
        /// Testing this field against FunctionEditorGroupConverter with a type pattern fails,
        /// because its value is null.
        /// </summary>
        internal static readonly FunctionEditorGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionEventArgsControlSet
    {
        internal static readonly FunctionEventArgsControlSet categoryPosition = null;
    }

    internal sealed class FunctionEventArgsGroupConverter
    {
        protected internal static readonly FunctionEventArgsGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionFactoryControlSet
    {
        /// <summary>
        /// It stays null for the life of the type, since only an initializer or a static
        /// constructor of this class may assign it.
        /// </summary>
        internal static readonly FunctionFactoryControlSet categoryPosition = null;
    }

    internal sealed class FunctionFactoryGroupConverter
    {
        internal static readonly FunctionFactoryGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionHelperControlSet
    {
        internal static readonly FunctionHelperControlSet categoryPosition = null;
    }

    /// <summary>
    /// It is the only GroupConverter class in this file with a parentQuery field; the rest declare
    /// just categoryPosition.
    /// </summary>
    internal sealed class FunctionHelperGroupConverter
    {
        /// <summary>
        /// Like the other parentQuery fields, it is typed as its own class and set to null, and it
        /// is independent of categoryPosition.
        /// </summary>
        protected internal static readonly FunctionHelperGroupConverter parentQuery = null;
        internal static readonly FunctionHelperGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionInfoControlSet
    {
        internal static readonly FunctionInfoControlSet categoryPosition = null;
    }

    internal sealed class FunctionInfoGroupConverter
    {
        internal static readonly FunctionInfoGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// Here parentQuery is internal and categoryPosition protected internal; being sealed, the
    /// class gives both the same reach.
    /// </summary>
    internal sealed class FunctionInvokerControlSet
    {
        internal static readonly FunctionInvokerControlSet parentQuery = null;
        /// <summary>
        /// Reads through this field must check for null first, or a member access on it throws.
        /// </summary>
        protected internal static readonly FunctionInvokerControlSet categoryPosition = null;
    }

    internal sealed class FunctionLayoutControlSet
    {
        protected internal static readonly FunctionLayoutControlSet categoryPosition = null;
    }

    internal sealed class FunctionListControlSet
    {
        internal static readonly FunctionListControlSet categoryPosition = null;
    }

    internal sealed class FunctionListGroupConverter
    {
        /// <summary>
        /// Holds null; this class and FunctionListControlSet above store their fields separately.
        /// </summary>
        internal static readonly FunctionListGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionLoaderControlSet
    {
        internal static readonly FunctionLoaderControlSet categoryPosition = null;
    }

    internal sealed class FunctionLoaderGroupConverter
    {
        internal static readonly FunctionLoaderGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionManagerControlSet
    {
        /// <summary>
        /// Access is internal, so reading FunctionManagerControlSet.categoryPosition is possible
        /// only from within the assembly.
        /// </summary>
        internal static readonly FunctionManagerControlSet categoryPosition = null;
    }

    internal sealed class FunctionManagerGroupConverter
    {
        protected internal static readonly FunctionManagerGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionOptionsControlSet
    {
        internal static readonly FunctionOptionsControlSet categoryPosition = null;
    }

    internal sealed class FunctionOptionsGroupConverter
    {
        protected internal static readonly FunctionOptionsGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionProviderControlSet
    {
        protected internal static readonly FunctionProviderControlSet categoryPosition = null;
    }

    internal sealed class FunctionQueueControlSet
    {
        /// <summary>
        /// The field has no static constructor behind it, so its null initializer is the whole of
        /// the type's initialization.
        /// </summary>
        internal static readonly FunctionQueueControlSet categoryPosition = null;
    }

    internal sealed class FunctionResolverControlSet
    {
        protected internal static readonly FunctionResolverControlSet categoryPosition = null;
    }

    internal sealed class FunctionScopeControlSet
    {
        internal static readonly FunctionScopeControlSet categoryPosition = null;
    }

    internal sealed class FunctionScopeGroupConverter
    {
        /// <summary>
        /// Effectively internal, since the sealed class has no subclasses to benefit from protected
        /// access.
        /// </summary>
        protected internal static readonly FunctionScopeGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionSerializerControlSet
    {
        protected internal static readonly FunctionSerializerControlSet categoryPosition = null;
    }

    internal sealed class FunctionSerializerGroupConverter
    {
        protected internal static readonly FunctionSerializerGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionServiceControlSet
    {
        /// <summary>
        /// Comparing this field with == against another null reference yields true; the class
        /// defines no equality operator, so reference comparison applies.
        /// </summary>
        internal static readonly FunctionServiceControlSet categoryPosition = null;
    }

    internal sealed class FunctionServiceGroupConverter
    {
        protected internal static readonly FunctionServiceGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionSetControlSet
    {
        internal static readonly FunctionSetControlSet categoryPosition = null;
    }

    internal sealed class FunctionSetGroupConverter
    {
        /// <summary>
        /// Its one field is null, so FunctionSetGroupConverter exposes no usable instance through
        /// its static member.
        /// </summary>
        protected internal static readonly FunctionSetGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionSettingsControlSet
    {
        internal static readonly FunctionSettingsControlSet categoryPosition = null;
    }

    internal sealed class FunctionSettingsGroupConverter
    {
        internal static readonly FunctionSettingsGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionSiteControlSet
    {
        /// <summary>
        /// Reading it is safe only after a null check, because it never holds an instance.
        /// </summary>
        protected internal static readonly FunctionSiteControlSet categoryPosition = null;
    }

    internal sealed class FunctionStackControlSet
    {
        protected internal static readonly FunctionStackControlSet categoryPosition = null;
    }

    internal sealed class FunctionStackGroupConverter
    {
        protected internal static readonly FunctionStackGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionStreamControlSet
    {
        /// <summary>
        /// Like the other Stream classes, it holds one null field and shares nothing with
        /// FunctionStreamGroupConverter.
        /// </summary>
        internal static readonly FunctionStreamControlSet categoryPosition = null;
    }

    internal sealed class FunctionStreamGroupConverter
    {
        protected internal static readonly FunctionStreamGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionTableControlSet
    {
        internal static readonly FunctionTableControlSet categoryPosition = null;
    }

    internal sealed class FunctionTableGroupConverter
    {
        /// <summary>
        /// Effectively internal because the class is sealed.
        /// </summary>
        protected internal static readonly FunctionTableGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionTokenControlSet
    {
        protected internal static readonly FunctionTokenControlSet categoryPosition = null;
    }

    internal sealed class FunctionTreeControlSet
    {
        internal static readonly FunctionTreeControlSet categoryPosition = null;
    }

    internal sealed class FunctionTreeGroupConverter
    {
        protected internal static readonly FunctionTreeGroupConverter categoryPosition = null;
    }

    internal sealed class FunctionTypeControlSet
    {
        /// <summary>
        /// This is the last class under the Function heading; nothing in the section refers to
        /// another class.
        /// </summary>
        internal static readonly FunctionTypeControlSet categoryPosition = null;
    }

    // Groups

    internal sealed class GroupAttributeControlSet
    {
        /// <summary>
        /// Classes under the Group heading follow the same form: a sealed class whose only member
        /// is a null static field of its own type.
        /// </summary>
        internal static readonly GroupAttributeControlSet categoryPosition = null;
    }

    internal sealed class GroupAttributeGroupConverter
    {
        protected internal static readonly GroupAttributeGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// In this class categoryPosition comes before parentQuery; since both initializers assign
    /// null, their order has no effect.
    /// </summary>
    internal sealed class GroupCollectionControlSet
    {
        protected internal static readonly GroupCollectionControlSet categoryPosition = null;
        /// <summary>
        /// It is internal while categoryPosition above is protected internal; both reach the whole
        /// assembly.
        /// </summary>
        internal static readonly GroupCollectionControlSet parentQuery = null;
    }

    internal sealed class GroupCollectionGroupConverter
    {
        protected internal static readonly GroupCollectionGroupConverter categoryPosition = null;
    }

    internal sealed class GroupContextControlSet
    {
        protected internal static readonly GroupContextControlSet categoryPosition = null;
    }

    /// <summary>
    /// Its name has no middle part, but it has the same single field as its neighbors.
    /// </summary>
    internal sealed class GroupControlSet
    {
        protected internal static readonly GroupControlSet categoryPosition = null;
    }

    internal sealed class GroupConverterControlSet
    {
        protected internal static readonly GroupConverterControlSet categoryPosition = null;
    }

    internal sealed class GroupConverterGroupConverter
    {
        /// <summary>
        /// GroupConverterGroupConverter is used as it stands; it has one null field of its own type
        /// and no other members.
        /// </summary>
        protected internal static readonly GroupConverterGroupConverter categoryPosition = null;
    }

    internal sealed class GroupDesignerControlSet
    {
        protected internal static readonly GroupDesignerControlSet categoryPosition = null;
    }

    internal sealed class GroupDictionaryControlSet
    {
        protected internal static readonly GroupDictionaryControlSet categoryPosition = null;
    }

    internal sealed class GroupEditorControlSet
    {
        /// <summary>
        /// Holds null; only its own initializer or a static constructor of GroupEditorControlSet
        /// could give it another value.
        /// </summary>
        internal static readonly GroupEditorControlSet categoryPosition = null;
    }

    internal sealed class GroupEventArgsControlSet
    {
        protected internal static readonly GroupEventArgsControlSet categoryPosition = null;
    }

    internal sealed class GroupEventArgsGroupConverter
    {
        protected internal static readonly GroupEventArgsGroupConverter categoryPosition = null;
    }

    internal sealed class GroupFactoryControlSet
    {
        /// <summary>
        /// Its name pairs it with GroupFactoryGroupConverter below, but the two types share no code
        /// or storage.
        /// </summary>
        internal static readonly GroupFactoryControlSet categoryPosition = null;
    }

    internal sealed class GroupFactoryGroupConverter
    {
        internal static readonly GroupFactoryGroupConverter categoryPosition = null;
    }

    internal sealed class GroupHelperControlSet
    {
        internal static readonly GroupHelperControlSet categoryPosition = null;
    }

    internal sealed class GroupHelperGroupConverter
    {
        internal static readonly GroupHelperGroupConverter categoryPosition = null;
    }

    internal sealed class GroupInfoControlSet
    {
        protected internal static readonly GroupInfoControlSet categoryPosition = null;
    }

    internal sealed class GroupInvokerControlSet
    {
        /// <summary>
        /// Internal field on an internal sealed class, so no code outside the assembly can see it.
        /// </summary>
        internal static readonly GroupInvokerControlSet categoryPosition = null;
    }

    internal sealed class GroupInvokerGroupConverter
    {
        protected internal static readonly GroupInvokerGroupConverter categoryPosition = null;
    }

    internal sealed class GroupLayoutControlSet
    {
        protected internal static readonly GroupLayoutControlSet categoryPosition = null;
    }

    internal sealed class GroupLayoutGroupConverter
    {
        internal static readonly GroupLayoutGroupConverter categoryPosition = null;
    }

    internal sealed class GroupListControlSet
    {
        /// <summary>
        /// Effectively internal, since the sealed class permits no subclass that could use
        /// protected access.
        /// </summary>
        protected internal static readonly GroupListControlSet categoryPosition = null;
    }

    internal sealed class GroupListGroupConverter
    {
        protected internal static readonly GroupListGroupConverter categoryPosition = null;
    }

    internal sealed class GroupLoaderControlSet
    {
        protected internal static readonly GroupLoaderControlSet categoryPosition = null;
    }

    internal sealed class GroupManagerControlSet
    {
        protected internal static readonly GroupManagerControlSet categoryPosition = null;
    }

    internal sealed class GroupOptionsControlSet
    {
        internal static readonly GroupOptionsControlSet categoryPosition = null;
    }

    internal sealed class GroupOptionsGroupConverter
    {
        protected internal static readonly GroupOptionsGroupConverter categoryPosition = null;
    }

    internal sealed class GroupProviderControlSet
    {
        /// <summary>
        /// A ?. access on this field returns null for any member, because the field itself is null.
        /// </summary>
        internal static readonly GroupProviderControlSet categoryPosition = null;
    }

    internal sealed class GroupProviderGroupConverter
    {
        internal static readonly GroupProviderGroupConverter categoryPosition = null;
    }

    internal sealed class GroupQueueControlSet
    {
        internal static readonly GroupQueueControlSet categoryPosition = null;
    }

    internal sealed class GroupQueueGroupConverter
    {
        protected internal static readonly GroupQueueGroupConverter categoryPosition = null;
    }

    internal sealed class GroupResolverControlSet
    {
        protected internal static readonly GroupResolverControlSet categoryPosition = null;
    }

    internal sealed class GroupScopeControlSet
    {
        protected internal static readonly GroupScopeControlSet categoryPosition = null;
    }

    internal sealed class GroupScopeGroupConverter
    {
        protected internal static readonly GroupScopeGroupConverter categoryPosition = null;
    }

    internal sealed class GroupSerializerControlSet
    {
        /// <summary>
        /// The class has no instance members, so an instance would add nothing beyond this static
        /// field.
        /// </summary>
        internal static readonly GroupSerializerControlSet categoryPosition = null;
    }

    internal sealed class GroupSerializerGroupConverter
    {
        protected internal static readonly GroupSerializerGroupConverter categoryPosition = null;
    }

    internal sealed class GroupServiceControlSet
    {
        internal static readonly GroupServiceControlSet categoryPosition = null;
    }

    internal sealed class GroupServiceGroupConverter
    {
        protected internal static readonly GroupServiceGroupConverter categoryPosition = null;
    }

    internal sealed class GroupSetControlSet
    {
        /// <summary>
        /// The protected part of the modifier has no effect in a sealed class, so the reach is the
        /// assembly.
        /// </summary>
        protected internal static readonly GroupSetControlSet categoryPosition = null;
    }

    internal sealed class GroupSettingsControlSet
    {
        protected internal static readonly GroupSettingsControlSet categoryPosition = null;
    }

    internal sealed class GroupSiteControlSet
    {
        protected internal static readonly GroupSiteControlSet categoryPosition = null;
    }

    internal sealed class GroupStackControlSet
    {
        internal static readonly GroupStackControlSet categoryPosition = null;
    }

    internal sealed class GroupStackGroupConverter
    {
        internal static readonly GroupStackGroupConverter categoryPosition = null;
    }

    internal sealed class GroupStreamControlSet
    {
        /// <summary>
        /// It holds null; GroupStreamGroupConverter below keeps its own separate field.
        /// </summary>
        internal static readonly GroupStreamControlSet categoryPosition = null;
    }

    internal sealed class GroupStreamGroupConverter
    {
        protected internal static readonly GroupStreamGroupConverter categoryPosition = null;
    }

    internal sealed class GroupTableControlSet
    {
        protected internal static readonly GroupTableControlSet categoryPosition = null;
    }

    internal sealed class GroupTokenControlSet
    {
        protected internal static readonly GroupTokenControlSet categoryPosition = null;
    }

    internal sealed class GroupTreeControlSet
    {
        protected internal static readonly GroupTreeControlSet categoryPosition = null;
    }

    internal sealed class GroupTypeControlSet
    {
        /// <summary>
        /// This is the last class under the Group heading, and like every class before it, its
        /// single field holds null.
        /// </summary>
        internal static readonly GroupTypeControlSet categoryPosition = null;
    }

    // Icons

    internal sealed class IconAttributeControlSet
    {
        /// <summary>
        /// The Icon classes repeat the pattern: each is sealed with one or two null static fields
        /// of its own type.
        /// </summary>
        internal static readonly IconAttributeControlSet categoryPosition = null;
    }

    internal sealed class IconAttributeGroupConverter
    {
        internal static readonly IconAttributeGroupConverter categoryPosition = null;
    }

    internal sealed class IconCollectionControlSet
    {
        internal static readonly IconCollectionControlSet categoryPosition = null;
    }

    internal sealed class IconContextControlSet
    {
        protected internal static readonly IconContextControlSet categoryPosition = null;
    }

    internal sealed class IconControlSet
    {
        internal static readonly IconControlSet categoryPosition = null;
    }

    /// <summary>
    /// It has two fields, and parentQuery is declared before categoryPosition; both stay null.
    /// </summary>
    internal sealed class IconConverterControlSet
    {
        internal static readonly IconConverterControlSet parentQuery = null;
        /// <summary>
        /// It is initialized after parentQuery; swapping the two lines changes nothing because both
        /// assign null.
        /// </summary>
        protected internal static readonly IconConverterControlSet categoryPosition = null;
    }

    internal sealed class IconConverterGroupConverter
    {
        protected internal static readonly IconConverterGroupConverter categoryPosition = null;
    }

    internal sealed class IconDesignerControlSet
    {
        protected internal static readonly IconDesignerControlSet categoryPosition = null;
    }

    internal sealed class IconDictionaryControlSet
    {
        protected internal static readonly IconDictionaryControlSet categoryPosition = null;
    }

    internal sealed class IconDictionaryGroupConverter
    {
        protected internal static readonly IconDictionaryGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// This is another two-field class; each field has its own storage and both are readable across
    /// the assembly.
    /// </summary>
    internal sealed class IconEditorControlSet
    {
        internal static readonly IconEditorControlSet parentQuery = null;
        protected internal static readonly IconEditorControlSet categoryPosition = null;
    }

    internal sealed class IconEditorGroupConverter
    {
        protected internal static readonly IconEditorGroupConverter categoryPosition = null;
    }

    internal sealed class IconEventArgsControlSet
    {
        internal static readonly IconEventArgsControlSet categoryPosition = null;
    }

    internal sealed class IconEventArgsGroupConverter
    {
        protected internal static readonly IconEventArgsGroupConverter categoryPosition = null;
    }

    internal sealed class IconFactoryControlSet
    {
        internal static readonly IconFactoryControlSet categoryPosition = null;
    }

    internal sealed class IconFactoryGroupConverter
    {
        protected internal static readonly IconFactoryGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// Its name has no middle part, and its only member is a null static field of its own type.
    /// </summary>
    internal sealed class IconGroupConverter
    {
        internal static readonly IconGroupConverter categoryPosition = null;
    }

    internal sealed class IconHelperControlSet
    {
        protected internal static readonly IconHelperControlSet categoryPosition = null;
    }

    internal sealed class IconHelperGroupConverter
    {
        protected internal static readonly IconHelperGroupConverter categoryPosition = null;
    }

    internal sealed class IconInfoControlSet
    {
        internal static readonly IconInfoControlSet categoryPosition = null;
    }

    internal sealed class IconInfoGroupConverter
    {
        internal static readonly IconInfoGroupConverter categoryPosition = null;
    }

    internal sealed class IconInvokerControlSet
    {
        /// <summary>
        /// No static constructor is declared, so the runtime may run this null initializer at any
        /// time before the field is first read.
        /// </summary>
        internal static readonly IconInvokerControlSet categoryPosition = null;
    }

    internal sealed class IconInvokerGroupConverter
    {
        protected internal static readonly IconInvokerGroupConverter categoryPosition = null;
    }

    internal sealed class IconLayoutControlSet
    {
        protected internal static readonly IconLayoutControlSet categoryPosition = null;
    }

    internal sealed class IconLayoutGroupConverter
    {
        internal static readonly IconLayoutGroupConverter categoryPosition = null;
    }

    internal sealed class IconListControlSet
    {
        protected internal static readonly IconListControlSet categoryPosition = null;
    }

    internal sealed class IconLoaderControlSet
    {
        /// <summary>
        /// A type pattern against IconLoaderControlSet on this field never matches, because the
        /// field holds null.
        /// </summary>
        internal static readonly IconLoaderControlSet categoryPosition = null;
    }

    internal sealed class IconManagerControlSet
    {
        internal static readonly IconManagerControlSet categoryPosition = null;
    }

    internal sealed class IconManagerGroupConverter
    {
        internal static readonly IconManagerGroupConverter categoryPosition = null;
    }

    internal sealed class IconOptionsControlSet
    {
        internal static readonly IconOptionsControlSet categoryPosition = null;
    }

    internal sealed class IconProviderControlSet
    {
        /// <summary>
        /// It holds null; IconProviderControlSet has no other member through which a value could be
        /// supplied.
        /// </summary>
        internal static readonly IconProviderControlSet categoryPosition = null;
    }

    internal sealed class IconQueueControlSet
    {
        protected internal static readonly IconQueueControlSet categoryPosition = null;
    }

    internal sealed class IconQueueGroupConverter
    {
        protected internal static readonly IconQueueGroupConverter categoryPosition = null;
    }

    internal sealed class IconResolverControlSet
    {
        protected internal static readonly IconResolverControlSet categoryPosition = null;
    }

    internal sealed class IconScopeControlSet
    {
        internal static readonly IconScopeControlSet categoryPosition = null;
    }

    internal sealed class IconSerializerControlSet
    {
        /// <summary>
        /// Each Serializer class in the file keeps its own field;
        /// IconSerializerControlSet.categoryPosition is not shared with
        /// IconSerializerGroupConverter.
        /// </summary>
        internal static readonly IconSerializerControlSet categoryPosition = null;
    }

    internal sealed class IconSerializerGroupConverter
    {
        protected internal static readonly IconSerializerGroupConverter categoryPosition = null;
    }

    internal sealed class IconServiceControlSet
    {
        protected internal static readonly IconServiceControlSet categoryPosition = null;
    }

    internal sealed class IconServiceGroupConverter
    {
        protected internal static readonly IconServiceGroupConverter categoryPosition = null;
    }

    internal sealed class IconSetControlSet
    {
        /// <summary>
        /// It holds the class's only state, which is the constant null reference.
        /// </summary>
        internal static readonly IconSetControlSet categoryPosition = null;
    }

    internal sealed class IconSetGroupConverter
    {
        protected internal static readonly IconSetGroupConverter categoryPosition = null;
    }

    internal sealed class IconSettingsControlSet
    {
        internal static readonly IconSettingsControlSet categoryPosition = null;
    }

    internal sealed class IconSiteControlSet
    {
        protected internal static readonly IconSiteControlSet categoryPosition = null;
    }

    internal sealed class IconSiteGroupConverter
    {
        internal static readonly IconSiteGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// This class declares two null fields, the last such class under the Icon heading.
    /// </summary>
    internal sealed class IconStackControlSet
    {
        internal static readonly IconStackControlSet parentQuery = null;
        /// <summary>
        /// Because the class is sealed, this protected internal field and the internal parentQuery
        /// above have the same reach.
        /// </summary>
        protected internal static readonly IconStackControlSet categoryPosition = null;
    }

    internal sealed class IconStackGroupConverter
    {
        protected internal static readonly IconStackGroupConverter categoryPosition = null;
    }

    internal sealed class IconStreamControlSet
    {
        internal static readonly IconStreamControlSet categoryPosition = null;
    }

    internal sealed class IconStreamGroupConverter
    {
        protected internal static readonly IconStreamGroupConverter categoryPosition = null;
    }

    internal sealed class IconTableControlSet
    {
        protected internal static readonly IconTableControlSet categoryPosition = null;
    }

    internal sealed class IconTokenControlSet
    {
        /// <summary>
        /// Member access through this field throws NullReferenceException, so callers need a null
        /// check or ?. first.
        /// </summary>
        protected internal static readonly IconTokenControlSet categoryPosition = null;
    }

    internal sealed class IconTreeControlSet
    {
        protected internal static readonly IconTreeControlSet categoryPosition = null;
    }

    internal sealed class IconTypeControlSet
    {
        protected internal static readonly IconTypeControlSet categoryPosition = null;
    }

    internal sealed class IconTypeGroupConverter
    {
        /// <summary>
        /// This is the last class under the Icon heading and has the same single null field as the
        /// rest.
        /// </summary>
        protected internal static readonly IconTypeGroupConverter categoryPosition = null;
    }

    // Images

    internal sealed class ImageAttributeControlSet
    {
        /// <summary>
        /// The Image classes keep the same form: each holds one or two null static fields typed as
        /// their own class.
        /// </summary>
        protected internal static readonly ImageAttributeControlSet categoryPosition = null;
    }

    internal sealed class ImageCollectionControlSet
    {
        protected internal static readonly ImageCollectionControlSet categoryPosition = null;
    }

    internal sealed class ImageCollectionGroupConverter
    {
        internal static readonly ImageCollectionGroupConverter categoryPosition = null;
    }

    internal sealed class ImageContextControlSet
    {
        protected internal static readonly ImageContextControlSet categoryPosition = null;
    }

    internal sealed class ImageContextGroupConverter
    {
        protected internal static readonly ImageContextGroupConverter categoryPosition = null;
    }

    internal sealed class ImageControlSet
    {
        protected internal static readonly ImageControlSet categoryPosition = null;
    }

    /// <summary>
    /// In this class categoryPosition is declared before parentQuery and is the protected internal
    /// one; both still reach only the assembly.
    /// </summary>
    internal sealed class ImageConverterControlSet
    {
        protected internal static readonly ImageConverterControlSet categoryPosition = null;
        /// <summary>
        /// It is initialized after categoryPosition; since both are null, the order is immaterial.
        /// </summary>
        internal static readonly ImageConverterControlSet parentQuery = null;
    }

    internal sealed class ImageDesignerControlSet
    {
        protected internal static readonly ImageDesignerControlSet categoryPosition = null;
    }

    internal sealed class ImageDesignerGroupConverter
    {
        protected internal static readonly ImageDesignerGroupConverter categoryPosition = null;
    }

    internal sealed class ImageDictionaryControlSet
    {
        /// <summary>
        /// Holds null; ImageDictionaryGroupConverter below has its own unrelated field.
        /// </summary>
        internal static readonly ImageDictionaryControlSet categoryPosition = null;
    }

    internal sealed class ImageDictionaryGroupConverter
    {
        internal static readonly ImageDictionaryGroupConverter categoryPosition = null;
    }

    internal sealed class ImageEditorControlSet
    {
        protected internal static readonly ImageEditorControlSet categoryPosition = null;
    }

    internal sealed class ImageEventArgsControlSet
    {
        internal static readonly ImageEventArgsControlSet categoryPosition = null;
    }

    internal sealed class ImageFactoryControlSet
    {
        protected internal static readonly ImageFactoryControlSet categoryPosition = null;
    }

    internal sealed class ImageFactoryGroupConverter
    {
        protected internal static readonly ImageFactoryGroupConverter categoryPosition = null;
    }

    internal sealed class ImageHelperControlSet
    {
        protected internal static readonly ImageHelperControlSet categoryPosition = null;
    }

    internal sealed class ImageHelperGroupConverter
    {
        protected internal static readonly ImageHelperGroupConverter categoryPosition = null;
    }

    internal sealed class ImageInfoControlSet
    {
        internal static readonly ImageInfoControlSet categoryPosition = null;
    }

    internal sealed class ImageInfoGroupConverter
    {
        protected internal static readonly ImageInfoGroupConverter categoryPosition = null;
    }

    internal sealed class ImageInvokerControlSet
    {
        internal static readonly ImageInvokerControlSet categoryPosition = null;
    }

    internal sealed class ImageInvokerGroupConverter
    {
        protected internal static readonly ImageInvokerGroupConverter categoryPosition = null;
    }

    /// <summary>
    /// This class has two fields, and both hold null.
    /// </summary>
    internal sealed class ImageLayoutControlSet
    {
        internal static readonly ImageLayoutControlSet parentQuery = null;
        /// <summary>
        /// It stays null regardless of parentQuery; the two fields share only their type.
        /// </summary>
        protected internal static readonly ImageLayoutControlSet categoryPosition = null;
    }

    internal sealed class ImageListControlSet
    {
        internal static readonly ImageListControlSet categoryPosition = null;
    }

    /// <summary>
    /// This is the last two-field class in the file; here categoryPosition is internal and
    /// parentQuery is protected internal.
    /// </summary>
    internal sealed class ImageLoaderControlSet
    {
        internal static readonly ImageLoaderControlSet categoryPosition = null;
        /// <summary>
        /// It is initialized after categoryPosition, both assign null, and the sealed class gives
        /// the two fields the same reach.
        /// </summary>
        protected internal static readonly ImageLoaderControlSet parentQuery = null;
    }

    internal sealed class ImageLoaderGroupConverter
    {
        protected internal static readonly ImageLoaderGroupConverter categoryPosition = null;
    }

    internal sealed class ImageManagerControlSet
    {
        protected internal static readonly ImageManagerControlSet categoryPosition = null;
    }

    internal sealed class ImageManagerGroupConverter
    {
        protected internal static readonly ImageManagerGroupConverter categoryPosition = null;
    }

    internal sealed class ImageOptionsControlSet
    {
        protected internal static readonly ImageOptionsControlSet categoryPosition = null;
    }

    internal sealed class ImageProviderControlSet
    {
        protected internal static readonly ImageProviderControlSet categoryPosition = null;
    }

    internal sealed class ImageProviderGroupConverter
    {
        protected internal static readonly ImageProviderGroupConverter categoryPosition = null;
    }

    internal sealed class ImageQueueControlSet
    {
        /// <summary>
        /// Its single null field is readable anywhere in the assembly, and the protected part is
        /// inert in a sealed class.
        /// </summary>
        protected internal static readonly ImageQueueControlSet categoryPosition = null;
    }

    internal sealed class ImageResolverControlSet
    {
        protected internal static readonly ImageResolverControlSet categoryPosition = null;
    }

    internal sealed class ImageScopeControlSet
    {
        protected internal static readonly ImageScopeControlSet categoryPosition = null;
    }

    internal sealed class ImageSerializerControlSet
    {
        internal static readonly ImageSerializerControlSet categoryPosition = null;
    }

    internal sealed class ImageServiceControlSet
    {
        internal static readonly ImageServiceControlSet categoryPosition = null;
    }

    internal sealed class ImageSetControlSet
    {
        /// <summary>
        /// Reading the field yields null every time, since nothing in the class can assign it after
        /// initialization.
        /// </summary>
        internal static readonly ImageSetControlSet categoryPosition = null;
    }

    internal sealed class ImageSettingsControlSet
    {
        protected internal static readonly ImageSettingsControlSet categoryPosition = null;
    }

    internal sealed class ImageSiteControlSet
    {
        internal static readonly ImageSiteControlSet categoryPosition = null;
    }

    internal sealed class ImageSiteGroupConverter
    {
        internal static readonly ImageSiteGroupConverter categoryPosition = null;
    }

    internal sealed class ImageStackControlSet
    {
        protected internal static readonly ImageStackControlSet categoryPosition = null;
    }

    internal sealed class ImageStreamControlSet
    {
        protected internal static readonly ImageStreamControlSet categoryPosition = null;
    }

    internal sealed class ImageStreamGroupConverter
    {
        protected internal static readonly ImageStreamGroupConverter categoryPosition = null;
    }

    internal sealed class ImageTableControlSet
    {
        /// <summary>
        /// This class and the other Table classes share no storage; each keeps its own null field.
        /// </summary>
        internal static readonly ImageTableControlSet categoryPosition = null;
    }

    internal sealed class ImageTokenControlSet
    {
        protected internal static readonly ImageTokenControlSet categoryPosition = null;
    }

    internal sealed class ImageTreeControlSet
    {
        protected internal static readonly ImageTreeControlSet categoryPosition = null;
    }

    internal sealed class ImageTypeControlSet
    {
        /// <summary>
        /// This is the last class under the Image heading; its one field holds null.
        /// </summary>
        protected internal static readonly ImageTypeControlSet categoryPosition = null;
    }

    // Lines

    internal sealed class LineAttributeControlSet
    {
        /// <summary>
        /// The Line classes end the file with the same form: sealed classes whose only member is a
        /// null self-typed static field.
        /// </summary>
        internal static readonly LineAttributeControlSet categoryPosition = null;
    }

    internal sealed class LineAttributeGroupConverter
    {
        protected internal static readonly LineAttributeGroupConverter categoryPosition = null;
    }

    internal sealed class LineCollectionControlSet
    {
        internal static readonly LineCollectionControlSet categoryPosition = null;
    }

    internal sealed class LineCollectionGroupConverter
    {
        protected internal static readonly LineCollectionGroupConverter categoryPosition = null;
    }

    internal sealed class LineContextControlSet
    {
        protected internal static readonly LineContextControlSet categoryPosition = null;
    }

    internal sealed class LineContextGroupConverter
    {
        internal static readonly LineContextGroupConverter categoryPosition = null;
    }

    internal sealed class LineControlSet
    {
        /// <summary>
        /// Its name has no middle part, yet it matches its neighbors' single-field shape.
        /// </summary>
        protected internal static readonly LineControlSet categoryPosition = null;
    }

    internal sealed class LineConverterControlSet
    {
        protected internal static readonly LineConverterControlSet categoryPosition = null;
    }

    internal sealed class LineConverterGroupConverter
    {
        protected internal static readonly LineConverterGroupConverter categoryPosition = null;
    }

    internal sealed class LineDesignerControlSet
    {
        /// <summary>
        /// Internal and null; LineDesignerGroupConverter below holds a separate field of its own
        /// type.
        /// </summary>
        internal static readonly LineDesignerControlSet categoryPosition = null;
    }

    internal sealed class LineDesignerGroupConverter
    {
        /// <summary>
        /// This is the last field in the file; like all the others it is null, and any other value
        /// would require an initializer or a static constructor in this class.
        /// </summary>
        internal static readonly LineDesignerGroupConverter categoryPosition = null;
    }
}
