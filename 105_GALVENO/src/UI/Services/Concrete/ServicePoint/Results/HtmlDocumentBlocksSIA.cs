/*
 * Adds SIA creep and shrinkage result blocks to an HTML protocol chapter, following the same flow
 * as the Eurocode 2 helpers. A single combined result is wrapped in a one-item list for the creep
 * sequence overload. Null or empty sequences return early, and a chapter built with the sequence
 * as DataContext is used only when it is not empty.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    /// <summary>
    /// All members are static, so the public empty constructor creates an instance that has nothing
    /// to call.
    /// </summary>
    public class HtmlDocumentBlocksSIA
    {
        public HtmlDocumentBlocksSIA()
        {
        }

        public static void Creep(
          HtmlProtocolChapter protocolChapter,
          IResCreepAndShrinkageOneTimeInterval resCreepAndShrinkage, bool addExplanations)
        {
            if (resCreepAndShrinkage == null)
                return;

            var resCreepAndShrinkageList = new List<IResCreep>();

            resCreepAndShrinkageList.Capacity = 1;

            resCreepAndShrinkageList.TrimExcess();

            resCreepAndShrinkageList.Add(resCreepAndShrinkage as IResCreep);

            // Table mode is always requested here, so a single result contributes only its table
            // blocks.
            Creep(protocolChapter, resCreepAndShrinkageList, addExplanations, true);
        }

        public static void Creep(
         HtmlProtocolChapter protocolChapter,
         IEnumerable<IResCreep> resCreepAndShrinkageList, bool addExplanations, bool addAsTable = true)
        {
            if (resCreepAndShrinkageList == null)
                return;

            // Count() walks the whole sequence just to test for emptiness.
            if (resCreepAndShrinkageList.Count() == 0)
                return;            

            ChapterCreepSIA chapterOut 
                = new ChapterCreepSIA(addExplanations)
                { DataContext = resCreepAndShrinkageList };

            if (!chapterOut.IsEmpty)
            {
                if (addAsTable)
                {
                    // Only HtmlProtocolTable blocks are kept. Other block kinds from the chapter
                    // are discarded.
                    foreach (var block in chapterOut.HtmlBlocks)
                    {
                        var tblBlock = block as HtmlProtocolTable;

                        if (tblBlock != null)
                            protocolChapter.AddHtmlProtocolTable(tblBlock);
                    }
                }
                else
                    protocolChapter.AddProtocolChapter(chapterOut);
            }
        }

        /// <summary>
        /// This overload has no single-result variant, and the chapter is always added whole rather
        /// than split into tables.
        /// </summary>
        public static void Shrinkage(
            HtmlProtocolChapter protocolChapter,
         IEnumerable<ResShrinkageSIA> resCreepAndShrinkageList, bool addExplanations)
        {
            if (resCreepAndShrinkageList == null)
                return;

            if (resCreepAndShrinkageList.Count() == 0)
                return;

            ChapterShrinkageSIA chapterOut = new ChapterShrinkageSIA(addExplanations) { DataContext = resCreepAndShrinkageList };

            if (!chapterOut.IsEmpty)
                protocolChapter.AddProtocolChapter(chapterOut);
        }
    }
}
