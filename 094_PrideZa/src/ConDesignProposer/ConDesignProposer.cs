/*
 * Proposes connection design items from a repository by filtering and ranking them against a set
 * of proposal preferences. ProposeItems reads every item from the repository and passes them to
 * ApplyFilter, which returns them unchanged when the filter is empty. Otherwise ApplyFilter
 * returns a lazy sequence that rejects items on typology, design code and manufacturing type, and
 * orders the rest by how closely the bearing member's inclination fits. Because the sequence is
 * lazy, the filter, the ordering and their trace logging run each time the caller enumerates the
 * result. Design sets and the repository itself are exposed directly.
 */
using PrideZa.ConDesignProposer.Common;
using ManufacturingType = PrideZa.ConDesignProposer.Common.ManufacturingTypes;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConDesignProposer
{
    /// <summary>
    /// Proposer of connections of a matching type.
    /// </summary>
    public class ConDesignProposer : IConDesignProposer
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("condesignproposer", LoggerCreationOptions.Global);

        /// <summary>
        /// Name of the Connection design set folder.
        /// </summary>
        public static string IdeaConDesignSetFolderName = "IdeaConDesignSet";

        /// <summary>
        /// Name of the Cache folder.
        /// </summary>
        public static string CacheFolderName = "ConDesignSetCache";

        /// <summary>
        /// Path of the Cache folder.
        /// </summary>
        public static string CacheFolderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN", CacheFolderName);

        /// <summary>
        /// Design Set ID.
        /// </summary>
        public static string PrideZaDesignSetID = "D211B448-DA3E-4F91-9F1F-1ED2844EC644";

        /// <summary>
        /// Repository.
        /// </summary>
        private IConDesignRepository repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConDesignProposer"/> class.
        /// </summary>
        /// <param name="repository">Connection definition repository.</param>
        public ConDesignProposer(IConDesignRepository repository)
        {
            // Every query in this class reads from this repository; nothing else is cached on the
            // instance.
            this.repo = repository;
        }

        /// <summary>
        /// Propose items.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <returns>Query for iterating over design set items.</returns>
        public IEnumerable<IConDesignItem> ProposeItems(ProposalPreferences filter)
        {
            // The filter is written into the message through its ToString.
            ideaLogger.LogDebug($"Proposing using filter {filter}.");
            IQueryable<ConDesignItem> queryable = repo.ConDesignItems;
            // Count() runs the repository query once just for this log entry, separately from the
            // enumeration of the returned sequence.
            ideaLogger.LogDebug($"Obtained {queryable.Count()} design set items from the repository.");
            // The IQueryable is handed over as IEnumerable<IConDesignItem>, so the Where and
            // OrderBy in ApplyFilter are LINQ-to-objects and run in memory rather than being
            // translated by the query provider.
            return this.ApplyFilter(queryable, filter);
        }

        /// <summary>
        /// Propose design sets.
        /// </summary>
        /// <returns>Query for iterating over design sets.</returns>
        public IQueryable<ConDesignSet> ProposeDesignSets()
        {
            // The repository query is returned as is, so callers can compose further query
            // operators on it.
            return this.repo.ConDesignSets;
        }

        /// <summary>
        /// Get a design set specified by its id.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>The design set.</returns>
        public ConDesignSet GetDesignSet(Guid id)
        {
            // Yields the default value (null for a reference type) when no design set has the
            // given id.
            return this.repo.ConDesignSets.FirstOrDefault(cds => cds.Id.Equals(id));
        }

        /// <summary>
        /// Access method for IConDesignRepository.
        /// </summary>
        public IConDesignRepository Repository
        {
            get { return this.repo; }
        }

        /// <summary>
        /// Path of this assembly.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = System.Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Filter the query.
        /// </summary>
        /// <param name="dataSource">Merged memory of all Connection modules.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>Filtered merged memory of all Connection modules.</returns>
        private IEnumerable<IConDesignItem> ApplyFilter(IEnumerable<IConDesignItem> dataSource, ProposalPreferences filter)
        {
            // With an empty filter the source is returned as is: no ordering is applied and no
            // per-item trace logging happens.
            if (filter.IsEmpty)
            {
                ideaLogger.LogDebug($"All items are active, filter is empty.");
                return dataSource;
            }
            else
            {
                // Count() enumerates the source once more here; the predicate and sort key below
                // run only when the returned sequence is enumerated.
                ideaLogger.LogDebug($"Filtering {dataSource.Count()} design set items using filter {filter}.");
                return dataSource.Where(item =>
                {
                    // The typology checks apply only when a typology is required; otherwise the
                    // item goes straight to the design code and manufacturing checks.
                    if (filter.RequiredTypology != null)
                    {
                        // Checking the counts first also guarantees that index i in the loop below
                        // is valid for the filter's member list.
                        if (item.DesignData.Typology.ConnectedMembers.Count != filter.RequiredTypology.ConnectedMembers.Count)
                        {
                            ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the members count {item.DesignData.Typology.ConnectedMembers.Count.ToString()} does not match required value {filter.RequiredTypology.ConnectedMembers.Count.ToString()}.", item.ConDesignItemId, item.Name);
                            return false;
                        }

                        var bearingTarget = item.DesignData.Typology.BearingMember;
                        var bearingFilter = filter.RequiredTypology.BearingMember;
                        if (bearingTarget.ContinuityType != bearingFilter.ContinuityType)
                        {
                            ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the continuity type {bearingTarget.ContinuityType.ToString()} does not match required value {bearingFilter.ContinuityType.ToString()}.", item.ConDesignItemId, item.Name);
                            return false;
                        }

                        // With the null-conditional operator, two missing CssMetaData compare as
                        // equal, and a missing one matches a present one only if its FormCode is
                        // null.
                        if (bearingTarget.CssMetaData?.FormCode != bearingFilter.CssMetaData?.FormCode)
                        {
                            ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the CSS form code {bearingTarget.CssMetaData?.FormCode} does not match required value {bearingFilter.CssMetaData?.FormCode}.", item.ConDesignItemId, item.Name);
                            return false;
                        }

                        // Members are compared pairwise by position, so an item with the same
                        // members in a different order is excluded.
                        for (int i = 0, c = item.DesignData.Typology.ConnectedMembers.Count; i < c; i++)
                        {
                            var target = item.DesignData.Typology.ConnectedMembers[i];
                            var filterMember = filter.RequiredTypology.ConnectedMembers[i];
                            if (target.ContinuityType != filterMember.ContinuityType)
                            {
                                ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the member {i.ToString()} continuity type {target.ContinuityType.ToString()} does not match required value {filterMember.ContinuityType.ToString()}.", item.ConDesignItemId, item.Name);
                                return false;
                            }

                            if (target.TypologicalSectorCode != filterMember.TypologicalSectorCode)
                            {
                                ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the member {i.ToString()} selector code {target.TypologicalSectorCode.ToString()} does not match required value {filterMember.TypologicalSectorCode.ToString()}.", item.ConDesignItemId, item.Name);
                                return false;
                            }

                            if (target.CssMetaData?.FormCode != filterMember.CssMetaData?.FormCode)
                            {
                                ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the member {i.ToString()} CSS form code {target.CssMetaData?.FormCode} does not match required value {filterMember.CssMetaData?.FormCode}.", item.ConDesignItemId, item.Name);
                                return false;
                            }

                            if (target.DirRelatedToBearing != filterMember.DirRelatedToBearing)
                            {
                                ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the member {i.ToString()} direction related to bearing {target.DirRelatedToBearing.ToString()} does not match required value {filterMember.DirRelatedToBearing.ToString()}.", item.ConDesignItemId, item.Name);
                                return false;
                            }
                        }
                    }

                    // A null, empty or whitespace code disables this check; otherwise the string
                    // comparison is exact and case-sensitive.
                    if (!string.IsNullOrWhiteSpace(filter.Code) && item.DesignCode != filter.Code)
                    {
                        ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because the design code {item.DesignCode} does not match required value {filter.Code}.", item.ConDesignItemId, item.Name);
                        return false;
                    }

                    // Check if the connection matches the required manufacturing type.
                    bool bolted = false;
                    bool welded = false;
                    bool cleat = false;
                    bool anchoring = false;
                    // ManufacturingType is tested bit by bit, so one item can be bolted and welded
                    // at the same time.
                    if((item.DesignData.Manufacture.ManufacturingType & ManufacturingType.Bolted) != 0)
                    {
                        bolted = true;
                    }

                    if ((item.DesignData.Manufacture.ManufacturingType & ManufacturingType.Welded) != 0)
                    {
                        welded = true;
                    }

                    if ((item.DesignData.Manufacture.ManufacturingType & ManufacturingType.Cleat) != 0)
                    {
                        cleat = true;
                    }

                    if ((item.DesignData.Manufacture.ManufacturingType & ManufacturingType.Anchoring) != 0)
                    {
                        anchoring = true;
                    }

                    // An item passes if any of its manufacturing flags is also enabled in the
                    // filter. For example, an item with Bolted|Welded and a filter with only
                    // Welded set gives match = true. An item with no flags, or a filter with none
                    // enabled, excludes every item that reaches this point.
                    bool match = (bolted && filter.Bolted) || (welded && filter.Welded) || (cleat && filter.Cleat) || (anchoring && filter.Anchoring);

                    if (!match)
                    {
                        ideaLogger.LogTrace($"(-) Excluding design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}', because load type does not match value {filter.Code}.", item.ConDesignItemId, item.Name);
                        return false;
                    }
                    else
                    {
                        ideaLogger.LogTrace($"(+) Including design item id = {{ConBrowser_DesignItemId}}, name = '{{ConBrowser_DesignItemName}}'.", item.ConDesignItemId, item.Name);
                        return true;
                    }
                }).OrderBy(item =>
                {
                    // The sort key is a byte where lower means a better fit. OrderBy is stable, so
                    // items with equal keys keep their source order.
                    byte degreeOfFit = 0;

                    // Without a required typology every key is 0, so the filtered items keep their
                    // original order.
                    if (filter.RequiredTypology == null)
                    {
                        return degreeOfFit;
                    }

                    var target = item.DesignData.Typology.BearingMember;
                    var filterMember = filter.RequiredTypology.BearingMember;

                    // The first threshold is π/18, about 0.1745 rad (10°), applied to the absolute
                    // inclination difference of the bearing members.
                    double greenEnds = System.Math.PI / 18.0;
                    double dInclination = System.Math.Abs(target.Inclination - filterMember.Inclination);

                    // Example: a difference of 0.1 rad is within 0.1745, giving 1; 0.5 rad falls
                    // in the middle band, giving 2; 1.5 rad reaches the second threshold, giving
                    // 3.
                    if (dInclination <= greenEnds)
                    {
                        degreeOfFit = 1; // green
                    }
                    else
                    {
                        // The variable is reused for the upper threshold π/2 − π/18 = 4π/9, about
                        // 1.396 rad (80°); differences at or above it rank last.
                        greenEnds = System.Math.PI / 2.0 - System.Math.PI / 18.0;
                        if (dInclination < greenEnds)
                        {
                            degreeOfFit = 2; // white
                        }
                        else
                        {
                            degreeOfFit = 3; // red
                        }
                    }

                    // Ascending order puts green (1) before white (2) before red (3).
                    return degreeOfFit;
                });
            }
        }
    }
}
