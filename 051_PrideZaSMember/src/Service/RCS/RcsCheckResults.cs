/*
 * Opens a stored result project from a working directory, rebuilds a single-check project from its
 * Perst container storage and loads check results into its sections. When the stored data version
 * differs from the current one, Open migrates the data. The db field doubles as the open flag:
 * GetResults and UpdateRenforcedSectionData do nothing until Open has created it, and Close clears
 * it. Close releases the project before the storage, Remove closes and then deletes the working
 * directory, and Dispose routes to Close once. GetReportCodeSettings renders Eurocode 2 code
 * values as HTML, filtered by the member types and check types present across all sections.
 */
using GALVENO.Analysis;
using CI.BasicTypes;
using CI.CrossSection;
using CI.DataModel;
using CI.Geometry;
using GALVENO.Services;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.Ec3;
using GALVENO.Services.Concrete.Ec4;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using CI.Structure.Results;
using GALVENO.UI.Services;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Services.CodeValuesPresenter;
using Perst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GALVENO.Results.Checks;
using CI.Common;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using PrideZa.SMember;
using GALVENO.Concrete.SingleCheckProject.API;
using PrideZa.SettingsUI.ViewModel;
using PrideZa.Structure.Results;
using CheckTypes = GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CheckTypes;
using CodeTypeEc2 = GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeTypeEc2;
using MemberType = GALVENO.StructModel.Structure.MemberType;

namespace PrideZa.SMember.Service.RCS
{
	///<inheritdoc/>
	public sealed partial class RcsCheckResults : IRcsCheckResults, IDisposable
	{
		#region Private fields

		/// <summary>
		/// Set only by a disposing call, so repeated Dispose calls run Close once.
		/// </summary>
		private bool disposed;
		private CI.DataModel.IContainerStorage contStorage;
		/// <summary>
		/// Read from the result file in Open; its version entries and producer version may be
		/// rewritten and saved there.
		/// </summary>
		private CI.Common.DatabaseManifest databaseManifest = null;
		/// <summary>
		/// A non-null value is what IsOpenned treats as "open"; Close resets it to null.
		/// </summary>
		private Storage db;
		private string dbFileName;
		/// <summary>
		/// Recorded in Open and used by Remove to delete the directory after closing.
		/// </summary>
		private string workingDir;
		private const int PagePoolSize = 0;
		private const string DatabaseFileName = "StructuralModel.dbs";
		private const string ResultFileName = "Result.rcr";
		/// <summary>
		/// Compared with the version stored in the manifest; any mismatch rewrites three manifest
		/// entries to this value and migrates the section data.
		/// </summary>
		private const int DataVersion = 27;
		SingleCheckProject singleCheckProject;
		/// <summary>
		/// Built lazily by GetModelFactory and dropped in Close, so a reopened project gets a fresh
		/// factory and cache.
		/// </summary>
		private ReinforcedSectModelFactory modelFactory;
		#endregion

		#region Constructors & destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RcsCheckResults"/> class.
		/// </summary>
		public RcsCheckResults()
		{
		}

		#endregion
	
		#region Public methods

