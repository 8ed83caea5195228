/*
 * Chooses, from the runtime type of an MPRL element, the object a view displays. Cross sections
 * are rebuilt as structural-model sections, and non-bolt materials are rebuilt by the
 * MprlToolsForMaterial2 converter that matches their country code. Bolt assemblies are wrapped in
 * a BoldAssemblyVM together with the storage, and the other recognised kinds are shown unchanged.
 * Each branch puts the result in Element and the source in MprlElement and raises a change for
 * both.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.Fasteners;
using IBoltAssembly = SyneLin.MprlModel.Fasteners.IBoltAssembly;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlModel.SteelStrands;
using SyneLin.MprlService;
using GALVENO;
using CI.Common;

namespace SyneLin.MprlClient.ViewModel
{
    public class ElementVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The type tests run in order and the first match wins, so an element that implements
        /// several of these interfaces takes the earliest branch. An element that matches none
        /// leaves both properties null and raises no change.
        /// </summary>
        public ElementVM(IMprlElement element, IStorage storage)
        {
            IMaterialFactory matFactory;

            if (element is IMprlCrossSection)
            {
                // The section is given a steel material from the ECEN factory whatever the
                // element's own country code is.
                var csf = new CssFactory(null, null);
                matFactory = new MaterialFactoryECEN(); ;
                Element = MprlToolsForCrossSection2.CreateCrossSection(element, matFactory.CreateMatSteel(), csf, false);
				this.MprlElement = element;

				OnPropertyChanged("Element");
                OnPropertyChanged("MprlElement");
            }
            else if (element is IMprlSteelStrandsECEN)
            {
                Element = element;
                this.MprlElement = element;

                OnPropertyChanged("Element");
                OnPropertyChanged("MprlElement");
            }
            else if (element is IMprlSteelStrandsSIA)
            {
                Element = element;
                this.MprlElement = element;

                OnPropertyChanged("Element");
                OnPropertyChanged("MprlElement");
            }
            else if (element is IMprlMaterial)
            {
                object matElem = null;
                var mat = element as IMprlMaterial;
                // This test comes before the country tests, so a bolt material of any country
                // skips conversion and is shown as the raw element.
                if (mat.MaterialType == MaterialType.Bolts)
                {
                    matElem = element;
                }
                else if (mat.CountryCode == CountryCode.ECEN)
                {
                    matFactory = new MaterialFactoryECEN();
					matElem = MprlToolsForMaterial2.CreateMaterialECEN(element, matFactory);
				}
                else if (mat.CountryCode == CountryCode.SIA)
				{                    
                    matFactory = new GALVENO.StructModel.Libraries.Material.SIA.MaterialFactorySIA();
                    matElem = MprlToolsForMaterial2.CreateMaterialSIA(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.American)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.American.MaterialFactoryAmerican();
                    matElem = MprlToolsForMaterial2.CreateAmericanMaterial(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.Canadian)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.Canadian.MaterialFactoryCAN();
                    matElem = MprlToolsForMaterial2.CreateCanadianMaterial(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.GFRP)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.GFRP.MaterialFactoryGFRP();
                    matElem = MprlToolsForMaterial2.CreateMaterialGFRP(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.RUS)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.RUS.MaterialFactoryRUS();
                    matElem = MprlToolsForMaterial2.CreateMaterialRUS(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.CHN)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.CHN.MaterialFactoryCHN();
                    matElem = MprlToolsForMaterial2.CreateMaterialCHN(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.IND)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.IND.MaterialFactoryIND();
                    matElem = MprlToolsForMaterial2.CreateMaterialIND(element, matFactory);
                }
                else if (mat.CountryCode == CountryCode.HKG)
                {
                    matFactory = new GALVENO.StructModel.Libraries.Material.HKG.MaterialFactoryHKG();
                    matElem = MprlToolsForMaterial2.CreateMaterialHKG(element, matFactory);
                }

				// A country code with no branch above leaves matElem null, so Element becomes null
				// while MprlElement still holds the source.
				Element = matElem;
				this.MprlElement = element;
				OnPropertyChanged("Element");
				OnPropertyChanged("MprlElement");
			}
            else if (element is ISteelPlateThickness)
            {
                Element = element;
                this.MprlElement = element;

                OnPropertyChanged("Element");
                OnPropertyChanged("MprlElement");
            }
            else if (element is IMprlFastener)
            {
                // Only bolt assemblies get a view model, because resolving the names of their
                // bolt, grade, nut and washer needs the storage. Other fasteners are shown
                // directly.
                if(element is IBoltAssembly)
                {
                    Element = new BoldAssemblyVM(element as IBoltAssembly, storage);
                }
                else
                {
                    Element = element;
                }
                
                this.MprlElement = element;

                OnPropertyChanged("Element");
                OnPropertyChanged("MprlElement");
            }
        }

        /// <summary>
        /// Element is typed object because it can hold a converted section, a converted material, a
        /// BoldAssemblyVM or the source element itself. Neither setter raises a change, so
        /// assignments made after construction are not announced to bound views.
        /// </summary>
        public object Element { get; set; }
		public IMprlElement MprlElement { get; set; }

	}
}
