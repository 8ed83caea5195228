/*
 * Declares a flat set of internal sealed classes, each holding one or two static readonly fields
 * typed as the class itself. No class shows a constructor, method, field initializer or static
 * constructor, so every such field keeps the default null for the program's whole run. No class
 * refers to another class, and none shares state with another, so no call order is needed. The
 * classes differ only in name, in whether they have a second field, and in whether a field is
 * internal or protected internal.
 */
namespace DRDModeler;

/// <summary>
/// Being sealed, this class can have no subclasses. With no constructor declared, it gets an
/// implicit parameterless one, so code in the same assembly can create instances with new, and each
/// instance carries no data of its own.
/// </summary>
internal sealed class DockingPaneQueueActionDesigner {
    /// <summary>
    /// Static, so there is one value shared across the type and read without an instance. Readonly
    /// with no initializer, so it stays null unless an initializer or a static constructor is added
    /// to this class. Since the class is sealed, the protected part of the access gives no reach
    /// beyond internal.
    /// </summary>
    protected internal static readonly DockingPaneQueueActionDesigner lastNode;
}

internal sealed class DockingPaneQueueContextStack {
    protected internal static readonly DockingPaneQueueContextStack lastNode;
}

internal sealed class DockingPaneResolverActionDesigner {
    protected internal static readonly DockingPaneResolverActionDesigner lastNode;
}

internal sealed class DockingPaneResolverContextStack {
    /// <summary>
    /// Plain internal access here reaches exactly the same code as the protected internal fields in
    /// neighbouring classes, because none of these sealed classes can have subclasses.
    /// </summary>
    internal static readonly DockingPaneResolverContextStack lastNode;
}

internal sealed class DockingPaneScopeActionDesigner {
    protected internal static readonly DockingPaneScopeActionDesigner lastNode;
}

internal sealed class DockingPaneScopeContextStack {
    protected internal static readonly DockingPaneScopeContextStack lastNode;
}

internal sealed class DockingPaneSerializerActionDesigner {
    protected internal static readonly DockingPaneSerializerActionDesigner lastNode;
}

internal sealed class DockingPaneSerializerContextStack {
    internal static readonly DockingPaneSerializerContextStack lastNode;
}

internal sealed class DockingPaneServiceActionDesigner {
    protected internal static readonly DockingPaneServiceActionDesigner lastNode;
}

internal sealed class DockingPaneServiceContextStack {
    internal static readonly DockingPaneServiceContextStack lastNode;
}

internal sealed class DockingPaneSetContextStack {
    protected internal static readonly DockingPaneSetContextStack lastNode;
}

internal sealed class DockingPaneSettingsContextStack {
    internal static readonly DockingPaneSettingsContextStack lastNode;
}

internal sealed class DockingPaneSiteContextStack {
    internal static readonly DockingPaneSiteContextStack lastNode;
}

internal sealed class DockingPaneStackContextStack {
    protected internal static readonly DockingPaneStackContextStack lastNode;
}

internal sealed class DockingPaneStreamActionDesigner {
    protected internal static readonly DockingPaneStreamActionDesigner lastNode;
}

internal sealed class DockingPaneStreamContextStack {
    protected internal static readonly DockingPaneStreamContextStack lastNode;
}

internal sealed class DockingPaneTableContextStack {
    internal static readonly DockingPaneTableContextStack lastNode;
}

internal sealed class DockingPaneTokenActionDesigner {
    protected internal static readonly DockingPaneTokenActionDesigner lastNode;
}

internal sealed class DockingPaneTokenContextStack {
    internal static readonly DockingPaneTokenContextStack lastNode;
}

internal sealed class DockingPaneTreeActionDesigner {
    internal static readonly DockingPaneTreeActionDesigner lastNode;
}

internal sealed class DockingPaneTreeContextStack {
    protected internal static readonly DockingPaneTreeContextStack lastNode;
}

internal sealed class DockingPaneTypeContextStack {
    internal static readonly DockingPaneTypeContextStack lastNode;
}

internal sealed class DomainAttributeContextStack {
    protected internal static readonly DomainAttributeContextStack lastNode;
}

internal sealed class DomainCollectionContextStack {
    /// <summary>
    /// Like every lastNode field in this set, this holds null, since nothing assigns it.
    /// </summary>
    protected internal static readonly DomainCollectionContextStack lastNode;
    /// <summary>
    /// A second, separate static field of the same type. It has no initializer, so it is also null,
    /// and lastNode and idCollection share no storage. Giving one a value would leave the other
    /// null.
    /// </summary>
    internal static readonly DomainCollectionContextStack idCollection;
}

