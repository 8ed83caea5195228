/*
 * Static helpers for the member data UI that check how a member-data object is used across the
 * project. Each method collects the check members whose IConcreteMemberData attribute equals the
 * given data, then the single-check sections of those members, and decides from their reinforced
 * sections, cross-sections and materials. The results drive the member-type list, whether the type
 * may be changed, and a warning about concrete grades.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.EN1992_1_2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{

    public static class ConcreteMemberDataHelper
    {
        /// <summary>
        /// Creates list of <see cref="MemberType"/>s.
        /// </summary>
        public static IEnumerable MemberTypeItems(IContainerStorage containerStorage, IConcreteMemberData memberData)
        {
            // Beam and BeamSlab are always offered. Column is added only when no StagedSection
            // belongs to a member using this data. Slab2W is added only when the data is already
            // Slab2W, so it can be kept but not newly chosen.
            var items = new List<ValueDescriptionPair>();
            items.Add(new ValueDescriptionPair(MemberType.Beam, Resources.BeamText));
            items.Add(new ValueDescriptionPair(MemberType.BeamSlab, Resources.BeamSlabText));

            bool sectInUse = false;

            // If the storage or the member data is null, no staged sections are looked for and
            // Column is offered. For example, one member with a StagedSection gives just Beam and
            // BeamSlab.
            if (containerStorage != null && memberData != null)
            {
                var members = containerStorage.GetContainer<ICheckMember>().Where(ch => memberData.Equals(ch.GetAttribute<IConcreteMemberData>()));
                sectInUse = containerStorage.GetContainer<ISingleCheckSection>().Where(sec => members.Contains(sec.CheckMember) && sec is StagedSection).FirstOrDefault() != null;
            }

            if (!sectInUse)
            {
                items.Add(new ValueDescriptionPair(MemberType.Column, Resources.ColumnText));
            }
            if (memberData != null && memberData.MemberType == MemberType.Slab2W)
            {
                items.Add(new ValueDescriptionPair(MemberType.Slab2W, Resources.TwoWaySlab));
            }
            return items;
        }

        /// <summary>
        /// Returns false as soon as any section of a matching member has a reinforced section with
        /// a cross-section. It also returns false when a reinforced section is shared with a
        /// section whose member has other member data. It returns true when no member uses the
        /// data. Neither containerStorage nor memberData is null-checked, and memberData.Equals is
        /// called on every member.
        /// </summary>
        public static bool EnableMemberType(IContainerStorage containerStorage, IConcreteMemberData memberData)
        {
            IContainer<ISingleCheckSection> sections = containerStorage.GetContainer<ISingleCheckSection>();
            foreach (var member in containerStorage.GetContainer<ICheckMember>().GetElements().Values.Where(rs => memberData.Equals(rs.GetAttribute<IConcreteMemberData>())))
            {
                IEnumerable<ISingleCheckSection> memberSecs = sections.GetElements().Values.Where(rs => rs.CheckMember.Equals(member));
                if (memberSecs != null)
                {
                    foreach (ISingleCheckSection section in memberSecs)
                    {
                        if (section.ReinfSection != null && section.ReinfSection.CrossSection != null)
                        {
                            return false;
                        }

                        // Reached only when ReinfSection or its cross-section is null; sections
                        // without a ReinfSection are skipped here.
                        IEnumerable<ISingleCheckSection> usingRs = sections.GetElements().Values.Where(rs => rs.ReinfSection != null && rs.ReinfSection.Equals(section.ReinfSection));
                        if (usingRs != null)
                        {
                            foreach (ISingleCheckSection rs in usingRs)
                            {
                                if (!memberData.Equals(rs.CheckMember.GetAttribute<IConcreteMemberData>()))
                                {
                                    return false;
                                }
                            }
                        }

                    }
                }
            }


            return true;
        }

        /// <summary>
        /// Shows at most one warning and changes no data. The warning appears when a concrete
        /// material in any component of any such section is missing from filteredlist. Non-concrete
        /// materials give null from the cast and are ignored. An empty filteredlist returns at once
        /// without a warning.
        /// </summary>
        public static void UpdateSectionsMaterial(IContainerStorage containerStorage, IConcreteMemberData memberData, List<IMatConcrete> filteredlist)
        {
            IList<ISingleCheckSection> changeSections = new List<ISingleCheckSection>();
            if (filteredlist.Count < 1)
            {
                return;
            }
            IContainer<ISingleCheckSection> sections = containerStorage.GetContainer<ISingleCheckSection>();

            foreach (var member in containerStorage.GetContainer<ICheckMember>().GetElements().Values.Where(rs => memberData.Equals(rs.GetAttribute<IConcreteMemberData>())))
            {

                var memberSecs = sections.GetElements().Values.Where(rs => rs.CheckMember.Equals(member));
                if (memberSecs != null)
                {
                    foreach (var section in memberSecs)
                    {
                        if (section.ReinfSection != null && section.ReinfSection.CrossSection != null)
                        {
                            foreach (var com in section.ReinfSection.CrossSection.Components.Items)
                            {
                                var mat = com.Material as IMatConcrete;
                                if (mat != null && !filteredlist.Contains(mat))
                                {
                                    changeSections.Add(section);
                                }
                            }

                        }

                    }
                }
            }
            if (changeSections.Count > 0)
            {
                MessageBox.Show(Resources.ConcreteGradeVsExposureClass,
                        Resources.ExposureClassChangeTitle,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Joins section descriptions with ", ", omitting the comma after the element equal to
        /// Last(). For example, "S1" and "S2" give "S1, S2". The text is then placed between the
        /// resource sentences, separated by single spaces.
        /// </summary>
        private static string GetMessage(IList<ISingleCheckSection> changeSections)
        {
            string newMesage = string.Empty;
            foreach (var sec in changeSections)
            {
                newMesage += sec.Description;

                if (changeSections.Last() != sec)
                {
                    newMesage += ", ";
                }
            }

            string message = Resources.ExposureClassChanged + " "
                + Resources.AdmissibleMaterialPart1 + " "
                + newMesage + " "
                + Resources.AdmissibleMaterialPart2;
            return message;
        }
    }
}
