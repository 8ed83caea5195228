/*
 * Stores the 2D, 1D and node min/max checks of a DRDResultModelSLS as lists of id/serializable
 * pairs instead of holding the live check objects. CaptureFromResult builds a fresh serializable
 * copy of each check through that copy's own CaptureFromResult. ApplyToResult reverses this: it
 * constructs a new check bound to the target result and the stored id, loads the saved data into
 * it, refreshes it and adds it to the target's dictionary.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesignCalculator.Check;

namespace SyneLin.DRDesignCalculator.Result
{
	[Obsolete]
	[Serializable()]
	class DRDResultModelSLSSerializableVar2 : DRDResultSerializable
	{
		/// <summary>
		/// These are lists of pairs rather than dictionaries. Each list is rebuilt from scratch on
		/// every capture, so entries from an earlier capture are discarded.
		/// </summary>
		List<KeyValuePair<int, CheckMinMaxValuesElement2DSerializable>> checkMinMaxValuesElement2D;

		List<KeyValuePair<int, CheckMinMaxValuesElement1DSerializable>> checkMinMaxValuesElement1D;

		List<KeyValuePair<int, CheckMinMaxValuesNodeSerializable>> checkMinMaxValuesNode;

		/// <summary>
		/// Requires a DRDResultModelSLS whose three check dictionaries are non-null, since each
		/// loop enumerates them directly after the as-cast.
		/// </summary>
		public override void CaptureFromResult(DRDResult ownerDrdResult)
		{
			if (ownerDrdResult == null)
			{
				return;
			}

			base.CaptureFromResult(ownerDrdResult);
			checkMinMaxValuesElement2D = new List<KeyValuePair<int, CheckMinMaxValuesElement2DSerializable>>();
			foreach (KeyValuePair<int, CheckMinMaxValuesElement2D> item in (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement2D)
			{
				CheckMinMaxValuesElement2DSerializable temp = new CheckMinMaxValuesElement2DSerializable();
				temp.CaptureFromResult(item.Value);
				checkMinMaxValuesElement2D.Add(new KeyValuePair<int, CheckMinMaxValuesElement2DSerializable>(item.Key, temp));
			}

			checkMinMaxValuesElement1D = new List<KeyValuePair<int, CheckMinMaxValuesElement1DSerializable>>();
			foreach (KeyValuePair<int, CheckMinMaxValuesElement1D> item2 in (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D)
			{
				CheckMinMaxValuesElement1DSerializable temp2 = new CheckMinMaxValuesElement1DSerializable();
				temp2.CaptureFromResult(item2.Value);
				checkMinMaxValuesElement1D.Add(new KeyValuePair<int, CheckMinMaxValuesElement1DSerializable>(item2.Key, temp2));
			}

			checkMinMaxValuesNode = new List<KeyValuePair<int, CheckMinMaxValuesNodeSerializable>>();
			foreach (KeyValuePair<int, CheckMinMaxValuesNode> item3 in (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesNode)
			{
				CheckMinMaxValuesNodeSerializable temp3 = new CheckMinMaxValuesNodeSerializable();
				temp3.CaptureFromResult(item3.Value);
				checkMinMaxValuesNode.Add(new KeyValuePair<int, CheckMinMaxValuesNodeSerializable>(item3.Key, temp3));
			}
		}

		public override void ApplyToResult(DRDResult targetDrdResult)
		{
			if (targetDrdResult == null)
			{
				return;
			}

			base.ApplyToResult(targetDrdResult);
			if (checkMinMaxValuesElement2D != null)
			{
				foreach (KeyValuePair<int, CheckMinMaxValuesElement2DSerializable> item in checkMinMaxValuesElement2D)
				{
					// The check is constructed from the target and the stored key, loaded from the
					// saved copy and only then refreshed, here with a null argument. It is keyed
					// by the ElementId the check reports rather than by the stored key.
					CheckMinMaxValuesElement2D value = new CheckMinMaxValuesElement2D(targetDrdResult, item.Key);
					item.Value.ApplyToResult(value);
					value.Refresh(null);
					(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement2D.Add(value.ElementId, value);
				}
			}

			if (checkMinMaxValuesElement1D != null)
			{
				foreach (KeyValuePair<int, CheckMinMaxValuesElement1DSerializable> item2 in checkMinMaxValuesElement1D)
				{
					CheckMinMaxValuesElement1D value2 = new CheckMinMaxValuesElement1D(targetDrdResult, item2.Key);
					item2.Value.ApplyToResult(value2);
					value2.Refresh(null);
					(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D.Add(value2.ElementId, value2);
				}
			}

			if (checkMinMaxValuesNode == null)
			{
				return;
			}

			// Nodes follow the same construct, apply, refresh and add sequence, keyed by NodeId.
			// The early return above only skips this last block.
			foreach (KeyValuePair<int, CheckMinMaxValuesNodeSerializable> item3 in checkMinMaxValuesNode)
			{
				CheckMinMaxValuesNode value3 = new CheckMinMaxValuesNode(targetDrdResult, item3.Key);
				item3.Value.ApplyToResult(value3);
				value3.Refresh(null);
				(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesNode.Add(value3.NodeId, value3);
			}
		}
	}
}
