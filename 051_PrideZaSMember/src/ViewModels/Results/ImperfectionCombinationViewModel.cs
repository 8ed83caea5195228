/*
 * Is an editable table row for one imperfection of a load case, holding one DoubleViewModel per
 * stored value.
 */
using GALVENO.StructModel.Loading;
using PrideZa.SMember.Properties;
using System;
using System.Linq;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class ImperfectionCombinationViewModel : ImperfectionRowViewModel
	{
		public ImperfectionCombinationViewModel(int loadCaseId, int combiIndex, IImperfection model, Action<ImperfectionCombinationViewModel> valueChanged)
		{
			Model = model;
            LoadCaseId = loadCaseId;
            CombiIndex = combiIndex;
            Values = model.GetValues().Select(v => new DoubleViewModel(v.Val)).ToArray();
			foreach (DoubleViewModel val in Values)
			{
				// A change to any single value invokes the callback with the whole row, so the
				// handler receives all of its values at once.
				val.PropertyChanged += (a, _) => valueChanged(this);
			}
		}

        public int CombiIndex { get; }

		public override bool IsReadOnly => false;

        public IImperfection Model { get; }

		public override string RowTitle => Resources.ImperfectionCombination;
	}
}
