/*
 * Builds the brief chapter for single-check sections. Each data context change adds a heading,
 * then an optional table of per-member summaries, then a table of all sections from the same
 * collection. FillMemberExtremes groups sections by the Id of their CheckMember and keeps, for
 * each member, the section with the largest CheckValue.
 */
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Collections;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    public class ChapterSingleCheckSectionBriefProtocol : HtmlProtocolChapter
    {
        public ChapterSingleCheckSectionBriefProtocol()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            if (DataContext is IEnumerable)
            {
                AddChapterDestription(Properties.Resources.BriefSummarySections, 1);

                IList<MemberExtremeViewModel> memExtremes = FillMemberExtremes();
                // The member table is added only when at least one summary exists, and it always
                // comes before the section table.
                if (memExtremes != null && memExtremes.Count > 0)
                {
                    SimpleTable simpleTable2 = new HtmlBriefProtocolMembers(memExtremes, Resources).Table();
                    if (simpleTable2 != null)
                        AddTable(simpleTable2, null, true);
                }

                SimpleTable simpleTable = new HtmlBriefProtocolSections(DataContext as IEnumerable<ISectionViewModel>, Resources).Table();
                if (simpleTable != null)
                    AddTable(simpleTable);
            }
        }
        private static void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var ChapterSingleCheckBriefProtocol = sender as ChapterSingleCheckSectionBriefProtocol;
            ChapterSingleCheckBriefProtocol.SetItemsSource();
        }

        /// <summary>
        /// Returns null when no section has a CheckMember, or when there is one member and one
        /// section; otherwise returns one summary per distinct member Id, in ascending Id order.
        /// Example: A (member 2, 0.8), B (member 2, 0.95) and C (member 5, 0.4) give member 2 from
        /// B with NumberOfSections 2, then member 5 from C with 1.
        /// </summary>
        private IList<MemberExtremeViewModel> FillMemberExtremes()
        {
            IEnumerable<ISectionViewModel> source = DataContext as IEnumerable<ISectionViewModel>;
            var membersIds = new List<int>();
            foreach (var s in source)
            {
                // Contains keeps each Id once; sections without a CheckMember are skipped here and
                // in the grouping below.
                if (s.CheckMember != null && (!membersIds.Contains(s.CheckMember.Id)))
                {
                    membersIds.Add(s.CheckMember.Id);
                }
            }

            if (membersIds.Count < 1)
                return null;
            // one section only
            if (membersIds.Count == 1 && source.Count() == 1)
                return null;

            List<MemberExtremeViewModel> memberExtremes = new List<MemberExtremeViewModel>();
            foreach (var id in membersIds.OrderBy(id => id))
            {
                // The Where query is lazy, so Count, MaxBy and the second Count each enumerate the
                // source again.
                IEnumerable<ISectionViewModel> extSections = source.Where(s => s.CheckMember!=null && s.CheckMember.Id == id);
                if (extSections != null && extSections.Count() > 0)
                {
                    var e = extSections.MaxBy<ISectionViewModel, double>(s => (s as SectionViewModel).CheckValue) as SectionViewModel;
                    if (e != null)
                        memberExtremes.Add(new MemberExtremeViewModel()
                        {
                            CheckMember = e.CheckMember,
                            MemberData = e.MemberData,
                            CheckValue = e.CheckValue,
                            Result = e.Result,
                            NumberOfSections = extSections.Count(),
                            ExtremeSectionName = e.Section.Description
                        });
                }
            }

            return memberExtremes;
        }
    }
}
