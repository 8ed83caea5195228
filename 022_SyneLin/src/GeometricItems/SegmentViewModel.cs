/*
 * Holds the editable state of one segment: its type, absolute X and Y, an optional third value,
 * and relative X and Y, which are never written to the model. Any property change raises
 * PropertyChanged and marks the segment as edited. UpdateModel writes the type and coordinates
 * into the Segment, and creates a Segment only for an edited instance that had none. The model
 * constructor fills values through the setters, while Initialize copies the type and coordinates
 * straight into the fields without notifications.
 */
using SyneLin.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace SyneLin.GeometricItems
{
    [DebuggerDisplay("{AbsX}; {AbsY}; {Type}")]
    public class SegmentViewModel : INotifyPropertyChanged, IDeletable
    {
        /// <summary>
        /// Each string equals the name of the property it stands for.
        /// </summary>
        internal const string IndexName = "Index";
        internal const string AbsXName = "AbsX";
        internal const string AbsYName = "AbsY";
        internal const string RelXName = "RelX";
        internal const string RelYName = "RelY";
        internal const string ValName = "Value";

        private Segment model;
        private string index;
        private double absX;
        private double absY;
        private double relX;
        private double relY;
        /// <summary>
        /// val starts at -1 with valSet false. Setting Value to -1 on a fresh instance changes
        /// nothing, so valSet stays false.
        /// </summary>
        private double val = -1;
        private bool valSet;
        /// <summary>
        /// The model constructor does not copy model.Type, so a model-built instance reports
        /// Parabola until Initialize runs.
        /// </summary>
        private SegmentType type = SegmentType.Parabola;
        private object parameters;
        private bool edited;

        public SegmentViewModel()
        {
            // Only this constructor creates the list. An instance built from a model has null
            // Parameters unless Initialize replaces it.
            this.parameters = new List<double>();
        }

        public SegmentViewModel(Segment model)
        {
            this.model = model;
            // Going through the setters means any coordinate that differs from the defaults raises
            // PropertyChanged and sets edited. For example, Coordinates {2, 3} moves AbsX from 0
            // to 2, so the instance starts out edited.
            this.AbsX = model.Coordinates[0];
            this.AbsY = model.Coordinates[1];
            // A two-coordinate segment keeps Value at -1 and ValueSet false.
            if (model.Coordinates.Count > 2)
            {
                this.Value = model.Coordinates[2];
            }
        }

        public double AbsX
        {
            get
            {
                return this.absX;
            }

            set
            {
                if (this.absX != value)
                {
                    this.absX = value;
                    NotifyPropertyChanged(nameof(AbsX));
                }
            }
        }

        public double AbsY
        {
            get
            {
                return this.absY;
            }

            set
            {
                if (this.absY != value)
                {
                    this.absY = value;
                    NotifyPropertyChanged(nameof(AbsY));
                }
            }
        }

        public double RelX
        {
            get
            {
                return this.relX;
            }

            set
            {
                if (this.relX != value)
                {
                    this.relX = value;
                    NotifyPropertyChanged(nameof(RelX));
                }
            }
        }

        public double RelY
        {
            get
            {
                return this.relY;
            }

            set
            {
                if (this.relY != value)
                {
                    this.relY = value;
                    NotifyPropertyChanged(nameof(RelY));
                }
            }
        }

        public double Value
        {
            get
            {
                return this.val;
            }

            set
            {
                // valSet becomes true only when the value actually changes.
                if (this.val != value)
                {
                    this.valSet = true;
                    this.val = value;
                    NotifyPropertyChanged(nameof(Value));
                }
            }
        }

        public bool ValueSet
        {
            get
            {
                return this.valSet;
            }
        }

        public string Index
        {
            get
            {
                return this.index;
            }

            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    NotifyPropertyChanged(nameof(Index));
                }
            }
        }

        public SegmentType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    NotifyPropertyChanged(nameof(Type));
                }
            }
        }

        /// <summary>The segment's type, as 084's polyline and diagram grids name it (<see cref="Type"/>).</summary>
        public SegmentType SegmentType
        {
            get { return this.Type; }
            set { this.Type = value; }
        }

        public object Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        public bool IsDeletable
        {
            get
            {
                // Point segments cannot be deleted; every other type can.
                return this.Type != SegmentType.Point;
            }
        }

        /// <summary>
        /// The internal setter lets callers clear or force the flag that NotifyPropertyChanged
        /// sets.
        /// </summary>
        internal bool Edited
        {
            get
            {
                return this.edited;
            }

            set
            {
                this.edited = value;
            }
        }

        internal Segment Model
        {
            get
            {
                return this.model;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void Initialize(IUnitsProvider unitsProvider)
        {
            // Fields are written directly, so no PropertyChanged is raised and edited keeps its
            // value. This requires a model, so it needs the model constructor: on a parameterless
            // instance, model is null.
            this.type = this.model.Type;
            this.absX = this.model.Coordinates[0];
            this.absY = this.model.Coordinates[1];
            if (this.model.Coordinates.Count > 2)
            {
                this.val = this.model.Coordinates[2];
            }

            if (this.model.Type == SegmentType.Arc2)
            {
                List<double> parameters = new List<double>();
                parameters.Add(this.model.Coordinates[0]);
                parameters.Add(this.model.Coordinates[1]);
                parameters.Add(this.model.Coordinates[2]);
                parameters.Add(this.model.Coordinates[3]);
                parameters.Add(this.model.Coordinates[4]);
                this.parameters = parameters;
                throw new InvalidOperationException();
            }
        }

        internal bool UpdateModel(IUnitsProvider unitsProvider)
        {
            // An existing model is updated in place. Otherwise a Segment is created only if the
            // instance was edited.
            if (this.model != null)
            {
                this.model.Type = this.type;
                this.model.Coordinates = CreateParameters(unitsProvider);
                return true;
            }
            else if (this.Edited)
            {
                this.model = new Segment();
                this.model.Type = this.type;
                this.model.Coordinates = CreateParameters(unitsProvider);
                return true;
            }
            else
            {
                // An untouched instance from the parameterless constructor returns false and gets
                // no Segment.
                return false;
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            // edited is set even when nothing is subscribed, so a change counts as an edit without
            // any listener.
            this.edited = true;
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private IList<double> CreateParameters(IUnitsProvider unitsProvider)
        {
            // For example, a Parabola at (2, 3) with Value never set gives {2, 3, -1}, while a
            // Straight at (2, 3) gives {2, 3}. Arc2 and any unlisted type throw
            // InvalidOperationException.
            switch (this.type)
            {
                case SegmentType.Point:
                case SegmentType.Straight:
                    return new double[] { this.absX, this.absY };
                case SegmentType.Arc:
                case SegmentType.Parabola:
                    return new double[] { this.absX, this.absY, this.val };
                case SegmentType.Arc2:
                    throw new InvalidOperationException();
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
