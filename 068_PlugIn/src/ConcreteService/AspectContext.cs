/*
 * Creates one VersionData record, sets a name and several derived values on it, then copies up to
 * seven optional settings into it and appends it to a list. Each setting is read by a numeric key
 * through SolutionLayout into a ref object. A null result skips that setting, except for the last
 * one, whose absence counts as false. The caller's list is extended in place and returned, and a
 * new list is created only when null is passed.
 */
using System.Collections.Generic;
using SyneLin.WsBasicTypes.Data;

namespace PlugIn.ConcreteService
{
        internal static class AspectContext
        {
                /// <summary>
                /// Returns versions itself after adding the new record, so callers holding their
                /// own reference see the addition; name defaults to the empty string when omitted.
                /// </summary>
                internal static List<VersionData> AddLocalVersion(List<VersionData> versions, string name = "")
                {
                        VersionData created = AssistantAttribute.ToggleActivity();
                        IconLoader.ToggleActivity(created, PartitionDictionary.ToggleActivity());
                        PcitureEditor.ToggleActivity(created, name);
                        DirectoryHelper.ToggleActivity(created, Domain.ToggleActivity(WindowInvoker.ToggleActivity(PageDesigner.ToggleActivity(MenuCollection.ToggleActivity()))));
                        VersionData version = created;
                        // Each setting starts as null so that a lookup that leaves the ref
                        // argument unset is read as absent and its step is skipped.
                        object dataSetting = null;
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 868, ref dataSetting);
                        object textSetting = null;
                        object suffixSetting = null;
                        object firstTextSetting = null;
                        object secondTextSetting = null;
                        object thirdTextSetting = null;
                        object flagSetting = null;
                        if (dataSetting != null)
                        {
                                // The explicit cast throws InvalidCastException if the stored
                                // value is not an LData, rather than skipping the setting.
                                SyneLin.LTools.Data.LData data = (SyneLin.LTools.Data.LData)dataSetting;
                                PackageResolver.ToggleActivity(version, StubStack.ToggleActivity(data));
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 867, ref textSetting);
                        if (textSetting != null)
                        {
                                // A non-string value under this key makes the cast throw, and an
                                // empty string is still passed on, since only null is filtered.
                                LineInvoker.ToggleActivity(version, (string)textSetting);
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 864, ref suffixSetting);
                        if (suffixSetting != null)
                        {
                                // Unlike the other text settings, this one is combined with a
                                // value that ConfigFactory derives from the record, and the result
                                // goes through PackageResolver, the same setter the data setting
                                // uses, which is called again here after it.
                                PackageResolver.ToggleActivity(version, IconSite.ToggleActivity(ConfigFactory.ToggleActivity(version), (string)suffixSetting));
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 877, ref firstTextSetting);
                        if (firstTextSetting != null)
                        {
                                ActivityScope.ToggleActivity(version, (string)firstTextSetting);
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 878, ref secondTextSetting);
                        if (secondTextSetting != null)
                        {
                                RegistryList.ToggleActivity(version, (string)secondTextSetting);
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 879, ref thirdTextSetting);
                        if (thirdTextSetting != null)
                        {
                                DockingPaneSite.ToggleActivity(version, (string)thirdTextSetting);
                        }
                        SolutionLayout.ToggleActivity(TemplateDesigner.ToggleActivity(DockingPaneQueue.ToggleActivity()), 875, ref flagSetting);
                        // A missing or null value maps to false, while a non-null value that is
                        // not a bool throws on unboxing.
                        DriveResolver.ToggleActivity(version, flagSetting != null && (bool)flagSetting);
                        // Only a null list is replaced; an empty list is kept and filled.
                        if (versions == null)
                        {
                                versions = PcitureLayout.ToggleActivity();
                        }
                        EmulatorProvider.ToggleActivity(versions, version);
                        return versions;
                }
        }
}
