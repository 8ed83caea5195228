/*
 * Holds the viewer's drawing options as plain read-write properties: which labels to show, what to
 * draw (beam local axes, loading, reinforcement, dimensions, operation entities), the rendering
 * mode, the current load case and operation ids, and the last scene action with the model item it
 * changed. No setter checks or raises anything, and a new instance has every flag false and both
 * ids 0. GetShallowCopy gives a caller its own instance to change.
 */
namespace PrideZa.SMemberStore.States
{
	public class DrawingSetup
	{
		private int _actualLCId;

		private bool _displayConnectionLabel;

		private bool _displayMemberLabel;

		private bool _displayPlateLabel;

		private bool _drawBeamLcs;

		private RenderingMode _renderingMode;

		private bool _drawLoading;

		private bool _drawReinforcement;

		private bool _drawDimensions;

		private bool _drawOperationEntities;

		private int _actualOperationID;

		private SceneAction _sceneAction;

		/// <summary>
		/// Set apart from SceneAction, so the two match only if the caller sets both. The item is
		/// held by reference, so copies from GetShallowCopy point to the same model item.
		/// </summary>
		private CI.DataModel.IModelItem _sceneActionChangedObject;

		public int ActualLCId
		{
			get
			{
				return _actualLCId;
			}
			set
			{
				_actualLCId = value;
			}
		}

		public bool DisplayConnectionLabel
		{
			get
			{
				return _displayConnectionLabel;
			}
			set
			{
				_displayConnectionLabel = value;
			}
		}

		public bool DisplayMemberLabel
		{
			get
			{
				return _displayMemberLabel;
			}
			set
			{
				_displayMemberLabel = value;
			}
		}

		public bool DisplayPlateLabel
		{
			get
			{
				return _displayPlateLabel;
			}
			set
			{
				_displayPlateLabel = value;
			}
		}

		public bool DrawBeamLcs
		{
			get
			{
				return _drawBeamLcs;
			}
			set
			{
				_drawBeamLcs = value;
			}
		}

		public RenderingMode RenderingMode
		{
			get
			{
				return _renderingMode;
			}
			set
			{
				_renderingMode = value;
			}
		}

		public bool DrawLoading
		{
			get
			{
				return _drawLoading;
			}
			set
			{
				_drawLoading = value;
			}
		}

		public bool DrawReinforcement
		{
			get
			{
				return _drawReinforcement;
			}
			set
			{
				_drawReinforcement = value;
			}
		}

		public bool DrawDimensions
		{
			get
			{
				return _drawDimensions;
			}
			set
			{
				_drawDimensions = value;
			}
		}

		public bool DrawOperationEntities
		{
			get
			{
				return _drawOperationEntities;
			}
			set
			{
				_drawOperationEntities = value;
			}
		}

		public int ActualOperationID
		{
			get
			{
				return _actualOperationID;
			}
			set
			{
				_actualOperationID = value;
			}
		}

		public SceneAction SceneAction
		{
			get
			{
				return _sceneAction;
			}
			set
			{
				_sceneAction = value;
			}
		}

		public CI.DataModel.IModelItem SceneAction_ChangedObject
		{
			get
			{
				return _sceneActionChangedObject;
			}
			set
			{
				_sceneActionChangedObject = value;
			}
		}

		/// <summary>
		/// MemberwiseClone copies every field, so the copy's flags and ids change apart from this
		/// instance while reference-typed values stay shared. The cast cannot give null because the
		/// clone has this object's runtime type.
		/// </summary>
		public DrawingSetup GetShallowCopy()
		{
			return this.MemberwiseClone() as DrawingSetup;
		}
	}
}