/// <summary>
/// A different type from DomainContextStack declared below; the two share only part of their names
/// and have no link in code.
/// </summary>
internal sealed class DomainContextContextStack {
    internal static readonly DomainContextContextStack lastNode;
    /// <summary>
    /// Here lastNode is internal and idCollection is protected internal, the reverse of
    /// DomainCollectionContextStack. In a sealed class both reach the same code, so the order makes
    /// no difference to access.
    /// </summary>
    protected internal static readonly DomainContextContextStack idCollection;
}

/// <summary>
/// Has only the single lastNode field, unlike DomainContextContextStack above, which also carries
/// idCollection.
/// </summary>
internal sealed class DomainContextStack {
    internal static readonly DomainContextStack lastNode;
}

internal sealed class DomainConverterActionDesigner {
    internal static readonly DomainConverterActionDesigner lastNode;
}

internal sealed class DomainConverterContextStack {
    protected internal static readonly DomainConverterContextStack lastNode;
}

internal sealed class DomainDesignerActionDesigner {
    protected internal static readonly DomainDesignerActionDesigner lastNode;
}

internal sealed class DomainDesignerContextStack {
    internal static readonly DomainDesignerContextStack lastNode;
}

internal sealed class DomainDictionaryActionDesigner {
    internal static readonly DomainDictionaryActionDesigner lastNode;
}

internal sealed class DomainDictionaryContextStack {
    internal static readonly DomainDictionaryContextStack lastNode;
}

internal sealed class DomainEditorContextStack {
    protected internal static readonly DomainEditorContextStack lastNode;
}

internal sealed class DomainEventArgsContextStack {
    protected internal static readonly DomainEventArgsContextStack lastNode;
}

internal sealed class DomainFactoryContextStack {
    internal static readonly DomainFactoryContextStack lastNode;
}

internal sealed class DomainHelperActionDesigner {
    protected internal static readonly DomainHelperActionDesigner lastNode;
}

internal sealed class DomainHelperContextStack {
    protected internal static readonly DomainHelperContextStack lastNode;
}

internal sealed class DomainInfoActionDesigner {
    internal static readonly DomainInfoActionDesigner lastNode;
}

internal sealed class DomainInfoContextStack {
    internal static readonly DomainInfoContextStack lastNode;
}

internal sealed class DomainInvokerActionDesigner {
    internal static readonly DomainInvokerActionDesigner lastNode;
}

internal sealed class DomainInvokerContextStack {
    protected internal static readonly DomainInvokerContextStack lastNode;
}

internal sealed class DomainLayoutContextStack {
    protected internal static readonly DomainLayoutContextStack lastNode;
}

internal sealed class DomainListActionDesigner {
    internal static readonly DomainListActionDesigner lastNode;
}

internal sealed class DomainListContextStack {
    protected internal static readonly DomainListContextStack lastNode;
}

internal sealed class DomainLoaderActionDesigner {
    protected internal static readonly DomainLoaderActionDesigner lastNode;
}

internal sealed class DomainLoaderContextStack {
    protected internal static readonly DomainLoaderContextStack lastNode;
}

internal sealed class DomainManagerContextStack {
    protected internal static readonly DomainManagerContextStack lastNode;
}

internal sealed class DomainOptionsContextStack {
    internal static readonly DomainOptionsContextStack lastNode;
}

internal sealed class DomainProviderActionDesigner {
    internal static readonly DomainProviderActionDesigner lastNode;
}

internal sealed class DomainProviderContextStack {
    protected internal static readonly DomainProviderContextStack lastNode;
}

internal sealed class DomainQueueContextStack {
    protected internal static readonly DomainQueueContextStack lastNode;
    /// <summary>
    /// The second field mirrors the one in DomainCollectionContextStack. It is static, readonly and
    /// null, with no tie to lastNode.
    /// </summary>
    internal static readonly DomainQueueContextStack idCollection;
}

internal sealed class DomainResolverActionDesigner {
    protected internal static readonly DomainResolverActionDesigner lastNode;
}

internal sealed class DomainResolverContextStack {
    internal static readonly DomainResolverContextStack lastNode;
}

internal sealed class DomainScopeContextStack {
    protected internal static readonly DomainScopeContextStack lastNode;
}

