/*
 * Rebuilds the result overlay of a 3D connection scene from the saved check results. It first
 * removes whatever the cache holds from the previous run, then walks the beams, fatigue checks,
 * parts, connector grids, welds and concrete blocks, wrapping each element in a CheckResultVM that
 * carries a strain or unity-check value. Every item added to the target model is also added to the
 * cache, so the next call can remove exactly what this one added. A plate whose connector grids
 * contain a fastener with SizeFactor above 1 is first wrapped in a BoltedPlateVM. If no saved
 * results exist for the check setup, the call ends after clearing.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using CI.DataModel;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal class AddCheckResults : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// The cache is expected to hold exactly the items the previous call added to target,
		/// because they are removed from target before new ones are built.
		/// </summary>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<CI.DataModel.IModelItem> cache)
		{
			// Remove all results in cache
			if (cache.Any())
			{
				// Clearing first keeps repeated calls from stacking duplicate result items in the
				// scene.
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			IConnectionModel connection = source.ConnectionOperations.ConnectionModel;

			// Beams in this collection still get zero-valued result items for their plates when no
			// plate result is found below.
			var beams = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.DisspativeBeams(connection);

			// Create a new result and all to cache
			var check = source.GetCheckResultsDataSaved(setup.CheckSetup);
			// Returning after the clear leaves the scene with no results rather than stale ones.
			if (check == null)
			{
				return;
			}
			foreach (var beamPair in connection.Beams)
			{
				// For an uncoiled beam only the first plate's result is looked up, and its strain
				// is shared by every plate that result lists in Items.
				if (beamPair.Value.IsUncoiled)
				{
					var firstPlate = beamPair.Value.Plates.Values.FirstOrDefault();
					if (check.Plates.TryGetValue(firstPlate.UniqueId, out PlateCheckResData plateCheckRes))
					{
						double maxStrain = plateCheckRes.MaxStrain;
						// A failed local deformation check with strain under the plastic limit
						// raises the shown strain just past the limit. For example, a limit of
						// 0.05 gives 0.05 × 1.001 = 0.05005.
						if (check.PlatesDeformation.TryGetValue(firstPlate.UniqueId, out PlateCheckLocalDeformation deformation) && !deformation.CheckStatus && plateCheckRes.MaxStrain < setup.ConnectionAnalysisSetup.LimitPlasticStrain)
						{
							maxStrain = setup.ConnectionAnalysisSetup.LimitPlasticStrain * 1.001;
						}


						foreach (var platePair in beamPair.Value.Plates)
						{
							var plate = platePair.Value;
							// Plates of the beam that the first plate's result does not list get
							// no item here.
							if (plateCheckRes.Items.Contains(plate.UniqueId))
							{
								IModelItem modelItem = plate as IModelItem;
								if (plate != null)
								{
									var grids = connection.GetConnectorGridByPlate(plate);
									// The BoltedPlateVM wrapper is used only when at least one
									// grid on the plate has a fastener with SizeFactor greater
									// than 1; otherwise the plate itself is wrapped.
									if (grids != null && grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
									{
										modelItem = new BoltedPlateVM(plate, grids.ToList());
									}
								}
								CheckResultVM checkResultVM = new CheckResultVM(modelItem, maxStrain);
								target.AddDataElement(checkResultVM);
								cache.Add(checkResultVM);
	
							}
						}
					}
					else if (beams.Values.Contains(beamPair.Value))
					{
						foreach (var platePair in beamPair.Value.Plates)
						{
							var plate = platePair.Value;

							IModelItem modelItem = plate as IModelItem;
							if (plate != null)
							{
								var grids = connection.GetConnectorGridByPlate(plate);
								if (grids != null && grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
								{
									modelItem = new BoltedPlateVM(plate, grids.ToList());
								}
							}
							// Zero is the value for a plate of one of those beams that has no
							// check result of its own.
							CheckResultVM checkResultVM = new CheckResultVM(modelItem, 0);
							target.AddDataElement(checkResultVM);
							cache.Add(checkResultVM);
						}
					}
				}
				else
				{
					foreach (var platePair in beamPair.Value.Plates)
					{
						// For other beams each plate is looked up by its own UniqueId and shows
						// its own MaxStrain.
						if (check.Plates.TryGetValue(((IConnectionPart)platePair.Value).UniqueId, out PlateCheckResData plateCheckRes))
						{
							IModelItem modelItem = platePair.Value as IModelItem;
							if (platePair.Value != null)
							{
								var grids = connection.GetConnectorGridByPlate(platePair.Value);
								if (grids != null && grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
								{
									modelItem = new BoltedPlateVM(platePair.Value, grids.ToList());
								}
							}
							CheckResultVM checkResultVM = new CheckResultVM(modelItem, plateCheckRes.MaxStrain);
							target.AddDataElement(checkResultVM);
							cache.Add(checkResultVM);
						}
						else if (beams.Values.Contains(beamPair.Value))
						{
							IModelItem modelItem = platePair.Value as IModelItem;
							if (platePair.Value != null)
							{
								var grids = connection.GetConnectorGridByPlate(platePair.Value);
								if (grids != null && grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
								{
									modelItem = new BoltedPlateVM(platePair.Value, grids.ToList());
								}
							}
							CheckResultVM checkResultVM = new CheckResultVM(modelItem, 0);
							target.AddDataElement(checkResultVM);
							cache.Add(checkResultVM);
						}
					}

					// A beam with no plates is added to the scene unwrapped, without a
					// CheckResultVM.
					if (!beamPair.Value.Plates.Any())
					{
						target.AddDataElement(beamPair.Value as IModelItem);
						cache.Add(beamPair.Value as IModelItem);
					}
				}
			}

			// ToDictionary throws if two plates share a UniqueId, and the lookups below throw
			// KeyNotFoundException for a PlateUID with no matching plate.
			Dictionary<int, IPlate> allPlatesByUid = connection.AllPlates.Values.ToDictionary(b => b.UniqueId, b => b);
			foreach (var fatigueCeck in check.FatigueChecks)
			{
				// ip pairs each PlateUID with the SectionLine at the same position, so SectionLine
				// needs at least as many entries as PlateUID.
				int ip = 0;
				foreach (var uid in fatigueCeck.Value.PlateUID)
				{
					var checkRes = new CheckResultVM(new FatigueVM { Plate = allPlatesByUid[uid], SectionLine = fatigueCeck.Value.SectionLine[ip++], Id = fatigueCeck.Value.Id, Name = fatigueCeck.Value.Name }, 0);
					target.AddDataElement(checkRes);
					cache.Add(checkRes);
				}
			}

			foreach (var fatigueCeck in check.FatigueSectionsChecks)
			{
				int ip = 0;
				foreach (var uid in fatigueCeck.Value.PlateUID)
				{
					var checkRes = new CheckResultVM(new FatigueSectionsVM { Plate = allPlatesByUid[uid], SectionLine = fatigueCeck.Value.SectionLine[ip++], Id = fatigueCeck.Value.Id, Name = fatigueCeck.Value.Name }, 0);
					target.AddDataElement(checkRes);
					cache.Add(checkRes);
				}
			}

			// Each part valid for analysis gets an item: its MaxStrain when a plate result exists
			// for its UniqueId, otherwise zero.
			foreach (var partPair in connection.Parts)
			{
				if (partPair.Value.IsValidForAnalysis)
				{
					if (check.Plates.TryGetValue(partPair.Value.UniqueId, out PlateCheckResData plateCheckRes))
					{
						IModelItem modelItem = partPair.Value as IModelItem;
						if (partPair.Value is IPlate)
						{
							var grids = connection.GetConnectorGridByPlate(partPair.Value as IPlate);
							if (grids != null && grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
							{
								modelItem = new BoltedPlateVM(partPair.Value as IPlate, grids.ToList());
							}
						}
						CheckResultVM checkResultVM = new CheckResultVM(modelItem, plateCheckRes.MaxStrain);
						target.AddDataElement(checkResultVM);
						cache.Add(checkResultVM);
					}
					else
					{
						CheckResultVM checkResultVM = new CheckResultVM(partPair.Value as IModelItem, 0);
						target.AddDataElement(checkResultVM);
						cache.Add(checkResultVM);
					}
				}
			}

			foreach (var grid in connection.ConnectorGrids.Values)
			{
				if (grid.IsValidForAnalysis)
				{
					if (grid is IBoltGrid bolts)
					{
						Dictionary<int, BoltCheckResData> BoltsShear = null;
						// The bolt shear type selects the result dictionary. WithPlate and Normal
						// read Bolts, WithPreTension reads PreBolts, and any other value throws.
						if (bolts.ApplyInteractionBolt == BoltShearType.WithPlate || bolts.ApplyInteractionBolt == BoltShearType.Normal)
						{
							BoltsShear = check.Bolts;
						}
						else if (bolts.ApplyInteractionBolt == BoltShearType.WithPreTension)
						{
							BoltsShear = check.PreBolts;
						}
						else
						{
							throw new NotImplementedException();
						}

						foreach (IBolt bolt in grid.Fasteners)
						{
							// A bolt found in neither the shear dictionary nor the timber results
							// gets no item.
							if (BoltsShear.TryGetValue(bolt.UniqueId, out BoltCheckResData boltCheckRes))
							{
								// When CheckStatus is false the shown value is 1, not the stored
								// unity check.
								CheckResultVM checkResultVM = new CheckResultVM(new BoltVM(grid, bolt), boltCheckRes.CheckStatus ? boltCheckRes.MaxUnityCheck : 1);
								target.AddDataElement(checkResultVM);
								cache.Add(checkResultVM);
							}
							else if (check.BoltCheckResDataTimbers.TryGetValue(bolt.UniqueId, out var boltCheckResDataTimber))
							{
								CheckResultVM checkResultVM = new CheckResultVM(new BoltVM(grid, bolt), boltCheckResDataTimber.CheckStatus ? boltCheckResDataTimber.MaxUnityCheck : 1);
								target.AddDataElement(checkResultVM);
								cache.Add(checkResultVM);
							}
						}
					}
					else if (grid is IAnchorGrid anchors)
					{
						foreach (IAnchor fastener in grid.Fasteners)
						{
							var anchorVM = new AnchorVM(grid, fastener);
							CheckResultVM  checkResultVM = null;
							if (check.BoltsAnchor.TryGetValue(fastener.UniqueId, out BoltCheckResData boltCheckRes))
							{ 
								double unityCheckCover = 0;
								if (check.BoltsAnchorCompression.TryGetValue(fastener.UniqueId, out BoltCheckResData boltCheckResCover))
								{
									unityCheckCover = boltCheckResCover.MaxUnityCheck;
								}

								// The anchor value is the largest of six checks, including the
								// compression cover value, which stays 0 without a compression
								// result. For example, 0.4, 0.7, 0.2, 0.9, 0.5 and 0.3 give 0.9.
								checkResultVM = new CheckResultVM(anchorVM, boltCheckRes.CheckStatus ? 
									(new[] { boltCheckRes.MaxUnityCheck, boltCheckRes.UnityCheckBearing, boltCheckRes.UnityCheckShear, boltCheckRes.UnityCheckTension, boltCheckRes.UnityCheckTensionBreakout, unityCheckCover }).Max() : 1);
							}
							else if (check.BoltsAnchorCompression.TryGetValue(fastener.UniqueId, out boltCheckRes))
							{
								checkResultVM = new CheckResultVM(anchorVM, boltCheckRes.CheckStatus ? boltCheckRes.MaxUnityCheck : 1);
							}

							if (checkResultVM != null)
							{
								target.AddDataElement(checkResultVM);
								cache.Add(checkResultVM);
							}
						}

						// The mortar item is always added for a mortar contact and is wrapped only
						// when the concrete block has results.
						if (anchors.BasePlateContact != null && anchors.BasePlateContact.Type == BasePlateContactType.Mortar)
						{
							
							IModelItem mortarItem = AddBolts.CreateMortar(anchors.BasePlate, anchors.ConcreteBlock.LCS, anchors.BasePlateContact, anchors.ConcreteBlock.Material, anchors.ConcreteBlock.Name);
							if (check.ConcreteBlocks != null && check.ConcreteBlocks.TryGetValue(anchors.ConcreteBlock.Id, out var concreteBlockRes))
							{
								mortarItem = new CheckResultVM(mortarItem, concreteBlockRes.UnityCheckStress);
							}

							target.AddDataElement(mortarItem);
							cache.Add(mortarItem);
						}
					}
				}
			}

			foreach (var weldPair in connection.Welds)
			{
				if (weldPair.Value.UseMPC && check.Welds.TryGetValue(weldPair.Value.UniqueId, out WeldCheckResData weldCheckResData))
				{
					// When one weld result lists several welds, each listed weld that exists in
					// the connection gets the same stress value.
					if (weldCheckResData.Items.Count > 1)
					{
						foreach (int item in weldCheckResData.Items)
						{
							var weld = connection.Welds.Values.FirstOrDefault(x => x.UniqueId == item);
							if (weld != null)
							{
								CheckResultVM checkResultVM = new CheckResultVM(weld as IModelItem, weldCheckResData.UnityCheckStress);
								target.AddDataElement(checkResultVM);
								cache.Add(checkResultVM);
							}
						}
					}
					else
					{
						// With a single listed item the current weld itself is shown.
						CheckResultVM checkResultVM = new CheckResultVM(weldPair.Value as IModelItem, weldCheckResData.UnityCheckStress);
						target.AddDataElement(checkResultVM);
						cache.Add(checkResultVM);
					}
				}
			}

			// In VonMises3D mode each MPC weld gets the maximum stress over every result that
			// lists it, so a weld can receive a second item beside one from the loop above.
			if (setup.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.VonMises3D)
			{
				foreach (var w in connection.Welds)
				{
					if (w.Value.UseMPC)
					{
						var wlds = check.Welds.Values.Where(wld => wld.Items.Any(i => i == w.Value.UniqueId));
						if (wlds != null)
						{
							// Starting at 0 means a weld listed in no result shows zero.
							double maxUnity = 0;
							foreach (var wld in wlds)
							{
								maxUnity = Math.Max(wld.UnityCheckStress, maxUnity);
							}

							CheckResultVM checkResultVM = new CheckResultVM(w.Value as IModelItem, maxUnity);
							target.AddDataElement(checkResultVM);
							cache.Add(checkResultVM);
						}
					}
				}
			}


			foreach (var b in connection.ConcreteBlocks.Values)
			{
				IModelItem modelItem = new ConcreteBlockVM(b);
				// ConcreteBlocks may be null, which is checked before the lookup; the block is
				// then added without a result wrapper.
				if (check.ConcreteBlocks != null && check.ConcreteBlocks.TryGetValue(b.Id, out ConcreteBlockCheckResData concreteBlockRes))
				{
					modelItem = new CheckResultVM(modelItem, concreteBlockRes.UnityCheckStress);
				}

				target.AddDataElement(modelItem);
				cache.Add(modelItem);
			}

			foreach (var beamPair in connection.Beams)
			{
				// Plates of timber-section beams get zero-valued items, added in addition to any
				// item created for them earlier in this call.
				if (beamPair.Value.IsTimberSection())
				{
					foreach (var platePair in beamPair.Value.Plates)
					{
						CheckResultVM checkResultVM = new CheckResultVM(platePair.Value as IModelItem, 0);
						target.AddDataElement(checkResultVM);
						cache.Add(checkResultVM);
					}
				}
			}
		}
	}
}
