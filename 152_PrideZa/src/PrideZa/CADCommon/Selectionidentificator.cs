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

    public Guid GetCADgID() => CADgID != Guid.Empty ? CADgID : ObjectByASId()?.GetUniqueId() ?? Guid.Empty;

    public void SetCADgID(Guid id) => CADgID = id;

    public string GetEntityHandle() => EntityHandle ?? ObjectByASId()?.Handle;

    public void SetEntityHandle(string handle) => EntityHandle = handle;

    /// <summary>The drawing's object of the host id, where the selection is made from BIM items.</summary>
    private Autodesk.AdvanceSteel.CADAccess.FilerObject ObjectByASId()
    {
      if (ASId == 0)
        return null;
      Autodesk.AdvanceSteel.CADAccess.DatabaseManager.GetModelObjectIds(out Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] ids);
      return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(ids, id => Autodesk.AdvanceSteel.CADAccess.DatabaseManager.Open(id)), o => o != null && o.ASId == ASId);
    }
  }
}