		///<inheritdoc/>
		public void Open(string workingPath)
		{
			// A second Open call keeps whatever was opened first, even if the path differs.
			if (this.IsOpenned())
			{
				// already opened
				return;
			}

            string rcrFile = Path.Combine(workingPath, Invariants.ResultFileName);

            // rcrFile is checked for the result file itself, and newVer2 for the database file
            // derived from that name.
            bool newVer = File.Exists(rcrFile);
            bool newVer2 = File.Exists(FilePath.MakeDatabaseFileName(rcrFile));

            // Without a result file there is nothing to open, so the object simply stays closed.
            if (!newVer)
				return;

            // A result file without its companion database is treated as an error rather than an
            // empty project.
            if (!newVer2)
            {
				throw new IOException(string.Format(Invariants.FileIsMissedErrorFormat, rcrFile));
            }

			// The directory is stored before the connection check, so Remove can delete it even
			// when Open returns early.
			this.workingDir = workingPath;
            // If the monitored connection files are not connected, Open returns with db still
            // null, so the object stays closed.
            if (!EnsureMonitoredConnectionFilesConnected(workingPath))
            {
                return;
            }

            this.databaseManifest = Invariants.DatabaseManifest.DeserializeFromFilePath(rcrFile);

			int deltaMoment = 0;
			FileHashTable.UpdateSourceIFileHashTableWhenMissing(this.databaseManifest);
			// deltaMoment holds the data version stored in the manifest; for example, stored 25
			// against DataVersion 27 triggers the updates below and later UpdateData(25, 27, ...).
			deltaMoment = Invariants.DatabaseManifest.GetDeltaMomentFile(this.databaseManifest);
				
			if (deltaMoment != DataVersion)
			{
				// update files
				Invariants.DatabaseManifest.UpdateVersion(this.databaseManifest, Invariants.ReinforcedSectionFileName, DataVersion);
				Invariants.DatabaseManifest.UpdateVersion(this.databaseManifest, Invariants.CalcSettingsFileName, DataVersion);
				Invariants.DatabaseManifest.UpdateVersion(this.databaseManifest, Invariants.AnalysisFileName, DataVersion);
			}

			// The storage property is set before db.Open so it applies to the file being opened.
			this.db = StorageFactory.Instance.CreateStorage();
			this.db.SetProperty(Invariants.InnerStorageSettingName, true);
			this.db.Open(rcrFile, PagePoolSize);
			// A null result from Deserialize is handled below by building containers directly on
			// the storage.
			this.contStorage = DataBinder.Deserialize(this.db);
			this.dbFileName = Invariants.DatabaseManifest.GetFilePath(rcrFile);

			var project = new RcsModeler();
			project.Functions = new List<RcsFuncion>();
			project.Functions.Add(RcsFuncion.Check);

			string updateMessage = null;
			// In this branch the project gets the default country code and no version migration is
			// run.
			if (this.contStorage == null)
			{
				this.contStorage = this.db.ContStorage;
				DatabaseFactory.GetContainers(this.db, this.contStorage);
				this.singleCheckProject = new SingleCheckProject(this.contStorage, project, default(GALVENO.CountryCode), true);
			}
			else
			{
				GALVENO.CountryCode countryCode = default(GALVENO.CountryCode);
				CI.DataModel.IContainer<CI.ProjectData.IProjectData> projects = this.contStorage.GetContainer<CI.ProjectData.IProjectData>();
				
				if(projects.Any())
				{
					// Only an object whose exact type is ProjectData is used, not a subclass; if
					// none is found, the country code stays at its default.
					CI.ProjectData.IProjectData projectData = projects.Where(p => p.GetType() == typeof(CI.ProjectData.ProjectData)).FirstOrDefault();
					if (projectData != null)
					{
						countryCode = projectData.CountryCode;
					}
				}

				this.singleCheckProject = new SingleCheckProject(this.contStorage, project, countryCode, true);
				// Migration happens after the project is built, because UpdateData is reached
				// through the project's section data.
				this.singleCheckProject.UpdateCalculationWhenNeeded(countryCode);
				if (deltaMoment != DataVersion)
				{
					// update modifications
					this.singleCheckProject.MatInterpretedReinforcedConcreteSection.UpdateData(deltaMoment, DataVersion, ref updateMessage);
					// Migrated data is committed only while the storage is still open.
					if (this.db.IsOpened())
					{
						this.db.Commit();
					}
				}
			}

			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			// The manifest is saved only when the producer version is missing or differs from the
			// running assembly's version.
			if (this.databaseManifest.ProducerVersion == null || string.Compare(this.databaseManifest.ProducerVersion, version.ToString()) != 0)
			{
				this.databaseManifest.ProducerVersion = version.ToString();
				this.databaseManifest.Save();
			}

			// open the results file
			try
			{
				// Returning here leaves the storage open, so the object counts as open but has no
				// results loaded.
				if (!EnsureMonitoredConnectionFilesConnected(workingPath))
				{
					return;
				}

				// resFile is the same path as rcrFile above, since both use the same working path
				// and file name.
				string resFile = Path.Combine(workingPath, Invariants.ResultFileName);
				// Any exception raised while loading results is swallowed, leaving the project
				// open without those results.
				GALVENO.StructConModelMember.ResReader.ResultReader.SetRcsResult(this.singleCheckProject.SingleCheckSections, resFile, this.singleCheckProject.Version, false);
			}
			catch
			{
			}
		}
		
