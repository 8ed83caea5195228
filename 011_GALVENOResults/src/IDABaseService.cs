using System;
using System.Collections;
using System.Linq;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Base of the results presentation services: holds the service's results settings, which the
	/// derived service fills in InitService, and the common check, scale and comparison rules. A
	/// command action names a result property as "Service.IdentString".
	/// </summary>
	public abstract class IDABaseService
	{
		protected IDABaseService()
		{
			this.ResultsSettings = new ResultsSettings { ResultsSettingsGlobal = new ResultsSettingsGlobal() };
			this.InitService();
		}

		public IResultsSettings ResultsSettings { get; set; }

		public abstract void InitService();

		/// <summary>
		/// Reads the active property's component (its ID is the column) from the section's result
		/// array; dx stays as the caller gave it.
		/// </summary>
		public virtual bool GetValFor3DPresenter(IResultsProperty iDAResultsProp, object sectionresult, ref float val, ref float dx)
		{
			IList values = sectionresult as IList;
			if (iDAResultsProp == null || values == null || iDAResultsProp.ID < 0 || iDAResultsProp.ID >= values.Count)
				return false;
			val = Convert.ToSingle(values[iDAResultsProp.ID]);
			return true;
		}

		public virtual bool IsChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
		{
			IResultsProperty act = resultsSettings?.ActResultsProp;
			return act != null && commandAction != null && commandAction.EndsWith("." + act.IdentString, StringComparison.Ordinal);
		}

		public virtual void SetChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
		{
			IResultsProperty prop = FindProperty(resultsSettings, commandAction);
			if (prop != null)
				resultsSettings.ActResultsProp = prop;
		}

		public virtual void SetMultiple(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction, double multiple)
		{
			IResultsProperty prop = FindProperty(resultsSettings, commandAction);
			if (prop != null)
				prop.Multiple = (float)multiple;
		}

		/// <summary>
		/// Compares the two results at each item's property index; an item of the whole array
		/// (InxProperty -1, the section modes) by its value of the biggest magnitude, as
		/// ExtremeSelectionList reads it.
		/// </summary>
		public virtual bool IsBigger(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
		{
			return ValueAt(item1, value1) > ValueAt(item2, value2);
		}

		public virtual bool IsSmaller(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
		{
			return ValueAt(item1, value1) < ValueAt(item2, value2);
		}

		protected static double ValueAt(IExtremeItem item, object obj)
		{
			IList values = obj as IList;
			if (values != null && item.InxProperty < 0)
				return values.Cast<object>().Select(v => Convert.ToDouble(v)).OrderByDescending(v => Math.Abs(v)).FirstOrDefault();
			if (values != null)
				return Convert.ToDouble(values[item.InxProperty]);
			return Convert.ToDouble(obj);
		}

		private static IResultsProperty FindProperty(IResultsSettings resultsSettings, string commandAction)
		{
			if (resultsSettings == null || commandAction == null)
				return null;
			foreach (IResultsProperty prop in resultsSettings.ListResultsProp.MyList())
			{
				if (commandAction.EndsWith("." + prop.IdentString, StringComparison.Ordinal))
					return prop;
			}
			return null;
		}
	}
}
