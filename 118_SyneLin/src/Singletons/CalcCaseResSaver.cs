/*
 * Keeps analysis models and their nonconformities under string keys for result saving, and each
 * collection's constructor first adds a "default" entry built from its arguments. ModelEntry works
 * out where a key's results go from its model path. The base collection exposes the default
 * entry's values as "current" and lets callers add and remove keyed entries. SlsModelCollection
 * removes the seeded default entry at once and converts between its two model types and their key
 * strings.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.Result;
using CI.Common;
using System.IO;

namespace Singletons
{
	/// <summary>
	/// One keyed record. All values are fixed at construction, and only ResultPath is computed.
	/// </summary>
	internal sealed class ModelEntry
	{
		private const string DefaultKey = "default";

		private readonly string myModelPath;

		private readonly string myKey;

		private readonly IAnalysisModel myAnalysisModel;

		private readonly DRModel2DNonConformities myNonconformities;

		internal ModelEntry(string modelKey, string modelPath, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
		{
			myAnalysisModel = analysisModel;
			myNonconformities = nonconformities;
			myModelPath = modelPath;
			myKey = modelKey;
		}

		internal string Key
		{
			get
			{
				return myKey;
			}
		}

		internal string ResultPath
		{
			get
			{
				// The default entry saves straight to its model path.
				if (Key == DefaultKey)
				{
					return myModelPath;
				}

				// For any other key, the key folder goes just above the first occurrence of the
				// result location. For example, "X\" followed by the location and "\sub" gives
				// root "X\", then "X\<key>\<location>", and anything after the location is
				// dropped.
				int rootLength = myModelPath.IndexOf(DefaultFileNames.K2SolverRelativeResultLocation);

				if (rootLength > -1)
				{
					string root = myModelPath.Substring(0, rootLength);
					
					return Path.Combine(root, myKey, DefaultFileNames.K2SolverRelativeResultLocation);
				}
				

				// If the location marker is absent, the key becomes a subfolder of the model path.
				return Path.Combine(myModelPath, myKey);
			}
		}

		internal IAnalysisModel AnalysisModel
		{
			get
			{
				return myAnalysisModel;
			}
		}

		internal DRModel2DNonConformities Nonconformities
		{
			get
			{
				return myNonconformities;
			}
		}

		internal string ModelTypeLabel
		{
			get
			{
				// Only the two SLS key names give a label, so the default key and other keys get
				// an empty string.
				return SlsModelCollection.GetModelTypeLabel(Key);
			}
		}
	}

	/// <summary>
	/// Keys are compared exactly, because the dictionary uses the default string comparer.
	/// </summary>
	abstract class ModelCollectionBase
	{
		private const string DefaultKey = "default";

		/// <summary>
		/// Dictionary of model entries (model and data).
		/// </summary>
		private readonly IDictionary<string, ModelEntry> myDRModelInfos;

		internal ModelCollectionBase(string modelPath, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
		{
			myDRModelInfos = new Dictionary<string, ModelEntry>();

			// always add default
			myDRModelInfos.Add(DefaultKey, new ModelEntry(DefaultKey, modelPath, analysisModel, nonconformities));
		}

		internal string CurrentResultPath
		{
			get
			{
				// This guard matters because the default entry can be missing: SlsModelCollection
				// clears it, and TryRemoveEntry can remove it. In that case callers get an empty
				// string, not an exception.
				if (!myDRModelInfos.ContainsKey(DefaultKey))
				{
					return string.Empty;
				}
				return myDRModelInfos[DefaultKey].ResultPath;
			}
		}

		internal IAnalysisModel CurrentAnalysisModel
		{
			get
			{
				if (!myDRModelInfos.ContainsKey(DefaultKey))
				{
					return null;
				}
				return myDRModelInfos[DefaultKey].AnalysisModel;
			}
		}

		internal DRModel2DNonConformities CurrentNonconformities
		{
			get
			{
				if (!myDRModelInfos.ContainsKey(DefaultKey))
				{
					return null;
				}
				return myDRModelInfos[DefaultKey].Nonconformities;
			}
		}

		internal IEnumerable<ModelEntry> Entries
		{
			get
			{
				return myDRModelInfos.Values;
			}
		}

		/// <summary>
		/// Returns null for an unknown key, so callers must check the result.
		/// </summary>
		internal ModelEntry GetEntry(string modelKey)
		{
			if (!myDRModelInfos.ContainsKey(modelKey))
			{
				return null;
			}

			return myDRModelInfos[modelKey];
		}


		internal bool TryAddEntry(string modelKey, string modelPath, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
		{
			// An existing key is never replaced. The caller gets false and the first entry stays.
			if (myDRModelInfos.ContainsKey(modelKey))
			{
				// record for model key exists
				return false;
			}

			try
			{
				myDRModelInfos.Add(modelKey, new ModelEntry(modelKey, modelPath, analysisModel, nonconformities));
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Returns false when the key is absent. Removing "default" makes the Current properties
		/// return empty or null.
		/// </summary>
		internal bool TryRemoveEntry(string modelKey)
		{
			if (!myDRModelInfos.ContainsKey(modelKey))
			{
				return false;
			}

			try
			{
				return myDRModelInfos.Remove(modelKey);
			}
			catch (Exception)
			{
				return false;
			}
		}

		protected void ClearEntries()
		{
			myDRModelInfos.Clear();
		}
	}

	/// <summary>
	/// Info, analysiy model and nonconformities for result saving
	/// </summary>
	class DefaultModelCollection : ModelCollectionBase
	{
		
		internal DefaultModelCollection(string modelPath, IAnalysisModel analysisModel,
			DRModel2DNonConformities nonconformities) : base(modelPath, analysisModel, nonconformities)
		{
		}
	}

	class CalcCaseModelCollection : ModelCollectionBase
	{
		private readonly DRCalcCase myDrCalcCase;

		internal CalcCaseModelCollection(DRCalcCase drCalcCase, string modelPath, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
			: base(modelPath, analysisModel, nonconformities)
		{
			myDrCalcCase = drCalcCase;
		}


		internal DRCalcCase CalcCase => myDrCalcCase;
	}

	class SlsModelCollection : CalcCaseModelCollection
	{
		public const string LongShortModelName = "LongShort";

		public const string ShortShortModelName = "ShortShort";

		internal SlsModelCollection(DRCalcCase drCalcCase, string modelPath, IAnalysisModel analysisModel,
			DRModel2DNonConformities nonconformities) : base(drCalcCase, modelPath, analysisModel, nonconformities)
		{
			// Drops the default entry that the base constructor added. Until entries are added by
			// key, this collection is empty and its Current properties return empty or null.
			ClearEntries();
		}

		/// <summary>
		/// Unknown enum values throw and are not mapped to a fallback name.
		/// </summary>
		internal static string GetModelTypeText(DRDResultModelSLS.ModelType type)
		{
			switch (type)
			{
				case DRDResultModelSLS.ModelType.LongShort:
					return LongShortModelName;
				case DRDResultModelSLS.ModelType.ShortShort:
					return ShortShortModelName;
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		/// <summary>
		/// The inverse of GetModelTypeText. The match is exact and case-sensitive, and any other
		/// string throws.
		/// </summary>
		internal static DRDResultModelSLS.ModelType ParseModelType(string name)
		{
			if (name == LongShortModelName)
			{
				return DRDResultModelSLS.ModelType.LongShort;
			}
			else if (name == ShortShortModelName)
			{
				return DRDResultModelSLS.ModelType.ShortShort;
			}
			throw new ArgumentOutOfRangeException(nameof(name));
		}

		/// <summary>
		/// Unlike ParseModelType, an unrecognised name gives an empty string rather than throwing.
		/// </summary>
		internal static string GetModelTypeLabel(string name)
		{
			if (name == LongShortModelName)
			{
				return MoorHolder.GetLabel();
			}
			if (name == ShortShortModelName)
			{
				return ExportJobToken.GetLabel();
			}
			return string.Empty;
		}
	}

	class AlternateModelCollection : ModelCollectionBase
	{
		internal AlternateModelCollection(string modelPath, IAnalysisModel analysisModel,
			DRModel2DNonConformities nonconformities) : base(modelPath, analysisModel, nonconformities)
		{
		}
	}
}
