using CI.ProjectData;
using MahApps.Metro.Controls.Dialogs;
using PrideZa.Diagnostics;
using PrideZa.SettingsStore;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.States;
using PrideZa.SettingsUI.Services;
using PrideZa.SettingsUI.Services.Actions;
using PrideZa.SettingsUI.Views.HierarchicalItems;
using PrideZa.SettingsUI.Views.HierarchicalThree;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SyneLin.WsLibCssService;

namespace PrideZa.SettingsUI.ViewModels
{
    /// <summary>
    /// The application settings dialog: one page for each settings store, each page the trees its
    /// factory builds from the store's settings (the solver's, concrete, cost and pre-design
    /// settings'; the cost and pre-design trees read the library of the store's design code). An edit in a tree goes to the page's store; Save
    /// has each store save its settings, and the dialog closes.
    /// </summary>
    public class SettingsViewModel
    {
        public static readonly IIdeaLogger IdeaLogger = IdeaDiagnostics.GetLogger("prideza.settingsui");

        private readonly IList<ISettingsStore<ISettingsState>> stores;

        public SettingsViewModel(IAppSettings appSettings, IList<ISettingsStore<ISettingsState>> stores, IDialogCoordinator dialogCoordinator)
        {
            AppSettings = appSettings;
            this.stores = stores;
            DialogCoordinator = dialogCoordinator;
            Pages = new ObservableCollection<HierarchicalItem>(stores.Where(s => s != null).Select(CreatePage));
            SaveCommand = new DelegateCommand(Save);
            CloseCommand = new DelegateCommand(() => DialogClosed?.Invoke());
        }

        /// <summary>Asks the view to close.</summary>
        public event Action DialogClosed;

        public IAppSettings AppSettings { get; }

        public IDialogCoordinator DialogCoordinator { get; }

        /// <summary>The pages: each titled with its settings' name, its trees as sub-items.</summary>
        public ObservableCollection<HierarchicalItem> Pages { get; }

        public bool IsSaved { get; private set; }

        public ICommand SaveCommand { get; }

        public ICommand CloseCommand { get; }

        public void Save()
        {
            foreach (var store in stores.Where(s => s != null))
            {
                store.Dispatch(new SaveSettingsAction(store.SettingsType));
            }

            IsSaved = true;
            IdeaLogger.LogDebug("Settings saved");
            DialogClosed?.Invoke();
        }

        private static HierarchicalItem CreatePage(ISettingsStore<ISettingsState> store)
        {
            ISettingsState state = store.GetState();
            var page = new HierarchicalItem(state.GetDisplayName()) { SubItems = new ObservableCollection<IHierarchicalItem>() };
            var dispatcher = new ActionDispatcher(store);
            foreach (IHierarchicalItem root in CreateTrees(state, store.CodeType).SelectMany(tree => tree))
            {
                if (root is HierarchicalItem item)
                {
                    item.ItemChanged += (changed, actionType) => dispatcher.Dispatch(changed, actionType);
                }

                page.SubItems.Add(root);
            }

            return page;
        }

        private static IEnumerable<ObservableCollection<IHierarchicalItem>> CreateTrees(ISettingsState state, CodeType codeType)
        {
            switch (state)
            {
                case CostSettingsState cost:
                    return CostTrees(cost, codeType);
                case PDSettingsState preDesign:
                    return PreDesignTrees(preDesign, codeType);
                case SolverSettingsState solver:
                    return SolverTrees(solver);
                case ConcreteSettingsState concrete:
                    return ConcreteTrees(concrete);
                default:
                    return Enumerable.Empty<ObservableCollection<IHierarchicalItem>>();
            }
        }

        private static IEnumerable<ObservableCollection<IHierarchicalItem>> SolverTrees(SolverSettingsState solver)
        {
            return new[] { new SolverHierarchicalTreeFactory(solver.SolverSettings).GetGmnaHierarchicalTree() };
        }

        private static IEnumerable<ObservableCollection<IHierarchicalItem>> CostTrees(CostSettingsState cost, CodeType codeType)
        {
            var factory = new CostHierarchicalTreeFactory(codeType, cost.CostSettings, new CostDataProviderService(codeType));
            return new[] { factory.GetCostUserPreferencesHierarchicalTree(), factory.GetSteelPartsHierarchicalTree(), factory.GetFilletWeldsHierarchicalTree(), factory.GetButtWeldsHierarchicalTree(), factory.GetBoltAssemblyHierarchicalTree(), factory.GetHoleDrillingHierarchicalTree() };
        }

        private static IEnumerable<ObservableCollection<IHierarchicalItem>> PreDesignTrees(PDSettingsState preDesign, CodeType codeType)
        {
            var factory = new PDHierarchicalTreeFactory(preDesign.PDSettings, new PDDataProviderService(codeType));
            return new[] { factory.GetGeneralHierarchicalTree(), factory.GetBoltAssembliesOptimizationHierarchicalTree(), factory.GetOperationsHierarchicalTree() };
        }

        private static IEnumerable<ObservableCollection<IHierarchicalItem>> ConcreteTrees(ConcreteSettingsState concrete)
        {
            var factory = new ConcreteHierarchicalTreeFactory(concrete.ConcreteSettings);
            return new[] { factory.GetChapter2HierarchicalTree(), factory.GetChapter3HierarchicalTree(), factory.GetChapter7HierarchicalTree() };
        }
    }
}
