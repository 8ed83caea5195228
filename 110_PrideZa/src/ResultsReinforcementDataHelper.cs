using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;

// ReSharper disable once CheckNamespace
public static class ResultsReinforcementDataHelper
{
	/// <summary>
	/// Maps each rebar UniqueId to the name of the top-level rebar entry holding it. Returns null
	/// when model is null and an empty map when no beam holds rebars.
	/// </summary>
	public static IDictionary<int, string> GetRebarsNames(ISteelStructureModel model)
	{
		// key = UniqueId of rebar
		// value = Name of the reinforcement group where key rebar belongs
		IDictionary<int, string> rebarsNames = new Dictionary<int, string>();

		if (model != null)
		{
			foreach (IConnectionModel member in model.Geometry.MembersInSubstructure)
			{
				// only connected beams, not joints, nor supports
				foreach (KeyValuePair<int, IConnectedBeam> kvp in member.Beams)
				{
					foreach (KeyValuePair<int, IRebar> kvpRebars in kvp.Value.Rebars)
					{
						// get the rebar groups
						if (kvpRebars.Value is IRebarGroup rebarGroup)
						{
							foreach (IRebarSingle rebarSingle in rebarGroup.Rebars)
							{
								// Dictionary.Add throws on a repeated UniqueId, so a rebar
								// reachable from two beams or groups stops the whole mapping.
								rebarsNames.Add(rebarSingle.UniqueId, kvpRebars.Value.Name);
							}
						}
						else if (kvpRebars.Value is IRebarSingle singleRebar)
						{
							// A single rebar is named by its own entry, since it has no enclosing
							// group.
							rebarsNames.Add(singleRebar.UniqueId, kvpRebars.Value.Name);
						}
					}
				}
			}

			return rebarsNames;
		}

		return null;
	}
}
