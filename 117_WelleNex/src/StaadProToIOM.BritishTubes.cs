/*
 * Adds to the partial StaadProToIOM class a fixed lookup that turns one tube section label into
 * three numbers. A label such as "TUB20202.0" is matched exactly against a hard-coded list, and
 * the matching case writes h, w and t back to the caller through ref parameters. When nothing
 * matches, the method writes nothing, and the caller's h, w and t keep the values they had before
 * the call. There is no state and no call order to respect: each call reads only its string
 * argument and touches only the three variables passed by reference.
 */
using SyneLin.OpenModel.Result;
using SyneLin.MprlService;


namespace WelleNex
{
    public partial class StaadProToIOM
    {

		/// <summary>
		/// Gives its result only through the three ref parameters and has no return value. Because
		/// they are ref and not out, C# makes the caller assign h, w and t before the call. Those
		/// starting values are the result whenever the label is not in the table, so they act as
		/// the fallback. For example, a caller that sets all three to 0 and passes "TUB99999.9"
		/// gets 0, 0, 0 back with no exception. A null nameSec also matches no case and likewise
		/// leaves all three unchanged.
		/// </summary>
		private static void TUB_British(string nameSec, ref double w, ref double h, ref double t)
		{
            // Matching is an exact, case-sensitive, ordinal string comparison with no trimming or
            // normalising. "tub20202.0", " TUB20202.0" and "TUB20202" all miss, because the listed
            // labels are upper case, have no spaces and keep a ".0" on whole thicknesses. The
            // order of the cases has no effect on which one is chosen, since at most one label can
            // equal the input. A new entry can therefore go anywhere, but C# rejects a second case
            // with the same label at compile time, so each label can map to only one set of
            // values.
            switch (nameSec)
            {
                // Each label is "TUB" followed by the digits of h, then w, then t, with t always
                // given to one decimal place. Trace: "TUB20202.0" splits as 20, 20 and 2.0, and
                // the code assigns h = 20, w = 20, t = 2. The decimal form in the label does not
                // carry into the value: "2.0" here and a plain "2" elsewhere both end up as the
                // double 2.
                case "TUB20202.0":
                    h = 20; w = 20; t = 2;
                    break;
                case "TUB20202.5":
                    h = 20; w = 20; t = 2.5;
                    break;
                case "TUB25252.0":
                    h = 25; w = 25; t = 2;
                    break;
                case "TUB25252.5":
                    h = 25; w = 25; t = 2.5;
                    break;
                case "TUB25253.0":
                    h = 25; w = 25; t = 3;
                    break;
                case "TUB30302.5":
                    h = 30; w = 30; t = 2.5;
                    break;
                // The 25 by 25 size with t = 3.2 comes after the 30 by 30 entries, so the list is
                // not sorted by any single dimension in label order. This does not matter for
                // lookup, but it does mean that finding whether a size is already present means
                // searching for its exact label rather than scanning by size.
                case "TUB25253.2":
                    h = 25; w = 25; t = 3.2;
                    break;
                case "TUB30303.2":
                    h = 30; w = 30; t = 3.2;
                    break;
                // This is the first entry where the two sides differ. The larger side is always
                // written first and goes to h: "TUB50252.5" gives h = 50, w = 25, t = 2.5. No case
                // in the table assigns a w greater than h. A label with the smaller side first,
                // such as "TUB25502.5", is therefore not matched, and the caller's values come
                // back unchanged.
                case "TUB50252.5":
                    h = 50; w = 25; t = 2.5;
                    break;
                case "TUB40402.5":
                    h = 40; w = 40; t = 2.5;
                    break;
                case "TUB50302.5":
                    h = 50; w = 30; t = 2.5;
                    break;
                case "TUB50253.0":
                    h = 50; w = 25; t = 3;
                    break;
                case "TUB40403.0":
                    h = 40; w = 40; t = 3;
                    break;
                case "TUB50253.2":
                    h = 50; w = 25; t = 3.2;
                    break;
                case "TUB50303.0":
                    h = 50; w = 30; t = 3;
                    break;
                case "TUB40403.2":
                    h = 40; w = 40; t = 3.2;
                    break;
                case "TUB50303.2":
                    h = 50; w = 30; t = 3.2;
                    break;
                case "TUB50502.5":
                    h = 50; w = 50; t = 2.5;
                    break;
                case "TUB60402.5":
                    h = 60; w = 40; t = 2.5;
                    break;
                // The thickness values 3.6, 3.2, 2.5 and, later, 6.3 and 12.5 are held as doubles.
                // Of these, 2.5 and 12.5 are exact in binary. 3.2, 3.6 and 6.3 are not, so t
                // receives the nearest double to each. The ".6" in the label and the 3.6 literal
                // refer to the same decimal, but the number stored in t is a close binary
                // approximation of it.
                case "TUB40403.6":
                    h = 40; w = 40; t = 3.6;
                    break;
                case "TUB50303.6":
                    h = 50; w = 30; t = 3.6;
                    break;
                case "TUB50503.0":
                    h = 50; w = 50; t = 3;
                    break;
                case "TUB60403.0":
                    h = 60; w = 40; t = 3;
                    break;
                case "TUB40404.0":
                    h = 40; w = 40; t = 4;
                    break;
                case "TUB50304.0":
                    h = 50; w = 30; t = 4;
                    break;
                case "TUB50503.2":
                    h = 50; w = 50; t = 3.2;
                    break;
                case "TUB60403.2":
                    h = 60; w = 40; t = 3.2;
                    break;
                case "TUB50503.6":
                    h = 50; w = 50; t = 3.6;
                    break;
                case "TUB60403.6":
                    h = 60; w = 40; t = 3.6;
                    break;
                case "TUB40405.0":
                    h = 40; w = 40; t = 5;
                    break;
                case "TUB50305.0":
                    h = 50; w = 30; t = 5;
                    break;
                case "TUB60603.0":
                    h = 60; w = 60; t = 3;
                    break;
                case "TUB80403.0":
                    h = 80; w = 40; t = 3;
                    break;
                case "TUB60603.2":
                    h = 60; w = 60; t = 3.2;
                    break;
                // The 76 by 51 pair is the only size in the table whose sides are not multiples of
                // 10. It follows the same label rule: "TUB76513.0" splits as 76, 51 and 3.0, so h
                // = 76, w = 51 and t = 3. Later entries from "TUB76513.2" through "TUB76518.0"
                // give this same pair with t values of 3.2, 3.6, 4, 5, 6, 6.3 and 8.
                case "TUB76513.0":
                    h = 76; w = 51; t = 3;
                    break;
                case "TUB80403.2":
                    h = 80; w = 40; t = 3.2;
                    break;
                case "TUB50504.0":
                    h = 50; w = 50; t = 4;
                    break;
                case "TUB60404.0":
                    h = 60; w = 40; t = 4;
                    break;
                case "TUB76513.2":
                    h = 76; w = 51; t = 3.2;
                    break;
                case "TUB70703.0":
                    h = 70; w = 70; t = 3;
                    break;
                case "TUB90503.0":
                    h = 90; w = 50; t = 3;
                    break;
                case "TUB60603.6":
                    h = 60; w = 60; t = 3.6;
                    break;
                case "TUB80403.6":
                    h = 80; w = 40; t = 3.6;
                    break;
                case "TUB70703.2":
                    h = 70; w = 70; t = 3.2;
                    break;
                case "TUB90503.2":
                    h = 90; w = 50; t = 3.2;
                    break;
                case "TUB76513.6":
                    h = 76; w = 51; t = 3.6;
                    break;
                // Here h reaches three digits for the first time, so labels stop having a single
                // length. "TUB20202.0" has 10 characters, "TUB100503.0" has 11, and
                // "TUB10010010.0" further down has 13. The digits cannot be split by fixed
                // position: the first three digits after "TUB" are "202" in one label and "100" in
                // another. Every label is instead spelled out as its own case, with its three
                // numbers written directly.
                case "TUB100503.0":
                    h = 100; w = 50; t = 3;
                    break;
                case "TUB50505.0":
                    h = 50; w = 50; t = 5;
                    break;
                case "TUB60405.0":
                    h = 60; w = 40; t = 5;
                    break;
                case "TUB60604.0":
                    h = 60; w = 60; t = 4;
                    break;
                case "TUB80404.0":
                    h = 80; w = 40; t = 4;
                    break;
                case "TUB100503.2":
                    h = 100; w = 50; t = 3.2;
                    break;
                case "TUB100603.0":
                    h = 100; w = 60; t = 3;
                    break;
                case "TUB80803.0":
                    h = 80; w = 80; t = 3;
                    break;
                case "TUB76514.0":
                    h = 76; w = 51; t = 4;
                    break;
                case "TUB70703.6":
                    h = 70; w = 70; t = 3.6;
                    break;
                case "TUB90503.6":
                    h = 90; w = 50; t = 3.6;
                    break;
                case "TUB80803.2":
                    h = 80; w = 80; t = 3.2;
                    break;
                case "TUB100603.2":
                    h = 100; w = 60; t = 3.2;
                    break;
                case "TUB100503.6":
                    h = 100; w = 50; t = 3.6;
                    break;
                case "TUB50506.0":
                    h = 50; w = 50; t = 6;
                    break;
                case "TUB60406.0":
                    h = 60; w = 40; t = 6;
                    break;
                case "TUB70704.0":
                    h = 70; w = 70; t = 4;
                    break;
                case "TUB90504.0":
                    h = 90; w = 50; t = 4;
                    break;
                // The 6.3 thickness is introduced here, next to the 6.0 entry just above for the
                // same 50 by 50 size. The labels differ only in their last digit: "TUB50506.0"
                // gives t = 6 and "TUB50506.3" gives t = 6.3. The same 6 and 6.3 pairing repeats
                // for most sizes from this point on.
                case "TUB50506.3":
                    h = 50; w = 50; t = 6.3;
                    break;
                case "TUB60406.3":
                    h = 60; w = 40; t = 6.3;
                    break;
                case "TUB60605.0":
                    h = 60; w = 60; t = 5;
                    break;
                case "TUB80405.0":
                    h = 80; w = 40; t = 5;
                    break;
                case "TUB80803.6":
                    h = 80; w = 80; t = 3.6;
                    break;
                case "TUB100603.6":
                    h = 100; w = 60; t = 3.6;
                    break;
                case "TUB100504.0":
                    h = 100; w = 50; t = 4;
                    break;
                case "TUB76515.0":
                    h = 76; w = 51; t = 5;
                    break;
                case "TUB80804.0":
                    h = 80; w = 80; t = 4;
                    break;
                case "TUB100604.0":
                    h = 100; w = 60; t = 4;
                    break;
                case "TUB90903.6":
                    h = 90; w = 90; t = 3.6;
                    break;
                case "TUB120603.6":
                    h = 120; w = 60; t = 3.6;
                    break;
                case "TUB60606.0":
                    h = 60; w = 60; t = 6;
                    break;
                case "TUB80406.0":
                    h = 80; w = 40; t = 6;
                    break;
                case "TUB70705.0":
                    h = 70; w = 70; t = 5;
                    break;
                case "TUB90505.0":
                    h = 90; w = 50; t = 5;
                    break;
                case "TUB60606.3":
                    h = 60; w = 60; t = 6.3;
                    break;
                case "TUB80406.3":
                    h = 80; w = 40; t = 6.3;
                    break;
                case "TUB76516.0":
                    h = 76; w = 51; t = 6;
                    break;
                case "TUB90904.0":
                    h = 90; w = 90; t = 4;
                    break;
                case "TUB120604.0":
                    h = 120; w = 60; t = 4;
                    break;
                case "TUB100505.0":
                    h = 100; w = 50; t = 5;
                    break;
                // This is the first square size with three-digit sides. The label "TUB1001003.6"
                // holds the digits 1001003 before the decimal point, and those digits could be
                // grouped in more than one way. This case settles it as h = 100, w = 100, t = 3.6,
                // and the next label, "TUB120803.6", reads as 120, 80 and 3.6. The table, and not
                // any parsing rule, decides how each label splits.
                case "TUB1001003.6":
                    h = 100; w = 100; t = 3.6;
                    break;
                case "TUB120803.6":
                    h = 120; w = 80; t = 3.6;
                    break;
                case "TUB76516.3":
                    h = 76; w = 51; t = 6.3;
                    break;
                case "TUB80805.0":
                    h = 80; w = 80; t = 5;
                    break;
                case "TUB100605.0":
                    h = 100; w = 60; t = 5;
                    break;
                case "TUB70706.0":
                    h = 70; w = 70; t = 6;
                    break;
                case "TUB90506.0":
                    h = 90; w = 50; t = 6;
                    break;
                case "TUB1001004.0":
                    h = 100; w = 100; t = 4;
                    break;
                case "TUB120804.0":
                    h = 120; w = 80; t = 4;
                    break;
                case "TUB70706.3":
                    h = 70; w = 70; t = 6.3;
                    break;
                case "TUB90506.3":
                    h = 90; w = 50; t = 6.3;
                    break;
                case "TUB60608.0":
                    h = 60; w = 60; t = 8;
                    break;
                case "TUB80408.0":
                    h = 80; w = 40; t = 8;
                    break;
                case "TUB100506.0":
                    h = 100; w = 50; t = 6;
                    break;
                case "TUB90905.0":
                    h = 90; w = 90; t = 5;
                    break;
                case "TUB120605.0":
                    h = 120; w = 60; t = 5;
                    break;
                case "TUB100506.3":
                    h = 100; w = 50; t = 6.3;
                    break;
                case "TUB76518.0":
                    h = 76; w = 51; t = 8;
                    break;
                case "TUB80806.0":
                    h = 80; w = 80; t = 6;
                    break;
                case "TUB100606.0":
                    h = 100; w = 60; t = 6;
                    break;
                case "TUB80806.3":
                    h = 80; w = 80; t = 6.3;
                    break;
                case "TUB100606.3":
                    h = 100; w = 60; t = 6.3;
                    break;
                case "TUB1201204.0":
                    h = 120; w = 120; t = 4;
                    break;
                case "TUB160804.0":
                    h = 160; w = 80; t = 4;
                    break;
                case "TUB1001005.0":
                    h = 100; w = 100; t = 5;
                    break;
                case "TUB120805.0":
                    h = 120; w = 80; t = 5;
                    break;
                case "TUB70708.0":
                    h = 70; w = 70; t = 8;
                    break;
                case "TUB90508.0":
                    h = 90; w = 50; t = 8;
                    break;
                // The 150 by 100 pair enters with t = 4. "TUB1501004.0" splits as 150, 100 and
                // 4.0, so h = 150, w = 100, t = 4. The sizes above and below it are smaller and
                // larger again, which shows once more that neighbouring cases are not in size
                // order.
                case "TUB1501004.0":
                    h = 150; w = 100; t = 4;
                    break;
                case "TUB90906.0":
                    h = 90; w = 90; t = 6;
                    break;
                case "TUB120606.0":
                    h = 120; w = 60; t = 6;
                    break;
                case "TUB90906.3":
                    h = 90; w = 90; t = 6.3;
                    break;
                case "TUB120606.3":
                    h = 120; w = 60; t = 6.3;
                    break;
                case "TUB100508.0":
                    h = 100; w = 50; t = 8;
                    break;
                case "TUB1001006.0":
                    h = 100; w = 100; t = 6;
                    break;
                case "TUB120806.0":
                    h = 120; w = 80; t = 6;
                    break;
                case "TUB80808.0":
                    h = 80; w = 80; t = 8;
                    break;
                case "TUB100608.0":
                    h = 100; w = 60; t = 8;
                    break;
                case "TUB1201205.0":
                    h = 120; w = 120; t = 5;
                    break;
                case "TUB160805.0":
                    h = 160; w = 80; t = 5;
                    break;
                case "TUB1001006.3":
                    h = 100; w = 100; t = 6.3;
                    break;
                case "TUB120806.3":
                    h = 120; w = 80; t = 6.3;
                    break;
                case "TUB1501005.0":
                    h = 150; w = 100; t = 5;
                    break;
                case "TUB90908.0":
                    h = 90; w = 90; t = 8;
                    break;
                case "TUB120608.0":
                    h = 120; w = 60; t = 8;
                    break;
                case "TUB1401405.0":
                    h = 140; w = 140; t = 5;
                    break;
                case "TUB1201206.0":
                    h = 120; w = 120; t = 6;
                    break;
                case "TUB160806.0":
                    h = 160; w = 80; t = 6;
                    break;
                case "TUB1201206.3":
                    h = 120; w = 120; t = 6.3;
                    break;
                case "TUB1501006.0":
                    h = 150; w = 100; t = 6;
                    break;
                case "TUB160806.3":
                    h = 160; w = 80; t = 6.3;
                    break;
                case "TUB1501505.0":
                    h = 150; w = 150; t = 5;
                    break;
                case "TUB2001005.0":
                    h = 200; w = 100; t = 5;
                    break;
                case "TUB1001008.0":
                    h = 100; w = 100; t = 8;
                    break;
                case "TUB120808.0":
                    h = 120; w = 80; t = 8;
                    break;
                case "TUB1501006.3":
                    h = 150; w = 100; t = 6.3;
                    break;
                case "TUB1601605.0":
                    h = 160; w = 160; t = 5;
                    break;
                case "TUB1401406.0":
                    h = 140; w = 140; t = 6;
                    break;
                case "TUB1401406.3":
                    h = 140; w = 140; t = 6.3;
                    break;
                case "TUB1501506.0":
                    h = 150; w = 150; t = 6;
                    break;
                case "TUB2001006.0":
                    h = 200; w = 100; t = 6;
                    break;
                case "TUB1801805.0":
                    h = 180; w = 180; t = 5;
                    break;
                // This is the first two-digit thickness. In "TUB10010010.0" the part before the
                // decimal point, 10010010, has to be read as 100, 100 and 10, so h = 100, w = 100,
                // t = 10. Compared with "TUB1001006.0" for the same size with t = 6, the label is
                // one character longer. Label length alone therefore cannot tell which size it
                // names.
                case "TUB10010010.0":
                    h = 100; w = 100; t = 10;
                    break;
                // With an 80 side and two-digit thickness the label "TUB1208010.0" has 12
                // characters, as does "TUB1201208.0" a few cases later. Yet the first gives 120,
                // 80, 10 and the second gives 120, 120, 8. Two labels of equal length can name
                // quite different sizes.
                case "TUB1208010.0":
                    h = 120; w = 80; t = 10;
                    break;
                case "TUB1201208.0":
                    h = 120; w = 120; t = 8;
                    break;
                case "TUB160808.0":
                    h = 160; w = 80; t = 8;
                    break;
                case "TUB1501506.3":
                    h = 150; w = 150; t = 6.3;
                    break;
                case "TUB2001006.3":
                    h = 200; w = 100; t = 6.3;
                    break;
                case "TUB1601606.0":
                    h = 160; w = 160; t = 6;
                    break;
                case "TUB1501008.0":
                    h = 150; w = 100; t = 8;
                    break;
                case "TUB1601606.3":
                    h = 160; w = 160; t = 6.3;
                    break;
                case "TUB2002005.0":
                    h = 200; w = 200; t = 5;
                    break;
                case "TUB2501505.0":
                    h = 250; w = 150; t = 5;
                    break;
                case "TUB1801806.0":
                    h = 180; w = 180; t = 6;
                    break;
                case "TUB1401408.0":
                    h = 140; w = 140; t = 8;
                    break;
                case "TUB12012010.0":
                    h = 120; w = 120; t = 10;
                    break;
                case "TUB1608010.0":
                    h = 160; w = 80; t = 10;
                    break;
                case "TUB1801806.3":
                    h = 180; w = 180; t = 6.3;
                    break;
                case "TUB1501508.0":
                    h = 150; w = 150; t = 8;
                    break;
                case "TUB2001008.0":
                    h = 200; w = 100; t = 8;
                    break;
                case "TUB15010010.0":
                    h = 150; w = 100; t = 10;
                    break;
                case "TUB2002006.0":
                    h = 200; w = 200; t = 6;
                    break;
                case "TUB2501506.0":
                    h = 250; w = 150; t = 6;
                    break;
                case "TUB1601608.0":
                    h = 160; w = 160; t = 8;
                    break;
                case "TUB2002006.3":
                    h = 200; w = 200; t = 6.3;
                    break;
                case "TUB2501506.3":
                    h = 250; w = 150; t = 6.3;
                    break;
                case "TUB2502505.0":
                    h = 250; w = 250; t = 5;
                    break;
                case "TUB3002005.0":
                    h = 300; w = 200; t = 5;
                    break;
                case "TUB12012012.0":
                    h = 120; w = 120; t = 12;
                    break;
                case "TUB1608012.0":
                    h = 160; w = 80; t = 12;
                    break;
                case "TUB14014010.0":
                    h = 140; w = 140; t = 10;
                    break;
                // Thickness 12 and 12.5 both appear for the 120 by 120 size, as "TUB12012012.0"
                // and "TUB12012012.5". The code assigns t = 12 for the first and t = 12.5 for the
                // second. The same 12 and 12.5 pairing occurs for many larger sizes further down,
                // each as two separate labels.
                case "TUB12012012.5":
                    h = 120; w = 120; t = 12.5;
                    break;
                case "TUB1608012.5":
                    h = 160; w = 80; t = 12.5;
                    break;
                case "TUB15010012.0":
                    h = 150; w = 100; t = 12;
                    break;
                case "TUB1801808.0":
                    h = 180; w = 180; t = 8;
                    break;
                case "TUB15010012.5":
                    h = 150; w = 100; t = 12.5;
                    break;
                case "TUB15015010.0":
                    h = 150; w = 150; t = 10;
                    break;
                case "TUB20010010.0":
                    h = 200; w = 100; t = 10;
                    break;
                case "TUB2502506.0":
                    h = 250; w = 250; t = 6;
                    break;
                case "TUB3002006.0":
                    h = 300; w = 200; t = 6;
                    break;
                case "TUB16016010.0":
                    h = 160; w = 160; t = 10;
                    break;
                case "TUB14014012.0":
                    h = 140; w = 140; t = 12;
                    break;
                case "TUB2002008.0":
                    h = 200; w = 200; t = 8;
                    break;
                case "TUB2501508.0":
                    h = 250; w = 150; t = 8;
                    break;
                case "TUB2502506.3":
                    h = 250; w = 250; t = 6.3;
                    break;
                case "TUB3002006.3":
                    h = 300; w = 200; t = 6.3;
                    break;
                case "TUB14014012.5":
                    h = 140; w = 140; t = 12.5;
                    break;
                case "TUB15015012.0":
                    h = 150; w = 150; t = 12;
                    break;
                case "TUB20010012.0":
                    h = 200; w = 100; t = 12;
                    break;
                case "TUB18018010.0":
                    h = 180; w = 180; t = 10;
                    break;
                case "TUB15015012.5":
                    h = 150; w = 150; t = 12.5;
                    break;
                case "TUB20010012.5":
                    h = 200; w = 100; t = 12.5;
                    break;
                case "TUB16016012.0":
                    h = 160; w = 160; t = 12;
                    break;
                // From here the sides reach 300 and 400. "TUB3003006.0" gives h = 300, w = 300, t
                // = 6, and "TUB4002006.0" gives h = 400, w = 200, t = 6. Two labels that share
                // their leading digits "300" or "400" are still matched only as whole strings, so
                // a partial or prefix match never selects a case.
                case "TUB3003006.0":
                    h = 300; w = 300; t = 6;
                    break;
                case "TUB4002006.0":
                    h = 400; w = 200; t = 6;
                    break;
                case "TUB16016012.5":
                    h = 160; w = 160; t = 12.5;
                    break;
                case "TUB3003006.3":
                    h = 300; w = 300; t = 6.3;
                    break;
                case "TUB4002006.3":
                    h = 400; w = 200; t = 6.3;
                    break;
                case "TUB20020010.0":
                    h = 200; w = 200; t = 10;
                    break;
                case "TUB25015010.0":
                    h = 250; w = 150; t = 10;
                    break;
                case "TUB2502508.0":
                    h = 250; w = 250; t = 8;
                    break;
                case "TUB3002008.0":
                    h = 300; w = 200; t = 8;
                    break;
                case "TUB18018012.0":
                    h = 180; w = 180; t = 12;
                    break;
                case "TUB18018012.5":
                    h = 180; w = 180; t = 12.5;
                    break;
                // Thickness 16 starts here. In "TUB15015016.0" the digits 15015016 split as 150,
                // 150 and 16, so h = 150, w = 150, t = 16. The 200 by 100 entry that follows,
                // "TUB20010016.0", gives h = 200, w = 100, t = 16.
                case "TUB15015016.0":
                    h = 150; w = 150; t = 16;
                    break;
                case "TUB20010016.0":
                    h = 200; w = 100; t = 16;
                    break;
                case "TUB20020012.0":
                    h = 200; w = 200; t = 12;
                    break;
                case "TUB25015012.0":
                    h = 250; w = 150; t = 12;
                    break;
                case "TUB16016016.0":
                    h = 160; w = 160; t = 16;
                    break;
                case "TUB20020012.5":
                    h = 200; w = 200; t = 12.5;
                    break;
                case "TUB25015012.5":
                    h = 250; w = 150; t = 12.5;
                    break;
                case "TUB3003008.0":
                    h = 300; w = 300; t = 8;
                    break;
                case "TUB4002008.0":
                    h = 400; w = 200; t = 8;
                    break;
                case "TUB25025010.0":
                    h = 250; w = 250; t = 10;
                    break;
                case "TUB30020010.0":
                    h = 300; w = 200; t = 10;
                    break;
                case "TUB18018016.0":
                    h = 180; w = 180; t = 16;
                    break;
                case "TUB3503508.0":
                    h = 350; w = 350; t = 8;
                    break;
                case "TUB4502508.0":
                    h = 450; w = 250; t = 8;
                    break;
                case "TUB25025012.0":
                    h = 250; w = 250; t = 12;
                    break;
                case "TUB30020012.0":
                    h = 300; w = 200; t = 12;
                    break;
                case "TUB20020016.0":
                    h = 200; w = 200; t = 16;
                    break;
                case "TUB25015016.0":
                    h = 250; w = 150; t = 16;
                    break;
                case "TUB30030010.0":
                    h = 300; w = 300; t = 10;
                    break;
                case "TUB40020010.0":
                    h = 400; w = 200; t = 10;
                    break;
                case "TUB25025012.5":
                    h = 250; w = 250; t = 12.5;
                    break;
                case "TUB30020012.5":
                    h = 300; w = 200; t = 12.5;
                    break;
                case "TUB4004008.0":
                    h = 400; w = 400; t = 8;
                    break;
                case "TUB5003008.0":
                    h = 500; w = 300; t = 8;
                    break;
                case "TUB35035010.0":
                    h = 350; w = 350; t = 10;
                    break;
                case "TUB45025010.0":
                    h = 450; w = 250; t = 10;
                    break;
                case "TUB30030012.0":
                    h = 300; w = 300; t = 12;
                    break;
                case "TUB40020012.0":
                    h = 400; w = 200; t = 12;
                    break;
                case "TUB30030012.5":
                    h = 300; w = 300; t = 12.5;
                    break;
                case "TUB40020012.5":
                    h = 400; w = 200; t = 12.5;
                    break;
                case "TUB25025016.0":
                    h = 250; w = 250; t = 16;
                    break;
                case "TUB30020016.0":
                    h = 300; w = 200; t = 16;
                    break;
                case "TUB40040010.0":
                    h = 400; w = 400; t = 10;
                    break;
                case "TUB50030010.0":
                    h = 500; w = 300; t = 10;
                    break;
                case "TUB35035012.0":
                    h = 350; w = 350; t = 12;
                    break;
                case "TUB45025012.0":
                    h = 450; w = 250; t = 12;
                    break;
                case "TUB35035012.5":
                    h = 350; w = 350; t = 12.5;
                    break;
                case "TUB45025012.5":
                    h = 450; w = 250; t = 12.5;
                    break;
                case "TUB30030016.0":
                    h = 300; w = 300; t = 16;
                    break;
                case "TUB40020016.0":
                    h = 400; w = 200; t = 16;
                    break;
                case "TUB40040012.0":
                    h = 400; w = 400; t = 12;
                    break;
                case "TUB50030012.0":
                    h = 500; w = 300; t = 12;
                    break;
                case "TUB40040012.5":
                    h = 400; w = 400; t = 12.5;
                    break;
                case "TUB50030012.5":
                    h = 500; w = 300; t = 12.5;
                    break;
                case "TUB45045012.0":
                    h = 450; w = 450; t = 12;
                    break;
                case "TUB35035016.0":
                    h = 350; w = 350; t = 16;
                    break;
                case "TUB45025016.0":
                    h = 450; w = 250; t = 16;
                    break;
                case "TUB50050012.0":
                    h = 500; w = 500; t = 12;
                    break;
                // Thickness 19 appears for the 350 by 350 size. After this the thickness steps for
                // the large square sizes are 16, 19, 22, 25, 28, 32, 36 and 40, each given as its
                // own case, for example "TUB35035022.0" with t = 22 and "TUB35035025.0" with t =
                // 25.
                case "TUB35035019.0":
                    h = 350; w = 350; t = 19;
                    break;
                case "TUB40040016.0":
                    h = 400; w = 400; t = 16;
                    break;
                case "TUB50030016.0":
                    h = 500; w = 300; t = 16;
                    break;
                case "TUB45045016.0":
                    h = 450; w = 450; t = 16;
                    break;
                case "TUB35035022.0":
                    h = 350; w = 350; t = 22;
                    break;
                case "TUB40040020.0":
                    h = 400; w = 400; t = 20;
                    break;
                case "TUB50030020.0":
                    h = 500; w = 300; t = 20;
                    break;
                case "TUB50050016.0":
                    h = 500; w = 500; t = 16;
                    break;
                case "TUB35035025.0":
                    h = 350; w = 350; t = 25;
                    break;
                case "TUB45045019.0":
                    h = 450; w = 450; t = 19;
                    break;
                case "TUB40040022.0":
                    h = 400; w = 400; t = 22;
                    break;
                // The 550 by 550 size begins at t = 16. From about here on most entries are
                // square, so h and w receive the same value. The only non-square cases after this
                // point are the 500 by 300 sizes listed just above.
                case "TUB55055016.0":
                    h = 550; w = 550; t = 16;
                    break;
                case "TUB50050019.0":
                    h = 500; w = 500; t = 19;
                    break;
                case "TUB40040025.0":
                    h = 400; w = 400; t = 25;
                    break;
                case "TUB45045022.0":
                    h = 450; w = 450; t = 22;
                    break;
                case "TUB55055019.0":
                    h = 550; w = 550; t = 19;
                    break;
                case "TUB50050022.0":
                    h = 500; w = 500; t = 22;
                    break;
                case "TUB45045025.0":
                    h = 450; w = 450; t = 25;
                    break;
                case "TUB45045028.0":
                    h = 450; w = 450; t = 28;
                    break;
                case "TUB55055022.0":
                    h = 550; w = 550; t = 22;
                    break;
                case "TUB50050025.0":
                    h = 500; w = 500; t = 25;
                    break;
                case "TUB50050028.0":
                    h = 500; w = 500; t = 28;
                    break;
                case "TUB45045032.0":
                    h = 450; w = 450; t = 32;
                    break;
                case "TUB55055025.0":
                    h = 550; w = 550; t = 25;
                    break;
                // The 600 by 600 size starts at t = 25. "TUB60060025.0" splits as 600, 600 and 25,
                // so h = 600, w = 600, t = 25. No entry above this point has a side larger than
                // 550.
                case "TUB60060025.0":
                    h = 600; w = 600; t = 25;
                    break;
                case "TUB55055028.0":
                    h = 550; w = 550; t = 28;
                    break;
                case "TUB50050032.0":
                    h = 500; w = 500; t = 32;
                    break;
                case "TUB60060028.0":
                    h = 600; w = 600; t = 28;
                    break;
                case "TUB50050036.0":
                    h = 500; w = 500; t = 36;
                    break;
                case "TUB55055032.0":
                    h = 550; w = 550; t = 32;
                    break;
                case "TUB70070025.0":
                    h = 700; w = 700; t = 25;
                    break;
                case "TUB60060032.0":
                    h = 600; w = 600; t = 32;
                    break;
                case "TUB55055036.0":
                    h = 550; w = 550; t = 36;
                    break;
                case "TUB70070028.0":
                    h = 700; w = 700; t = 28;
                    break;
                case "TUB55055040.0":
                    h = 550; w = 550; t = 40;
                    break;
                case "TUB60060036.0":
                    h = 600; w = 600; t = 36;
                    break;
                case "TUB70070032.0":
                    h = 700; w = 700; t = 32;
                    break;
                case "TUB60060040.0":
                    h = 600; w = 600; t = 40;
                    break;
                case "TUB70070036.0":
                    h = 700; w = 700; t = 36;
                    break;
                // This is the last case and the largest section in the table, with h = 700, w =
                // 700 and t = 40. Over the whole table h and w run from 20 to 700 and t from 2 to
                // 40. The switch has no default branch, so any label outside these cases leaves
                // the method without assigning h, w or t.
                case "TUB70070040.0":
                    h = 700; w = 700; t = 40;
                    break;
            }
		}
	}
}
