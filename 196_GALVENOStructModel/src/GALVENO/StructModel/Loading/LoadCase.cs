using System;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of the structural model, in a load group.
	/// </summary>
	[Serializable]
	public class LoadCase : ElementBase, ILoadCase
	{
		private string description;
		private ILoadGroup loadGroup;

		/// <inheritdoc/>
		public string Description
		{
			get
			{
				return this.description;
			}

			set
			{
				this.description = value;
				this.NotifyPropertyChanged(nameof(this.Description));
			}
		}

		/// <inheritdoc/>
		public ILoadGroup LoadGroup
		{
			get
			{
				return this.loadGroup;
			}

			set
			{
				this.loadGroup = value;
				this.NotifyPropertyChanged(nameof(this.LoadGroup));
			}
		}
	}
}
