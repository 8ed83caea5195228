/*
 * Holds per-element data for 2D results: plain element records with value arrays, min/max records
 * tied to a member part, and result element types. A reader loads an index that maps element ids
 * to offsets in a float block file, then reads a fixed block of eight floats per element from that
 * file. The abstract DataElement2D leaves storage to its subclasses: each one reports its
 * ValuesCount, and the shared checks use that count to validate whole-array writes and single
 * indices before any store or read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using AnalysisModel;
using GALVENO.Results;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using Singletons;

namespace Singletons
{
	internal class ElementWithMainValues : ElementData
	{
		public MainValues MainValues { get; set; }

		public ElementWithMainValues(int id, Point centrePoint, double area, double weight, MainValues mainValues, int valuesCount)
			: base(id, centrePoint, area, weight, valuesCount)
		{
			// Each component is cast to float before the NaN test; a double NaN stays NaN after
			// the cast. For example, MainValue1 = NaN replaces the whole triple with (1, 1, 0), so
			// a partly valid value is never kept.
			if (float.IsNaN((float)mainValues.MainValue1) || float.IsNaN((float)mainValues.MainValue2) || float.IsNaN((float)mainValues.Angle))
			{
				mainValues = new MainValues(1f, 1f, 0d);
			}
			MainValues = mainValues;
		}
	}

	/// <summary>
	/// Basic element record whose two float arrays have the same length, valuesCount. Both start
	/// zero-filled.
	/// </summary>
	internal class ElementData
	{
		public int ID { get; set; }

		public Point CentrePoint { get; set; }

		public double Area { get; set; }

		public double Weight { get; set; }

		public float[] ValuesOriginal { get; set; }

		public float[] ValuesChange { get; set; }

		public ElementData(int id, Point centrePoint, double area, double weight, int valuesCount)
		{
			ID = id;
			CentrePoint = centrePoint;
			Area = area;
			Weight = weight;
			// A valuesCount of zero gives empty arrays; a negative count makes the array
			// allocation throw OverflowException.
			ValuesOriginal = new float[valuesCount];
			ValuesChange = new float[valuesCount];
		}
	}
}
namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Member is NonSerialized, so after deserialization Part is null while PartId still holds the
	/// id. SetPart can attach a part object again.
	/// </summary>
	[Serializable]
	public class MinMaxValue2DBase
	{
		private MinMax minmax;

		[NonSerialized]
		private MemberPart2D Member;

		private int partId;

		private Point point;

		private double value;

		private int femElementId;

		private int nodeId;

		private bool isNode;

		private int index;

		/// <summary>
		/// minmax is tested as bit flags, so IsMinimum and IsMaximum can both be true when the
		/// stored value carries both bits.
		/// </summary>
		public bool IsMinimum => (minmax & MinMax.Min) == MinMax.Min;

		public bool IsMaximum => (minmax & MinMax.Max) == MinMax.Max;

		public MemberPart2D Part => Member;

		internal int PartId => partId;

		public Point Point => point;

		public double Value => value;

		public int FemElementId => femElementId;

		public int NodeId => nodeId;

		public bool IsNode => isNode;

		public int Index => index;

		/// <summary>
		/// part.Id is read here, so a null part throws NullReferenceException.
		/// </summary>
		public MinMaxValue2DBase(MemberPart2D part, MinMax minmax, Point point, double value, int femElementId, int nodeId, bool isNode, int index)
		{
			Member = part;
			partId = part.Id;
			this.minmax = minmax;
			this.point = point;
			this.value = value;
			this.femElementId = femElementId;
			this.nodeId = nodeId;
			this.isNode = isNode;
			this.index = index;
		}

		/// <summary>
		/// The part reference is copied as is, so the copy and the source share the same
		/// MemberPart2D object.
		/// </summary>
		public MinMaxValue2DBase(MinMaxValue2DBase obj)
		{
			Member = obj.Member;
			partId = obj.partId;
			minmax = obj.minmax;
			point = obj.point;
			value = obj.value;
			femElementId = obj.femElementId;
			nodeId = obj.nodeId;
			isNode = obj.isNode;
			index = obj.index;
		}

		internal void SetMinMax(MinMax minmax)
		{
			this.minmax = minmax;
		}

		internal void SetPart(MemberPart2D Member)
		{
			this.Member = Member;
		}
	}
	public abstract class DataElement2D : ICloneable
	{
		private readonly IAnalysisElemBase element2D;

		public IAnalysisElemBase Element2D => element2D;

		public abstract void SetValues(float[] values);

		public abstract void SetValue(int inx, float value);

		public abstract float GetValue(int inx);

		public abstract void SetZero();

		protected abstract int ValuesCount();

		protected DataElement2D(IAnalysisElemBase element2D)
		{
			this.element2D = element2D;
		}

		public object Clone()
		{
			return MemberwiseClone() as ResultElement2D;
		}

		/// <summary>
		/// A null array throws ArgumentNullException and a wrong length throws ArgumentException.
		/// For example, with ValuesCount() = 3, an array of 2 floats is rejected before anything is
		/// stored.
		/// </summary>
		protected void CheckValuesCount(float[] values)
		{
			if (values == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetText(1683));
			}
			if (values.Length != ValuesCount())
			{
				throw new ArgumentException(ResourceStrings.GetText(1683));
			}
		}

		/// <summary>
		/// Valid indices run from 0 to ValuesCount() - 1; -1 or ValuesCount() itself throws.
		/// </summary>
		protected void CheckIndexRange(int inx)
		{
			if (inx < 0 || inx >= ValuesCount())
			{
				throw new ArgumentException(ResourceStrings.GetText(1559));
			}
		}
	}
	public class DataElement2DReader : DataReader
	{
		public enum DataType : int
		{
			None = 0
		}

		private struct BlockEntry
		{
			public long dataOffset;
		}

		private readonly DataType dataType;

		private IDictionary<int, BlockEntry> blocks;

		private FloatBlockFile dataFile;

		/// <summary>
		/// The index is loaded inside the constructor, so lookups can run as soon as construction
		/// ends.
		/// </summary>
		public DataElement2DReader(DataType dataType, IAnalysisModel analysisModel)
		{
			this.dataType = dataType;
			ReadIndex(analysisModel);
		}

		/// <summary>
		/// If the index file cannot be opened, the method returns with blocks empty and dataFile
		/// null. Every later lookup then misses, and each ReadElements call returns an empty list
		/// without touching the data file.
		/// </summary>
		private void ReadIndex(IAnalysisModel analysisModel)
		{
			blocks = new Dictionary<int, BlockEntry>();
			Int64BlockReader reader = new Int64BlockReader();
			if (!reader.Open(GetIndexFileName(analysisModel.ResultsDirectory, ResourceStrings.GetText(1880))))
			{
				return;
			}
			long[] array = new long[3];
			int offsetBytes = 0;
			// The first long of the header is the entry count.
			reader.Read(array, offsetBytes, 2);
			long entryCount = array[0];
			offsetBytes += 8;
			offsetBytes += 8;
			for (int i = 0; i < entryCount; i++)
			{
				reader.Read(array, offsetBytes, 3);
				// Convert.ToInt32 throws OverflowException for a key outside the int range. A
				// repeated key makes blocks.Add throw ArgumentException.
				int key = Convert.ToInt32(array[0]);
				BlockEntry value = default(BlockEntry);
				value.dataOffset = array[1];
				offsetBytes += 8;
				offsetBytes += 8;
				blocks.Add(key, value);
			}
			reader.Close();
			// The data file is opened only after the index reader has been closed.
			dataFile = new FloatBlockFile();
			dataFile.Open(GetDataFileName(analysisModel.ResultsDirectory, ResourceStrings.GetText(1880)), false);
		}

		/// <summary>
		/// An element id that is missing from the index gives an empty list. A found id reads eight
		/// floats starting at the stored offset, and Convert.ToInt32 throws if that offset exceeds
		/// int.MaxValue.
		/// </summary>
		internal IList<DataElement2D> ReadElements(IFemElement2D element)
		{
			IList<DataElement2D> list = new List<DataElement2D>();
			if (blocks.TryGetValue(element.Id, out var value))
			{
				int offset = Convert.ToInt32(value.dataOffset);
				float[] array = new float[8];
				dataFile.Read(array, offset, 8);
				DataElement2D item = null;
				item.SetValues(array);
				list.Add(item);
			}
			return list;
		}

		internal IList<DataElement2D> ReadElements(IFemElement2DPoly element)
		{
			IList<DataElement2D> list = new List<DataElement2D>();
			if (blocks.TryGetValue(element.Id, out var value))
			{
				int offset = Convert.ToInt32(value.dataOffset);
				float[] array = new float[8];
				dataFile.Read(array, offset, 8);
				DataElement2D item = null;
				item.SetValues(array);
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// Disposing releases the data file and nulls the field, so a second call does nothing.
		/// </summary>
		protected override void Disposing()
		{
			if (dataFile != null)
			{
				dataFile.Dispose();
				dataFile = null;
			}
		}

		/// <summary>
		/// Closing closes the file but keeps the reference.
		/// </summary>
		protected override void Closing()
		{
			FloatBlockFile floatBlockFile = dataFile;
			if (floatBlockFile != null)
			{
				floatBlockFile.Close();
			}
		}
	}
	public class Element2DValues
	{
		private readonly IDictionary<Element2DValue, double> values;

		private readonly MinMaxValue2D minMaxValue;

		public MinMaxValue2D MinMaxValue => minMaxValue;

		/// <summary>
		/// Each call wraps the same dictionary in a new read-only view, so later changes made
		/// through the dictionary given to the constructor still show through.
		/// </summary>
		public IReadOnlyDictionary<Element2DValue, double> Values => new ReadOnlyDictionary<Element2DValue, double>(values);

		public Element2DValues(MinMaxValue2D minMaxValue, IDictionary<Element2DValue, double> values)
		{
			this.minMaxValue = minMaxValue;
			this.values = values;
		}
	}
	public class ResultBondElement2D : ResultElement2DBase
	{
		private readonly IConcreteReinforcementBondElement bondElement2D;

		public IConcreteReinforcementBondElement BondElement2D => bondElement2D;

		/// <summary>
		/// The id comes from the bond element, so a null bond element makes this getter throw.
		/// </summary>
		public override int ElementId => BondElement2D.Id;

		public ResultBondElement2D(IConcreteReinforcementBondElement bondElement2D, int index)
			: base(index)
		{
			this.bondElement2D = bondElement2D;
		}
	}
	public abstract class ResultElement2DBase : ICloneable
	{
		private IList<ResultElement2DNode> resultNodes;

		private readonly int index;

		public abstract int ElementId { get; }

		public int Index => index;

		public IList<ResultElement2DNode> ResultNodes => resultNodes;

		protected ResultElement2DBase(int index)
		{
			this.index = index;
			resultNodes = new List<ResultElement2DNode>();
		}

		/// <summary>
		/// MemberwiseClone would share the node list. Replacing it with a list of cloned nodes
		/// keeps node edits on the clone from reaching the source, while the other fields stay
		/// shallow copies.
		/// </summary>
		public object Clone()
		{
			ResultElement2DBase clone = MemberwiseClone() as ResultElement2DBase;
			clone.resultNodes = new List<ResultElement2DNode>();
			foreach (ResultElement2DNode node in resultNodes)
			{
				clone.resultNodes.Add(node.Clone() as ResultElement2DNode);
			}
			return clone;
		}
	}
	public class ResultReinforcementVolumeElement2D : ResultWholeElement2D
	{
		/// <summary>
		/// Holds one float per direction; the length, ndirection, is fixed at construction and sets
		/// ValuesCount.
		/// </summary>
		private readonly float[] values;

		public ResultReinforcementVolumeElement2D(IFemElement2D element2D, int index, int ndirection)
			: base(element2D, index)
		{
			this.values = new float[ndirection];
		}

		/// <summary>
		/// Values are copied element by element into this object's own array, so the caller may
		/// reuse its array afterwards. For example, with ndirection 2, an input of {1.5, 2.0}
		/// passes the check and is copied.
		/// </summary>
		public override void SetValues(float[] values)
		{
			CheckValuesCount(values);
			for (uint num = 0u; num < values.Length; num++)
			{
				this.values[num] = values[num];
			}
		}

		public override float GetValue(int inx)
		{
			CheckIndexRange(inx);
			return values[inx];
		}

		public override void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);
			values[inx] = value;
		}

		protected override int ValuesCount()
		{
			return values.Length;
		}
	}
}
