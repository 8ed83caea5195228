using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Fem calculation manager - for pretensioned members.
	/// </summary>
	public class FEMCalculationManager
	{
		/// <summary>
		/// Class for loadCase.
		/// </summary>
		private class LoadCaseInfo
		{
			/// <summary>
			/// Actual loadcase.
			/// </summary>
			ILoadCase loadCase;

			/// <summary>
			/// Has load case result.
			/// </summary>
			bool hasResult;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="loadCase">LoadCase.</param>
			/// <param name="hasResult">hasResult.</param>
			internal LoadCaseInfo(ILoadCase loadCase, bool hasResult)
			{
				this.loadCase = loadCase;
				this.hasResult = hasResult;
			}

			/// <summary>
			/// Gets the loadCase.
			/// </summary>
			internal ILoadCase LoadCase
			{
				get
				{
					return this.loadCase;
				}
			}

			/// <summary>
			/// Gets or sets hasResult.
			/// </summary>
			internal bool HasResult
			{
				get
				{
					return this.hasResult;
				}

				set
				{
					this.hasResult = value;
				}
			}
		}

		/// <summary>
		/// Project of fem calculation
		/// </summary>
		private System.WeakReference project;

		private bool isChanged;

		/// <summary>
		/// Dictionary of loadCase containers.
		/// </summary>
		private IDictionary<ILoadCase, LoadCaseInfo> loadCasesInfo = new Dictionary<ILoadCase, LoadCaseInfo>();

		private bool isInitialized;

		/// <summary>
		/// Initializes a new instance of the <see cref="FEMCalculationManager"/> class.
		/// </summary>
		/// <param name="project">Link to project</param>
		public FEMCalculationManager(TendonDesignerProject project)
		{
			// A weak reference, so this manager does not keep the project alive; once the project
			// is collected, Initalize does nothing.
			this.project = new System.WeakReference(project);
			this.isInitialized = false;
			// The manager starts not initialized, so IsAllCalculated reports false until Initalize
			// has run.
			this.Reset();
		}

		/// <summary>
		/// Gets the project.
		/// </summary>
		private TendonDesignerProject Project
		{
			get
			{
				if (this.project != null && this.project.IsAlive)
				{
					return this.project.Target as TendonDesignerProject;
				}
				else
				{
					return null;
				}
			}
		}

		public bool IsChanged => this.isChanged;

		public void Reset()
		{
			this.isChanged = false;
		}

		/// <summary>
		/// Initialize fem manager.
		/// </summary>
		/// <param name="checkLcPrestress">check lc prestress</param>
		public void Initalize(bool checkLcPrestress)
		{
			if (this.Project == null)
			{
				return;
			}

			// Load case state is rebuilt from scratch on each call, so load cases that were
			// removed disappear.
			this.loadCasesInfo.Clear();
			foreach (ILoadCase lc in this.Project.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values)
			{
				bool hasResults = false;

				// lc prestress has alway no results -> skip setting
				if (lc.IsPermanentPrestressing && !checkLcPrestress)
				{
					hasResults = false;
				}
				else
				{
					// lc has no actions -> don't calculate it
					if (!lc.IsSelfWeight && lc.LoadsOnLine.Count == 0 && lc.PointLoadsOnLine.Count == 0 && lc.LoadsOnSurface.Count == 0 && lc.LoadsInPoint.Count == 0)
					{
						// A prestress case with no other loads counts as calculated only when no
						// tendon of its kind has valid geometry; otherwise the modeler is asked.
						if (lc.IsPermanentPrestressingPosttensioned)
						{
							// When no bonded tendon container exists, hasResults stays false and
							// the modeler decides.
							if (this.Project.ContainerStorage.IsContainer<IBondedTendon>())
							{
								if (this.Project.ContainerStorage.GetContainer<IBondedTendon>().GetElements().Any(t => t.Value.Geometry != null && t.Value.Geometry.IsValid))
								{
									hasResults = false;
								}
								else
								{
									hasResults = true;
								}
							}
						}
						else if (lc.IsPermanentPrestressingPretensioned)
						{
							if (this.Project.ContainerStorage.IsContainer<IPretensionedTendon>())
							{
								if (this.Project.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Any(t => t.Value.Geometry != null && t.Value.Geometry.IsValid))
								{
									hasResults = false;
								}
								else
								{
									hasResults = true;
								}
							}
							else
							{
								hasResults = true;
							}
						}
						else
						{
							hasResults = true;
						}
					}

					// Every case still not settled is asked of the modeler; without a modeler it
					// stays uncalculated.
					if (!hasResults)
					{
						if (this.Project.Modeler != null)
						{
							hasResults = this.Project.Modeler.HasLoadCaseResults(lc);
						}
						else
						{
							hasResults = false;
						}
					}
				}

				this.loadCasesInfo.Add(lc, new LoadCaseInfo(lc, hasResults));
			}

			// A fresh initialization is not counted as a change.
			this.Reset();
			this.isInitialized = true;
		}

		/// <summary>
		/// Gets a value indicating whether all member calculated.
		/// </summary>
		public bool IsAllCalculated
		{
			get
			{
				if (!this.isInitialized)
				{
					return false;
				}

				foreach (var actLc in this.loadCasesInfo.Values)
				{
					if (!actLc.HasResult)
						{
							return false;
						}
				}

				return true;
			}
		}

		/// <summary>
		/// Set has result to lc.
		/// </summary>
		/// <param name="loadCase">Load case.</param>
		/// <param name="hasResult">HasResult flag.</param>
		public void SetHasResult(ILoadCase loadCase, bool hasResult)
		{
			LoadCaseInfo lci;
			// Unknown load cases are ignored; isChanged is set only when the flag really changes.
			if (this.loadCasesInfo.TryGetValue(loadCase, out lci))
			{
				if (lci.HasResult != hasResult)
				{
					lci.HasResult = hasResult;
					this.isChanged = true;
				}
			}
		}

		/// <summary>
		/// Set has result to lc.
		/// </summary>
		/// <param name="hasResult">HasResult flag.</param>
		public void SetAllHasResult(bool hasResult)
		{
			foreach (var value in this.loadCasesInfo.Values)
			{
				if (value.HasResult != hasResult)
				{
					value.HasResult = hasResult;
					this.isChanged = true;
				}
			}
		}

		/// <summary>
		/// Set has result to lc.
		/// </summary>
		/// <param name="loadCase">Load case.</param>
		/// <returns>True if has result.</returns>
		public bool GetHasResult(ILoadCase loadCase)
		{
			LoadCaseInfo lci;
			if (this.loadCasesInfo.TryGetValue(loadCase, out lci))
			{
				return lci.HasResult;
			}

			// Load cases not seen by the last initialization count as having no result.
			return false;
		}
	}
}
