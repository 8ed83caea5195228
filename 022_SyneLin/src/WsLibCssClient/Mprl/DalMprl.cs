namespace SyneLin.WsLibCssClient.Mprl
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Runtime.Serialization;
  using SyneLin.MprlModel;
  using SyneLin.MprlModel.DataContract;
  using SyneLin.MprlModel.PlateThickness;
  using SyneLin.MprlModel.StorageManager;
  using SyneLin.WsLibCssService;

  /// <summary>
  /// The client of the MPRL library: lists the tables of the application's library storage that
  /// a filter text lets through, and reads their elements. The storage is read in place, so each
  /// callback runs before the call returns.
  /// </summary>
  public class DalMprl : IDalMprl
  {
    private readonly IStorage storage;

    public DalMprl()
      : this(StorageManager.Instance.GetStorage())
    {
    }

    public DalMprl(IStorage storage)
    {
      this.storage = storage;
    }

    public void GetElements(Guid tableId, Action<List<string>> callback)
    {
      callback(GetElementsSync(tableId));
    }

    public List<string> GetElementsSync(Guid tableId)
    {
      return storage.GetTable(tableId).Select(h => h.Name).ToList();
    }

    public void GetCssTables(string filter, Action<List<MprlTableInfo>> callback)
    {
      ListTables(filter, TableContainerType.CrossSection, callback);
    }

    public void GetMaterialTables(string filter, Action<List<MprlTableInfo>> callback)
    {
      GetTableInfoListAsync(filter, callback);
    }

    public void GetPlateThicknessTables(string filter, Action<List<MprlTableInfo>> callback)
    {
      ListTables(filter, TableContainerType.Plate, callback);
    }

    public void GetMaterialPrestressTables(string filter, Action<List<MprlTableInfo>> callback)
    {
      GetTableInfoListAsync(filter, callback);
    }

    public void GetFastenerTables(string filter, Action<List<MprlTableInfo>> callback)
    {
      GetTableInfoListAsync(filter, callback);
    }

    public void GetPlateThickness(string plateName, Action<double> callback)
    {
      callback(GetPlateThicknessSync(plateName));
    }

    /// <summary>The thickness of the plate element of that name in the plate tables; 0 when the library has none.</summary>
    public double GetPlateThicknessSync(string plateName)
    {
      IMprlElementHeader header = plateName == null ? null : storage.SearchElement(new MprlFilter { ContainerType = TableContainerType.Plate }, plateName);
      IMprlElement element = header == null ? null : storage.GetElement(header);
      if (element is ISteelPlateThickness plate)
        return plate.Thickness;
      object value = (element as MprlElementData)?.Data.FirstOrDefault(p => p.Name == "Thickness")?.Value;
      return value == null ? 0 : Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The element of that name in the table as a serialized record; null when there is none.</summary>
    public void GetMprlElementData(Guid tableID, string elementName, Action<byte[]> callback)
    {
      IMprlElementHeader header = storage.GetTable(tableID).FirstOrDefault(h => h.Name == elementName);
      var element = (header == null ? null : storage.GetElement(header)) as MprlElementData;
      if (element == null)
      {
        callback(null);
        return;
      }

      using (var stream = new MemoryStream())
      {
        new DataContractSerializer(typeof(MprlElementData)).WriteObject(stream, element);
        callback(stream.ToArray());
      }
    }

    /// <summary>
    /// Lists the tables the filter's terms let through. A term that names a design code, a
    /// material, fastener or section kind or a unit system narrows the list to it; any other
    /// term narrows nothing. The kind term is given back as each table's extra data.
    /// </summary>
    public void GetTableInfoListAsync(string filter, Action<List<MprlTableInfo>> callback)
    {
      ListTables(filter, TableContainerType.Unknown, callback);
    }

    /// <summary>The tables of that kind (Unknown: of any kind) that the filter's terms let through.</summary>
    private void ListTables(string filter, TableContainerType containerType, Action<List<MprlTableInfo>> callback)
    {
      var mprlFilter = new MprlFilter { ContainerType = containerType };
      string kind = null;
      foreach (string term in (filter ?? string.Empty).Split('|').Where(t => t.Length > 0 && !char.IsDigit(t[0])))
      {
        if (Enum.TryParse(term, out GALVENO.CountryCode code))
          mprlFilter.CountryCodeFilter = code;
        // Fastener kinds before materials: Bolt is also a name of the bolt grades (MaterialType), which print under another.
        else if (Enum.TryParse(term, out FastenerType fastener))
          (mprlFilter.FastenerTypeFilter, kind) = (fastener, term);
        else if (Enum.TryParse(term, out MaterialType material))
          (mprlFilter.MaterialFilter, kind) = (material, term);
        else if (Enum.TryParse(term, out CssType css))
          (mprlFilter.CrossSectionTypeFilter, kind) = (css, term);
        else if (Enum.TryParse(term, out CI.Units.EUnitSystem units))
          mprlFilter.UnitSystemFilter = units;
      }

      callback(storage.GetDatabaseTree(mprlFilter)
        .Select(t => new MprlTableInfo { Id = t.TableUniqueID, Name = t.TableName, CountryCode = mprlFilter.CountryCodeFilter, AddData = kind })
        .ToList());
    }

    public void GetTableFileAsync(Guid tableId, string elementName, Action<byte[]> callback)
    {
      GetMprlElementData(tableId, elementName, callback);
    }

    public void GetTableResultAsync(string elementName, Action<double> callback)
    {
      GetPlateThickness(elementName, callback);
    }

    /// <summary>The storage is the application's, shared by every client, so it stays open.</summary>
    public void Dispose()
    {
    }
  }
}
