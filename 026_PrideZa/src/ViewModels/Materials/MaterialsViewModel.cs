/*
 * Builds a grouped, selectable list of the cross-sections, materials and bolt assemblies held in
 * the store's Storage, and keeps the view's selection in step with the store's SelectedItem in
 * both directions. Store changes reach OnStateChanged through the subscription. It rebuilds the
 * groups, restores or picks a selection and then publishes AllMaterials. A selection made in the
 * view goes through the SelectedItem setter to OnChanged, which dispatches a SelectItemAction
 * unless the store already holds that item, so the two paths do not keep feeding each other.
 * DBItem and DBGroup give the two-level shape in which the groups are published.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.Logging;
using GALVENO.UI.Common.Mvvm;
using PrideZa.Diagnostics;
using PrideZa.Store;
using PrideZa.Store.States;
using Redux;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace PrideZa.ViewModels.Materials
{
    public class MaterialsViewModel : ReduxViewModelBase<State>
    {
        private IEnumerable allMaterials;

        private IModelItem selectedItem;

        public MaterialsViewModel(IStore<State> store, ILibEntityReposFactory factory) : base(store)
        {
            Factory = factory;
        }

        private ILibEntityReposFactory Factory { get; }

        public IEnumerable AllMaterials
        {
            get { return allMaterials; }
            // Null is ignored, so the last published groups stay bound.
            set { if (value == null) return; SetProperty(ref allMaterials, value); }
        }


        public IModelItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Assigning null leaves the previous selection in place and OnChanged is not
                // reached.
                if (value == null) return;

                // SetProperty is given OnChanged as its callback, so a new view selection is
                // pushed to the store from there.
                SetProperty(ref selectedItem, value, OnChanged);
            }
        }

        private void OnChanged()
        {
            var state = store.GetState();

            // If the store already holds an item with the same Id and runtime type, nothing is
            // dispatched; without this, a selection restored by OnStateChanged would be dispatched
            // again and cause another state change for an item already selected.
            if (state.SelectedItem != null &&
                state.SelectedItem.Id == SelectedItem.Id &&
                state.SelectedItem.Type == SelectedItem.GetType())
                return;

            var theItem = SelectedItem;
            if (theItem is IMaterial)
            {
                // The Path passed is an empty string rather than null, so OnStateChanged later
                // takes the restore branch for this selection instead of picking a default. An
                // item that is none of the three kinds dispatches nothing.
                store.Dispatch(new SelectItemAction(new SelectedItem((theItem as IMaterial).Id, (theItem as IMaterial).GetType(), "")));
            }
            else if (theItem is ICrossSection)
            {
                store.Dispatch(new SelectItemAction(new SelectedItem((theItem as ICrossSection).Id, (theItem as ICrossSection).GetType(), "")));
            }
            else if (theItem is IBoltAssembly)
            {
                store.Dispatch(new SelectItemAction(new SelectedItem((theItem as IBoltAssembly).Id, (theItem as IBoltAssembly).GetType(), "")));
            }
        }

        protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
        {
            // The anonymous type compares its three properties by value, so the handler runs only
            // when the selection, the load flag or the storage changes by their Equals; other
            // state updates are skipped.
            return store.DistinctUntilChanged(x => new { x.SelectedItem, x.IsLoaded, x.Storage })
                 .Subscribe(OnStateChanged);
        }


        void OnStateChanged(State obj)
        {
            // Without storage nothing is rebuilt, and AllMaterials and SelectedItem keep their
            // previous values.
            if (obj.Storage == null)
                return;

            var groups = new List<DBGroup>();

            var materials = obj.Storage.GetContainer<IMaterial>();
            var sections = obj.Storage.GetContainer<ICrossSection>();
            var bolts = obj.Storage.GetContainer<IBoltAssembly>();

            var DBGroupMaterialSections = new Dictionary<FabricationType, DBItem>();
            // Cross-sections are bucketed by Fabrication, one DBItem per distinct value, labelled
            // with the translated enum name.
            foreach (var section in sections)
            {
                FabricationType fab = section.Fabrication;
                // A default fabrication only logs a warning; the section is still grouped under
                // the default key.
                if (section.Fabrication == default(FabricationType))
                {
                    LoggerProvider.GetLogger(ResourceStrings.Get(20150), LoggerCreationOptions.None)
                        .LogWarning(ResourceStrings.Get(20247) + section.Name + ResourceStrings.Get(20308), null);
                }
                if (!DBGroupMaterialSections.ContainsKey(fab))
                {
                    DBGroupMaterialSections.Add(fab, new DBItem() { Items = new List<IModelItem>(), Label = LocalizationHelper.Translate(fab.ToString()) });
                }
                DBGroupMaterialSections[fab].Items.Add(section);
            }
            // A category is added only when it is non-empty, and categories are added in a fixed
            // order: cross-sections, materials, bolts.
            if (DBGroupMaterialSections.Count > 0)
            {
                groups.Add(new DBGroup() { Items = DBGroupMaterialSections.Values.ToList(), Label = MaterialLabels.CrossSections });
            }



            var dbitemdict = new Dictionary<Type, DBItem>();
            // Materials are bucketed by runtime type, so two classes implementing IMaterial land
            // in separate buckets labelled by the translated class name.
            foreach (var mat in materials)
            {
                var type = mat.GetType();

                if (!dbitemdict.ContainsKey(type))
                {
                    dbitemdict.Add(type, new DBItem() { Items = new List<IModelItem>(), Label = LocalizationHelper.Translate(type.Name) });
                }

                dbitemdict[type].Items.Add(mat);
            }
            if (dbitemdict.Count > 0)
            {
                groups.Add(new DBGroup() { Items = dbitemdict.Values.ToList(), Label = MaterialLabels.Materials });
            }



            // Bolts are keyed by their exact double diameter, so values that differ slightly form
            // separate buckets. The label formats the diameter times 1000; for example, 0.02 gives
            // 20.
            var boltDict = new Dictionary<double, DBItem>();
            foreach (var bolt in bolts)
            {
                var dm = bolt.Diameter;
                if (!boltDict.ContainsKey(dm))
                {
                    boltDict.Add(dm, new DBItem() { Items = new List<IModelItem>(), Label = string.Format(ResourceStrings.Get(20474), dm * 1000d) });
                }

                boltDict[dm].Items.Add(bolt);
            }
            if (boltDict.Count > 0)
            {
                groups.Add(new DBGroup() { Items = boltDict.Values.ToList(), Label = MaterialLabels.BoltAssemblies });
            }

            var state = store.GetState();


            // With a stored selection that has a path, the item with the same Id is looked up only
            // in the category matching the stored type, testing the interfaces in the same order
            // as OnChanged.
            if (state.SelectedItem?.Path != null)
            {
                if (typeof(IMaterial).IsAssignableFrom(state.SelectedItem.Type))
                {
                    foreach (var material in dbitemdict.Values)
                    {
                        var item = material.Items.Where(m =>
                            m.Id == state.SelectedItem.Id).FirstOrDefault();

                        if (item != null)
                        {
                            SelectedItem = item;
                            break;
                        }
                    }
                }
                else if (typeof(ICrossSection).IsAssignableFrom(state.SelectedItem.Type))
                {
                    // This branch searches all fabrication buckets at once; if nothing matches,
                    // FirstOrDefault yields null, which the setter ignores.
                    SelectedItem = DBGroupMaterialSections.Values.SelectMany(g => g.Items).Where(m => m.Id == state.SelectedItem.Id).FirstOrDefault();
                }
                else if (typeof(IBoltAssembly).IsAssignableFrom(state.SelectedItem.Type))
                {
                    foreach (var bolt in boltDict.Values)
                    {
                        var item = bolt.Items.Where(m =>
                                m.Id == state.SelectedItem.Id).FirstOrDefault();

                        if (item != null)
                        {
                            SelectedItem = item;
                            break;
                        }
                    }
                }
            }
            else
            {
                // With no stored selection, the first item of the first non-empty category
                // (cross-sections, then materials, then bolts) is selected, and through OnChanged
                // it is dispatched to the store.
                if (DBGroupMaterialSections.Values.Count > 0 && DBGroupMaterialSections.Values.First().Items.Count > 0)
                {
                    SelectedItem = DBGroupMaterialSections.Values.FirstOrDefault()?.Items.FirstOrDefault();
                }
                else if (dbitemdict.Values.Count > 0 && dbitemdict.Values.First().Items.Count > 0)
                {
                    SelectedItem = dbitemdict.Values.FirstOrDefault()?.Items.FirstOrDefault();
                }
                else if (boltDict.Values.Count > 0 && boltDict.Values.First().Items.Count > 0)
                {
                    SelectedItem = boltDict.Values.FirstOrDefault()?.Items.FirstOrDefault();
                }
                else
                {
                    SelectedItem = null;
                }
            }

            // The groups are published only after the selection has been resolved.
            AllMaterials = groups;
        }
    }

    /// <summary>
    /// One labelled bucket of model items, the leaf level listed under a DBGroup.
    /// </summary>
    public class DBItem
    {
        public List<IModelItem> Items { set; get; }
        public String Label { set; get; }
    }

    /// <summary>
    /// A top-level category label together with its buckets, as built in OnStateChanged.
    /// </summary>
    public class DBGroup
    {
        public List<DBItem> Items { set; get; }
        public List<IModelItem> LayerList { set; get; }
        public String Label { set; get; }
    }
}
