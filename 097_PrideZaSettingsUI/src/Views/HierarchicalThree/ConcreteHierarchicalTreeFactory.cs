/*
 * Builds the trees of concrete settings that the settings UI shows, one method per group of
 * settings. Each method creates one or more HierarchicalItem headers and fills each with
 * TextInputItem leaves. Every leaf receives its header as parent, a title, the current value from
 * IConcreteSettings with a format, and the PropertyInfo of the property it stands for. The values
 * are read when a method is called, so the trees are snapshots of the settings object at that
 * time.
 */
using CI.ApplicationSettings.Concrete;
using CI.Common.UnitConverters;
using PrideZa.SettingsStore.BasicTypes;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrideZa.SettingsUI.Views.HierarchicalThree
{
    public class ConcreteHierarchicalTreeFactory
    {
        /// <summary>
        /// Settings instance whose current property values seed every leaf. It is read by all three
        /// builder methods.
        /// </summary>
        private IConcreteSettings concreteSettings;

        public ConcreteHierarchicalTreeFactory(IConcreteSettings concreteSettings)
        {
            this.concreteSettings = concreteSettings;
        }

        /// <summary>
        /// Returns one header with four leaves, in this order: the two γc entries, then the two γs
        /// entries.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetChapter2HierarchicalTree()
        {
            var hierarchialItem1 = new HierarchicalItems.HierarchicalItem("2.4.2.4 (1)")
            {
            };

            var hierarchicalItem111 = new HierarchicalItems.TextInputItem();
            // Each leaf is linked to its header through SetParent before the header's SubItems is
            // assigned on the line that fills it. Both directions of the link are set within this
            // method.
            hierarchicalItem111.SetParent(hierarchialItem1);
            // The title joins a symbol with a localized resource string. Every leaf in this file
            // passes 1d as the second argument.
            hierarchicalItem111.SetTitle($"γc ({PrideZa.Translation.Resources.CodeValuesDictionary_persistent})", 1d);
            // The value is passed with UnitsEnum.NoUnits and the .NET format string "F2". For
            // example, 1.5 formatted with "F2" reads "1.50".
            hierarchicalItem111.SetContent(concreteSettings.GammaCPersistentTransient, UnitsEnum.NoUnits, "F2");
            // nameof ties the PropertyInfo to a property that exists on IConcreteSettings at
            // compile time. A rename therefore keeps GetProperty from returning null.
            hierarchicalItem111.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.GammaCPersistentTransient)));

            // Despite its name, this list also collects the γs leaves added below.
            IList<IHierarchicalItem> concreteGammaCChilds = new List<IHierarchicalItem>() { hierarchicalItem111 };

            var hierarchicalItem112 = new HierarchicalItems.TextInputItem();
            hierarchicalItem112.SetParent(hierarchialItem1);
            hierarchicalItem112.SetTitle($"γc ({PrideZa.Translation.Resources.CodeValuesDictionary_accidental1})", 1d);
            hierarchicalItem112.SetContent(concreteSettings.GammaCAccidental, UnitsEnum.NoUnits, "F2");
            hierarchicalItem112.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.GammaCAccidental)));
            concreteGammaCChilds.Add(hierarchicalItem112);

            var hierarchicalItem121 = new HierarchicalItems.TextInputItem();
            hierarchicalItem121.SetParent(hierarchialItem1);
            hierarchicalItem121.SetTitle($"γs ({PrideZa.Translation.Resources.CodeValuesDictionary_persistent})", 1d);
            hierarchicalItem121.SetContent(concreteSettings.GammaSPersistentTransient, UnitsEnum.NoUnits, "F2");
            hierarchicalItem121.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.GammaSPersistentTransient)));
            concreteGammaCChilds.Add(hierarchicalItem121);

            var hierarchicalItem122 = new HierarchicalItems.TextInputItem();
            hierarchicalItem122.SetParent(hierarchialItem1);
            hierarchicalItem122.SetTitle($"γs ({PrideZa.Translation.Resources.CodeValuesDictionary_accidental1})", 1d);
            hierarchicalItem122.SetContent(concreteSettings.GammaSAccidental, UnitsEnum.NoUnits, "F2");
            hierarchicalItem122.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.GammaSAccidental)));
            concreteGammaCChilds.Add(hierarchicalItem122);

            // SubItems is built from the finished list, so leaves appear in the order they were
            // added.
            hierarchialItem1.SubItems = new ObservableCollection<IHierarchicalItem>(concreteGammaCChilds);

            return new ObservableCollection<IHierarchicalItem>() { hierarchialItem1 };

        }

        /// <summary>
        /// Returns one header with two leaves, αcc then αct.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetChapter3HierarchicalTree()
        {

            var hierarchialItem1 = new HierarchicalItems.HierarchicalItem("3.1.6 (1)")
            {
            };

            var hierarchicalItem = new HierarchicalItems.TextInputItem();
            hierarchicalItem.SetParent(hierarchialItem1);
            hierarchicalItem.SetTitle($"αcc", 1d);
            hierarchicalItem.SetContent(concreteSettings.AlphaCc, UnitsEnum.NoUnits, "F2");
            hierarchicalItem.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.AlphaCc)));
            
            IList<IHierarchicalItem> concreteHelper5P1Childs = new List<IHierarchicalItem>() { hierarchicalItem };

            var hierarchicalItem4 = new HierarchicalItems.TextInputItem();
            hierarchicalItem4.SetParent(hierarchialItem1);
            hierarchicalItem4.SetTitle($"αct", 1d);
            hierarchicalItem4.SetContent(concreteSettings.AlphaCt, UnitsEnum.NoUnits, "F2");
            hierarchicalItem4.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.AlphaCt)));
            concreteHelper5P1Childs.Add(hierarchicalItem4);

            hierarchialItem1.SubItems = new ObservableCollection<IHierarchicalItem>(concreteHelper5P1Childs);

            return new ObservableCollection<IHierarchicalItem>() { hierarchialItem1 };
        }

        /// <summary>
        /// Returns three headers, each with a single leaf: k1, k2 and k3.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetChapter7HierarchicalTree()
        {
            var hierarchialItem99 = new HierarchicalItems.HierarchicalItem("7.2 (2)")
            {
            };

            var hierarchicalItem99X = new HierarchicalItems.TextInputItem();
            hierarchicalItem99X.SetParent(hierarchialItem99);
            hierarchicalItem99X.SetTitle($"k1", 1d);
            hierarchicalItem99X.SetContent(concreteSettings.K1, UnitsEnum.NoUnits, "F2");
            hierarchicalItem99X.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.K1)));

            IList<IHierarchicalItem> concreteHelper7P1Childs = new List<IHierarchicalItem>() { hierarchicalItem99X };

            hierarchialItem99.SubItems = new ObservableCollection<IHierarchicalItem>(concreteHelper7P1Childs);

            var hierarchialItem98 = new HierarchicalItems.HierarchicalItem("7.2 (3)")
            {
            };

            var hierarchicalItem98X = new HierarchicalItems.TextInputItem();
            hierarchicalItem98X.SetParent(hierarchialItem98);
            hierarchicalItem98X.SetTitle($"k2", 1d);
            hierarchicalItem98X.SetContent(concreteSettings.K2, UnitsEnum.NoUnits, "F2");
            hierarchicalItem98X.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.K2)));

            IList<IHierarchicalItem> concreteHelper7P2Childs = new List<IHierarchicalItem>() { hierarchicalItem98X };

            hierarchialItem98.SubItems = new ObservableCollection<IHierarchicalItem>(concreteHelper7P2Childs);

            var hierarchialItem97 = new HierarchicalItems.HierarchicalItem("7.2 (5)")
            {
            };

            var hierarchialItem97X = new HierarchicalItems.TextInputItem();
            hierarchialItem97X.SetParent(hierarchialItem97);
            hierarchialItem97X.SetTitle($"k3", 1d);
            hierarchialItem97X.SetContent(concreteSettings.K3, UnitsEnum.NoUnits, "F2");
            hierarchialItem97X.SetPropertyInfo(typeof(IConcreteSettings).GetProperty(nameof(IConcreteSettings.K3)));

            IList<IHierarchicalItem> concreteHelper7P3Childs = new List<IHierarchicalItem>() { hierarchialItem97X };

            hierarchialItem97.SubItems = new ObservableCollection<IHierarchicalItem>(concreteHelper7P3Childs);

            // The headers are returned in the order 7.2 (2), 7.2 (3), 7.2 (5). The tree shows them
            // in that order.
            return new ObservableCollection<IHierarchicalItem>() { hierarchialItem99, hierarchialItem98, hierarchialItem97 };
        }
    }
}
