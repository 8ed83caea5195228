/*
 * Lets the user pick the design code for a project (EN, SIA or GFRP), or load a setup file,
 * through a context menu on a code button, and shows the chosen code as an image and label on that
 * button. On load, menu entries the project may not use are removed, and the project's code is
 * moved off any removed one. Each menu action writes CountryCode and XMLSetupElement on the
 * ProjectDataViewModel in DataContext. It then closes the menu through CloseCodeContextMenu, which
 * also redraws the button via SetFlag. CheckUserNationalCode decides which codes are allowed, both
 * when pruning the menu and when loading a file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;

namespace GALVENO.ConcServicePresentation
{
	using GALVENO.Concrete.ServicePoint.AddData;
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
	using CI.Geometry2D;
	using GALVENO.Services.Setup;
	using GALVENO.UI.Common;
	using GALVENO.UI.Concrete.ServicePoint.Properties;
	using GALVENO.UI.Services.Properties;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for CodeSettingControl.xaml
	/// </summary>
	public partial class CodeSettingControl : ObjectPresentationControl
	{
		#region fields
		//--------------------------------------------------------------------
		private Boolean contexCodeMenuOpened;
		#endregion
		//--------------------------------------------------------------------

		//--------------------------------------------------------------------
		public CodeSettingControl()
		{
			this.InitializeComponent();
			// Menu closes that happen without a menu item click, such as clicking elsewhere, also
			// reset the open flag and redraw the button.
			this.CodeButton.ContextMenu.Closed += this.ContextMenuCodeClosed;
		}


		private void SetFlag()
		{
			// The user-setup look takes precedence over the code look whenever a setup XML is
			// attached or the view model reports a loaded user setup.
			if (DataContext is ProjectDataViewModel datacont)
			{
				if (datacont.XMLSetupElement != null || datacont.UserLoadedSetup)
				{
					ImageSource userFlag = FlagUser();
					// FlagUser returns null for codes other than en, ch and GFRP. The button then
					// keeps its previous image while its text still changes.
					if (userFlag != null)
					{
						CodeButtonImage.Source = userFlag;
					}
					// For GFRP, FlagUser has already set the text to GFRP. This line replaces it,
					// so the user-setup label is what is shown.
					CodeButtonText.Content = UI.Services.Properties.Resources.UserSetup;
				}
				else
				{
					if (datacont.CountryCode == CountryCode.ch)
					{
						CodeButtonImage.Source = FlagCH();
						CodeButtonText.Content = "SIA";
					}
					else if (datacont.CountryCode == CountryCode.GFRP)
					{
						CodeButtonImage.Source = FlagGFRP();
						CodeButtonText.Content = "GFRP";
					}
					else
					{
						// Any code other than ch and GFRP, en included, shows the EU image with
						// the EN label.
						CodeButtonImage.Source = FlagES();
						CodeButtonText.Content = "EN";
					}
				}
			}
		}

		/// <summary>
		/// Picks the user-setup image from the current CountryCode.
		/// </summary>
		private ImageSource FlagUser()
		{
			if ((DataContext as ProjectDataViewModel).CountryCode == CountryCode.en)
			{
				return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/UserSetupEN.png", UriKind.Relative));
			}
			if ((DataContext as ProjectDataViewModel).CountryCode == CountryCode.ch)
			{
				return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/UserSetupSwiss.png", UriKind.Relative));
			}
			if ((DataContext as ProjectDataViewModel).CountryCode == CountryCode.GFRP)
			{
				CodeButtonText.Content = "GFRP";
				return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/GFRP.png", UriKind.Relative));
			}
			return null;
		}

		private ImageSource FlagES()
		{
			return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/EUflag.jpg", UriKind.Relative));
		}

		private BitmapImage FlagCH()
		{
			return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/swissFlag.png", UriKind.Relative));
		}

		/// <summary>
		/// Besides returning the image, sets the button text to GFRP.
		/// </summary>
		private ImageSource FlagGFRP()
		{
			CodeButtonText.Content = "GFRP";
			return new BitmapImage(new Uri("/GALVENO.ServicesPresentation;component/Images/GFRP.png", UriKind.Relative));
		}

		private void ObjectPresentationControl_Loaded(Object sender, RoutedEventArgs e)
		{
			// The button is drawn from the code as it stands before the adjustments below, and
			// those adjustments do not redraw it.
			this.SetFlag();

			ProjectDataViewModel pdVM = this.DataContext as ProjectDataViewModel;

			ItemCollection codeSelectItems = this.CodeButton.ContextMenu.Items;
			// Records whether EN stays in the menu, so a project moved off SIA or GFRP falls back
			// to EN when possible.
			bool usersettingEN = true;
			// These checks run with showMessage false, so pruning the menu never shows a message
			// box. With EnableCountryCode off, every code other than the current one fails and its
			// entry is removed.
			if(!this.CheckUserNationalCode(CountryCode.en, false))
			{
				codeSelectItems.Remove(this.CodeENStandard);
				// A project on en is moved to ch. The ch check below may move it again.
				pdVM.CountryCode = pdVM.CountryCode == CountryCode.en ? CountryCode.ch : pdVM.CountryCode;
				usersettingEN = false;
			}
			if (!this.CheckUserNationalCode(CountryCode.ch, false))
			{
				codeSelectItems.Remove(this.CodeSIA);
				if (pdVM.CountryCode == CountryCode.ch)
				{
					// Example: EN and SIA both fail while the project is on en. The first step
					// moves it to ch, and this step moves it to GFRP because usersettingEN is
					// false.
					pdVM.CountryCode = (usersettingEN ? CountryCode.en : CountryCode.GFRP);
				}
			}
			if (!this.CheckUserNationalCode(CountryCode.GFRP, false))
			{
				codeSelectItems.Remove(this.CodeGFRP);

				if (pdVM.CountryCode == CountryCode.GFRP)
				{
					pdVM.CountryCode = (usersettingEN ? CountryCode.en : CountryCode.ch);
				}
			}
		}

		// button for changing code - standard, use own setup or SIA
		private void CodeButtonClick(Object sender, RoutedEventArgs e)
		{

			// The flag stops a second click from reopening an already open menu.
			// CloseCodeContextMenu clears it.
			if (this.CodeButton.ContextMenu != null && !this.contexCodeMenuOpened)
			{
				// Placement is set both on the menu and on the button through ContextMenuService,
				// so the menu opens directly below the button.
				this.CodeButton.ContextMenu.PlacementTarget = this.CodeButton;
				this.CodeButton.ContextMenu.Placement = PlacementMode.Bottom;
				ContextMenuService.SetPlacement(this.CodeButton, PlacementMode.Bottom);
				this.CodeButton.ContextMenu.IsOpen = true;
				this.contexCodeMenuOpened = true;
			}
		}

		private void ContextMenuCodeClosed(Object sender, RoutedEventArgs e)
		{
			this.CloseCodeContextMenu(e);
		}


		private void CodeENStandardClick(Object sender, RoutedEventArgs e)
		{
			// change setup
			(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.en;

			// Choosing standard EN resets an EC2 project's annex to the EU recommended one and
			// drops any loaded setup XML.
			this.SetAnnexCode(NationalAnnexCode.EU_recommended);
			(this.DataContext as ProjectDataViewModel).XMLSetupElement = null;
			this.CloseCodeContextMenu(e);
		}

		// user defined setup
		private void CodeUserClick(Object sender, RoutedEventArgs e)
		{
			// When no path comes back, only the menu is closed.
			string filePath = FileDialogHelper.OpenFile(UI.Concrete.ServicePoint.Properties.Resources.XmlFilter, UI.Concrete.ServicePoint.Properties.Resources.LoadConcreteSetup);

			if (filePath != null)
			{
				XElement setupFromFile;
				try
				{
					// DTDs are prohibited and no resolver is set, so external resources are not
					// fetched. A malformed file or one with a DTD raises XmlException, which
					// closes the menu and leaves the project unchanged.
					using (XmlReader reader = XmlReader.Create(filePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
					{
						setupFromFile = XElement.Load(reader);
					}
				}
				catch (XmlException)
				{
					this.CloseCodeContextMenu(e);
					return;
				}

				// The root's child element decides the code, checked in the order
				// CalculationSetupEc, CalculationSetupSIA, CalculationSetupGFRP. A file with none
				// of them changes nothing.
				XElement element = setupFromFile.Element("CalculationSetupEc");
				if (element != null)
				{
					// With showMessage true, a disallowed code shows a warning and the file is
					// ignored.
					if (this.CheckUserNationalCode(CountryCode.en, true))
					{
						// change setup
						(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.en;
						(this.DataContext as ProjectDataViewModel).XMLSetupElement = null;

						// The project is switched to standard EN first. The file is attached only
						// if its annex passes CheckLoadedSetup, so a rejected annex leaves the
						// project on EN with no user setup.
						XElement elementNad = element.Element("Nad");
						if (elementNad != null)
						{
							XAttribute xml = elementNad.Attribute("AnnexCode");

							// An AnnexCode attribute that is missing or does not parse as a
							// NationalAnnexCode leaves the project on standard EN without the
							// file.
							if (xml != null && Enum.TryParse(xml.Value, out NationalAnnexCode annexCodeValue))
							{
								if (CheckLoadedSetup(annexCodeValue))
								{
									(this.DataContext as ProjectDataViewModel).XMLSetupElement = setupFromFile;
									this.SetFlag();
								}
							}
						}
						else
						{
							// A file with no Nad element is taken with the EU recommended annex.
							this.SetAnnexCode(NationalAnnexCode.EU_recommended);
							(this.DataContext as ProjectDataViewModel).XMLSetupElement = setupFromFile;
							this.SetFlag();
						}
					}
				}
				else
				{
					element = setupFromFile.Element("CalculationSetupSIA");
					if (element != null)
					{
						if (this.CheckUserNationalCode(CountryCode.ch, true))
						{
							// change setup
							(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.ch;
							(this.DataContext as ProjectDataViewModel).XMLSetupElement = setupFromFile;
							this.SetFlag();
						}
					}
					else
					{
						element = setupFromFile.Element("CalculationSetupGFRP");
						if (element != null)
						{
							if (this.CheckUserNationalCode(CountryCode.GFRP, true))
							{
								// change setup
								(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.GFRP;
								(this.DataContext as ProjectDataViewModel).XMLSetupElement = setupFromFile;
								this.SetFlag();
							}
						}
					}
				}
			}

			this.CloseCodeContextMenu(e);
		}

		/// <summary>
		/// Checks if the national code in const is conflict with national codes which are user available. 
		/// When the national code is not available the message is displayed when is needed.
		/// </summary>
		private bool CheckUserNationalCode(CountryCode code, bool showMessage)
		{
			// When code changes are disabled, only the project's current code gets past this
			// check. The per-code visibility flags are tested after it.
			if (!(this.DataContext as ProjectDataViewModel).EnableCountryCode && (this.DataContext as ProjectDataViewModel).CountryCode != code)
			{
				if (showMessage)
				{
					MessageBoxResult messResult = MessageBoxResult.No;
					messResult = MessageBox.Show(UI.Concrete.ServicePoint.Properties.Resources.UserSetupNoAvailbleChangeCode, UI.Services.Properties.Resources.UserSetup,
						MessageBoxButton.OK, MessageBoxImage.Warning, messResult);
				}
				return false;
			}

			// Visibility flags on the view model block individual codes. Each failing check shows
			// the protection warning only when showMessage is true.
			if (code == CountryCode.en && !(this.DataContext as ProjectDataViewModel).VisibleENCode)
			{
				if (showMessage)
				{
					MessageBoxResult messResult = MessageBoxResult.No;
					messResult = MessageBox.Show(UI.Concrete.ServicePoint.Properties.Resources.UserSetupProtectionError, UI.Services.Properties.Resources.UserSetup,
						MessageBoxButton.OK, MessageBoxImage.Warning, messResult);
				}
				return false;
			}

			if (code == CountryCode.ch && !(this.DataContext as ProjectDataViewModel).VisibleSIACode)
			{
				if (showMessage)
				{
					MessageBoxResult messResult = MessageBoxResult.No;
					messResult = MessageBox.Show(UI.Concrete.ServicePoint.Properties.Resources.UserSetupProtectionError, UI.Services.Properties.Resources.UserSetup,
						MessageBoxButton.OK, MessageBoxImage.Warning, messResult);
				}
				return false;
			}

			if (code == CountryCode.GFRP && !(this.DataContext as ProjectDataViewModel).VisibleGFRPCode)
			{
				if (showMessage)
				{
					MessageBoxResult messResult = MessageBoxResult.No;
					messResult = MessageBox.Show(UI.Concrete.ServicePoint.Properties.Resources.UserSetupProtectionError, UI.Services.Properties.Resources.UserSetup,
						MessageBoxButton.OK, MessageBoxImage.Warning, messResult);
				}
				return false;
			}
			// Codes other than en, ch and GFRP pass whenever the first check passes.
			return true;
		}

		private void CodeSIAClick(Object sender, RoutedEventArgs e)
		{
			// change setup

			(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.ch;
			(this.DataContext as ProjectDataViewModel).XMLSetupElement = null;
			this.CloseCodeContextMenu(e);
		}

		private void CodeGFRPClick(Object sender, RoutedEventArgs e)
		{
			(this.DataContext as ProjectDataViewModel).CountryCode = CountryCode.GFRP;
			(this.DataContext as ProjectDataViewModel).XMLSetupElement = null;
			this.CloseCodeContextMenu(e);
		}

		private Boolean CheckLoadedSetup(NationalAnnexCode nad)
		{
			// When the annex button is hidden, the file's annex is ignored and EU recommended is
			// used, which is in the accepted list.
			if (!(this.DataContext as ProjectDataViewModel).ProjectDataConcreteVM.GetNAButtonVisible())
			{
				nad = NationalAnnexCode.EU_recommended;
			}

			// Example: a file with UK_NA and a visible annex button sets UK_NA and returns true.
			// An annex outside the list is still set on the project but returns false, so the
			// caller does not attach the file.
			switch (nad)
			{
				case NationalAnnexCode.EU_recommended:
				case NationalAnnexCode.AT_aktuell:
				case NationalAnnexCode.BE_NA:
				case NationalAnnexCode.BG_NA:
				case NationalAnnexCode.HR_NA:
				case NationalAnnexCode.CZ_aktualni:
				case NationalAnnexCode.UK_NA:
				case NationalAnnexCode.SI_SIST:
				case NationalAnnexCode.ES_standard:
					this.SetAnnexCode(nad);
					break;
				default:
					this.SetAnnexCode(nad);
					return false;
			}

			return true;
		}

		private void SetAnnexCode(NationalAnnexCode annexCode)
		{
			// Only EC2 concrete view models carry an annex code. For any other view model the call
			// does nothing.
			if ((this.DataContext as ProjectDataViewModel).ProjectDataConcreteVM is ProjectDataConcreteEC2ViewModel)
			{
				((this.DataContext as ProjectDataViewModel).ProjectDataConcreteVM as ProjectDataConcreteEC2ViewModel).AnnexCode = annexCode;
			}
		}

		private void CloseCodeContextMenu(RoutedEventArgs e)
		{
			// Marking the event handled stops it from bubbling further. Resetting the flag lets
			// the next button click open the menu again, and SetFlag redraws the button for the
			// new code.
			e.Handled = true;
			this.CodeButton.ContextMenu.IsOpen = false;
			this.contexCodeMenuOpened = false;
			SetFlag();
		}

		//--------------------------------------------------------------------
	}
}
