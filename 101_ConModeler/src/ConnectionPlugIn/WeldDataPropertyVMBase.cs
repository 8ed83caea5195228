using CI.ApplicationSettings.PreDesign;
using CI.Common;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Controls;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Base of wsdata property witch support customizaton on code type
    /// </summary>
    public class WeldDataPropertyVMBase : WsLibPropertyItem
    {
        /// <summary>
        /// Default value converter for weldsize property <see cref="ConModeler.ConnectionPlugIn.WeldDataPropertyCodeDependVM.Size"/>
        /// </summary>
        protected IValueConverter sizeConverter;

        /// <summary>
        /// <see cref="CodeType"/>
        /// </summary>
        protected CodeType myDesignCode = CodeType.EN;

        /// <summary>
        /// Callback delegate to get current <see cref="LibItemData"/> from outher emplacement
        /// </summary>
        private Func<LibItemData> myGetLibItemData;

        private PreferredRounding myRounding;

        /// <summary>
        /// Initializes a new instance of the <see cref="WeldDataPropertyVMBase"/> class.
        /// </summary>
        /// <param name="def">def</param>
        /// <param name="data">data</param>
        /// <param name="category">category</param>
        /// <param name="units">unit</param>
        /// <param name="onChanged">changed action</param>
        public WeldDataPropertyVMBase(DefineRec def, DataRec data,
            string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged, Func<LibItemData> getLibItemData, PreferredRounding rounding)
            : base(def, data, category, null, onChanged)
        {
            // Unit slot 35 of the dictionary is used both for the property unit and for the size
            // converter; a missing key throws.
            this.myUnit = units[35];
            this.sizeConverter = new WSUnitConverter(units[35]);

            this.DecreaseThicknessCommand = new DelegateCommand(this.OnDecreaseThickness);
            this.IncreaseThicknessCommand = new DelegateCommand(this.OnIncreaseThickness);
            myGetLibItemData = getLibItemData;
            myRounding = rounding;
        }

        /// <summary>
        /// Gets or sets the value of fillet weld size with default measurement by code
        /// </summary>
        public virtual double Size
        {
            get
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                // Stored size is divided by 0.5*sqrt(2), about 0.7071, so a stored 5 reads as
                // about 7.07.
                return data.Value.Size / (0.5 * Math.Sqrt(2));
            }
            set
            {
                // The inverse of the getter: an entered 10 is stored as about 7.07.
                double val = value * 0.5 * Math.Sqrt(2);

                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);

                // Checked after conversion; the factor is positive, so the sign matches the
                // entered value.
                if (val < -1e-6)
                {
                    MessageDialog.Error(Resource.MustBePositive, () => this.OnPropertyChanged(() => Size));
                    return;
                }
                // Compared in stored units, so tolerance is 1e-6 of the stored size.
                if (Math.Abs(data.Value.Size - val) < 1e-6)
                {
                    return;
                }
                data.Value.Size = val;
                data.UpdateData();
                OnPropertyChanged(() => Value);
                this.OnPropertyChanged(() => Size);
                if (this.myOnChangedData != null)
                {
                    this.myOnChangedData(this.myData);
                }
            }
        }
        public IValueConverter SizeConverter
        {
            get
            {
                return sizeConverter;
            }
        }
        /// <summary>
        /// Gets or sets the information whether weld type is discontinuous or continuous
        /// </summary>
        public WeldDataCmdProp.WeldTypeCode WeldType
        {
            get
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                return data.Value.WeldType;
            }
            set
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                if (data.Value.WeldType == value)
                {
                    return;
                }
                data.Value.WeldType = value;

                //if weld type is discontinuous, there is no need to show the size
                if (value == WeldDataCmdProp.WeldTypeCode.Discontinued)
                {
                    // Discontinued welds get size zero, and Size is notified so the editor shows
                    // it.
                    data.Value.Size = 0;
                }
                data.UpdateData();
                OnPropertyChanged(() => Value);
                this.OnPropertyChanged(() => WeldType);
                this.OnPropertyChanged(() => Size);

                if (this.myOnChangedData != null)
                {
                    this.myOnChangedData(this.myData);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether enable fillet weld options
        /// </summary>
        public bool EnableFilletWeldOptions
        {
            // Fillet options stay enabled unless any enum entry of the library item reads as the
            // listed flame cutting method; the first match stops the scan.
            get
            {
                bool isFilletCut = true;
                // The callback must return non-null data, since its Data entries are enumerated
                // directly.
                var libItemData = this.myGetLibItemData();
                foreach (var item in libItemData.Data)
                {
                    if (item.Value.Type == typeof(Enum).Name)
                    {
                        if (libItemData.ReadEnum(item.Key) == CutMethod.Flame_cutting__IV_edge_with_a___10_mm.ToString())
                        {
                            isFilletCut = false;
                            break;
                        }
                    }
                }

                return isFilletCut;
            }
        }

        public ICommand DecreaseThicknessCommand { get; set; }

        public ICommand IncreaseThicknessCommand { get; set; }

        /// <summary>
        /// Called when [decrease thickness].
        /// </summary>
        private void OnDecreaseThickness()
        {
            // Steps from the displayed size, so the helper works in the units of Size for this
            // instance.
            this.Size = DefaultSizeHelper.DecreaseThickness(this.Size, this.myDesignCode, this.myRounding);
        }

        /// <summary>
        /// Called when [increase thickness].
        /// </summary>
        private void OnIncreaseThickness()
        {
            this.Size = DefaultSizeHelper.IncreaseThickness(this.Size, this.myDesignCode, this.myRounding);
        }
    }
}
