/*
 * Resolves the materials and cross-sections that design scripts ask for by name. Names of the form
 * "#id" become objects built from the item's stored data, and every other name is handed to the
 * script context resolved from the owner's container. Built materials and cross-sections are
 * cached in two dictionaries, which ResetScriptingContext empties, while the material conversion
 * table and member data are built once on first use. BeginOperation and GetPartId hand out part
 * numbers that restart at 1 for each operation, and the item exposes its DR model to scripts and a
 * caption-only detailed scene.
 */
using SyneLin.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ServiceTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.ServiceTypes.Data;
using GALVENO.StructModel.Services;
using GALVENO.StructModel.Services.MomentCurvature;
using GALVENO.StructModel.Services.NonLinearAnalysis.Validation;
using CI.Geometry3D;
using GALVENO.StructModel.Sections.Concrete;
using GALVENO.StructModel.Sections;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Services.CrossSection;
using GALVENO.StructModel.Services.Serialization;
using SyneLin.OpenModel.CrossSection;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesignPresenter;
using SyneLin.LibDesign.Actions;
using PrideZa.Translation;
using CI.SceneDrw2D;
using CI.GraphicModel.Mesh;
using SyneLin.DRDesignService;
using SyneLin.PictureGalleryUI;
using SyneLin.WsBaseCore;
using SyneLin.Common;
using SyneLin.Common.Helper;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Exceptions;
using SyneLin.DRDesignPresenter.Default;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
using SyneLin.DRDesignService.Publisher;
using AnalysisModel;
using CI.SceneDrw2D.MetaFileConverter;
using System.IO;
using CI.Common;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    using SyneLin.WsBasicTypes;


    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
        #region private members
        /// <summary>
        /// Cross-section cache keyed by the full requested name such as "#5"; a null built for a
        /// name is stored as well, so that name is not rebuilt.
        /// </summary>
        private Dictionary<string, GALVENO.StructModel.Libraries.CrossSection.ICrossSection> myCssDictionary;
        /// <summary>
        /// Material cache keyed by the numeric id parsed from the name, filled by both
        /// GetMaterialByName and SetMaterialsToDictionary.
        /// </summary>
        private Dictionary<int, SyneLin.DRDesign.DRMaterial> myMaterialDictionary;
        /// <summary>
        /// Built lazily by GetMaterialTable and used both for material lookup and when building
        /// cross-sections.
        /// </summary>
        private GALVENO.StructModel.Sync.IMaterialContainerConversionTable myMaterialTable;
        private MemberDataData myMemberData;
        private int currentOperationId = 0;
        /// <summary>
        /// Next part number; BeginOperation sets it to 1 and GetPartId returns it and then
        /// increments it.
        /// </summary>
        private int currentPartId = 0;
        private int protectionCounter = 100;
        private double defaultSegmentLength;
        private int stiffestMemberId = 0;
        private INonConformityIssues nonConformityIssues = null;
        private bool? checkProtection;
        private IWsCallback wsCallBack;
        private IDRDEditorItemOwner myOwner;
        private bool isDisposed;
        private DRDDataContract myWsData;
        private WsDataRecorderInfo myWsDataRecorderInfo;
        private IDRDesignOperations myDRDesignOperations;
        private IDRDSetup drdesignSetup;
        private string projectPathRoot;
        private IDRDFemSolverService solverService;
        private SyneLin.PictureGallery.IPictureGalleryController galleryController;
        private List<IAnalysisElemBase> TopoFemElements;
        private IDictionary<int, ElementValuesBase> TopoFemValues;
        private IDictionary<int, IPoint3D> TopoNodes;
        private IDictionary<int, IPoint3D> TopoPoints;
        private bool isDeletedResults;
        private Scene2D myLegendScene;
        private IDictionary<Scene2D, IList<MemberPart2D>> allResultScenesConcrete;
        private IDictionary<Scene2D, ReinforcementScene> allResultScenesReinforcement;
        private IDictionary<Scene2D, ReinforcementScene> allResultScenesBondReinforcement;
        private IDictionary<Scene2D, TendonScene> allResultScenesTendon;
        private ResultScenesRepository resultSceneRepository;
        private Guid lastSelectedTMTreeItemID = Guid.Empty;
        #endregion

        public bool CanRefresh { get; set; }

		public DRDEditorItem(IDRDEditorItemOwner context, IWsCallback wsCallBack, IDRDFemSolverService solverService)
		{
			this.myOwner = context;
			this.myWsData = null; 
			this.myWsDataRecorderInfo = null;
			// The owner must not be null here, since its container supplies the design operations.
			this.myDRDesignOperations = context.Container.Resolve<IDRDesignOperations>();
			this.SolverService = solverService;
			this.wsCallBack = wsCallBack;
			this.CanRefresh = false; 
			this.drdesignSetup = null;
			// The parameters service is given this item itself as its context.
			this.Parameters = new DRDParametersService(this);

		}

        private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("drdmodeler.dataproviderservice");

        public double DefaultBeamSegmentLength
        {
            get { return defaultSegmentLength; }
            set { defaultSegmentLength = value; }
        }

        public int SupportedMemberId
        {
            get { return stiffestMemberId; }
            set { stiffestMemberId = value; }
        }

        #region IDRDesignDataRepository interface
        public DRMaterial GetMaterialByName(IDRModel2D model, string materialName, MaterialType materialType)
        {
            // The cache is created on first use rather than in the constructor.
            if (myMaterialDictionary == null)
            {
                myMaterialDictionary = new Dictionary<int, DRMaterial>();
            }
            // A name without a leading '#' parses to 0 and, like "#0", is resolved by the
            // container's script context instead of the stored data; "#12" gives id 12, "Steel"
            // gives 0.
            int matId = ParseID(materialName);
            if (matId == 0)
                return myOwner.Container.Resolve<IScriptExecutionContext>().GetMaterialByName(model, materialName, materialType);
            DRMaterial retVal;
            if (myMaterialDictionary.TryGetValue(matId, out retVal))
                return retVal;
            IMaterial smMat;
            // If smMat comes back null, retVal is still null from the failed cache lookup, so null
            // is returned, nothing is cached and a later call looks again.
            GetMaterialTable().TryGetSMMaterial(matId, out smMat);

            if (smMat != null)
            {
                // The material is stamped with the requested id before it is converted.
                smMat.Id = matId;
                retVal = MaterialHelper.GetMaterial(smMat);
                myMaterialDictionary.Add(matId, retVal);
            }
            return retVal;
        }

        public void AddCrossSectionInDictionary(ICrossSection crossSection)
        {

        }

        public ICrossSection GetCrossSectionByName(string cssName)
        {
			if (this.myCssDictionary == null)
			{
            	this.myCssDictionary = new Dictionary<string, ICrossSection>();
			}
            // Only '#' names are cached; other names return the context's result on every call
            // without being stored.
            if (!myCssDictionary.ContainsKey(cssName))
            {
                int cssId = ParseID(cssName);
                if (cssId == 0)
                    return myOwner.Container.Resolve<IScriptExecutionContext>().GetCrossSectionByName(cssName);
                // CreateCrossSection can return null, and that null is cached, so later requests
                // for the same name return null without rebuilding.
                myCssDictionary.Add(cssName, CreateCrossSection(myWsData.CrossSections[cssId]));
            }
            return myCssDictionary[cssName];
        }

        public void SetMaterialsToDictionary(List<int> materialIds)
        {
            if (myMaterialDictionary == null)
            {
                myMaterialDictionary = new Dictionary<int, DRMaterial>();
            }
            // Preloads the cache: ids already cached or repeated in the list are skipped, and ids
            // with no material in the table are left out without error.
            foreach (int matId in materialIds)
            {
                DRMaterial retVal;
                if (!myMaterialDictionary.TryGetValue(matId, out retVal))
                {
                    IMaterial smMat;
                    GetMaterialTable().TryGetSMMaterial(matId, out smMat);

                    if (smMat != null)
                    {
                        smMat.Id = matId;
                        retVal = MaterialHelper.GetMaterial(smMat); ;
                        myMaterialDictionary.Add(matId, retVal);
                    }
                }
            }
        }
        #endregion


        public int CurrentOperationId
        {
            get { return currentOperationId; }
        }

        public INonConformityIssues NonConformityIssues
        {
            get { return nonConformityIssues; }
            set { nonConformityIssues = value; }
        }
		private bool myCanZoomAll = true;

		#region Operation

		/// <summary>
		/// Restarts part numbering so the first GetPartId after this call returns 1.
		/// </summary>
		public void BeginOperation(int operationId)
        {
            currentOperationId = operationId;
            currentPartId = 1;
        }

        public int GetPartId()
        {
            // Post-increment: after BeginOperation, successive calls return 1, 2, 3 and so on.
            return currentPartId++;
        }
        #endregion

        #region Data creation
        public static int ParseID(string name)
        {
            int id = 0;
            // Only a leading '#' marks an id: "#42" gives 42, "Beam" gives 0, and a '#' followed
            // by non-digits makes int.Parse throw FormatException.
            if (name[0] == '#')
            {
                id = int.Parse(name.Substring(1));
            }
            return id;
        }

        /// <summary>
        /// Returns null when no data is given, when the data holds no library payload, or when the
        /// library builds nothing; otherwise the section gets its library short name, its own name
        /// or the full name when that is empty, and the data's id.
        /// </summary>
        public ICrossSection CreateCrossSection(CrossSectionData cssData)
        {
            if (cssData != null)
            {
                int libId = cssData.LibraryId;
                var dataLib = cssData.ReadData();
                if (dataLib != null)
                {
                    // The library item is chosen by the data's library id and builds the section
                    // with its own local factory and this item's material table.
                    SyneLin.WsLibCssService.ICssItem cssLib = SyneLin.WsLibCssService.CssItemFactory.Create(cssData.LibraryId);
                    ICrossSection retVal = cssLib.GetCrossSection(dataLib, cssLib.GetLocalCssFactory(), GetMaterialTable(), 1);
                    if (retVal != null)
                    {
                        retVal.MPRLName = cssData.ReadLibDataShortName();
                        string name = cssData.ReadDataName();
                        if (string.IsNullOrEmpty(name))
                        {
                            retVal.Name = cssData.ReadFullName();
                        }
                        else
                        {
                            retVal.Name = name;
                        }
                        retVal.Id = cssData.Id;
                        return retVal;
                    }
                }
            }
            return null;
        }

        private GALVENO.StructModel.Sync.IMaterialContainerConversionTable GetMaterialTable()
        {
            if (myMaterialTable == null)
            {
                // Built once from the materials in the stored data on first call, and reused by
                // later calls.
                myMaterialTable = new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(myWsData.Materials);

            }
            return myMaterialTable;
        }

        public IDRDesignMemberData GetDRDesignMemberData()
        {
            if (myMemberData == null)
            {
                // Takes the first stored member data entry in enumeration order, or the default
                // when there is none, and keeps that choice cached.
                myMemberData = (myWsData.MemberData != null && myWsData.MemberData.Values.Count > 0) ? myWsData.MemberData.Values.FirstOrDefault() : MemberDataData.Default;
            }
            return myMemberData;
        }

        #endregion

        #region cnf issues

        public void ResetNonconformities() { nonConformityIssues = new NonConformityIssues(); }
        /// <summary>
        /// Empties both caches so names resolve afresh; the material table and member data stay
        /// cached.
        /// </summary>
        public void ResetScriptingContext() { myCssDictionary?.Clear(); myMaterialDictionary?.Clear(); }
        #endregion

        #region IScriptExecutionContext

        /// <summary>
        /// A script works on the item's DR model.
        /// </summary>
        public IDRModel2D DRModel2D => DRDesignModel2D;

        // The item gives a script no console, result control or classes loader of its own.
        IScriptConsole IScriptExecutionContext.Console => null;

        IScriptResultControl IScriptExecutionContext.ResultControl => null;

        IScriptClassesLoader IScriptExecutionContext.ClassesLoader => null;

        #endregion

        /// <summary>
        /// The detailed scene holds its caption only, as the main editor's main scene does.
        /// </summary>
        public Scene2D DetailedScene(DRDDrawingSetup drawingSetup)
        {
            // A new scene is built on each call and holds only the caption text.
            Scene2D scene = new Scene2D();
            scene.AddText("DRDEditorItem.DetailedScene", 10);
            return scene;
        }
    }
}