internal sealed class DomainSerializerActionDesigner {
    internal static readonly DomainSerializerActionDesigner lastNode;
}

internal sealed class DomainSerializerContextStack {
    internal static readonly DomainSerializerContextStack lastNode;
}

internal sealed class DomainServiceContextStack {
    internal static readonly DomainServiceContextStack lastNode;
}

internal sealed class DomainSetActionDesigner {
    protected internal static readonly DomainSetActionDesigner lastNode;
}

internal sealed class DomainSetContextStack {
    protected internal static readonly DomainSetContextStack lastNode;
}

internal sealed class DomainSettingsActionDesigner {
    internal static readonly DomainSettingsActionDesigner lastNode;
}

internal sealed class DomainSettingsContextStack {
    internal static readonly DomainSettingsContextStack lastNode;
}

internal sealed class DomainSiteContextStack {
    protected internal static readonly DomainSiteContextStack lastNode;
}

internal sealed class DomainStackActionDesigner {
    protected internal static readonly DomainStackActionDesigner lastNode;
}

internal sealed class DomainStackContextStack {
    protected internal static readonly DomainStackContextStack lastNode;
}

internal sealed class DomainStreamActionDesigner {
    protected internal static readonly DomainStreamActionDesigner lastNode;
}

internal sealed class DomainStreamContextStack {
    internal static readonly DomainStreamContextStack lastNode;
}

internal sealed class DomainTableContextStack {
    internal static readonly DomainTableContextStack lastNode;
}

internal sealed class DomainTokenContextStack {
    protected internal static readonly DomainTokenContextStack lastNode;
}

internal sealed class DomainTreeContextStack {
    internal static readonly DomainTreeContextStack lastNode;
}

internal sealed class DomainTypeContextStack {
    internal static readonly DomainTypeContextStack lastNode;
}

internal sealed class DriveAttributeActionDesigner {
    protected internal static readonly DriveAttributeActionDesigner lastNode;
}

internal sealed class DriveAttributeContextStack {
    protected internal static readonly DriveAttributeContextStack lastNode;
}

internal sealed class DriveCollectionContextStack {
    internal static readonly DriveCollectionContextStack lastNode;
}

internal sealed class DriveContextContextStack {
    protected internal static readonly DriveContextContextStack lastNode;
}

internal sealed class DriveContextStack {
    protected internal static readonly DriveContextStack lastNode;
}

internal sealed class DriveConverterActionDesigner {
    protected internal static readonly DriveConverterActionDesigner lastNode;
}

internal sealed class DriveConverterContextStack {
    protected internal static readonly DriveConverterContextStack lastNode;
}

internal sealed class DriveDesignerActionDesigner {
    internal static readonly DriveDesignerActionDesigner lastNode;
}

internal sealed class DriveDesignerContextStack {
    protected internal static readonly DriveDesignerContextStack lastNode;
}

internal sealed class DriveDictionaryActionDesigner {
    internal static readonly DriveDictionaryActionDesigner lastNode;
}

internal sealed class DriveDictionaryContextStack {
    internal static readonly DriveDictionaryContextStack lastNode;
}

internal sealed class DriveEditorActionDesigner {
    protected internal static readonly DriveEditorActionDesigner lastNode;
}

internal sealed class DriveEditorContextStack {
    protected internal static readonly DriveEditorContextStack lastNode;
}

internal sealed class DriveEventArgsActionDesigner {
    protected internal static readonly DriveEventArgsActionDesigner lastNode;
}

internal sealed class DriveEventArgsContextStack {
    internal static readonly DriveEventArgsContextStack lastNode;
}

internal sealed class DriveFactoryContextStack {
    internal static readonly DriveFactoryContextStack lastNode;
}

internal sealed class DriveHelperContextStack {
    protected internal static readonly DriveHelperContextStack lastNode;
}

internal sealed class DriveInfoActionDesigner {
    protected internal static readonly DriveInfoActionDesigner lastNode;
}

internal sealed class DriveInfoContextStack {
    protected internal static readonly DriveInfoContextStack lastNode;
}

internal sealed class DriveInvokerActionDesigner {
    internal static readonly DriveInvokerActionDesigner lastNode;
}

internal sealed class DriveInvokerContextStack {
    internal static readonly DriveInvokerContextStack lastNode;
}

internal sealed class DriveLayoutContextStack {
    protected internal static readonly DriveLayoutContextStack lastNode;
}

