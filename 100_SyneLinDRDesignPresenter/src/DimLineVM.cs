/*
 * Abstract base for dimension-line view models: it holds drawing sizes, a value converter with its
 * parameter and culture, and an identity, and implements IModelItem and IComparable only in part.
 * The constructor sets fixed defaults for the four sizes and reads the converter parameter from
 * Settings. UnitConverter and Culture stay null until a caller assigns them.
 */
using System;
using System.IO.Packaging;
using System.Windows.Data;
using CI.DataModel;
using SyneLin.DRDesign;


namespace SyneLin.DRDesignPresenter
{
    public abstract class DimLineVM : IModelItem, IComparable
    {


        #region Private Atributes
        private double _textHeight;
        private double _arrowSize;
        private double _extensionLineOffset;
        private double _dimensionPosition;
        private IValueConverter _unitConverter;
        private string _converterParameter;
        private System.Globalization.CultureInfo _culture;
        private int _id;
        private string _name;
        #endregion

        #region Constructors

        /// <summary>
        /// Derived types get these defaults before their own constructor body runs. The setters
        /// store any value as given, with no range checks, so the negative text height is kept
        /// unchanged.
        /// </summary>
        protected DimLineVM()
        {
            TextHeight = (-0.01);
            ArrowSize = (0.08);
            ExtensionLineOffset = (0.05);
            DimensionPosition = (0.25);
            ConverterParameter = Settings.Get(EnumVariables.LenghtPrecision);
        }


        #endregion

        #region Public Properties

        public double TextHeight { get => _textHeight; set => _textHeight = value; }
        public double ArrowSize { get => _arrowSize; set => _arrowSize = value; }
        public double ExtensionLineOffset { get => _extensionLineOffset; set => _extensionLineOffset = value; }
        public double DimensionPosition { get => _dimensionPosition; set => _dimensionPosition = value; }
        public IValueConverter UnitConverter { get => _unitConverter; set => _unitConverter = value; }
        public string ConverterParameter { get => _converterParameter; set => _converterParameter = value; }
        public System.Globalization.CultureInfo Culture { get => _culture; set => _culture = value; }

        #endregion

        #region IModelItem Members

        /// <summary>
        /// Reading ContainerID throws NotSupportedException, as do Modify, NotifyAllChanges and
        /// CompareTo. Of these members, only Id and Name store values.
        /// </summary>
        public Guid ContainerID => throw new NotSupportedException();

        public int Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }

        public void Modify()
        {
            throw new NotSupportedException();
        }

        public void NotifyAllChanges()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Every call throws, so sorting a collection of these objects with the default comparer
        /// fails.
        /// </summary>
        public int CompareTo(object obj)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
