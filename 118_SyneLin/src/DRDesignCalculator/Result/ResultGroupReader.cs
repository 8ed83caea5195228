/*
 * Reads optimized-area group results stored for an analysis model, using the same
 * index-plus-block-file layout as the constraint reader. Init loads a 64-bit index file into a map
 * from code id to offset, closes it, and leaves the float block file open. ReadGroups then returns
 * at most one group per id, read from that offset. The constructor passes 1 to the base, and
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
	public class ResultGroupReader : ResultReader
	{
		/// <summary>
		/// Type of group result.
		/// </summary>
		public enum ResultType
		{
			/// <summary>
			/// Optimized area.
			/// </summary>
			OptimizedArea = 0
		}

		private readonly ResultType _resultType;
		/// <summary>
		/// Filled once in Init; a duplicate code id in the file makes Add throw.
		/// </summary>
		private IDictionary<int, Int64> _index;
		private FloatBlockFile _blockFile;

		/// <summary>
		/// Creates instance of group result file reader.
		/// </summary>
		/// <param name="resultType"> Type of result.</param>
		/// <param name="analysisModel"> Analysis model which the results are read for.</param>
		public ResultGroupReader(ResultType resultType, IAnalysisModel analysisModel)
			: base(1)
		{
			_resultType = resultType;
			Init(analysisModel);
		}

		private void Init(IAnalysisModel analysisModel)
		{
			int storageType = 0;
			// The storage type selects both the index and block file paths; unsupported result
			// types throw before any file is opened.
			switch (_resultType)
			{
				case ResultType.OptimizedArea:
					storageType = 41;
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
			// The header holds two longs, the first being the entry count; entries start at byte
			// 16 and each takes 16 bytes.
			int length = reader.Read(values, position, 2);
			long count = values[0];
			position = position + 8;
			long unused = values[1];
			position = position + 8;
			for (int i = 0; i < count; i++)
			{
				int l = reader.Read(values, position, 2);
				// Convert.ToInt32 throws OverflowException for an id outside int range.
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

		internal IList<ResultGroup> ReadGroups(int widthId)
		{
			int valuesPerResult = 0;
			switch (_resultType)
			{
				case ResultType.OptimizedArea:
					valuesPerResult = 1;
					break;
				default:
					throw new InvalidOperationException(Messages.INVALID_RESULT_TYPE);
			}
			var groups = new List<ResultGroup>();
			long index;
			// A missing id gives an empty list and a found id gives exactly one group, so the
			// result holds zero or one items.
			if (_index.TryGetValue(widthId, out index))
			{
				var position = Convert.ToInt32(index);
				var values = new float[valuesPerResult];
				var length = _blockFile.Read(values, position, valuesPerResult);
				ResultGroup group = null;
				switch (_resultType)
				{
					case ResultType.OptimizedArea:
						group = new ResultOptimizedGroup(widthId);
						break;
					default:
						throw new InvalidOperationException(Messages.INVALID_RESULT_TYPE);
				}
				// SetValues throws unless the array length equals the group's value count, which
				// is 1 for ResultOptimizedGroup.
				group.SetValues(values);
				groups.Add(group);
			}
			return groups;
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