internal sealed class DriveListActionDesigner {
    protected internal static readonly DriveListActionDesigner lastNode;
}

internal sealed class DriveListContextStack {
    internal static readonly DriveListContextStack lastNode;
}

internal sealed class DriveLoaderContextStack {
    protected internal static readonly DriveLoaderContextStack lastNode;
}

internal sealed class DriveManagerActionDesigner {
    protected internal static readonly DriveManagerActionDesigner lastNode;
}

internal sealed class DriveManagerContextStack {
    protected internal static readonly DriveManagerContextStack lastNode;
}

internal sealed class DriveOptionsContextStack {
    protected internal static readonly DriveOptionsContextStack lastNode;
}

internal sealed class DriveProviderContextStack {
    internal static readonly DriveProviderContextStack lastNode;
}

internal sealed class DriveQueueContextStack {
    internal static readonly DriveQueueContextStack lastNode;
}

internal sealed class DriveResolverContextStack {
    internal static readonly DriveResolverContextStack lastNode;
}

internal sealed class DriveScopeActionDesigner {
    internal static readonly DriveScopeActionDesigner lastNode;
}

internal sealed class DriveScopeContextStack {
    internal static readonly DriveScopeContextStack lastNode;
}

internal sealed class DriveSerializerContextStack {
    protected internal static readonly DriveSerializerContextStack lastNode;
}

internal sealed class DriveServiceActionDesigner {
    protected internal static readonly DriveServiceActionDesigner lastNode;
}

internal sealed class DriveServiceContextStack {
    internal static readonly DriveServiceContextStack lastNode;
}

internal sealed class DriveSetActionDesigner {
    protected internal static readonly DriveSetActionDesigner lastNode;
}

internal sealed class DriveSetContextStack {
    internal static readonly DriveSetContextStack lastNode;
}

internal sealed class DriveSettingsActionDesigner {
    protected internal static readonly DriveSettingsActionDesigner lastNode;
}

internal sealed class DriveSettingsContextStack {
    internal static readonly DriveSettingsContextStack lastNode;
}

internal sealed class DriveSiteActionDesigner {
    protected internal static readonly DriveSiteActionDesigner lastNode;
}

internal sealed class DriveSiteContextStack {
    internal static readonly DriveSiteContextStack lastNode;
}

internal sealed class DriveStackActionDesigner {
    protected internal static readonly DriveStackActionDesigner lastNode;
}

/// <summary>
/// One of the Drive-prefixed classes with two fields; both stay null because nothing assigns either
/// one.
/// </summary>
internal sealed class DriveStackContextStack {
    internal static readonly DriveStackContextStack lastNode;
    protected internal static readonly DriveStackContextStack idCollection;
}

internal sealed class DriveStreamContextStack {
    protected internal static readonly DriveStreamContextStack lastNode;
}

internal sealed class DriveTableContextStack {
    protected internal static readonly DriveTableContextStack lastNode;
}

internal sealed class DriveTokenActionDesigner {
    protected internal static readonly DriveTokenActionDesigner lastNode;
}

internal sealed class DriveTokenContextStack {
    internal static readonly DriveTokenContextStack lastNode;
}

internal sealed class DriveTreeActionDesigner {
    protected internal static readonly DriveTreeActionDesigner lastNode;
}

internal sealed class DriveTreeContextStack {
    protected internal static readonly DriveTreeContextStack lastNode;
}

internal sealed class DriveTypeContextStack {
    protected internal static readonly DriveTypeContextStack lastNode;
}

internal sealed class EditorActionDesigner {
    protected internal static readonly EditorActionDesigner lastNode;
}

internal sealed class EditorAttributeActionDesigner {
    protected internal static readonly EditorAttributeActionDesigner lastNode;
}

internal sealed class EditorAttributeContextStack {
    internal static readonly EditorAttributeContextStack lastNode;
}

internal sealed class EditorCollectionActionDesigner {
    protected internal static readonly EditorCollectionActionDesigner lastNode;
}

internal sealed class EditorCollectionContextStack {
    internal static readonly EditorCollectionContextStack lastNode;
}

internal sealed class EditorContextContextStack {
    internal static readonly EditorContextContextStack lastNode;
}

