namespace GALVENO.SteelServiceOne
{
internal class MemoryEventArgs
{
public MemoryEventArgs()
{
}

internal string Name { get; set; }

internal string Type { get; set; }

        internal System.DateTime Date { get; set; }
}
internal partial class DeviceEditor
{
/// <summary>
/// Konstruktor
/// </summary>
/// <param name="name">Nazev tabulky oddelenych tabulatoremi</param>
internal DeviceEditor(string name)
{
name = name ?? string.Empty;
System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
List = new System.Collections.Generic.List<MemoryEventArgs>();
RegistrationContext rc = new RegistrationContext();
foreach (string sLine in name.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries))
{
string[] ar = sLine.Split(new string[] { "\t" }, System.StringSplitOptions.RemoveEmptyEntries);
if (ar.Length == 2)
{
string sItemText = ar[0];
string sPrefix = "FileLog";
if (sItemText.EndsWith("dtlog"))
{ // jenom dtl logy, tedy z CM
sItemText = sItemText.Substring(2);
sPrefix = "File";
}
if (System.DateTime.TryParseExact(ar[1], new string[] { rc.CreateTrailerFactory(PrimaryDateFormat, (byte)6, '\0'), rc.CreateTrailerFactory(AlternateDateFormat, (byte)6, '\0')}, ci, System.Globalization.DateTimeStyles.AdjustToUniversal, out System.DateTime dtime))
{
List.Add(new MemoryEventArgs() { Name = sItemText, Type = sPrefix, Date = dtime.AddHours(1).AddMinutes(-1) });
}
}
}
}

/// <summary>
/// Vrati cas OutputLogu daneho projektu
/// </summary>
/// <param name="name">Nazev projektu</param>
/// <returns>Vraci cas OutputLogu</returns>
internal System.Nullable<System.DateTime> GetREdir(string name)
{
return GetREdir(name, "FileLog");
}

/// <summary>
/// Vrati cas status logu daneho projektu
/// </summary>
/// <param name="name">Nazev projektu</param>
/// <returns>Vraci cas statu</returns>
internal System.Nullable<System.DateTime> GetRECheck(string name)
{
return GetREdir(name, "File");
}

// Ziska datum logu
private System.Nullable<System.DateTime> GetREdir(string name, string type)
{
ClientContext cc = new ClientContext();
cc.name = name;
cc.type = type;
System.Nullable<System.DateTime> dt = null;
MemoryEventArgs sla = List.Find(cc.Find);
if (sla != null)
{
dt = sla.Date;
}
return dt;
}

internal System.Collections.Generic.List<MemoryEventArgs> List { get; set; }
private sealed class ClientContext
{
public string name;
public string type;
public ClientContext()
{
}

internal bool Find(MemoryEventArgs td)
{
return td.Name == name && td.Type == type;
}
}
}
internal class ConditionManager
{
public ConditionManager()
{
}

internal int Max { get; set; }
        internal int Available { get; set; }
}
}
