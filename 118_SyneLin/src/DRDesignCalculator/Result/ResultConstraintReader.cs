/*
 * Reads normalized-value constraint results stored for an analysis model. Init runs once from the
 * constructor and opens a type-linked index file of 64-bit integers. Its header gives an entry
 * count, and each entry pairs a code id with an offset, all loaded into a dictionary. Init then
 * closes that file and opens the matching float block file, which stays open. ReadConstraints
 * looks up an id's offset and reads consecutive floats from it, making one constraint per step.
 * Closing and Disposing release only the block file.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using CI.Exceptions;
using CI.Geometry;
using GALVENO.Results;
using SyneLin.DRDesignCalculator.Geometry;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Reader of constraint results
	/// </summary>
	public class ResultConstraintReader : ResultReader
	{
		/// <summary>
		/// Type of constraint result.
		/// </summary>
		public enum ResultType
		{
			/// <summary>
			/// Normalized value.
			/// </summary>
			NormalizedValue = 0
		}

		/// <summary>
		/// Fixed at construction; it chooses the storage type in Init, and both the values per
		/// result and the constraint class in ReadConstraints.
		/// </summary>
		private readonly ResultType _resultType;
		/// <summary>
		/// Maps a code id to the offset of its first value in the block file; filled once in Init,
		/// where Add throws on a duplicate id.
		/// </summary>
		private IDictionary<int, Int64> _index;
		private FloatBlockFile _blockFile;

		/// <summary>
		/// Creates instance of constraint result file reader.
		/// </summary>
		/// <param name="resultType"> Type of result.</param>
		/// <param name="analysisModel"> Analysis model which the results are read for.</param>
		/// <param name="numberIncrement"> Number of movement about the border.</param>
		public ResultConstraintReader(ResultType resultType, IAnalysisModel analysisModel, int numberIncrement)
			: base(numberIncrement)
		{
			_resultType = resultType;
			Init(analysisModel);
		}

		private void Init(IAnalysisModel analysisModel)
		{
			int storageType = 0;
			// The storage type builds both file paths; any result type other than NormalizedValue
			// throws before a file is opened.
			switch (_resultType)
			{
				case ResultType.NormalizedValue:
					storageType = 42;
					break;
				default:
					throw new InvalidOperationException(Messages.INVALID_RESULT_TYPE);
			}
			_index = new Dictionary<int, Int64>();

			var reader = new Int64BlockReader();
			reader.Open(ConstructTypeLinkedFilePath(analysisModel.ResultsPath, storageType));
			long index;
			long[] values = new long[2]; //code id, position
			int position = 0;
			// The header holds two longs, the first being the entry count; positions advance 8
			// bytes per long, so entry k starts at byte 16 + 16k, e.g. with a count of 3, entries
			// sit at 16, 32 and 48.
			int length = reader.Read(values, position, 2);
			long count = values[0];
			position = position + 8;
			long unused = values[1];
			position = position + 8;
			for (int i = 0; i < count; i++)
			{
				int l = reader.Read(values, position, 2);
				// Convert.ToInt32 throws OverflowException if a stored id does not fit in an int.
				int codeId = Convert.ToInt32(values[0]);
				position = position + 8;
				index = values[1];
				position = position + 8;
				_index.Add(codeId, index);
			}
			reader.Close();
			_blockFile = new FloatBlockFile();
			_blockFile.Open(ConstructBlockFilePath(analysisModel.ResultsPath, storageType), false);
		}

		internal IList<ResultConstraint> ReadConstraints(int widthId)
		{
			int valuesPerResult = 0;
			switch (_resultType)
			{
				case ResultType.NormalizedValue:
					valuesPerResult = 1;
					break;
				default:
					throw new InvalidOperationException(Messages.INVALID_RESULT_TYPE);
			}
			var constraints = new List<ResultConstraint>();
			long index;
			// An id missing from the index gives an empty list rather than an error.
			if (_index.TryGetValue(widthId, out index))
			{
				var position = Convert.ToInt32(index);
				var values = new float[valuesPerResult];
				var i = 0;
				// Each step makes one constraint whose ConstraintId is widthId and whose Index is
				// the step number i.
				while (i < ValuesCount)
				{
					var length = _blockFile.Read(values, position, valuesPerResult);
					ResultConstraint constraint = null;
					switch (_resultType)
					{
						case ResultType.NormalizedValue:
							constraint = new ResultNormalizedValueConstraint(widthId, i);
							break;
						default:
							throw new InvalidOperationException(Messages.INVALID_RESULT_TYPE);
					}
					constraint.SetValues(values);
					constraints.Add(constraint);
					// Advances 4 bytes per float, so with one value per result step i reads at
					// offset index + 4i, e.g. index 100 gives 100, 104, 108.
					position = position + 4*valuesPerResult;
					i++;
				}
			}
			return constraints;
		}

		/// <summary>
		/// Disposing of the io streams.
		/// </summary>
		protected override void Disposing()
		{
			_blockFile.Dispose();
		}

		/// <summary>
		/// Closing of io streams.
		/// </summary>
		protected override void Closing()
		{
			_blockFile.Close();
		}
	}
}
