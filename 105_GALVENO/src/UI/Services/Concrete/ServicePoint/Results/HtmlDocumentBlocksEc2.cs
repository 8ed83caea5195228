/*
 * Adds Eurocode 2 creep, shrinkage and second-order result blocks to an HTML protocol chapter.
 * Each single-result overload wraps its argument in a one-item list and calls the sequence
 * overload. That overload returns early on null or empty input and builds the matching chapter
 * object with the sequence as its DataContext. It then appends the chapter only when that chapter
 * reports content. For second-order effects, a recalculated-forces table is added with a localized
 * title instead.
 */
using GALVENO.Services.Commons;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.EC2;
using GALVENO.ConcServicePresentation.Presenters;
using PrideZa.Translation;
using Resources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    public static class HtmlDocumentBlocksEc2
    {
        /// <summary>
        /// Takes a combined creep-and-shrinkage result and passes on only its creep view.
        /// </summary>
        public static void Creep(
            HtmlProtocolChapter protocolChapter,
            IResCreepAndShrinkageOneTimeInterval resCreepAndShrinkage, bool addExplanations,
            bool addAsTable = true)
        {
            if (resCreepAndShrinkage == null)
                return;

            var resCreepAndShrinkageList = new List<IResCreep>();

            resCreepAndShrinkageList.Capacity = 1;

            resCreepAndShrinkageList.TrimExcess();

            // If the object does not implement IResCreep, the cast gives null and one null entry
            // is passed on, so the list is never empty at this point.
            resCreepAndShrinkageList.Add(resCreepAndShrinkage as IResCreep);

            Creep(protocolChapter, resCreepAndShrinkageList, addExplanations, addAsTable);
        }

        /// <summary>
        /// With addAsTable set, only the chapter's table blocks are copied into protocolChapter and
        /// the chapter itself is not added. Otherwise the whole chapter is nested as one block.
        /// </summary>
        public static void Creep(
            HtmlProtocolChapter protocolChapter,
            IEnumerable<IResCreep> resCreepAndShrinkageList, bool addExplanations,
            bool addAsTable = true)
        {
            if (resCreepAndShrinkageList == null)
                return;

            // Any() enumerates the sequence here, and ChapterCreepEC2 gets the same sequence
            // object, so a lazy sequence runs again when it is read.
            if (!resCreepAndShrinkageList.Any())
                return;

            var chapterOut = new ChapterCreepEC2(addExplanations) {DataContext = resCreepAndShrinkageList};

            if (!chapterOut.IsEmpty)
            {
                if (addAsTable)
                {
                    // Blocks that are not HtmlProtocolTable are dropped in table mode.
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
        /// Unlike Creep, shrinkage has no table mode and is always added as a nested chapter.
        /// </summary>
        public static void Shrinkage(
            HtmlProtocolChapter protocolChapter,
            IResCreepAndShrinkageOneTimeInterval resCreepAndShrinkage,
            bool addExplanations)
        {
            if (resCreepAndShrinkage == null)
                return;

            var resCreepAndShrinkageList = new List<IResShrinkage>();

            resCreepAndShrinkageList.Capacity = 1;

            resCreepAndShrinkageList.TrimExcess();

            resCreepAndShrinkageList.Add(resCreepAndShrinkage as IResShrinkage);

            Shrinkage(protocolChapter, resCreepAndShrinkageList, addExplanations);
        }

        public static void Shrinkage(
            HtmlProtocolChapter protocolChapter,
            IEnumerable<IResShrinkage> resCreepAndShrinkageList,
            bool addExplanations)
        {
            if (resCreepAndShrinkageList == null)
                return;

            if (!resCreepAndShrinkageList.Any())
                return;

            var chapterOut = new ChapterShrinkageEC2(addExplanations) {DataContext = resCreepAndShrinkageList};

            if (!chapterOut.IsEmpty)
                protocolChapter.AddProtocolChapter(chapterOut);
        }

        /// <summary>
        /// Takes concrete ResShrinkageEC2 items, not the interface, and renders them through the
        /// detailed shrinkage chapter.
        /// </summary>
        public static void ShrinkageDetailed(
            HtmlProtocolChapter protocolChapter,
            IEnumerable<ResShrinkageEC2> resCreepAndShrinkageList,
            bool addExplanations)
        {
            if (resCreepAndShrinkageList == null)
                return;

            if (!resCreepAndShrinkageList.Any())
                return;

            var chapterOut = new ChapterShrinkageEC2Detailed(addExplanations) {DataContext = resCreepAndShrinkageList};

            if (!chapterOut.IsEmpty)
                protocolChapter.AddProtocolChapter(chapterOut);
        }

        /// <summary>
        /// A null result adds nothing. protocolChapter is still dereferenced for its Resources
        /// whenever a result is given.
        /// </summary>
        public static void SecondOrderEffectEc2(
            HtmlProtocolChapter protocolChapter,
            IResSecondOrderEffectEc2 resSecondOrderEffectEc2)
        {
            if (resSecondOrderEffectEc2 != null)
            {
                var table = new HtmlTableColumnRecalculatedForces(resSecondOrderEffectEc2, protocolChapter.Resources)
                    .Table();
                // The table builder may return null, and in that case no title or table is added.
                if(table != null)
                {
                    var title = Resources.DictionaryConcreteResultsString_TableNameRecalculationInternalForces;
                    protocolChapter.AddTable(table, title);
                }
            }
        }
    }
}
