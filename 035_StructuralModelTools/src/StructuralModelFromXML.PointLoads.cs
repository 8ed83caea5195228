/*
 * Reads point-load definitions and load groups from an XML document into an IStructuralModel. Each
 * point-load reader first resolves the names of the per-item fields from a header element, then
 * walks the item elements. Every item yields a load whose force component is picked by a direction
 * index 0, 1 or 2. A free load gets a new FEM node at the coordinates read from the item, while a
 * node-bound load is linked to an entry in mapNodes. Either kind joins the load case that
 * mapLoadCase holds for its id, and AddLoadGroups passes each load-group element, except marked
 * ones, to GetLoadGroup.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CI.CrossSection;
using CI.CrossSection.Code;
using CI.CrossSection.Connecting;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using CI.Material.Connecting;
using CI.ServicesCommon;
using CI.ServicesCommon.LoggerR;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Loading;
using CI.StructuralElements;
using CI.StructuralElements.Code;
using CI.StructuralElements.Connecting;
using CI.StructuralElements.Connecting.Dto;
using SyneLin.OpenModel;
using SyneLin.OpenModel.BoundaryCondition;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Result;
using LoadImpulse = GALVENO.StructModel.Loading.LoadImpulse;
using LoadCaseType = SyneLin.OpenModel.Loading.LoadCaseType;
using Singletons;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        private void AddFreePointLoads(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            // A missing header element is not an error; the whole method then does nothing.
            var xElement = TryFindElement(ns, root, ParameterIdFactory.ReadEncodedString(20248));
            if (xElement != null)
            {
                // These calls return field names, not values; each name is used later by GetValue
                // or GetInt to read that field from every item element.
                var directionName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19731), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var text2 = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(16295), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var valueName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(20325), ParameterIdFactory.ReadEncodedString(1008), "", true);
                TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19778), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var loadCaseName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19712), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var xName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(20344), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var yName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(20359), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var zName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(20374), ParameterIdFactory.ReadEncodedString(1008), "", true);
                // Iterating with an explicit enumerator works like a foreach, and the finally
                // block disposes it even if one item throws.
                IEnumerator<XElement> enumerator = xElement.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        // The load is registered in LoadsModel before the item is checked any
                        // further, so it stays in the model even if the item's load case turns out
                        // to be unknown.
                        var iLoadInPoint = structuralModel.LoadsModel.AddFreePointLoad(AddPoint(current, ParameterIdFactory.ReadEncodedString(1869)));
                        // AddNode is called once per item with no arguments, and the coordinates
                        // are assigned only afterwards.
                        var iP = structuralModel.NodesFemModel.AddNode();
                        iP.X = GetValue(ns, current, xName, ParameterIdFactory.ReadEncodedString(1011));
                        iP.Y = GetValue(ns, current, yName, ParameterIdFactory.ReadEncodedString(1011));
                        iP.Z = GetValue(ns, current, zName, ParameterIdFactory.ReadEncodedString(1011));
                        iLoadInPoint.AddLoadInPoint(iP);
                        var value = GetValue(ns, current, valueName, ParameterIdFactory.ReadEncodedString(1011));
                        // The direction is an index, not a vector; for example, a direction of 2
                        // with a value of 12.5 sets Fz to 12.5 and leaves Fx and Fy at whatever
                        // they were.
                        var direction = GetInt(ns, current, directionName, ParameterIdFactory.ReadEncodedString(1011));
                        SetValPointLoad(iLoadInPoint, direction, value);
                        var loadCaseId = GetInt(ns, current, loadCaseName, ParameterIdFactory.ReadEncodedString(975));
                        // Items whose load-case id is not a key of mapLoadCase are skipped here,
                        // so their load is never added to any load case's Loads list.
                        if (!mapLoadCase.ContainsKey(loadCaseId))
                        {
                            continue;
                        }

                        mapLoadCase[loadCaseId].Loads.Add(iLoadInPoint);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }
        }

        private void AddPointLoads(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            var xElement = TryFindElement(ns, root, ParameterIdFactory.ReadEncodedString(20389));
            if (xElement != null)
            {
                // Besides the fields shared with free loads, this header names the child element
                // that carries the node reference.
                var nodeElementName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(13681), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var directionName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19731), ParameterIdFactory.ReadEncodedString(1008), "", true);
                TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(16295), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var valueName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(20325), ParameterIdFactory.ReadEncodedString(1008), "", true);
                TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19778), ParameterIdFactory.ReadEncodedString(1008), "", true);
                var loadCaseName = TryFindAttributeValue(ns, xElement, ParameterIdFactory.ReadEncodedString(19712), ParameterIdFactory.ReadEncodedString(1008), "", true);
                IEnumerator<XElement> enumerator = xElement.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        // As with free loads, the load is created in the model first; only its
                        // node link and load-case membership depend on the checks below.
                        var iLoadInPoint = structuralModel.LoadsModel.AddFreePointLoad(AddPoint(current, ParameterIdFactory.ReadEncodedString(1869)));
                        var value = GetValue(ns, current, valueName, ParameterIdFactory.ReadEncodedString(1011));
                        var direction = GetInt(ns, current, directionName, ParameterIdFactory.ReadEncodedString(1011));
                        SetValPointLoad(iLoadInPoint, direction, value);
                        var loadCaseId = GetInt(ns, current, loadCaseName, ParameterIdFactory.ReadEncodedString(975));
                        // The node reference is nested: the element named by nodeElementName holds
                        // one child with the id and another child whose value gives the name of
                        // the id field.
                        var xElement2 = current.Element(ns + nodeElementName);
                        var xElement3 = xElement2.Element(ns + ParameterIdFactory.ReadEncodedString(12570));
                        var nodeIdName = TryFindValue(xElement2.Element(ns + ParameterIdFactory.ReadEncodedString(994)), ParameterIdFactory.ReadEncodedString(13712), ParameterIdFactory.ReadEncodedString(1008));
                        // The id read here is looked up in mapNodes, so it has to use the same
                        // numbering as that map's keys.
                        var theoreticalNodeID = GetInt(ns, xElement3, nodeIdName, ParameterIdFactory.ReadEncodedString(1011));
                        // Both ids must be known for the load to be linked to its node and added
                        // to its load case; if either is missing, neither happens.
                        if (mapNodes.ContainsKey(theoreticalNodeID) && mapLoadCase.ContainsKey(loadCaseId))
                        {
                            iLoadInPoint.AddLoadInPoint(mapNodes[theoreticalNodeID]);
                            mapLoadCase[loadCaseId].Loads.Add(iLoadInPoint);
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Builds an impulse with only one component set. For example, dir 0 and val 3.0 give X =
        /// 3.0, and any dir outside 0 to 2 returns default(LoadImpulse) unchanged.
        /// </summary>
        private LoadImpulse SetValLineLoad(int dir, double val)
        {
            LoadImpulse impulse = default(LoadImpulse);
            switch (dir)
            {
                case 0:
                    impulse.X = val;
                    break;

                case 1:
                    impulse.Y = val;
                    break;

                case 2:
                    impulse.Z = val;
                    break;
            }

            return impulse;
        }

        /// <summary>
        /// Writes val into one pressure component of the surface load. A dir outside 0 to 2 leaves
        /// the surface load untouched and raises no error.
        /// </summary>
        private void SetValSurfaceLoad(ILoadOnSurface loadOnSurface, int dir, double val)
        {
            switch (dir)
            {
                case 0:
                    loadOnSurface.PressureX = val;
                    break;

                case 1:
                    loadOnSurface.PressureY = val;
                    break;

                case 2:
                    loadOnSurface.PressureZ = val;
                    break;
            }
        }

        /// <summary>
        /// Shared by both point-load readers. Index 0 sets Fx, 1 sets Fy and 2 sets Fz; any other
        /// index changes nothing.
        /// </summary>
        private void SetValPointLoad(ILoadInPoint loadInPoint, int dir, double val)
        {
            switch (dir)
            {
                case 0:
                    loadInPoint.Fx = val;
                    break;

                case 1:
                    loadInPoint.Fy = val;
                    break;

                case 2:
                    loadInPoint.Fz = val;
                    break;
            }
        }

        /// <summary>
        /// Only code 1 is mapped to Static; 0 and every unknown code fall back to Undefined.
        /// </summary>
        private LoadCaseType GetLoadcaseType(int xmlType)
        {
            if (xmlType == 0)
            {
                return LoadCaseType.Undefined;
            }

            if (xmlType == 1)
            {
                return LoadCaseType.Static;
            }

            return LoadCaseType.Undefined;
        }

        /// <summary>
        /// Codes 1 and 2 select Or and And. Every other code, including 0 and negatives, gives
        /// None.
        /// </summary>
        private Relation GetLoadGroupRelation(int xmlType)
        {
            if (xmlType == 1)
            {
                return Relation.Or;
            }

            if (xmlType == 2)
            {
                return Relation.And;
            }

            return Relation.None;
        }

        /// <summary>
        /// Codes 1 to 3 map to SingleValue, Variable and Simulation; any other code is Undefined.
        /// </summary>
        private LoadGroupType GetLoadGroupType(int xmlType)
        {
            if (xmlType == 1)
            {
                return LoadGroupType.SingleValue;
            }

            if (xmlType == 2)
            {
                return LoadGroupType.Variable;
            }

            if (xmlType == 3)
            {
                return LoadGroupType.Simulation;
            }

            return LoadGroupType.Undefined;
        }

        /// <summary>
        /// Unlike the point-load readers, this one scans the direct children of root rather than
        /// going through a header element.
        /// </summary>
        private void AddLoadGroups(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            var simpleConversionSetID = structuralModel.ConversionModel.ConversionTable.GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedLoadGroup);
            // Clearing first means the imported-load-group table holds only the groups from this
            // document, not entries left from an earlier import into the same model.
            simpleConversionSetID.Clear();
            var skippedMarker = ParameterIdFactory.ReadEncodedString(20466);
            IEnumerator<XElement> enumerator = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121)).GetEnumerator();

            try
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    // Elements whose attribute equals the marker are skipped. The attribute is
                    // read through .Value without a null check, so an element lacking it throws a
                    // NullReferenceException.
                    if (!(current.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value != skippedMarker))
                    {
                        continue;
                    }

                    // Each remaining element is handed to GetLoadGroup together with the cleared
                    // conversion table.
                    GetLoadGroup(ns, current, structuralModel, simpleConversionSetID);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }
    }
}
