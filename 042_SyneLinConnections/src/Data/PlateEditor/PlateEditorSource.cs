namespace SyneLin.Connections.Data.PlateEditor
{
  public class PlateEditorSource
  {
  }
}
