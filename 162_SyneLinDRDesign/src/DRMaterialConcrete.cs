using CI.Geometry2D;
using CI.Serialization;
using GALVENO.Services.NonConformity;
using CI.StringTable;
using GALVENO.StructModel.Libraries.Material;
using System;
namespace SyneLin.DRDesign
{
    /// <summary>
    /// Concrete material that exposes only the basic data from DRMaterial. Strength and thermal
    /// queries either throw NotSupportedException or return NaN, so callers must not rely on them
    /// for this class.
    /// </summary>
    public class DRMaterialConcrete: DRMaterial, IMatConcrete
    {
        public DRMaterialConcrete()
        {
        }

        /// <summary>
        /// Прочность в возрасте
        /// </summary>
        /// <param name="age"></param>
        /// <param name="test3days"></param>
        /// <param name="nonConformityInSection"></param>
        /// <param name="nonConformity_1st"></param>
        /// <param name="nonConformity_2nd"></param>
        /// <returns></returns>
        public bool TestItself(double age, bool test3days, INonConformityInSection nonConformityInSection, INonConformity nonConformity_1st, INonConformity nonConformity_2nd)
        {
            // Age strength testing is not supported for this material, so every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Минимальное время для достижения прочности бетона
        /// </summary>
        public double MinTimeFromConcreteStrength => double.NaN;

        /// <summary>
        /// Основная прочность бетона
        /// </summary>
        public double Fc => double.NaN;

        #region Теплофизические характеристики бетона

        /// <summary>
        /// Кривая удельной теплоёмкости от температуры
        /// </summary>
        /// <param name="humidity"></param>
        /// <returns></returns>
        public IPolygon2D GetThermalSpecificHeatCurvature(double humidity)
        {
            // None of the thermal curves are available, and each one throws no matter what
            // humidity, limit or temperature is passed.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Кривая теплопроводности от температуры
        /// </summary>
        /// <param name="upperLimit">ВЕРНО - верхний предел, ЛОЖЬ - нижний предел </param>
        /// <returns></returns>
        public IPolygon2D GetThermalConductivityCurvature(bool upperLimit)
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
        /// Кривая теплового сжатия от температуры в долях единицы относительно сжатия бетона при 20 градусах, %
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