/// <summary>
/// EditorContextStack and EditorContextContextStack below are separate types; only this one
/// declares idCollection.
/// </summary>
internal sealed class EditorContextStack {
    internal static readonly EditorContextStack lastNode;
    /// <summary>
    /// Readonly means only a field initializer or a static constructor in this class could set
    /// this. Neither appears here, so reads from anywhere in the assembly get null.
    /// </summary>
    protected internal static readonly EditorContextStack idCollection;
}

internal sealed class EditorConverterContextStack {
    protected internal static readonly EditorConverterContextStack lastNode;
}

internal sealed class EditorDesignerActionDesigner {
    internal static readonly EditorDesignerActionDesigner lastNode;
}

internal sealed class EditorDesignerContextStack {
    internal static readonly EditorDesignerContextStack lastNode;
}

internal sealed class EditorDictionaryContextStack {
    internal static readonly EditorDictionaryContextStack lastNode;
    protected internal static readonly EditorDictionaryContextStack idCollection;
}

internal sealed class EditorEditorContextStack {
    protected internal static readonly EditorEditorContextStack lastNode;
}

internal sealed class EditorEventArgsContextStack {
    internal static readonly EditorEventArgsContextStack lastNode;
}

internal sealed class EditorFactoryContextStack {
    internal static readonly EditorFactoryContextStack lastNode;
}

internal sealed class EditorHelperActionDesigner {
    protected internal static readonly EditorHelperActionDesigner lastNode;
}

internal sealed class EditorHelperContextStack {
    protected internal static readonly EditorHelperContextStack lastNode;
}

internal sealed class EditorInfoActionDesigner {
    protected internal static readonly EditorInfoActionDesigner lastNode;
}

internal sealed class EditorInfoContextStack {
    internal static readonly EditorInfoContextStack lastNode;
}

internal sealed class EditorInvokerContextStack {
    internal static readonly EditorInvokerContextStack lastNode;
}

internal sealed class EditorLayoutActionDesigner {
    internal static readonly EditorLayoutActionDesigner lastNode;
}

internal sealed class EditorLayoutContextStack {
    internal static readonly EditorLayoutContextStack lastNode;
    protected internal static readonly EditorLayoutContextStack idCollection;
}

internal sealed class EditorListActionDesigner {
    protected internal static readonly EditorListActionDesigner lastNode;
}

internal sealed class EditorListContextStack {
    internal static readonly EditorListContextStack lastNode;
}

internal sealed class EditorLoaderActionDesigner {
    protected internal static readonly EditorLoaderActionDesigner lastNode;
}

internal sealed class EditorLoaderContextStack {
    internal static readonly EditorLoaderContextStack lastNode;
}

internal sealed class EditorManagerActionDesigner {
    internal static readonly EditorManagerActionDesigner lastNode;
}

internal sealed class EditorManagerContextStack {
    internal static readonly EditorManagerContextStack lastNode;
}

internal sealed class EditorOptionsActionDesigner {
    protected internal static readonly EditorOptionsActionDesigner lastNode;
}

internal sealed class EditorOptionsContextStack {
    protected internal static readonly EditorOptionsContextStack lastNode;
}

internal sealed class EditorProviderContextStack {
    protected internal static readonly EditorProviderContextStack lastNode;
}

internal sealed class EditorQueueActionDesigner {
    protected internal static readonly EditorQueueActionDesigner lastNode;
}

internal sealed class EditorQueueContextStack {
    internal static readonly EditorQueueContextStack lastNode;
}

internal sealed class EditorResolverActionDesigner {
    internal static readonly EditorResolverActionDesigner lastNode;
}

internal sealed class EditorResolverContextStack {
    internal static readonly EditorResolverContextStack lastNode;
}

internal sealed class EditorScopeActionDesigner {
    internal static readonly EditorScopeActionDesigner lastNode;
}

internal sealed class EditorScopeContextStack {
    protected internal static readonly EditorScopeContextStack lastNode;
}

internal sealed class EditorSerializerContextStack {
    protected internal static readonly EditorSerializerContextStack lastNode;
}

internal sealed class EditorServiceActionDesigner {
    protected internal static readonly EditorServiceActionDesigner lastNode;
}

internal sealed class EditorServiceContextStack {
    internal static readonly EditorServiceContextStack lastNode;
}

internal sealed class EditorSetActionDesigner {
    protected internal static readonly EditorSetActionDesigner lastNode;
}

internal sealed class EditorSetContextStack {
    protected internal static readonly EditorSetContextStack lastNode;
}

