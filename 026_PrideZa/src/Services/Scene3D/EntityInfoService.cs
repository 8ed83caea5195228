/*
 * Builds an EntityInfo for a scene object, holding a display description and a related model
 * entity. For a non-empty list of model items, only its first item is used. Each half is produced
 * by a lambda looked up by the item's exact runtime type in one of two static tables. Unlisted
 * types fall back to AsProjectItemName for the description and to the item itself as the model
 * entity. The injected store is passed to every lambda, though none of the shown lambdas read it.
 */
namespace PrideZa.Services.Scene3D
{
	using System;
	using System.Collections.Generic;
	using CI.DataModel;
	using CI.DataModel.Generated;
	using CI.DataModel.ResultsData.ConnectionPresenter;
	using GALVENO.StructModel.Geometry2D.Enums;
	using CI.Geometry3D;
	using CI.ModelBaseExt;
	using GALVENO.Results;
	using GALVENO.StructModel.Structure;
	using GALVENO.UI.Common.Utils;
	using CSharpFunctionalExtensions;
	using PrideZa.EyeshotTools.Services;
	using PrideZa.Services.HotkeysPresenter;
	using PrideZa.Services.TopologyPresenter;
	using PrideZa.Services.WorkingSetPresenter;
	using PrideZa.Store;
	using PrideZa.Store.States;
	using PrideZa.Store.States.TopologyPresenter;
	using PrideZa.Store.States.WorkingSetPresenter;
	using PrideZa.Translations;
	using PrideZaStore;
	using Redux;
	using Settings;
	using SyneLin.ConnectionPresenter;

	/// <summary>
	/// Provide a service for getting entity info for CheckBot.
	/// </summary>
	public class EntityInfoService : IEntityInfoService
	{
		/// <summary>
		/// Keys are matched against GetType(), so a subclass of a listed type gets no entry here
		/// and takes the AsProjectItemName fallback. ResultsBeamDrawData3D is listed so that it
		/// always gets an empty name rather than that fallback.
		/// </summary>
		private static readonly Dictionary<Type, Func<IModelItem, IStore<State>, EntityDescription>> getDescription =

			new Dictionary<Type, Func<IModelItem, IStore<State>, EntityDescription>>
			{
				[typeof(DesignMemberVM)] = (e, _) => new EntityDescription
					{ EntityNameRaw = ((e as DesignMemberVM)?.DesignMember).ResolveName() },

				[typeof(StructureNodeVM)] = (e, _) => new EntityDescription
					{ EntityNameRaw = ((e as StructureNodeVM)?.Node as IModelItem).AsString() },

				[typeof(PointSupportNode)] = (e, _) => new EntityDescription
					{ EntityNameRaw = ((e as PointSupportNode)?.GetSupportSimpeText())  },

				[typeof(HingeElementVM)] = (e, _) => new EntityDescription
					{ EntityNameRaw = ((e as HingeElementVM)?.CalculateCentroid()).DescribeOn((e as HingeElementVM).DesignMemberVM) },

				[typeof(ConnectionPoint)] = (e, _) => new EntityDescription()
					{ EntityNameRaw = (e as IConnectionPoint).AsConnectionPointName() },

				[typeof(ConnectionCube)] = (e, _) => new EntityDescription()
					{ EntityNameRaw = ((e as ConnectionCube)?.Point()).AsConnectionPointName() },

				[typeof(ResultsBeamDrawData3D)] = (e, _) => new EntityDescription
					{ EntityNameRaw = String.Empty },
			};

		/// <summary>
		/// Each entry redirects a scene item to the model object it stands for; for example, a
		/// StructureNodeVM resolves to its Position. Types not listed resolve to the item itself.
		/// </summary>
		private static readonly Dictionary<Type, Func<IModelItem, IStore<State>, IModelItem>> getModelEntity =
			new Dictionary<Type, Func<IModelItem, IStore<State>, IModelItem>>
			{
				[typeof(StructureNodeVM)] =
					(entity, _) => (entity as StructureNodeVM).Position as IModelItem,
				[typeof(PointSupportNode)] =
					(entity, _) => (entity as PointSupportNode)?.Patch?.DesignMemberVM,
				[typeof(HingeElementVM)] =
					(entity, _) => (entity as HingeElementVM).DesignMemberVM,
				[typeof(DesignMemberVM)] =
					(entity, _) => (entity as DesignMemberVM).BuilderStack(),
				[typeof(ConnectionCube)] =
					(entity, _) => (entity as ConnectionCube).GetConnectionVM(),
			};

		/// <summary>
		/// Passed as the second argument to every getter in both tables.
		/// </summary>
		private readonly IStore<State> myStore;
		public EntityInfoService(IStore<State> store)
		{
			this.myStore = store;
		}

		/// <summary>
		/// Gets entity info for a given entity.
		/// </summary>
		/// <param name="entity">Given entity for getting info</param>
		/// <returns>Entity info</returns>
		public EntityInfo GetEntityInfo(object entity)
		{
			// Input that is neither a model item nor a non-empty model-item list leaves this null,
			// which yields an empty description and a null model entity.
			IModelItem item = entity as IModelItem;

			if (entity is IList<IModelItem> items && items.Count > 0)
			{
				// Any items after the first are ignored.
				item = items[0];
			}
			return new EntityInfo
			{
				Description = GetDescription(item),
				ModelEntity = GetModelEntity(item)
			};
		}

		public void GetEntityInfo(object entity, Action<EntityInfo> callback)
		{
			// Runs synchronously; the info is still computed when the callback is null.
			callback?.Invoke(GetEntityInfo(entity));
		}

		private EntityDescription GetDescription(IModelItem entity)
		{
			// Null gives a blank description, a listed type uses its getter, and any other type
			// uses its project item name.
			return entity != null
			    ? getDescription.TryGetValue(entity.GetType(),
					    out Func<IModelItem, IStore<State>, EntityDescription> getter)
				    ? getter(entity, myStore)
				    : new EntityDescription { EntityNameRaw = entity.AsProjectItemName() }
			    : new EntityDescription();
		}

		private IModelItem GetModelEntity(IModelItem entity)
		{
			if (entity == null)
			{
				// Null is passed through rather than looked up, since GetType() would throw on it.
				return entity;
			}

			return getModelEntity.TryGetValue(entity.GetType(), out Func<IModelItem, IStore<State>, IModelItem> getter)
				? getter(entity, myStore)
				: entity;
		}
	}
}
