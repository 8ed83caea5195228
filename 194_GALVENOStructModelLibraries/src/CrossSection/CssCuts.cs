using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The cuts of a cross-section, in the order they were made. A cut added is named by its number;
	/// its selection is told to the section's listeners as "OnChangeActualSelectedCut - index".
	/// </summary>
	[Serializable]
	public class CssCuts
	{
		private readonly Action<string> notify;

		public CssCuts(Action<string> notify)
		{
			this.notify = notify;
		}

		/// <summary>Gets the cuts; the list tells of its changes.</summary>
		public ObservableCollection<ICssCut> Cuts { get; } = new ObservableCollection<ICssCut>();

		/// <summary>Adds the cut to the section and names it by its number.</summary>
		public void AddCut(ICssCut cut)
		{
			if (cut is CssCut own)
			{
				own.Owner = this;
				if (string.IsNullOrEmpty(own.Name))
				{
					own.Name = "Cut " + (this.Cuts.Count + 1).ToString(CultureInfo.InvariantCulture);
				}
			}

			this.Cuts.Add(cut);
		}

		/// <summary>Deletes the cut at the index; an index out of the list deletes nothing.</summary>
		public void DeleteCut(int index)
		{
			if (index < 0 || index >= this.Cuts.Count)
			{
				return;
			}

			if (this.Cuts[index] is CssCut own)
			{
				own.Owner = null;
			}

			this.Cuts.RemoveAt(index);
		}

		/// <summary>Copies of the cuts, for a copy of the section that tells its own listeners.</summary>
		internal CssCuts Clone(Action<string> copyNotify)
		{
			var copy = new CssCuts(copyNotify);
			foreach (ICssCut cut in this.Cuts)
			{
				copy.AddCut((ICssCut)cut.Clone());
			}

			return copy;
		}

		internal void ActualSelectedCutEvent(CssCut cut)
		{
			int index = this.Cuts.IndexOf(cut);
			if (index >= 0)
			{
				this.notify?.Invoke("OnChangeActualSelectedCut - " + index.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
