/*
 * Builds lookup tables over a structural model's containers: 1D elements by Id, elements by owning
 * member, items by name or Id, and the start cross-section Ids of each member's elements. It also
 * sums a cross-section's area times specific weight, re-links result-class selections to the
 * model's current load cases and combinations, and orders point loads by relative position.
 * GetMemberCss and GetUpdateMemberCss work as a pair: the dictionary built by the first is the
 * snapshot that the second compares against the model's current elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;

using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;


namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Keys each element by its Id and stores it as its 3D segment; when several elements share
        /// an Id, only the first one enumerated is kept.
        /// </summary>
        public static IDictionary<int, CI.Geometry3D.ISegment3D> GetMapSegments(IStructuralModel structuralModel)
        {
            IDictionary<int, CI.Geometry3D.ISegment3D> mapSegments = new Dictionary<int, CI.Geometry3D.ISegment3D>();

            foreach (IElement1D element1D in structuralModel.GetContainer<IElement1D>())
            {
                int id = (element1D as IModelItem).Id;

                if (!mapSegments.ContainsKey(id))
                    mapSegments.Add(id, element1D);
            }

            return mapSegments;
        }

        /// <summary>
        /// Unlike GetMapSegments, duplicates are kept: each Id maps to all elements with that Id,
        /// in enumeration order. For example, elements with Ids 3, 5, 3 give 3 → [first, third] and
        /// 5 → [second].
        /// </summary>
        public static IDictionary<int, IList<IElement1D>> GetMapElements1D(IStructuralModel structuralModel)
        {
            IDictionary<int, IList<IElement1D>> mapElements1D = new Dictionary<int, IList<IElement1D>>();

            foreach (IElement1D element1D in structuralModel.GetContainer<IElement1D>())
            {
                IList<IElement1D> elementsList = null;
                int id = (element1D as IModelItem).Id;

                if (mapElements1D.TryGetValue(id, out elementsList))
                {
                    elementsList.Add(element1D);
                }
                else
                {
                    elementsList = new List<IElement1D>();
                    elementsList.Add(element1D);
                    mapElements1D.Add(id, elementsList);
                }
            }
            return mapElements1D;
        }

        /// <summary>
        /// Each component contributes its region area times its material's specific weight. For
        /// example, an area of 0.01 with a specific weight of 78.5 adds 0.785. Components without a
        /// material add nothing, and a definition with no components returns 0.
        /// </summary>
        public static double GetCssWeight(ICrossSection css)
        {
            double result = 0;

            // One characteristics calculator is reused for every component's region.
            Region2DCharacteristics regionChar = new Region2DCharacteristics();

            foreach (ICssComponent cssComponent in css.CrossSectionDefinition.CssComponents)
            {
                IMaterial matRef = cssComponent.Material;
                if (matRef != null)
                {
                    Characteristics charRef = regionChar.GetCharacteristics(cssComponent.Definition);
                    result += charRef.Area * matRef.SpecificWeight;
                }
            }

            return result;
        }

        /// <summary>
        /// Elements are the keys and their members the values. Dictionary.Add throws
        /// ArgumentException if the same element is listed under two members or twice in one
        /// member.
        /// </summary>
        public static IDictionary<ISegment3D, IMember1D> GetMapMember1D(IStructuralModel structuralModel)
        {
            IDictionary<ISegment3D, IMember1D> mapSegment3D = new Dictionary<ISegment3D, IMember1D>();

            foreach (IMember1D member1D in structuralModel.GetContainer<IMember1D>())
            {
                foreach (IElement1D element1D in member1D.Elements)
                {
                    mapSegment3D.Add(element1D, member1D);
                }
            }

            return mapSegment3D;
        }
        /// <summary>
        /// The first item with a given name wins, and later items with the same name are skipped.
        /// </summary>
        public static IDictionary<string, IModelItem> GetMapName(System.Collections.IEnumerable items)
        {
            IDictionary<string, IModelItem> map = new Dictionary<string, IModelItem>();
            foreach (IModelItem item in items)
            {
                if (!map.ContainsKey(item.Name))
                {
                    map.Add(item.Name, item);
                }
            }
            return map;
        }

        /// <summary>
        /// Starts from 0, so an empty sequence or one with only negative Ids returns 0. For
        /// example, Ids 4, 9, 2 give 9.
        /// </summary>
        public static int GetMaxId(System.Collections.IEnumerable items)
        {
            int maxId = 0;
            foreach (IModelItem item in items)
            {
                if (maxId < item.Id)
                {
                    maxId = item.Id;
                }
            }
            return maxId;
        }

        /// <summary>
        /// Unlike GetMapName, a repeated Id is not skipped: Dictionary.Add throws
        /// ArgumentException.
        /// </summary>
        public static IDictionary<int, IModelItem> GetMapContainer(System.Collections.IEnumerable items)
        {
            IDictionary<int, IModelItem> map = new Dictionary<int, IModelItem>();
            foreach (IModelItem item in items)
            {
                map.Add(item.Id, item);
            }
            return map;
        }

        /// <summary>
        /// Only selection items whose runtime type is exactly LoadCase or CombiInputEC are handled,
        /// because types are compared by name and subclasses do not match. Each handled item is
        /// looked up by Id in the model. If the model's object is a different instance, the item is
        /// repointed to it. If no object has that Id, the item is removed. Items of other types are
        /// left as they are.
        /// </summary>
        public static void RefreshUpdateResultClass(IStructuralModel structuralModel)
        {
            IContainer<ILoadCase> loadCases = structuralModel.GetContainer<ILoadCase>();
            IContainer<ICombiInput> combiInput = structuralModel.GetContainer<ICombiInput>();

            // ToList snapshots the result classes before they are iterated.
            foreach (IResultClass resultClass in structuralModel.GetContainer<IResultClass>().ToList())
            {
                // Items to drop are collected here and removed after the scan, so the container is
                // not changed while it is being enumerated.
                List<ISelectionItemForResults> items = new List<ISelectionItemForResults>();

                foreach (ISelectionItemForResults item in resultClass.GetContainer<ISelectionItemForResults>())
                {
                    string nameType = item.GetType().ToString();
                    IModelItem modelItem = item as IModelItem;

                    if (nameType == typeof(LoadCase).ToString())
                    {
                        ILoadCase loadCase = null;
                        if (loadCases.TryGetValue(modelItem.Id, out loadCase))
                        {
                            // SetValue is called only when the stored object is not already the
                            // model's own instance for that Id.
                            if (!object.ReferenceEquals(loadCase, modelItem))
                                item.SetValue<ILoadCase>(loadCase);
                        }
                        else
                        {
                            items.Add(item);
                        }
                    }
                    else if (nameType == typeof(CombiInputEC).ToString())
                    {
                        ICombiInput combiInputResults = null;
                        if (combiInput.TryGetValue(modelItem.Id, out combiInputResults))
                        {
                            if (!object.ReferenceEquals(combiInputResults, modelItem))
                                item.SetValue<ICombiInput>(combiInputResults);
                        }
                        else
                        {
                            items.Add(item);
                        }
                    }

                }

                foreach (ISelectionItemForResults item in items)
                {
                    resultClass.GetContainer<ISelectionItemForResults>().Remove(item);
                }
            }

        }


        /// <summary>
        /// Records only CrossSectionStart, one Id per element, in element order. A member with no
        /// elements still gets an empty list.
        /// </summary>
        public static IDictionary<IMember1D, IList<int>> GetMemberCss(IStructuralModel structuralModel)
        {
            IDictionary<IMember1D, IList<int>> mapMemberCss = new Dictionary<IMember1D, IList<int>>();

            foreach (IMember1D member1D in structuralModel.GetContainer<IMember1D>())
            {
                IList<int> memberCss = new List<int>();
                mapMemberCss.Add(member1D, memberCss);

                foreach (IElement1D element1D in member1D.Elements)
                {
                    memberCss.Add(((IModelItem)element1D.CrossSectionStart).Id);
                }
            }

            return mapMemberCss;
        }

        /// <summary>
        /// Members missing from the snapshot are skipped. Each remaining member is compared
        /// position by position. Note that IdNew takes the snapshot Id and IdOld takes the current
        /// one. For example, a snapshot of [7, 7, 8] against current start Ids [7, 9, 8] yields one
        /// pair with IdNew 7 and IdOld 9.
        /// </summary>
        public static IList<PairId> GetUpdateMemberCss(IDictionary<IMember1D, IList<int>> memberCss, IStructuralModel structuralModel)
        {
            IList<PairId> updMCSS = new List<PairId>();

            foreach (IMember1D member1D in structuralModel.GetContainer<IMember1D>())
            {
                if (memberCss.ContainsKey(member1D))
                {
                    IList<int> member1DCss = memberCss[member1D];
                    int i = 0;

                    foreach (IElement1D element1D in member1D.Elements)
                    {
                        // Elements beyond the snapshot's length have no recorded Id and are not
                        // compared.
                        if (i < member1DCss.Count)
                        {
                            int id = member1DCss[i];
                            if (id != ((IModelItem)element1D.CrossSectionStart).Id)
                            {
                                PairId pair = new PairId();
                                pair.IdNew = member1DCss[i];
                                pair.IdOld = ((IModelItem)element1D.CrossSectionStart).Id;
                                updMCSS.Add(pair);
                            }
                        }
                        // The index advances for every element, so positions stay aligned with the
                        // snapshot.
                        i++;
                    }
                }
            }

            return updMCSS;
        }

        /// <summary>
        /// A comparison for sorting point loads by ascending relative length along the line. Both
        /// loads are read as IPointOnLine. For example, 0.25 against 0.75 returns a negative value.
        /// </summary>
        public static int ComparePositions(ILoadInPoint imp0, ILoadInPoint imp1)
        {
            IPointOnLine point0 = imp0 as IPointOnLine;
            IPointOnLine point1 = imp1 as IPointOnLine;

            double t0 = point0.LengthRelative;

            return t0.CompareTo(point1.LengthRelative);
        }


    }
}
