/*
 * Converts source steel and concrete material records into code-specific material objects and
 * registers them in an open structural model. CreateIDEAOpenModel must run first: it sets the
 * country code that every material builder switches on and clears the point, cross-section and
 * material caches. Both GetSteelMaterial overloads turn source values or fixed defaults into the
 * units the model uses and pass them to CreateSteelMaterial. Every created material takes its Id
 * from the shared memberCounter. AddNonConformity groups member Ids under the issue message they
 * caused.
 */
using System;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.CADCommon;
using PrideZa.Plugin;
using PrideZa.AdvanceSteel.Utilities;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		private CountryCode countryCode;

		/// <summary>
		/// The key is an issue message and the value lists the Ids of the members that raised it.
		/// </summary>
		private IDictionary<string, IList<Guid>> nonConformity; //collection of messages and member Ids which cause the particular issue

	    /// <summary>
	    /// Shared sequence for material Ids, starting at 1 and incremented once per material built
	    /// by either the concrete or the steel path.
	    /// </summary>
	    private int memberCounter = 1;
        public Dictionary<string, Point3D> myPoint3D = new Dictionary<string, Point3D>();
        private ConversionDictionaryString tableCrossSection;
        private ConversionDictionaryString tableMaterials;
		private readonly IDictionary<string, CSStParameter> csStParameters = new Dictionary<string, CSStParameter>();
		/// <summary>
		/// Keyed by a numeric id, unlike myPoint3D, which is keyed by name; both are emptied by
		/// CreateIDEAOpenModel.
		/// </summary>
		private readonly IDictionary<long,string> pointNames = new Dictionary<long, string>();

		/// <summary>
		/// Builds a concrete material for the current countryCode, fills its elastic and density
		/// values, and adds it to the model's concrete list unless a material with the same Id is
		/// already there.
		/// </summary>
		private MatConcrete CreateConcreteMaterial(SyneLin.OpenModel.OpenModel openSteelModel, ASDataObjects.AstorBase.Material astorMaterialConcrete)
		{
			MatConcrete matConcrete = new MatConcreteEc2();

			// Elastic is scaled by 1e6, so the default 210000 becomes 2.1e+11; the NaN check below
			// only catches a NaN Elastic.
			double matElasticModulus = (astorMaterialConcrete.Elastic ?? 210000) * 1000000;
			// M0 is taken as a mass per cubic millimetre and scaled by 1e9, so 7.85e-6 gives 7850;
			// a null, zero or negative M0 falls back to 7850.
			double density = (astorMaterialConcrete.M0 ?? 0) > 0 ? (astorMaterialConcrete.M0 ?? 0) * 1000000000 : 7850;

			// If countryCode matches no case, the MatConcreteEc2 created above is kept.
			switch (countryCode)
			{
				case CountryCode.ECEN: matConcrete = new MatConcreteEc2(); break;
				case CountryCode.American: matConcrete = new MatConcreteACI(); break;
				case CountryCode.Canada: matConcrete = new MatConcreteCAN(); break;
				case CountryCode.Australia: matConcrete = new MatConcreteAUS(); break;
				case CountryCode.RUS: matConcrete = new MatConcreteRUS(); break;
				case CountryCode.CHN: matConcrete = new MatConcreteEc2(); break;
				case CountryCode.India: matConcrete = new MatConcreteIND(); break;
				case CountryCode.HKG: matConcrete = new MatConcreteHKG(); break;
			}

			if (matConcrete != null)
			{
				matConcrete.Id = memberCounter;
				memberCounter++;
				matConcrete.Name = astorMaterialConcrete.Name;

				// When no table is set, the source material name is kept unchanged.
				if (this.TableMaterials != null)
				{
					matConcrete.Name = AdvanceSteelDataConvertor.MapMember(matConcrete.Name, this.TableMaterials);
				}

				matConcrete.PoissonRatio = 0.3;
				matConcrete.Density = density;
				matConcrete.EModulus = matElasticModulus;
				if (double.IsNaN(matConcrete.EModulus))
				{
					matConcrete.EModulus = 2.1e+11;
				}
				// Dividing by 2.6 equals E/(2(1+ν)) for the fixed Poisson ratio of 0.3, so the
				// default 2.1e+11 gives about 8.08e+10.
				matConcrete.ShearModulus = matConcrete.EModulus / 2.6;

				//Check if there is some material with the same id
				MatConcrete matConcreteDictionaryM = openSteelModel.MatConcrete.Find(x => x.Id == matConcrete.Id);

				if (matConcreteDictionaryM == null)
				{
					openSteelModel.MatConcrete.Add(matConcrete);
				}
				else
				{
					// The existing entry is returned and the newly built object is discarded.
					matConcrete = matConcreteDictionaryM;
				}
			}

			return matConcrete;
		}

		/// <summary>
		/// Used when only a material name is known; the name then goes through the same table
		/// mapping as a source record's name.
		/// </summary>
		private MatSteel GetSteelMaterial(SyneLin.OpenModel.OpenModel openSteelModel, string steelMaterialName)
		{
            // This instance is the result only when countryCode matches none of the cases in
            // CreateSteelMaterial.
            MatSteel matSteel = new MatSteelEc2();
			// These defaults are in the same units as the converted values: E 2.1e+11, fu
			// 4.30e+08, fy 2.75e+08, density 7850, Poisson ratio 0.3.
			matSteel = CreateSteelMaterial(openSteelModel, steelMaterialName, matSteel, 2.1e+11, 4.30E+08, 2.75E+08, 7850,
				0.3);
			return matSteel;
		}

		/// <summary>
		/// Converts a source material record from MPa-style values to Pa by multiplying by 1e6
		/// before building the steel material.
		/// </summary>
		private MatSteel GetSteelMaterial(SyneLin.OpenModel.OpenModel openSteelModel, ASDataObjects.AstorBase.Material astorMaterialICCS)
		{
            MatSteel matSteel = new MatSteelEc2();
			var matElasticModulus = (astorMaterialICCS.Elastic ?? 210000) * 1000000;
			// fu reads FCd when FCd is present, and falls back to 430 MPa when FCd is null.
			var fu = (astorMaterialICCS.FCd.HasValue ? astorMaterialICCS.FCd.Value : 430) * 1000000;
			// fy reads FCt when FCt is present, and falls back to 275 MPa when FCt is null.
			var fy = (astorMaterialICCS.FCt.HasValue ? astorMaterialICCS.FCt.Value : 275) * 1000000;
			// Same density rule as for concrete: positive M0 times 1e9, otherwise 7850.
			var density = (astorMaterialICCS.M0 ?? 0) > 0 ? (astorMaterialICCS.M0 ?? 0) * 1000000000 : 7850;

            matSteel = CreateSteelMaterial(openSteelModel, astorMaterialICCS.Name, matSteel, matElasticModulus, fu, fy, density,
				0.3);
			return matSteel;
		}

        /// <summary>
        /// Picks the steel class for countryCode, sets its strengths, then sets the Id, the mapped
        /// name and the elastic values. It adds the result to the model's steel list or returns an
        /// existing entry with the same Id.
        /// </summary>
        private MatSteel CreateSteelMaterial(SyneLin.OpenModel.OpenModel openSteelModel, string matName, MatSteel matSteel, double matElasticModulus, double fu, double fy, double density, double poissonRatio)
        {
            switch (countryCode)
            {
				case CountryCode.ECEN:
					MatSteelEc2 matSteelEc2 = new MatSteelEc2();
					matSteelEc2.fu = fu;
					matSteelEc2.fy = fy;
					// The Eurocode class also carries the reduced-thickness strengths fu40 and
					// fy40, which are set equal to fu and fy here.
					matSteelEc2.fu40 = fu;
					matSteelEc2.fy40 = fy;
					matSteel = matSteelEc2;
					break;
				case CountryCode.American:
					MatSteelAISC matSteelAISC = new MatSteelAISC();
					matSteelAISC.Fu = fu;
					matSteelAISC.Fy = fy;
					matSteel = matSteelAISC;
					break;
				case CountryCode.Canada:
					MatSteelCISC matSteelCISC = new MatSteelCISC();
					matSteelCISC.Fu = fu;
					matSteelCISC.Fy = fy;
					matSteel = matSteelCISC;
					break;
				case CountryCode.Australia:
					MatSteelAUS matSteelAUS = new MatSteelAUS();
					matSteelAUS.Fu = fu;
					matSteelAUS.Fy = fy;
					matSteel = matSteelAUS;
					break;
				case CountryCode.RUS:
					MatSteelRUS matSteelRUS = new MatSteelRUS();
					matSteelRUS.Fu = fu;
					matSteelRUS.Fy = fy;
					matSteel = matSteelRUS;
					break;
				case CountryCode.CHN:
					MatSteelCHN matSteelCHN = new MatSteelCHN();
					matSteelCHN.Fu = fu;
					matSteelCHN.Fy = fy;
					matSteel = matSteelCHN;
					break;
				case CountryCode.HKG:
					MatSteelHKG matSteelHKG = new MatSteelHKG();
					matSteelHKG.Fu = fu;
					matSteelHKG.Fy = fy;
					matSteel = matSteelHKG;
					break;
				case CountryCode.India:
					MatSteelIND matSteelInd = new MatSteelIND();
					matSteelInd.Fu = fu;
					matSteelInd.Fy = fy;
					matSteel = matSteelInd;
					break;
            }

            matSteel.LoadFromLibrary = true;
            if (matSteel != null)
            {
                matSteel.Id = memberCounter;
				memberCounter++;
                // With a table, the name is replaced on the next step by its mapped value.
                matSteel.Name = matName;

                if (this.TableMaterials != null)
                {
                    matSteel.Name = AdvanceSteelDataConvertor.MapMember(matSteel.Name, this.TableMaterials);
                }
                matSteel.EModulus = matElasticModulus;
                matSteel.Density = density;
                matSteel.PoissonRatio = poissonRatio;
                if (double.IsNaN(matSteel.EModulus))
                {
                    matSteel.EModulus = 2.1e+11;
                }
                // G = E/(2(1+ν)); with E 2.1e+11 and ν 0.3 this is 2.1e+11/2.6, about 8.08e+10,
                // the same value the concrete path gives.
                matSteel.ShearModulus = matSteel.EModulus / (2 * (1 + poissonRatio));
                //If there is already material with the same id, it is used instead of the new one.
                MatSteel matSteelDictionaryM = openSteelModel.MatSteel.Find(x => x.Id == matSteel.Id);
                if (matSteelDictionaryM == null)
                {
                    openSteelModel.MatSteel.Add(matSteel);
                }
                else
                {
                    matSteel = matSteelDictionaryM;
                }
            }
            return matSteel;
        }

		/// <summary>
		/// Records beamId under errorMsg. Nothing is recorded while NonConformity is null, and a
		/// message seen for the first time gets a new list holding just this Id.
		/// </summary>
		private void AddNonConformity(Guid beamId, string errorMsg)
		{
			IList<Guid> selectedobjects;

			if (NonConformity != null)
			{
				// For a known message, the Id is appended to the list already stored under it.
				if (NonConformity.TryGetValue(errorMsg, out selectedobjects))
				{
					if (selectedobjects == null)
					{
						selectedobjects = new List<Guid>();
					}
					selectedobjects.Add(beamId);
				}
				else
				{
					List<Guid> ls = new List<System.Guid>();
					ls.Add(beamId);
					NonConformity.Add(errorMsg, ls);
				}
			}
		}

		public ConversionDictionaryString TableCrossSection { get => tableCrossSection; set => tableCrossSection = value; }
		public ConversionDictionaryString TableMaterials { get => tableMaterials; set => tableMaterials = value; }

		public IDictionary<string, IList<Guid>> NonConformity { get => nonConformity; set => nonConformity = value; }

		public SyneLin.OpenModel.OpenModel CreateIDEAOpenModel(CountryCode countryCode)
		{
			// Stored so that the material builders pick the matching code-specific classes; they
			// read this field rather than the model's origin settings.
			this.countryCode = countryCode;
			var openModel = new SyneLin.OpenModel.OpenModel();
			
			OriginSettings originSettings = new OriginSettings();
			// The cross-section conversion table is set to AISC_15 whatever the country code is.
			originSettings.CrossSectionConversionTable = CrossSectionConversionTable.AISC_15;
			originSettings.CountryCode = countryCode;
			openModel.OriginSettings = originSettings;
			// The point, point-name, cross-section and material caches are cleared so that a new
			// model does not reuse entries from a previous one.
			this.myPoint3D.Clear();
			this.pointNames.Clear();
			this.csStParameters.Clear();
			this.MaterialCache.Clear();

			return openModel;
		}

		/// <summary>
		/// Adds joints and then members for the given selection, then plates; the plate step is not
		/// given the selection.
		/// </summary>
		public void AddConnectionToOpenModel(SyneLin.OpenModel.OpenModel openStructModel, SelectionDescriptor selection)
		{
			AddJointsToOpenModel(openStructModel, selection);
			AddMembersToOpenModel(openStructModel, selection);
			AddPlatesToOpenModel(openStructModel);
		}
	}

}
