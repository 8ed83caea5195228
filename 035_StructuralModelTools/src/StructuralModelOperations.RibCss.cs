/*
 * Collects and replaces the cross sections of rib members in a structural model. GetRibCss gathers
 * the start and end cross-section ids of the elements of rib members. AdaptRibs builds new rib
 * sections through CreateRibCss, which swaps each new section for an equal one already in the
 * model when TryGetCss finds it. AdaptRibs then shifts each rib element's eccentricities by the
 * change in section height, assigns the new sections and sets a torsional release at the start.
 * GetAllImpulsess merges point loads grouped by tendon id into one list.
 */
#nullable enable

using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Connectivity;
using GALVENO.StructModel.Derived;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Load;
using GALVENO.StructModel.Structure;
using CrossSections;
using PrideZa.Diagnostics;
using PrideZa.Plugins;
using PrideZa.Plugins.Extensions;
using PrideZa.Plugins.Utilities;
using PrideZa.StructuralMaterials;
using PrideZa.TalkToRcsWebServices.ReinforcedSection;
using PrideZa.TalkToRcsWebServices.ReinforcedSection.Mprl;
using SyneLin.MprlService;
using SyneLin.MprlService.ReinforcedSection;
using MprlCreator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ModelCode;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {        
        /// <summary>
        /// Gets all impulsess.
        /// </summary>
        /// <param name="tendonsIdsOnMemberPost">The tendons post ids on member.</param>
        /// <param name="tendonsIdsOnMemberPres">The tendons pre ids on member.</param>
        /// <param name="groups">The groups.</param>
        /// <returns>List<<see cref="ILoadInPoint"/>></returns>
        private static IList<ILoadInPoint> GetAllImpulsess(IList<int> tendonsIdsOnMemberPost, IList<int> tendonsIdsOnMemberPres, IDictionary<int, IList<ILoadInPoint>> groups)
        { 
            // Loads for post-tensioned ids are added first, then those for pretensioned ids. Ids
            // with no entry in groups are skipped, and an id present in both lists contributes its
            // group twice.
            IList<ILoadInPoint> retVal = new List<ILoadInPoint>();

            foreach(int groupPost in tendonsIdsOnMemberPost)
            {                 
                if (groups.TryGetValue(groupPost, out IList<ILoadInPoint> list))
                {
                    foreach (ILoadInPoint load in list)
                    {
                        retVal.Add(load);
                    }
                }
            }

            foreach (int tendon in tendonsIdsOnMemberPres)
            {
                if (groups.TryGetValue(tendon, out IList<ILoadInPoint> list))
                {
                    foreach (ILoadInPoint load in list)
                    {
                        retVal.Add(load);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// The result is not de-duplicated: each element of a rib member adds two entries, begin
        /// then end, even when both refer to the same section.
        /// </summary>
        public static IList<int> GetRibCss(IStructuralModel structuralModel)
        {
            IList<int> ids = new List<int>();
            IStructuralContainer container = structuralModel.GetContainer<IMember1D>();
            foreach (IMember1D member in container)
            {
                if(member.MemberType == Member1DType.Rib)
                {
                    foreach (IElement1D el in member.Elements)
                    {
                        int crossSectionBeg = el.IdCrossSectionBeg.ToInt();
                        int crossSectionEnd = el.IdCrossSectionEnd.ToInt();
                         ids.Add(crossSectionBeg);
                        ids.Add(crossSectionEnd);
                    }
                }
            }

            return ids;
        }

        public static void AdaptRibs(IImportToIDSetup importSetup, IList<RibOperationData> ribOperationDataList, IStructuralModel structuralModel)
        {
            foreach (RibOperationData item in ribOperationDataList)
            {
                // Only items whose begin and end sections are equal are adapted, so CreateRibCss
                // takes its shared-section branch here and returns the same object in newCssBeg
                // and newCssEnd.
                if (item.CrossSectionBeg == item.CrossSectionEnd)
                {                    
                    if (item.RibElements != null)
                    {
                        ICrossSection newCssBeg = null;
                        ICrossSection newCssEnd = null;
                        // The new sections are built once per item and shared by every element in
                        // RibElements.
                        CreateRibCss(importSetup, structuralModel, item, ref newCssBeg, ref newCssEnd);
                        foreach (IElement1D el in item.RibElements)
                        {
                            // The old heights must be read before the cross sections are
                            // reassigned below; afterwards both rects would come from the new
                            // sections and the differences would be zero.
                            Rect beamRect = el.IdCrossSectionBeg.Rect();
                            Rect ribRect = el.IdCrossSectionEnd.Rect();
                            Rect newBeamRect = newCssBeg.Rect();
                            Rect newRibRect = newCssEnd.Rect();
                            // Example: an old begin height of 0.50 and a new one of 0.40 give
                            // differenceY = 0.10, which is added to EccentricityZ. The end-section
                            // difference goes to EccentricityY.
                            double differenceY = beamRect.Height - newBeamRect.Height;
                            double differenceZ = ribRect.Height - newRibRect.Height;

                            //adapt external rib local cordinate start system
                            el.EccentricityZ += differenceY;
                            // tempRibElement is an interface reference to the same object as el,
                            // so the EccentricityY change applies to el itself.
                            IElement1D tempRibElement = el;
                            tempRibElement.EccentricityY += differenceZ;

                             el.IdCrossSectionBeg = newCssBeg; // beam cross section
                             el.IdCrossSectionEnd = newCssEnd;

                             // adapt the releases
                             Element1DAttribute attribute = new Element1DAttribute();
                             // A fresh attribute object replaces whatever attributes the element
                             // had, rather than being merged with them; the flag is set before
                             // Initialize is called.
                             attribute.IsTorsionalReleaseStart = true;
                             attribute.Initialize();
                             (el as IMemberAttributes).Attributes = attribute;
                             // Update runs after the eccentricities, sections and attributes have
                             // all been changed.
                             el.Update();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets rib cross sections
        /// </summary>
        /// <param name="importSetup">The given <see cref="IImportToIDSetup"/>.</param>
        /// <param name="structuralModel">The given <see cref="IStructuralModel"/>.</param>
        /// <param name="item">The given item.</param>
        /// <param name="newCssBeg">The output start new cross section.</param>
        /// <param name="newCssEnd">The output end new cross section.</param>
        private static void CreateRibCss(IImportToIDSetup importSetup, IStructuralModel structuralModel, RibOperationData item, ref ICrossSection newCssBeg, ref ICrossSection newCssEnd)
        {
            // rib css
            if (item.CrossSectionBeg == item.CrossSectionEnd)
            {
                // Each newly built section is replaced by a model section that TryGetCss reports
                // as equal, if one exists; otherwise the new object is kept.
                newCssBeg = StructuralCssOperations.CreateRibCrossSection(importSetup, structuralModel, item.CrossSectionBeg, item);
                if (TryGetCss(structuralModel, newCssBeg, out ICrossSection css))
                {
                    newCssBeg = css;
                }

                // With equal begin and end ids, both outputs refer to one section object.
                newCssEnd = newCssBeg;
            }
            else
            {
                newCssBeg = StructuralCssOperations.CreateRibCrossSection(importSetup, structuralModel, item.CrossSectionBeg, item);
                // With different ids, each end is built and looked up on its own. The two may
                // still resolve to the same model section.
                newCssEnd = StructuralCssOperations.CreateRibCrossSection(importSetup, structuralModel, item.CrossSectionEnd, item);
                if (TryGetCss(structuralModel, newCssBeg, out ICrossSection cssBeg))
                {
                    newCssBeg = cssBeg;
                }

                if (TryGetCss(structuralModel, newCssEnd, out ICrossSection cssEnd))
                {
                    newCssEnd = cssEnd;
                }
            }
        }

        /// <summary>
        /// Tries to get an equal cross section from the model.
        /// </summary>
        /// <param name="structuralModel"></param>
        /// <param name="ori">The given <see cref="ICrossSection"/></param>
        /// <param name="cssStructModel">The output <see cref="ICrossSection"/>.</param>
        /// <returns>True if the cross section was founded.</returns>
        private static bool TryGetCss(IStructuralModel structuralModel, ICrossSection ori, out ICrossSection cssStructModel)
        {
            // The container is copied to a list first, and the first matching section in container
            // order is returned.
            foreach (ICrossSection item in structuralModel.GetContainer<ICrossSection>().Cast<ICrossSection>().ToList())
            {
                // Both sections must be ICartesianCrossSection with at least one region. Only the
                // first region is compared, by its Count.
                IRegion2D currentCssRegion = ((ICartesianCrossSection)item).Region.CrossSectionRegions[0];
                IRegion2D oriCssRegion = ((ICartesianCrossSection)ori).Region.CrossSectionRegions[0];
                // Cheap checks come first: region count, then exact runtime type, then area with
                // tolerance 1e-5, then Iy and Iz with tolerance 1e-9.
                if (currentCssRegion.Count == oriCssRegion.Count)
                {
                    if (item.GetType() == ori.GetType())
                    {
                        if (Calc.EQ(((ICartesianCrossSection)item).Area, ((ICartesianCrossSection)ori).Area, 1e-5))
                        {
                            if (Calc.EQ(((ICartesianCrossSection)item).Iy, ((ICartesianCrossSection)ori).Iy, 1e-9))
                            {
                                if (Calc.EQ(((ICartesianCrossSection)item).Iz, ((ICartesianCrossSection)ori).Iz, 1e-9))
                                {
                                    cssStructModel = item;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // With no match the output is null and callers keep the section they built.
            cssStructModel = null;
            return false;
        }
    }
}
