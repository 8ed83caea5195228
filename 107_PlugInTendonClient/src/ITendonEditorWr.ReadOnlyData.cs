/*
 * Extends the partial ITendonEditorWr interface with a get-only ReadOnlyData property that returns
 * a ReadOnlyDataContract.
 */
namespace PlugIn.TendonClient
{
  using SyneLin.Common;
  using PlugIn.TendonService;
  using SyneLin.Common.PlugIn;

  public partial interface ITendonEditorWr
  {
    PlugIn.TendonService.Main.DataContract.ReadOnlyDataContract ReadOnlyData { get; }
  }
}