internal sealed class EditorSettingsContextStack {
    protected internal static readonly EditorSettingsContextStack lastNode;
}

internal sealed class EditorSiteActionDesigner {
    protected internal static readonly EditorSiteActionDesigner lastNode;
}

internal sealed class EditorSiteContextStack {
    protected internal static readonly EditorSiteContextStack lastNode;
}

internal sealed class EditorStackContextStack {
    internal static readonly EditorStackContextStack lastNode;
}

internal sealed class EditorStreamActionDesigner {
    protected internal static readonly EditorStreamActionDesigner lastNode;
}

internal sealed class EditorStreamContextStack {
    protected internal static readonly EditorStreamContextStack lastNode;
}

internal sealed class EditorTableContextStack {
    internal static readonly EditorTableContextStack lastNode;
}

internal sealed class EditorTokenActionDesigner {
    internal static readonly EditorTokenActionDesigner lastNode;
}

internal sealed class EditorTokenContextStack {
    protected internal static readonly EditorTokenContextStack lastNode;
}

internal sealed class EditorTreeActionDesigner {
    internal static readonly EditorTreeActionDesigner lastNode;
}

internal sealed class EditorTreeContextStack {
    internal static readonly EditorTreeContextStack lastNode;
}

internal sealed class EditorTypeActionDesigner {
    protected internal static readonly EditorTypeActionDesigner lastNode;
}

internal sealed class EditorTypeContextStack {
    protected internal static readonly EditorTypeContextStack lastNode;
}

internal sealed class EmulatorAttributeActionDesigner {
    protected internal static readonly EmulatorAttributeActionDesigner lastNode;
}

internal sealed class EmulatorAttributeContextStack {
    internal static readonly EmulatorAttributeContextStack lastNode;
}

internal sealed class EmulatorCollectionContextStack {
    internal static readonly EmulatorCollectionContextStack lastNode;
}

internal sealed class EmulatorContextActionDesigner {
    protected internal static readonly EmulatorContextActionDesigner lastNode;
}

internal sealed class EmulatorContextContextStack {
    protected internal static readonly EmulatorContextContextStack lastNode;
}

internal sealed class EmulatorContextStack {
    protected internal static readonly EmulatorContextStack lastNode;
}

internal sealed class EmulatorConverterActionDesigner {
    internal static readonly EmulatorConverterActionDesigner lastNode;
}

internal sealed class EmulatorConverterContextStack {
    internal static readonly EmulatorConverterContextStack lastNode;
}

internal sealed class EmulatorDesignerActionDesigner {
    protected internal static readonly EmulatorDesignerActionDesigner lastNode;
}

internal sealed class EmulatorDesignerContextStack {
    protected internal static readonly EmulatorDesignerContextStack lastNode;
}

internal sealed class EmulatorDictionaryActionDesigner {
    internal static readonly EmulatorDictionaryActionDesigner lastNode;
}

internal sealed class EmulatorDictionaryContextStack {
    protected internal static readonly EmulatorDictionaryContextStack lastNode;
}

internal sealed class EmulatorEditorContextStack {
    protected internal static readonly EmulatorEditorContextStack lastNode;
}

internal sealed class EmulatorEventArgsContextStack {
    protected internal static readonly EmulatorEventArgsContextStack lastNode;
}

internal sealed class EmulatorFactoryContextStack {
    internal static readonly EmulatorFactoryContextStack lastNode;
}

internal sealed class EmulatorHelperContextStack {
    protected internal static readonly EmulatorHelperContextStack lastNode;
}

internal sealed class EmulatorInfoContextStack {
    internal static readonly EmulatorInfoContextStack lastNode;
}

internal sealed class EmulatorInvokerActionDesigner {
    internal static readonly EmulatorInvokerActionDesigner lastNode;
}

internal sealed class EmulatorInvokerContextStack {
    protected internal static readonly EmulatorInvokerContextStack lastNode;
}

internal sealed class EmulatorLayoutActionDesigner {
    protected internal static readonly EmulatorLayoutActionDesigner lastNode;
}

internal sealed class EmulatorLayoutContextStack {
    protected internal static readonly EmulatorLayoutContextStack lastNode;
}

internal sealed class EmulatorListContextStack {
    internal static readonly EmulatorListContextStack lastNode;
}

internal sealed class EmulatorLoaderActionDesigner {
    protected internal static readonly EmulatorLoaderActionDesigner lastNode;
}

