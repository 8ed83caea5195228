/*
 * Keeps the four min/max check dictionaries of a DRDResultModelSLS alongside the base result data
 * so they can travel with a serialized result. CaptureFromResult copies only the dictionary
 * references, so the fields point at the live check objects of the source. ApplyToResult later
 * refreshes each stored check against the target result and adds it to the target's matching
 * dictionary. Capture must run on a source before Apply has anything to add beyond the base data.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesignCalculator.Check;

namespace SyneLin.DRDesignCalculator.Result
{
	[Serializable()]
	class DRDResultModelSLSSerializable : DRDResultSerializable
	{
		IDictionary<int, CheckMinMaxValuesElement1D> checkMinMaxValuesElement1D;

		IDictionary<int, CheckMinMaxValuesElement2D> checkMinMaxValuesElement2D;

		IDictionary<int, CheckMinMaxValuesElement1D2> checkMinMaxValuesElement1D2;

		IDictionary<int, CheckMinMaxValuesNode> checkMinMaxValuesNode;

		/// <summary>
		/// The casts require a DRDResultModelSLS: for any other DRDResult the as-cast yields null,
		/// and reading its property then throws.
		/// </summary>
		public override void CaptureFromResult(DRDResult ownerDrdResult)
		{
			if (ownerDrdResult == null)
			{
				return;
			}

			base.CaptureFromResult(ownerDrdResult);
			checkMinMaxValuesElement1D2 = (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D2;
			checkMinMaxValuesElement2D = (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement2D;
			checkMinMaxValuesElement1D = (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D;
			checkMinMaxValuesNode = (ownerDrdResult as DRDResultModelSLS).CheckMinMaxValuesNode;
		}

		public override void ApplyToResult(DRDResult targetDrdResult)
		{
			if (targetDrdResult == null)
			{
				return;
			}

			base.ApplyToResult(targetDrdResult);
			// Each stored check object is re-pointed at the target through Refresh before being
			// added under its original key. A field left null by capture is skipped.
			if (checkMinMaxValuesElement1D2 != null)
			{
				foreach (KeyValuePair<int, CheckMinMaxValuesElement1D2> item in checkMinMaxValuesElement1D2)
				{
					item.Value.Refresh(targetDrdResult);
					(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D2.Add(item);
				}
			}

			if (checkMinMaxValuesElement2D != null)
			{
				foreach (KeyValuePair<int, CheckMinMaxValuesElement2D> item2 in checkMinMaxValuesElement2D)
				{
					item2.Value.Refresh(targetDrdResult);
					(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement2D.Add(item2);
				}
			}

			if (checkMinMaxValuesElement1D != null)
			{
				foreach (KeyValuePair<int, CheckMinMaxValuesElement1D> item3 in checkMinMaxValuesElement1D)
				{
					item3.Value.Refresh(targetDrdResult);
					(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesElement1D.Add(item3);
				}
			}

			if (checkMinMaxValuesNode == null)
			{
				return;
			}

			foreach (KeyValuePair<int, CheckMinMaxValuesNode> item4 in checkMinMaxValuesNode)
			{
				item4.Value.Refresh(targetDrdResult);
				(targetDrdResult as DRDResultModelSLS).CheckMinMaxValuesNode.Add(item4);
			}
		}
	}
}
