/*
 * View model for a dialog that publishes one design item and its picture into a chosen design set.
 * Construction starts a background read of the repository's writable sets. When that read
 * finishes, default private and company placeholders are added where missing, the list is sorted
 * and announced, and a current set is selected. Property grid rows are built on the first read of
 * PropertyCollection and bind back to Name, ConType and CDS on this object. PublishCmd validates,
 * locks the buttons, checks availability and then publishes; success schedules the window to
 * close, and each failure path allows another attempt.
 */
using ConDesignBrowserUI.Converters;
using ConDesignBrowserUI.Helpers;
using ConDesignBrowserUI.Properties;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using GALVENO.UI.Common.Controls;
using System.Threading;
using System.Threading.Tasks;
using ConDesignBrowserUI.PropertyGrid;
using CI.Common;
using System.Net.Http;
using Prism.Mvvm;
using Prism.Commands;
using Prism.Events;

namespace ConDesignBrowserUI.ViewModel
{
    public class PublisherDlgVM : BindableBase
    {
        /// <summary>
        /// Shared by all instances and created once in the static constructor under a fixed
        /// category name.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger;

        private byte[] myPicture;
        private ConDesignItem myItem;
        private ConDesignSet myDesignSet;
        /// <summary>
        /// Filled only by the background read; FindMissingSet then replaces it with a sorted copy,
        /// so no code should keep a reference to an earlier list.
        /// </summary>
        private List<ConDesignSet> myCDSList = new List<ConDesignSet>();
        /// <summary>
        /// Grid rows keyed by name; null until PropertyCollection is first read.
        /// </summary>
        private IDictionary<string, IPropertyGridItem> propertyCollection;
        private IConDesignRepository myRepository;
        private IPublisher myPublisher;
        private bool closeBtnEnabled = true;
        private bool publishBtnEnabled = true;
        private bool isPublishing;
        /// <summary>
        /// Set when a publish starts and cleared on every failure path; CanPublishCmd reads it.
        /// </summary>
        private bool isAlreadyPublished;
        /// <summary>
        /// Result of the last availability check; SetLabelTextAndClose closes the window only while
        /// this is true.
        /// </summary>
        private bool isAvailable;
        private string publishingLabelText = string.Empty;

        static PublisherDlgVM()
        {
            ideaLogger = IdeaDiagnostics.GetLogger("con.browser.publishdlg");
        }

        /// <summary>
        /// ReadDesignSets is started and not awaited, so the constructor returns before CDSList and
        /// CDS are filled.
        /// </summary>
        public PublisherDlgVM(ConDesignItem designItem, byte[] picture, IConDesignRepository repository, IPublisher publisher)
        {
            myItem = designItem;
            myPicture = picture;
            myRepository = repository;
            myPublisher = publisher;
            this.ReadDesignSets(repository);
            this.PublishCmd = new DelegateCommand<object>(this.OnPublishCmd, this.CanPublishCmd);
            var tmp = myRepository.ConDesignItems;
        }

        public DelegateCommand<object> PublishCmd { get; }

        /// <summary>
        /// Builds the rows on first access, then returns a new list of the cached values on every
        /// read.
        /// </summary>
        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                if (this.propertyCollection == null)
                {
                    this.propertyCollection = this.BuildProperties();
                }

