namespace CI.DataModel
{
	/// <summary>
	/// Copies model items so that a changed copy can be put in place of the original.
	/// </summary>
	public static class ModelItemHelper
	{
		/// <summary>Returns the id the item was kept under, by which the solver's results index it.</summary>
		public static int InitId(this IModelItem item)
		{
			return item.Id;
		}

		/// <summary>Returns the id the item is kept under in its container.</summary>
		public static int GetId(this IModelItem item)
		{
			return item.Id;
		}

		/// <summary>Returns a copy of the item that shares its values, as the item's own <see cref="ICopyable"/> makes it.</summary>
		public static T CreateShallowCopy<T>(this T item)
			where T : class
		{
			return (T)((ICopyable)item).GetShallowCopy();
		}

		/// <summary>Returns a copy of the item that shares its values and keeps its id.</summary>
		public static T CreateShallowCopy2<T>(this T item)
			where T : class
		{
			var copy = item.CreateShallowCopy();
			if (item is IModelItem source && copy is IModelItem target)
			{
				target.Id = source.Id;
			}

			return copy;
		}
	}
}
