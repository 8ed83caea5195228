/*
 * Ranks internal-force extreme records for one chosen extreme type within a window of positions.
 * An instance holds the extreme type and an inclusive position window, both set once by the
 * constructor. IsRelevant uses that window to decide whether a record counts. Compare picks the
 * quantity the type names, negates it for Min types so that a larger compared value ranks higher,
 * and orders two records only when both are relevant. The same logic exists twice, once for
 * IInternalForce1DExtreme and once for CheckCombiInternalForces1D records, while the static
 * ComputeForce returns the raw, unnegated quantity and OpoziteTypeExtreme maps a type to its
 * counterpart.
 */
using GALVENO.Concrete.DataModel;
using GALVENO.Concrete.DataModel.ReinforcedSection.Solution1D.Single;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    /// <summary>
    /// Extreme type class
    /// </summary>
    public class ExtremeTypeBuilder
    {
        /// <summary>
        /// Selects which quantity Compare reads and which relevance rule IsRelevant applies. Only
        /// the constructor writes it, so it is fixed for the life of the instance.
        /// </summary>
        private ExtremeType1D extremeType;
        /// <summary>
        /// Lower bound, inclusive, of the window IsRelevant checks. It is compared against
        /// CodeValueOne for the My and Ny types and against CodeValueTwo for the Mz and Nz types.
        /// Every other type ignores it.
        /// </summary>
        private double posBegin;
        /// <summary>
        /// Upper bound of the same window, also inclusive. With posBegin = 0 and posEnd = 2, a
        /// MaxMy record with CodeValueOne = 2.5 is not relevant, while one at 2.0 is.
        /// </summary>
        private double posEnd;

        /// <summary>
        /// Stores the arguments without any checks. If posBegin exceeds posEnd by more than 1e-10,
        /// no position can pass the window test. The window-based types then accept only records
        /// whose two code values are both -1.
        /// </summary>
        public ExtremeTypeBuilder( ExtremeType1D extremeType, double posBegin, double posEnd)
        {
            this.extremeType = extremeType;
            this.posBegin = posBegin;
            this.posEnd = posEnd;
        }

        /// <summary>
        /// Extreme Type
        /// </summary>
        public ExtremeType1D ExtremeType
        {
            // Read-only; no setter exists, so the type cannot change after construction.
            get { return this.extremeType; }
        }

        /// <summary>
        /// Only for distributed
        /// </summary>
        public double PosBegin
        {
            // Read-only view of the lower bound; IsRelevant reads the field directly rather than
            // this property.
            get { return posBegin; }
        }

        /// <summary>
        /// Only for distributed
        /// </summary>
        public double PosEnd
        {
            get { return posEnd; }
        }

        /// <summary>
        /// Compare extremes
        /// </summary>
        internal int Compare( IInternalForce1DExtreme internal1, IInternalForce1DExtreme internal2)
        {
            // Both records missing: neither ranks above the other, so the result is 0.
            if (internal1 == null)
            {
                if (internal2 == null)
                    return 0;
            }
            // Only the first record is missing. A relevant second record ranks above it (-1),
            // while an irrelevant second record ties with it (0).
            if (internal1 == null)
            {
                if (IsRelevant(internal2))
                    return -1;
                else
                    return 0;
            }
            // Mirror case: a relevant first record ranks above a missing second one (1); an
            // irrelevant one ties (0).
            if (internal2 == null)
            {
                if (IsRelevant(internal1))
                    return 1;
                else
                    return 0;
            }

            // Both values start at 0. A type the switch does not list, such as None, leaves them
            // at 0, so such records always compare equal.
            double value1=0; double value2=0;
            switch (extremeType)
            {
                // Min types are negated so that the smaller raw value becomes the larger compared
                // value. For MinN with N = -50 and N = -30, value1 = 50 and value2 = 30, so
                // Compare returns 1 and the first record ranks higher. MinNy and MinNz read the
                // same N; they differ only in IsRelevant.
                case ExtremeType1D.MinN:
                case ExtremeType1D.MinNy:
                case ExtremeType1D.MinNz:
                    value1 = -internal1.InternalForce.N;
                    value2 = -internal2.InternalForce.N;
                    break;
                 // Max types keep the raw value, so the larger raw value ranks higher: N = 40
                 // against N = 10 returns 1.
                 case ExtremeType1D.MaxN:
                 case ExtremeType1D.MaxNy:
                 case ExtremeType1D.MaxNz:
                    value1 = internal1.InternalForce.N;
                    value2 = internal2.InternalForce.N;
                    break;
                case ExtremeType1D.MinQy:
                    value1 = -internal1.InternalForce.Qy;
                    value2 = -internal2.InternalForce.Qy;
                    break;
                case ExtremeType1D.MaxQy:
                    value1 = internal1.InternalForce.Qy;
                    value2 = internal2.InternalForce.Qy;
                    break;
                case ExtremeType1D.MinQz:
                    value1 = -internal1.InternalForce.Qz;
                    value2 = -internal2.InternalForce.Qz;
                    break;
                case ExtremeType1D.MaxQz:
                    value1 = internal1.InternalForce.Qz;
                    value2 = internal2.InternalForce.Qz;
                    break;
                case ExtremeType1D.MinMx:
                    value1 = -internal1.InternalForce.Mx;
                    value2 = -internal2.InternalForce.Mx;
                    break;
                case ExtremeType1D.MaxMx:
                    value1 = internal1.InternalForce.Mx;
                    value2 = internal2.InternalForce.Mx;
                    break;
                case ExtremeType1D.MinMy:
                    value1 = -internal1.InternalForce.My;
                    value2 = -internal2.InternalForce.My;
                    break;
                case ExtremeType1D.MaxMy:
                    value1 = internal1.InternalForce.My;
                    value2 = internal2.InternalForce.My;
                    break;
                case ExtremeType1D.MinMz:
                    value1 = -internal1.InternalForce.Mz;
                    value2 = -internal2.InternalForce.Mz;
                    break;
                case ExtremeType1D.MaxMz:
                    value1 = internal1.InternalForce.Mz;
                    value2 = internal2.InternalForce.Mz;
                    break;
                // The NM pairs follow the same rule on the matching Mu...Concrete property:
                // negated for Min, raw for Max.
                case ExtremeType1D.MinNMtl:
                    value1 = -(internal1.MuTopLeftConcrete);
                    value2 = -(internal2.MuTopLeftConcrete);
                    break;
                case ExtremeType1D.MaxNMtl:
                    value1 = (internal1.MuTopLeftConcrete);
                    value2 = (internal2.MuTopLeftConcrete);
                    break;
                case ExtremeType1D.MinNMtr:
                    value1 = -(internal1.MuTopRightConcrete);
                    value2 = -(internal2.MuTopRightConcrete);
                    break;
                case ExtremeType1D.MaxNMtr:
                    value1 = (internal1.MuTopRightConcrete);
                    value2 = (internal2.MuTopRightConcrete);
                    break;
                case ExtremeType1D.MinNMbl:
                    value1 = -(internal1.MuBottomLeftConcrete);
                    value2 = -(internal2.MuBottomLeftConcrete);
                    break;
                case ExtremeType1D.MaxNMbl:
                    value1 = (internal1.MuBottomLeftConcrete);
                    value2 = (internal2.MuBottomLeftConcrete);
                    break;
                case ExtremeType1D.MinNMbr:
                    value1 = -(internal1.MuBottomRightConcrete);
                    value2 = -(internal2.MuBottomRightConcrete);
                    break;
                case ExtremeType1D.MaxNMbr:
                    value1 = (internal1.MuBottomRightConcrete);
                    value2 = (internal2.MuBottomRightConcrete);
                    break;
                // The NMV types exist here only as Max types and read the Mu...Rebar properties
                // unnegated.
                case ExtremeType1D.MaxNMVtl:
                    value1 = (internal1.MuTopLeftRebar);
                    value2 = (internal2.MuTopLeftRebar);
                    break;
                case ExtremeType1D.MaxNMVtr:
                    value1 = (internal1.MuTopRightRebar);
                    value2 = (internal2.MuTopRightRebar);
                    break;
                case ExtremeType1D.MaxNMVbl:
                    value1 = (internal1.MuBottomLeftRebar);
                    value2 = (internal2.MuBottomLeftRebar);
                    break;
                case ExtremeType1D.MaxNMVbr:
                    value1 = (internal1.MuBottomRightRebar);
                    value2 = (internal2.MuBottomRightRebar);
                    break;
              
            }
            // Values are ordered only when both records are relevant. If either falls outside the
            // window, the result is 0, so a relevant record and an irrelevant one tie here.
            if (IsRelevant(internal1))
            {
                if (IsRelevant(internal2))
                {
                    // The MathCI calls are each passed 1e-10. Values that neither Less nor Greater
                    // separates fall through to 0.
                    if (MathCI.Less(value1, value2, 1e-10))
                        return -1;
                    if (MathCI.Greater(value1, value2, 1e-10))
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Get value for force extreme
        /// </summary>
        static internal double ComputeForce(IInternalForce1DExtreme extreme, ExtremeType1D et)
        {

            // Returns the raw stored value for both the Min and the Max type of a pair, unlike
            // Compare, which negates Min types. For MinN with N = -50, the result is -50, not 50.
            // It uses no instance state, so it needs no builder and ignores the window.
            switch (et)
            {
                case ExtremeType1D.MinN:
                case ExtremeType1D.MaxN:
                case ExtremeType1D.MinNy:
                case ExtremeType1D.MaxNy:
                case ExtremeType1D.MinNz:
                case ExtremeType1D.MaxNz:
                    return extreme.InternalForce.N;
                case ExtremeType1D.MinQy:
                case ExtremeType1D.MaxQy:
                    return extreme.InternalForce.Qy;
                case ExtremeType1D.MinQz:
                case ExtremeType1D.MaxQz:
                    return extreme.InternalForce.Qz;
                case ExtremeType1D.MinMx:
                case ExtremeType1D.MaxMx:
                    return extreme.InternalForce.Mx;
                case ExtremeType1D.MinMy:
                case ExtremeType1D.MaxMy:
                    return extreme.InternalForce.My;
                case ExtremeType1D.MinMz:
                case ExtremeType1D.MaxMz:
                    return extreme.InternalForce.Mz;

                case ExtremeType1D.MinNMtl:
                case ExtremeType1D.MaxNMtl:
                    return (extreme.MuTopLeftConcrete);
                case ExtremeType1D.MinNMtr:
                case ExtremeType1D.MaxNMtr:
                    return (extreme.MuTopRightConcrete);
                case ExtremeType1D.MinNMbl:
                case ExtremeType1D.MaxNMbl:
                    return (extreme.MuBottomLeftConcrete);
                case ExtremeType1D.MinNMbr:
                case ExtremeType1D.MaxNMbr:
                    return (extreme.MuBottomRightConcrete);
                case ExtremeType1D.MaxNMVtl:
                    return (extreme.MuTopLeftRebar);
                case ExtremeType1D.MaxNMVtr:
                    return (extreme.MuTopRightRebar);
                case ExtremeType1D.MaxNMVbl:
                    return (extreme.MuBottomLeftRebar);
                case ExtremeType1D.MaxNMVbr:
                    return (extreme.MuBottomRightRebar);
            }
            // Reached for None or any unlisted type, which gives 0.
            return 0;
        }

        /// <summary>
        /// Decides whether a record counts for this builder's extreme type. Compare calls it only
        /// after its null checks, and the method reads val's members without a null check of its
        /// own.
        /// </summary>
        internal bool IsRelevant(IInternalForce1DExtreme val)
        {
            // A record whose CodeValueOne and CodeValueTwo are both -1 (within 1e-10) is accepted
            // before the type is looked at. Such a record therefore passes even the window-based
            // types.
            if (MathCI.Equal(val.CodeValueOne, -1, 1e-10))
                if (MathCI.Equal(val.CodeValueTwo, -1, 1e-10))
                    return true;
            // N, Qy, Qz, Mx and every NM and NMV type accept any record. Only the My, Mz, Ny and
            // Nz pairs consult the position window.
            switch (extremeType)
            {
                case ExtremeType1D.MinN:
                    return true;
                case ExtremeType1D.MaxN:
                    return true;
                case ExtremeType1D.MinQy:
                case ExtremeType1D.MaxQy:
                    return true;
                case ExtremeType1D.MinQz:
                case ExtremeType1D.MaxQz:
                    return true;
                case ExtremeType1D.MinMx:
                case ExtremeType1D.MaxMx:
                    return true;
                case ExtremeType1D.MinMy:
                case ExtremeType1D.MaxMy:
                    // My tests CodeValueOne against [posBegin, posEnd], inclusive at both ends
                    // with 1e-10. A value below posBegin returns false here; above posBegin, the
                    // upper-bound test decides the result.
                    if (MathCI.GreaterOrEqual(val.CodeValueOne, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueOne, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinMz:
                case ExtremeType1D.MaxMz:
                    // Mz applies the same inclusive test to CodeValueTwo. It is written as one &&
                    // expression, which gives the same result as the nested form used by the other
                    // cases.
                    return MathCI.GreaterOrEqual(val.CodeValueTwo, posBegin, 1e-10) && MathCI.LessOrEqual(val.CodeValueTwo, posEnd, 1e-10);
                case ExtremeType1D.MinNy:
                case ExtremeType1D.MaxNy:
                    // Ny shares the My rule on CodeValueOne, while plain MinN and MaxN accept
                    // every record.
                    if (MathCI.GreaterOrEqual(val.CodeValueOne, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueOne, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinNz:
                case ExtremeType1D.MaxNz:
                    // Nz shares the Mz rule on CodeValueTwo.
                    if (MathCI.GreaterOrEqual(val.CodeValueTwo, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueTwo, posEnd, 1e-10);
                    return false;
    
                case ExtremeType1D.MinNMtl:
                case ExtremeType1D.MaxNMtl:
                    return true;
                case ExtremeType1D.MinNMtr:
                case ExtremeType1D.MaxNMtr:
                    return true;
                case ExtremeType1D.MinNMbl:
                case ExtremeType1D.MaxNMbl:
                    return true;
                case ExtremeType1D.MinNMbr:
                case ExtremeType1D.MaxNMbr:
                    return true;
                case ExtremeType1D.MaxNMVtl:
                    return true;
                case ExtremeType1D.MaxNMVtr:
                    return true;
                case ExtremeType1D.MaxNMVbl:
                    return true;
                case ExtremeType1D.MaxNMVbr:
                    return true;
                // Unlisted types, including None, are accepted.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Applies the same relevance rules as the IInternalForce1DExtreme overload, here to a
        /// CheckCombiInternalForces1D record. Matching rules in the two overloads make both Compare
        /// overloads rank records in the same way.
        /// </summary>
        internal bool IsRelevant(CheckCombiInternalForces1D val)
        {
            // The both -1 record is accepted for every type, as in the other overload.
            if (MathCI.Equal(val.CodeValueOne, -1, 1e-10))
                if (MathCI.Equal(val.CodeValueTwo, -1, 1e-10))
                    return true;
            // As in the other overload, only the My, Mz, Ny and Nz pairs use the window; the rest
            // return true.
            switch (extremeType)
            {
                case ExtremeType1D.MinN:
                    return true;
                case ExtremeType1D.MaxN:
                    return true;
                case ExtremeType1D.MinQy:
                case ExtremeType1D.MaxQy:
                    return true;
                case ExtremeType1D.MinQz:
                case ExtremeType1D.MaxQz:
                    return true;
                case ExtremeType1D.MinMx:
                case ExtremeType1D.MaxMx:
                    return true;
                case ExtremeType1D.MinMy:
                case ExtremeType1D.MaxMy:
                    if (MathCI.GreaterOrEqual(val.CodeValueOne, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueOne, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinMz:
                case ExtremeType1D.MaxMz:
                    // Mz is written here in nested form on CodeValueTwo. The result matches the
                    // single-expression form in the other overload.
                    if (MathCI.GreaterOrEqual(val.CodeValueTwo, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueTwo, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinNy:
                case ExtremeType1D.MaxNy:
                    if (MathCI.GreaterOrEqual(val.CodeValueOne, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueOne, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinNz:
                case ExtremeType1D.MaxNz:
                    if (MathCI.GreaterOrEqual(val.CodeValueTwo, posBegin, 1e-10))
                        return MathCI.LessOrEqual(val.CodeValueTwo, posEnd, 1e-10);
                    return false;
                case ExtremeType1D.MinNMtl:
                case ExtremeType1D.MaxNMtl:
                    return true;
                case ExtremeType1D.MinNMtr:
                case ExtremeType1D.MaxNMtr:
                    return true;
                case ExtremeType1D.MinNMbl:
                case ExtremeType1D.MaxNMbl:
                    return true;
                case ExtremeType1D.MinNMbr:
                case ExtremeType1D.MaxNMbr:
                    return true;
                case ExtremeType1D.MaxNMVtl:
                    return true;
                case ExtremeType1D.MaxNMVtr:
                    return true;
                case ExtremeType1D.MaxNMVbl:
                    return true;
                case ExtremeType1D.MaxNMVbr:
                    return true;
                default:
                    return true;
            }
        }



        /// <summary>
        /// Compare extremes
        /// </summary>
        internal int Compare(CheckCombiInternalForces1D internal1, CheckCombiInternalForces1D internal2)
        {
            // Uses the same null handling as the other overload: two missing records tie, and a
            // missing record loses only to a relevant present one.
            if (internal1 == null)
            {
                if (internal2 == null)
                    return 0;
            }
            if (internal1 == null)
            {
                if (IsRelevant(internal2))
                    return -1;
                else
                    return 0;
            }
            if (internal2 == null)
            {
                if (IsRelevant(internal1))
                    return 1;
                else
                    return 0;
            }

            // Values stay 0 for types the switch does not list, which makes such records tie.
            double value1 = 0; double value2 = 0;
            switch (extremeType)
            {
                // Min types are negated, so MinN with N = -50 and N = -30 gives 50 against 30, and
                // the first record ranks higher.
                case ExtremeType1D.MinN:
                case ExtremeType1D.MinNy:
                case ExtremeType1D.MinNz:
                    value1 = -internal1.InternalForce.N;
                    value2 = -internal2.InternalForce.N;
                    break;
                case ExtremeType1D.MaxN:
                case ExtremeType1D.MaxNy:
                case ExtremeType1D.MaxNz:
                    value1 = internal1.InternalForce.N;
                    value2 = internal2.InternalForce.N;
                    break;
                case ExtremeType1D.MinQy:
                    value1 = -internal1.InternalForce.Qy;
                    value2 = -internal2.InternalForce.Qy;
                    break;
                case ExtremeType1D.MaxQy:
                    value1 = internal1.InternalForce.Qy;
                    value2 = internal2.InternalForce.Qy;
                    break;
                case ExtremeType1D.MinQz:
                    value1 = -internal1.InternalForce.Qz;
                    value2 = -internal2.InternalForce.Qz;
                    break;
                case ExtremeType1D.MaxQz:
                    value1 = internal1.InternalForce.Qz;
                    value2 = internal2.InternalForce.Qz;
                    break;
                case ExtremeType1D.MinMx:
                    value1 = -internal1.InternalForce.Mx;
                    value2 = -internal2.InternalForce.Mx;
                    break;
                case ExtremeType1D.MaxMx:
                    value1 = internal1.InternalForce.Mx;
                    value2 = internal2.InternalForce.Mx;
                    break;
                case ExtremeType1D.MinMy:
                    value1 = -internal1.InternalForce.My;
                    value2 = -internal2.InternalForce.My;
                    break;
                case ExtremeType1D.MaxMy:
                    value1 = internal1.InternalForce.My;
                    value2 = internal2.InternalForce.My;
                    break;
                case ExtremeType1D.MinMz:
                    value1 = -internal1.InternalForce.Mz;
                    value2 = -internal2.InternalForce.Mz;
                    break;
                case ExtremeType1D.MaxMz:
                    value1 = internal1.InternalForce.Mz;
                    value2 = internal2.InternalForce.Mz;
                    break;
                // Concrete NM pairs: negated for Min, raw for Max, as in the other overload.
                case ExtremeType1D.MinNMtl:
                    value1 = -(internal1.MuTopLeftConcrete);
                    value2 = -(internal2.MuTopLeftConcrete);
                    break;
                case ExtremeType1D.MaxNMtl:
                    value1 = (internal1.MuTopLeftConcrete);
                    value2 = (internal2.MuTopLeftConcrete);
                    break;
                case ExtremeType1D.MinNMtr:
                    value1 = -(internal1.MuTopRightConcrete);
                    value2 = -(internal2.MuTopRightConcrete);
                    break;
                case ExtremeType1D.MaxNMtr:
                    value1 = (internal1.MuTopRightConcrete);
                    value2 = (internal2.MuTopRightConcrete);
                    break;
                case ExtremeType1D.MinNMbl:
                    value1 = -(internal1.MuBottomLeftConcrete);
                    value2 = -(internal2.MuBottomLeftConcrete);
                    break;
                case ExtremeType1D.MaxNMbl:
                    value1 = (internal1.MuBottomLeftConcrete);
                    value2 = (internal2.MuBottomLeftConcrete);
                    break;
                case ExtremeType1D.MinNMbr:
                    value1 = -(internal1.MuBottomRightConcrete);
                    value2 = -(internal2.MuBottomRightConcrete);
                    break;
                case ExtremeType1D.MaxNMbr:
                    value1 = (internal1.MuBottomRightConcrete);
                    value2 = (internal2.MuBottomRightConcrete);
                    break;
                // Rebar NMV types exist here only as Max types and are read unnegated.
                case ExtremeType1D.MaxNMVtl:
                    value1 = (internal1.MuTopLeftRebar);
                    value2 = (internal2.MuTopLeftRebar);
                    break;
                case ExtremeType1D.MaxNMVtr:
                    value1 = (internal1.MuTopRightRebar);
                    value2 = (internal2.MuTopRightRebar);
                    break;
                case ExtremeType1D.MaxNMVbl:
                    value1 = (internal1.MuBottomLeftRebar);
                    value2 = (internal2.MuBottomLeftRebar);
                    break;
                case ExtremeType1D.MaxNMVbr:
                    value1 = (internal1.MuBottomRightRebar);
                    value2 = (internal2.MuBottomRightRebar);
                    break;

            }
            // Both records must be relevant before their values are ordered; otherwise the result
            // is 0.
            if (IsRelevant(internal1))
            {
            if (IsRelevant(internal2))
            {
                    // Each comparison is passed 1e-10. Values that neither call separates return 0
                    // below.
                    if (MathCI.Less(value1, value2, 1e-10))
                        return -1;
                    if (MathCI.Greater(value1, value2, 1e-10))
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Return oposite type of extreme
        /// </summary>
        public static ExtremeType1D OpoziteTypeExtreme(ExtremeType1D extr)
        {

            // Swaps each Min type with its Max counterpart, so for these pairs applying it twice
            // returns the input.
            switch (extr)
            {
                // None maps to itself.
                case ExtremeType1D.None:
                    return ExtremeType1D.None;
                case ExtremeType1D.MinN:
                    return ExtremeType1D.MaxN;
                case ExtremeType1D.MaxN:
                    return ExtremeType1D.MinN;
                case ExtremeType1D.MinQy:
                    return ExtremeType1D.MaxQy;
                case ExtremeType1D.MaxQy:
                    return ExtremeType1D.MinQy;
                case ExtremeType1D.MinQz:
                    return ExtremeType1D.MaxQz;
                case ExtremeType1D.MaxQz:
                    return ExtremeType1D.MinQz;
                case ExtremeType1D.MinMx:
                    return ExtremeType1D.MaxMx;
                case ExtremeType1D.MaxMx:
                    return ExtremeType1D.MinMx;
                case ExtremeType1D.MinMy:
                    return ExtremeType1D.MaxMy;
                case ExtremeType1D.MaxMy:
                    return ExtremeType1D.MinMy;
                case ExtremeType1D.MinMz:
                    return ExtremeType1D.MaxMz;
                case ExtremeType1D.MaxMz:
                    return ExtremeType1D.MinMz;
                case ExtremeType1D.MinNy:
                    return ExtremeType1D.MaxNy;
                case ExtremeType1D.MaxNy:
                    return ExtremeType1D.MinNy;
                case ExtremeType1D.MinNz:
                    return ExtremeType1D.MaxNz;
                case ExtremeType1D.MaxNz:
                    return ExtremeType1D.MinNz;
                case ExtremeType1D.MinNMtl:
                    return ExtremeType1D.MaxNMtl;
                case ExtremeType1D.MaxNMtl:
                    return ExtremeType1D.MinNMtl;
                case ExtremeType1D.MinNMtr:
                    return ExtremeType1D.MaxNMtr;
                case ExtremeType1D.MaxNMtr:
                    return ExtremeType1D.MinNMtr;
                case ExtremeType1D.MinNMbl:
                    return ExtremeType1D.MaxNMbl;
                case ExtremeType1D.MaxNMbl:
                    return ExtremeType1D.MinNMbl;
                case ExtremeType1D.MinNMbr:
                    return ExtremeType1D.MaxNMbr;
                case ExtremeType1D.MaxNMbr:
                    return ExtremeType1D.MinNMbr;

                // The NMV types have no Min counterpart in this switch and map to themselves.
                // Asking for the opposite of a MaxNMV type therefore returns the same type.
                case ExtremeType1D.MaxNMVtl:
                    return ExtremeType1D.MaxNMVtl;
                case ExtremeType1D.MaxNMVtr:
                    return ExtremeType1D.MaxNMVtr;
                case ExtremeType1D.MaxNMVbl:
                    return ExtremeType1D.MaxNMVbl;
                case ExtremeType1D.MaxNMVbr:
                    return ExtremeType1D.MaxNMVbr;
                // Any type not listed above becomes None.
                default:
                    return ExtremeType1D.None;
            }
        }
    }
}
