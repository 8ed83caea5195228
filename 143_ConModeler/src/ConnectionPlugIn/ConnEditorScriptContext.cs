/*
 * Context passed to connection scripts: it numbers parts within an operation, forwards material,
 * cross-section and connector lookups to the persistence object, and reads analysis-setup values
 * live from that object. The constructor calls Reset, which clears the persistence store and the
 * deactivated-beam set and replaces the non-conformity collection. Callers are expected to call
 * BeginOperation before asking for part ids, so each operation numbers its parts from 1.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Bolt;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;
using SyneLin.Connections;
using GALVENO.Services.NonConformity;
using AnalysisModel.MathOperations;
using CI.Geometry3D;
using SyneLin.Connections.Tools;
using ConModeler.ConnectionPlugIn.Service.PDesign;

namespace ConModeler.ConnectionPlugIn 
{ 
	public class ConnEditorScriptContext  : IScriptExecutionContext
	{			
		/// <summary>
		/// Both counters stay 0 until BeginOperation; a GetPartId call before that returns 0 and
		/// then counts up from there.
		/// </summary>
		int currentOperationId = 0;
		int currentPartId = 0;

		double defaultSegmentLength = 0;								
		double maxDiameterCHS;				
		int stiffestMemberId;					

        private INonConformityIssues nonConformityIssues;
        private IPreDesignService PreDesignService { get; set; }

		IConnItemPersitence connItemPersitence;

		/// <summary>
		/// The persistence object must be assigned before Reset runs, because Reset calls Clear on
		/// it; a null persistence makes construction throw. A null preDesignService is allowed and
		/// handled by GetPreferredRounding.
		/// </summary>
		public ConnEditorScriptContext(IConnItemPersitence connItemPersitence, IPreDesignService preDesignService) {

			this.PreDesignService = preDesignService;
			this.ConnItemPersitence = connItemPersitence;
            // Reset does not touch this matrix, so it keeps its value across resets.
            ConnectionPointLCS = new Matrix44();					

			Reset();		
		}

		internal IConnItemPersitence ConnItemPersitence
		{
			get
			{
				return connItemPersitence;
			}
			private set
			{
				connItemPersitence = value;
			}
		}

        public double DefaultBeamSegmentLength
		{
			get
			{
				return defaultSegmentLength;
			}

			set
			{
				defaultSegmentLength = value;
			}
		}
		
		public CI.ApplicationSettings.PreDesign.PreferredRounding GetPreferredRounding()
		{
		   // Without a pre-design service the rounding falls back to 5 mm instead of failing.
		   if (this.PreDesignService == null) {
				return CI.ApplicationSettings.PreDesign.PreferredRounding.Round_5mm;
			}

		   return this.PreDesignService.PreDesignSettings.PreferredRounding;
		}


		public double MaxDiameterCHS
		{
			get
			{
				return maxDiameterCHS;
			}

			set
			{
				maxDiameterCHS = value;
			}
		}

		/// <summary>
		/// Reads and writes the stiffestMemberId field; nothing else in this class uses it.
		/// </summary>
		public int SupportedMemberId
		{
			get
			{
				return stiffestMemberId;
			}

			set
			{
				stiffestMemberId = value;
			}
		}
		
		/// <summary>
		/// Fetched from the persistence object on every access instead of being held here.
		/// </summary>
		public ISet<int> DeactivatedBeams
		{
			get
			{
				return connItemPersitence.DeactivatedBeams;
			}
		}

        public IConnectorProperties GetConnectorByName(string connectorName)
        {
            return connItemPersitence.GetConnectorByName(connectorName);
        }

        public IMaterial GetMaterialByName(string materialName)
        {
            return connItemPersitence.GetMaterialByName(materialName);
        }

        public ICrossSection GetCrossSectionByName(string cssName, string materialName)
        {
            return connItemPersitence.GetCrossSectionByName(cssName, materialName);
        }
	   
		public int CurrentOperationId
		{
			get
			{
				return currentOperationId;
			}
		}

        public INonConformityIssues NonConformityIssues
        {
            get
            {
                return this.nonConformityIssues;
            }

            set
            {
                this.nonConformityIssues = value;
            }
        }

		/// <summary>
		/// Restarts part numbering for the new operation: after BeginOperation(7), GetPartId
		/// returns 1, then 2, then 3.
		/// </summary>
		public void BeginOperation(int operationId)
		{
			currentOperationId = operationId;
			currentPartId = 1;				
		}

		public int GetPartId()
		{
			// Post-increment hands out the current number and advances the counter afterwards.
			return currentPartId++;
		}		

		/// <summary>
		/// These setup values are read through to ConnectionAnalysisSetup on each access, so
		/// changes there show up immediately.
		/// </summary>
		public int DivisionCylindricalTubes
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup.DivisionCylindricalTubes;
			}
		}

		public int DivisionRectangularTubes
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup.DivisionRectangularTubes;
			}
		}

		public double MemberLengthRatio
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup.MemberLengthRatio;
			}
		}

		public double ExtensionLengthRationOpenSections
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup.ExtensionLengthRationOpenSections;
			}
		}

		public double ExtensionLengthRationCloseSections
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup.ExtensionLengthRationCloseSections;
			}
		}

        public IMatrix44 ConnectionPointLCS { get; set; }

		/// <summary>
		/// Clears persisted items and deactivated beams first, then swaps in an empty
		/// non-conformity collection.
		/// </summary>
		public void Reset()
		{
            ResetScriptingContext();
            ResetNonconformities();
        }

        private void ResetNonconformities()
        {
            this.nonConformityIssues = new NonConformityIssues();
        }

        private void ResetScriptingContext()
        {
            connItemPersitence.Clear();
            // The persistence object may report no set at all, so Clear is only called on a real
            // one.
            if (DeactivatedBeams != null)
                DeactivatedBeams.Clear(); 
        }

        public IMaterial GetMaterialByType(MaterialType materialType)
        {
            return connItemPersitence.GetMaterialByType(materialType);
        }

        public int LastExecutedCommand { get; set; }

        /// <summary>
        /// Reads through the current field, so after Reset callers see the new, empty collection.
        /// </summary>
        public ICollection<INonConformityIssue> NonConformities => this.nonConformityIssues.NonConformity;
     
	}

}
