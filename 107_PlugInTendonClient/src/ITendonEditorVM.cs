/*
 * View-model contract that extends IVMControllerMulti with a wrapper and a settable integer
 * ActualDesignMember.
 */
namespace PlugIn.TendonClient
{
  using SyneLin.Common;
  using PlugIn.TendonService;
  using SyneLin.Common.PlugIn;

  public interface ITendonEditorVM : IVMControllerMulti
  {
    ITendonEditorWr Wrapper { get; }

    int ActualDesignMember { get; set; }
  }
}
