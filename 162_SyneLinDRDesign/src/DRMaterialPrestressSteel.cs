using CI.Geometry2D;
using CI.Serialization;
using CI.StringTable;
using GALVENO.StructModel.Libraries.Material;
using System;
namespace SyneLin.DRDesign
{
    /// <summary>
    /// Материал для предварительно-напряженного стального элемента
    /// </summary>
    public class DRMaterialPrestressSteel : DRMaterial, IMatPrestressSteel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public DRMaterialPrestressSteel()
        {
        }

        /// <summary>
        /// Diameter, area and wire count are plain stored values, with no check that they agree
        /// with each other or are positive.
        /// </summary>
        double _diameter;
        /// <summary>
        /// Диаметр
        /// </summary>
        public double Diameter
        {
            get => _diameter;
            set => _diameter = value;
        }

        double _area;
        /// <summary>
        /// Площадь
        /// </summary>
        public double Area
        {
            get => _area;
            set => _area = value;
        }

        /// <summary>
        /// The default of one wire describes a single wire rather than a strand bundle.
        /// </summary>
        int _numberOfWires = 1;
        /// <summary>
        /// Количество проволок
        /// </summary>
        public int NumberOfWires
        {
            get => _numberOfWires;
            set => _numberOfWires = value;
        }

        /// <summary>
        /// Таблица диаграмм "релаксация - продолжительность" для данного сорта арматуры
        /// </summary>
        /// <returns></returns>
        public IRelaxationTable RelaxationTable => GetRelaxationTable();

        /// <summary>
        /// Эквивалентный диаметр пучка-связки родового сорта арматуры 
        /// </summary>
        /// <returns></returns>
        public double EquivalentDiameter => GetEquivalentDiameter();

        /// <summary>
        /// Расчетная прочность арматуры на растяжение, зависящая 
        /// от максимального напряжения арматуры, на которое назначается предварительное напряжение рр
        /// </summary>
        /// <returns></returns>
        public double RelaxationComparativeStrength() => GetRelaxationComparativeStrength();

        ReinfBarSurface _barSurface;
        /// <summary>
        /// Вид поверхности
        /// </summary>
        public ReinfBarSurface BarSurface
        {
            get => _barSurface;
            set => _barSurface = value;
        }

        /// <summary>
        /// Получить таблицу диаграмм "релаксация - продолжительность" для данного сорта арматуры
        /// </summary>
        /// <returns></returns>
        protected virtual IRelaxationTable GetRelaxationTable()
        {
            // The base class has no relaxation data, so derived materials must override this
            // before RelaxationTable can be read.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Эквивалентный диаметр пучка-связки родового сорта арматуры 
        /// </summary>
        /// <returns></returns>
        protected virtual double GetEquivalentDiameter()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Расчетная прочность арматуры на растяжение, зависящая 
        /// от максимального напряжения арматуры, на которое назначается предварительное напряжение рр
        /// </summary>
        /// <returns></returns>
        protected virtual double GetRelaxationComparativeStrength()
        {
            throw new NotSupportedException();
        }

        #region Теплофизические характеристики стали

        /// <summary>
        /// Кривая удельной теплоёмкости от температуры
        /// </summary>
        /// <returns></returns>
        public IPolygon2D GetThermalSpecificHeatCurvature()
        {
            // Thermal properties are not virtual, so steel thermal queries always throw, even in
            // derived classes.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Кривая теплопроводности от температуры
        /// </summary>
        /// <returns></returns>
        public IPolygon2D GetThermalConductivityCurvature()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Кривая теплового расширения от температуры
        /// </summary>
        /// <returns></returns>
        public IPolygon2D GetThermalExpansionCurvature()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Кривая температурной деформации от температуры
        /// </summary>
        /// <returns></returns>
        public IPolygon2D GetThermalStrainCurvature()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Получить диаграмму «напряжение-деформация» при заданной температуре
        /// </summary>
        /// <returns></returns>
        public ITemperatureCurve2D GetThermalStressStrainDiagram(double temperature)
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}
