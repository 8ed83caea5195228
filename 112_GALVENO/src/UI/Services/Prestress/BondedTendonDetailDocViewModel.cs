using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.StructModel.Libraries.Prestress;
using System.Xml.Serialization;
using CI.Common;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Loading;
using GALVENO.Services.Prestress;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Datový contex pro dialog
    /// </summary>
    internal class BondedTendonDetailDocViewModel : NotifyPropertyChangedImpl
    {
        #region Members
		private string name;
		private IMatPrestressSteel material;
		private ILoadCase loadCase;
		private Int64 numberOfStrand;
		private double frictionCoefficient;
		private double unintendedAngularChangePerUnit;
		private TendonIndication indication;
		private IStressingProcedureType stressingProcedure;
		private double? durationOfShortTermRelaxation;
		private double? anchorageSetBegin;
		private double? anchorageSetEnd;
		private double? stressDuringCorrectingBegin;
		private double? stressDuringCorrectingEnd;
		private double? durationOfKeepingStress;
		private double? initialStressBegin;
		private double? initialStressEnd;
		private IList<ValueDescriptionPair> stressingProcedureTypeList;
		private double? limitTendonStress;
        private CheckResult resultBeforePrestressing;
        #endregion

        #region Properties

        /// <summary>
        /// Názvy kabelů, pouze pro čtení.
        /// </summary>
        public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Materiál kabelů
		/// </summary>
		public IMatPrestressSteel Material
		{
			get { return material; }
		}

		/// <summary>
		/// Zatěžovací stav kabelů
		/// </summary>
		public ILoadCase LoadCase
		{
			get { return loadCase; }
		}

		/// <summary>
		/// Formátované jméno ZS.
        /// </summary>
		public string LoadCaseName
		{
			// A missing load case shows as empty text, so the dialog binding never receives null.
			get { return loadCase != null ? loadCase.Name : string.Empty; }
		}

		/// <summary>
		/// Počet lan v kabelu
		/// </summary>
		public Int64 NumberOfStrand
		{
			get { return numberOfStrand; }
		}

		/// <summary>
		/// Koeficient tření
		/// </summary>
		public double FrictionCoefficient
		{
			get { return frictionCoefficient; }
		}

		/// <summary>
		/// Neúmyslná změna směru
		/// </summary>
		public double UnintendedAngularChangePerUnit
		{
			get { return unintendedAngularChangePerUnit; }
		}

		/// <summary>
		/// Počáteční zadání kabelu
		/// </summary>
		public TendonIndication Indication
		{
			get { return indication; }
		}

		/// <summary>
		/// Text reprezentující zadání kabelu
		/// </summary>
		public string IndicationText
		{
			get 
			{ 
				switch (indication)
				{
					case TendonIndication.Begin:
						return Properties.Resources.Beginning;
					case TendonIndication.End:
						return Properties.Resources.End;
					case TendonIndication.BothBegin:
						return Properties.Resources.BothBegin;
					case TendonIndication.BothEnd:
						return Properties.Resources.BothEnd;
					default:
						// An indication value not listed above shows as empty text.
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Typ předpínání
		/// </summary>
		public IStressingProcedureType StressingProcedureType
		{
			get { return stressingProcedure; }
		}

        /// <summary>
        /// List of allowed STressingProcTypes in material
        /// </summary>
        public IList<ValueDescriptionPair> StressingProcedureTypeList
        {
            get { return stressingProcedureTypeList; }
        }

		/// <summary>
		/// Text reprezentující Typ předpínání
		/// </summary>
		public string StressingProcedureTypeText
		{
			get 
			{
				// The description is matched by key against the material's list, and a type not in
				// that list shows as empty text.
				ValueDescriptionPair type = StressingProcedureTypeList.FirstOrDefault(pt => pt.Key == stressingProcedure);
				return type != null ? type.Description : string.Empty;
			}
		}

		/// <summary>
		/// Doba trvání relaxace
		/// </summary>
		public double? DurationOfShortTermRelaxation
		{
			get {return durationOfShortTermRelaxation; }
		}

		/// <summary>
		/// Pokles do odhadovaného průsaku z kotvení v místě začátku
		/// </summary>
		public double? AnchorageSetBegin
		{
			// The stored value is kept, but it is hidden as null whenever this side is not
			// stressed. The same gate applies to the other per-side values below.
			get { return IsStressingFromBegin ? anchorageSetBegin : null; }
		}

		/// <summary>
		/// Pokles do odhadovaného průsaku z kotvení v místě konce
		/// </summary>
		public double? AnchorageSetEnd
		{
			get { return IsStressingFromEnd ? anchorageSetEnd : null; }
		}


		/// <summary>
		/// Napětí v tendonu v místě napínacího zařízení během korektury pnutí tendonu na začátku
		/// </summary>
		public double? StressDuringCorrectingBegin
		{
			get { return IsStressingFromBegin ? stressDuringCorrectingBegin : null; }
		}

		/// <summary>
		/// Napětí v tendonu v místě napínacího zařízení během korektury pnutí tendonu na konci
		/// </summary>
		public double? StressDuringCorrectingEnd
		{
			get { return IsStressingFromEnd ? stressDuringCorrectingEnd : null; }
		}

		/// <summary>
		/// Trvání udržování napětí
		/// </summary>
		public double? DurationOfKeepingStress
		{
			// This shows only for procedure type B. The getter needs stressingProcedure to be set.
			get { return IsEnableDurationOfKeepingStress ? durationOfKeepingStress : null; }
		}

		/// <summary>
		/// Napětí v tendonu před přenesením této síly na konstrukci od technologického zatížení na začátku
		/// </summary>
		public double? InitialStressBegin
		{
			get { return IsStressingFromBegin ? initialStressBegin : null; }
		}

		/// <summary>
		/// Napětí v tendonu před přenesením této síly na konstrukci od technologického zatížení na konci
		/// </summary>
		public double? InitialStressEnd
		{
			get { return IsStressingFromEnd ? initialStressEnd : null; }
		}

        /// <summary>
        /// Maximální síla předpjatého strunoocelového kabelu při napínání (56) max(bAkp, bpm)
        /// </summary>
		public double? LimitTendonStress
		{
			get { return limitTendonStress; }
		}

        /// <summary>
        /// Check Result of Losses
        /// </summary>
        public CheckResult ResultBeforePrestressing
        {
            get { return resultBeforePrestressing; }
        }

		public string LimitTendonStressTT
		{
			get
			{
				// The tooltip depends on the material's design standard. Any other material gets
				// no tooltip (null).
				if(material is IMatPrestressSteelECEN)
					return Properties.Resources.LimitTendonStressEc2TT;
				else if (material is GALVENO.StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA)
					return Properties.Resources.LimitTendonStressSIATT;
				else
					return null;
			}
		}
        #endregion

        #region Calculation analysis items
        /// <summary>
        /// Maximálni napětí
        /// </summary>
        public double InitialStress
		{
			get
			{
				// An inactive side or a missing stress counts as 0, so the larger active side
				// wins. For example, begin 1400 and end 1350 give 1400.
				double beginStress = IsStressingFromBegin && InitialStressBegin.HasValue ? InitialStressBegin.Value : 0;
				double endStress = IsStressingFromEnd && InitialStressEnd.HasValue ? InitialStressEnd.Value : 0;
				return Math.Max(beginStress, endStress);
			}
		}

        /// <summary>
        /// Zadání z levého okraje
        /// </summary>
        public bool IsStressingFromBegin
        {
            // Only End excludes the beginning. Begin, BothBegin and BothEnd all stress from the
            // beginning.
            get { return indication != TendonIndication.End; }
        }

        /// <summary>
        /// Zadání z pravého okraje
        /// </summary>
        public bool IsStressingFromEnd
		{
			// Only Begin excludes the end, so both Both* indications make both sides active.
			get { return indication != TendonIndication.Begin; }
		}

		/// <summary>
		/// Začátek kabelu je zadáván výpočtem
		/// </summary>
		public bool IsEnableFromBegin
		{
			get { return IsStressingFromBegin; }
		}

		/// <summary>
		/// Konec kabelu je zadáván výpočtem
		/// </summary>
		public bool IsEnableFromEnd
		{
			get { return IsStressingFromEnd; }
		}

		/// <summary>
		/// zda se zadává trvání udržování napětí v zakotvení
		/// </summary>
		public bool IsEnableDurationOfKeepingStress
		{
			get { return stressingProcedure.Type == ProcedureType.B; }
		}

		/// <summary>
		/// Zda kabel odpovídá požadavkům
		/// </summary>
		public double CheckValue
		{
			get
			{
				// IsCalculated guarantees that LimitTendonStress is greater than 0, so the
				// divisions below never divide by zero.
				if (IsCalculated)
				{
					//Nal[kN] = bAkp max{bAkp ; bpm }
					double valueBegin = Indication != TendonIndication.End ? InitialStressBegin.GetValueOrDefault() / LimitTendonStress.Value : 0;
					double valueEnd = Indication != TendonIndication.Begin ? InitialStressEnd.GetValueOrDefault() / LimitTendonStress.Value : 0;
					return Math.Max(valueBegin,valueEnd);
				}
				else 
					return 0;
			}
		}

		/// <summary>
		/// Výsledek
		/// </summary>
		public CheckResult Result
		{
			get
			{
				if (IsCalculated)
				{
					// The 1e-10 tolerance lets a ratio of exactly 1.0, or one a rounding error
					// above it, still pass.
					if (CheckValue.IsGreater(1.0, 1e-10))
						return  CheckResult.Fail;
					else
						return CheckResult.Pass; 
				}
				// Without a positive limit, the result reports NotDocumented instead of Pass or
				// Fail.
				return CheckResult.NotDocumented;
			}
		}

		/// <summary>
		/// Výpočet proveden
		/// </summary>
		public bool IsCalculated
		{
			// A null limit, or one that is not above 0 (within 1e-10), counts as not calculated.
			get { return LimitTendonStress.HasValue ? LimitTendonStress.Value.IsGreater(0.0, 1e-10) : false; }
		}
        #endregion

        #region Results of tendon's caracteristic values

        /// <summary>
        /// Celková plocha kabelu pro jedno místo zadání
        /// </summary>
        public double Area
		{
			get 
			{
				// Without a material, the area is 0, and so is the derived diameter.
				if (Material == null)
					return 0;
				// This is the area of one strand times the strand count. For example, 150 × 12
				// gives 1800.
				return Material.Area * NumberOfStrand;
			}
		}

		/// <summary>
		/// Průměr kabelu.
        /// </summary>
		public double Diameter
		{
			// Ø = 2 * sqrt(As / π)
			get { return Math.Sqrt(4 * Area / Math.PI); }
		}

		/// <summary>
		/// Průměr kabelu zjištěný z materiálu
		/// </summary>
		public double DiameterFromMaterial
		{
			// Unlike Area, this does not guard against a missing material.
			get { return Material.Diameter; }
		}
        #endregion

		/// <summary>
		/// Konstruktor dat pro dialog
		/// </summary>
		/// <param name="detailVM">spolupracující model dat</param>
		/// <param name="lossesVM">spolupracující model dat</param>
		internal BondedTendonDetailDocViewModel(BondedTendonDetailViewModel detailVM, TendonLossesViewModel lossesVM)
        {
            SetDataFromTendon(detailVM, lossesVM);
        }

        /// <summary>
        /// The values are copied once, so later edits to the source view model do not reach this
        /// dialog.
        /// </summary>
        private void SetDataFromTendon(BondedTendonDetailViewModel bondedTendon, TendonLossesViewModel lossesVM)
        {
			name = bondedTendon.Name;
			material = bondedTendon.Material;
			loadCase = bondedTendon.LoadCase;
			numberOfStrand = bondedTendon.NumberOfStrand;
			frictionCoefficient = bondedTendon.FrictionCoefficient;
			unintendedAngularChangePerUnit = bondedTendon.UnintendedAngularChangePerUnit;
			indication = bondedTendon.Indication;
			stressingProcedure = bondedTendon.StressingProcedureType;
			durationOfShortTermRelaxation = bondedTendon.DurationOfShortTermRelaxation;
			anchorageSetBegin = bondedTendon.AnchorageSetBegin;
			anchorageSetEnd = bondedTendon.AnchorageSetEnd;
			stressDuringCorrectingBegin = bondedTendon.StressDuringCorrectingBegin;
			stressDuringCorrectingEnd = bondedTendon.StressDuringCorrectingEnd;
			// This value is read from the parent's tendon through ITendonCalculationData, not from
			// the detail view model itself.
			durationOfKeepingStress = (bondedTendon.Parent.BondedTendon as ITendonCalculationData).DurationOfKeepingStress;
			stressingProcedureTypeList = bondedTendon.StressingProcedureTypeList;
			initialStressBegin = bondedTendon.InitialStressBegin;
			initialStressEnd = bondedTendon.InitialStressEnd;
            //Losses
            resultBeforePrestressing = CheckResult.NotCalculated;
            // Without losses data, the limit stays null and the result stays NotCalculated, so
            // Result reports NotDocumented.
            if (lossesVM != null)
            {
                limitTendonStress = lossesVM.LimitInitTendonStress;
                resultBeforePrestressing = lossesVM.InitResult;
            }
        }

	}

}
