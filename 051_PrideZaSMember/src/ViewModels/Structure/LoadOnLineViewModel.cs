/*
 * Edits one load-on-line within a load case, showing its positions in absolute units along the
 * member's line together with its eccentricities, surface width, location and force components.
 * UpdateViewModel reads the model into the backing fields, turning relative positions into
 * absolute ones with the line length, and builds the member list from the active substructure in
 * the store. Each setter that passes OnChanged rebuilds a model from the backing fields and
 * dispatches an update action for this load case. Changing the selected member dispatches a model
 * placed on that member's evaluation line, and add, copy and delete also go only through store
 * actions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using CI.Common.CheckMember;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry3D;
using PrideZa.SMemberStore.States;
using System.Windows.Media.Media3D;
using CI.DataModel;
using GALVENO.UI.Common;

namespace PrideZa.SMember.ViewModels.Structure
{
	/// <summary>
	/// LoadOnLine viewmodel
	/// </summary>
	internal sealed class LoadOnLineViewModel : ViewModelBase
	{
		#region Private fields

		/// <summary>
		/// Every action this view model dispatches targets this load case id.
		/// </summary>
		private readonly int loadCaseId;
		private readonly IStore<SMemberState> store;

		// backing fields
		private double absoluteBeginPosition;
		private double absoluteEndPosition;
		private double excentricityY;
		private double excentricityZ;
		/// <summary>
		/// Cached line length of the model's line, used to convert between relative and absolute
		/// positions and as the upper bound when validating the end position.
		/// </summary>
		private double length;
		private double loadWidth;
		private Border location;
		private ILoadOnLine model;
		private IdName selectedMember;
		private double valueX;
		private double valueY;
		private double valueZ;
		private bool isCentered;
		private bool isConcrete;
		/// <summary>
		/// These hold the values that checking IsCentered replaced with zero, so that unchecking it
		/// restores them.
		/// </summary>
		private double exzBackup;
		private double exyBackup;
		private double widthBackup;

		#endregion Private fields

		/// <summary>
		/// Each member offered in the member choice gets one entry. IsTube is computed for each
		/// member from its own cross-section.
		/// </summary>
		internal struct IdName
		{
			public IdName(int id, string name, bool theoreticalMember, bool isTube, IDesignMemberInSubStructure source)
			{
				this.Id = id;
				Name = name;
				IsTheoreticalMember = theoreticalMember;
				IsTube = isTube;
				OriginalSource = source;
			}

			/// <summary>
			/// Width and location apply only to design members whose cross-section is not a tube; a
			/// member counts as theoretical when its MemberType is not 0.
			/// </summary>
			public bool CanInputSurfaceLoad => !IsTheoreticalMember && !IsTube;

			public int Id;
			public bool IsTheoreticalMember { get; }
			public bool IsTube { get; }
			public string Name { get; }
			public IDesignMemberInSubStructure OriginalSource { get; }
		}

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public LoadOnLineViewModel(ILoadOnLine model, int loadCaseId, IStore<SMemberState> store, IDialogService ds)
			: base(ds)
		{
			this.model = model;
			this.loadCaseId = loadCaseId;
			this.store = store;
			// UpdateViewModel writes the backing fields directly, so building the view model
			// dispatches nothing.
			UpdateViewModel(model);

			AddCommand = new DelegateCommand(OnAdd);
			// The lambdas capture the constructor's model parameter, so they use the Id of the
			// model passed here even after SetNewModel.
			CopyCommand = new DelegateCommand(() => store.Dispatch(StructureActions.CopyLoadOnLineAction(model.Id, loadCaseId)));
			DeleteCommand = new DelegateCommand(() => store.Dispatch(StructureActions.RemoveLoadOnLineAction(model.Id, loadCaseId)));
		}

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Load is centered - no eccentricity and no width
		/// </summary>
		public bool IsCentered
		{
			get => isCentered;
			set
			{
				SetProperty(ref isCentered, value);
				if (value)
				{
					// The width backup is read through the LoadWidth getter, so for a member
					// without surface load it is 0, and unchecking then restores 0.
					exzBackup = ExZ;
					exyBackup = ExY;
					widthBackup = LoadWidth;
					// Each of these setters passes OnChanged, so centering can dispatch up to
					// three updates.
					ExY = 0;
					ExZ = 0;
					LoadWidth = 0;
				}
				else
				{
					ExY = exyBackup;
					ExZ = exzBackup;
					LoadWidth = widthBackup;
				}
			}
		}

		/// <summary>
		/// Start absolute position on the member [m]
		/// </summary>
		public double AbsoluteBeginPosition
		{
			get => absoluteBeginPosition;
			set => SetProperty(ref absoluteBeginPosition, value, OnChanged);
		}

		/// <summary>
		/// End absolute position on the member [m]
		/// </summary>
		public double AbsoluteEndPosition
		{
			get => absoluteEndPosition;
			set => SetProperty(ref absoluteEndPosition, value, OnChanged);
		}

		/// <summary>
		/// Add new Load on member command
		/// </summary>
		public ICommand AddCommand { get; }

		/// <summary>
		/// Copy current Load on member command
		/// </summary>
		public ICommand CopyCommand { get; }

		/// <summary>
		/// Delete current Load on member command
		/// </summary>
		public ICommand DeleteCommand { get; }

		/// <summary>
		/// Load eccentricity in Y axis
		/// </summary>
		public double ExY
		{
			get => excentricityY;
			set => SetProperty(ref excentricityY, value, OnChanged);
		}

		/// <summary>
		/// Load eccentricity in Z axis
		/// </summary>
		public double ExZ
		{
			get => excentricityZ;
			set => SetProperty(ref excentricityZ, value, OnChanged);
		}

		/// <summary>
		/// Surface width
		/// </summary>
		public double LoadWidth
		{
			// Only the displayed value is forced to 0; the stored loadWidth is kept, and
			// UpdateModel writes that stored field.
			get => selectedMember.CanInputSurfaceLoad ? loadWidth : 0;
			set => SetProperty(ref loadWidth, value, OnChanged);
		}

		/// <summary>
		/// Apply load on ... - web or flange
		/// </summary>
		public Border Location
		{
			// As with LoadWidth, the stored location is kept and written by UpdateModel even when
			// the default is displayed.
			get => selectedMember.CanInputSurfaceLoad ? location : default(Border);
			set => SetProperty(ref location, value, OnChanged);
		}

		/// <summary>
		/// List of members with id and label
		/// </summary>
		public IEnumerable<IdName> Members { get; private set; }

		/// <summary>
		/// Selected member name and id
		/// </summary>
		public IdName SelectedMember { get => selectedMember; set => SetProperty(ref selectedMember, value, LoadWidthProperties); }

		/// <summary>
		/// X axis value
		/// </summary>
		public double ValueX
		{
			get => valueX;
			set => SetProperty(ref valueX, value, OnChanged);
		}

		/// <summary>
		/// Y axis value
		/// </summary>
		public double ValueY
		{
			get => valueY;
			set => SetProperty(ref valueY, value, OnChanged);
		}

		/// <summary>
		/// Z axis value
		/// </summary>
		public double ValueZ
		{
			get => valueZ;
			set => SetProperty(ref valueZ, value, OnChanged);
		}

		/// <summary>
		/// Concrete member
		/// </summary>
		public bool IsConcrete
		{
			get => isConcrete;
			set => SetProperty(ref isConcrete, value);
		}

		#endregion Public properties

		#region Public methods

		/// <summary>
		/// Sets new model for this vm
		/// </summary>
		internal void SetNewModel(ILoadOnLine model)
		{
			this.model = model;
			UpdateViewModel(model);
			// Change notifications are raised for every property because UpdateViewModel bypasses
			// the setters.
			NotifyAllProperties();
		}

		#endregion Public methods

		#region Protected methods

		/// <summary>
		/// Sets validation rule for fields
		/// </summary>
		protected override void CreateValidationRules()
		{
			base.CreateValidationRules();
			// Begin must lie in [0, end) and end in (begin, length]; with length 6 m and begin 1.5
			// m, an end of 6 passes, while 6.5 or 1.5 fails.
			Validator
				.AddRule<double>(nameof(AbsoluteBeginPosition), v => v >= 0 && v < AbsoluteEndPosition, ValidateAbsoluteBeginPosition)
				.AddRule<double>(nameof(AbsoluteEndPosition), IsAbsoluteEndPositionValid, ValidateAbsoluteEndPosition);
		}

		private static bool IsTube(ICrossSection css)
		{
			return css.Type == CrossSectionType.Tube || css.Type == CrossSectionType.TubeGeneral;
		}

		private static bool IsTubeMember(object member)
		{
			// Only the first IMember1D and its first element decide; a member with neither counts
			// as not a tube.
			var el = (member as IDesignMember)?.TheoreticalModels.OfType<IMember1D>().FirstOrDefault()?.Elements.FirstOrDefault();
			return el != null && IsTube(el.CrossSection);
		}

		private void OnAdd()
		{
			var state = store.GetState();
			// A new load is always placed on the first design member of the active substructure,
			// with the default line load from the settings.
			IDesignMemberInSubStructure designMember = state.Structure.ActiveSubStructure.Members.DesignMembers[0];
			store.Dispatch(StructureActions.AddLoadOnLineAction(loadCaseId, designMember.EvaluationModel, state.Settings.Loads.LineLoad.Default));
		}

		private void OnChanged()
		{
			// The model to dispatch comes from CreateShallowCopy of the current one, gets the
			// current Id, and then has its editable fields overwritten.
			var newModel = ModelItemHelper.CreateShallowCopy(model);
			newModel.Id = model.Id;
			UpdateModel(newModel);
			store.Dispatch(StructureActions.UpdateLoadOnLineAction(newModel, loadCaseId));
		}

		private void UpdateModel(ILoadOnLine model)
		{
			model.Location = location;
			model.Width = loadWidth;
			// Positions are stored as fractions of the line length, for example 1.5 m on a 6 m
			// line gives 0.25.
			model.RelativeBegin = absoluteBeginPosition / length;
			model.RelativeEnd = absoluteEndPosition / length;
			// One eccentricity and one impulse value serve both the begin and the end, so the load
			// is written as uniform, and UpdateViewModel reads only the begin values.
			model.EccentricityYBegin = excentricityY;
			model.EccentricityYEnd = excentricityY;
			model.EccentricityZBegin = excentricityZ;
			model.EccentricityZEnd = excentricityZ;
			LoadImpulse li = new LoadImpulse(valueX, valueY, valueZ);
			model.ImpulseBegin = li;
			model.ImpulseEnd = li;
		}

		private void UpdateViewModel(ILoadOnLine model)
		{
			// This is the reverse of UpdateModel: a relative 0.25 on a 6 m line shows as 1.5 m.
			length = model.Line.Length;
			absoluteBeginPosition = model.RelativeBegin * length;
			absoluteEndPosition = model.RelativeEnd * length;
			location = model.Location;
			loadWidth = model.Width;
			this.valueX = model.ImpulseBegin.X;
			valueY = model.ImpulseBegin.Y;
			this.valueZ = model.ImpulseBegin.Z;
			excentricityY = model.EccentricityYBegin;
			excentricityZ = model.EccentricityZBegin;
			UpdateViewModelMembers(model);
		}

		private void UpdateViewModelMembers(ILoadOnLine model)
		{
			var state = store.GetState();
			ISubStructure subStructure = state.Structure.ActiveSubStructure;

			// Design members come before theoretical ones, the same order LoadWidthProperties
			// searches.
			IDesignMemberInSubStructure[] allMembers = subStructure.Members.DesignMembers.Concat(subStructure.Members.TheoreticalMembers).ToArray();
			IModelItem member = LoadsViewModelHelper.GetMember(model.Line, allMembers);

			// Members is a deferred Select, so each enumeration creates new IdName values and runs
			// IsTubeMember again.
			Members = allMembers.Select(i => new IdName(i.DesignMember.Id, i.DesignMember.Name, i.MemberType != 0, IsTubeMember(i.DesignMember), i));
			// If the model's line matches no member, the first member is chosen; writing the field
			// avoids the dispatch that the SelectedMember setter would trigger.
			selectedMember = member != null ?
				Members.FirstOrDefault(m => m.Id == member.Id) :
				Members.FirstOrDefault();
			// The concrete flag follows the materials of the selected member's 1D theoretical
			// models.
			IsConcrete = selectedMember.OriginalSource.DesignMember.TheoreticalModels.OfType<IMember1D>().HasMaterial(typeof(IMatConcrete));
		}

		/// <summary>
		/// This moves the load onto the newly selected member's evaluation line, keeping the
		/// current relative begin and end, so the same fractions apply on the new line.
		/// </summary>
		private void LoadWidthProperties() // on SelectedMember changed 
		{
			var newModel = ModelItemHelper.CreateShallowCopy(model);
			newModel.Id = model.Id;

			ISubStructure subStructure = store.GetState().Structure.ActiveSubStructure;

			IDesignMemberInSubStructure member =
				subStructure.Members.DesignMembers.Concat(subStructure.Members.TheoreticalMembers)
				.FirstOrDefault(i => i.DesignMember.Id == SelectedMember.Id);

			newModel.Line = member.EvaluationModel;

			// A member that cannot take surface load gets zero width and the default location in
			// the dispatched model.
			if (!selectedMember.CanInputSurfaceLoad)
			{
				newModel.Width = 0;
				newModel.Location = default(Border);
			}

			store.Dispatch(StructureActions.UpdateLoadOnLineAction(newModel, loadCaseId));
		}

		private void ValidateAbsoluteBeginPosition(double v)
		{
			// When v is below the end, the rule failed because v is negative, so the range [0,
			// end] is shown; otherwise v reached the end.
			if (v < AbsoluteEndPosition)
			{
				SetValidationMessage(GALVENO.UI.Common.Mvvm.ValidationMessageHelper.OutOfRange<double>(v, 0, AbsoluteEndPosition), null);
			}
			else
			{
				SetValidationMessage(GALVENO.UI.Common.Mvvm.ValidationMessageHelper.ValueMustBeLesserThan<double>(AbsoluteEndPosition, (IValueConverter)UnitConverters.Length), null);
			}
		}

		private bool IsAbsoluteEndPositionValid(double v) => v <= length && v > AbsoluteBeginPosition;

		private void ValidateAbsoluteEndPosition(double v)
		{
			// When v is above the begin, the rule failed because v exceeds the line length, so the
			// range [begin, length] is shown.
			if (v > AbsoluteBeginPosition)
			{
				SetValidationMessage(GALVENO.UI.Common.Mvvm.ValidationMessageHelper.OutOfRange<double>(v, AbsoluteBeginPosition, length), null);
			}
			else
			{
				SetValidationMessage(GALVENO.UI.Common.Mvvm.ValidationMessageHelper.ValueMustBeGreaterThan<double>(AbsoluteBeginPosition, (IValueConverter)UnitConverters.Length), null);
			}
		}

		#endregion Protected methods
	}
}
