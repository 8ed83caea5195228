using System;
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System.Linq;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.ViewModels;
using GALVENO.Services.Common;
using GALVENO.UI.Common.Mvvm;
using CI.DataModel;
using Redux;
using PrideZa.SMemberStore.States;

using PrideZa.SMemberStore;
using Prism.Services.Dialogs;
using CI.Common.CheckMember;
using CI.Common.CheckMember.Interfaces;

namespace PrideZa.SMember.ViewModels.Structure
{
    /// <summary>
    /// A view model for the point support node
    /// </summary>
    public sealed class PointSupportNodeViewModel : ViewModelBase
    {
        #region Fields
        private readonly IStore<SMemberState> store;
        private IStructurePointSupportNode support;
        #endregion

        #region Constructors    
        /// <summary>
        /// Initializes a new instance of <see cref="PointSupportNodeViewModel"/> class.
        /// </summary>
        /// <param name="support">A point support node.</param>
        /// <param name="store">Application store.</param>
        public PointSupportNodeViewModel(IStructurePointSupportNode support, IStore<SMemberState> store) : base(null)
        {
            this.support = support;
            this.store = store;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the point support node.
        /// </summary>
        public IStructurePointSupportNode Support
        {
            get => this.support;
            // Each assignment of a different support dispatches an update to the store; Set
            // replaces it without dispatching.
            set => this.SetProperty(ref this.support, value, this.OnChanged);
        }

        #endregion

        #region Methods   
        /// <summary>
        /// Adds LCS property.
        /// </summary>
        /// <param name="viewModel">A view model.</param>
        /// <param name="category">A category.</param>
        /// <param name="propertyName">A property name.</param>
        internal static void AddLocalGlobalLcsProperty(ReduxPropertyGridViewModelBase viewModel, string category,
                string propertyName)
        {
            var items = new[] {
                ListItemHelper.CreateListItemData(LoadDirection.Local, Plate.CommonTexts.LocalLcs),
                ListItemHelper.CreateListItemData(LoadDirection.Global, CommonTexts.GlobalLcs)
            };
            viewModel.AddProperty(category, propertyName, CommonTexts.Lcs, items);
        }

        /// <summary>
        /// Compares two collections.
        /// </summary>
        /// <param name="supports1">A first collection.</param>
        /// <param name="supports2">A second collection.</param>
        /// <returns>true if both collections are equal, false otherwise.</returns>
        internal static bool CompareSupportCollections(IList<IStructurePointSupportNode> supports1, IList<IStructurePointSupportNode> supports2)
        {
            if (ReferenceEquals(supports1, supports2))
            {
                return true;
            }

            if (supports1 == null || supports2 == null)
            {
                return false;
            }

            if (supports1.Count != supports2.Count)
            {
                return false;
            }

            // The union of two lists of equal count has that same count only when every item of
            // the second is already in the first, using the items' own equality. Order is ignored,
            // and duplicates within a list can make this true for lists that differ.
            return supports1.Union(supports2).Count() == supports1.Count;
        }

        /// <summary>
        /// Checks if LCS is determined as global.
        /// </summary>
        /// <param name="lcs">A local coordinate system.</param>
        /// <returns>true if given LCS is global, false otherwise.</returns>
        internal static bool IsGlobal(ICoordSystemByVector lcs)
        {
            // A null LCS is the marker for global axes.
            return lcs == null;
        }

        /// <summary>
        /// Updates supports with given direction to LCS.
        /// </summary>
        /// <param name="supports">Supports to update.</param>
        /// <param name="designMember">A design member.</param>
        /// <param name="supportDirection">A support direction.</param>
        /// <returns>Support moved to LCS.</returns>
        internal static IEnumerable<IStructurePointSupportNode> UpdateSupportToLcs(IEnumerable<IStructurePointSupportNode> supports, IDesignMember designMember, LoadDirection supportDirection)
        {
            var dmw = new DesignMemberWrapper(designMember);
            // Each support is replaced by a copy carrying the new LCS, so the supports passed in
            // are not changed. The query runs lazily each time it is enumerated.
            return supports.Select(support =>
            {
                IPointSupportNode ps = pp(support);
                ps.Lcs = GetSupportLcs(supportDirection, support);
                return ps as IStructurePointSupportNode;
            });

            ICoordSystemByVector GetSupportLcs(LoadDirection value, IPointSupportNode support)
            {
                if (value == LoadDirection.Global)
                {
                    return null;
                }

                IPoint3D nodePos = support.Position;
                // The relative position is clamped to [0, 1], e.g. -0.2 becomes 0 and 1.3 becomes
                // 1.
                double relativePosition = Math.Min(1d, Math.Max(0d, dmw.GetRelativePosition(nodePos, true)));
                IMember1D closestMember = dmw.GetMember(relativePosition, true, true, out double closestIntersectionParam, out _, 1e-10);
                if (closestMember == null)
                {
                    // support node is probably out of union 3d
                    closestMember = designMember.Members.OfType<IMember1D>().FirstOrDefault();
                    closestIntersectionParam = 0;
                }
                IMatrix44 nodeMatrix = closestMember.GetMatrix(closestIntersectionParam);
                // The local system takes the member's axis Z and axis X at the closest point, with
                // its origin there.
                return new CoordSystemByVector(nodeMatrix.AxisZ, nodeMatrix.AxisX, nodeMatrix.Origin);
            }
        }

        private void OnChanged()
        {
            this.store.Dispatch(new InputDataAction_UpdateStructurePointSupport(this.support));
        }

        internal void Set(IStructurePointSupportNode s)
        {
            this.support = s;
            this.RaisePropertyChanged(nameof(Support)) ;
        }

        internal static IPointSupportNode pp(IPointSupportNode support)
        {
            // Copyable supports keep their attribute list, which is shared by reference, and have
            // their containing model reset, so the copy is not bound to the original's model.
            if (support is ICopyable c)
            {
                IPointSupportNode copy = c.CreateShallowCopy() as IPointSupportNode;
                if (copy is ElementBase eb)
                {
                    eb.AttributeList = (support as ElementBase).AttributeList;
                    eb.ResetContainingModel();
                }

                return copy;
            }

            // Any other support is cast to PointSupportNode; a type that is neither throws here.
            return (support as PointSupportNode).CreateShallowCopy() as IPointSupportNode;
        }
        #endregion
    }
}