internal sealed class EmulatorLoaderContextStack {
    protected internal static readonly EmulatorLoaderContextStack lastNode;
}

internal sealed class EmulatorManagerActionDesigner {
    protected internal static readonly EmulatorManagerActionDesigner lastNode;
}

internal sealed class EmulatorManagerContextStack {
    internal static readonly EmulatorManagerContextStack lastNode;
}

internal sealed class EmulatorOptionsActionDesigner {
    internal static readonly EmulatorOptionsActionDesigner lastNode;
}

internal sealed class EmulatorOptionsContextStack {
    internal static readonly EmulatorOptionsContextStack lastNode;
}

internal sealed class EmulatorProviderActionDesigner {
    internal static readonly EmulatorProviderActionDesigner lastNode;
}

internal sealed class EmulatorProviderContextStack {
    protected internal static readonly EmulatorProviderContextStack lastNode;
}

internal sealed class EmulatorQueueContextStack {
    internal static readonly EmulatorQueueContextStack lastNode;
}

internal sealed class EmulatorResolverContextStack {
    internal static readonly EmulatorResolverContextStack lastNode;
}

internal sealed class EmulatorScopeContextStack {
    protected internal static readonly EmulatorScopeContextStack lastNode;
}

internal sealed class EmulatorSerializerActionDesigner {
    protected internal static readonly EmulatorSerializerActionDesigner lastNode;
}

internal sealed class EmulatorSerializerContextStack {
    internal static readonly EmulatorSerializerContextStack lastNode;
}

internal sealed class EmulatorServiceContextStack {
    internal static readonly EmulatorServiceContextStack lastNode;
}

internal sealed class EmulatorSetActionDesigner {
    protected internal static readonly EmulatorSetActionDesigner lastNode;
}

internal sealed class EmulatorSetContextStack {
    internal static readonly EmulatorSetContextStack lastNode;
}

internal sealed class EmulatorSettingsContextStack {
    protected internal static readonly EmulatorSettingsContextStack lastNode;
}

internal sealed class EmulatorSiteActionDesigner {
    protected internal static readonly EmulatorSiteActionDesigner lastNode;
}

internal sealed class EmulatorSiteContextStack {
    internal static readonly EmulatorSiteContextStack lastNode;
}

internal sealed class EmulatorStackActionDesigner {
    protected internal static readonly EmulatorStackActionDesigner lastNode;
}

internal sealed class EmulatorStackContextStack {
    protected internal static readonly EmulatorStackContextStack lastNode;
}

internal sealed class EmulatorStreamActionDesigner {
    internal static readonly EmulatorStreamActionDesigner lastNode;
}

internal sealed class EmulatorStreamContextStack {
    protected internal static readonly EmulatorStreamContextStack lastNode;
}

internal sealed class EmulatorTableContextStack {
    protected internal static readonly EmulatorTableContextStack lastNode;
}

internal sealed class EmulatorTokenContextStack {
    protected internal static readonly EmulatorTokenContextStack lastNode;
}

internal sealed class EmulatorTreeContextStack {
    internal static readonly EmulatorTreeContextStack lastNode;
}

internal sealed class EmulatorTypeContextStack {
    protected internal static readonly EmulatorTypeContextStack lastNode;
}

internal sealed class FileAttributeActionDesigner {
    internal static readonly FileAttributeActionDesigner lastNode;
}

internal sealed class FileAttributeContextStack {
    internal static readonly FileAttributeContextStack lastNode;
}

internal sealed class FileCollectionActionDesigner {
    protected internal static readonly FileCollectionActionDesigner lastNode;
}

internal sealed class FileCollectionContextStack {
    internal static readonly FileCollectionContextStack lastNode;
}

internal sealed class FileContextActionDesigner {
    protected internal static readonly FileContextActionDesigner lastNode;
}

internal sealed class FileContextContextStack {
    protected internal static readonly FileContextContextStack lastNode;
}

internal sealed class FileContextStack {
    protected internal static readonly FileContextStack lastNode;
}

internal sealed class FileConverterContextStack {
    protected internal static readonly FileConverterContextStack lastNode;
    /// <summary>
    /// As in the other classes with two fields, this field is independent of lastNode, and both
    /// read as null.
    /// </summary>
    internal static readonly FileConverterContextStack idCollection;
}

internal sealed class FileDesignerContextStack {
    internal static readonly FileDesignerContextStack lastNode;
}

