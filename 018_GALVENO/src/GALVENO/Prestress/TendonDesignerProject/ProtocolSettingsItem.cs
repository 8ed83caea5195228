using CI.DataModel;
using GALVENO.UI.Services.Prestress.Protocol;
using System;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Protocol settings item
	/// </summary>
	[Obsolete("Use ProtocolSolutionManager")]
	internal class ProtocolSettingsItem : PersistentBase, IProtocolSettingsItem
	{
		/// <summary>
		/// Result explanation
		/// </summary>
		private bool? resultExplanation;

		/// <summary>
		/// Result nonconformity
		/// </summary>
		private bool? resultNonconformity;

		/// <summary>
		/// Picture height
		/// </summary>
		private int pictureHeight;

		/// <summary>
		/// Picture width
		/// </summary>
		private int pictureWidth;

		/// <summary>
		/// Picture list
		/// </summary>
		private IList<IProtocolSettingsItemPicture> pictureList;

		/// <summary>
		/// Table list
		/// </summary>
		private IList<IProtocolSettingsItemTable> tableList;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProtocolSettingsItem" /> class.
		/// </summary>
		public ProtocolSettingsItem()
		{
			// Default picture size of 500 by 350, inside the 100 to 650 limits.
			this.PictureHeight = 350;
			this.PictureWidth = 500;

			// Both lists start empty, so ResultPictures and ResultTables are false until items are
			// added.
			this.PictureList = new List<IProtocolSettingsItemPicture>();
			this.tableList = new List<IProtocolSettingsItemTable>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProtocolSettingsItem" /> class.
		/// </summary>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		public ProtocolSettingsItem(int width, int height)
		{
			// Width and height are stored as given; the constructor does not clamp them to the
			// limits.
			this.PictureHeight = height;
			this.PictureWidth = width;

			this.PictureList = new List<IProtocolSettingsItemPicture>();
			this.tableList = new List<IProtocolSettingsItemTable>();
		}

		/// <summary>
		/// Gets or sets result explanation
		/// </summary>
		public bool? ResultExplanation
		{
			get
			{
				return this.resultExplanation;
			}

			set
			{
				if (this.resultExplanation != value)
				{
					this.resultExplanation = value;
					this.Modify();
				}
			}
		}

		/// <summary>
		/// Gets or sets result nonconformity
		/// </summary>
		public bool? ResultNonconformity
		{
			get
			{
				return this.resultNonconformity;
			}

			set
			{
				if (this.resultNonconformity != value)
				{
					this.resultNonconformity = value;
					this.Modify();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether there are result pictures
		/// </summary>
		public bool ResultPictures
		{
			get
			{
				return this.PictureList != null && this.PictureList.Any();
			}
		}

		/// <summary>
		/// Gets a value indicating whether there are result tables
		/// </summary>
		public bool ResultTables
		{
			get
			{
				return this.tableList != null && this.tableList.Any();
			}
		}

		/// <summary>
		/// Gets or sets PictureHeight
		/// </summary>
		[LimitingValues(100, 650)]
		public int PictureHeight
		{
			get
			{
				return this.pictureHeight;
			}

			set
			{
				if (this.pictureHeight != value)
				{
					this.pictureHeight = value;
					this.Modify();
				}
			}
		}

		/// <summary>
		/// Gets or sets PictureWidth
		/// </summary>
		[LimitingValues(100, 650)]
		public int PictureWidth
		{
			get
			{
				return this.pictureWidth;
			}

			set
			{
				if (this.pictureWidth != value)
				{
					this.pictureWidth = value;
					this.Modify();
				}
			}
		}

		/// <summary>
		/// Gets or sets pictures
		/// </summary>
		public IList<IProtocolSettingsItemPicture> PictureList
		{
			get
			{
				return this.pictureList;
			}

			set
			{
				// Replacing a list does not call Modify, unlike the scalar setters.
				if (this.pictureList != value)
				{
					this.pictureList = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets tables
		/// </summary>
		public IList<IProtocolSettingsItemTable> TableList
		{
			get
			{
				return this.tableList;
			}

			set
			{
				if (this.tableList != value)
				{
					this.tableList = value;
				}
			}
		}

		/// <summary>
		/// Add picture
		/// </summary>
		/// <param name="name">name of picture</param>
		/// <param name="type">type of picture presenter</param>
		/// <param name="print">print</param>
		public void AddPicture(string name, object type, bool print = true)
		{
			// type must be a TendonDesignerScene2DPresenters value; any other type throws an
			// invalid cast.
			this.PictureList.Add(new ProtocolSettingsItemPicture(print, name, (TendonDesignerScene2DPresenters)(type)));
		}

		/// <summary>
		/// Add table
		/// </summary>
		/// <param name="name">name of table</param>
		/// <param name="type">type of table</param>
		/// <param name="print">print</param>
		public void AddTable(string name, object type, bool print)
		{
			// type must be a TendonDesignerTableTypes value, otherwise the cast throws.
			this.tableList.Add(new ProtocolSettingsItemTable(print, name, (TendonDesignerTableTypes)type));
		}

		/// <summary>
		/// Deep copying of protocol settings item
		/// </summary>
		/// <returns>The copy of object.</returns>
		public override object Clone()
		{
			// The base copy shares the lists, so each one is replaced by its own copy; the table
			// list is copied only when it is not null.
			var clone = base.Clone();

			(clone as ProtocolSettingsItem).PictureList = this.PictureList.Clone<IProtocolSettingsItemPicture>();

			if (this.TableList != null)
			{
				(clone as ProtocolSettingsItem).TableList = this.TableList.Clone<IProtocolSettingsItemTable>();
			}

			return clone as ProtocolSettingsItem;
		}
	}
}
