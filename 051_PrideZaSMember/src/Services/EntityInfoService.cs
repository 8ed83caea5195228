/*
 * Turns a selected object, either one model item or a list of them, into an EntityInfo that pairs
 * a resolved model entity with a description for display. GetEntityInfo picks a main and an
 * optional second item; a GroupElement tied to a connection point gets a combined description, and
 * anything else goes through GetEntity and GetEntityNames. Both look up the item's exact runtime
 * type in a dictionary of lambdas (entityGetters, tooltipGetter) and fall back to the item itself
 * or its ToString. Several lambdas read the current store state for the checked substructure or
 * analysis results. Any exception is logged, and an info with a null entity and an empty
 * description is returned.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Resources;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Model;
using SyneLin.ResultsConnectionPresenter;
using PrideZa.Diagnostics;
using PrideZa.EyeshotTools.Services;
using PrideZa.SMember.Helpers;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace PrideZa.SMember.Services
{
	public partial class EntityInfoService : IEntityInfoService
	{

		/// <summary>
		/// The state is not cached here; every lookup calls store.GetState(), so results reflect
		/// the state at the time of the call.
		/// </summary>
		public EntityInfoService(IStore<SMemberState> store)
		{
			this.store = store;
		}

		private IStore<SMemberState> store;

		/// <summary>
		/// These static converters are shared by all instances and are used only to format values
		/// as text in the current thread culture.
		/// </summary>
		private static ThicknessUnitConverter readOnlyThicknessUnitConverter = new ThicknessUnitConverter();
		private static CheckValueConverter readOnlyCheckValueConverter = new CheckValueConverter();
		private static readonly IIdeaLogger Logger = LogFactory.GetLogger(typeof(EntityInfoService));

		public EntityInfo GetEntityInfo(object entity)
		{
			try
			{
                // A single IModelItem becomes the main entity directly; when a list is passed,
                // this value is replaced below.
                IModelItem mainEntity = entity as IModelItem;
				IModelItem secondEntity = null;
				// An empty list makes First() throw, which lands in the catch block. With one
				// element, secondEntity stays null; with three or more, the middle ones are
				// ignored.
				if (entity is IList<IModelItem> entites)
                {
					mainEntity = entites.First();
					if (entites.Count > 1)
						secondEntity = entites.Last();
				}

				// The GroupElement path applies only when its ConnectionId resolves to a
				// connection point in the project's structural model. Otherwise the group element
				// falls through to the generic path.
				if (mainEntity is GroupElement element &&
					MProcedures.TryGetConnectionInfo(this.store.GetState().SubstructureProject.ProjectData.StructuralModel,
						element.ConnectionId, out IConnectionPoint connectionModelItem))
				{
					// GetEntityNames(null) returns a fresh, empty description, so this object is
					// always safe to reuse as the container for the combined text.
					EntityDescription names = GetEntityNames(secondEntity);
					string name2 = secondEntity == null ? string.Empty : names.Description;

					// Example: connection "CON1" and second item "B2" give "CON1 B2"; with no
					// second item, the result is "CON1" followed by a trailing space.
					names.Description = string.Format("{0} {1}", GetEntityNames((IModelItem)connectionModelItem).Description, name2);

					var entityInfo = new EntityInfo();
                    // The connection point passes through GetEntity, which returns it unchanged
                    // unless its runtime type is a key in entityGetters.
                    entityInfo.SetEntity(GetEntity((IModelItem)connectionModelItem));
                    entityInfo.SetConnectionPoint(connectionModelItem);
                    entityInfo.SetFormType(names);

					return entityInfo;
				}

                var info = new EntityInfo();
                info.SetEntity(GetEntity(mainEntity));
				info.SetFormType(GetEntityNames(mainEntity));

				return info;
			}
			catch (Exception ex)
			{
				// Only the runtime type of the input is logged, or nothing when the input was
				// null.
				Logger.Error("GetEntityInfo(" + (entity != null ? entity.GetType().ToString() : null) + ")", ex);
                var info = new EntityInfo();
                info.SetEntity(null);

                var info2 = info;
				var description = new EntityDescription
				{
					Description = string.Empty
				};
				info2.SetFormType(description);
				return info;
			}
		}

		public void GetEntityInfo(object entity, Action<EntityInfo> callback)
		{
			// The callback runs synchronously. When it is null, the null-conditional call skips
			// evaluating the argument, so no lookup is done at all.
			callback?.Invoke(GetEntityInfo(entity));
		}

		public EntityType EntityType { get; set; }

		private IModelItem GetEntity(IModelItem item)
		{
			if (item == null)
			{
				return item;
			}


            // The lookup uses the exact runtime type, so a subclass of a registered type is not
            // matched and is returned as is.
            if (this.entityGetters.TryGetValue(item.GetType(), out Func<IModelItem, IStore<SMemberState>, IModelItem> getter))
			{
				return getter(item, this.store);
			}
			return item;
		}

		/// <summary>
		/// Maps view or wrapper items to the model item they stand for, such as the line under a
		/// line load or the node under a connection cube.
		/// </summary>
		private readonly Dictionary<Type, Func<IModelItem, IStore<SMemberState>, IModelItem>> entityGetters = new Dictionary<Type, Func<IModelItem, IStore<SMemberState>, IModelItem>>
		{
			{
				typeof(LoadOnLineVM),
				(item, store) =>
				{
					LoadOnLineVM loadOnLineVM = item as LoadOnLineVM;
					if (loadOnLineVM == null)
					{
						return null;
					}
					return loadOnLineVM.Line;
				}
			},
			{
				typeof(PointLoadOnLineVM),
				(item, store) =>
				{
					PointLoadOnLineVM pointLoadOnLineVM = item as PointLoadOnLineVM;
					if (pointLoadOnLineVM == null)
					{
						return null;
					}
					return pointLoadOnLineVM.Line;
				}
			},
			{
				typeof(LoadOnSurfaceVM),
				(item, store) =>
				{
					LoadOnSurfaceVM loadOnSurfaceVM = item as LoadOnSurfaceVM;
					if (loadOnSurfaceVM == null)
					{
						return null;
					}
					return loadOnSurfaceVM.Surface;
				}
			},
			{
				typeof(ConnectionCube),
				(item, store) =>
				{
					ConnectionCube connectionCube = item as ConnectionCube;
					if (connectionCube == null)
					{
						return null;
					}
					return connectionCube.Node;
				}
			},
			{
				typeof(StrutVM),
				(item, store) =>
				{
					StrutVM strutVM = item as StrutVM;
					if (strutVM == null)
					{
						return null;
					}
					return strutVM.Member;
				}
			},
			{
				typeof(CI.Common.CheckMember.DesignMember),
				(item, store) =>
				{
					// A DesignMember is replaced by the design member of the checked substructure
					// whose steel model item is the same object as this item. FirstOrDefault
					// yields null when none matches. Without a checked substructure, the item is
					// kept.
					ISubStructure subStructure = store.GetState().SubstructureProject.GetCheckedSubstructure();
					if (subStructure?.GetSubStructure() != null)
					{
						return subStructure.GetSubStructure().GetDesignMembers().FirstOrDefault(it => it.GetSteelModelItem() == item);
					}
					return item;
				}
			},
			{
				typeof(SyneLin.Connections.Model.Plate),
				(item, store) =>
				{
					// A plate that is not attached to a connected beam is returned unchanged.
					IConnectedBeam connectedBeam = (item as IPlate).GetConnectedPosition() as IConnectedBeam;
					if (connectedBeam != null)
					{
						ISubStructure subStructure = store.GetState().SubstructureProject.GetCheckedSubstructure();
						if (subStructure?.GetSubStructure() != null)
						{
							int originalModelId = -1;
							// OriginalModelId is stored as text. If it does not parse as an
							// integer, the plate itself is kept; for example, "17" looks up the
							// member or support whose steel model item Id is 17.
							if (!int.TryParse(connectedBeam.OriginalModelId, out originalModelId))
							{
								return item;
							}
							IDesignMemberInSubStructure designMemberInSubStructure = subStructure.GetSubStructure().GetDesignMembers()
								.FirstOrDefault(it => it.GetSteelModelItem().Id == originalModelId);
							if (designMemberInSubStructure == null)
							{
								// Design members are searched before supports. If neither list
								// matches, null is returned rather than the plate.
								designMemberInSubStructure = subStructure.GetSubStructure().GetSupports()
								.FirstOrDefault(it => it.GetSteelModelItem().Id == originalModelId);
							}
							return designMemberInSubStructure;
						}
					}
					return item;
				}
			},

			{
				typeof(SyneLin.Connections.Model.SolidBlock),
				(item, store) =>
				{
					// Same resolution as for plates, applied to a solid block's connected beam.
					IConnectedBeam connectedPosition = (item as ISolidBlock).GetConnectedPosition() as IConnectedBeam;
					if (connectedPosition != null)
					{
						ISubStructure subStructure = store.GetState().SubstructureProject.GetCheckedSubstructure();
						if (subStructure?.GetSubStructure() != null)
						{
							int originalModelId = -1;
							if (!int.TryParse(connectedPosition.OriginalModelId, out originalModelId))
							{
								return item;
							}
							IDesignMemberInSubStructure designMemberInSubStructure = subStructure.GetSubStructure().GetDesignMembers()
								.FirstOrDefault(it => it.GetSteelModelItem().Id == originalModelId);
							if (designMemberInSubStructure == null)
							{
								designMemberInSubStructure = subStructure.GetSubStructure().GetSupports()
								.FirstOrDefault(it => it.GetSteelModelItem().Id == originalModelId);
							}
							return designMemberInSubStructure;
						}
					}
					return item;
				}
			}
		};

		/// <summary>
		/// Builds the description text for each registered runtime type. Types not listed here fall
		/// back to ToString in GetEntityNames.
		/// </summary>
		private readonly Dictionary<Type, Func<IModelItem, IStore<SMemberState>, EntityDescription>> tooltipGetter = new Dictionary<Type, Func<IModelItem, IStore<SMemberState>, EntityDescription>>
		{
			{
				typeof(SyneLin.Connections.Model.Plate),
				GetPlateDescription
			},
			{
				typeof(GALVENO.StructModel.Structure.ConnectionPoint),
				(item, store) => new EntityDescription
				{
					Description = (item as IConnectionPoint).Name
				}
			},
			{
				typeof(ConnectionCube),
				(item, store) => new EntityDescription
				{
					Description = (item as ConnectionCube)?.ConnectionPoint?.Name
				}
			},
			{
				typeof(SyneLin.Connections.Model.Weld),
				GetWeldDescription
			},
			{
				typeof(BoltVM),
				(item, store) => GetBoltDescription(item as BoltVM)
			},
			{
				typeof(StrutVM),
				(item, store) => new EntityDescription
				{
					Description = ((item as StrutVM).Member as IDesignMemberInSubStructure)?.GetSteelModelItem().Name
				}
			},
			{
				typeof(RebarStirrup),
				(item, store) => new EntityDescription
				{
					Description = string.Format("{0} {1}", (item as RebarStirrup).Name, (item as RebarStirrup).Material.Name)
				}
			},
			{
				typeof(RebarGroup),
				GetRebarGroupDescription
			},
			{
				typeof(GALVENO.StructModel.Structure.PointSupportNode),
				(item, store) => new EntityDescription
				{
					Description = string.Empty
				}
			},
			{
				typeof(CI.Common.CheckMember.DesignMember),
				GetDesignMemberDescription
			},
			{
				typeof(CheckResultVM),
				(item, store) =>
				{
					string format = "{0}: {1} {2}";
					string name = (item as CheckResultVM)?.CheckedItem?.Name;
					// The same converter is called twice, first with a null parameter and then
					// with "unit", to fill the value slot and the trailing slot of "name: value
					// unit".
					object value = readOnlyCheckValueConverter.Convert((item as CheckResultVM)?.CheckValue, typeof(string), null, Thread.CurrentThread.CurrentCulture);
					return new EntityDescription
					{
						Description = string.Format(format, name, value,
							readOnlyCheckValueConverter.Convert((item as CheckResultVM)?.CheckValue, typeof(string), "unit", Thread.CurrentThread.CurrentCulture))
					};
				}
			},
			{
				typeof(MemberSectionVM),
				(item, store) =>
				{
					SMemberState state = store.GetState();
					var results = state.Results;
					FrameNLAAnalysisResults nlaResults = results?.CheckResults?.NlaResults;
					// A section gets utilization text only when NLA results exist, its Id is
					// non-zero, and the selected combination has concrete results. In every other
					// case, only the Id is shown.
					if (nlaResults != null && item.Id != 0 &&
						nlaResults.ConcreteResults.TryGetValue(state.ResultsSettings.SelectedCombination.Id, out ConcreteResults concreteResults))
					{
						// Example: section Id 5 gives "5: a / b", where a and b are the
						// utilization check values with the flag set to false and then to true.
						// Only this branch sets Tag to CssResult.
						CssResult cssResult = concreteResults.CssResults[item.Id];
						return new EntityDescription
						{
							Description = string.Format("{0}: {1} / {2}", item.Id,
								cssResult.GetCheckValue(CheckValueType.Utilization, false),
								cssResult.GetCheckValue(CheckValueType.Utilization, true)),
							Tag = typeof(CssResult)
						};
					}
					return new EntityDescription
					{
						Description = string.Format("{0}", item.Id)
					};
				}
			},
			{
				typeof(GALVENO.Results.ResultsBeamDrawData3D),
				(item, store) => new EntityDescription
				{
					Description = string.Empty
				}
			}
		};

		/// <summary>
		/// A null item yields a description whose properties are left at their defaults, not an
		/// empty string.
		/// </summary>
		private EntityDescription GetEntityNames(IModelItem item)
		{
			Func<IModelItem, IStore<SMemberState>, EntityDescription> getter;
			if (item != null)
			{
				if (this.tooltipGetter.TryGetValue(item.GetType(), out getter))
				{
					return getter(item, this.store);
				}
				return new EntityDescription
				{
					Description = item.ToString()
				};
			}
			return new EntityDescription();
		}

		private static EntityDescription GetBoltDescription(BoltVM bolt)
		{
			return new EntityDescription
			{
				Description = bolt?.Description
			};
		}

		/// <summary>
		/// Builds text like "B1-P1 (Member-D1), Material: S235, Thickness: 10 mm", using the
		/// connected beam's name when there is one and otherwise "DisplayName-Name". The result is
		/// a MemberEntityDescription that also carries identifiers of the plate and its position.
		/// </summary>
		private static EntityDescription GetPlateDescription(IModelItem item, IStore<SMemberState> store)
		{
			IPlate plate = item as IPlate;
			IConnectedBeam connectedBeam = plate.GetConnectedPosition() as IConnectedBeam;
			string memberDesignName = null;
			string frameMemberDescription = null;

			if (connectedBeam != null)
			{
				frameMemberDescription = connectedBeam.Name;
			}

			// The design member name is added only for plates of these member-like part types, and
			// only when the connected beam has a design item.
			if (plate.Type == ConnectionPartType.Beam || plate.Type == ConnectionPartType.Column
							|| plate.Type == ConnectionPartType.Corner || plate.Type == ConnectionPartType.Brace
							|| plate.Type == ConnectionPartType.Girder || plate.Type == ConnectionPartType.Rafter)
			{
				if (connectedBeam != null && connectedBeam.DesignItem != null)
				{
					memberDesignName = connectedBeam.DesignItem.Name;
				}
			}

			StringBuilder desc = new StringBuilder();
			if (string.IsNullOrEmpty(frameMemberDescription))
				desc.AppendFormat("{0}-{1}", plate.DisplayName, plate.Name);
			else
				desc.AppendFormat("{0}-{1}", frameMemberDescription, plate.DisplayName);

			if (memberDesignName != null)
				desc.AppendFormat(" ({0}-{1})", MessageStructure.StructureModelItemMember, memberDesignName);

			string materialName = plate.Material?.Name;
			// The material part is omitted when the plate has no material or its name is empty,
			// while thickness is always appended.
			if (!string.IsNullOrEmpty(materialName))
				desc.AppendFormat(", {0}: {1}", MessageStructure.Material, plate.Material.Name);

			desc.AppendFormat(", {0}: {1} {2}", MessageStructure.Thickness,
				readOnlyThicknessUnitConverter.Convert(plate.Thickness, typeof(string), null, Thread.CurrentThread.CurrentCulture),
				readOnlyThicknessUnitConverter.Convert(plate.Thickness, typeof(string), "unit", Thread.CurrentThread.CurrentCulture));

			MemberEntityDescription description = new MemberEntityDescription
			{
				Description = desc.ToString(),
				Tag = EntityType.Plate,
				PlateId = plate.Id,
				OriginalModelId = plate.OriginalModelId,
				MemberId = plate.GetConnectedPosition() != null ? plate.GetConnectedPosition().Id : 0
			};
			if (plate.GetConnectedPosition() != null)
			{
				List<IPlate> plates = plate.GetConnectedPosition().Connection.Plates.ToList();
				// PlateIndex is the plate's position in its connection's plate list, or -1 if the
				// plate is not in that list. It is left unset when there is no connected position.
				description.PlateIndex = plates.IndexOf(plate);
			}
			return description;
		}

		private static EntityDescription GetWeldDescription(IModelItem item, IStore<SMemberState> store)
		{
			IWeld weld = item as IWeld;
			ThicknessUnitConverter unitConverter = new ThicknessUnitConverter();
			// An empty or whitespace weld name is replaced by the generic weld label.
			string memberDesignName = weld.Name;

			if (string.IsNullOrWhiteSpace(weld.Name))
			{
				memberDesignName = MessageStructure.StructureModelItemWeld;
			}

			string materialName = string.Empty;
			if (weld.Material != null)
			{
				materialName = weld.Material.Name;
			}

			// Produces "name, Material: m, Thickness: v u". A weld without material leaves the
			// material slot empty but keeps its label. A new converter is created on each call
			// instead of using the shared static one.
			string itemName = string.Format("{0}, {1}: {2}, {3}: {4} {5}", new object[]
			{
				memberDesignName,
				MessageStructure.Material,
				materialName,
				MessageStructure.Thickness,
				unitConverter.Convert(weld.Thickness, typeof(string), null, Thread.CurrentThread.CurrentCulture),
				unitConverter.Convert(weld.Thickness, typeof(string), "unit", Thread.CurrentThread.CurrentCulture)
			});
			return new EntityDescription
			{
				Description = itemName
			};
		}
	}
}