                return this.propertyCollection.Values.ToList();
            }
        }

        public string Name
        {
            get => this.myItem.Name;
            set
            {
                this.myItem.Name = value;
                this.RaisePropertyChanged(nameof(this.Name));
            }
        }

        /// <summary>
        /// Read-only; it follows the item's manufacturing type and raises no change notification.
        /// </summary>
        public ManufacturingTypes ConType => this.myItem.DesignData.Manufacture.ManufacturingType;

        public ConDesignSet CDS
        {
            get => this.myDesignSet;
            set
            {
                this.myDesignSet = value;
                this.RaisePropertyChanged(nameof(this.CDS));
            }
        }

        /// <summary>
        /// Projects new entries on every enumeration, each holding the set and its localized type
        /// name; the combo box in BuildProperties reads them through the paths DisplayValue and
        /// Value.
        /// </summary>
        public IEnumerable<ListItemData> CDSList => this.myCDSList.Select(x => new ListItemData(x, GetDesignSetName(x)));

        /// <summary>
        /// Chooses the text by set type only and ignores the set's own Name; any type other than
        /// the three listed gets the invalid-set text.
        /// </summary>
        private string GetDesignSetName(ConDesignSet cds)
        {
            switch (cds.Type)
            {
                case ConDesignSetType.IdeaSet:
                    return Properties.Resources.Publish_IdeaSet;
                case ConDesignSetType.DefaultCompanySet:
                    return Properties.Resources.Publish_CompanySet;
                case ConDesignSetType.DefaultPrivateSet:
                    return Properties.Resources.Publish_PrivateSet;
                default:
                    return Properties.Resources.Publish_InvalidDesignSet;
            }
        }

        public byte[] Picture => this.myPicture;

        public bool CancelButtonEnabled
        {
            get => closeBtnEnabled;
            set
            {
                closeBtnEnabled = value;
                this.RaisePropertyChanged(nameof(this.CancelButtonEnabled));
            }
        }

        public bool PublishButtonEnabled
        {
            get => publishBtnEnabled;
            set
            {
                publishBtnEnabled = value;
                this.RaisePropertyChanged(nameof(this.PublishButtonEnabled));
            }
        }

        /// <summary>
        /// Setting true or false both reset the label to the publishing text.
        /// </summary>
        public bool IsPublishing
        {
            get => isPublishing;
            set
            {
                isPublishing = value;
                this.PublishingLabelText = Resources.Publishing;
                this.RaisePropertyChanged(nameof(this.IsPublishing));
            }
        }

        public string PublishingLabelText
        {
            get => publishingLabelText;
            set
            {
                publishingLabelText = value;
                this.RaisePropertyChanged(nameof(this.PublishingLabelText));
            }
        }


        /// <summary>
        /// Reads the repository on a pool thread; myCDSList is filled and sorted in the UI-side
        /// update below.
        /// </summary>
        private Task ReadDesignSets(IConDesignRepository repository)
        {
            return Task.Run(() =>
            {
                var loadedSets = new List<ConDesignSet>();
                // Read-only sets are skipped, so they never appear in the list.
                foreach (var designSet in repository?.ConDesignSets)
                {
                    if (designSet.ReadOnly == false)
                        loadedSets.Add(designSet);
                }

                // There must be at least one private and one public company design set for the browser to publish.
                // If there are none, add dummy ones.
                // List fill, notification and the CDS assignment go through ActionTreadSafe rather than
                // running directly on this pool thread.
                MessageDialog.ActionTreadSafe(() =>
                {
                    myCDSList.AddRange(loadedSets);
                    FindMissingSet();
                    this.RaisePropertyChanged(nameof(this.CDSList));
                    // A CDS chosen before the load finishes is matched again by Id; if no loaded
                    // set has that Id, CDS becomes null.
                    if (this.CDS == null)
                    {
                        // After sorting, this is the set with the lowest type.
                        this.CDS = myCDSList.FirstOrDefault();
                    }
                    else
                    {
                        // this is to fix issue with different references with the same Id
                        this.CDS = myCDSList.FirstOrDefault(itm => this.CDS.Id == itm.Id);
                    }
                });
            });
        }

        #region commands

        /// <summary>
        /// The window argument is ignored; publishing stays allowed until an attempt has started.
        /// </summary>
        private bool CanPublishCmd(object window) => !this.isAlreadyPublished;

        /// <summary>
        /// Exceptions not caught here cannot reach a caller because the method is async void; both
        /// awaits resume on the captured context, so property updates after them stay on the UI
        /// thread.
        /// </summary>
        public async void OnPublishCmd(object window)
        {
            // Validation runs before any state changes, so a rejected attempt leaves the buttons
            // and flags as they were.
            string valResult = Validate(this.CDS);
            if (!string.IsNullOrEmpty(valResult))
            {
                MessageDialog.Error(valResult);
                return;
            }

            // The item keeps this Id even when publishing later fails.
            this.myItem.ConDesignSetId = myDesignSet.Id;
            IsPublishing = true;
            CancelButtonEnabled = false;
            this.isAlreadyPublished = true;
            this.PublishButtonEnabled = false;

            try
            {
                // Any exception from this check, HttpRequestException included, goes to the outer
                // catches and not to the inner one.
                this.isAvailable = await this.myPublisher.IsAvailableAsync().ConfigureAwait(true);
                if (this.isAvailable)
                {
                    try
                    {
                        await this.myPublisher.PublishAsync(this.myItem, myPicture, CancellationToken.None, CDS.Type).ConfigureAwait(true);

                        // This is the only call that passes true, so the window closes only after
                        // a successful publish; the event is logged after the close has been
                        // scheduled.
                        this.SetLabelTextAndClose(Resources.PublishSuccessful, window, true);
                        ideaLogger.LogEventInformation(new PublishEvent(this.myItem.ConDesignSetId.ToString(), CDS.Type.ToString()));
                    }
                    catch (Exception e)
                    {
                        // Errors from PublishAsync end here and are logged as errors, not as debug
                        // entries; the window stays open so the user can retry.
                        ideaLogger.LogError("OnPublishCmd : Publish was not successful.", e);
                        this.PublishButtonEnabled = true;
                        this.isAlreadyPublished = false;
                        this.SetLabelTextAndClose(Resources.PublishFailed, window);
                    }
                }
                else
                {
                    // An unavailable service raises a debug assertion and a debug log entry, then
                    // the dialog returns to a state where publishing can be tried again.
                    DebugAssert.Fail("Publisher is not available.");
                    ideaLogger.LogDebug("OnPublishCmd : Service is not available.");
                    this.PublishButtonEnabled = true;
                    this.isAlreadyPublished = false;
                    this.SetLabelTextAndClose(Resources.ServiceIsNotAvailable, window);
                }
            }
            catch (HttpRequestException exc)
            {
                // Covers failures outside the inner try, such as an HTTP error from
                // IsAvailableAsync; recovery is the same as on the other failure paths.
                DebugAssert.Fail("HttpRequestException escaped from the Publisher.");
                DebugAssert.Fail(exc.ToString());
                ideaLogger.LogDebug("OnPublishCmd : Publish", exc);
                this.PublishButtonEnabled = true;
                this.isAlreadyPublished = false;
                this.SetLabelTextAndClose(Resources.PublishFailed, window);
            }
            catch (Exception exc)
            {
                // Takes every other exception from the same region and recovers in the same way.
                DebugAssert.Fail("Exception escaped from the Publisher.");
                DebugAssert.Fail(exc.ToString());
                ideaLogger.LogDebug("OnPublishCmd : Publish", exc);
                this.PublishButtonEnabled = true;
                this.isAlreadyPublished = false;
                this.SetLabelTextAndClose(Resources.PublishFailed, window);
            }
        }

        /// <summary>
        /// Sets publish button's label text
        /// </summary>
        /// <param name="labelText"></param>
        /// <param name="window">Dialog window</param>
        /// <param name="closeWindow"> If true window will be closed in 2 seconds </param>
        private void SetLabelTextAndClose(string labelText, object window, bool closeWindow = false)
        {
            // Every outcome re-enables the cancel button, which the publish start disabled.
            this.PublishingLabelText = labelText;
            this.CancelButtonEnabled = true;
            // With the default closeWindow of false, or after the availability check returned
            // false, the window is left open.
            if (this.isAvailable && closeWindow)
            {
                // The window argument is cast with as, so a value that is not a Window makes the
                // close do nothing.
                UITimeout.SetTimeout(2000,
                    () => (window as Window)?.Close()); // Close window after 2 sec
            }
        }

        #endregion commands

        /// <summary>
        /// Scans the list once, appends a placeholder for each default type it did not find, then
        /// sorts. Example: loaded sets of type IdeaSet and DefaultCompanySet gain one
        /// DefaultPrivateSet and are then ordered by Type.
        /// </summary>
        private void FindMissingSet()
        {
            bool privateSetFound = false;
            bool companySetFound = false;

            foreach (var cds in myCDSList)
            {
                if (cds.Type == ConDesignSetType.DefaultPrivateSet)
                {
                    privateSetFound = true;
                }

                if (cds.Type == ConDesignSetType.DefaultCompanySet)
                {
                    companySetFound = true;
                }
            }

            // Add missing sets, if there are any
            if (!privateSetFound)
            {
                ConDesignSet cds = new ConDesignSet();
                cds.Type = ConDesignSetType.DefaultPrivateSet;
                cds.Name = PrideZa.Translation.Resources.Publish_PrivateSet;
                myCDSList.Add(cds);
            }

            if (!companySetFound)
            {
                ConDesignSet cds = new ConDesignSet();
                cds.Type = ConDesignSetType.DefaultCompanySet;
                cds.Name = PrideZa.Translation.Resources.Publish_CompanySet;
                myCDSList.Add(cds);
            }

            // sort the collection by design set type
            this.myCDSList = myCDSList.OrderBy(x => x.Type).ToList();
        }

        /// <summary>
        /// Returns the message for the first problem found, or null when valid; the set is checked
        /// before the name, and the parameter hides the CDS property.
        /// </summary>
        public string Validate(ConDesignSet CDS)
        {
            if (CDS == null)
                return Properties.Resources.NoDataset;
            if (string.IsNullOrEmpty(this.myItem.Name))
                return Resources.MissingName;
            return null;
        }

        #region PG related stuff

        /// <summary>
        /// Name becomes an editable string row, ConType a text row shown through the manufacturing
        /// type converter, and CDS a combo box row fed from CDSList.
        /// </summary>
        private IDictionary<string, IPropertyGridItem> BuildProperties()
        {
            PGBuilder builder = new PGBuilder();
            builder.AddCategory("PROPS", Resources.Properties);
            builder.AddString("PROPS", "Name", Resources.Name, Properties.Resources.CDI_Name, this);
            builder.AddTextBlock("PROPS", "ConType", Resources.Connectors, Resources.CDI_Type, ManufacturingTypeToDisplayValueConverter.Instance, this, true);

            var cmbBox = new ComboBoxPGItem("PROPS", "CDS", Resources.CDS, this);
            cmbBox.DisplayMemberPath = "DisplayValue";
            cmbBox.SelectedValuePath = "Value";

            // A binding with this object as Source lets the background load replace the entries
            // when it raises the CDSList change.
            Binding myBinding = new Binding("CDSList");
            myBinding.Source = this;
            cmbBox.SetBinding(ComboBoxPGItem.ItemsSourceProperty, myBinding);
            // Each read of CdsTooltip builds a new Grid, so this row gets its own instance.
            cmbBox.ToolTip = this.CdsTooltip;

            builder.AddCustomItem(cmbBox, "cds");
            return builder.GetResult();
        }

        /// <summary>
        /// Two wrapped rows, private first and company second, each a bold lead-in followed by
        /// normal text; the space appended to each bold run separates the two parts.
        /// </summary>
        private Grid CdsTooltip
        {
            get
            {
                var mainGrid = new Grid()
                {
                    MaxWidth = 300,
                    Margin = new Thickness(3),
                    RowDefinitions =
                    {
                        new RowDefinition() { },
                        new RowDefinition() { }
                    },
                };

                var privateSetTextBlock = new TextBlock() { MaxWidth = 300, TextWrapping = TextWrapping.Wrap };
                var publicSetTextBlock = new TextBlock() { MaxWidth = 300, TextWrapping = TextWrapping.Wrap };
                Run privateBoldTxt = new Run() { FontWeight = FontWeights.Bold, Text = Resources.CDS_private_bold_text + " " };
                Run privateNormalTxt = new Run() { FontWeight = FontWeights.Normal, Text = Resources.CDS_private_normal_text };
                Run publicBoldTxt = new Run() { FontWeight = FontWeights.Bold, Text = Resources.CDS_company_bolt_text + " " };
                Run publicNormalText = new Run() { FontWeight = FontWeights.Normal, Text = Resources.CDS_company_normal_text };
                privateSetTextBlock.Inlines.Add(privateBoldTxt);
                privateSetTextBlock.Inlines.Add(privateNormalTxt);
                publicSetTextBlock.Inlines.Add(publicBoldTxt);
                publicSetTextBlock.Inlines.Add(publicNormalText);
                Grid.SetRow(privateSetTextBlock, 0);
                Grid.SetRow(publicSetTextBlock, 1);
                mainGrid.Children.Add(privateSetTextBlock);
                mainGrid.Children.Add(publicSetTextBlock);

                return mainGrid;
            }
        }

        #endregion pg related stuff
    }
}
