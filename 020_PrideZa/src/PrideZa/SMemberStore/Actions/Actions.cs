/*
 * Defines action objects for changes to load cases, loads on lines, point loads on lines, member
 * data, member operations and non-conformity issues. The add and copy load case actions do their
 * work in the constructor: they call CdgActionHelper.CreateLoadCase on the current storage and
 * keep the new id, the resulting storage and a change logger. The other actions only hold their
 * constructor arguments for the code that handles them. The load and member data bases share one
 * ToString that names the command cause.
 */
using App.Actions;
using CI.Attributes;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Loading;
using CI.ProjectData;
using SyneLin.Connections.Data;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using Redux;
using System.Collections.Generic;
using SyneLin;
using PrideZa.Diagnostics;

namespace PrideZa.SMemberStore.Actions
{
	public class AddLoadCaseAction : SetStorageAction
	{
		private readonly int _loadCaseId;

		public AddLoadCaseAction(int loadingId, ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			// Passing null as the source makes the helper create a new load case rather than copy
			// one. The tuple gives the new id (Item1), the new storage (Item2) and the change
			// logger (Item3).
			var tuple = CdgActionHelper.CreateLoadCase(service, loadingId, null, currentStorage);
			_loadCaseId = tuple.Item1;
			SetChangeLogger(tuple.Item3);
			SetStorage(tuple.Item2);
		}

		/// <summary>
		/// This is the id from the helper's first tuple item. It is fixed when the action is built,
		/// before dispatch.
		/// </summary>
		public int NewItemId => _loadCaseId;
	}

	public class UpdateLoadCaseAction : LoadAction
	{
		/// <summary>
		/// The loading id passed here is what ItemId returns.
		/// </summary>
		public UpdateLoadCaseAction([NotNull] IStructureLoadCase loadcase, int loadingId)
		{
			NewLoadCase = loadcase;
			ItemId = loadingId;
		}

		/// <summary>
		///  Id of new item for new loads
		/// </summary>
		public int ItemId
		{
			get;
			set;
		}

		public IStructureLoadCase NewLoadCase
		{
			get;set;
		}
	}

	public class CopyLoadCaseAction : SetStorageAction
	{
		private readonly int _loadCaseId;
		public CopyLoadCaseAction(int sourceLoadCaseId, int loadingId, ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			// Same helper as AddLoadCaseAction, but it passes sourceLoadCaseId, so the new load
			// case is built from an existing one in the same storage.
			var tuple = CdgActionHelper.CreateLoadCase(service, loadingId, sourceLoadCaseId, currentStorage);
			_loadCaseId = tuple.Item1;
			SetChangeLogger(tuple.Item3);
			SetStorage(tuple.Item2);
		}

		public int NewItemId => _loadCaseId;
	}

	public abstract class LoadOnLineAction : LoadAction
	{
		private readonly int _loadCaseId;

		protected LoadOnLineAction(int loadCaseId)
		{
			_loadCaseId = loadCaseId;
		}

		internal int LoadCaseId
		{
			get { return _loadCaseId; }
		}

		public override string ToString()
		{
			// Casting through int maps the value by number, not by name. If CdgCmdCause holds 3,
			// the result is the name of the DataModel.CmdCause member with value 3, or "3" if no
			// member has that value.
			var cmdCause = (int)CdgCmdCause;
			return ((DataModel.CmdCause)cmdCause).ToString();
		}
	}

	public class AddLoadOnLineAction : LoadOnLineAction
	{
		private readonly IPolyLine3D _geometry;
		private readonly ILoadingItemFactory _factory;

		/// <summary>
		/// Only stores the geometry and the factory; the handler builds the load from them.
		/// </summary>
		public AddLoadOnLineAction(int loadCaseId, IPolyLine3D loadingGeometry, ILoadingItemFactory loadingFactory) :
		base(loadCaseId)
		{
			_geometry = loadingGeometry;
			_factory = loadingFactory;
		}

		internal IPolyLine3D LoadingGeometry
		{
			get { return _geometry; }
		}

		internal ILoadingItemFactory LoadingFactory
		{
			get { return _factory; }
		}
	}

	public class CopyLoadOnLineAction : LoadOnLineAction
	{
		private readonly int _sourceLoadId;

		/// <summary>
		/// Carries the id of the load to copy and the load case that receives the copy.
		/// </summary>
		public CopyLoadOnLineAction(int sourceLoadId, int loadCaseId) :
		base(loadCaseId)
		{
			_sourceLoadId = sourceLoadId;
		}

