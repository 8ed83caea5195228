using System;

namespace PrideZa.CADCommon
{
  /// <summary>
  /// Identifies one CAD object of a stored selection: by its unique id and entity handle, or by
  /// its host id alone where a selection is made from BIM items.
  /// </summary>
  [Serializable]
  public class Selectionidentificator
  {
    public Guid CADgID { get; set; }

    public string EntityHandle { get; set; }

    public long ASId { get; set; }

    public Guid GetCADgID() => CADgID;

    public void SetCADgID(Guid id) => CADgID = id;

    public string GetEntityHandle() => EntityHandle;

    public void SetEntityHandle(string handle) => EntityHandle = handle;
  }
}
