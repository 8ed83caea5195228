using System;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// An item of a result class: a load case or combination, the factor its results are taken
	/// with, and how it is evaluated.
	/// </summary>
	[Serializable]
	public class SelectionItemForResults : ElementBase, ISelectionItemForResults
	{
		private IModelItem loadItem;
		private double coeff = 1.0;
		private TypeClassEvaluation typeClassEvaluation;

		/// <inheritdoc/>
		public IModelItem LoadItem
		{
			get => this.loadItem;
			set
			{
				this.loadItem = value;
				this.NotifyPropertyChanged(nameof(this.LoadItem));
			}
		}

		/// <inheritdoc/>
		public double Coeff
		{
			get => this.coeff;
			set
			{
				this.coeff = value;
				this.NotifyPropertyChanged(nameof(this.Coeff));
			}
		}

		/// <inheritdoc/>
		public TypeClassEvaluation TypeClassEvaluation
		{
			get => this.typeClassEvaluation;
			set
			{
				this.typeClassEvaluation = value;
				this.NotifyPropertyChanged(nameof(this.TypeClassEvaluation));
			}
		}
	}
}