		internal int SourceLoadId
		{
			get { return _sourceLoadId; }
		}
	}

	public class DeleteLoadOnLineAction : LoadOnLineAction
	{
		private readonly int _sourceLoadId;

		/// <summary>
		/// Carries the id of the load to remove, together with its load case.
		/// </summary>
		public DeleteLoadOnLineAction(int sourceLoadId, int loadCaseId) :
		base(loadCaseId)
		{
			_sourceLoadId = sourceLoadId;
		}

		internal int SourceLoadId
		{
			get { return _sourceLoadId; }
		}
	}

	public class UpdateLoadOnLineAction : LoadOnLineAction
	{
		private readonly ILoadOnLine _load;

		public UpdateLoadOnLineAction(ILoadOnLine load, int loadCaseId) :
		base(loadCaseId)
		{
			_load = load;
		}

		internal ILoadOnLine Load
		{
			get { return _load; }
		}
	}

	/// <summary>
	/// Derives from IChangeModelAction directly, not from LoadAction. Its ToString uses the same
	/// int cast to DataModel.CmdCause as the load actions.
	/// </summary>
	public abstract class MemberDataAction : IChangeModelAction
	{
		private readonly IMemberData _memberData;

		protected MemberDataAction(IMemberData memberData)
		{
			_memberData = memberData;
		}

		internal IMemberData MemberData
		{
			get { return _memberData; }
		}

		public override string ToString()
		{
			var cmdCause = (int)CdgCmdCause;
			return ((DataModel.CmdCause)cmdCause).ToString();
		}
	}

	public class AddMemberDataAction : MemberDataAction
	{
		public AddMemberDataAction(IMemberData memberData) :
		base(memberData)
		{
		}
	}

	public class UpdateMemberDataAction : MemberDataAction
	{
		public UpdateMemberDataAction(IMemberData memberData) :
		base(memberData)
		{
		}
	}


	public class UpdateMemberOperationAction : MemberOperationAction
	{
		public UpdateMemberOperationAction(int designMemberId, ConnectionCmdData modifiedOperation) :
		base(designMemberId, modifiedOperation)
		{
		}
	}


	public sealed class AddNonConformityAction : NonConformityAction
	{
		private readonly IEnumerable<INonConformityIssue> _nonConformities;

		/// <summary>
		/// Wraps a single issue in a one-element array, so both constructors store a sequence.
		/// </summary>
		public AddNonConformityAction(INonConformityIssue nc)
		{
			_nonConformities = new[] { nc };
		}

		public AddNonConformityAction(IEnumerable<INonConformityIssue> nc)
		{
			// Keeps the given sequence as it is, so readers enumerate the caller's object.
			_nonConformities = nc;
		}

		internal IEnumerable<INonConformityIssue> NonConformities
		{
			get { return _nonConformities; }
		}

		/// <summary>
		/// Returns the same sequence as NonConformities.
		/// </summary>
		internal IEnumerable<INonConformityIssue> NonConformityItems => _nonConformities;
	}

	public sealed class ClearNonConformityAction : NonConformityAction
	{
		/// <summary>
		/// Carries no data; the action type alone identifies the request.
		/// </summary>
		public ClearNonConformityAction()
		{
		}
	}
	/// <summary>
	/// Holds a load case id and formats ToString in the same way as LoadOnLineAction.
	/// </summary>
	public abstract class PointLoadOnLineAction : LoadAction
	{
		private readonly int _loadCaseId;

		protected PointLoadOnLineAction(int loadCaseId)
		{
			_loadCaseId = loadCaseId;
		}

		internal int LoadCaseId
		{
			get { return _loadCaseId; }
		}

		public override string ToString()
		{
			var cmdCause = (int)CdgCmdCause;
			return ((DataModel.CmdCause)cmdCause).ToString();
		}
	}

	public class UpdatePointLoadOnLineAction : PointLoadOnLineAction
	{
		private readonly IEnumerable<IPointLoadOnLine> _loads;

		public UpdatePointLoadOnLineAction(IEnumerable<IPointLoadOnLine> loads, int loadCaseId) :
		base(loadCaseId)
		{
			_loads = loads;
		}

		/// <summary>
		/// Wraps one load in a one-element array, so Loads is always a sequence.
		/// </summary>
		public UpdatePointLoadOnLineAction(IPointLoadOnLine load, int loadCaseId) :
		base(loadCaseId)
		{
			_loads = new[] { load };
		}

		internal IEnumerable<IPointLoadOnLine> Loads
		{
			get { return _loads; }
		}
	}
}
