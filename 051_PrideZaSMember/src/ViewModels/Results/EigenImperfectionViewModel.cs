/*
 * Edits the imperfection value tied to one eigenvalue. Setting Imperfection to a new value finds
 * the load case named by EigenValue.LoadCaseId in the store's state and copies that load case's
 * first imperfection. It then replaces the value at EigenValue.Order - 1 and dispatches the update
 * together with clearing the frame Gmnia results.
 */
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using Redux;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.ViewModels.Results
{
	public class EigenImperfectionViewModel
	{
		private double imperfection;
		private IStore<SMemberState> store;

		public EigenImperfectionViewModel(IStore<SMemberState> store, EigenValueData eigenValue, double imperfection)
		{
			this.store = store;
            this.imperfection = imperfection;
			EigenValue = eigenValue;
		}

		public double Imperfection
		{
            set
            {
                // Assigning the value it already holds dispatches nothing.
                if (imperfection != value)
                {
                    imperfection = value;
                    OnImperfectionValueChanged();
                }
            }
			get
			{
				return imperfection;
			}
		}
		
		public EigenValueData EigenValue { get; set; }

		private void OnImperfectionValueChanged()
		{
            SMemberState state = store.GetState();

			IStructureLoadCase loadCase = state.Input.StructModel.Loading.LoadCases
                .FirstOrDefault(lc => lc.GetLoadCaseNr() == EigenValue.LoadCaseId);
			IImperfection imp = ModelItemHelper.CreateShallowCopy(loadCase.GetImperfections().First());
			
            IList<IImperfectionValue> values = imp.GetValues();
			// Order counts from 1, so order 1 overwrites the first entry of the value list.
			int index = EigenValue.Order - 1;
			ImperfectionValue englargedValue = new ImperfectionValue();
			englargedValue.Val = imperfection;
			values[index] = englargedValue;
			// One dispatched sequence carries both the imperfection update and a
			// SetFrameGmniaResultsAction with null Results, so the stored results are dropped in
			// the same dispatch as the input change.
			ActionSequence sequence = new ActionSequence(new UpdateImperfectionAction(imp, loadCase.GetLoadCaseNr()));
			SetFrameGmniaResultsAction setFrameGmniaResultsAction = new SetFrameGmniaResultsAction();
			setFrameGmniaResultsAction.Results = null;
            store.Dispatch(sequence.Append(setFrameGmniaResultsAction));
		}
	}
}