        ///<inheritdoc/>
        public void Close()
		{
            // The project's result data is closed before the storage, because the project was
            // built on the storage's containers.
            this.modelFactory = null;
			if (this.singleCheckProject != null)
			{
				singleCheckProject.CloseResultData();
				this.singleCheckProject = null;
			}

			if (this.db != null)
			{
				if (this.db.IsOpened())
				{
					this.db.Close();
				}
			}
				
			// db is nulled whether or not it was open, so IsOpenned reports closed afterwards.
			this.db = null;
		}

        ///<inheritdoc/>
        public void Remove()
		{
			// The storage is closed first, and then the working directory recorded by Open is
			// removed.
			this.Close();
			SyneLin.OpenModel.CalculPath.DeleteTempWorkingDir(this.workingDir);
		}

		///<inheritdoc/>
		public GALVENO.Results.Checks.IResultCheckBase GetResults(int sectionId)
		{
			if (!this.IsOpenned())
			{
				return null;
			}

			object obj;
            
			// Returns null when the object is not open, the id is unknown, the item is not an
			// IModelItem, or no result provider exists for it.
			if (this.singleCheckProject.StructuralMemberAnalyses.TryGetById(sectionId, out obj))
			{
				CI.DataModel.IModelItem section1 = obj as CI.DataModel.IModelItem;
				if (section1 != null)
				{
					IResultInSectionProvider provider = this.singleCheckProject.SingleCheckSections.GetResultInSection(section1, false);
					if (provider == null)
					{
						return null;
					}

					var results = provider.GetResult(null, true);
					return results;
				}
			}

			return null;
		}

        /// <summary>
        /// Returns null when no project is loaded or its project data is not the Ec2 concrete kind.
        /// </summary>
        public string GetReportCodeSettings()
        {
			if(singleCheckProject == null)
			{
				return null;
			}

			var concsetup = this.singleCheckProject.ProjectData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2;
			if (concsetup == null)
			{
				return null;
			}

            // An XC1 exposition selects ULS and any other selects SLS; with ULSANNEX set, the enum
            // value is shifted by 4 before being passed as an int to the view model.
            CodeTypeEc2 codeType = concsetup.IsExpositionXC1 ?
                CodeTypeEc2.ULS : CodeTypeEc2.SLS;

            if (concsetup.ULSANNEX)
            {
                codeType += 4;
            }

            // Both filters scan every section of the project, so the report lists only the member
            // types and checks that actually occur.
            MemberType memberTypeFilter = GetConcreteSetupMemberTypeFilter(singleCheckProject);
            CheckTypes checkTypesFilter = GetConcreteSetupCheckTypeFilter(singleCheckProject);
            ConcSetupEc2 concSetup = singleCheckProject.Setup as ConcSetupEc2;
            var viewModel = new HtmlCodeValuesEc2ViewModel(concSetup, null, memberTypeFilter, checkTypesFilter, (int)codeType);

			string templateName = Invariants.ReportCodeValuesTemplateFileName;
			var chgeneratorValues = new GALVENO.ConcServicePresentation.Presenters.ConcreteSetupHtmlChapter();
            chgeneratorValues.TemplatesDirectory = templateName;
			chgeneratorValues.Language = GALVENO.ConcServicePresentation.Presenters.ReportTextType.English;
            chgeneratorValues.Content = viewModel;

            StringBuilder htmlText = new StringBuilder();
			// GetOutput writes the HTML into htmlText; only that HTML is returned, not the
			// returned CSS text.
			StringBuilder cssText = chgeneratorValues.GetOutput(htmlText);
            string ret2 = htmlText.ToString();
            return ret2;

        }

