/*
 * Reads one XML element tree, root, together with a second one, defFile, and pulls out member
 * names and lengths, load case and combination names, and per-point member results into
 * integer-keyed dictionaries. CheckImportUserDefinedForces only counts child items to tell whether
 * members exist along with load cases or combinations. ImportUserDefinedForces fills the
 * dictionaries in a fixed order: 1D members, then strips into the same two member dictionaries,
 * then combinations and load cases, and member results only when those steps succeed. Element and
 * attribute names come from ParameterIdFactory.ReadEncodedString, and for each group the child
 * names of its fields are resolved through ComputeResultsXmlReportValuesAsynch before the items
 * are read. 1D members are reordered into a node-connected chain when their node data allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Singletons;

namespace StructuralModelTools
{
    /// <summary>
    /// Holds no state; every result travels through out parameters or the dictionaries the caller
    /// passes in, so calls do not depend on each other.
    /// </summary>
    public static class UserDefForcesFromXML
	{
		#region functions for independent init for each task

		/// <summary>
		/// Runs the four count checks without building any dictionary. missingParam names the first
		/// absent part in the order members, load cases, combinations, and it can be non-empty even
		/// when the result is true: with members and combinations but no load cases, the method
		/// returns true and still reports that load cases are missing.
		/// </summary>
		public static bool CheckImportUserDefinedForces(XNamespace ns, XElement root, XElement defFile, out
			bool emptyMembers, out bool emptyLC, out bool emptyCombi, out string missingParam)
        {
            missingParam = string.Empty;

			// all members are empty
			emptyMembers = !CheckImportMember1D(ns, root, defFile) && !CheckImportStrip(ns, root, defFile);

			// Both checks run whatever emptyMembers is, so all three out flags are always set for
			// the caller.
			emptyCombi = !CheckImportCombinations(ns, root, defFile);
			emptyLC = !CheckImportLoadCases(ns, root, defFile);

			if (emptyMembers)
			{
				missingParam = "PanelMembers are missing";
			}
			else if (emptyLC)
			{
				missingParam = "LoadCases are missing";
			}
			else if (emptyCombi)
			{
				missingParam = "LoadCombinations are missing";
			}

			// valid if members are available together with load cases or combinations
			bool hasBeamColumnModel = !emptyMembers && (!emptyLC || !emptyCombi);
			return hasBeamColumnModel;
		}

        /// <summary>
        /// Import counterpart of the check. The member dictionaries are created here and shared by
        /// ImportMember1D and ImportStrip, while the load case, combination and result dictionaries
        /// stay null unless their import step is reached. The returned flag is true only when
        /// members, at least one of combinations or load cases, and member results were all found.
        /// </summary>
        public static bool ImportUserDefinedForces(XNamespace ns, XElement root, XElement defFile, out IDictionary<int, string> membersId, out IDictionary<int, double> membersLength, out IDictionary<int, string> loadCasesId, out IDictionary<int, string> combinationsId, out IDictionary<int, IList<string>> resultsName, out IDictionary<int, IList<double>> resultsValue, out string missingParam)
        {
            loadCasesId = null;
            combinationsId = null;
            resultsName = null;
            resultsValue = null;

            missingParam = string.Empty;

            // Strips go into these same dictionaries under negated ids, which keeps a strip with
            // id 5 (key -5) apart from a 1D member with id 5.
            membersId = new Dictionary<int, string>();
            membersLength = new Dictionary<int, double>();

			bool hasMembers1D = ImportMember1D(ns, root, defFile, membersId, membersLength);
			// ImportStrip returns true whenever the shared dictionary is non-empty, so this flag
			// is also true when only 1D members were found.
			bool hasMembersStrips = ImportStrip(ns, root, defFile, membersId, membersLength);
			if (hasMembers1D || hasMembersStrips)
			{
				missingParam = string.Empty;
				// Both imports run even if the first finds nothing; the reused flag below becomes
				// true when either one produced entries.
				bool hasCombi = ImportCombinations(ns, root, defFile, out combinationsId);
				bool hasLC = ImportLoadCases(ns, root, defFile, out loadCasesId);

				//LC or Comb is missing
				hasMembers1D = hasCombi || hasLC;
				// Unlike the check method, combinations are tested before load cases here, so when
				// both are missing the message names combinations.
				if (!hasCombi) 
					missingParam = "LoadCombinations are missing";
				else if (!hasLC) 
					missingParam = "LoadCases are missing";
			}
			else
			{
				missingParam = "PanelMembers are missing";
			}

			// import the results
			if (hasMembers1D)
			{
				// load results of members
				hasMembers1D = ImportMember1DResults(ns, root, defFile, out resultsName, out resultsValue);
				// On this path missingParam is overwritten, replacing any earlier message about a
				// missing load case or combination.
				if (!hasMembers1D)
					missingParam = "MemberResults are missing";
			}

			// Without members, or without both combinations and load cases, this stays false and
			// the result dictionaries remain null.
			return hasMembers1D;
		}
        #endregion

        #region private helper functions

        #region member 1D

        /// <summary>
        /// True when the members group exists under root and has at least one item child; an absent
        /// group counts as empty.
        /// </summary>
        private static bool CheckImportMember1D(XNamespace ns, XElement root, XElement defFile)
        {
            // check members 1D
            var mems1D = GeneralHelpers.GetElement(ns, root, ParameterIdFactory.ReadEncodedString(16116));
            if (mems1D != null)
            {
                var beamsCount = mems1D.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).Count();
                return beamsCount > 0;
            }
            else
                return false;
        }

        /// <summary>
        /// Fills the shared dictionaries with 1D members, then tries to reorder them into a chain.
        /// For the members group, the child-element names that hold name, length and the two end
        /// nodes are resolved first through ImportSt against the matching definition element, and
        /// each item is then read through those names. The returned flag reflects the dictionary
        /// count, which also includes any entries the caller added beforehand.
        /// </summary>
        private static bool ImportMember1D(XNamespace ns, XElement root, XElement defFile, IDictionary<int, string> membersId, IDictionary<int, double> membersLength)
        {
            // import members 1D
            var mems1D = GeneralHelpers.GetElement(ns, root, ParameterIdFactory.ReadEncodedString(16116));
            // Node pairs are collected only for ReorderBeam and are not returned; a member gets
            // null here when either end node is not positive.
            Dictionary<int, IList<int>> memberNodes = new Dictionary<int, IList<int>>();
            if (mems1D != null)
            {
                var defMembers = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(16116), null);

                var refName = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, mems1D, ParameterIdFactory.ReadEncodedString(4650),
                    defMembers, ParameterIdFactory.ReadEncodedString(1323),
                    ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                var refLength = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, mems1D, ParameterIdFactory.ReadEncodedString(23192),
                    defMembers, ParameterIdFactory.ReadEncodedString(23205),
                    ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                // The node references are resolved with the flag false and empty strings, unlike
                // name and length. When either comes back null no node ids are read, every member
                // ends with a null node list, and ReorderBeam then leaves the order unchanged.
                var refNodeStart = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, mems1D, ParameterIdFactory.ReadEncodedString(23282),
                    defMembers, ParameterIdFactory.ReadEncodedString(23301), ParameterIdFactory.ReadEncodedString(1008), false, "", "");
                var refNodeEnd = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, mems1D, ParameterIdFactory.ReadEncodedString(23378),
                    defMembers, ParameterIdFactory.ReadEncodedString(23395), ParameterIdFactory.ReadEncodedString(1008), false, "", "");

                var mems = mems1D.Elements(ns + ParameterIdFactory.ReadEncodedString(1862));

                foreach (var mem in mems)
                {
                    var memId = GeneralHelpers.IntParseOrNegative(mem, ParameterIdFactory.ReadEncodedString(1869));
                    // Each member item must have the resolved name child carrying the value
                    // attribute; if either is absent, Element or Attribute returns null and
                    // reading Value throws NullReferenceException.
                    var memName = mem.Element(ns + refName).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
                    // A null or empty length reference gives NaN for every member instead of
                    // reading a value.
                    var length = string.IsNullOrEmpty(refLength) ? double.NaN : ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, mem, refLength, ParameterIdFactory.ReadEncodedString(1011));

                    var memNodeStart = -1;
                    var memNodeEnd = -1;
                    if (refNodeStart != null && refNodeEnd != null)
                    {
                        memNodeStart = GeneralHelpers.IntParseOrNegative(mem.Element(ns + refNodeStart), ParameterIdFactory.ReadEncodedString(975));
                        memNodeEnd = GeneralHelpers.IntParseOrNegative(mem.Element(ns + refNodeEnd), ParameterIdFactory.ReadEncodedString(975));
                    }

                    // Only the first item with a given id is stored; later duplicates are skipped
                    // and add no node pair. Both dictionaries are checked, so an id present in
                    // either one is left alone.
                    if (!membersId.TryGetValue(memId, out string mem2DId))
                    {
                        if (!membersLength.TryGetValue(memId, out double mem2DLength))
                        {
                            membersId[memId] = memName;
                            membersLength[memId] = length;
                            IList<int> nodeIds = null;
                            // Example: start 12 and end 15 gives the pair [12, 15]; start 12 and
                            // end 0 gives null.
                            if (memNodeStart > 0 && memNodeEnd > 0)
                            {
                                var list = new List<int> { memNodeStart, memNodeEnd };
                                nodeIds = list;
                            }
                            memberNodes[memId] = nodeIds;
                        }
                    }
                }
            }

            // Runs before ImportStrip adds its entries, so only the 1D members take part in the
            // reordering.
            bool memOrderRes = ReorderBeam(membersId, membersLength, memberNodes);
            return membersId.Count() > 0;
        }

        /// <summary>
        /// Rearranges membersId and membersLength so their enumeration follows a chain in which
        /// each member's end node is the next member's start node, and returns true only when it
        /// actually changed the order. It walks backward from the first member to the chain head,
        /// then forward from the head, then appends members not reached, in their previous order.
        /// Example: stored as B(2→3), C(3→4), A(1→2), the backward walk moves from B to A, the
        /// forward walk yields A, B, C, and since that differs from B, C, A the dictionaries are
        /// rebuilt in that order.
        /// </summary>
        private static bool ReorderBeam(IDictionary<int, string> membersId, IDictionary<int, double> membersLength, IDictionary<int, IList<int>> memberNodes)
        {
            // get some beam

            if (memberNodes.Any(c => c.Value == null || c.Value.Count != 2)) return false;

            // With no members there is nothing to order; together with the check above, a member
            // without a two-node list also leaves the dictionaries untouched.
            if (membersId.Count() < 1) return false;

            // The walk starts from whichever member comes first in membersId's enumeration, which
            // need not be an end of the chain.
            int firstBeamId = membersId.ElementAt(0).Key;
            IList<int> beamNodes = null;

            if (!memberNodes.TryGetValue(firstBeamId, out beamNodes)) return false;

            if (beamNodes == null) return false;

            // find in the stack of the list
            var visitedHeads = new HashSet<int> { firstBeamId };
            // Backward walk: while another member ends at the current member's start node, step to
            // that member. When several qualify, FirstOrDefault takes the first in memberNodes
            // order.
            while (memberNodes.Any(b => (b.Key != firstBeamId) && (b.Value[1] == beamNodes[0])))
            {
                int prevBeamId = memberNodes.FirstOrDefault(b => (b.Key != firstBeamId) && (b.Value[1] == beamNodes[0])).Key;
                // visitedHeads stops the walk on a closed loop: with A(1→2) and B(2→1), the walk
                // goes from A to B, then finds A again and stops with B as the head.
                if (!visitedHeads.Add(prevBeamId)) break;
                firstBeamId = prevBeamId;

                if (!memberNodes.TryGetValue(firstBeamId, out beamNodes) || beamNodes == null) return false;
            }

            // reorder result list
            List<int> beamIdsRes = new List<int>();
            beamIdsRes.Add(firstBeamId);

            // Forward walk from the head: follow the one member whose start node equals the
            // current end node. If two or more members start there, the chain branches and the
            // method returns false without changing the dictionaries.
            while (memberNodes.Any(b => (b.Key != firstBeamId) && (b.Value[0] == beamNodes[1])))
            {
                // find additional 
                if (memberNodes.Count(b => (b.Key != firstBeamId) && (b.Value[0] == beamNodes[1])) != 1) return false;
                int nextBeamId = memberNodes.FirstOrDefault(b => (b.Key != firstBeamId) && (b.Value[0] == beamNodes[1])).Key;
                // A member already in the result means the chain closed on itself, so the walk
                // ends there instead of looping.
                if (beamIdsRes.Contains(nextBeamId)) break;
                firstBeamId = nextBeamId;
                if (!memberNodes.TryGetValue(firstBeamId, out beamNodes) || beamNodes == null) return false;

                beamIdsRes.Add(firstBeamId);
            }

            // Members the chain did not reach, such as a second disconnected run, are appended
            // after it in their membersId order. Example: a chain A, B plus an unconnected D gives
            // A, B, D.
            if (beamIdsRes.Count != membersId.Count())
            {
                // something was wrong, iterate once more
                foreach (var memId in membersId.Keys)
                {
                    if (!beamIdsRes.Any((c) => (memId == c)))
                        beamIdsRes.Add(memId);
                }
            }

            if (beamIdsRes.Count != membersId.Count())
                return false;

            // Compares position by position with the current enumeration order; any difference
            // means the order must be rewritten.
            bool orderWasWrong = false;
            // set order of beam
            for (int i = 0; i < beamIdsRes.Count; i++)
            {
                int memBeamId = beamIdsRes.ElementAt(i);
                var memOrig = membersId.ElementAt(i);
                if (memBeamId != memOrig.Key)
                    orderWasWrong = true;
            }
            // If the members are already in chain order, nothing is rebuilt and false is returned,
            // so false means either that no change was needed or that no chain could be built.
            if (!orderWasWrong) return false;

            // Copies are taken before clearing because the caller's dictionaries are refilled in
            // place; re-adding the entries in chain order is how the new sequence reaches the
            // caller.
            var memNames = new Dictionary<int, string>(membersId);
            var memLengths = new Dictionary<int, double>(membersLength);
            membersId.Clear();
            membersLength.Clear();

            foreach (var memBeamId in beamIdsRes)
            {
                string memName = string.Empty;
                double memLength = double.NaN;
                // An id missing from either copy is dropped instead of being added with default
                // values.
                if (memNames.TryGetValue(memBeamId, out memName) && memLengths.TryGetValue(memBeamId, out memLength))
                {
                    membersId[memBeamId] = memName;
                    membersLength[memBeamId] = memLength;
                }
            }
            return true;
        }

        #endregion

        #region strips
        /// <summary>
        /// Same test as for 1D members, applied to the strip group.
        /// </summary>
        private static bool CheckImportStrip(XNamespace ns, XElement root, XElement defFile)
        {
            // check strips
            var cols = GeneralHelpers.GetElement(ns, root, ParameterIdFactory.ReadEncodedString(17393));
            if (cols != null)
            {
                var colsCount = cols.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).Count();
                return colsCount > 0;
            }
            else
                return false;
        }

        /// <summary>
        /// Adds strips to the shared member dictionaries after the 1D members, with no reordering.
        /// Only the name and one numeric value are resolved and read, and that value is stored in
        /// membersLength next to the 1D lengths. As with 1D members, each strip must carry the
        /// resolved name child with its value attribute, or reading Value throws.
        /// </summary>
        private static bool ImportStrip(XNamespace ns, XElement root, XElement defFile, IDictionary<int, string> membersId, IDictionary<int, double> membersLength)
        {
            // import strips
            var shell = GeneralHelpers.GetElement(ns, root, ParameterIdFactory.ReadEncodedString(17393));
            if (shell != null)
            {
                var defStrip = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(17393), null);
                var refName = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, shell, ParameterIdFactory.ReadEncodedString(4650), defStrip, ParameterIdFactory.ReadEncodedString(1323), ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                var refLength = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, shell, ParameterIdFactory.ReadEncodedString(23192), defStrip, ParameterIdFactory.ReadEncodedString(23205), ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                var strips = shell.Elements(ns + ParameterIdFactory.ReadEncodedString(1862));

                foreach (var strip in strips)
                {
                    var memId = GeneralHelpers.IntParseOrNegative(strip, ParameterIdFactory.ReadEncodedString(1869));
                    string memName = strip.Element(ns + refName).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
                    var thickness = string.IsNullOrEmpty(refLength) ? double.NaN : ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, strip, refLength, ParameterIdFactory.ReadEncodedString(1011));
                    // The negated id keeps strips apart from 1D members in the shared
                    // dictionaries: strip 7 is stored under -7, while a 1D member 7 stays under 7.
                    var stripId = -memId;

                    // The first strip with a given key wins, and a key already taken in either
                    // dictionary is not overwritten.
                    if (!membersId.TryGetValue(stripId, out string memName2D))
                    {
                        if (!membersLength.TryGetValue(stripId, out double memLength2D))
                        {
                            membersId[stripId] = memName;
                            membersLength[stripId] = thickness;
                        }
                    }
                }
            }
            // This counts the shared dictionary, so it is true whenever any 1D member was imported
            // earlier, even if there are no strips.
            return membersId.Count() > 0;
        }

        #endregion
        #region IC

        /// <summary>
        /// Looks through root's direct children with the group element name and stops at the first
        /// whose attribute matches the combinations value; the result is true if that group has at
        /// least one item. Later matching groups are not examined, and a child without that
        /// attribute throws when Value is read.
        /// </summary>
        private static bool CheckImportCombinations(XNamespace ns, XElement root, XElement defFile)
        {
            // check combinations
            var combs = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121));
            foreach (var comb in combs)
            {
                if (comb.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value.Equals(ParameterIdFactory.ReadEncodedString(12044)))
                {
                    //check elements
                    return comb.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).Count() > 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the check, every matching group is read and merged into one dictionary keyed by
        /// item id; the name reference is resolved for each group from the same definition lookup.
        /// </summary>
        private static bool ImportCombinations(XNamespace ns, XElement root, XElement defFile, out IDictionary<int, string> combinationsId)
        {
            combinationsId = new Dictionary<int, string>();

            var combs = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121));
            foreach (var comb in combs)
            {
                if (comb.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value.Equals(ParameterIdFactory.ReadEncodedString(12044)))
                {
                    // supported elements
                    var defComb = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(12044), null);
                    var refName = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, comb, ParameterIdFactory.ReadEncodedString(4650), defComb, ParameterIdFactory.ReadEncodedString(1323), ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                    var combs2 = comb.Elements(ns + ParameterIdFactory.ReadEncodedString(1862));
                    foreach (var comb2 in combs2)
                    {
                        int combId2 = GeneralHelpers.IntParseOrNegative(comb2, ParameterIdFactory.ReadEncodedString(1869));
                        string nameOutput = comb2.Element(ns + refName).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
                        // An id seen in an earlier item or group keeps its first name.
                        if (!combinationsId.TryGetValue(combId2, out string combName0))
                            combinationsId[combId2] = nameOutput;
                    }
                }
            }

            return combinationsId.Count() > 0;
        }

        /// <summary>
        /// Mirrors CheckImportCombinations with a different group attribute value.
        /// </summary>
        private static bool CheckImportLoadCases(XNamespace ns, XElement root, XElement defFile)
        {
            // check load cases
            var combs = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121));
            foreach (var comb in combs)
            {
                if (comb.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value.Equals(ParameterIdFactory.ReadEncodedString(20800)))
                {
                    //check elements
                    return comb.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)).Count() > 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors ImportCombinations for the load-case groups, including first-wins handling of
        /// repeated ids.
        /// </summary>
        private static bool ImportLoadCases(XNamespace ns, XElement root, XElement defFile, out IDictionary<int, string> loadCasesId)
        {
            loadCasesId = new Dictionary<int, string>();

            var combs = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121));
            foreach (var comb in combs)
            {
                if (comb.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value.Equals(ParameterIdFactory.ReadEncodedString(20800)))
                {
                    // supported elements
                    var defComb = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(20800), null);
                    var refName = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, comb, ParameterIdFactory.ReadEncodedString(4650), defComb, ParameterIdFactory.ReadEncodedString(1323), ParameterIdFactory.ReadEncodedString(1008), true, InstanceHolder1232.Get(), EmberMarker.Get());
                    var combs2 = comb.Elements(ns + ParameterIdFactory.ReadEncodedString(1862));
                    foreach (var comb2 in combs2)
                    {
                        int combId2 = GeneralHelpers.IntParseOrNegative(comb2, ParameterIdFactory.ReadEncodedString(1869));
                        string nameOutput = comb2.Element(ns + refName).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
                        if (!loadCasesId.TryGetValue(combId2, out string combName0))
                            loadCasesId[combId2] = nameOutput;
                    }
                }
            }

            return loadCasesId.Count() > 0;
        }

        /// <summary>
        /// Flattens per-point member results from every matching result group into two parallel
        /// dictionaries keyed by a running counter, not by member id. Each entry holds two name
        /// strings and seven doubles, read through paths that come either from the member's own
        /// section element or from a definition element in defFile.
        /// </summary>
        private static bool ImportMember1DResults(XNamespace ns, XElement root, XElement defFile, out IDictionary<int, IList<string>> resultsName, out IDictionary<int, IList<double>> resultsValue)
        {
            resultsName = new Dictionary<int, IList<string>>();
            resultsValue = new Dictionary<int, IList<double>>();
            // Incremented before each store, so keys run 1, 2, 3 and onward across all groups,
            // members and points; the same key in resultsName and resultsValue describes the same
            // point.
            var count = 0;

            // Declared outside the group loop and never reset, so once a definition of the first
            // kind has been found, the fixed result child name applies to every later group.
            bool hasExtreme = false;

            // load action results
            var combs = root.Elements(ns + ParameterIdFactory.ReadEncodedString(12121));
            foreach (var comb in combs)
            {
                if (comb.Attribute(ParameterIdFactory.ReadEncodedString(1869)).Value.Equals(ParameterIdFactory.ReadEncodedString(21169)))
                {
                    // Groups flagged by IsPlateRes are skipped entirely.
                    if (IsPlateRes(ns, comb))
                        continue;
                    XElement plateRes = null;
                    var resultDir = string.Empty;

                    // select depends on result type
                    plateRes = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(21169), ParameterIdFactory.ReadEncodedString(21347));
                    // The first definition lookup decides the mode: if it is found, the fixed
                    // result child name and the first set of path references are used; otherwise
                    // the second definition is tried, and it may also be null.
                    if (plateRes != null)
                        hasExtreme = true;
                    else
                        plateRes = GeneralHelpers.GetElement(ns, defFile, ParameterIdFactory.ReadEncodedString(21169), ParameterIdFactory.ReadEncodedString(21440));

                    if (hasExtreme)
                    {
                        resultDir = ParameterIdFactory.ReadEncodedString(12165);
                    }
                    else
                    {
                        // In the other mode the result child name comes from the group itself, and
                        // an empty answer skips the whole group.
                        resultDir = ComputeResultsXmlReportValuesAsynch.ImportSt(ns, comb, ParameterIdFactory.ReadEncodedString(997), ParameterIdFactory.ReadEncodedString(1008), true, "", "");
                        if (resultDir.Equals(string.Empty))
                            continue;
                    }

                    var members = comb.Elements(ns + ParameterIdFactory.ReadEncodedString(1862));
                    foreach (var member in members)
                    {
                        var memberRes = member.Element(ns + resultDir);
                        // A member without the result child ends processing of all remaining
                        // members in this group, not just this one; the outer loop then moves on
                        // to the next group.
                        if (memberRes == null)
                            break;

                        var section = memberRes.Element(ns + ParameterIdFactory.ReadEncodedString(994));
                        // Default paths for two names and two values come from the section
                        // element; the five further value paths start empty and receive a path
                        // only through the definition lookups below.
                        string namePath1 = ComputeResultsXmlReportValuesAsynch.ImportRef(section, ParameterIdFactory.ReadEncodedString(21517), ParameterIdFactory.ReadEncodedString(1008));
                        string namePath2 = ComputeResultsXmlReportValuesAsynch.ImportRef(section, ParameterIdFactory.ReadEncodedString(21526), ParameterIdFactory.ReadEncodedString(1008));
                        string valuePath1 = ComputeResultsXmlReportValuesAsynch.ImportRef(section, ParameterIdFactory.ReadEncodedString(21539), ParameterIdFactory.ReadEncodedString(1008));
                        string valuePath2 = ComputeResultsXmlReportValuesAsynch.ImportRef(section, ParameterIdFactory.ReadEncodedString(21544), ParameterIdFactory.ReadEncodedString(1008));
                        string valuePath3 = string.Empty;
                        string valuePath4 = string.Empty;
                        string valuePath5 = string.Empty;
                        string valuePath6 = string.Empty;
                        string valuePath7 = string.Empty;

                        // When a definition element was found, every path is resolved again
                        // through ImportResultRef with the current path passed in. The two
                        // branches differ only in the definition entries and the last five value
                        // references they use, and share the name references and the first two
                        // value references.
                        if (plateRes != null)
                        {
                            string commonRef = KestrelMarker.Get();
                            string firstNameRef = InstanceHolder131.Get();
                            string commonSuffix = SingletonHolder1269.Get();
                            string secondNameRef = StaticHolder0792.Get();
                            if (hasExtreme)
                            {
                                namePath1 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(namePath1, ns, plateRes, ParameterIdFactory.ReadEncodedString(21607), commonRef, firstNameRef, commonSuffix, true);
                                namePath2 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(namePath2, ns, plateRes, ParameterIdFactory.ReadEncodedString(21684), commonRef, secondNameRef, commonSuffix, true);
                                valuePath1 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath1, ns, plateRes, ParameterIdFactory.ReadEncodedString(21761), commonRef, ParameterIdFactory.ReadEncodedString(21539), commonSuffix, true);
                                valuePath2 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath2, ns, plateRes, ParameterIdFactory.ReadEncodedString(21838), commonRef, ParameterIdFactory.ReadEncodedString(21544), commonSuffix, true);
                                valuePath3 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath3, ns, plateRes, ParameterIdFactory.ReadEncodedString(21915), commonRef, ParameterIdFactory.ReadEncodedString(21547), commonSuffix, true);
                                valuePath4 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath4, ns, plateRes, ParameterIdFactory.ReadEncodedString(21992), commonRef, ParameterIdFactory.ReadEncodedString(21554), commonSuffix, true);
                                valuePath5 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath5, ns, plateRes, ParameterIdFactory.ReadEncodedString(22069), commonRef, ParameterIdFactory.ReadEncodedString(21561), commonSuffix, true);
                                valuePath6 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath6, ns, plateRes, ParameterIdFactory.ReadEncodedString(22146), commonRef, ParameterIdFactory.ReadEncodedString(21568), commonSuffix, true);
                                valuePath7 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath7, ns, plateRes, ParameterIdFactory.ReadEncodedString(22223), commonRef, ParameterIdFactory.ReadEncodedString(21575), commonSuffix, true);
                            }
                            else
                            {
                                namePath1 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(namePath1, ns, plateRes, ParameterIdFactory.ReadEncodedString(22300), commonRef, firstNameRef, commonSuffix, true);
                                namePath2 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(namePath2, ns, plateRes, ParameterIdFactory.ReadEncodedString(22377), commonRef, secondNameRef, commonSuffix, true);
                                valuePath1 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath1, ns, plateRes, ParameterIdFactory.ReadEncodedString(22454), commonRef, ParameterIdFactory.ReadEncodedString(21539), commonSuffix, true);
                                valuePath2 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath2, ns, plateRes, ParameterIdFactory.ReadEncodedString(22531), commonRef, ParameterIdFactory.ReadEncodedString(21544), commonSuffix, true);
                                valuePath3 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath3, ns, plateRes, ParameterIdFactory.ReadEncodedString(22608), commonRef, ParameterIdFactory.ReadEncodedString(21582), commonSuffix, true);
                                valuePath4 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath4, ns, plateRes, ParameterIdFactory.ReadEncodedString(22685), commonRef, ParameterIdFactory.ReadEncodedString(21587), commonSuffix, true);
                                valuePath5 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath5, ns, plateRes, ParameterIdFactory.ReadEncodedString(22762), commonRef, ParameterIdFactory.ReadEncodedString(21592), commonSuffix, true);
                                valuePath6 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath6, ns, plateRes, ParameterIdFactory.ReadEncodedString(22839), commonRef, ParameterIdFactory.ReadEncodedString(21597), commonSuffix, true);
                                valuePath7 = ComputeResultsXmlReportValuesAsynch.ImportResultRef(valuePath7, ns, plateRes, ParameterIdFactory.ReadEncodedString(22916), commonRef, ParameterIdFactory.ReadEncodedString(21602), commonSuffix, true);
                            }
                        }

                        // Each point yields one entry; both name children must exist with the
                        // value attribute, or reading Value throws.
                        var points = member.Elements(ns + ParameterIdFactory.ReadEncodedString(12570));
                        foreach (var point in points)
                        {
                            var names = new List<string>();
                            names.Add(point.Element(ns + namePath1).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value);
                            names.Add(point.Element(ns + namePath2).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value);

                            var values = new List<double>();
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath1, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath2, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath3, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath4, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath5, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath6, ParameterIdFactory.ReadEncodedString(1011)));
                            values.Add(ComputeResultsXmlReportValuesAsynch.ImportDouble(ns, point, valuePath7, ParameterIdFactory.ReadEncodedString(1011)));

                            count++;
                            resultsName[count] = names;
                            resultsValue[count] = values;
                        }
                    }
                }
            }

            return resultsName.Count > 0;
        }

        /// <summary>
        /// True only when root has the given child element and that child's attribute equals the
        /// given value. An absent child gives false, but a child without the attribute throws when
        /// Value is read.
        /// </summary>
        private static bool IsPlateRes(XNamespace ns, XElement root)
        {
            var mesh = root.Element(ns + ParameterIdFactory.ReadEncodedString(983));
            if (mesh != null)
            {
                if (mesh.Attribute(ParameterIdFactory.ReadEncodedString(1014)).Value.Equals(ParameterIdFactory.ReadEncodedString(21246)))
                    return true;
            }
            return false;
        }

        #endregion
        #endregion

    }
}
