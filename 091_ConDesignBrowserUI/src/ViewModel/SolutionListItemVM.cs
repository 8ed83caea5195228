/*
 * Wraps one design item, its picture and its design set for display in a solution list. Most
 * properties read through to the item or the set on each access, so changes there show on the next
 * read but raise no notification. Company and Region return fixed text, and Date always returns
 * the default DateTime. PropertyCollection builds two text rows bound to Name and ConType the
 * first time it is read.
 */
using CI.Common;
using ConDesignBrowserUI.Converters;
using ConDesignBrowserUI.PropertyGrid;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Controls.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConDesignBrowserUI.ViewModel
{
    public class SolutionListItemVM : NotifyPropertyChangedImpl
    {
        private IConDesignItem mySolutionItem;
        private IDictionary<string, SyneLin.Controls.PropertyGrid.IPropertyGridItem> propertyCollection;

        /// <summary>
        /// CDS and DesignSetID read from designSet on every access, so assigning DesignSet later
        /// changes both.
        /// </summary>
        public SolutionListItemVM(IConDesignItem solutionItem, byte[] picture, ConDesignSet designSet)
        {
            this.mySolutionItem = solutionItem;
            this.Picture = picture;
            this.DesignSet = designSet;
        }

        public ConDesignSet DesignSet { get; set; }
        public byte[] Picture { get; }

        #region Properties

        /// <summary>
        /// Built once and cached; each read returns a new list of the cached rows.
        /// </summary>
        public IEnumerable<SyneLin.Controls.PropertyGrid.IPropertyGridItem> PropertyCollection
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

        public string Name => this.mySolutionItem.Name;

        public Guid Id => this.mySolutionItem.ConDesignItemId;

        /// <summary>
        /// Walks DesignData, Typology, BearingMember and CssMetaData on every read.
        /// </summary>
        public CssClass CssClass => this.mySolutionItem.DesignData.Typology.BearingMember.CssMetaData.CssClass;

        public string CDS => this.DesignSet.Name;

        public Guid DesignSetID => this.DesignSet.Id;

        public string Company => "N/A";

        public ManufacturingTypes ConType => this.mySolutionItem.DesignData.Manufacture.ManufacturingType;

        public DateTime Date => default(DateTime);

        public string Owner => this.mySolutionItem.OwnerId;

        public string Region => "N/A";

        #endregion Properties

        /// <summary>
        /// Returns the wrapped item itself, so callers can reach members that this view model does
        /// not expose.
        /// </summary>
        public IConDesignItem GetItem()
        {
            return this.mySolutionItem;
        }

        #region Private stuff

        /// <summary>
        /// Both rows are text rows here, so Name is not editable through this grid; the Name row
        /// passes null where the ConType row passes its converter.
        /// </summary>
        private IDictionary<string, SyneLin.Controls.PropertyGrid.IPropertyGridItem> BuildProperties()
        {
            PGBuilder builder = new PGBuilder();
            builder.AddCategory("PROPS", Properties.Resources.Properties);

            builder.AddTextBlock("PROPS", "Name", Properties.Resources.Name, Properties.Resources.CDI_Name, null, this);

            builder.AddTextBlock("PROPS", "ConType", Properties.Resources.Connectors, Properties.Resources.CDI_Type, ManufacturingTypeToDisplayValueConverter.Instance, this);

            return builder.GetResult();
        }

        #endregion Private stuff
    }
}
