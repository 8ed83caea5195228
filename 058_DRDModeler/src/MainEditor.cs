/*
 * Implements the main editor service: picture and scene requests, design-code setup, and calls
 * that act on the reinforcement editor. MainPicture and SectionPicture pass a lambda to
 * WsServicePicture, which renders the matching Scene2D method's output at the requested size.
 * CreateDesignCode builds library data for a code type and fills it from a concrete setup chosen
 * by that type. Most other methods resolve IDRDEditor from the Unity container on each call and
 * delegate to it, so they rely on the editor being registered there.
 */
using CI.Common;
using static GALVENO.Extension;
using CI.Geometry;
using CI.WsServiceReports.Rtf;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.OpenModel.ModelConnections;
using SyneLin.OpenModel;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsBaseCore;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.Setup.Concrete.AssightReport;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesignBuilder;
using GALVENO.StructModel.Sync.Tools;

namespace DRDModeler
{
	/// <summary>
	/// Access checks come from AccessValidatedServiceBase; NotifyServiceUse goes through it.
	/// </summary>
	class MainEditor : AccessValidatedServiceBase, IMainEditor
	{
		readonly IUnitsProvider myUnits;
		/// <summary>
		/// Used both to build CodeSetupFactory and to resolve the editor lazily in each call.
		/// </summary>
		readonly IUnityContainer myContainer;

		public MainEditor(IUnityContainer container, IUnitsProvider units, IModel<MainDataContract> model)
		{
			myContainer = container;
			myUnits = units;
			Model = model;
		}

		public IModel<MainDataContract> Model { get; private set; }

		//# Public

		public bool NotifyServiceUse()
		{
			// True only when the base validation for the value 3 reports OK; any other result,
			// including denied access, gives false.
			return NotifyServiceUse(3) == AccessValidationResult.OK;
		}

		/// <summary>
		/// Gets Main picture
		/// </summary>
		public byte[] MainPicture(MainDataContract data, MainPresenterSetup drawingSetup, IntParam width, IntParam height)
		{
			// The scene is built only when CreateOutput invokes the lambda, at the integer size
			// taken from the parameter wrappers.
			return WsServicePicture.CreateOutput(
				width.Value,
				height.Value,
				() => this.MainScene2D(data, drawingSetup)
			);
		}

		/// <summary>
		/// Gets Section picture
		/// </summary>
		public byte[] SectionPicture(MainDataContract data, IntParam sectionID, SectionPresenterSetup setup, IntParam width, IntParam height)
		{
			return WsServicePicture.CreateOutput(
				width.Value,
				height.Value,
				() => this.SectionScene2D(data, sectionID.Value, setup)
			);
		}

		/// <summary>
		/// Gets main scene as 2D scene
		/// </summary>
		public Scene2D MainScene2D(MainDataContract data, MainPresenterSetup drawingSetup)
		{
			// Returns a scene holding only a text label; data and drawingSetup are not read.
			Scene2D scene = new Scene2D();

			scene.AddText("MainEditor.MainScene2D", 10);
			return scene;
		}

		/// <summary>
		/// Gets section scene as 2D scene
		/// </summary>
		public Scene2D SectionScene2D(MainDataContract data, int sectionID, SectionPresenterSetup setup)
		{
			Scene2D scene = new Scene2D();
			// An unknown section id yields an empty scene rather than an exception.
			if (!data.CrossSection.TryGetValue(sectionID, out var csection))
				return scene;

			// Wraps the model's materials so the library item can look up material data while
			// drawing.
			var mtable = new ConversionTableAdapter(data.Material);

			// A library id the factory does not know gives null, and the empty scene is returned.
			var crossSectionitem = CssItemFactory.Create(csection.LibraryId);
			if (crossSectionitem != null)
			{
				// The callback draws each cross-section with a default presenter setup; the setup
				// argument of this method is not used.
				scene = crossSectionitem.Picture(csection.ReadData(), (blk, css) =>
				{
					var csetup = new CrossSectionPresenterSetup();
					CrossSectionPresenter.PresentCrossSection(css, blk, csetup, true);
				}, mtable);
			}

			return scene;
		}

		public WsLibData CreateDesignCode(GuidParam codeType)
		{
			//Create WsReinforcement
			var ci = new CodeSetupFactory(myContainer).CreateType(codeType.Value);
			// LibData starts as the definition's initial data and is filled in place by FromSM
			// below.
			var wsLibData = new WsLibData
			{
				TypeId = codeType.Value,
				LibData = ci.CreateDefine().InitData,
			};
			var drdSetup = new DRDSetup();
			//Create Concrete setup
			if (codeType.Value.Equals(new Guid(CodeSetupGUID.GetID(CodeType.EUROCODE))))
				drdSetup.ConcreteSetup = new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2();
			else if (codeType.Value.Equals(new Guid(CodeSetupGUID.GetID(CodeType.ACI_318))))
				drdSetup.ConcreteSetup = new GALVENO.Services.Setup.Concrete.ACI.ConcSetupACI();
			else
				//Not supported code type
				throw new NotImplementedException("CreateDesignCode");

			// Copies the chosen concrete setup into the library data returned to the caller.
			ci.FromSM(wsLibData.LibData, drdSetup);
			return wsLibData;
		}

		/// <summary>
		/// Delete all selected items results
		/// </summary>
		public void DeleteAllResults(List<Guid> selItemChanged)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			editor.DeleteAllResults(selItemChanged);

			//Refresh current item
			if (editor.ActualItem != null)
			{
				// CanRefresh is set first so that Refresh is allowed to rebuild the current item
				// after its results are deleted.
				editor.ActualItem.CanRefresh = true;
				editor.ActualItem.Refresh();
			}
		}

		/// <summary>
		///  Informs all DRCItem that units settings was changed.
		/// </summary>
		public void OnUnitSetingsChanged()
		{
			// Forwards the units change to the editor, which passes it on to its items.
			var editor = myContainer.Resolve<IDRDEditor>();
			editor.OnUnitSetingsChanged();
		}

		/// <summary>
		/// Returns material library data to generate default reinforcement material from DRD module
		/// </summary>
		public LibItemData GetDefaultDRDMaterialLibData(Guid commandGuid)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.GetDefaultDRDMaterialLibData(commandGuid);
		}

		/// <summary>
		/// Gets graphic graph data
		/// </summary>
		public Scene2D GraphScene2D(GeneralPolylineData data, GraphShapeDrwSetup drawingSetup, bool revertPolyline)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.GraphScene2D(data, drawingSetup, revertPolyline);
		}

		public Scene2D UserDiagramSceneScene2D(UserDiagramReinforcementData data, GraphShapeDrwSetup drawingSetup)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.UserDiagramSceneScene2D(data, drawingSetup);
		}

		public Scene2D MaterialGraphScene2D(IntParam materialId, BoolParam ethParameter, IntParam graphIndex)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.MaterialGraphScene2D(materialId, ethParameter, graphIndex);
		}

		public DRDesignCmdData GetDRDMaterialData(IntParam materialId)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.GetDRDMaterialData(materialId);
		}

		public IMaterial GetMaterialSM(IntParam materialId)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			return editor.GetMaterialSM(materialId);
		}

		/// <summary>
		/// Gets all items are not open in Reinforcement App
		/// </summary>
		public List<Guid> GetNotOpenItems(List<Guid> checkItems)
		{
			IDRDEditor editor = myContainer.Resolve<IDRDEditor>();
			// A null editor gives null instead of a list, so callers must check for it.
			if (editor != null)
				return editor.GetNotOpenItems(checkItems);

			return null;
		}
	}
}
