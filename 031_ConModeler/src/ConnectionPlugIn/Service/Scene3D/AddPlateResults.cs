/*
 * Fills the scene for the analysis results view. The items cached by the previous run are removed
 * first. The plates of valid non-weld beams and every valid part are then added, together with
 * their 2D elements when the analysis model is not shown deformed. For the ABDG and ABDGB
 * presentations, each anchor grid that has a concrete block also gets a placeholder plate, plus a
 * matching 2D element when the grid has a base plate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using GALVENO.StructModel.Structure;
using AnalysisModelCreatorConnection;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// adds plates into the scene
	/// </summary>
	internal class AddPlateResults : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		#region constructors

		/// <summary>
		/// constructor
		/// </summary>
		public AddPlateResults()
		{

		}

		#endregion

		#region Public methods

		/// <summary>
		/// executes the build task
		/// </summary>
		/// <param name="source">the source repositiory for the task</param>
		/// <param name="setup">the setup for the build task</param>
		/// <param name="target">the target data model</param>
		/// <param name="cache">the data model item cache</param>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
			List<IModelItem> cache)
		{
			// The previous items are cleared first so that each run replaces the scene content
			// instead of adding to it.
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			// If the model or the setup is missing, the task returns with the old items already
			// removed and nothing new added.
			IConnectionModel model = source.ConnectionOperations?.ConnectionModel;
			if (model == null || setup == null)
				return;
			
			foreach (KeyValuePair<int, IConnectedBeam> connectedBeamKeyValuePair in model.Beams)
			{
				// Weld beams and beams invalid for analysis contribute none of their plates here.
				if ((connectedBeamKeyValuePair.Value.BeamType != BeamType.Weld) && connectedBeamKeyValuePair.Value.IsValidForAnalysis) // And not Build-up weld plate
				{
					foreach (KeyValuePair<int, IPlate> platePair in connectedBeamKeyValuePair.Value.Plates)
					{
						target.AddDataElement(platePair.Value as IModelItem);
						cache.Add(platePair.Value as IModelItem);
						// The mesh elements are added only when the deformed analysis model is not
						// being drawn.
						if (!setup.DrawSetup.AnalysisModelDeformed)
						{
							foreach (IElement2D element2D in (platePair.Value as IMember2D).Elements2D)
							{
								target.AddDataElement(element2D);
								cache.Add(element2D);
							}
						}
					}
				}
			}
			
			foreach (KeyValuePair<int, IConnectionPart> part in model.Parts)
			{
				if (part.Value.IsValidForAnalysis)
				{
					IModelItem dataElement = part.Value as IModelItem;
					target.AddDataElement(dataElement);
					cache.Add(dataElement);
					if (dataElement is IPlate && !setup.DrawSetup.AnalysisModelDeformed)
					{
						foreach (IElement2D element2D in (dataElement as IMember2D)?.Elements2D)
						{
							target.AddDataElement(element2D);
							cache.Add(element2D);
						}
					}
				}
			}

			// Concrete block placeholders appear only in these two presentations.
			if (setup.DrawSetup.SelectedPresentation == eSelectedPresentation.ABDG || setup.DrawSetup.SelectedPresentation == eSelectedPresentation.ABDGB)
			{
				int maxPlateId = AnalysisModelCreatorOperations.GetMaxUidPlates(model);
				IEnumerable<IAnchorGrid> anchGrids = AnalysisModelCreatorOperations.GetBasePlateAnchorings(model);
				if (anchGrids != null && anchGrids.Any())
				{
					foreach (IAnchorGrid grid in anchGrids)
					{
						if (grid.ConcreteBlock != null)
						{
							// The id is the block's UniqueId offset by GetMaxUidPlates: with 12
							// and 3 it is 15. The placeholder plate and its element share this id.
							int bpUid = maxPlateId + grid.ConcreteBlock.UniqueId;
							IPlate plate = new Plate();
							plate.UniqueId = bpUid;
							plate.Thickness = 0.001;
							target.AddDataElement(plate as IModelItem);
							cache.Add(plate as IModelItem);
							if (grid.BasePlate != null)
							{
								IElement2D elem = new Element2D();
								elem.Id = bpUid;
								elem.Thickness = 0.001;
								// The element takes the concrete block geometry and is oriented by
								// the base plate's LCS axes, so it exists only when a base plate
								// is present.
								elem.GeometricRegion = grid.ConcreteBlock.Geometry;
								Matrix44 bpLcs = grid.BasePlate.LCS as Matrix44;
								(elem.GeometricRegion as Region3D).LCS = new CoordSystemByVector(bpLcs.AxisX, bpLcs.AxisY, bpLcs.AxisZ);
								target.AddDataElement(elem);
								cache.Add(elem);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
