/*
 * Builds the solver settings tree from an ISolverSettings instance as four group nodes, each
 * holding text input entries for mesh, section and load settings. Every entry is linked to its
 * settings property through reflection by name, and gets its group as parent before it is added.
 * Each group's SubItems is set to a fresh ObservableCollection. Length entries show the selected
 * length unit sign in their title and pass a unit factor. Count entries use a factor of 1.0 and
 * the raw setting value.
 */
using CI.ApplicationSettings.Solver;
using CI.Common.UnitConverters;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsUI.Views.HierarchicalItems;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace PrideZa.SettingsUI.Views.HierarchicalThree
{
    public class SolverHierarchicalTreeFactory
    {
        ISolverSettings solverSettings;
        /// <summary>
        /// The unit data item is fetched once per factory; its SelectedUnit is read anew on each
        /// tree build.
        /// </summary>
        private readonly IUnitsDataItem lenUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.LengthSpecial);
        private readonly PLConverter plc = new PLConverter();


        /// <summary>
        /// Create factory for the solver settings tree
        /// </summary>
        /// <param name="solverSettings"></param>
        public SolverHierarchicalTreeFactory(ISolverSettings solverSettings)
        {            
            // Values are read from these settings only when GetGmnaHierarchicalTree runs, not
            // here.
            this.solverSettings = solverSettings;
        }

        /// <summary>
        /// Build the solver settings tree
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IHierarchicalItem> GetGmnaHierarchicalTree()
        {

            HierarchicalItem twoDimSectGroup = new HierarchicalItem(Properties.Resources.SectionalMeshCrtElems);

            IHierarchicalItem maxElemSize = new TextInputItem();
            maxElemSize.SetParent(twoDimSectGroup);
            // The factor is the inverse of one unit's conversion, e.g. 0.001 when Convert(1.0)
            // returns 1000.
            maxElemSize.SetTitle(Properties.Resources.MaxElemSize + " [" + lenUnit.SelectedUnit.Sign + "]", 1.0 / lenUnit.SelectedUnit.Convert(1.0));
            
            // The stored size goes through PLConverter targeting double before it becomes the
            // entry's content.
            object Mde = plc.Convert(solverSettings.CrtSectMeshMaxElemSize, typeof(double), null, null);

            maxElemSize.SetContent(Mde, UnitsEnum.Length, "");
            // The name string must match an ISolverSettings property exactly; Type.GetProperty
            // returns null for a misspelt or renamed one.
            maxElemSize.SetPropertyInfo(typeof(ISolverSettings).GetProperty("CrtSectMeshMaxElemSize"));

            IList<IHierarchicalItem> collMDE = new List<IHierarchicalItem>
            {
                maxElemSize
            };

            IHierarchicalItem minElemSize = new TextInputItem();
            minElemSize.SetParent(twoDimSectGroup);

            // Element counts take no unit sign and a factor of 1.0.
            minElemSize.SetTitle(Properties.Resources.MinElemNum , 1.0);
            minElemSize.SetContent(solverSettings.CrtSectMeshMinElemNum, UnitsEnum.Length, "");
            minElemSize.SetPropertyInfo(typeof(ISolverSettings).GetProperty("CrtSectMeshMinElemNum"));

            collMDE.Add(minElemSize);
            

            // Children are attached only after all are built, as a new collection copied from the
            // list.
            twoDimSectGroup.SubItems = new ObservableCollection<IHierarchicalItem>(collMDE);

            // Groups appear in the tree in the order they are added to this collection.
            ObservableCollection<IHierarchicalItem> tree = new ObservableCollection<IHierarchicalItem>
            {
                twoDimSectGroup
            };


            HierarchicalItem oneDimSectGroup = new HierarchicalItem(Properties.Resources.SectionalMeshSteelElems);
            IHierarchicalItem maxElemSize1D = new TextInputItem();
            maxElemSize1D.SetParent(oneDimSectGroup);

            maxElemSize1D.SetTitle(Properties.Resources.SteelSectMeshMaxElemSize + " [" + lenUnit.SelectedUnit.Sign + "]", 1.0 / lenUnit.SelectedUnit.Convert(1.0));
            object MdeSteel = plc.Convert(solverSettings.SteelSectMeshMaxElemSize, typeof(double), null, null);

            maxElemSize1D.SetContent(MdeSteel, UnitsEnum.Length, "");
            maxElemSize1D.SetPropertyInfo(typeof(ISolverSettings).GetProperty("SteelSectMeshMaxElemSize"));

            IList<IHierarchicalItem> collMDE1 = new List<IHierarchicalItem>
            {
                maxElemSize1D
            };

            IHierarchicalItem minElemSize1D = new TextInputItem();
            minElemSize1D.SetParent(oneDimSectGroup);

            minElemSize1D.SetTitle(Properties.Resources.SteelSectMeshMinElemNum, 1.0);
            minElemSize1D.SetContent(solverSettings.SteelSectMeshMinElemNum, UnitsEnum.Length, "");
            minElemSize1D.SetPropertyInfo(typeof(ISolverSettings).GetProperty("SteelSectMeshMinElemNum"));

            collMDE1.Add(minElemSize1D);

            
            

            oneDimSectGroup.SubItems = new ObservableCollection<IHierarchicalItem>(collMDE1);
            tree.Add(oneDimSectGroup);

            //new extra group
            HierarchicalItem extraGroup = new HierarchicalItem(Properties.Resources.LongDirSectDist);
            IHierarchicalItem maxSectDist = new TextInputItem();
            maxSectDist.SetParent(extraGroup);

            // The longitudinal section distance follows the same length pattern as the two mesh
            // size entries.
            maxSectDist.SetTitle(Properties.Resources.MaxSectDist + " [" +lenUnit.SelectedUnit.Sign +"]", 1.0 / lenUnit.SelectedUnit.Convert(1.0));
            object MaxSectDist = plc.Convert(solverSettings.LongDirMaxSectDist, typeof(double), null, null);

            maxSectDist.SetContent(MaxSectDist, UnitsEnum.Length, "");
            maxSectDist.SetPropertyInfo(typeof(ISolverSettings).GetProperty("LongDirMaxSectDist"));


            IList<IHierarchicalItem> collMDLong = new List<IHierarchicalItem>
            {
                maxSectDist
            };

            IHierarchicalItem minSectNum = new TextInputItem();
            minSectNum.SetParent(extraGroup);

            minSectNum.SetTitle(Properties.Resources.MinSectNum, 1.0);
            minSectNum.SetContent(solverSettings.LongDirMinSectNum, UnitsEnum.Length, "");
            minSectNum.SetPropertyInfo(typeof(ISolverSettings).GetProperty("LongDirMinSectNum"));

            collMDLong.Add(minSectNum);

            extraGroup.SubItems = new ObservableCollection<IHierarchicalItem>(collMDLong);
            tree.Add(extraGroup);


            // The last group holds a single entry rather than a length and count pair.
            HierarchicalItem loadSubsteps = new HierarchicalItem(Properties.Resources.LoadSubsteps);
            IHierarchicalItem numberOfSubsteps = new TextInputItem();
            numberOfSubsteps.SetParent(loadSubsteps);
            numberOfSubsteps.SetTitle(Properties.Resources.LoadIncremNum, 1.0);
            numberOfSubsteps.SetContent(solverSettings.LoadIncremNum, UnitsEnum.Length, "");
            numberOfSubsteps.SetPropertyInfo(typeof(ISolverSettings).GetProperty("LoadIncremNum"));
            // The increment count is the only entry whose Enabled is set here, and it is set to
            // false.
            numberOfSubsteps.Enabled = false;

            IList<IHierarchicalItem> collMDLoad = new List<IHierarchicalItem>
            {
                numberOfSubsteps
            };

            loadSubsteps.SubItems = new ObservableCollection<IHierarchicalItem>(collMDLoad);
            tree.Add(loadSubsteps);

            // Each call builds new items, so earlier trees share no nodes with this one.
            return tree;
        }

    }
}