internal sealed class FileDictionaryContextStack {
    internal static readonly FileDictionaryContextStack lastNode;
    protected internal static readonly FileDictionaryContextStack idCollection;
}

internal sealed class FileEditorActionDesigner {
    protected internal static readonly FileEditorActionDesigner lastNode;
}

internal sealed class FileEditorContextStack {
    protected internal static readonly FileEditorContextStack lastNode;
}

internal sealed class FileEventArgsContextStack {
    protected internal static readonly FileEventArgsContextStack lastNode;
    internal static readonly FileEventArgsContextStack idCollection;
}

internal sealed class FileFactoryContextStack {
    protected internal static readonly FileFactoryContextStack lastNode;
}

internal sealed class FileHelperActionDesigner {
    internal static readonly FileHelperActionDesigner lastNode;
}

internal sealed class FileHelperContextStack {
    internal static readonly FileHelperContextStack lastNode;
}

internal sealed class FileInfoActionDesigner {
    protected internal static readonly FileInfoActionDesigner lastNode;
}

internal sealed class FileInfoContextStack {
    protected internal static readonly FileInfoContextStack lastNode;
}

internal sealed class FileInvokerContextStack {
    protected internal static readonly FileInvokerContextStack lastNode;
}

internal sealed class FileLayoutActionDesigner {
    protected internal static readonly FileLayoutActionDesigner lastNode;
}

internal sealed class FileLayoutContextStack {
    protected internal static readonly FileLayoutContextStack lastNode;
}

internal sealed class FileListActionDesigner {
    protected internal static readonly FileListActionDesigner lastNode;
}

internal sealed class FileListContextStack {
    protected internal static readonly FileListContextStack lastNode;
}

internal sealed class FileLoaderContextStack {
    internal static readonly FileLoaderContextStack lastNode;
}

internal sealed class FileManagerActionDesigner {
    protected internal static readonly FileManagerActionDesigner lastNode;
}

internal sealed class FileManagerContextStack {
    protected internal static readonly FileManagerContextStack lastNode;
}

internal sealed class FileOptionsActionDesigner {
    protected internal static readonly FileOptionsActionDesigner lastNode;
}

internal sealed class FileOptionsContextStack {
    protected internal static readonly FileOptionsContextStack lastNode;
}

internal sealed class FileProviderActionDesigner {
    protected internal static readonly FileProviderActionDesigner lastNode;
}

internal sealed class FileProviderContextStack {
    internal static readonly FileProviderContextStack lastNode;
}

internal sealed class FileQueueActionDesigner {
    protected internal static readonly FileQueueActionDesigner lastNode;
}

internal sealed class FileQueueContextStack {
    internal static readonly FileQueueContextStack lastNode;
}

internal sealed class FileResolverContextStack {
    protected internal static readonly FileResolverContextStack lastNode;
}

internal sealed class FileScopeActionDesigner {
    protected internal static readonly FileScopeActionDesigner lastNode;
}

internal sealed class FileScopeContextStack {
    protected internal static readonly FileScopeContextStack lastNode;
    /// <summary>
    /// Because this field is static, it lives once per type rather than per instance. Creating
    /// FileScopeContextStack objects does not change its null value.
    /// </summary>
    internal static readonly FileScopeContextStack idCollection;
}

internal sealed class FileSerializerActionDesigner {
    protected internal static readonly FileSerializerActionDesigner lastNode;
}

internal sealed class FileSerializerContextStack {
    protected internal static readonly FileSerializerContextStack lastNode;
}

internal sealed class FileServiceActionDesigner {
    protected internal static readonly FileServiceActionDesigner lastNode;
}

internal sealed class FileServiceContextStack {
    internal static readonly FileServiceContextStack lastNode;
}

internal sealed class FileSetContextStack {
    protected internal static readonly FileSetContextStack lastNode;
}

internal sealed class FileSettingsContextStack {
    protected internal static readonly FileSettingsContextStack lastNode;
}

internal sealed class FileSiteContextStack {
    protected internal static readonly FileSiteContextStack lastNode;
}

/// <summary>
/// The last class in the set follows the same shape as the rest: sealed, with no members beyond one
/// static readonly self-typed field.
/// </summary>
internal sealed class FileStackContextStack {
    /// <summary>
    /// Internal access limits reads to this assembly, and the read always yields null while no
    /// initializer is added.
    /// </summary>
    internal static readonly FileStackContextStack lastNode;
}
