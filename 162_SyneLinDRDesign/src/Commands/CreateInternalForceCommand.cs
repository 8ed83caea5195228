/*
 * Builds the internal-force output positions for a chain of 2D member groups and computes the
 * forces at trimmed chain ends. CreateMemberInternalForce gathers candidate positions from loads,
 * imported input and member ends, using GetScale's largest section height as the drawing scale. It
 * then hands them to ConvertInternalForceEqual, which keeps one chosen Center and one chosen
 * non-Center item per group and orders the result. CalculateMemberInternalForceValue separately
 * looks at the first and last groups and converts their trimmed ends, with the best solver data,
 * into TrimInternalForce entries. The static methods share no state, but ConvertInternalForceEqual
 * mutates the list passed to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using CI.Common;
using CI.ConcreteSetup.Shared.FacadeClasses;
using CI.ConcreteSetup.WallLoads.Shared.Datas;
using CI.ConcreteSetup.WallLoads.ValueObject_Fs;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.SPSAccess.Connection;
using SyneLin.DRDesign.Command;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Util;
using SyneLin.DRDesignAgentClient;
using SyneLin.DRDesignDRModel2DClearSript;
using MemberInternalForce = SyneLin.DRDesign.Data.MemberInternalForce;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Collects candidates from three sources into one list before reduction, so items from
        /// loads, imports and member ends of the same group compete with each other in
        /// ConvertInternalForceEqual.
        /// </summary>
        private static List<InternalForceItem> CreateMemberInternalForce(IScriptExecutionContext conText, IInternalForceParam internalForceParam, IDRModel2D model2D, List<Model2DGroup> group, List<LoadImpulse2D> loads)
        {
            var result = new List<InternalForceItem>();

            // Computed once so that every load's commands use the same scale.
            var drawingScale = GetScale(conText, group);

            foreach(var load in loads)
            {
                result.AddRange(load.CreateInternalForceCommands(model2D, group, drawingScale));
            }

            foreach(var importData in internalForceParam.MemberInternalForceList)
            {
                // Imported positions are matched to groups by ID, and an entry whose GroupID
                // matches no group is skipped instead of raising an error.
                var g = group.Find(sameGroup => sameGroup.ID.Equals(importData.GroupID));
                if(g == null)
                {
                    continue;
                }

                result.Add(new InternalForceItem{Group = g, X = importData.X, PosType = importData.PosType, Origin = ItemOrigin.Input});
            }

            foreach(var group1 in group)
            {
                // Each member gets Center items at X = 0 and at X = member length; for example, a
                // member of length 5000 yields X = 0 and X = 5000, and after sorting by X the one
                // at 5000 is the later Center candidate.
                var attr = group1.GetAttribute<Member1DAttribute>();
                if(attr != null)
                {
                    var value = 0.0;
                    result.Add(new InternalForceItem { Group = group1, X = value, PosType = InternalForcesPosType.Center, Origin = ItemOrigin.Input });
                    result.Add(new InternalForceItem { Group = group1, X = attr.Member.Length, PosType = InternalForcesPosType.Center, Origin = ItemOrigin.Input });
                }
            }

            // The reduction drops items whose group is not in the list and keeps only the chosen
            // positions of each group.
            return ConvertInternalForceEqual(group, result);
        }

        private static List<InternalForceItem> ConvertInternalForceEqual(List<Model2DGroup> group, List<InternalForceItem> memberInternalForce)
        {
            var NewList = new List<InternalForceItem>();

            // Example: one group with Center items at X = 0 and X = 5000 and a load item at X =
            // 2000 with BestData keeps Center 5000 and the load item, while Center 0 is removed.
            foreach(var mf in memberInternalForce)
            {
                // The group's items are sorted by X, so "last" below means the largest X. This
                // list is rebuilt for every item of the group and gives the same leftovers each
                // time.
                var sandList = memberInternalForce.Where(same => same.Group == mf.Group).OrderBy(sort => sort.X).ToList();

                // A Center item that carries BestData wins; otherwise the Center item with the
                // largest X is kept.
                var bestCenter = sandList.FindLast(sameData => sameData.PosType == InternalForcesPosType.Center && sameData.BestData != null);
                if(bestCenter != null)
                {
                     sandList.Remove(bestCenter);
                }
                else
                {
                    bestCenter = sandList.FindLast(sameData => sameData.PosType == InternalForcesPosType.Center);
                    if(bestCenter != null)
                    {
                        sandList.Remove(bestCenter);
                    }
                }
                
                // The same choice is made for non-Center items: one with BestData first, otherwise
                // the one with the largest X.
                var bestiInitial = sandList.LastOrDefault(sameData => !sameData.PosType.Equals(InternalForcesPosType.Center) && sameData.BestData != null);
                if(bestiInitial != null)
                {
                    sandList.Remove(bestiInitial);
                }
                else
                {
                    bestiInitial = sandList.LastOrDefault(sameData => !sameData.PosType.Equals(InternalForcesPosType.Center));
                    if(bestiInitial != null)
                    {
                        sandList.Remove(bestiInitial);
                    }
                }

                if(bestCenter == null && bestiInitial == null)
                {
                    var bestBeginAndEnd = sandList.FindLast(sameData => sameData.PosType == InternalForcesPosType.BeginAndEnd);
                    if(bestBeginAndEnd != null)
                    {
                        sandList.Remove(bestBeginAndEnd);
                    }
                }

                // Everything not chosen is collected for removal.
                NewList.AddRange(sandList);
            }

            // Distinct collapses the repeats that come from handling a group once per item, and
            // each leftover is then removed from the caller's list, which is changed in place.
            var useData = NewList.Distinct().ToList().GetEnumerator();
            while(useData.MoveNext())
            {
                var current = useData.Current;
                memberInternalForce.Remove(current);
            }

            var importListData = new List<InternalForceItem>();

            foreach(var group1 in group)
            {
                // The output follows group order, then X, then PosType within a group, so only
                // items of listed groups reach the result.
                importListData.AddRange(memberInternalForce.Where(same => same.Group == group1).OrderBy(sort => sort.X).ThenBy(sort => sort.PosType));
            }

            return importListData;
        }

        /// <summary>
        /// Returns the largest bounding box height among the sections referenced by Item9 and
        /// Item10 of every group; for example, heights 400 and 600 give 600. The result is 1 when
        /// no section resolves.
        /// </summary>
        private static double GetScale(IScriptExecutionContext conText, List<Model2DGroup> group)
        {
            double? scaleValue = null;
            foreach(var group1 in group)
            {
                var importValue = group1.GetAttribute<IMember1DParam>();
                if(importValue != null)
                {
                    ICrossSection sectionItem = null;
                    // Empty names and unresolved sections are skipped and do not affect the
                    // maximum.
                    if(!string.IsNullOrEmpty(importValue.Item9))
                    {
                        sectionItem = conText.GetSectionItem(importValue.Item9);
                        if(sectionItem != null)
                        {
                            var boundBox = sectionItem.BoundingBox;
                            scaleValue = !scaleValue.HasValue ? boundBox.Height : Math.Max(boundBox.Height, scaleValue.Value);
                        }
                    }

                    if(!string.IsNullOrEmpty(importValue.Item10))
                    {
                        sectionItem = conText.GetSectionItem(importValue.Item10);
                        if(sectionItem != null)
                        {
                            var boundBox = sectionItem.BoundingBox;
                            scaleValue = !scaleValue.HasValue ? boundBox.Height : Math.Max(boundBox.Height, scaleValue.Value);
                        }
                    }
                }
            }

            if(!scaleValue.HasValue)
            {
                scaleValue = 1;
            }

            return scaleValue.Value;
        }

        /// <summary>
        /// Returns null when there are no groups or when neither chain end is trimmed. Otherwise it
        /// returns up to two entries, and the list can be empty if attributes are missing or a
        /// conversion yields null.
        /// </summary>
        private static List<TrimInternalForce> CalculateMemberInternalForceValue(IScriptExecutionContext conText, IInternalForceParam internalForceParam, IDRModel2D model2D, List<Model2DGroup> group)
        {
            Model2DGroup startGroup = null;
            Model2DGroup endGroup = null;
            if(group.Count == 0)
            {
                return null;
            }

            //멤버들 연결정보 체크
            var first = group.FirstOrDefault();
            if(first != null)
            {
                var firstParam = first.GetAttribute<IMember1DParam>();
                if(firstParam != null)
                {
                    // Only the first group can supply a start trim, and only when its type is
                    // Begin or Both; a single group of type Both serves as both start and end.
                    if(firstParam.TrimMemberType == TrimMemberType.Begin || firstParam.TrimMemberType == TrimMemberType.Both)
                    {
                        startGroup = first;
                    }
                }
            }


            var last = group.LastOrDefault();
            if(last != null)
            {
                var lastParam = last.GetAttribute<IMember1DParam>();
                if(lastParam != null)
                {
                    if(lastParam.TrimMemberType == TrimMemberType.End || lastParam.TrimMemberType == TrimMemberType.Both)
                    {
                        endGroup = last;
                    }
                }
            }

            if(startGroup == null && endGroup == null)
            {
                return null;
            }

            var resultList = new List<TrimInternalForce>();

            if(startGroup != null)
            {
                var attr = startGroup.GetAttribute<Member1DAttribute>();
                if(attr != null)
                {
                    if(attr.Member != null)
                    {
                        // The start force is taken at the member's start point with the opposite
                        // orientation.
                        var point2d = attr.Member.StartPoint;
                        // The first solver data flagged as best for this group is used, and null
                        // is passed on when none matches.
                        var solverData = model2D.SolverResult.SolverDataList.FirstOrDefault(same => same.IsBestData(startGroup));
                        var data = ConvertToMemberInternalForce(internalForceParam, group, startGroup, OrientationType.Opposite, point2d, solverData);
                        if(data != null)
                        {
                            resultList.Add(data);
                        }

                    }
                }
            }

            if(endGroup != null)
            {
                var attr = endGroup.GetAttribute<Member1DAttribute>();
                if(attr != null)
                {
                    if(attr.Member != null)
                    {
                        // The end point comes from the member's last segment and uses the basic
                        // orientation, mirroring the start case.
                        var point2D = attr.Member.Segments.Last().EndPoint;
                        var solverData = model2D.SolverResult.SolverDataList.FirstOrDefault(same => same.IsBestData(endGroup));
                        var data = ConvertToMemberInternalForce(internalForceParam, group, endGroup, OrientationType.Basic, point2D, solverData);
                        if(data != null)
                        {
                            resultList.Add(data);
                        }
                    }
                }
            }

            return resultList;
        }
    }
}
