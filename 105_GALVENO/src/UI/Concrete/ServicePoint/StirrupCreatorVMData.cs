/*
 * Holds the editable state of the stirrup dialog: bar diameter, material, cover, base spacing,
 * shear and torsion flags, mandrel diameter, contour points and how the contour start point is
 * chosen. Contour points are stored relative to CoordStartPoint, and Geometry and GeometryPoints
 * add that offset each time they are read. Setters that raise change notifications do so only when
 * the value changes. A caller-supplied callback keeps the inner mandrel diameter at or above a
 * minimum that depends on the stirrup diameter. CreateStirrupData parses imported text into these
 * properties and returns false on malformed input.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.GiCL2D;
using Point2D = CI.Geometry2D.Point2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Представление для объемлющего хомута.
    /// </summary>
    public class StirrupCreatorVMData : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The defaults of 0.010 for the diameter and 0.20 for the base spacing lie inside the
        /// limits declared on their properties.
        /// </summary>
        private double stirrupDiameter = 0.010;

        private double baseStirrupDistance = 0.20;

        private bool shearCheck = true;

        private bool torsionCheck = true;

        private IMatReinforcement stirrupMaterial;

        private double stirrupCover;

        /// <summary>
        /// The mandrel diameter as a multiple of the stirrup diameter. The default 1 corresponds to
        /// an inner value of (1 - 0.5) × 2 = 1.
        /// </summary>
        private double diameterOfMandrel = 1;

        private IReinforcedSection reinfSection;

        /// <summary>
        /// Contour points relative to CoordStartPoint. SetPoints replaces the whole collection.
        /// </summary>
        private ObservableCollection<PointClass> points;

        /// <summary>
        /// Optional callback that maps a stirrup diameter to a minimum inner mandrel diameter, or
        /// to null when there is no minimum.
        /// </summary>
        private Func<double, double?> OnMinDiameterOfMandrelLocal;

        #region *** constructors

        /// <summary>
        /// Creates a new instance of the <see cref="StirrupCreatorVMData"/> class.
        /// </summary>
        /// <param name="defaultMaterial">Материал по умолчанию.</param>
        /// <param name="reinfSection">Поперечное сечение.</param>
        /// <param name="lcsRotation">Поворот локальной СК поперечного сечения в радианах.</param>
        public StirrupCreatorVMData(IMatReinforcement defaultMaterial, IReinforcedSection reinfSection, double lcsRotation, Func<double, double?> OnMinDiameterOfMandrel)
        {
            this.stirrupMaterial = defaultMaterial;
            this.reinfSection = reinfSection;
            this.LcsRotation = lcsRotation;
            this.points = new ObservableCollection<PointClass>();
            // Starts with one point, so the contour collection is not empty at creation.
            this.points.Add(new PointClass());
            this.OnMinDiameterOfMandrelLocal = OnMinDiameterOfMandrel;
            // Applies the mandrel minimum for the default stirrup diameter. The callback field
            // must be assigned before this call.
            this.CheckStirrupDiameterOfMandrel();
        }

        #endregion *** constructors

        /// <summary>
        /// Get or sets points.
        /// </summary>
        public ObservableCollection<PointClass> Points
        {
            get
            {
                return this.points;
            }

            set
            {
                // Replacing the collection here raises no change notification, unlike SetPoints.
                this.points = value;
            }
        }

        /// <summary>
        /// Gets reinforced section.
        /// </summary>
        public IReinforcedSection ReinfSection
        {
            get { return this.reinfSection; }
        }

        /// <summary>
        /// Gets or sets LCS Rotation
        /// </summary>
        public double LcsRotation { get; set; }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Диаметр \ сортамент.
        /// </summary>
        [LimitingValues(0.001, 0.1)]
        public double StirrupDiameter
        {
            get
            {
                return this.stirrupDiameter;
            }

            set
            {
                // Only a changed value notifies and re-applies the mandrel minimum, because that
                // minimum depends on the diameter.
                if (!this.stirrupDiameter.IsEqual(value))
                {
                    this.stirrupDiameter = value;
                    this.OnPropertyChanged(nameof(this.StirrupDiameter));
                    this.CheckStirrupDiameterOfMandrel();
                }
            }
        }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Векторный материал.
        /// </summary>
        public IMatReinforcement StirrupMaterial
        {
            get
            {
                return this.stirrupMaterial;
            }

            set
            {
                if (this.stirrupMaterial != value)
                {
                    this.stirrupMaterial = value;
                    this.OnPropertyChanged(nameof(this.StirrupMaterial));
                }
            }
        }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Защитный слой.
        /// </summary>
        [LimitingValues(ValueLimiting.MoreThanOrEqualToMin, 0)]
        public double StirrupCover
        {
            get
            {
                return this.stirrupCover;
            }

            set
            {
                if (!this.stirrupCover.IsEqual(value))
                {
                    this.stirrupCover = value;
                    this.OnPropertyChanged(nameof(this.StirrupCover));
                }
            }
        }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Базовый шаг хомутов.
        /// </summary>
        [LimitingValues(0.01, 1.0)]
        public double BaseStirrupDistance
        {
            get
            {
                return this.baseStirrupDistance;
            }

            set
            {
                if (!this.baseStirrupDistance.IsEqual(value))
                {
                    this.baseStirrupDistance = value;
                    this.OnPropertyChanged(nameof(this.BaseStirrupDistance));
                }
            }
        }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Поперечная сила.
        /// </summary>
        public bool ShearCheck
        {
            get
            {
                return this.shearCheck;
            }

            set
            {
                if (this.shearCheck != value)
                {
                    this.shearCheck = value;
                    // Clearing ShearCheck also clears TorsionCheck. Setting it leaves TorsionCheck
                    // as it was, because true && torsionCheck keeps the current value.
                    this.TorsionCheck = this.shearCheck && this.torsionCheck;
                    this.OnPropertyChanged(nameof(this.ShearCheck));
                }
            }
        }

        /// <summary>
        /// Отображается в "диалоге Объемлющий хомут" как Кручение.
        /// </summary>
        public bool TorsionCheck
        {
            get
            {
                return this.torsionCheck;
            }

            set
            {
                if (this.torsionCheck != value)
                {
                    this.torsionCheck = value;
                    this.OnPropertyChanged(nameof(this.TorsionCheck));
                }
            }
        }

        /// <summary>
        /// Получает и задает значение, указывающее, разрешен ли флажок TorsionCheck.
        /// </summary>
        public bool CanTorsionCheck { get; set; }

        /// <summary>
        /// Диаметра оправки в диаметрах поперечного сечения хомута (свойство Стержней Массив)
        /// </summary>
        [LimitingValues(ValueLimiting.MoreThanOrEqualToMin, 0)]
        public double DiameterOfMandrel
        {
            get
            {
                return this.diameterOfMandrel;
            }

            set
            {
                if (!this.diameterOfMandrel.IsEqual(value))
                {
                    this.diameterOfMandrel = value;
                    this.OnPropertyChanged(nameof(this.DiameterOfMandrel));
                }
            }
        }

        /// <summary>
        /// Диаметр оправки (свойство Стержней Массив)
        /// </summary>
        [LimitingValues(ValueLimiting.MoreThanOrEqualToMin, 0)]
        public double InnerDiameterOfMandrel
        {
            get
            {
                if (!this.DiameterOfMandrel.IsZero())
                {
                    // Converts the stored multiple D into the inner value 2(D - 0.5), with a zero
                    // D mapping to zero. For example, D = 2.5 gives 4.
                    return (this.DiameterOfMandrel - 0.5) * 2;
                }

                return 0;
            }

            set
            {
                // Inverts that mapping with D = value / 2 + 0.5, so 4 gives 2.5 and 0 gives 0. It
                // compares against 2(D - 0.5) with a 1e-6 tolerance, and both properties notify,
                // DiameterOfMandrel through its own setter.
                if (!((this.DiameterOfMandrel - 0.5) * 2).IsEqual(value, 1e-6))
                {
                    this.DiameterOfMandrel = value.IsZero() ? 0 : value / 2 + 0.5;
                    this.OnPropertyChanged(nameof(this.InnerDiameterOfMandrel));
                }
            }
        }

        /// <summary>
        /// Получение / установка расчета координат
        /// </summary>
        public GALVENO.Services.Concrete.ReinforcedSection.CoordType CoordTypeCb { get; set; }

        /// <summary>
        /// Получение / установка выбранной вершины
        /// </summary>
        public int CoordBegVertes { get; set; }

        /// <summary>
        /// Gets / sets StartPoint.
        /// </summary>
        public Point CoordStartPoint { get; set; }

        /// <summary>
        /// Полилиния контура.
        /// </summary>
        public IPolyLine2D Geometry
        {
            get
            {
                // Each point is shifted by CoordStartPoint, so in Vertex mode the contour moves
                // with the chosen section vertex. Polygon2DContinuator then turns the polygon into
                // a polyline.
                IPolygon2D polygon = new Polygon2D(this.points.Count);
                foreach (PointClass p in this.points)
                {
                    polygon.Add(new Point2D(p.X + this.CoordStartPoint.X, p.Y + this.CoordStartPoint.Y));
                }

                IPolyLine2D result;
                Polygon2DContinuator.CreatePolyLine2D(polygon, out result);
                return result;
            }
        }

        /// <summary>
        /// Получает список точек контура.
        /// </summary>
        public List<Point2D> GeometryPoints
        {
            get
            {
                // Applies the same offset as Geometry but returns plain points, in a new list on
                // each read.
                List<Point2D> points = new List<Point2D>(this.points.Count);
                foreach (PointClass p in this.points)
                {
                    points.Add(new Point2D(p.X + this.CoordStartPoint.X, p.Y + this.CoordStartPoint.Y));
                }

                return points;
            }
        }

        /// <summary>
        /// Устанавливает точки контура.
        /// </summary>
        /// <param name="listPoint">Массив точек.</param>
        public void SetPoints(Point[] listPoint)
        {
            // Builds a new collection instead of clearing the old one, so bindings pick up the
            // change through the Points notification raised below.
            this.points = new ObservableCollection<PointClass>();
            foreach (Point p in listPoint)
            {
                this.points.Add(new PointClass(p.X, p.Y));
            }

            this.OnPropertyChanged(nameof(this.Points));
        }

        /// <summary>
        /// Создает данные для объемлющего хомута.
        /// </summary>
        /// <param name="data">Текст с данными для хомута из файла.</param>
        /// <param name="geometry">Текст с геометрией.</param>
        /// <returns>Успешно ли создание хомута.</returns>
        public bool CreateStirrupData(string data, string geometry)
        {
            // The data text is split on spaces, semicolons, tabs and line breaks, and empty
            // entries are dropped. The fields are diameter, base step, an optional integer torsion
            // flag and an optional inner mandrel diameter. For example, "0,012;0,2 1 4" reads as
            // 0.012, 0.2, 1 and 4 before conversion.
            char[] delimiterChars = { ' ', ';', '\r', '\t', '\n' };
            string[] cells = data.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);

            if (cells.Length < 2)
            {
                return false;
            }

            NumberStyles Style = NumberStyles.Any;
            double diameter = 0;
            // Commas are turned into dots and the value is parsed with the invariant culture, so
            // either decimal separator is accepted.
            if (!double.TryParse(cells[0].Replace(',', '.'), Style, CultureInfo.InvariantCulture, out diameter))
            {
                return false;
            }

            double step = 0;
            if (!double.TryParse(cells[1].Replace(',', '.'), Style, CultureInfo.InvariantCulture, out step))
            {
                return false;
            }

            int needTorsionCheck = 0;
            // The torsion flag is parsed without comma replacement, and a missing flag stays 0.
            if (cells.Length > 2 && !int.TryParse(cells[2], Style, CultureInfo.InvariantCulture, out needTorsionCheck))
            {
                return false;
            }

            double diameterOfMandrel = 0;
            // A missing mandrel field leaves 0, which later sets DiameterOfMandrel to 0 unless the
            // callback minimum raises it.
            if (cells.Length > 3 && !double.TryParse(cells[3].Replace(',', '.'), Style, CultureInfo.InvariantCulture, out diameterOfMandrel))
            {
                return false;
            }

            PLConverter convertPointConverter = new PLConverter();
            // Diameter and step go through PLConverter.ConvertBack, the same converter that
            // PointHelper.Parse gets for the geometry. The mandrel value is not converted.
            diameter = (double)convertPointConverter.ConvertBack(diameter, typeof(double), null, CultureInfo.InvariantCulture);
            step = (double)convertPointConverter.ConvertBack(step, typeof(double), null, CultureInfo.InvariantCulture);
            Point[] listPoint = PointHelper.Parse(geometry, convertPointConverter);

            this.StirrupDiameter = diameter;
            this.BaseStirrupDistance = step;
            // Torsion is switched on only when the file asks for it and CanTorsionCheck allows it.
            this.TorsionCheck = needTorsionCheck > 0 && this.CanTorsionCheck;
            this.InnerDiameterOfMandrel = diameterOfMandrel;
            // The StirrupDiameter setter may already have applied the minimum, but only if the
            // diameter changed. The InnerDiameterOfMandrel assignment above can lower the value
            // again, so the check is repeated after it.
            this.CheckStirrupDiameterOfMandrel();
            this.SetPoints(listPoint);

            return true;
        }

        /// <summary>
        /// CheckStirrupDiameterOfMandrel
        /// </summary>
        private void CheckStirrupDiameterOfMandrel()
        {
            // Raises the inner mandrel diameter to the returned minimum and never lowers it. A
            // null callback or a null result leaves it unchanged. For example, an inner value of 1
            // with a minimum of 4 becomes 4, stored as D = 2.5.
            if (this.OnMinDiameterOfMandrelLocal != null)
            {
                double? minDiameterOfMandrel = this.OnMinDiameterOfMandrelLocal(this.stirrupDiameter);
                if (minDiameterOfMandrel.HasValue)
                {
                    this.InnerDiameterOfMandrel = Math.Max(this.InnerDiameterOfMandrel, minDiameterOfMandrel.Value);
                }
            }
        }
    }
}
