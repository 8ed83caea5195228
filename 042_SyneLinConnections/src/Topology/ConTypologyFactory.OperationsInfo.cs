/*
 * Tallies a connection model's operations by walking its operation list once and sorting each
 * entry into a bucket by the interface it implements. Each bucket is a summary object created on
 * its first match with Count 1 and incremented on later matches, so a bucket still null afterwards
 * means no operation of that kind was counted. Some buckets also gather bit flags by OR-ing each
 * match's flag into the stored value: material for gussets and connecting plates, anchoring kind,
 * and general plate type. Base plates, connector grids and general plates are counted only when
 * they resolve against the model's grids or plates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;

using SyneLin.Connections.Data;

namespace SyneLin.Connections.Topology
{
	public partial class ConTypologyFactory
	{

		/// <summary>
		/// Generates OperationsInfo from the Property based Connection Model.
		/// </summary>
		/// <param name="model">The model to get information from.</param>
		/// <returns>The OperationsInfo object.</returns>
		public OperationsInfo GetOperationsInfo(IConnectionModel model)
		{
			OperationsInfo operationsInfo = new OperationsInfo();

			// ToList enumerates the operation sequence once so the loop can index it; a null
			// OperationTypes makes ToList throw before any counting starts.
			List<object> connectionTypologies = model.OperationTypes.ToList();
			for (int i = 0; i < connectionTypologies.Count; i++)
			{
				var conTypology = connectionTypologies[i];
				// Type patterns are tried in the order written and the first match wins, so an
				// object implementing several of these interfaces is counted only under the
				// earliest case; objects matching none are ignored.
				switch (conTypology)
				{
					case IEndPlateParam endPlate:
						if (operationsInfo.EndPlates == null)
						{
							var newItem = new EndPlate();
							newItem.Count = 1;
							operationsInfo.EndPlates = newItem;
						}
						else
						{
							operationsInfo.EndPlates.Count++;
						}
						break;
                    case IEndPlateOnFlangesParam endPlate:
                        if (operationsInfo.ShiftedPlates == null)
                        {
                            var newItem = new ShiftedEndPlate();
                            newItem.Count = 1;
                            operationsInfo.ShiftedPlates = newItem;
                        }
                        else
                        {
                            operationsInfo.ShiftedPlates.Count++;
                        }
                        break;
                    case IBeamSegmentStubParam stub:
                        if(operationsInfo.Stubs == null)
                        {
							var newItem = new Stub();
							newItem.Count = 1;
							operationsInfo.Stubs = newItem;
						}
						else
						{
							operationsInfo.Stubs.Count++;
						}
						break;
					case IPlate2PlateParam plate2plate:
						if (operationsInfo.Plate2Plate == null)
						{
							var newItem = new PlateToPlate();
							newItem.Count = 1;
							operationsInfo.Plate2Plate = newItem;
						}
						else
						{
							operationsInfo.Plate2Plate.Count++;
						}
						break;
					case ISpliceParam splice:
						if (operationsInfo.Splices == null)
						{
							var newItem = new SplicePlate();
							newItem.Count = 1;
							operationsInfo.Splices = newItem;
						}
						else
						{
							operationsInfo.Splices.Count++;
						}
						break;
					// Steel and timber gussets share the SteelGussets bucket, so one of each gives
					// Count 2 and Material Steel | Timber.
					case IGussetParam gusset:
						if (operationsInfo.SteelGussets == null)
						{
							var newItem = new GussetPlate();
							newItem.Count = 1;
							newItem.Material = MaterialType.Steel;
							operationsInfo.SteelGussets = newItem;
						}
						else
						{
							operationsInfo.SteelGussets.Count++;
						}
						// On a bucket's first match this OR keeps the material set at creation; on
						// later matches it adds Steel without clearing a Timber flag set by an
						// earlier timber gusset.
						operationsInfo.SteelGussets.Material =
							operationsInfo.SteelGussets.Material | MaterialType.Steel;
						break;
					case ITimberGussetPlateParam timberGusset:
						if (operationsInfo.SteelGussets == null)
						{
							var newItem = new GussetPlate();
							newItem.Count = 1;
							newItem.Material = MaterialType.Timber;
							operationsInfo.SteelGussets = newItem;
						}
						else
						{
							operationsInfo.SteelGussets.Count++;
						}
						operationsInfo.SteelGussets.Material =
							operationsInfo.SteelGussets.Material | MaterialType.Timber;
						break;
					// Tongue plates are recorded as Steel in the same TimberConnectingPlates
					// bucket that timber connecting plates use, so the two kinds share one count
					// and their material flags combine.
					case ITonguePlateParam tonguePlate:
						if (operationsInfo.TimberConnectingPlates == null)
						{
							var newItem = new ConnectingPlate();
							newItem.Count = 1;
							newItem.Material = MaterialType.Steel;
							operationsInfo.TimberConnectingPlates = newItem;
						}
						else
						{
							operationsInfo.TimberConnectingPlates.Count++;
						}
						operationsInfo.TimberConnectingPlates.Material =
							operationsInfo.TimberConnectingPlates.Material | MaterialType.Steel;
						break;
					case ITimberConnectingPlateParam timberConnectingPlate:
						if (operationsInfo.TimberConnectingPlates == null)
						{
							var newItem = new ConnectingPlate();
							newItem.Count = 1;
							newItem.Material = MaterialType.Timber;
							operationsInfo.TimberConnectingPlates = newItem;
						}
						else
						{
							operationsInfo.TimberConnectingPlates.Count++;
						}
						operationsInfo.TimberConnectingPlates.Material =
							operationsInfo.TimberConnectingPlates.Material | MaterialType.Timber;
						break;
					case IFinPlateParam finPlate:
						if (operationsInfo.FinPlates == null)
						{
							var newItem = new FinPlate();
							newItem.Count = 1;
							operationsInfo.FinPlates = newItem;
						}
						else
						{
							operationsInfo.FinPlates.Count++;
						}
						break;
					case ICleatParam cleat:
						if (operationsInfo.Cleats == null)
						{
							var newItem = new Cleat();
							newItem.Count = 1;
							operationsInfo.Cleats = newItem;
						}
						else
						{
							operationsInfo.Cleats.Count++;
						}
						break;
					case IBasePlateParam basePlate:
						// The grid is found by name; FirstOrDefault takes the first grid with that
						// name, and the as-cast yields null when that grid is not an IAnchorGrid.
						IAnchorGrid gridBaseRed = model.Grids.FirstOrDefault(c => c.GridName == basePlate.SelectUnderlyingAnchorGridName) as IAnchorGrid;
						// A base plate whose grid is missing, is not an anchor grid, or has no
						// anchor type is skipped without counting.
						if (gridBaseRed == null || gridBaseRed.AnchorType == null) break;
						if (operationsInfo.Anchoring == null)
						{
							var newItem = new Anchoring();
							newItem.Count = 1;
							newItem.AnchoringType = AnchoringType.CONCRETE;
							operationsInfo.Anchoring = newItem;
						}
						else
						{
							operationsInfo.Anchoring.Count++;
						}
						// Base plates and connector grids share the Anchoring bucket: two base
						// plates and one connector grid give Count 3 and AnchoringType CONCRETE |
						// JOINT.
						operationsInfo.Anchoring.AnchoringType =
							operationsInfo.Anchoring.AnchoringType | AnchoringType.CONCRETE;
						break;
					case IConnectorGridParam connectorGrid:
						// Same lookup as for base plates, but keyed by the connector grid's
						// underlying anchor grid name and flagged as JOINT.
						IAnchorGrid gridJointsRed = model.Grids.FirstOrDefault(c => c.GridName == connectorGrid.SelectAnchorGridUnderlaying) as IAnchorGrid;
						if (gridJointsRed == null || gridJointsRed.AnchorType == null) break;
						if (operationsInfo.Anchoring == null)
						{
							var newItem = new Anchoring();
							newItem.Count = 1;
							newItem.AnchoringType = AnchoringType.JOINT;
							operationsInfo.Anchoring = newItem;
						}
						else
						{
							operationsInfo.Anchoring.Count++;
						}
						operationsInfo.Anchoring.AnchoringType =
							operationsInfo.Anchoring.AnchoringType | AnchoringType.JOINT;
						break;
					case IPlateOpeningParam _:
						if (operationsInfo.Openings == null)
						{
							var newItem = new Opening();
							newItem.Count = 1;
							operationsInfo.Openings = newItem;
						}
						else
						{
							operationsInfo.Openings.Count++;
						}
						break;
                    case IGeneralPlateParam generalPlate:
						// Looks up the model plate named by the general plate's ConnectionPart; it
						// is needed only to check that the plate exists.
						IPlate plate = model.Plates.FirstOrDefault(c => c.PlateName == generalPlate.ConnectionPart);
						bool relatedToMember = generalPlate.Related == Data.PlateRelatedTo.Member;
						GeneralPlateType generalPlateType;
						// Only column stiffeners, beam stiffeners and fittings map to a plate
						// type; every other part maps to None and is not counted.
						switch (generalPlate.Part)
						{
							case Model.ConnectionPartType.ColumnStiffener:
								generalPlateType = GeneralPlateType.ColumnStiffener;
								break;
							case Model.ConnectionPartType.BeamStiffener:
								generalPlateType = GeneralPlateType.BeamStiffener;
                                break;
                            case Model.ConnectionPartType.Fitting:
                                generalPlateType = GeneralPlateType.Fitting;
								break;
							default:
								generalPlateType = GeneralPlateType.None;
								break;
						}
						// This break leaves the whole switch, so a skipped general plate is not
						// tried against the stiffener case below even if it also implements
						// IStiffenerParam.
						if(plate == null || !relatedToMember || generalPlateType == GeneralPlateType.None)
							break;
						if (operationsInfo.GeneralPlates == null)
						{
							var newItem = new GeneralPlate();
							newItem.Count = 1;
							operationsInfo.GeneralPlates = newItem;
						}
						else
						{
							operationsInfo.GeneralPlates.Count++;
						}

						// Type collects every kind seen: a column stiffener and a fitting give
						// Count 2 and Type ColumnStiffener | Fitting.
						operationsInfo.GeneralPlates.Type = operationsInfo.GeneralPlates.Type | generalPlateType;
						break;
                    // Checked after the general plate case, so only stiffener parameters that are
                    // not general plates reach this bucket.
                    case IStiffenerParam stiffener:
                        if (operationsInfo.Stiffeners == null)
						{
                            var newItem = new Stiffener();
                            newItem.Count = 1;
                            operationsInfo.Stiffeners = newItem;
                        }
                        else
                        {
                            operationsInfo.Stiffeners.Count++;
                        }
                        break;
                }
            }

			return operationsInfo;
		}
	}
}
