/*
 * Holds what is needed to turn AxisVM cross-sections into open-model cross-sections. This includes
 * the target model, the shared conversion table, the country code, a factory for standard shapes,
 * a service for general shapes and a storage used to look up names. The constructor only stores
 * these references, and the name check asks the storage.
 */
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using AxisVM;
using System.Security;
using CI.Geometry2D;
using AxisVMToIOMLib;
using PrideZa.Plugin;

namespace AxisVMToIOMLib
{
    internal class AxisCssToIdeaCssConverter
    {
        ConversionTable m_ConversionTable;
        SyneLin.OpenModel.CountryCode m_CountryCode;
        ModelBIM m_ModelBIM;
        ICrossSectionParameterFactory m_crossSectionFactory;
        IGeneralCrossSectionService m_generalCrossSectionService;
        SyneLin.MprlModel.IStorage m_storage;
                

        /// <summary>
        /// Every argument is kept as given, with no null checks and no copies, so the converter
        /// works on the caller's live objects.
        /// </summary>
        public AxisCssToIdeaCssConverter(ModelBIM modelBIM, ConversionTable conversionTable, SyneLin.OpenModel.CountryCode countryCode, ICrossSectionParameterFactory cspf, IGeneralCrossSectionService generalCssService,
            SyneLin.MprlModel.IStorage storage)
        {
            m_ModelBIM = modelBIM;
            m_ConversionTable = conversionTable;
            m_CountryCode = countryCode;
            m_crossSectionFactory = cspf;
            m_generalCrossSectionService = generalCssService;
            m_storage = storage;
        }
        private bool IsUniqueName(string cssName)
        {
            SyneLin.MprlModel.IMprlElementResultList elements;

            // The search uses an empty filter plus the name and the "AxisVM" tag. The result
            // depends only on whether a list object comes back, not on how many elements it holds.
            elements = m_storage.SearchElement(new SyneLin.MprlModel.MprlFilter(), cssName, new string[] { "AxisVM" });
            return (elements != null);
        }

    }
}
