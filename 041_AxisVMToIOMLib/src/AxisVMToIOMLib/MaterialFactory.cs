/*
 * Copies strengths from an AxisVM material into country-specific open-model material objects.
 * MaterialProvider creates one short-lived factory per material and calls its create method inside
 * a using block. Each Set… method reads values through the factory's material pointer, multiplies
 * them by stressCoeff and writes them to the target object. Disposal runs ReleaseResources only on
 * the explicit Dispose path.
 */
using AxisVM;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using PrideZa.Plugin;
using System;

namespace AxisVMToIOMLib
{
    public partial class MaterialAxisFactory : IDisposable
    {
        ModelBIM m_ModelBIM;
        /// <summary>
        /// A raw pointer that every Set… method dereferences, so it must stay valid for as long as
        /// the factory is used.
        /// </summary>
        unsafe IAxisVMMaterial *m_avmMaterial;
        SyneLin.OpenModel.CountryCode m_countryCode;
        /// <summary>
        /// Every stress read from AxisVM is multiplied by this one factor. For example, a GetFy
        /// value of 235 is stored as fy = 235000.
        /// </summary>
        static double stressCoeff = (1000);

        unsafe void SetSteelEc2(MatSteelEc2 material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            material.fy40 = m_avmMaterial->GetFy40() * stressCoeff;
            material.fu40 = m_avmMaterial->GetFu40() * stressCoeff;
            // GC.KeepAlive keeps the factory reachable until the reads through m_avmMaterial are
            // done, so it cannot be collected while its pointer is in use.
            GC.KeepAlive(this);
        }
        unsafe void SetSteelIND(MatSteelIND material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            // The partial factors are fixed at 1.25 here rather than read from AxisVM. The AUS,
            // RUS and CHN setters likewise hard-code 1.3, 1.03 and 1.1.
            double GammaM0 = 1.25;
            material.GammaOVfu = GammaM0;
            material.GammaOVfy = GammaM0;
            GC.KeepAlive(this);
        }
        unsafe void SetSteelAISC(MatSteelAISC material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            material.fy40 = m_avmMaterial->GetFy40() * stressCoeff;
            material.fu40 = m_avmMaterial->GetFu40() * stressCoeff;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Only fy and fu are copied for this code. There are no 40-variants and no partial
        /// factors.
        /// </summary>
        unsafe void SetSteelCISC(MatSteelCISC material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetSteelAUS(MatSteelAUS material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            material.PhiOMFu = 1.3;
            material.PhiOMFy = 1.3;
            GC.KeepAlive(this);
        }
        unsafe void SetSteelRUS(MatSteelRUS material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            material.GammaM = 1.03;
            GC.KeepAlive(this);
        }
        unsafe void SetSteelHKG(MatSteelHKG material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            double GAMA_M0 = 1.25;
            material.GammaOVfu = GAMA_M0;
            material.GammaOVfy = GAMA_M0;
            GC.KeepAlive(this);
        }
        unsafe void SetSteelCHN(MatSteelCHN material)
        {
            material.fy = m_avmMaterial->GetFy() * stressCoeff;
            material.fu = m_avmMaterial->GetFu() * stressCoeff;
            material.PhiOMFu = 1.1;
            material.PhiOMFy = 1.1;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Every concrete setter takes the same GetFc value, scaled by stressCoeff. They differ
        /// only in the target field: Fck here, Fcc for ACI, CAN and AUS, and Fcu for HKG.
        /// </summary>
        unsafe void SetConcreteEc2(MatConcreteEc2 material)
        {
            material.Fck = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteIND(MatConcreteIND material)
        {
            material.Fck = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteSIA(MatConcreteSIA material)
        {
            material.Fck = m_avmMaterial->GetFc() * stressCoeff;
            material.CalculateDependentValues = true; // alway calculate depended values
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteACI(MatConcreteACI material)
        {
            material.Fcc = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteCAN(MatConcreteCAN material)
        {
            material.Fcc = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteAUS(MatConcreteAUS material)
        {
            material.Fcc = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteRUS(MatConcreteRUS material)
        {
            material.Fck = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteCHN(MatConcreteCHN material)
        {
            material.Fck = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        unsafe void SetConcreteHKG(MatConcreteHKG material)
        {
            material.Fcu = m_avmMaterial->GetFc() * stressCoeff;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Calls Dispose(true) and then suppresses finalization, so a finalizer does not repeat the
        /// release after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ReleaseResources runs only when disposing is true. A call with false releases nothing
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
    }

    /// <summary>
    /// Turns an AxisVM material pointer into an open-model material. It passes along the model and
    /// country code that it stores in its constructor.
    /// </summary>
    internal class MaterialProvider : IMaterialProvider
    {
        ModelBIM m_modelBIM;
        ConversionTable m_conversionTable;
        SyneLin.OpenModel.CountryCode m_countryCode;

        public MaterialProvider(ModelBIM modelBIM, ConversionTable conversionTable, SyneLin.OpenModel.CountryCode countryCode)
        {
            m_modelBIM = modelBIM;
            m_conversionTable = conversionTable;
            m_countryCode = countryCode;
        }

        unsafe Material CreateMaterialGeneral(IAxisVMMaterial *avmMaterial, int ideaID)
        {
            // A fresh factory is built for each material and disposed as soon as the material is
            // returned, so factory-held resources never outlive a single conversion.
            using (var factory = new MaterialAxisFactory(m_modelBIM, avmMaterial, m_countryCode))
            {
                return factory.CreateMaterialGeneral(ideaID);
            }
        }

        unsafe Material CreateMaterialSteel(IAxisVMMaterial *avmMaterial, int ideaID)
        {
            using (var factory = new MaterialAxisFactory(m_modelBIM, avmMaterial, m_countryCode))
            {
                return factory.CreateMaterialSteel(ideaID);
            }
        }

        unsafe Material CreateMaterialConcrete(IAxisVMMaterial *avmMaterial, int ideaID)
        {
            using (var factory = new MaterialAxisFactory(m_modelBIM, avmMaterial, m_countryCode))
            {
                return factory.CreateMaterialConcrete(ideaID);
            }
        }
    } 
}
