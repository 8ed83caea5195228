using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services;
using GALVENO.Services.NonConformity;

namespace SyneLin.DRDesign.Nonconformity
{
    public class DRModel2DNonConformities
    {
        #region Private Variables



        private INonConformitySetup nonconformanceSetup;
        private IDictionary<Model2DBase, IList<DRModel2DNonConformity>> nonconformanceList;

        #endregion //Private Variables

        #region Constructor

        /// <summary>
        /// Constructor for creating nonconformance repository
        /// </summary>
        /// <param name="setup">design oject  nonconformance setup</param>
        public DRModel2DNonConformities(INonConformitySetup setup)
        {
            this.nonconformanceSetup = setup;
            this.nonconformanceList = new Dictionary<Model2DBase, IList<DRModel2DNonConformity>>();
        }

        #endregion //Constructor

        #region Public Functions

        #region Add Nonconformance Functions
        /// <summary>
        /// Function for adding new nonconformance
        /// </summary>
        /// <param name="nonconformity">Nonconformance object</param>
        public void Add(DRModel2DNonConformity nonconformity)
        {
            // A warning with no element to hang on cannot be keyed, so it is dropped without
            // notice.
            if (nonconformity.DataObject == null)
                return;

            #region Apply filter based on the nonconformance setup (i.e. whether to add a warning to all members, just beams, etc)
            // Filtering only happens when the setup is a DRModel2DNonConformitySetup. Any other
            // setup lets every warning through.
            var setup = this.nonconformanceSetup as DRModel2DNonConformitySetup;
            if (setup != null)
            {
                // The filter returning true means the current setup excludes this issue, so it is
                // never stored.
                if (setup.NonconformityFilter(nonconformity.Issue))
                    return;
            }
            #endregion //Apply filter based on the nonconformance setup (i.e. whether to add a warning to all members, just beams, etc)

            IList<DRModel2DNonConformity> userdefinedList;
            // Elements are matched by the dictionary's default equality for Model2DBase. Each
            // element gets its list the first time a warning for it passes the filter.
            if (!this.nonconformanceList.TryGetValue(nonconformity.DataObject, out userdefinedList))
            {
                userdefinedList = new List<DRModel2DNonConformity>();
                this.nonconformanceList[nonconformity.DataObject] = userdefinedList;
            }

            // Only one warning per issue Id is kept for each element. A later warning of the same
            // kind is dropped, even if its severity differs, so the first one added decides the
            // severity.
            if (!userdefinedList.Any(obj => obj.Issue.Id == nonconformity.Issue.Id))
                userdefinedList.Add(nonconformity);
        }

        /// <summary>
        /// Copys the specified repository to this.
        /// </summary>
        /// <param name="nonconforms">The nonconforms.</param>
        public void CopyFrom(DRModel2DNonConformities nonconforms)
        {
            // Copying goes through Add, so this instance's filter and the one-per-kind rule apply
            // to every copied warning. The warning objects themselves are shared, not cloned.
            foreach (var nonconformity in nonconforms.nonconformanceList)
            {
                foreach (var issueValue in nonconformity.Value)
                {
                    this.Add(issueValue);
                }
            }
        }

        /// <summary>
        /// Add the Issue and Data object returned based on the selected scope.
        /// </summary>
        /// <param name="issue"> Nonconformance Issue to be reported</param>
        /// <param name="dataObject">The data object.</param>
        public void Add(INonConformityIssue issue, Model2DBase dataObject)
        {
            this.Add(new DRModel2DNonConformity(issue, dataObject));
        }
        /// <summary>
        /// Add the Issue and Data object returned based on the selected scope.
        /// </summary>
        /// <param name="issue"> Nonconformance Issue to be reported</param>
        /// <param name="dataObject">The data object.</param>
        /// <param name="severity">The sverity of the nonconformance</param>
        public void Add(INonConformityIssue issue, Model2DBase dataObject, NonConformitySeverity severity)
        {
            this.Add(new DRModel2DNonConformity(issue, dataObject, severity));
        }
        /// <summary>
        /// Add the Issue of the type for the data object (<see cref="Add(Type, Model2DBase)"/>).
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="issueType"> The type of nonconformance issue; i.e. typeof(SlabHoleInNode).</param>
        public void AddNonconformityDetail(Model2DBase dataObject, Type issueType)
        {
            this.Add(issueType, dataObject);
        }

