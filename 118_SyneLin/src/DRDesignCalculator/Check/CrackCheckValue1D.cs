/*
 * Computes a one-dimensional crack-width check value for a member part from short-term and
 * long-term 1D and 2D analysis results, tension-stiffening data and reinforcement properties. The
 * lazily built reader maps tell the base class which result and data components to fetch, and
 * GetValue then reads them back by name through ReadValue. GetValue fills the values dictionary
 * with every intermediate quantity, picks a stiffening model, and runs one of the two private
 * calculators once for the total results and once for the long-term results. Their outcomes are
 * then merged into one representative crack width that is returned.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Additional;
using SyneLin.DRDesignCalculator.Result;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// The two limit values given to the constructor are kept across serialization, while the
    /// reader maps below are not serialized and are rebuilt on first use after deserialization,
    /// because a non-serialized field comes back null and each getter tests for null.
    /// </summary>
    [Serializable]
    public class CrackCheckValue1D : CheckValue1D2
	{
        /// <summary>
        /// Short-term limit; it is passed as the divisor of the final ratio and stored as the
        /// governing condition when the short-term result wins.
        /// </summary>
        private double valuest;
        /// <summary>
        /// Long-term limit; it is used for the long-term pass only when the model type is LongTerm,
        /// otherwise the short-term limit is used there too.
        /// </summary>
        private double valuelt;
        #region READERS

        /// <summary>
        /// Each reader map is keyed by a result name and gives a result or data type together with
        /// an integer that ReadValue uses with that type.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> resultElement2DTuples;
        [NonSerialized]
        private IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> resultElement1DTuples;
        [NonSerialized]
        private IDictionary<string, Tuple<DataType, int>> dataElement1DTuples;
		[NonSerialized]
		private IEnumerable<string> commonValues;

        /// <summary>
        /// Condition readers stay empty for this check, but a non-null dictionary is still handed
        /// out.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> resultElement2DCondTuples;
        #endregion READERS

        public CrackCheckValue1D(string name, DRDResultModelSLS.ModelType modelType, double valuest, double valuelt) : base(name, modelType)
        {
            this.valuest = valuest;
            this.valuelt = valuelt;
        }


        /// <summary>
        /// Lazily builds and caches the three 2D strain readers, so each call after the first
        /// returns the same instance.
        /// </summary>
        public override IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> GetValueReaders2D()
        {
            if (resultElement2DTuples == null)
            {
                resultElement2DTuples = new Dictionary<string, Tuple<ResultElement2DReader.ResultType, int>>();
                resultElement2DTuples.Add(CrackCheckResult.NameStrainT1, new Tuple<ResultElement2DReader.ResultType, int>(ResultElement2DReader.ResultType.Strains, 5));
                resultElement2DTuples.Add(CrackCheckResult.NameStrainT2, new Tuple<ResultElement2DReader.ResultType, int>(ResultElement2DReader.ResultType.Strains, 6));
                resultElement2DTuples.Add(CrackCheckResult.NameStrainT3, new Tuple<ResultElement2DReader.ResultType, int>(ResultElement2DReader.ResultType.Strains, 7));
            }
            return resultElement2DTuples;
        }
        /// <summary>
        /// Lazily builds the 1D readers for mean strain and stress, both taken with component 0 of
        /// their result type.
        /// </summary>
        public override IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> GetValueReaders1D()
        {
            if (resultElement1DTuples == null)
            {
                resultElement1DTuples = new Dictionary<string, Tuple<ResultElement1DReader.ResultType, int>>();
                resultElement1DTuples.Add(CrackCheckResult.NameStrainM, new Tuple<ResultElement1DReader.ResultType, int>(ResultElement1DReader.ResultType.Strains, 0));
                resultElement1DTuples.Add(CrackCheckResult.NameStressM, new Tuple<ResultElement1DReader.ResultType, int>(ResultElement1DReader.ResultType.Stresses, 0));
            }
            return resultElement1DTuples;
        }
        /// <summary>
        /// Lazily builds the tension-stiffening data readers; GetValue reads the absolute
        /// stiffening value, the used-model value and the model number through this map.
        /// </summary>
        public override IDictionary<string, Tuple<DataType, int>> GetDataValueReaders1D()
        {
            if (dataElement1DTuples == null)
            {
                dataElement1DTuples = new Dictionary<string, Tuple<DataType, int>>();
                dataElement1DTuples.Add(CrackCheckResult.NameAbsTensStiff, new Tuple<DataType, int>(DataType.TensionStiffening, 7));
                dataElement1DTuples.Add(CrackCheckResult.NameStiffUsedModel, new Tuple<DataType, int>(DataType.TensionStiffening, 9));
                dataElement1DTuples.Add(CrackCheckResult.NameStiffModel, new Tuple<DataType, int>(DataType.TensionStiffening, 10));
            }
            return dataElement1DTuples;
        }
        /// <summary>
        /// Only the steel ratio name is reported as a common value, and the list is built once and
        /// cached.
        /// </summary>
        public override IEnumerable<string> ValuesCommon()
        {
            if (commonValues == null)
            {
                var list = new List<string>();
                list.Add(CrackCheckResult.NameSteelRatio);
                commonValues = list;
            }
			return commonValues;
        }

        /// <summary>
        /// Always returns an empty, cached map, since no 2D condition values are needed here.
        /// </summary>
        public override IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> GetConditionValueReaders()
        {
            if (resultElement2DCondTuples == null)
            {
                resultElement2DCondTuples = new Dictionary<string, Tuple<ResultElement2DReader.ResultType, int>>();
            }
            return resultElement2DCondTuples;
        }
        /// <summary>
        /// Builds a new set on each call from the base extreme names plus the short-term and
        /// long-term result names written by GetValue; the set drops any name the base already
        /// lists.
        /// </summary>
        public override IEnumerable<string> GetExtremeValues()
        {
            HashSet<string> hashSet = new HashSet<string>(base.ValuesExtreme());
            hashSet.Add(CrackCheckResult.NameAbsTensStiff);
            hashSet.Add(CrackCheckResult.NameSigmaCR);
            hashSet.Add(CrackCheckResult.NameSigmaCRFin);
            hashSet.Add(CrackCheckResult.NameStrainM);
            hashSet.Add(CrackCheckResult.NameSigmaCRUsrd);
            hashSet.Add(CrackCheckResult.NameMeanCrackSpacing);
            hashSet.Add(CrackCheckResult.NameWkInf);
            hashSet.Add(CrackCheckResult.NameLTSigmaCR);
            hashSet.Add(CrackCheckResult.NameLTSigmaCRFin);
            hashSet.Add(CrackCheckResult.NameStrainMLt);
            hashSet.Add(CrackCheckResult.NameLTSigmaCRUsrd);
            hashSet.Add(CrackCheckResult.NameMeanCrackSpacingLt);
            hashSet.Add(CrackCheckResult.NameWkInfLt);
            return hashSet;
        }
        /// <summary>
        /// Returns the representative crack width, or NaN when no reinforcement is given or when
        /// neither pass succeeds. The values dictionary must already hold NameSteelRatio, NameCs
        /// and NameAlphaR through addValues, and NameAngleS when the final calculator runs, since
        /// it otherwise contains only keys added here. Any key in addValues that this method later
        /// adds with Add raises a duplicate-key exception.
        /// </summary>
        public override double GetValue(IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultElement1DTotal, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultElement2DTotal, IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultElement1DLongTerm
            , IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultElement2DLongTerm
			, IDictionary<DataType, DataElement1D> dataElement1D, MemberPart2D part, IReinforcement2D reinforcement, IDRModel2D model, DRCalcCase calcCase
			, IDictionary<string, double> addValues)
        {
			// Recreated on every call, so the intermediate values from an earlier element never
			// leak into this one.
			values = new Dictionary<string, double>();
			if (addValues != null)
			{
				foreach(var ad in addValues)
				{
                    var tmp = ad;
					values.Add(tmp.Key, tmp.Value);
				}
			}
			double width = GetMaterialValue(part.Material as IMatConcreteCheck, CrackCheckResult.NameWidth);
            values.Add(CrackCheckResult.NameWidth, width);
            // Without reinforcement only the width, a used model of 0 and the crack condition code
            // -10 are recorded.
            if (reinforcement == null)
            {
				values.Add(CrackCheckResult.NameUsedStiffModel, 0);
				values.Add(CrackCheckResult.NameCrackAngle, -10);
				return double.NaN;
			}
			double s = GetMaterialValue(part.Material as IMatConcreteCheck, CrackCheckResult.NameThickness);
            values.Add(CrackCheckResult.NameHeight, s);
            double frtm = ReadValue(CrackCheckResult.NameAbsTensStiff, dataElement1D, GetDataValueReaders1D());
            values.Add(CrackCheckResult.NameAbsTensStiff,frtm);
			double roOrEta = GetReinforcementValue(reinforcement, CrackCheckResult.DNameRo);
			values.Add(CrackCheckResult.DNameRo, roOrEta);
			// The value stored under the steel ratio name is passed where the calculators take the
			// angle offset b.
			double coverThickness = values[CrackCheckResult.NameSteelRatio];
            double cs = values[CrackCheckResult.NameCs];
            // A zero NameAlphaR (within 1e-9) turns off the strain offset subtracted in
            // GetCrackCheckValue1D.
            bool flag = !(Math.Abs(values[CrackCheckResult.NameAlphaR]) < 1E-09);
            
			double wk1St = 0.0;
			double wk1Lt = 0.0;
			double crackUsed = double.NaN;
            double wkMaxSt = double.NaN, wkMaxLt = double.NaN;
			bool stStN = false, ltSt = false;
            // The stiffening model arrives as a number in the data record and is cast to the enum.
            // When it is Undefined and a nonzero tension dimension is supplied, the reinforcement
            // chooses the model from the used-model data value.
            StiffeningModel stiff = (StiffeningModel)(int)ReadValue(CrackCheckResult.NameStiffModel, dataElement1D, GetDataValueReaders1D());
			values.Add(CrackCheckResult.NameStiffModel, (int)stiff);
			if (stiff == StiffeningModel.Undefined && values.ContainsKey(CrackCheckResult.NameTensionDimension) && !(Math.Abs(values[CrackCheckResult.NameTensionDimension]) < 1E-09))
			{
                double uD = ReadValue(CrackCheckResult.NameStiffUsedModel, dataElement1D, GetDataValueReaders1D());
				stiff = reinforcement.TensionStiffeningModel(uD);
			}
			// tensionLength becomes 2 only when NameTensionLength equals 1.0 within 1e-10; a
			// missing key or any other value gives 1.
			int tensionLength = 1;
            if (values.ContainsKey(CrackCheckResult.NameTensionLength))
            {
				tensionLength = Math.Abs((values[CrackCheckResult.NameTensionLength] - 1.0)) <= 1E-10 ? 2 : 1;
            }
			bool stNull = true;
			int refK = 0;
            // Undefined disables both calculations. Weighted_K1 and Texture_K3 take refK from
            // tensionLength, and Constant_K2 forces 2. Any value not listed keeps refK 0 with the
            // calculation still enabled.
            switch (stiff)
            {
				case StiffeningModel.Undefined:
					{
						stNull = false;
						break;
					}
				case StiffeningModel.Weighted_K1:
					{
						refK = tensionLength;
						break;
					}
				case StiffeningModel.Constant_K2:
					{
						refK = 2;
						break;
					}
				case StiffeningModel.Texture_K3:
					{
						refK = tensionLength;
						break;
					}
            }
			if (stNull)
			{
                values.Add(CrackCheckResult.NameUsedStiffModel, refK);
            }
			else
			{
                // The disabled case records model 0 and angle code 0 instead of running a
                // calculator.
                values.Add(CrackCheckResult.NameUsedStiffModel, 0.0);
                values.Add(CrackCheckResult.NameCrackAngle, 0.0);
			}
            // An existing NameWkt value is reused as the crack angle; otherwise it stays NaN and
            // the calculator reads it from the 2D results and writes it back.
            if (stNull && resultElement1DTotal != null && resultElement2DTotal != null)
            {
                double wkT = double.NaN;
				if (values.ContainsKey(CrackCheckResult.NameWkt))
				{
					wkT = values[CrackCheckResult.NameWkt];
				}
				// refK 2 selects the stress-based final calculator and any other refK the
				// strain-based one.
				if (refK != 2)
				{
					// Arguments map by position: width becomes s, thickness y, frtm cc, ro cv1,
					// the steel-ratio value b, valuest fctm and cs taro. So the value stored as
					// SigmaCR is the strain offset and SigmaCRFin is the spacing factor.
					// MeanCrackSpacing is the angle-corrected width, and WkInf is that width
					// divided by valuest.
					stStN = GetCrackCheckValue1D(resultElement1DTotal, resultElement2DTotal, width, s, frtm, roOrEta, coverThickness, valuest, cs, flag,
						out double fccs, out double epss2, out double steelRatio01, out double steelRatio02, out double a03St, ref wkT, out wk1St, out wkMaxSt, out crackUsed);

                    values.Add(CrackCheckResult.NamePhiPrime, fccs);
                    values.Add(CrackCheckResult.NameValueSt, valuest);
                    values.Add(CrackCheckResult.NameSigmaCR, epss2);
                    values.Add(CrackCheckResult.NameSigmaCRFin, steelRatio01);
                    values.Add(CrackCheckResult.NameStrainM, steelRatio02);
                    values.Add(CrackCheckResult.NameSigmaCRUsrd, a03St);
                    values[CrackCheckResult.NameWkt] = wkT;
                    values.Add(CrackCheckResult.NameMeanCrackSpacing, wk1St);
                    values.Add(CrackCheckResult.NameWkInf, wkMaxSt);
                    values.Add(CrackCheckResult.NameCrackAngle, crackUsed);
                }
				else
				{
                    // Here the output named sigmaS is the steel stress, stored under NameEpsSt,
                    // and the last output is the diagram strain limit, stored under NameAlphaR6.
                    stStN = GetCrackCheckValue1DFinal(resultElement1DTotal, resultElement2DTotal, reinforcement, model, calcCase, stiff
                        , width, s, frtm, roOrEta, coverThickness, valuest, values[CrackCheckResult.NameAngleS], out double fccs, out double steelRatio02, out double a03St
						, out double epsSy, out double sigmaS, out double roP, ref wkT, out wk1St, out wkMaxSt, out crackUsed, out double phiAlpha6);

                    values.Add(CrackCheckResult.NamePhiPrime, fccs);
                    values.Add(CrackCheckResult.NameValueSt, valuest);
                    values.Add(CrackCheckResult.NameEpsSy, epsSy);
                    values.Add(CrackCheckResult.NameEpsSt, sigmaS);
                    values.Add(CrackCheckResult.NameSx, roP);
                    values.Add(CrackCheckResult.NameStrainM, steelRatio02);
                    values.Add(CrackCheckResult.NameSigmaCRUsrd, a03St);
                    values[CrackCheckResult.NameWkt] = wkT;
                    values.Add(CrackCheckResult.NameMeanCrackSpacing, wk1St);
                    values.Add(CrackCheckResult.NameWkInf, wkMaxSt);
                    values.Add(CrackCheckResult.NameCrackAngle, crackUsed);
                    values.Add(CrackCheckResult.NameAlphaR6, phiAlpha6);
                }
            }
            // The long-term pass mirrors the short-term one but reuses NameTensionLtLenght as its
            // angle and writes long-term keys. NameValueLt always records valuelt, even when
            // valuest was the limit actually used.
            if (stNull && resultElement1DLongTerm != null && resultElement2DLongTerm != null)
            {
                double tLen = double.NaN;
                if (values.ContainsKey(CrackCheckResult.NameTensionLtLenght))
                    tLen = values[CrackCheckResult.NameTensionLtLenght];

                if (refK != 2)
                {
					ltSt = GetCrackCheckValue1D(resultElement1DLongTerm, resultElement2DLongTerm, width, s, frtm, roOrEta, coverThickness, (base.ModelType == DRDResultModelSLS.ModelType.LongTerm ? valuelt : valuest), cs, flag,
						out double fccs, out double epss2, out double steelRatio01, out double steelRatio02, out double a03St, ref tLen, out wk1Lt, out wkMaxLt, out crackUsed);

                    values.Add(CrackCheckResult.NamePhiLT, fccs);
                    values.Add(CrackCheckResult.NameValueLt, valuelt);
                    values.Add(CrackCheckResult.NameLTSigmaCR, epss2);
                    values.Add(CrackCheckResult.NameLTSigmaCRFin, steelRatio01);
                    values.Add(CrackCheckResult.NameStrainMLt, steelRatio02);
                    values.Add(CrackCheckResult.NameLTSigmaCRUsrd, a03St);
                    values[CrackCheckResult.NameTensionLtLenght] = tLen;
                    values.Add(CrackCheckResult.NameMeanCrackSpacingLt, wk1Lt);
                    values.Add(CrackCheckResult.NameWkInfLt, wkMaxLt);
                    values.Add(CrackCheckResult.NameCrackAngleLt, crackUsed);
                }
				else
				{
                    ltSt = GetCrackCheckValue1DFinal(resultElement1DLongTerm, resultElement2DLongTerm, reinforcement, model, calcCase, stiff
                        , width, s, frtm, roOrEta, coverThickness, base.ModelType == DRDResultModelSLS.ModelType.LongTerm ? valuelt : valuest, values[CrackCheckResult.NameAngleS], out double fccs, out double steelRatio02, out double a03St
						, out double epsSy, out double sigmaS, out double roP, ref tLen, out wk1Lt, out wkMaxLt, out crackUsed, out double phiAlpha6);

                    values.Add(CrackCheckResult.NamePhiLT, fccs);
                    values.Add(CrackCheckResult.NameValueLt, valuelt);
                    values.Add(CrackCheckResult.NameLTEpsSy, epsSy);
                    values.Add(CrackCheckResult.NameLTEpsSt, sigmaS);
                    values.Add(CrackCheckResult.NameLTSx, roP);
                    values.Add(CrackCheckResult.NameStrainMLt, steelRatio02);
                    values.Add(CrackCheckResult.NameLTSigmaCRUsrd, a03St);
                    values[CrackCheckResult.NameTensionLtLenght] = tLen;
                    values.Add(CrackCheckResult.NameMeanCrackSpacingLt, wk1Lt);
                    values.Add(CrackCheckResult.NameWkInfLt, wkMaxLt);
                    values.Add(CrackCheckResult.NameCrackAngleLt, crackUsed);
                    values.Add(CrackCheckResult.NameLTAlphaR6, phiAlpha6);
                }
			}
            // Merging rule: when both passes succeed, the larger ratio wins and a tie goes to
            // short-term. When only one succeeds, it is used. When neither succeeds, the returned
            // width stays NaN and the pass with the smaller corrected width supplies the condition
            // and spacing. For example, wk1St 0.2 and wk1Lt 0.3 give short-term values.
            var wkUsed = double.NaN;
            double wkUsedLt = double.NaN;
            double mDiameterUsed = double.NaN;
            if (ltSt && stStN)
            {
				if (wkMaxLt > wkMaxSt)
				{
					wkUsed = wkMaxLt;
					wkUsedLt = valuelt;
                    mDiameterUsed = wk1Lt;
                }
                else
                {
                    wkUsed = wkMaxSt;
                    wkUsedLt = valuest;
                    mDiameterUsed = wk1St;
                }
            }
            else if (ltSt)
            {
                wkUsed = wkMaxLt;
                wkUsedLt = valuelt;
                mDiameterUsed = wk1Lt;
            }
            else if (stStN)
            {
                wkUsed = wkMaxSt;
                wkUsedLt = valuest;
                mDiameterUsed = wk1St;
            }
			else if (wk1Lt > wk1St)
			{
				wkUsedLt = valuest;
				mDiameterUsed = wk1St;
            }
			else
			{
				wkUsedLt = valuelt;
				mDiameterUsed = wk1Lt;
            }
            // The limit of the governing pass is stored as the actual crack condition, and the
            // returned value is its width-to-limit ratio.
            values.Add(CrackCheckResult.NameActualCrackCondition, wkUsedLt);
            values.Add(CrackCheckResult.NameMeanCrackSpacing1, mDiameterUsed);
            values.Add(CrackCheckResult.NameCrackWidthRepresentative, wkUsed);
            return wkUsed;
        }

        /// <summary>
        /// Cosine of 80 degrees, about 0.1736; the angle test rejects cracks whose direction lies
        /// within 10 degrees of the offset b or of b plus pi.
        /// </summary>
        [NonSerialized]
        private static double MinimalPhiAngle = Math.Cos(80.0 * Math.PI / 180.0);
        /// <summary>
        /// Strain-based calculator: the offset is num = taro*s/(2y), and the spacing factor epsss2
        /// = taro*cv1*(1-cc)/(4cc), because s cancels. The width is wk1 = (epsss1-num)*epsss2, and
        /// the corrected width a_1 = wk1/|sin(phi_-b)|. The result code is -2 for negative strain,
        /// -3 for strain not above the offset, -4 for a flat angle and 1 on success. Example: taro
        /// 0.4, s 2, y 4, cv1 10, cc 0.5 and strain 0.3 give num 0.1, epsss2 1.0 and wk1 0.2. With
        /// phi_-b = pi/2 and fctm 0.4, a_1 is 0.2 and the ratio is 0.5.
        /// </summary>
        private bool GetCrackCheckValue1D(IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultsElement1D, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> ristCombi
            , double s, double y, double cc, double cv1, double b, double fctm, double taro, bool nDef, out double phiPrime, out double num, out double epsss2, out double epsss1, out double wk1, ref double phi_, out double a_1, out double steelRatio2, out double crackAngleUsed)
        {
            steelRatio2 = Double.NaN;
            crackAngleUsed = 0.0;
            num = Double.NaN;
            epsss2 = Double.NaN;
            wk1 = Double.NaN;
            a_1 = 0.0;
            phiPrime = ReadValue(CrackCheckResult.NamePhiPrime, ristCombi, ValueReaders2D);
            epsss1 = ReadValue(CrackCheckResult.NameStrainM, resultsElement1D, GetValueReaders1D());
            if (epsss1 < 0)
            {
                crackAngleUsed = -2.0;
                return false;
            }
            num = nDef ? taro * s / (2.0 * y) : 0.0;
            if (epsss1 <= num)
            {
                crackAngleUsed = -3;
                return false;
            }
            epsss2 = taro * cv1 * s * (1.0 - cc) / (4.0 * s * cc);
            wk1 = (epsss1 - num) * epsss2;
            // A NaN angle means the caller had none, so it is read from the 2D results and passed
            // back through the ref parameter.
            if (Double.IsNaN(phi_))
            {
                phi_ = ReadValue(CrackCheckResult.NameWkt, ristCombi, ValueReaders2D);
            }
            // Because cos(x - pi/2) equals sin(x), this measures the sine of the angle between
            // phi_ and b.
            double cos = Math.Abs(Math.Cos(phi_ - 1.5707963267948966 - b));
            if (cos < MinimalPhiAngle)
            {
                crackAngleUsed = -4.0;
                return false;
            }
            a_1 = wk1 / cos;
            crackAngleUsed = 1.0;

            // Success also needs a non-NaN limit; with a NaN limit the corrected width is kept,
            // but the ratio stays NaN and false is returned.
            if (!Double.IsNaN(fctm))
            {
                steelRatio2 = a_1 / fctm;
                return true;
            }
            return false;
        }
		/// <summary>
		/// Stress-based calculator used when refK is 2. It reads the steel stress, looks up yield
		/// and limit strains in the first reinforcement diagram of the calculation case that has
		/// the reinforcement's material, and falls back to the default yield strain when the stress
		/// lookup gives NaN. Its spacing factor roP then replaces the strain-based factor.
		/// </summary>
		private bool GetCrackCheckValue1DFinal(IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultsElement1D, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> ristCombi, IReinforcement2D reinforcement,
			IDRModel2D model, DRCalcCase calcCase, StiffeningModel stM,
			double s, double y, double cc, double cv1, double b, double fctm, double rou, out double phiPrime, out double epsss1, out double wk1,
			out double epsSy, out double sigmaS, out double roP, ref double phi_, out double a_1, out double steelRatio2, out double crackAngleUsed, out double epsSt)
		{
			steelRatio2 = Double.NaN;
			crackAngleUsed = 0.0;
            epsSy = Double.NaN;
            sigmaS = Double.NaN;
            roP = Double.NaN;
            wk1 = Double.NaN;
            a_1 = 0.0;
            epsSt = Double.NaN;

            phiPrime = ReadValue(CrackCheckResult.NamePhiPrime, ristCombi, ValueReaders2D);
            epsss1 = ReadValue(CrackCheckResult.NameStrainM, resultsElement1D, GetValueReaders1D());
            if (epsss1 < 0)
            {
                crackAngleUsed = -2.0;
                return false;
            }
            double fi = GetMaterialValue(reinforcement.Material as IMatReinforcementCheck, CrackCheckResult.NameReductionFactor);
            sigmaS = ReadValue(CrackCheckResult.NameStressM, resultsElement1D, GetValueReaders1D());

            var reinfDiagram = calcCase.MaterialDiagrams.OfType<IMaterialDiagramReinfSteel>().FirstOrDefault(x => x.Material == reinforcement.Material);
            epsSy = GetDiagramValue(reinfDiagram, CrackCheckResult.NameEpsSyStress, (object)sigmaS);
            if (Double.IsNaN(epsSy))
            {
                epsSy = GetDiagramValue(reinfDiagram, CrackCheckResult.NameEpsSyDefault, null);
            }
            epsSt = GetDiagramValue(reinfDiagram, CrackCheckResult.NameEpsStLimit, null);

            // With an effective area of 2s and knI equal to s, the ratio knI/realAEff is always
            // 0.5.
            double realAEff = 2.0 * s;
            double knI = s;
            // When the stress equals the reduction factor and the model is not Constant_K2, roP =
            // sigmaS*cv1/(8s); for example 200*10/(8*0.5) gives 500.
            if ((stM != StiffeningModel.Constant_K2) && Math.Abs(sigmaS - fi) <= 1e-10)
            {
                roP = sigmaS * cv1 / (4.0 * realAEff);
            }
            else
            {
                // When the stress equals the limit strain, roP = (epsSt - 0.5*fi)*cv1/(2s); for
                // example epsSt 300, fi 200, cv1 10 and s 0.5 give 2000. If neither match holds,
                // roP stays NaN and so do wk1, a_1 and the ratio.
                if (Math.Abs(sigmaS - epsSt) <= 1e-10)
                {
                    roP = 2.0 * ((epsSt + ((knI / realAEff) - 1.0) * fi) * cv1) / (4.0 * knI);
                }
                else
                {
                    crackAngleUsed = -3.0;
                }
            }
            // A half factor above the value passed as rou sets code -3 but does not stop the
            // calculation.
            if (roP / 2.0 > rou)
                crackAngleUsed = -3.0;
            
            // The mean strain is multiplied by the factor as is, with no offset subtracted as in
            // the strain-based calculator.
            wk1 = roP * epsss1;

            if (Double.IsNaN(phi_))
            {
                phi_ = ReadValue(CrackCheckResult.NameWkt, ristCombi, ValueReaders2D);
            }
            // Same angle test as the strain-based calculator; a passing angle sets code 1 and
            // overwrites any -3 set above.
            double cos = Math.Abs(Math.Cos(phi_ - 1.5707963267948966 - b));
            if (cos < MinimalPhiAngle)
            {
                crackAngleUsed = -4.0;
                return false;
            }
            a_1 = wk1 / cos;
            crackAngleUsed = 1.0;

            if (!Double.IsNaN(fctm))
            {
                steelRatio2 = a_1 / fctm;
                return true;
            }
            return false;
		}
	}
}
