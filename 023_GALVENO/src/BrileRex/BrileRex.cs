/*
 * String collections whose items are localized resource texts, one class per set of choices for a
 * selection box; each constructor adds its items in a fixed order, so an item's index is its
 * position in that constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GALVENO.StructModel.Libraries.MaterialDataBase;

namespace GALVENO.BrileRex;

public class ComboBoxData : ObservableCollection<string>
{
	public ComboBoxData()
	{
		Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Calculated);
		Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Userinputfactor);
		Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Userinputlength);		
	}
}
public class ComboBoxDataLTB : ObservableCollection<string>
{
    public ComboBoxDataLTB()
    {
        Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.McrCalc);
        Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.UserinputMcr);
    }
}
/// <summary>
/// Unlike the other three classes this one derives from List&lt;string&gt;, so items added or
/// removed later raise no collection-change notifications to bound controls.
/// </summary>
public class ComboBoxDataLTBKfactors : List<string>
{
    public ComboBoxDataLTBKfactors()
    {
        Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Calculated);
        Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Userinputfactor);
    }
}

public class ComboBoxDataYZ : ObservableCollection<string>
{
	public ComboBoxDataYZ()
	{
		Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Userinputfactor);
		Add(GALVENO.UI.StructModel.Libraries.Properties.Resources.Userinputlength);
	}
}
