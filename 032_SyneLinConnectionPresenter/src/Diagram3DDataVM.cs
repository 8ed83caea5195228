using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// A diagram of values along a line (a beam's internal forces) drawn in the 3D scene.
    /// </summary>
    public class Diagram3DDataVM : IModelItem
    {
        /// <summary>
        /// A value of the diagram at a distance along its base line.
        /// </summary>
        public class ValueOnXPosition
        {
            /// <summary>Distance along the base line.</summary>
            public double XPos { get; set; }

            /// <summary>The value there.</summary>
            public double Value { get; set; }
        }

        /// <summary>The line the diagram stands on.</summary>
        public IPolyLine3D BaseLineGeometry { get; set; }

        /// <summary>Distance of the diagram from its base line.</summary>
        public double Offset { get; set; }

        /// <summary>Whether the largest value is labelled.</summary>
        public bool PrintLabelForMaxExtreme { get; set; }

        /// <summary>Whether the smallest value is labelled.</summary>
        public bool PrintLabelForMinExtreme { get; set; }

        /// <summary>Drawn length of a unit value.</summary>
        public double Scale { get; set; }

        /// <summary>Converter of the labelled values.</summary>
        public IUnitConverter UnitConverter { get; set; }

        /// <summary>The values along the base line.</summary>
        public List<ValueOnXPosition> Values { get; set; }

        /// <summary>Rotation of the diagram's plane about the base line.</summary>
        public double Rotation { get; set; }

        /// <summary>Coordinate system of the base line.</summary>
        public IMatrix44 SingleLCS { get; set; }

        /// <summary>The largest value, 0 with no values.</summary>
        public double GetMaxValue() => this.Values?.Count > 0 ? this.Values.Max(v => v.Value) : 0;

        /// <summary>The smallest value, 0 with no values.</summary>
        public double GetMinValue() => this.Values?.Count > 0 ? this.Values.Min(v => v.Value) : 0;

        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => Guid.Empty;

        /// <inheritdoc />
        public int Id { get; set; }

        /// <inheritdoc />
        public string Name { get; set; }

        /// <inheritdoc />
        public int CompareTo(object obj) => this.Id.CompareTo((obj as IModelItem)?.Id ?? 0);

        /// <inheritdoc />
        public void Modify()
        {
        }

        /// <inheritdoc />
        public void NotifyAllChanges()
        {
        }

        #endregion
    }
}
