/*
 * Declares the data-access contract for a steel editor, extending IDalWsDataRecorder with the
 * current MainDataContract and an IWsPipe. Every operation returns void and hands its outcome to a
 * callback, so callers continue their work inside that callback.
 */
namespace PlugIn.TendonClient
{
  using SyneLin.Common;
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using PlugIn.TendonService;
  using CI.SceneDrw2D;
  using PlugIn.TendonService.Main.DataContract;
  using SyneLin.Common.PlugIn;

  public interface IDalSteelEditor : IDalWsDataRecorder
  {
    MainDataContract Data { get; }

    IWsPipe WsPipe { get; }

    void OpenDG(ModelItemIdentifier dg, Action<bool> callback);

    void CloseDG(ModelItemIdentifier dg, Action callback);

    void GetScene2D_Design(MainSetupData setup, PlugIn.TendonService.Design.DesignSetupData taskSetup, Action<Scene2D> callback);

    void FilterItemsApplicable(List<ModelItemIdentifier> items, Action<List<ModelItemIdentifier>> callback);

    /// <summary>
    /// The four copy operations each take a source member1DID and a target identifier, and each
    /// reports back through a MainDataContract; only the LTB-restraint variants also take an
    /// overwrite flag.
    /// </summary>
    void CopyLTBRestraintsOntoGroup(int member1DID, ModelItemIdentifier dg, bool ovewrite, Action<MainDataContract> callback);
    void CopyLTBRestraintsOntoStructure(int member1DID, ModelItemIdentifier dg, bool ovewrite, Action<MainDataContract> callback);
    void CopySteelMemberDataOntoGroup(int member1DID, ModelItemIdentifier dg, Action<MainDataContract> callback);
    void CopySteelMemberDataOntoStructure(int member1DID, ModelItemIdentifier dg, Action<MainDataContract> callback);
  }
}
