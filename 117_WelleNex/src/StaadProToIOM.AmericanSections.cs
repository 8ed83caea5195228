/*
 * Turns StaadPro section names into cross-section data for the OpenModel output, as part of the
 * StaadProToIOM class. L_American is a pure lookup: it maps an American angle name to an imperial
 * angle name of the target library and reports by its return value whether the name was known.
 * getTUBCrossSection builds a rectangular hollow section. It picks one of two dimension tables by
 * the code-table number, fills three dimensions through ref arguments, scales them by 1/1000 into
 * the factory call, and sets the result's Id from the class's conversion table. Neither method
 * keeps state of its own; the only shared state read is myConversionTable.
 */
using OpenModel = SyneLin.OpenModel.OpenModel;
using OM = SyneLin.OpenModel;
using OMLoading = SyneLin.OpenModel.Loading;
using PrideZa.Plugin;
using SyneLin.OpenModel.Loading;
using CrossSectionParameter = SyneLin.OpenModel.CrossSection.CrossSectionParameter;
using CrossSectionFactory = SyneLin.OpenModel.CrossSection.CrossSectionFactory;

namespace WelleNex
{
    /// <summary>
    /// Transforms a StaadPro model to OpenModel representation.
    /// </summary>
    public partial class StaadProToIOM
    {
        #region CSS functions
        #region American profiles
        /// <summary>
        /// Returns true and sets nameIdeaSec only when nameSec exactly matches one of the listed
        /// keys. The match is a case-sensitive string switch, so a lower-case key or one with
        /// spaces falls through. On a miss it returns false and leaves nameIdeaSec as the caller
        /// passed it, so callers must test the return value rather than the ref value. A null
        /// nameSec matches no case and also returns false.
        /// </summary>
        private bool L_American(string nameSec, ref string nameIdeaSec)
        {
            //profili chybejici v prideZa americka norma
            switch (nameSec)
            {
                // In the listed keys the digits after L read as first leg and second leg in tenths
                // of an inch, then thickness in sixteenths: L20202 splits as 20, 20, 2, giving 2 X
                // 2 X 2/16 = 1/8. New entries should follow the same result form, L(Imp) followed
                // by the legs and thickness joined by X.
                case "L20202": nameIdeaSec = "L(Imp)2X2X1/8"; return true;
                case "L20203": nameIdeaSec = "L(Imp)2X2X3/16"; return true;
                case "L20204": nameIdeaSec = "L(Imp)2X2X1/4"; return true;
                case "L20205": nameIdeaSec = "L(Imp)2X2X5/16"; return true;
                case "L20206": nameIdeaSec = "L(Imp)2X2X3/8"; return true;
                case "L25153": nameIdeaSec = "L(Imp)2-1/2X1-1/2X3/16"; return true;
                case "L25203": nameIdeaSec = "L(Imp)2-1/2X2X3/16"; return true;
                case "L25253": nameIdeaSec = "L(Imp)2-1/2X2-1/2X3/16"; return true;
                case "L25154": nameIdeaSec = "L(Imp)2-1/2X1-1/2X1/4"; return true;
                case "L25204": nameIdeaSec = "L(Imp)2-1/2X2X1/4"; return true;
                case "L25254": nameIdeaSec = "L(Imp)2-1/2X2-1/2X1/4"; return true;
                case "L25205": nameIdeaSec = "L(Imp)2-1/2X2X5/16"; return true;
                case "L25255": nameIdeaSec = "L(Imp)2-1/2X2-1/2X5/16"; return true;
                case "L25206": nameIdeaSec = "L(Imp)2-1/2X2X3/8"; return true;
                case "L25256": nameIdeaSec = "L(Imp)2-1/2X2-1/2X3/8"; return true;
                case "L25258": nameIdeaSec = "L(Imp)2-1/2X2-1/2X1/2"; return true;
                case "L30203": nameIdeaSec = "L(Imp)3X2X3/16"; return true;
                case "L30253": nameIdeaSec = "L(Imp)3X2-1/2X3/16"; return true;
                case "L30303": nameIdeaSec = "L(Imp)3X3X3/16"; return true;
                case "L30204": nameIdeaSec = "L(Imp)3X2X1/4"; return true;
                case "L30254": nameIdeaSec = "L(Imp)3X2-1/2X1/4"; return true;
                case "L30304": nameIdeaSec = "L(Imp)3X3X1/4"; return true;
                case "L30205": nameIdeaSec = "L(Imp)3X2X5/16"; return true;
                case "L30255": nameIdeaSec = "L(Imp)3X2-1/2X5/16"; return true;
                case "L30206": nameIdeaSec = "L(Imp)3X2X3/8"; return true;
                case "L30305": nameIdeaSec = "L(Imp)3X3X5/16"; return true;
                case "L30256": nameIdeaSec = "L(Imp)3X2-1/2X3/8"; return true;
                case "L30306": nameIdeaSec = "L(Imp)3X3X3/8"; return true;
                case "L30257": nameIdeaSec = "L(Imp)3X2-1/2X7/16"; return true;
                case "L30208": nameIdeaSec = "L(Imp)3X2X1/2"; return true;
                case "L30307": nameIdeaSec = "L(Imp)3X3X7/16"; return true;
                case "L30258": nameIdeaSec = "L(Imp)3X2-1/2X1/2"; return true;
                case "L30308": nameIdeaSec = "L(Imp)3X3X1/2"; return true;
                case "L35254": nameIdeaSec = "L(Imp)3-1/2X2-1/2X1/4"; return true;
                case "L35304": nameIdeaSec = "L(Imp)3-1/2X3X1/4"; return true;
                case "L35354": nameIdeaSec = "L(Imp)3-1/2X3-1/2X1/4"; return true;
                case "L35255": nameIdeaSec = "L(Imp)3-1/2X2-1/2X5/16"; return true;
                case "L35305": nameIdeaSec = "L(Imp)3-1/2X3X5/16"; return true;
                case "L35355": nameIdeaSec = "L(Imp)3-1/2X3-1/2X5/16"; return true;
                case "L35256": nameIdeaSec = "L(Imp)3-1/2X2-1/2X3/8"; return true;
                case "L35306": nameIdeaSec = "L(Imp)3-1/2X3X3/8"; return true;
                case "L35356": nameIdeaSec = "L(Imp)3-1/2X3-1/2X3/8"; return true;
                case "L35307": nameIdeaSec = "L(Imp)3-1/2X3X7/16"; return true;
                case "L35258": nameIdeaSec = "L(Imp)3-1/2X2-1/2X1/2"; return true;
                case "L35357": nameIdeaSec = "L(Imp)3-1/2X3-1/2X7/16"; return true;
                case "L35308": nameIdeaSec = "L(Imp)3-1/2X3X1/2"; return true;
                case "L35358": nameIdeaSec = "L(Imp)3-1/2X3-1/2X1/2"; return true;
                case "L40304": nameIdeaSec = "L(Imp)4X3X1/4"; return true;
                case "L40354": nameIdeaSec = "L(Imp)4X3-1/2X1/4"; return true;
                case "L40404": nameIdeaSec = "L(Imp)4X4X1/4"; return true;
                case "L40305": nameIdeaSec = "L(Imp)4X3X5/16"; return true;
                case "L40355": nameIdeaSec = "L(Imp)4X3-1/2X5/16"; return true;
                case "L40405": nameIdeaSec = "L(Imp)4X4X5/16"; return true;
                case "L40306": nameIdeaSec = "L(Imp)4X3X3/8"; return true;
                case "L40356": nameIdeaSec = "L(Imp)4X3-1/2X3/8"; return true;
                case "L40406": nameIdeaSec = "L(Imp)4X4X3/8"; return true;
                case "L40308": nameIdeaSec = "L(Imp)4X3X1/2"; return true;
                case "L40407": nameIdeaSec = "L(Imp)4X4X7/16"; return true;
                case "L40358": nameIdeaSec = "L(Imp)4X3-1/2X1/2"; return true;
                case "L40408": nameIdeaSec = "L(Imp)4X4X1/2"; return true;
                // From here the thickness can take two digits, so the key grows to seven
                // characters: L403010 splits as 40, 30, 10, giving 4 X 3 X 10/16 = 5/8. Because
                // keys are matched whole and never parsed, the differing lengths need no
                // separator.
                case "L403010": nameIdeaSec = "L(Imp)4X3X5/8"; return true;
                case "L404010": nameIdeaSec = "L(Imp)4X4X5/8"; return true;
                case "L404012": nameIdeaSec = "L(Imp)4X4X3/4"; return true;
                case "L50304": nameIdeaSec = "L(Imp)5X3X1/4"; return true;
                case "L50354": nameIdeaSec = "L(Imp)5X3-1/2X1/4"; return true;
                case "L50305": nameIdeaSec = "L(Imp)5X3X5/16"; return true;
                case "L50355": nameIdeaSec = "L(Imp)5X3-1/2X5/16"; return true;
                case "L50306": nameIdeaSec = "L(Imp)5X3X3/8"; return true;
                case "L50505": nameIdeaSec = "L(Imp)5X5X5/16"; return true;
                case "L50356": nameIdeaSec = "L(Imp)5X3-1/2X3/8"; return true;
                case "L50307": nameIdeaSec = "L(Imp)5X3X7/16"; return true;
                case "L50506": nameIdeaSec = "L(Imp)5X5X3/8"; return true;
                case "L50308": nameIdeaSec = "L(Imp)5X3X1/2"; return true;
                case "L50358": nameIdeaSec = "L(Imp)5X3-1/2X1/2"; return true;
                case "L50507": nameIdeaSec = "L(Imp)5X5X7/16"; return true;
                case "L50508": nameIdeaSec = "L(Imp)5X5X1/2"; return true;
                case "L503510": nameIdeaSec = "L(Imp)5X3-1/2X5/8"; return true;
                case "L503512": nameIdeaSec = "L(Imp)5X3-1/2X3/4"; return true;
                case "L505010": nameIdeaSec = "L(Imp)5X5X5/8"; return true;
                case "L505012": nameIdeaSec = "L(Imp)5X5X3/4"; return true;
                case "L505014": nameIdeaSec = "L(Imp)5X5X7/8"; return true;
                case "L60355": nameIdeaSec = "L(Imp)6X3-1/2X5/16"; return true;
                case "L60405": nameIdeaSec = "L(Imp)6X4X5/16"; return true;
                case "L60356": nameIdeaSec = "L(Imp)6X3-1/2X3/8"; return true;
                case "L60406": nameIdeaSec = "L(Imp)6X4X3/8"; return true;
                case "L60605": nameIdeaSec = "L(Imp)6X6X5/16"; return true;
                case "L60407": nameIdeaSec = "L(Imp)6X4X7/16"; return true;
                case "L60606": nameIdeaSec = "L(Imp)6X6X3/8"; return true;
                case "L60358": nameIdeaSec = "L(Imp)6X3-1/2X1/2"; return true;
                case "L60408": nameIdeaSec = "L(Imp)6X4X1/2"; return true;
                case "L60607": nameIdeaSec = "L(Imp)6X6X7/16"; return true;
                case "L60409": nameIdeaSec = "L(Imp)6X4X9/16"; return true;
                case "L60608": nameIdeaSec = "L(Imp)6X6X1/2"; return true;
                case "L604010": nameIdeaSec = "L(Imp)6X4X5/8"; return true;
                case "L60609": nameIdeaSec = "L(Imp)6X6X9/16"; return true;
                case "L604012": nameIdeaSec = "L(Imp)6X4X3/4"; return true;
                case "L606010": nameIdeaSec = "L(Imp)6X6X5/8"; return true;
                case "L604014": nameIdeaSec = "L(Imp)6X4X7/8"; return true;
                case "L606012": nameIdeaSec = "L(Imp)6X6X3/4"; return true;
                case "L606014": nameIdeaSec = "L(Imp)6X6X7/8"; return true;
                // A thickness of sixteen sixteenths is written as the whole number 1, not 16/16;
                // likewise L808018 below gives 1-1/8 rather than 18/16.
                case "L606016": nameIdeaSec = "L(Imp)6X6X1"; return true;
                case "L70406": nameIdeaSec = "L(Imp)7X4X3/8"; return true;
                case "L70407": nameIdeaSec = "L(Imp)7X4X7/16"; return true;
                case "L70408": nameIdeaSec = "L(Imp)7X4X1/2"; return true;
                case "L704010": nameIdeaSec = "L(Imp)7X4X5/8"; return true;
                case "L704012": nameIdeaSec = "L(Imp)7X4X3/4"; return true;
                case "L80407": nameIdeaSec = "L(Imp)8X4X7/16"; return true;
                case "L80408": nameIdeaSec = "L(Imp)8X4X1/2"; return true;
                case "L80607": nameIdeaSec = "L(Imp)8X6X7/16"; return true;
                case "L80409": nameIdeaSec = "L(Imp)8X4X9/16"; return true;
                case "L80608": nameIdeaSec = "L(Imp)8X6X1/2"; return true;
                case "L804010": nameIdeaSec = "L(Imp)8X4X5/8"; return true;
                case "L80609": nameIdeaSec = "L(Imp)8X6X9/16"; return true;
                case "L80808": nameIdeaSec = "L(Imp)8X8X1/2"; return true;
                case "L806010": nameIdeaSec = "L(Imp)8X6X5/8"; return true;
                case "L804012": nameIdeaSec = "L(Imp)8X4X3/4"; return true;
                case "L80809": nameIdeaSec = "L(Imp)8X8X9/16"; return true;
                case "L808010": nameIdeaSec = "L(Imp)8X8X5/8"; return true;
                case "L804014": nameIdeaSec = "L(Imp)8X4X7/8"; return true;
                case "L806012": nameIdeaSec = "L(Imp)8X6X3/4"; return true;
                case "L804016": nameIdeaSec = "L(Imp)8X4X1"; return true;
                case "L808012": nameIdeaSec = "L(Imp)8X8X3/4"; return true;
                case "L806014": nameIdeaSec = "L(Imp)8X6X7/8"; return true;
                case "L806016": nameIdeaSec = "L(Imp)8X6X1"; return true;
                case "L808014": nameIdeaSec = "L(Imp)8X8X7/8"; return true;
                case "L808016": nameIdeaSec = "L(Imp)8X8X1"; return true;
                case "L808018": nameIdeaSec = "L(Imp)8X8X1-1/8"; return true;
                // Legs of ten inches and more take three digits each: L10010012 splits as 100,
                // 100, 12, giving 10 X 10 X 12/16 = 3/4.
                case "L10010012": nameIdeaSec = "L(Imp)10X10X3/4"; return true;
                case "L10010014": nameIdeaSec = "L(Imp)10X10X7/8"; return true;
                case "L10010016": nameIdeaSec = "L(Imp)10X10X1"; return true;
                case "L10010018": nameIdeaSec = "L(Imp)10X10X1-1/8"; return true;
                case "L10010020": nameIdeaSec = "L(Imp)10X10X1-1/4"; return true;
                case "L10010022": nameIdeaSec = "L(Imp)10X10X1-3/8"; return true;
                case "L12012016": nameIdeaSec = "L(Imp)12X12X1"; return true;
                case "L12012018": nameIdeaSec = "L(Imp)12X12X1-1/8"; return true;
                case "L12012020": nameIdeaSec = "L(Imp)12X12X1-1/4"; return true;
                case "L12012022": nameIdeaSec = "L(Imp)12X12X1-3/8"; return true;
            }
            // Reaching this line means no key matched; the switch has no default branch, so every
            // miss ends here.
            return false;
        }
        #endregion

