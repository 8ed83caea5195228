/*
 * Buffers edits to an IAlternativeConcreteStrength record and writes them back in one step. The
 * constructor stores the record, the member type and the nonconformities. It then calls
 * Initialize, which loads the input value and either the column or the beam pair of values into
 * the temporary fields. Setters mark the buffer dirty when a value changes. Commit copies the
 * buffered values to the same column or beam slots only when dirty, then asks the record to raise
 * its change notifications.
 */
using System;

using CI.Common;
using DM = CI.DataModel;
using GALVENO.CrossSection;
using GALVENO.Services.CrossSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.Services.NonConformity;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement
{
    /// <summary>
    /// Holds instance data for presentation of the AlternativeConcreteStrength object.
    /// </summary>
    /// <remarks>
    /// The view model holds data that will be finally copied to the underlying model
    /// only in the Commit() method. When the Commit() method is not called, the changes
    /// are discarded.
    /// </remarks>
    internal class AlternativeConcreteStrengthViewModel : NotifyPropertyChangedImpl
    {

        /// <summary>
        /// Set by the InputValue, BeamValue and CustomValue setters and never reset, so once it is
        /// true every later Commit writes again.
        /// </summary>
        private bool dirty = false;

        private IAlternativeConcreteStrength data;

        /// <summary>
        /// Fixed at construction. It decides whether the column fields or the beam fields of data
        /// are read and written.
        /// </summary>
        private MemberType type;

        private INonConformityInSection nonconformities;

        // temporary properties
        private InputValue inputValue;
        private BeamReductionFactorSia beamValue;
        /// <summary>
        /// Loaded only for columns and has no setter here, so Commit writes back the value that
        /// Initialize read.
        /// </summary>
        private double columnValue;
        private double customValue;
        private bool enableCalculated = true;


        public AlternativeConcreteStrengthViewModel(IAlternativeConcreteStrength data,
            MemberType type, INonConformityInSection nonconformities)
        {
            this.data = data;
            this.type = type;
            this.nonconformities = nonconformities;
            Initialize();
        }

        public MemberType Type
        {
            get { return type; }
        }

        public InputValue InputValue
        {
            get { return inputValue; }
            // Only a real change raises PropertyChanged and sets dirty. Assigning the current
            // value does neither.
            set
            {
                if (inputValue != value)
                {
                    inputValue = value;
                    OnPropertyChanged("InputValue");
                    dirty = true;
                }
            }
        }

        public BeamReductionFactorSia BeamValue
        {
            get { return beamValue; }
            set
            {
                if (beamValue != value)
                {
                    beamValue = value;
                    dirty = true;
                }
            }
        }

        public double ColumnValue
        {
            get { return columnValue; }
        }

        public double CustomValue
        {
            get { return customValue; }
            set
            {
                if (customValue != value)
                {
                    customValue = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Changing this flag marks nothing dirty, and Commit does not write it to data.
        /// </summary>
        public bool EnableCalculated
        {
            get { return enableCalculated; }
            set
            {
                if (enableCalculated != value)
                {
                    enableCalculated = value;
                }
            }
        }

        public INonConformityInSection Nonconformities
        {
            get { return nonconformities; }
        }

        /// <summary>
        /// Writes InputValue, CustomValue and the value for the member type. For a beam the column
        /// fields of data stay untouched, and for a column the beam fields do. Expects data to
        /// derive from DM.PersistentBase, because the results of both casts below are used
        /// directly.
        /// </summary>
        internal void Commit()
        {
            if (dirty)
            {
                data.InputValue = InputValue;
                if (type == MemberType.column)
                {
                    data.ColumnCustomValue = CustomValue;
                    data.ColumnValue = columnValue;
                }
                else
                {
                    data.BeamCustomValue = CustomValue;
                    data.BeamValue = BeamValue;
                }
                // force recalculation and notification
                (data as DM.PersistentBase).NotifyAllChanges();
                (data as DM.PersistentBase).NotifyPropertyChanged(null);
            }
        }

        /// <summary>
        /// Assigns through the setters, so dirty is already true after construction whenever a
        /// loaded value differs from the field default, for example a CustomValue other than 0.
        /// </summary>
        private void Initialize()
        {
            InputValue = data.InputValue;
            if (type == MemberType.column)
            {
                CustomValue = data.ColumnCustomValue;
                columnValue = data.ColumnValue;
            }
            else
            {
                CustomValue = data.BeamCustomValue;
                BeamValue = data.BeamValue;
            }
        }
    }
}