        ///<inheritdoc/>
        public void UpdateRenforcedSectionData(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection singleCheckSection)
        {
            object obj;
            if (!this.IsOpenned())
            {
                return;
            }

            // Nothing happens when the object is not open or the argument is null.
            if(singleCheckSection == null)
            {
                return;
            }

            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = singleCheckSection.GetReinforcedSection();     
            // Only when the given section lacks reinforcement data, the data is copied from the
            // project's stored section with the same id, if that section exists and has such data.
            if(((IMemberAttributes)reinfSection).GetAttribute<IReinfSectionData>() == null)
            {
                ISingleCheckSection scSection;
                if (singleCheckProject.StructuralMemberAnalyses.TryGetById(singleCheckSection.GetId(), out obj))
                {
                    scSection = obj as ISingleCheckSection;
                    if (scSection == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                var sectioData = ((IMemberAttributes)scSection.GetReinforcedSection()).GetAttribute<GALVENO.Services.MemberData.Concrete.IReinfSectionData>();
                if (sectioData != null)
                {
                    reinfSection.AddAttribute(sectioData);
                }

            }
        }

        /// <summary>
        /// Combines the member types of all sections into one flags value; for example, sections of
        /// types A, B and A give A|B.
        /// </summary>
        private MemberType GetConcreteSetupMemberTypeFilter(SingleCheckProject singleCheckProject)
		{
			MemberType filter = MemberType.NoType;
			
			foreach (ISingleCheckSection section in singleCheckProject.StructuralMemberAnalyses)
			{
                // The member of each section is assumed to carry concrete member data.
                IConcreteMemberData memberData = ((IMemberAttributes)section.GetMember()).GetAttribute<IConcreteMemberData>();
                if (!filter.HasFlag(memberData.MemberType))
                {
                    filter |= memberData.MemberType;
                }
            }

			return filter;
		}

		private CheckTypes GetConcreteSetupCheckTypeFilter(SingleCheckProject singleCheckProject)
		{
            CheckTypes filter = CheckTypes.None;

			foreach (ISingleCheckSection section in singleCheckProject.StructuralMemberAnalyses)
			{
                // A section that is itself an extreme supplies its own results; for any other
                // section, results are gathered from each of its extremes.
                if (section is ISectionExtremeBase)
                {
					var resInSect2 = singleCheckProject.SingleCheckSections.GetResultInSection(section, false);
                    if (resInSect2 != null)
                    {
                        // Check types found across every section and extreme are merged with OR
                        // into one filter.
                        CheckTypes checkTypes = CreateCheckTypeFilter(resInSect2);
                        if (checkTypes != CheckTypes.None)
                        {
                            filter |= checkTypes;
                        }
                    }
                }
                else if ((section as GALVENO.Services.Concrete.ServicePoint.ISectionBase).GetExtremes().Count > 0)
                {
                    foreach (ISectionExtremeBase ext in (section as GALVENO.Services.Concrete.ServicePoint.ISectionBase).GetExtremes())
                    {
                        var resInSect = singleCheckProject.SingleCheckSections.GetResultInSection(ext, false);
                        if (resInSect != null)
                        {
                            CheckTypes checkTypes = CreateCheckTypeFilter(resInSect);
                            if (checkTypes != CheckTypes.None)
                            {
                                filter |= checkTypes;
                            }
                        }
                    }
                }
			}

			return filter;
		}

        /// <summary>
        /// Each of the seven EC2 result types present adds its own flag; for example, shear and
        /// crack width results give ShearTypeCapacity|CrackWitdthTypeCapacity.
        /// </summary>
        private CheckTypes CreateCheckTypeFilter(GALVENO.Results.Checks.IResultInSectionProvider resultInSection)
        {
            CheckTypes filter = CheckTypes.None;

			if(resultInSection.GetResult(typeof(ResULSDiagramCapacityEC2)) != null)
			{
                filter |=  CheckTypes.DiagramTypeCapacity;
			}

            if (resultInSection.GetResult(typeof(ResULSShearEC2)) != null)
            {
                filter |= CheckTypes.ShearTypeCapacity;
            }

            if (resultInSection.GetResult(typeof(ResULSTorsionEC2)) != null)
            {
                filter |= CheckTypes.TorsionTypeCapacity;
            }

            if (resultInSection.GetResult(typeof(ResULSInteractionEC2)) != null)
            {
                filter |= CheckTypes.InteractionDomainTypeCapacity;
            }

            if (resultInSection.GetResult(typeof(ResSLSStressLimitationEC2)) != null)
            {
                filter |= CheckTypes.StressLimitationTypeCapacity;
            }

            if (resultInSection.GetResult(typeof(ResSLSCrackWidthEC2)) != null)
            {
                filter |= CheckTypes.CrackWitdthTypeCapacity;
            }

            if (resultInSection.GetResult(typeof(ResULSDetailingEC2)) != null)
            {
                filter |= CheckTypes.DetailingTypeCapacity;
            }


            return filter;
        }

        #endregion

        #region IDisposable implementation

        ///<inheritdoc/>
        public void Dispose()
		{
			// SuppressFinalize is called after Close has run through Dispose(true).
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Private methods

		private bool IsOpenned()
		{
            return this.db != null; // Is open?
		}

        /// <summary>
        /// A call with disposing false changes nothing and leaves the disposed flag unset.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // dispose managed objects here
                    this.Close();

                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Requires an open project, since the factory is built from the project's Setup with a new
        /// cache on first use.
        /// </summary>
        private ReinforcedSectModelFactory GetModelFactory()
		{
			if(this.modelFactory == null)
			{
				ReinforcedSectModelCache cache = new ReinforcedSectModelCache();
				modelFactory = new ReinforcedSectModelFactory(this.singleCheckProject.Setup, cache);
			}

			return this.modelFactory;
		}

		/// <summary>
		/// Returns null when the section is null or its member has no concrete member data.
		/// </summary>
		private IMatDiagramConcreteParam GetMatDiagramConcreteParam(SingleCheckProject project, ISectionExtremeBase section, IReinforcedSectModelFactory modelFactory, GALVENO.Results.Checks.IResultCheckBase result)
        {
            if (section != null)
            {
                // if section is a null we have no access to services - return null
                if (section != null)
                {
                    ISectionExtremeBase extreme = (section as ISectionExtremeBase);
					var conc = ((IMemberAttributes)extreme.GetMember()).GetAttribute<IConcreteMemberData>();
                    if (conc != null)
                    {
                        // Staged sections get a history component built from the section's effect,
                        // the loading type and the parent section's case results; other sections
                        // pass null history and loads.
                        if (section is IStagedSection)
                        {
                            // ULS is the default when the result is not a one-combination result.
                            CombinationType LoadingType = CombinationType.ULS;
                            var rescomb = result as GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase;
                            if (rescomb != null)
                            {
                                LoadingType = rescomb.GetLoadingType();
                            }

                            object loadInSection = extreme.GetEffect();
                            GALVENO.Results.Checks.IResultInSectionCaseProvider parentResults = project.SingleCheckSections.GetResultInSectionCase(extreme.Parent, false);
                            GALVENO.Services.Concrete.ServicePoint.Calculations.IHistoryComponentInitial historyComponent = extreme.GetHistoryComponentProvider(project.Setup).GetHistoryComponent(loadInSection as ILoadsInSection, LoadingType, extreme.Section, parentResults, extreme);
                            return conc.GetComponentConcreteParam(extreme.CrossSection, extreme.Section, extreme.Parent as GALVENO.Services.Concrete.ServicePoint.ISectionBase, historyComponent, loadInSection as ILoadsInSection, 0.0, 0.0, default(TypeOfAnchorageZoneData));

                        }

                        return conc.GetComponentConcreteParam(extreme.CrossSection, extreme.Section, extreme.Parent as GALVENO.Services.Concrete.ServicePoint.ISectionBase, null, null, 0.0, 0.0, default(TypeOfAnchorageZoneData));
                    }
                }
            }
            
             return null;
         }

		/// <summary>
		/// An empty calculator id returns a typed clone of the whole overall result, or null;
		/// otherwise it returns the first ultimate combination whose calculator id matches, or null
		/// if none does.
		/// </summary>
		private GALVENO.Results.Checks.IResultCheckBase GetResult(GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck result, Guid calculatorId)
		{
			if (calculatorId == Guid.Empty)
			{
				if (result != null)
					return ((IResultCheckBase)result).TypedClone();

				return result;
			}

			IResOneCombiBase source = result.GetUltimate().FirstOrDefault(c => c.GetCalculatorId() == calculatorId);
			return source;
		}

		#endregion
	}
}