        /// <summary>
        /// Add the Issue and Data object returned based on the selected scope.
        /// </summary>
        /// <param name="issueType"> The type of nonconformance issue; i.e. typeof(SlabHoleInNode).</param>
        /// <param name="dataObject">The data object.</param>
        public void Add(Type issueType, Model2DBase dataObject)
        {
            // The setup builds the issue from the type's GUID. If it yields null, for example for
            // a kind it does not know, nothing is added and no error is raised.
            var issue = this.nonconformanceSetup.Create(issueType.GUID);
            if (issue != null)
                this.Add(issue, dataObject);
        }
        /// <summary>
        /// Add the Issue and Data object returned based on the selected scope.
        /// </summary>
        /// <param name="issueType"> The type of nonconformance issue; i.e. typeof(SlabHoleInNode).</param>
        /// <param name="dataObject">The data object.</param>
        /// <param name="severity">The severity of the nonconformance.</param>
        public void Add(Type issueType, Model2DBase dataObject, NonConformitySeverity severity)
        {
            // Same as the two-argument overload, but the given severity is passed on to the new
            // warning.
            var issue = this.nonconformanceSetup.Create(issueType.GUID);
            if (issue != null)
                this.Add(issue, dataObject, severity);
        }

        /// <summary>
        /// Add the Issue and Data object returned based on the selected scope.
        /// </summary>
        /// <param name="purpose"> The type of nonconformance issue by its purpose; i.e. typeof(SlabHoleInNode).GUID.</param>
        /// <param name="dataObject">The data object.</param>
        /// <param name="severity">The severity of the nonconformance.</param>
        public void Add(Guid purpose, Model2DBase dataObject, NonConformitySeverity severity)
        {
            // The GUID is given directly here, so callers without the issue type can still add a
            // warning. A null result from the setup again means nothing is added.
            var issue = this.nonconformanceSetup.Create(purpose);
            if (issue != null)
                this.Add(issue, dataObject, severity);
        }
        #endregion //Add Nonconformance Functions

        #region Nonconformance Properties and Functions
        /// <summary>
        /// Gets all nonconformance's.
        /// </summary>
        /// <value>
        /// The NonConformities.
        /// </value>
        public IEnumerable<DRModel2DNonConformity> Nonconformities
        {
            get
            {
                // ToList returns a snapshot. Callers may add or remove warnings while looping over
                // it without breaking the enumeration.
                return this.nonconformanceList.Values.SelectMany(c => c).ToList();
            }
        }

        /// <summary>
        /// Removes the object nonconformities.
        /// </summary>
        /// <param name="dataObject">The object.</param>
        public void RemoveObjectNonconformities(Model2DBase dataObject)
        {
            // Removing an element drops all its warnings at once. An element that is not present
            // is ignored.
            if (this.nonconformanceList.Any(c => c.Key == dataObject))
                this.nonconformanceList.Remove(dataObject);
        }

        /// <summary>
        /// Removes the nonconformities.
        /// </summary>
        /// <param name="dataObject">
        /// The object.
        /// </param>
        /// <param name="issueType">
        /// The type of nonconformance issue; i.e. typeof(SlabHoleInNode).
        /// </param>
        public void RemoveObjectNonconformity(Model2DBase dataObject, Type issueType)
        {
            if (this.nonconformanceList.Any(c => c.Key == dataObject))
            {
                // The matches are materialised before removal so the per-element list can be
                // changed safely. The element stays in the dictionary even when its list ends up
                // empty.
                var list = this.nonconformanceList[dataObject].Where(obj => obj.Issue.Id == issueType.GUID).ToList();
                foreach (var nons in list)
                {
                    this.nonconformanceList[dataObject].Remove(nons);
                }
            }
        }

