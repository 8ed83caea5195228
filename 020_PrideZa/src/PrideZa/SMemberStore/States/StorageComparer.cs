using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideZa.SMemberStore.Tools;
using PrideZa.Store.Model;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Compares a storage with the storage that an edit made of it (the concrete section check's): the items of
	/// each container that changed, by their ids.
	/// </summary>
	public class StorageComparer
	{
		/// <summary>
		/// Gets the changes that make the updated storage of the original one: an item added or removed, and the
		/// changed properties of an item that was replaced.
		/// </summary>
		/// <returns>The changes, or null where the two storages do not differ.</returns>
		public ChangeLogger Compare(ContainerStorageImmutable original, ContainerStorageImmutable updated)
		{
			var changes = new ChangeLogger();
			IEnumerable<Guid> changedContainers = updated.GetChangedContainers(original).Union(original.GetChangedContainers(updated));
			foreach (Guid containerId in changedContainers)
			{
				IDictionary before = original.GetDictionary(containerId);
				IDictionary after = updated.GetDictionary(containerId);
				if (after != null)
				{
					foreach (DictionaryEntry entry in after)
					{
						object oldItem = before != null && before.Contains(entry.Key) ? before[entry.Key] : null;
						if (oldItem == null)
						{
							changes.EvaluateChange(() => new ObjectDiff((int)entry.Key, entry.Value?.GetType(), null));
						}
						else if (!ReferenceEquals(oldItem, entry.Value))
						{
							changes.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldItem, entry.Value));
						}
					}
				}

				if (before != null)
				{
					foreach (DictionaryEntry entry in before)
					{
						if (after == null || !after.Contains(entry.Key))
						{
							changes.EvaluateChange(() => new ObjectDiff((int)entry.Key, entry.Value?.GetType(), null));
						}
					}
				}
			}

			return changes.Count > 0 ? changes : null;
		}
	}
}
