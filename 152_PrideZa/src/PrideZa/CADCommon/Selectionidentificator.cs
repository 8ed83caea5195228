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

    public Guid GetCADgID() => CADgID != Guid.Empty ? CADgID : ReadObjectByASId(o => o.GetUniqueId());

    public void SetCADgID(Guid id) => CADgID = id;

    public string GetEntityHandle() => EntityHandle ?? ReadObjectByASId(o => o.Handle);

    public void SetEntityHandle(string handle) => EntityHandle = handle;

    /// <summary>Reads the drawing's object of the host id, where the selection is made from BIM items;
    /// each object opened is closed again.</summary>
    private T ReadObjectByASId<T>(Func<Autodesk.AdvanceSteel.CADAccess.FilerObject, T> read)
    {
      if (ASId == 0)
        return default(T);
      Autodesk.AdvanceSteel.CADAccess.DatabaseManager.GetModelObjectIds(out Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] ids);
      foreach (var id in ids)
      {
        var filerObject = Autodesk.AdvanceSteel.CADAccess.DatabaseManager.Open(id);
        if (filerObject == null)
          continue;
        bool found = filerObject.ASId == ASId;
        T value = found ? read(filerObject) : default(T);
        filerObject.Close();
        if (found)
          return value;
      }
      return default(T);
    }
  }
}