        #region British profiles
        /// <summary>
        /// Builds a rectangular hollow section for the named tube and returns it with its Id set.
        /// The parameter object is created here, so each call yields a new instance. codeTable
        /// decides which dimension table resolves nameSec.
        /// </summary>
        private CrossSectionParameter getTUBCrossSection(ref OpenModel openStructModel, long beam, string nameSec, int codeTable, ref bool error)
        { CrossSectionParameter oRect = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            // The three dimensions start at zero and are filled by reference by the table lookup
            // below. a and b feed the two size arguments of the factory, and c feeds the four
            // remaining ones.
            double a = 0;
            double b = 0;
            double c = 0;
            // Only code table 3 uses the British table; every other value, including an unknown
            // one, falls back to the EC table.
            if (codeTable == 3)
                TUB_British(nameSec, ref a, ref b, ref c);
            else
                TUB_EC(nameSec, ref a, ref b, ref c);
            // Each value is divided by 1000 before it is passed, so a lookup that yields a = 200,
            // b = 100 and c = 8 arrives as 0.1, 0.2 and four times 0.008. b is passed ahead of a,
            // and swapping them would exchange the section's two sizes. The same c fills all four
            // remaining arguments, so all four walls get equal values.
            CrossSectionFactory.FillCssSteelRectangularHollow(oRect,b / 1000, a / 1000,c / 1000,c / 1000,c / 1000,c / 1000);                

            // The Id comes from the conversion table's mapping for nameSec, not from the beam
            // number, so any Id the factory call set is replaced here.
            int csId = myConversionTable.TableCrossSection.MapId(nameSec);
            oRect.Id = csId;
            return oRect;
        }
        #endregion
        #endregion
    }
}
