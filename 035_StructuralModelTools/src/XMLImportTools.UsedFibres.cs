/*
 * Builds a fixed list of CssFibre pairs for a steel section, chosen by the catalogue name, the
 * section type and the catalogue item. A single static method trims the two shorter inputs and
 * walks an if/else chain: the catalogue picks a group, then the type or item picks a branch that
 * fills a new list in a set order. When a list is built, the method calls InstanceHolder02.Invoke
 * with a fixed Guid and the class's actualCssName value before returning. Unmatched inputs return
 * null and skip that call.
 */
using CI.ServicesCommon.Services.ResultData;
using CI.StructuralElements;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using CostEstimationTools;
using MaterialService;
using CrossSectionsStandards;
using CrossSectionsStandards.CrossSectionSizes;
using CrossSectionsStandards.Standards;
using CI.CrossSection.Stl;
using GALVENO.StructModel;
using CI.DataModel.Structure.StoredCrossSections;
using CI.Geometry3D;
using CI.CrossSection.Stored;
using CI.CrossSection;
using CI.DataModel.Structure;
using CI.Geometry2D;
using CrossSectionsStandards_Reinforcement;
using CI.ReinforcedSection;
using CI.Material;
using CI.CrossSection.Cross;
using Singletons;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        #region Create CSS Outlines
        /// <summary>
        /// Returns a new list for each matched combination, so callers may change it without
        /// affecting later calls. Every string comparison uses C# string ==, which is ordinal and
        /// case-sensitive. For example, "w-shapes" or "AISC shapes (v15.0)" match nothing and give
        /// null. A null cssType or cssCatalogItem throws NullReferenceException at the Trim calls,
        /// before any catalogue test. A null cssCata instead just fails both tests and returns
        /// null.
        /// </summary>
        private static IList<CssFibre> CreateUsedFibresList(string cssCata, string cssType, string cssCatalogItem)
        {
            // Stays null unless one branch below matches; the final null test and the return value
            // both rely on that.
            IList<CssFibre> usedFibres = null;

            // Trim(' ') strips only space characters from both ends; tabs or line breaks stay and
            // make the match fail. cssCata is not trimmed, so it must match exactly, spaces
            // included.
            cssType = cssType.Trim(' ');
            cssCatalogItem = cssCatalogItem.Trim(' ');

            // The first catalogue group lets either the type code or the item name select a
            // branch. The second group further down looks only at the item name.
            if (cssCata == "AISC Shapes (v15.0)")
            {
                // The branches are tested in order and the first true one wins. So cssType "W"
                // with cssCatalogItem "M-Shapes" gives the W list, never the M list.
                if ((cssType == "W") || (cssCatalogItem == "W-Shapes"))
                {
                    // The W list has 16 pairs: first values 0,0,0,0,0, then five with 1, then six
                    // with 0. Its second values run 1–5, 1–5 and then 7–12, so (0, 6) is never
                    // added.
                    usedFibres = new List<CssFibre>();

                    // Entries are added in the order they should appear; the code never sorts or
                    // dedupes the list, so position is part of the result.
                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));

                    // The pairs whose first value is 1 are kept in their own run between the two
                    // runs with 0, here with second values 1 through 5.
                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    // The second run of 0 pairs starts at 7, leaving a gap after the first run,
                    // which ends at 5.
                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                }
                else if ((cssType == "M") || (cssCatalogItem == "M-Shapes"))
                {
                    // The M list has 18 pairs: (0,1)–(0,6), then (1,1)–(1,5), then (0,8)–(0,14),
                    // with (0,7) left out.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                }
                else if ((cssType == "S") || (cssCatalogItem == "S-Shapes"))
                {
                    // The S list has 12 pairs: only (0,1) and (0,2), then seven 1 pairs
                    // (1,1)–(1,7), then (0,10)–(0,12).
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));
                    usedFibres.Add(new CssFibre(1, 6));
                    usedFibres.Add(new CssFibre(1, 7));

                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                }
                else if ((cssType == "HP") || (cssCatalogItem == "HP-Shapes"))
                {
                    // The HP list has 18 pairs: (0,1)–(0,6), (1,1)–(1,5), then (0,12)–(0,18).
                    // Second values 7 through 11 are skipped for first value 0.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));
                    usedFibres.Add(new CssFibre(0, 16));
                    usedFibres.Add(new CssFibre(0, 17));
                    usedFibres.Add(new CssFibre(0, 18));
                }
                else if ((cssType == "C") || (cssCatalogItem == "C-Shapes"))
                {
                    // The C list has 20 pairs: (0,1)–(0,7), (1,1)–(1,5), then (0,9)–(0,16),
                    // leaving out (0,8). It is the last branch of this group. Any other type or
                    // item under this catalogue falls through with usedFibres still null.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));
                    usedFibres.Add(new CssFibre(0, 16));
                }
            }
            else if (cssCata == "CISC Shapes (10th Edition)")
            {
                // Only the trimmed catalogue item picks a branch here; cssType is trimmed but
                // never read in this group. So a type code alone, such as "W" with an empty item,
                // matches nothing and returns null.
                if (cssCatalogItem == "W-Shapes")
                {
                    // The W list here has 16 pairs: (0,1), (0,2), (1,1)–(1,5), then (0,4)–(0,12).
                    // It differs from the other W list although both hold 16 entries.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                }
                else if (cssCatalogItem == "HP-Shapes")
                {
                    // The HP list has 22 entries in six runs, and the order is not ascending:
                    // (0,11)–(0,14) comes before (0,7)–(0,10). Pairs (0,7) and (0,14) are each
                    // added twice. Because the list keeps repeats, the count is 22, not 20, and
                    // each repeat keeps its own position.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));

                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));

                    // A single 1 pair with second value 8 sits between runs of 0 pairs. The code
                    // keeps it there and does not group it with the earlier (1,1)–(1,5) run.
                    usedFibres.Add(new CssFibre(1, 8));

                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 14));
                }
                else if (cssCatalogItem == "S-Shapes")
                {
                    // The S list has 32 entries: (0,1)–(0,5), (1,1)–(1,5), (0,19)–(0,24),
                    // (0,12)–(0,18), (1,8), then (0,6)–(0,12) and (0,24). Pairs (0,12) and (0,24)
                    // each occur twice, so only 30 entries are distinct.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 19));
                    usedFibres.Add(new CssFibre(0, 20));
                    usedFibres.Add(new CssFibre(0, 21));
                    usedFibres.Add(new CssFibre(0, 22));
                    usedFibres.Add(new CssFibre(0, 23));
                    usedFibres.Add(new CssFibre(0, 24));

                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));
                    usedFibres.Add(new CssFibre(0, 16));
                    usedFibres.Add(new CssFibre(0, 17));
                    usedFibres.Add(new CssFibre(0, 18));

                    // As in the HP branch, a lone (1, 8) separates the middle run of 0 pairs from
                    // the last run.
                    usedFibres.Add(new CssFibre(1, 8));

                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 24));
                }
                else if (cssCatalogItem == "C-Shapes")
                {
                    // The C list has 16 pairs. Its 1 pairs are (1,7)–(1,11), not 1–5 as in most
                    // other branches, and it ends with (0,19)–(0,24).
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));

                    usedFibres.Add(new CssFibre(1, 7));
                    usedFibres.Add(new CssFibre(1, 8));
                    usedFibres.Add(new CssFibre(1, 9));
                    usedFibres.Add(new CssFibre(1, 10));
                    usedFibres.Add(new CssFibre(1, 11));

                    usedFibres.Add(new CssFibre(0, 19));
                    usedFibres.Add(new CssFibre(0, 20));
                    usedFibres.Add(new CssFibre(0, 21));
                    usedFibres.Add(new CssFibre(0, 22));
                    usedFibres.Add(new CssFibre(0, 23));
                    usedFibres.Add(new CssFibre(0, 24));
                }
                else if (cssCatalogItem == "MC-Shapes")
                {
                    // The MC list has 30 entries: (0,1)–(0,6), (1,1)–(1,5), (0,16)–(0,22),
                    // (0,11)–(0,15), (1,8), then (0,7)–(0,11) and (0,22). Pairs (0,11) and (0,22)
                    // are each added twice, leaving 28 distinct pairs.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 16));
                    usedFibres.Add(new CssFibre(0, 17));
                    usedFibres.Add(new CssFibre(0, 18));
                    usedFibres.Add(new CssFibre(0, 19));
                    usedFibres.Add(new CssFibre(0, 20));
                    usedFibres.Add(new CssFibre(0, 21));
                    usedFibres.Add(new CssFibre(0, 22));

                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));

                    usedFibres.Add(new CssFibre(1, 8));

                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));
                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 22));
                }
                else if (cssCatalogItem == "L-Shapes")
                {
                    // The L list has 18 pairs: (0,1)–(0,6), then (1,5)–(1,9), then (0,16)–(0,22).
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));

                    usedFibres.Add(new CssFibre(1, 5));
                    usedFibres.Add(new CssFibre(1, 6));
                    usedFibres.Add(new CssFibre(1, 7));
                    usedFibres.Add(new CssFibre(1, 8));
                    usedFibres.Add(new CssFibre(1, 9));

                    usedFibres.Add(new CssFibre(0, 16));
                    usedFibres.Add(new CssFibre(0, 17));
                    usedFibres.Add(new CssFibre(0, 18));
                    usedFibres.Add(new CssFibre(0, 19));
                    usedFibres.Add(new CssFibre(0, 20));
                    usedFibres.Add(new CssFibre(0, 21));
                    usedFibres.Add(new CssFibre(0, 22));
                }
                else if (cssCatalogItem == "WT-Shapes")
                {
                    // The WT list has 20 pairs: (0,1)–(0,7), (1,1)–(1,5), then (0,9)–(0,16). It
                    // has the same layout as the C list in the first group.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 9));
                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));
                    usedFibres.Add(new CssFibre(0, 16));
                }
                else if (cssCatalogItem == "MT-Shapes")
                {
                    // The MT list has 22 pairs: (0,1)–(0,8), (1,1)–(1,5), then (0,10)–(0,18),
                    // skipping (0,9). It is the last branch; any other item name returns null.
                    usedFibres = new List<CssFibre>();

                    usedFibres.Add(new CssFibre(0, 1));
                    usedFibres.Add(new CssFibre(0, 2));
                    usedFibres.Add(new CssFibre(0, 3));
                    usedFibres.Add(new CssFibre(0, 4));
                    usedFibres.Add(new CssFibre(0, 5));
                    usedFibres.Add(new CssFibre(0, 6));
                    usedFibres.Add(new CssFibre(0, 7));
                    usedFibres.Add(new CssFibre(0, 8));

                    usedFibres.Add(new CssFibre(1, 1));
                    usedFibres.Add(new CssFibre(1, 2));
                    usedFibres.Add(new CssFibre(1, 3));
                    usedFibres.Add(new CssFibre(1, 4));
                    usedFibres.Add(new CssFibre(1, 5));

                    usedFibres.Add(new CssFibre(0, 10));
                    usedFibres.Add(new CssFibre(0, 11));
                    usedFibres.Add(new CssFibre(0, 12));
                    usedFibres.Add(new CssFibre(0, 13));
                    usedFibres.Add(new CssFibre(0, 14));
                    usedFibres.Add(new CssFibre(0, 15));
                    usedFibres.Add(new CssFibre(0, 16));
                    usedFibres.Add(new CssFibre(0, 17));
                    usedFibres.Add(new CssFibre(0, 18));
                }
            }

            // The Invoke call runs only when some branch built a list. A null result therefore has
            // no side effect beyond the trimming, which changes only the local copies of the
            // parameters.
            if (usedFibres != null)
            {
                // The call receives a Guid parsed from a fixed literal and the actualCssName value
                // as it stands at this moment. It ignores the inputs and the list just built, and
                // it runs before the list is returned.
                InstanceHolder02.Invoke(new Guid("dc0f4b91-a0f8-4c22-965d-d6e7b06ab112"), actualCssName);
            }
            // Returns either the newly built list or null. Callers must test for null, because
            // this method returns no empty list.
            return usedFibres;
        }
        #endregion

    }
}
