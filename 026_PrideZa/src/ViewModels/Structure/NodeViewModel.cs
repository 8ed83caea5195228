/*
 * Shows the name and X, Y, Z coordinates of the first selected 3D point in a property grid, and
 * keeps them in step with the Redux store. BuildProperties lays out one input category with a name
 * row and three coordinate rows in length units. The store subscription maps the current selection
 * to geometric items and takes the first point that is also a model item. It copies that point's
 * Id and coordinates into the backing fields and looks up the point support that references it.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Structure;
using SyneLin.OpenModel.Structure2D;
using SyneLin.OpenModel.Structure3D;
using SyneLin.PropertyGrid;
using SyneLin.OpenModel.Geometry2D;
using PrideZaStore.BasicToolkit.Translators;
using System.Collections.Immutable;
using System.Linq;
using PrideZa.ViewModels.Printing.Dialog;
using Prism.Services.Dialogs;
using System.Reactive.Linq;
using System;
using PrideZa.BimApi;
using System.IO;
using PrideZaStore.BasicToolkit;
using System.Runtime.InteropServices;
using PrideZa.ViewModels.Plugin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.LoadCase;
using CI.DataModelTools.Structure;
using SyneLin.OpenModel.SectionSolid;
using GALVENO.StructModel.Calculation;

using PropertyIdentificator = PrideZa.Store.ModelItemIdentificator;
using CI.CommonUI.MessageDialog;
using PrideZa.Store;
using PrideZa.Store.States;
using CI.DataModel.Identificator;
using GALVENO.StructModel.Structure;
using PrideZa.ViewModels.Structure;
using PrideZa.PropertyGrid;
using SyneLin.Controls.PropertyGrid;
using Prism.Events;
using Redux;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GALVENO.UI.Common.Tools;
using PrideZa.Store.Interfaces.OperationServices.DatabaseServices;
using CI.DataModel;
using CI.Common.CheckMember;
using PrideZa.ViewModels.Loads.LoadItems;

namespace PrideZa.ViewModels.Structure
{
    public class NodeViewModel : ReduxPropertyGridViewModelBase
    {
        /// <summary>
        /// One logger shared by every instance; here it only records exceptions thrown inside the
        /// store subscription handler.
        /// </summary>
        private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.LoggerFactory.Create("NodeViewModel", default(PrideZa.Diagnostics.LoggerCreationOptions));
        /// <summary>
        /// These backing fields are written directly by the store subscription, so those updates go
        /// through no setter and no SetProperty call.
        /// </summary>
        private string name;
        private double x;
        private double y;
        private double z;
        /// <summary>
        /// Support that references the displayed point, taken from whichever of the two support
        /// containers holds a match; null when neither does.
        /// </summary>
        private IPointSupportNode nodeSupport;
        public NodeViewModel(IStore<State> store, SyneLin.Common.IUnitsProvider units, IDialogService ds, IEventAggregator eventAggregator) : base(store, units, eventAggregator, ds)
        {

        }
        public string Name
        {
            get => this.name;
            set
            {
                this.SetProperty(ref this.name, value);
            }
        }
        public double X
        {
            get => this.x;
            set
            {
                this.SetProperty(ref this.x, value);
            }
        }

        public double Y
        {
            get => this.y;
            set
            {
                this.SetProperty(ref this.y, value);
            }
        }

        public double Z
        {
            get => this.z;
            set
            {
                this.SetProperty(ref this.z, value);
            }
        }

        protected override void BuildProperties()
        {
            // A disabled view model builds no category and no rows, so the grid stays empty.
            if (!this.IsEnabled)
            {
                return;
            }

            // One length unit is shared by the three coordinate rows so X, Y and Z are shown in
            // the same model length unit; the name row takes none.
            var uperW = this.units.Length;
            var catInput = this.CreateCategory(InputCategory, LanguageResource.Group_Input, null);

            _ = CreateRow(InputCategory, nameof(Name), LanguageResource.PropertyName_Name, null);

            _ = CreateRow(InputCategory, nameof(X), LanguageResource.PropertyName_XCoordinate, null, uperW);
            _ = CreateRow(InputCategory, nameof(Y), LanguageResource.PropertyName_YCoordinate, null, uperW);
            _ = CreateRow(InputCategory, nameof(Z), LanguageResource.PropertyName_ZCoordinate, null, uperW);
        }

        protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
        {
            // The anonymous key compares the selection and the structure model by member Equals,
            // so the handler runs again only when one of the two changes.
            return store.DistinctUntilChanged(state => new { CS = CurrentSelection(state), state.StructureModel }).Subscribe(state =>
            {
                try
                {
                    // GeometricItem resolves each selected entry; the next line keeps only results
                    // that are IPoint3D, so a selection of three members and one node yields one
                    // point.
                    IEnumerable<object> geometricItems = CurrentSelection(state).Select(x => GeometricItem(state, x));
                    List<CI.Geometry3D.IPoint3D> points = geometricItems.Select(x => x as CI.Geometry3D.IPoint3D).Where(y => y != null).ToList();

                    // With no point selected nothing is assigned, and the fields keep the values
                    // from the previous selection.
                    if (points.Count() > 0)
                    {
                        // Only the first point is used; if it is not also an IModelItem, no field
                        // is updated.
                        if (points[0] is CI.DataModel.IModelItem modelItem)
                        {
                            this.name = modelItem.Id.ToString();

                            this.x = points[0].X;
                            this.y = points[0].Y;
                            this.z = points[0].Z;

                            // Support can be small type => IPointSupportNode or full type IStructurePointSupportNode  => check it
                            this.nodeSupport = null;
                            IContainer<IPointSupportNode> smollNodeContainer;
                            IContainer<IStructurePointSupportNode> bigNodeContainer;

                            // The small support container is searched first, and the full
                            // container only when that finds nothing; a point supported only in
                            // the full container gets null from the first lookup and its match
                            // from the second.
                            if (state.StructureModel.TryGetContainer< IPointSupportNode>(out smollNodeContainer))
                            {
                                // FirstOrDefault returns the first support whose Point equals the
                                // selected point by ==, or null when none does.
                                this.nodeSupport = smollNodeContainer.FirstOrDefault(n => n.Point == points[0]);
                            }
                            if(nodeSupport is null)
                            {
                                if (state.StructureModel.TryGetContainer<IStructurePointSupportNode>(out bigNodeContainer))
                                {
                                    this.nodeSupport = bigNodeContainer.FirstOrDefault(n => n.Point == points[0]);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catching here keeps the exception from propagating out of the subscriber; it
                    // is only logged.
                    ideaLogger.Error(ex, "Error occurred during SubsribeStoreChanges in NodeViewModel.");
                }
            });
        }
    }
}
