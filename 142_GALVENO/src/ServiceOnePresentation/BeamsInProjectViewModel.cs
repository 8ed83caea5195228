/*
 * Keeps an observable list of beam view models in step with a member container and tracks one
 * selected beam. CreateInstance gathers view models into a dictionary keyed by model id, and that
 * dictionary's values seed the base collection. The constructor then subscribes to the container's
 * change notifications, and the private handler mirrors adds, removes and resets into both the
 * list and the dictionary. The dictionary lets SelectMember and RefreshResults find a view model
 * by id without scanning the list, so the two must change together. Dispose detaches the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CI.DataModel;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.Elements;

namespace GALVENO.ServiceOnePresentation
{
    public class BeamsInProjectViewModel : ObservableCollection<Member1DViewModel>, IDisposable
    {
        #region Declarations

        #region Private Fields

        private IContainer members;
        /// <summary>
        /// Maps a member model id to its view model; every add and remove below updates this map
        /// and the base list together.
        /// </summary>
        private IDictionary<int, Member1DViewModel> membersViewMap;
        private Member1DViewModel selectedBeam;
        private bool disposed;

        #endregion Private Fields

        #region Private Properties

        private IContainerStorage containerStorage;

        #endregion Private Properties

        #region Public Events

        public event SelectionChangeEventHandler SelectionChanged;

        #endregion Public Events

        #region Public Delegates

        public delegate void SelectionChangeEventHandler(object sender, Member1DViewModel member);

        #endregion Public Delegates

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// The base constructor copies the dictionary values, so list order follows dictionary
        /// enumeration; the cast throws if the container does not raise change notifications.
        /// </summary>
        private BeamsInProjectViewModel(IContainerStorage containerStorage, IContainer members, IDictionary<int,Member1DViewModel> sectionsVM) : base(sectionsVM.Values)        
        {
            this.containerStorage = containerStorage;
            this.members = members;
            this.membersViewMap = sectionsVM;

            ((INotifyCollectionChanged)members).CollectionChanged += OnCollectionChanged;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Assigning the current value does nothing; a different instance is stored, and when
        /// SelectionChanged has subscribers they are notified and PropertyChanged is raised.
        /// </summary>
        public Member1DViewModel ActualCheckMember
        {
            get
            {
                return this.selectedBeam; 
            }
            set
            {
                if (this.selectedBeam != value)
                {
                    this.selectedBeam = value;
                    if (this.SelectionChanged != null)
                    {
                        this.SelectionChanged(this, this.selectedBeam);
                        OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualCheckMember"));
                    }
                }
            }
        }

        public IContainer Members 
        {
            get
            {
                return this.members;
            }        
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Static factory that keys view models by their model id, so a later item with the same id
        /// replaces an earlier one before the values seed the list.
        /// </summary>
        public static BeamsInProjectViewModel CreateInstance(IContainerStorage containerStorage, IContainer members)
        {
            var newSectionMap = new Dictionary<int, Member1DViewModel>();
            CreateMember1DViewModels(containerStorage, members, (item) => { newSectionMap[item.MemberProxy.Model.Id] = item; });

            return new BeamsInProjectViewModel(containerStorage, members, newSectionMap);
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members        

        /// <summary>
        /// An id with no view model leaves the current selection unchanged.
        /// </summary>
        public void  SelectMember(int id)
        {
            Member1DViewModel member = null;

            if (!this.membersViewMap.TryGetValue(id, out member))
                return;

            this.ActualCheckMember = member;
        }

        /// <summary>
        /// Each item must cast to ISelectedBeamCheck and its Id must already be a key, or the cast
        /// or the indexer throws. The one-argument call below resolves to the base
        /// ObservableCollection overload, so bound views reload through a Reset while the map and
        /// list stay as they are.
        /// </summary>
        public void RefreshResults(IContainer members)
        {           
            foreach (var member in members)
            {
                var selectedBeamCheck = (ISelectedBeamCheck)member;
                this.membersViewMap[selectedBeamCheck.Id].BeamCheck = selectedBeamCheck;
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The flag turns repeat calls into no-ops; unsubscribing stops the container's event from
        /// keeping this instance alive.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    ((INotifyCollectionChanged)this.members).CollectionChanged -= OnCollectionChanged;
                }
                this.disposed = true;
            }
        }

        private static void CreateMember1DViewModels(IContainerStorage containerStorage, System.Collections.IEnumerable members, Action<Member1DViewModel> action)
        {
        }

        /// <summary>
        /// Only container events are handled. Add builds view models for the new items; Remove
        /// drops each old item from list and map by its model id, ignoring unknown ids; any other
        /// action, such as Replace, Move or Reset, clears both and rebuilds from the whole
        /// container.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {

            if (sender is IContainer)
            {
                if(args.Action ==  NotifyCollectionChangedAction.Add)
                {
                    CreateMember1DViewModels(this.containerStorage, args.NewItems, (item) => { this.AddNewMember1DViewModel(item); });
                }
                else
                {
                    if (args.Action == NotifyCollectionChangedAction.Remove)
                    {
                        foreach (IMember1DViewModel member in args.OldItems)
                        {
                            Member1DViewModel itemToRemove;
                            if (this.membersViewMap.TryGetValue(member.MemberProxy.Model.Id, out itemToRemove))
                            {
                                this.Remove(itemToRemove);
                                this.membersViewMap.Remove(member.MemberProxy.Model.Id);
                            }
                        }
                    }
                    else
                    {
                        this.Clear();
                        this.membersViewMap.Clear();
                        CreateMember1DViewModels(this.containerStorage, this.Members, (item) => { this.AddNewMember1DViewModel(item); });
                    }
                }
            }
        }

        /// <summary>
        /// Keeps list and map in step; a duplicate id overwrites the map entry while the list keeps
        /// both items.
        /// </summary>
        private void AddNewMember1DViewModel(Member1DViewModel item)
        {
            this.Add(item);
            this.membersViewMap[item.MemberProxy.Model.Id] = item;
        }

        #endregion Private Methods
    }
}
