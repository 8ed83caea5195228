/*
 * Maps a steel tube section name to its height, width and wall thickness for the StaadProToIOM
 * conversion. The class is partial, and this part adds one private static lookup that other
 * StaadProToIOM code can call when it meets a name starting with "TUB". The result comes back
 * through three ref parameters, not a return value. A name that is not in the table leaves all
 * three values exactly as the caller set them. So the caller should set defaults first, and must
 * judge a match by checking whether the values changed.
 */
using PrideZa.Plugin;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel;
using CI.BasicTypes;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Connection;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// Looks up nameSec with an exact, case-sensitive string match and writes the matching h, w
        /// and t. There is no default branch and no return value, so an unknown name writes nothing
        /// and gives no error. Because the parameters are ref rather than out, the caller must
        /// initialise them before the call, and any value it sets first survives a miss. Parameter
        /// order is (name, w, h, t), but the first number in a name goes to h. Keep that swap in
        /// mind when calling by position, so width and height do not trade places.
        /// </summary>
        private static void TUB_EC(string nameSec, ref double w, ref double h, ref double t)
        {
            // This is a switch on a string, so each label is compared ordinally, with exact case
            // and characters. "tub40402", a name with trailing spaces, or any other spelling not
            // listed falls through with no effect. A null nameSec matches no label, because C#
            // switch never matches null to a string constant, so it also leaves the outputs
            // untouched. Since the labels are compile-time constants, the compiler rejects a
            // duplicate label. Any new name must therefore be spelled differently from every
            // existing one.
            switch (nameSec)
            {
                // The name packs height, width and a truncated wall thickness, in that order,
                // after "TUB". Here "40402" splits as 40 / 40 / 2, yet t is set to 2.6. The
                // trailing digits only give the whole-number part of the thickness, so the true
                // thickness has to come from this table.
                case "TUB40402":
                    h = 40;
                    w = 40;
                    t = 2.6;
                    break;
                // This is the first non-square entry. "50302" reads as 50 / 30 / 2, and the larger
                // figure goes to h. Across this table, h is never smaller than w, so the first
                // figure in a name is always the larger or equal side.
                case "TUB50302":
                    h = 50;
                    w = 30;
                    t = 2.6;
                    break;
                case "TUB40403":
                    h = 40;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB50303":
                    h = 50;
                    w = 30;
                    t = 3.2;
                    break;
                case "TUB40404":
                    h = 40;
                    w = 40;
                    t = 4;
                    break;
                case "TUB50304":
                    h = 50;
                    w = 30;
                    t = 4;
                    break;
                case "TUB50503":
                    h = 50;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB60403":
                    h = 60;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB60603":
                    h = 60;
                    w = 60;
                    t = 3.2;
                    break;
                // "80403" splits into 80, 40 and 3, giving h = 80, w = 40 and t = 3.2. The split
                // has no fixed widths, so the boundaries come from knowing the listed sizes, not
                // from a character rule.
                case "TUB80403":
                    h = 80;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB50504":
                    h = 50;
                    w = 50;
                    t = 4;
                    break;
                case "TUB60404":
                    h = 60;
                    w = 40;
                    t = 4;
                    break;
                case "TUB90503":
                    h = 90;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB50505":
                    h = 50;
                    w = 50;
                    t = 5;
                    break;
                case "TUB60604":
                    h = 60;
                    w = 60;
                    t = 4;
                    break;
                case "TUB80404":
                    h = 80;
                    w = 40;
                    t = 4;
                    break;
                case "TUB100503":
                    h = 100;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB90504":
                    h = 90;
                    w = 50;
                    t = 4;
                    break;
                case "TUB60605":
                    h = 60;
                    w = 60;
                    t = 5;
                    break;
                // The name ends in 3, like "TUB80403" above, but this entry gives t = 3.6, not
                // 3.2. The same trailing digit can stand for different thicknesses. That is why
                // parsing the name with one rule, such as adding a fixed fraction to the last
                // digit, would give a wrong t for some sections.
                case "TUB80803":
                    h = 80;
                    w = 80;
                    t = 3.6;
                    break;
                case "TUB80405":
                    h = 80;
                    w = 40;
                    t = 5;
                    break;
                case "TUB100504":
                    h = 100;
                    w = 50;
                    t = 4;
                    break;
                case "TUB80804":
                    h = 80;
                    w = 80;
                    t = 4;
                    break;
                // "120603" splits as 120 / 60 / 3 and also maps to t = 3.6, like the 80 x 80 entry
                // above. Both differ from the 3.2 used for the smaller sections that end in 3.
                case "TUB120603":
                    h = 120;
                    w = 60;
                    t = 3.6;
                    break;
                case "TUB90505":
                    h = 90;
                    w = 50;
                    t = 5;
                    break;
                case "TUB100505":
                    h = 100;
                    w = 50;
                    t = 5;
                    break;
                case "TUB80805":
                    h = 80;
                    w = 80;
                    t = 5;
                    break;
                // This is the first name with seven digits. "1001004" splits as 100 / 100 / 4,
                // while the six-digit names above split 2+2+2 or 3+2+1. The digit count alone does
                // not fix the split: seven digits can also be 3+3+1 here or 3+2+2 in "TUB1608010"
                // below. So each name needs its own entry.
                case "TUB1001004":
                    h = 100;
                    w = 100;
                    t = 4;
                    break;
                case "TUB120605":
                    h = 120;
                    w = 60;
                    t = 5;
                    break;
                // "TUB80806" gives t = 6.3, and so does the next label, "TUB80806.3". Two
                // spellings of the same section are listed, so a source that writes the thickness
                // in full still matches. The ".0" spelling is handled in the second block.
                case "TUB80806":
                    h = 80;
                    w = 80;
                    t = 6.3;
                    break;
                // A label that spells out the fractional thickness is found only for the 80 x 80 x
                // 6.3 section. Other 6.3 sections, such as "TUB120606", match only their short or
                // ".0" forms, so "TUB120606.3" would fall through and leave the outputs unchanged.
                case "TUB80806.3":
                    h = 80;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1001005":
                    h = 100;
                    w = 100;
                    t = 5;
                    break;
                case "TUB120805":
                    h = 120;
                    w = 80;
                    t = 5;
                    break;
                case "TUB120606":
                    h = 120;
                    w = 60;
                    t = 6.3;
                    break;
                case "TUB140805":
                    h = 140;
                    w = 80;
                    t = 5;
                    break;
                case "TUB160805":
                    h = 160;
                    w = 80;
                    t = 5;
                    break;
                case "TUB1201205":
                    h = 120;
                    w = 120;
                    t = 5;
                    break;
                case "TUB1001006":
                    h = 100;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB120806":
                    h = 120;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1501005":
                    h = 150;
                    w = 100;
                    t = 5;
                    break;
                case "TUB140806":
                    h = 140;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1401405":
                    h = 140;
                    w = 140;
                    t = 5;
                    break;
                case "TUB1201206":
                    h = 120;
                    w = 120;
                    t = 6.3;
                    break;
                case "TUB160806":
                    h = 160;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB2001005":
                    h = 200;
                    w = 100;
                    t = 5;
                    break;
                // "1001008" reads as 100 / 100 / 8. This time the trailing digit is the thickness
                // itself, with no fraction added. The table mixes whole thicknesses (4, 5, 8, 10,
                // 16) with fractional ones (2.6, 3.2, 3.6, 6.3, 12.5).
                case "TUB1001008":
                    h = 100;
                    w = 100;
                    t = 8;
                    break;
                case "TUB120808":
                    h = 120;
                    w = 80;
                    t = 8;
                    break;
                case "TUB1501006":
                    h = 150;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB140808":
                    h = 140;
                    w = 80;
                    t = 8;
                    break;
                case "TUB1401406":
                    h = 140;
                    w = 140;
                    t = 6.3;
                    break;
                // This is the first eight-digit name. "10010010" splits as 100 / 100 / 10, because
                // a thickness of 10 or more takes two digits. Names grow with both the side
                // lengths and the thickness, so their length does not track the size of the tube.
                case "TUB10010010":
                    h = 100;
                    w = 100;
                    t = 10;
                    break;
                case "TUB1201208":
                    h = 120;
                    w = 120;
                    t = 8;
                    break;
                case "TUB160808":
                    h = 160;
                    w = 80;
                    t = 8;
                    break;
                case "TUB2001006":
                    h = 200;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB1501008":
                    h = 150;
                    w = 100;
                    t = 8;
                    break;
                case "TUB1601606":
                    h = 160;
                    w = 160;
                    t = 6.3;
                    break;
                case "TUB1401408":
                    h = 140;
                    w = 140;
                    t = 8;
                    break;
                // "12012010" splits as 120 / 120 / 10. Compare "TUB1201208" above, which is the
                // same outer size with t = 8 and a two-digit thickness field that has lost a
                // digit.
                case "TUB12012010":
                    h = 120;
                    w = 120;
                    t = 10;
                    break;
                // "1608010" has seven digits but splits as 160 / 80 / 10, so h = 160, w = 80 and t
                // = 10. A reader who assumed a 3+3+1 layout would get 160 / 801 / 0. This entry
                // shows why the code matches whole strings and does not slice them.
                case "TUB1608010":
                    h = 160;
                    w = 80;
                    t = 10;
                    break;
                case "TUB1801806":
                    h = 180;
                    w = 180;
                    t = 6.3;
                    break;
                case "TUB2001008":
                    h = 200;
                    w = 100;
                    t = 8;
                    break;
                case "TUB1601608":
                    h = 160;
                    w = 160;
                    t = 8;
                    break;
                case "TUB2002006":
                    h = 200;
                    w = 200;
                    t = 6.3;
                    break;
                case "TUB2501506":
                    h = 250;
                    w = 150;
                    t = 6.3;
                    break;
                case "TUB1801808":
                    h = 180;
                    w = 180;
                    t = 8;
                    break;
                case "TUB20010010":
                    h = 200;
                    w = 100;
                    t = 10;
                    break;
                case "TUB16016010":
                    h = 160;
                    w = 160;
                    t = 10;
                    break;
                case "TUB2002008":
                    h = 200;
                    w = 200;
                    t = 8;
                    break;
                case "TUB2501508":
                    h = 250;
                    w = 150;
                    t = 8;
                    break;
                case "TUB2502506":
                    h = 250;
                    w = 250;
                    t = 6.3;
                    break;
                case "TUB3002006":
                    h = 300;
                    w = 200;
                    t = 6.3;
                    break;
                case "TUB18018010":
                    h = 180;
                    w = 180;
                    t = 10;
                    break;
                // "16016012" gives t = 12.5. The last two digits carry the whole-number part 12,
                // and the .5 comes only from this table. The same pattern holds for every name
                // ending in 12 below.
                case "TUB16016012":
                    h = 160;
                    w = 160;
                    t = 12.5;
                    break;
                case "TUB20020010":
                    h = 200;
                    w = 200;
                    t = 10;
                    break;
                case "TUB25015010":
                    h = 250;
                    w = 150;
                    t = 10;
                    break;
                case "TUB2502508":
                    h = 250;
                    w = 250;
                    t = 8;
                    break;
                case "TUB3002008":
                    h = 300;
                    w = 200;
                    t = 8;
                    break;
                case "TUB20020012":
                    h = 200;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB25025010":
                    h = 250;
                    w = 250;
                    t = 10;
                    break;
                case "TUB30020010":
                    h = 300;
                    w = 200;
                    t = 10;
                    break;
                case "TUB30030010":
                    h = 300;
                    w = 300;
                    t = 10;
                    break;
                // This sets the largest height in the table, h = 400, and is paired with w = 200.
                // Larger values reach the caller only through names that are not listed, in which
                // case the caller's own initial values stay in place.
                case "TUB40020010":
                    h = 400;
                    w = 200;
                    t = 10;
                    break;
                // "20020016" gives a 16 wall, the thickest value in the table. Like 10, 12.5 and
                // 16 elsewhere, it takes two digits at the end of the name.
                case "TUB20020016":
                    h = 200;
                    w = 200;
                    t = 16;
                    break;
                case "TUB25025012":
                    h = 250;
                    w = 250;
                    t = 12.5;
                    break;
                case "TUB30020012":
                    h = 300;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB35035010":
                    h = 350;
                    w = 350;
                    t = 10;
                    break;
                case "TUB30030012":
                    h = 300;
                    w = 300;
                    t = 12.5;
                    break;
                case "TUB40020012":
                    h = 400;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB25025016":
                    h = 250;
                    w = 250;
                    t = 16;
                    break;
                case "TUB35035012":
                    h = 350;
                    w = 350;
                    t = 12.5;
                    break;
                case "TUB30030016":
                    h = 300;
                    w = 300;
                    t = 16;
                    break;
                case "TUB40020016":
                    h = 400;
                    w = 200;
                    t = 16;
                    break;
                // This is the last entry of the block without a suffix. The 350 x 350 x 16 section
                // has the largest width and thickness at once. The block that follows adds ".0"
                // spellings, and a name must appear there too to match in that form.
                case "TUB35035016":
                    h = 350;
                    w = 350;
                    t = 16;
                    break;

                // Each label from here to the end is a name from the block above with ".0" added,
                // and it sets the same h, w and t as that entry. These labels match names that
                // carry a decimal point. Adding a section to one block without the other makes it
                // match in only one spelling.
                case "TUB40402.0":
                    h = 40;
                    w = 40;
                    t = 2.6;
                    break;
                case "TUB50302.0":
                    h = 50;
                    w = 30;
                    t = 2.6;
                    break;
                case "TUB40403.0":
                    h = 40;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB50303.0":
                    h = 50;
                    w = 30;
                    t = 3.2;
                    break;
                case "TUB40404.0":
                    h = 40;
                    w = 40;
                    t = 4;
                    break;
                case "TUB50304.0":
                    h = 50;
                    w = 30;
                    t = 4;
                    break;
                case "TUB50503.0":
                    h = 50;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB60403.0":
                    h = 60;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB60603.0":
                    h = 60;
                    w = 60;
                    t = 3.2;
                    break;
                // "TUB80403.0" matches its short form above: h = 80, w = 40, t = 3.2. The ".0"
                // does not change the thickness, which is still taken from the table and not from
                // the suffix.
                case "TUB80403.0":
                    h = 80;
                    w = 40;
                    t = 3.2;
                    break;
                case "TUB50504.0":
                    h = 50;
                    w = 50;
                    t = 4;
                    break;
                case "TUB60404.0":
                    h = 60;
                    w = 40;
                    t = 4;
                    break;
                case "TUB90503.0":
                    h = 90;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB50505.0":
                    h = 50;
                    w = 50;
                    t = 5;
                    break;
                case "TUB60604.0":
                    h = 60;
                    w = 60;
                    t = 4;
                    break;
                case "TUB80404.0":
                    h = 80;
                    w = 40;
                    t = 4;
                    break;
                case "TUB100503.0":
                    h = 100;
                    w = 50;
                    t = 3.2;
                    break;
                case "TUB90504.0":
                    h = 90;
                    w = 50;
                    t = 4;
                    break;
                case "TUB60605.0":
                    h = 60;
                    w = 60;
                    t = 5;
                    break;
                // As in the short form, "TUB80803.0" maps to t = 3.6. The suffixed block keeps the
                // same entry-by-entry thicknesses, including the cases where a trailing 3 does not
                // mean 3.2.
                case "TUB80803.0":
                    h = 80;
                    w = 80;
                    t = 3.6;
                    break;
                case "TUB80405.0":
                    h = 80;
                    w = 40;
                    t = 5;
                    break;
                case "TUB100504.0":
                    h = 100;
                    w = 50;
                    t = 4;
                    break;
                case "TUB80804.0":
                    h = 80;
                    w = 80;
                    t = 4;
                    break;
                case "TUB120603.0":
                    h = 120;
                    w = 60;
                    t = 3.6;
                    break;
                case "TUB90505.0":
                    h = 90;
                    w = 50;
                    t = 5;
                    break;
                case "TUB100505.0":
                    h = 100;
                    w = 50;
                    t = 5;
                    break;
                case "TUB80805.0":
                    h = 80;
                    w = 80;
                    t = 5;
                    break;
                case "TUB1001004.0":
                    h = 100;
                    w = 100;
                    t = 4;
                    break;
                case "TUB120605.0":
                    h = 120;
                    w = 60;
                    t = 5;
                    break;
                // This is the ".0" form of the 80 x 80 x 6.3 section. Together with "TUB80806" and
                // "TUB80806.3", it is the only section reachable through three spellings.
                case "TUB80806.0":
                    h = 80;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1001005.0":
                    h = 100;
                    w = 100;
                    t = 5;
                    break;
                case "TUB120805.0":
                    h = 120;
                    w = 80;
                    t = 5;
                    break;
                case "TUB120606.0":
                    h = 120;
                    w = 60;
                    t = 6.3;
                    break;
                case "TUB140805.0":
                    h = 140;
                    w = 80;
                    t = 5;
                    break;
                case "TUB160805.0":
                    h = 160;
                    w = 80;
                    t = 5;
                    break;
                case "TUB1201205.0":
                    h = 120;
                    w = 120;
                    t = 5;
                    break;
                case "TUB1001006.0":
                    h = 100;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB120806.0":
                    h = 120;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1501005.0":
                    h = 150;
                    w = 100;
                    t = 5;
                    break;
                case "TUB140806.0":
                    h = 140;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB1401405.0":
                    h = 140;
                    w = 140;
                    t = 5;
                    break;
                case "TUB1201206.0":
                    h = 120;
                    w = 120;
                    t = 6.3;
                    break;
                case "TUB160806.0":
                    h = 160;
                    w = 80;
                    t = 6.3;
                    break;
                case "TUB2001005.0":
                    h = 200;
                    w = 100;
                    t = 5;
                    break;
                case "TUB1001008.0":
                    h = 100;
                    w = 100;
                    t = 8;
                    break;
                case "TUB120808.0":
                    h = 120;
                    w = 80;
                    t = 8;
                    break;
                case "TUB1501006.0":
                    h = 150;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB140808.0":
                    h = 140;
                    w = 80;
                    t = 8;
                    break;
                case "TUB1401406.0":
                    h = 140;
                    w = 140;
                    t = 6.3;
                    break;
                // "TUB10010010.0" splits as 100 / 100 / 10 before the suffix, the same as its
                // short form. The suffix sits after the two-digit thickness field and is not part
                // of it.
                case "TUB10010010.0":
                    h = 100;
                    w = 100;
                    t = 10;
                    break;
                case "TUB1201208.0":
                    h = 120;
                    w = 120;
                    t = 8;
                    break;
                case "TUB160808.0":
                    h = 160;
                    w = 80;
                    t = 8;
                    break;
                case "TUB2001006.0":
                    h = 200;
                    w = 100;
                    t = 6.3;
                    break;
                case "TUB1501008.0":
                    h = 150;
                    w = 100;
                    t = 8;
                    break;
                case "TUB1601606.0":
                    h = 160;
                    w = 160;
                    t = 6.3;
                    break;
                case "TUB1401408.0":
                    h = 140;
                    w = 140;
                    t = 8;
                    break;
                case "TUB12012010.0":
                    h = 120;
                    w = 120;
                    t = 10;
                    break;
                case "TUB1608010.0":
                    h = 160;
                    w = 80;
                    t = 10;
                    break;
                case "TUB1801806.0":
                    h = 180;
                    w = 180;
                    t = 6.3;
                    break;
                case "TUB2001008.0":
                    h = 200;
                    w = 100;
                    t = 8;
                    break;
                case "TUB1601608.0":
                    h = 160;
                    w = 160;
                    t = 8;
                    break;
                case "TUB2002006.0":
                    h = 200;
                    w = 200;
                    t = 6.3;
                    break;
                case "TUB2501506.0":
                    h = 250;
                    w = 150;
                    t = 6.3;
                    break;
                case "TUB1801808.0":
                    h = 180;
                    w = 180;
                    t = 8;
                    break;
                case "TUB20010010.0":
                    h = 200;
                    w = 100;
                    t = 10;
                    break;
                case "TUB16016010.0":
                    h = 160;
                    w = 160;
                    t = 10;
                    break;
                case "TUB2002008.0":
                    h = 200;
                    w = 200;
                    t = 8;
                    break;
                case "TUB2501508.0":
                    h = 250;
                    w = 150;
                    t = 8;
                    break;
                case "TUB2502506.0":
                    h = 250;
                    w = 250;
                    t = 6.3;
                    break;
                case "TUB3002006.0":
                    h = 300;
                    w = 200;
                    t = 6.3;
                    break;
                case "TUB18018010.0":
                    h = 180;
                    w = 180;
                    t = 10;
                    break;
                // "TUB16016012.0" gives t = 12.5, not 12.0. The ".0" here is a spelling variant
                // and not a decimal part of the thickness.
                case "TUB16016012.0":
                    h = 160;
                    w = 160;
                    t = 12.5;
                    break;
                case "TUB20020010.0":
                    h = 200;
                    w = 200;
                    t = 10;
                    break;
                case "TUB25015010.0":
                    h = 250;
                    w = 150;
                    t = 10;
                    break;
                case "TUB2502508.0":
                    h = 250;
                    w = 250;
                    t = 8;
                    break;
                case "TUB3002008.0":
                    h = 300;
                    w = 200;
                    t = 8;
                    break;
                case "TUB20020012.0":
                    h = 200;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB25025010.0":
                    h = 250;
                    w = 250;
                    t = 10;
                    break;
                case "TUB30020010.0":
                    h = 300;
                    w = 200;
                    t = 10;
                    break;
                case "TUB30030010.0":
                    h = 300;
                    w = 300;
                    t = 10;
                    break;
                case "TUB40020010.0":
                    h = 400;
                    w = 200;
                    t = 10;
                    break;
                case "TUB20020016.0":
                    h = 200;
                    w = 200;
                    t = 16;
                    break;
                case "TUB25025012.0":
                    h = 250;
                    w = 250;
                    t = 12.5;
                    break;
                case "TUB30020012.0":
                    h = 300;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB35035010.0":
                    h = 350;
                    w = 350;
                    t = 10;
                    break;
                case "TUB30030012.0":
                    h = 300;
                    w = 300;
                    t = 12.5;
                    break;
                case "TUB40020012.0":
                    h = 400;
                    w = 200;
                    t = 12.5;
                    break;
                case "TUB25025016.0":
                    h = 250;
                    w = 250;
                    t = 16;
                    break;
                case "TUB35035012.0":
                    h = 350;
                    w = 350;
                    t = 12.5;
                    break;
                case "TUB30030016.0":
                    h = 300;
                    w = 300;
                    t = 16;
                    break;
                case "TUB40020016.0":
                    h = 400;
                    w = 200;
                    t = 16;
                    break;
                // This is the final label. After it the switch ends without a default, so any name
                // not matched above returns with h, w and t unchanged from their values on entry.
                case "TUB35035016.0":
                    h = 350;
                    w = 350;
                    t = 16;
                    break;
            }

        }
    }
}
