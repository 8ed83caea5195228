/*
 * Base for the per-node results of a 2D element: subclasses keep the values, and ValuesCount sets
 * how many there are, which the shared checks and GetValues use. Arrays given to SetValues must
 * have exactly that length, and indexes must lie from 0 to ValuesCount - 1.
 */
using System;
using K2.Resources;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// class that represents result on node of element
	/// </summary>
	public abstract class ResultElement2DNode : ICloneable
	{
		private readonly int _nodeId;
		private readonly bool _isNode;

		public int NodeId
		{
			get { return _nodeId; }
		}

		public bool IsNode
		{
			get { return _isNode; }
		}

		protected ResultElement2DNode(int nodeId, bool isNode)
		{
			_nodeId = nodeId;
			_isNode = isNode;
		}

		public abstract void SetValues(float[] values, float coeff = 1.0f);

		public abstract void SetValue(int inx, float value);

		public abstract float GetValue(int inx);

		public abstract void SetZero();

		public object Clone()
		{
			// A shallow copy: a reference field held by a subclass, such as an array, is shared by
			// the clone and the original.
			var memberwiseClone = (ResultElement2DNode)MemberwiseClone();

			return memberwiseClone;
		}

		protected abstract int ValuesCount();

		#region Check method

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

		/// <summary>
		/// The node's values, as the min/max collectors and the strain averaging read them
		/// (a copy, see <see cref="GetValues"/>).
		/// </summary>
		public float[] Values => GetValues();

		/// <summary>
		/// Builds a new array on every call by reading each index through GetValue, so changing it
		/// leaves the node unchanged.
		/// </summary>
		public float[] GetValues()
		{
			var valuesCount = ValuesCount();
			var values = new float[valuesCount];
			for (int i = 0; i < valuesCount; i++)
			{
				values[i] = GetValue(i);
			}

			return values;
		}

		#endregion
	}
}
