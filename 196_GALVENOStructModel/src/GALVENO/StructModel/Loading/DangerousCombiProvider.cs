using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The combinations the results of a model are evaluated for: a load case, a combination or a
	/// result class is broken down into linear combinations of load cases, once each, and kept
	/// until the results change (<see cref="Clear"/>).
	/// </summary>
	public class DangerousCombiProvider
	{
		private readonly Dictionary<IModelItem, List<CombiDescription>> linearCombinations = new Dictionary<IModelItem, List<CombiDescription>>();

		public IDangerousCombiSetup CreateDangerousCombiSetup()
		{
			return new DangerousCombiSetup();
		}

		/// <summary>The load item chosen for the calculation of the evaluation; null for none.</summary>
		public IModelItem GetInputLCC(IContainerStorage storage, ITypeLoadEvaluation typeLoadEvaluation)
		{
			return typeLoadEvaluation?.SelectedCLCCForCalculation;
		}

		/// <summary>
		/// The linear combinations of the item: one for a load case (its coefficient 1) or for a
		/// combination (its load cases, nested combinations scaled by their coefficient), those of
		/// every item of a result class, scaled by the item's factor; the coefficients' index is the load case's place in the
		/// model's load cases. Null for no item.
		/// </summary>
		public List<CombiDescription> GetLinearCombinations(IContainerStorage storage, IModelItem input)
		{
			if (input == null)
			{
				return null;
			}

			if (!linearCombinations.TryGetValue(input, out List<CombiDescription> combinations))
			{
				var loadCases = storage != null && storage.TryGetContainer(out IContainer<ILoadCase> container) ? container.ToList() : new List<ILoadCase>();
				combinations = new List<CombiDescription>();
				AddLinearCombinations(input, 1.0, loadCases, combinations);
				linearCombinations.Add(input, combinations);
			}

			return combinations;
		}

		/// <summary>Forgets the combinations found, as the results they were found for are gone.</summary>
		public void Clear()
		{
			linearCombinations.Clear();
		}

		private static void AddLinearCombinations(IModelItem input, double factor, IList<ILoadCase> loadCases, List<CombiDescription> combinations)
		{
			if (input is IResultClass resultClass)
			{
				foreach (ISelectionItemForResults item in resultClass.Items)
				{
					AddLinearCombinations(item.LoadItem, factor * item.Coeff, loadCases, combinations);
				}

				return;
			}

			var combination = new CombiDescription(combinations.Count + 1) { CombinationInput = input };
			if (input is ILoadCase loadCase)
			{
				combination.Description = loadCase.Description;
				AddCoefficient(combination, loadCase, factor, loadCases);
			}
			else if (input is ICombiInput combiInput)
			{
				combination.Description = combiInput.Description;
				combination.Type = 1;
				AddRule(combination, combiInput, factor, loadCases);
			}
			else
			{
				return;
			}

			combinations.Add(combination);
		}

		private static void AddRule(CombiDescription combination, ICombiInput combiInput, double factor, IList<ILoadCase> loadCases)
		{
			foreach (ICombiItem item in combiInput.Items)
			{
				if (item.LoadCase != null)
				{
					AddCoefficient(combination, item.LoadCase, factor * item.Coeff, loadCases);
				}
				else if (item.Combination != null && item.Combination != combiInput)
				{
					AddRule(combination, item.Combination, factor * item.Coeff, loadCases);
				}
			}
		}

		/// <summary>A load case met again adds its coefficient to the one it has.</summary>
		private static void AddCoefficient(CombiDescription combination, ILoadCase loadCase, double coefficient, IList<ILoadCase> loadCases)
		{
			CombiCoefficient existing = combination.CombiRule.FirstOrDefault(c => c.Lc == loadCase);
			if (existing != null)
			{
				existing.LcCoeff += (float)coefficient;
			}
			else
			{
				combination.CombiRule.Add(new CombiCoefficient((float)coefficient, loadCases.IndexOf(loadCase), loadCase));
			}
		}
	}
}
