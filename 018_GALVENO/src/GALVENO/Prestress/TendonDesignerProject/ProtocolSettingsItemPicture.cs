/*
 * Stores the print setting for one protocol picture: whether it is printed, its display name, and
 * the presenter type that identifies it in a picture list. Only a change to PrintPicture calls
 * Modify; name and presenter type changes are stored without marking the object modified.
 */
using System;
using CI.DataModel;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.Protocol;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Pc +/- predstavuje nastavenie nvhu tlaciarne pre jeden obrazok
	/// </summary>
	[Obsolete]
	class ProtocolSettingsItemPicture : PersistentBase, IProtocolSettingsItemPicture
	{
		#region Fields

		private bool printPicture;
		private string pictureName;
		private Object presenterType;

		#endregion Fields

		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public ProtocolSettingsItemPicture()
		{
			PrintPicture = true;
			PictureName = string.Empty;
			PresenterType = TendonDesignerScene2DPresenters.NoResult;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ProtocolSettingsItemPicture(bool print, string name, TendonDesignerScene2DPresenters type)
		{
			// Writes the fields directly, so creating a picture with values does not call Modify.
			// The parameterless constructor does call it, because setting PrintPicture to true
			// changes it from the default false.
			printPicture = print;
			pictureName = name;
			presenterType = type;
		}

		#endregion Ctors

		#region Properties

		/// <summary>
		/// Obrazok sa vytlaci do protokolu
		/// </summary>
		public bool PrintPicture
		{
			get { return printPicture; }
			set
			{
				if (printPicture != value)
				{
					printPicture = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Description
		/// </summary>
		public string PictureName
		{
			get { return pictureName; }
			set
			{
				if (pictureName != value)
				{
					pictureName = value;
				}
			}
		}

		/// <summary>
		/// Object PresenterType
		/// </summary>
		public Object PresenterType
		{
			get { return presenterType; }
			set
			{
				// PresenterType is typed as object, so this is a reference comparison. A newly
				// boxed enum is a new reference, so an equal enum value is still reassigned.
				if (presenterType != value)
				{
					presenterType = value;
				}
			}
		}

		#endregion Properties
	}
}
