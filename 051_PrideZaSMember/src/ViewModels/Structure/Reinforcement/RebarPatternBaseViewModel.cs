/*
 * Presents one rebar pattern of a rebar group in a design member for editing, holding its begin
 * position, end position and relative flag in local fields. The constructor and SetNewModel fill
 * those fields straight from a model. An edit through a property setter sends an update action to
 * the store, built from a copy of the pattern. The add and delete commands dispatch their own
 * actions with the same group and design member ids.
 */
using System.Windows.Input;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMember.Services;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Services.Dialogs;
using Redux;
using Store.Actions;
using Prism.Mvvm;
using Prism.Commands;
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.SMember.ViewModels.Structure.Reinforcement
{
    public class RebarPatternBaseViewModel : ViewModelBase
	{
		private readonly int designMemberId;

        private readonly int rebarSingleGroupId;

        private readonly IStore<SMemberState> store;

		private IRebarPatternBase pattern;

		private double absoluteBeginPosition;

		private double absoluteEndPosition;

		private bool relative;

		private bool isSelected;

		public RebarPatternBaseViewModel(IRebarPatternBase pattern, bool isSelected, bool imported, int rebarSingleGroupId, int designMemberId, IStore<SMemberState> store, IDialogService ds)
			: base(ds)
		{
			this.designMemberId = designMemberId;
			this.rebarSingleGroupId = rebarSingleGroupId;
			this.store = store;
			this.pattern = pattern;
			UpdateViewModel(pattern);
			Imported = imported;
			IsSelected = isSelected;
            // Id is read through a cast to the concrete RebarPatternBase, so the given pattern is
            // expected to be that type.
            RebarPatternBase realPattern = pattern as RebarPatternBase;
            Id = realPattern.Id;
            AddCommand = new DelegateCommand(delegate
			{
				Redux.IAction action = store.Dispatch(DesignMemberAction.AddRebarPattern(pattern, rebarSingleGroupId, designMemberId));
			});
			DeleteCommand = new DelegateCommand(delegate
			{
				Redux.IAction action = store.Dispatch(DesignMemberAction.DeleteRebarPattern(pattern, rebarSingleGroupId, designMemberId));
			});
		}

		public ICommand AddCommand { get; }

		public ICommand DeleteCommand { get; }

		public double AbsoluteBeginPosition
		{
			get
			{
				return absoluteBeginPosition;
			}
			set
			{
				// SetProperty calls OnChanged only when the value differs, so setting the same
				// number again dispatches nothing.
				bool flag = SetProperty(ref absoluteBeginPosition, value, OnChanged)  ;
			}
		}

		public double AbsoluteEndPosition
		{
			get
			{
				return absoluteEndPosition;
			}
			set
			{
				bool flag = SetProperty(ref absoluteEndPosition, value, OnChanged)  ;
			}
		}

		public bool Relative
		{
			get
			{
				return relative;
			}
			set
			{
				bool flag = SetProperty(ref relative, value, OnChanged)  ;
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				// No callback here, so a selection change stays local and is never dispatched to
				// the store.
				bool flag = SetProperty(ref isSelected, value)  ;
			}
		}

		public bool Imported { get; set; }

		public int Id { get; set; }

		internal void SetNewModel(IRebarPatternBase model)
		{
			pattern = model;
			UpdateViewModel(model);
			RaiseAllPropertiesChanged();
		}

		private void OnChanged()
		{
			// The edit goes onto a shallow copy rather than the held pattern. All three values are
			// taken from this view model, so the dispatched update carries every edited field even
			// if only one changed.
			RebarPatternBase rebarPatternBase = ModelItemHelper.CreateShallowCopy(pattern as RebarPatternBase);
            rebarPatternBase.AbsoluteBeginPosition = AbsoluteBeginPosition;
			rebarPatternBase.AbsoluteEndPosition = AbsoluteEndPosition;
			rebarPatternBase.Relative = Relative;
			Redux.IAction action = store.Dispatch(DesignMemberAction.UpdateRebarPattern(rebarPatternBase, rebarSingleGroupId, designMemberId));
		}

		private void UpdateViewModel(IRebarPatternBase model)
		{
			// Writing the backing fields instead of the properties bypasses SetProperty, so
			// loading a model dispatches nothing; SetNewModel raises the notifications afterwards.
			absoluteBeginPosition = model.AbsoluteBeginPosition;
			absoluteEndPosition = model.AbsoluteEndPosition;
			relative = model.Relative;
		}
	}
}