        /// <summary>
        /// Remove the nonconformities by purpose of the issue type.
        /// </summary>
        /// <param name="issueType">
        /// The type of nonconformance issue; i.e. typeof(SlabHoleInNode).
        /// </param>
        public void RemoveIssueNonconformity(Type issueType)
        {
            foreach (var d in this.nonconformanceList)
            {
                var nons = this.nonconformanceList[d.Key];
                // The matches are copied with ToList first, so the list is not changed while it is
                // being enumerated. Only the contents of the lists change inside the loop, never
                // the dictionary itself.
                var removalList = nons.Where(obj => obj.Issue.Id == issueType.GUID).ToList();
                foreach (var nonsissue in removalList)
                {
                    this.nonconformanceList[d.Key].Remove(nonsissue);
                }
            }

            // Only this method drops elements whose list has become empty.
            // RemoveObjectNonconformity can leave an element with an empty list, so
            // GetNonconformities may then return an empty list instead of null.
            var removalAllList = this.nonconformanceList.Where(c => c.Value.Count == 0).ToList();
            if (removalAllList != null && removalAllList.Count() > 0)
            {
                foreach (var d in removalAllList)
                {
                    bool found = this.nonconformanceList.Remove(d);
                }
            }
        }
        
        /// <summary>
        /// Gets all nonconformance's for a specified object.
        /// </summary>
        /// <param name="data">Specified object</param>
        /// <returns>All the nonconformance's linked to the specified object</returns>
        public IEnumerable<DRModel2DNonConformity> GetNonconformities(Model2DBase data)
        {
            if (this.nonconformanceList.ContainsKey(data))
                return this.nonconformanceList[data];

            // Returns null, not an empty sequence, for an element with no entry. For a known
            // element it hands back the stored list itself, so casting it and changing it changes
            // the register.
            return null;
        }
        /// <summary>
        /// Gets all nonconformance's for a list of beams.
        /// </summary>
        /// <param name="dataList">Specified object list</param>
        /// <returns>All the nonconformance's linked to the specified object list</returns>
        public IEnumerable<DRModel2DNonConformity> GetNonconformities(IList<Model2DBase> dataList)
        {
            var nonconformanceLst = new List<DRModel2DNonConformity>();
            foreach (var dataObject in dataList)
            {
                if (this.nonconformanceList.ContainsKey(dataObject))
                {
                    // If an element appears more than once in dataList, its warnings appear that
                    // many times in the result.
                    nonconformanceLst.AddRange(this.nonconformanceList[dataObject]);
                }
            }
            return nonconformanceLst;
        }
        #endregion //Nonconformance Properties and Functions

        #region NonConformity Repository Functions
        /// <summary>
        /// NonConformanity Setup
        /// </summary>
        public INonConformitySetup NonConformitySetup
        {
            get
            {
                return this.nonconformanceSetup;
            }
        }

        /// <summary>
        /// Get all the issues
        /// </summary>
        /// <returns></returns>
        public IEnumerable<INonConformityIssue> GetAllIssues()
        {
            IList<INonConformityIssue> lst = new List<INonConformityIssue>();

            // Distinct Ids give one freshly created issue per kind of warning. They are built by
            // the setup, not taken from the stored warnings.
            foreach (var nucId in this.Nonconformities.Select(ud => ud.Issue.Id).Distinct())
            {
                lst.Add(this.nonconformanceSetup.Create(nucId));
            }
            return lst;
        }

        /// <summary>
        /// Get Issue type for the non conformance
        /// </summary>
        /// <param name="selectNonconformity"></param>
        /// <returns></returns>
        public INonConformityIssue GetIssue(DRModel2DNonConformity selectNonconformity)
        {
            // Returns a newly created issue for the warning's Id, not the issue object stored in
            // the warning.
            return this.nonconformanceSetup.Create(selectNonconformity.Issue.Id);
        }

        /// <summary>
        /// Get the list of data object based on the issue type
        /// </summary>
        /// <param name="nonconformityIssue">Nonconformance Issue to be reported</param>
        /// <returns></returns>
        public IEnumerable<Model2DBase> GetData(INonConformityIssue nonconformityIssue)
        {
            var issueType = nonconformityIssue.GetType();
            // This matches on the GUID of the issue object's runtime type, not on its Id property.
            // It therefore finds only warnings whose Id equals that type GUID.
            return this.nonconformanceList.Where(c => c.Value.Any(d => d.Issue.Id == issueType.GUID)).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// Clears all nonconformances
        /// </summary>
        public void Clear()
        {
            // The setup is kept, so filtering still applies to warnings added after clearing.
            this.nonconformanceList.Clear();
        }
        #endregion //NonConformity Repository Functions

        #endregion //Public Functions
    }
}
