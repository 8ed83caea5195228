using System;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// One item of a combination: a load case with its coefficient.
	/// </summary>
	[Serializable]
	public class CombiItem : ElementBase, ICombiItem
	{
		private ILoadCase loadCase;
		private double coeff;

		/// <inheritdoc/>
		public ILoadCase LoadCase
		{
			get
			{
				return this.loadCase;
			}

			set
			{
				this.loadCase = value;
				this.NotifyPropertyChanged(nameof(this.LoadCase));
			}
		}

		/// <inheritdoc/>
		public double Coeff
		{
			get
			{
				return this.coeff;
			}

			set
			{
				this.coeff = value;
				this.NotifyPropertyChanged(nameof(this.Coeff));
			}
		}

		/// <inheritdoc/>
		public ICombiInput Combination { get; set; }

		/// <inheritdoc/>
		public CombiItemType CombiItemTypeData => this.Combination != null ? CombiItemType.Combination : CombiItemType.LoadCase;
	}
}
