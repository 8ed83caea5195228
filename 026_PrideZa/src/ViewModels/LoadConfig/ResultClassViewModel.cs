namespace PrideZa.ViewModels.LoadConfig
{
    using SyneLin.Controls;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.OpenModel.Loading;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <inheritdoc />
    /// <summary>
    /// Result classes view model
    /// </summary>
    public class ResultClassViewModel : PropertyGridViewModelBase
    {
        private string name;
        private bool criticalEffects;
        private ObservableCollection<ResultClassItem> model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultClassViewModel" /> class.
        /// </summary>
        public ResultClassViewModel()
        {
            this.model = new ObservableCollection<ResultClassItem>();
        }

        /// <summary>
        /// Gets or sets the name of the result class
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.SetProperty(ref this.name, value, () =>
                {
                    // An empty or null name is never written back, so clearing the blank shown for
                    // mixed names does not wipe the items' names.
                    if (!string.IsNullOrEmpty(this.name))
                    {
                        foreach (var item in this.model)
                        {
                            item.ResultClassName = this.name;
                            item.IsModified = true;
                        }
                    }
                }, nameof(this.Name));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether contains critical effects
        /// </summary>
        public bool CriticalEffects
        {
            get
            {
                return this.criticalEffects;
            }

            set
            {
                this.SetProperty(ref this.criticalEffects, value, () =>
                {
                    // There is no such guard for the flag: a change sets every selected item to
                    // the same value.
                    foreach (var item in this.model)
                    {
                        item.CriticalEffects = this.criticalEffects;
                        item.IsModified = true;
                    }
                }, nameof(this.CriticalEffects));
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Method builds its properties
        /// </summary>
        protected override void BuildProperties()
        {
            _ = this.CreatePGCategory(CategoryName.Common, typeof(string), null);

            _ = this.CreatePGItem(CategoryName.Common, nameof(this.Name), typeof(string), null, null, false, null);

            _ = this.CreatePGItem(CategoryName.Common, nameof(this.CriticalEffects), typeof(bool), null, null, false, null);
        }

        /// <summary>
        /// The page shows the result classes its view hands it (026's ResultClassView), as <see cref="SetModel"/>.
        /// </summary>
        internal void BindResults(IList<ResultClassItem> resultClassesItems) => this.SetModel(resultClassesItems);

        /// <summary>
        /// Method fills in the resources
        /// </summary>
        /// <param name="resultClassesItems">List of result clasess items</param>
        internal void SetModel(IList<ResultClassItem> resultClassesItems)
        {
            // Null or empty input leaves no items, but the name and flag keep their previous
            // values.
            this.model.Clear();
            if (resultClassesItems == null || resultClassesItems.Count == 0)
            {
                return;
            }

            var firstItem = resultClassesItems[0];

            if (firstItem != null)
            {
                // Assigned to the field so that no write-back is triggered while loading.
                this.name = firstItem.ResultClassName;
                // The model was just cleared, so the setter's write-back loop has no items to mark
                // as modified here.
                this.CriticalEffects = firstItem.CriticalEffects;
            }

            foreach (var item in resultClassesItems)
            {
                if (item != null)
                {
                    var resultClassesItem = item;
                    // Once the name is blanked, later items differ from it unless their own name
                    // is empty. Names "A", "A", "B" end up shown as empty.
                    if (this.Name != resultClassesItem.ResultClassName)
                    {
                        this.name = string.Empty;
                    }

                    if (this.CriticalEffects != resultClassesItem.CriticalEffects)
                    {
                        // Mixed flags are shown as false. A later true item cannot restore true,
                        // because it differs from the false value.
                        this.criticalEffects = false;
                    }

                    this.model.Add(resultClassesItem);
                }
            }

            // Fields were set directly without notification, so change is raised once at the end.
            this.OnPropertyChanged();
        }
    }
}
