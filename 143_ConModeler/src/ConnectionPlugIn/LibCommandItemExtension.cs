/*
 * Extension-method forms of the operation-id accessors. The id is stored as a binary-serialized
 * IntParam in LibItemData.AddData, and a null AddData reads as 0.
 */
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
  public static class LibCommandItemExtension
  {
    public static int GetOperationID(this LibItemData libData)
    {
      if (libData.AddData == null)
        return 0;

      return DataSerializer<IntParam>.ReadBIN(libData.AddData).Value;
    }
    public static void SetOperationID(this LibItemData libData, int id)
    {
      // Replaces all of AddData with the serialized id.
      libData.AddData = DataSerializer<IntParam>.WriteBIN(new IntParam() { Value = id });
    }
  }
}
