/*
 * Reads whole-element results such as reinforcement volume from an index file and a results file.
 * The constructor loads the index, which maps element ids to offsets, and opens the results file;
 * GetElementResults then reads one record per increment for an element and wraps each one in a
 * ResultWholeElement2D subclass. The results file stays open until Closing or Disposing.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using GALVENO.Results;
using K2.Resources;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result of whole number element (e.g. reinforcement volume).
	/// </summary>
	public class ResultWholeElement2DReader : ResultReader
	{
		/// <summary>
		/// Type
		/// </summary>
		public enum ResultType
		{
			/// <summary>
			/// Reinforcement volume
			/// </summary>
			ReinforcementVolume
		}

		private readonly ResultType _resultType;
		private IDictionary<int, long> _indexes;
		private FloatBlockFile _results;

		/// <summary>
		/// Replaced by the record length read from the index file header.
		/// </summary>
		private int _valuesCount = 2;

		public ResultWholeElement2DReader(ResultType resultType, IAnalysisModel analysisModel, int numberIncrement)
			: base(numberIncrement)
		{
			_resultType = resultType;

			PreReadResults(analysisModel);
		}

		private void PreReadResults(IAnalysisModel analysisModel)
		{
			int valuesCount;
			switch (_resultType)
			{
				case ResultType.ReinforcementVolume:
					// This count only selects which files to open; the record length used for
					// reading comes from the header.
					valuesCount = 43;
					break;
				default:
					throw new ArgumentException(ResultMessages.ResultTypeIsUnknown);
			}

			_indexes = new Dictionary<int, long>();

			GALVENO.Results.Int64BlockReader blockReaderIndex = new GALVENO.Results.Int64BlockReader();
			blockReaderIndex.Open(GetIndexFile(this, GetFileIndex(analysisModel), valuesCount));
			long[] control = new long[3];
			int i = 0;
			blockReaderIndex.GetData(control, i, 3);
			long items = control[0];
			// i counts bytes: the header is three longs, or 24 bytes, and each entry after it is
			// two longs, so entry k starts at byte 24 + 16k.
			i += sizeof(long);
			i += sizeof(long);
			i += sizeof(long);
			_ = control[1];
			_valuesCount = (int)control[2];


			for (int index = 0; index < items; index++)
			{
				blockReaderIndex.GetData(control, i, 2);
				int id = Convert.ToInt32(control[0]);
				i += sizeof(long);
				i += sizeof(long);

				// A repeated element id makes Dictionary.Add throw ArgumentException, and an id
				// outside the int range makes Convert.ToInt32 throw.
				_indexes.Add(id, control[1]);
			}

			blockReaderIndex.Close();

			_results = new FloatBlockFile();
			_results.Open(GetResultsFile(this, GetFileIndex(analysisModel), valuesCount), false);
		}

		internal IList<ResultWholeElement2D> GetElementResults(IFemElement2D element2D)
		{
			int valuesCount;
			switch (_resultType)
			{
				case ResultType.ReinforcementVolume:
					valuesCount = _valuesCount;
					break;
				default:
					throw new ArgumentException(ResultMessages.ResultTypeIsUnknown);
			}

			IList<ResultWholeElement2D> result = new List<ResultWholeElement2D>();
			// An element missing from the index gives an empty list, not an error.
			if (_indexes.TryGetValue(element2D.Id, out long index2D))
			{
				int index = Convert.ToInt32(index2D);
				// The same buffer is refilled for every increment, so each result has to copy its
				// values out of it in SetValues rather than keep the array.
				float[] control = new float[valuesCount];
				for (int i = 0; i < NumberIncrement; i++)
				{
					_results.GetData(control, index, valuesCount);

					ResultWholeElement2D elementResult;
					switch (_resultType)
					{
						case ResultType.ReinforcementVolume:
							elementResult = new ResultReinforcementVolumeElement2D(element2D, i, _valuesCount);
							break;
						default:
							throw new ArgumentException(ResultMessages.ResultTypeIsUnknown);
					}

					elementResult.SetValues(control);
					result.Add(elementResult);

					// Increments are stored one after another at four bytes per float; with 10
					// values at offset 1000, the reads start at 1000, 1040 and 1080.
					index += 4 * valuesCount;
				}
			}

			return result;
		}

		protected override void Disposing()
		{
			_results.Dispose();
		}

		protected override void Closing()
		{
			_results.Close();
		}
	}

	/// <summary>
	/// Result of whole number element (e.g. reinforcement volume).
	/// </summary>
	public abstract class ResultWholeElement2D
	{
		private readonly IFemElement2D _element2D;
		/// <summary>
		/// Set by the reader to the increment number that the record belongs to.
		/// </summary>
		private readonly int _index;

		public IFemElement2D Element2D
		{
			get { return _element2D; }
		}

		public int Index
		{
			get { return _index; }
		}

		protected ResultWholeElement2D(IFemElement2D element2D, int index)
		{
			_element2D = element2D;
			_index = index;
		}

		public abstract void SetValues(float[] values);

		public abstract float GetValue(int inx);

		public abstract void SetValue(int inx, float value);

		protected abstract int ValuesCount();

		protected void CheckValuesCount(float[] values)
		{
			if (values == null)
				throw new ArgumentNullException(ResultMessages.ResultValueIsNull);

			if (values.Length != ValuesCount())
				throw new ArgumentOutOfRangeException(ResultMessages.ResultValueIsNull);
		}

		protected void CheckIndexRange(int inx)
		{
			if (inx < 0 || inx >= ValuesCount())
				throw new ArgumentOutOfRangeException(ResultMessages.IndexIsOutOfRange);
		}
	}
}
