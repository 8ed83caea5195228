using App.Licensing.Properties;
using PrideZa.Common.Proxy;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Licensing
{
  /// <summary>
  /// ViewModel
  /// </summary>
  public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
  {
    /// <summary>
    /// Properties validated by <see cref="ValidProperties"/>
    /// </summary>
    private static readonly string[] ValidatedProperties = new[]
    {
      nameof(UserName), nameof(AuthPasswordControl)
    };

    private IIdeaProxyConfigurationStorage proxyConfigurationStorage;

    /// <summary>
    /// Indicates whether the embedded control is in read-only or read-write mode.
    /// </summary>
    private readonly EmbeddedOperationMode embeddedOperationMode;

    /// <summary>
    /// Stores values used for authentication/signing into Licensing Server
    /// </summary>
    private readonly IAuthenticationService authentication;

    /// <summary>
    /// Stores user credentials
    /// </summary>
    private readonly IAuthenticationStorage authUserCredentials;

    /// <summary>
    /// Stores requested features and configures that based on user settings
    /// </summary>
    private readonly IRequestedFeaturesConfigurator requestedFeaturesConfigurator;

    /// <summary>
    /// Access to data of users signed-in to the computer
    /// </summary>
    private readonly IAuthenticationInformationProvider authenticationInformationProvider;

    /// <summary>
    /// Reservation logic
    /// </summary>
    private readonly ISeatReservationService seatReservationService;

    /// <summary>
    /// Retrieves availability information about the selected feature
    /// </summary>
    private readonly ISeatStatusProvider seatStatusProvider;

    /// <summary>
    /// The configuration storage
    /// </summary>
    private IConfigurationStorage configurationStorage;

    /// <summary>
    /// Seat settings model
    /// </summary>
    private ISeatSettings settings;

    private Visibility isSignedIn;

    private Visibility isSignedOut;

    private string authControlErr;

    private string serverControlErr;

    private string serverCredentialErr;

    /// <summary>
    /// Storing Submit button state
    /// </summary>
    private bool submitIsEnabled;

    /// <summary>
    /// Reservation of the seat, disposed when the seat is released
    /// </summary>
    private IDisposable cancellationToken;

    /// <summary>
    /// Indicates whether the resources were already disposed
    /// </summary>
    private bool disposedValue;

    /// <summary>
    /// Used for checking the visibility of actions
    /// </summary>
    private bool isSigendIn;

    /// <summary>
    /// Indicates if reserve-release actions are visible.
    /// </summary>
    private bool isAuthorized;

    private IIdeaLogger logger = IdeaLoggerFactory.CreateLogger(typeof(LicenseViewModel), LoggerCreationOptions.ToFile);

    /// <summary>
    /// LicenseViewModel constructor
    /// </summary>
    public LicenseViewModel(
        IAuthenticationService authentication,
        IAuthenticationStorage authCredentials,
        IConfigurationStorage configurationStorage,
        IIdeaProxyConfigurationStorage proxyConfigurationStorage,
        LicenseRunMode embeddedMode,
        IRequestedFeaturesConfigurator requestedFeaturesConfigurator,
        IAuthenticationInformationProvider authenticationInformationProvider,
        ISeatStatusProvider seatStatusProvider,
        ISeatReservationService seatReservationService,
        ISeatSettings settings)
    {
      this.proxyConfigurationStorage = proxyConfigurationStorage;

      // Use embedded operation mode based on launch mode
      this.embeddedOperationMode = embeddedMode != default(LicenseRunMode)
          ? EmbeddedOperationMode.ReadWrite
          : EmbeddedOperationMode.ReadOnly;

      this.authentication = authentication;
      this.authUserCredentials = authCredentials;
      this.configurationStorage = configurationStorage;
      this.requestedFeaturesConfigurator = requestedFeaturesConfigurator;
      this.authenticationInformationProvider = authenticationInformationProvider;
      this.seatStatusProvider = seatStatusProvider;
      this.seatReservationService = seatReservationService;
      this.settings = settings;

      // assign the command properties
      this.AuthPasswordChangedCommand = new DelegateCommand<object>(this.AuthPasswordChangedCommand_Executed);
      this.ReserveSeatCommand = new DelegateCommand<object>(this.ReserveSeatCommand_Executed);
      this.ReleaseSeatCommand = new DelegateCommand<object>(this.ReleaseSeatCommand_Executed);
      this.SignInCommand = new DelegateCommand<object>(this.SignInCommand_Executed);
      this.SignOutCommand = new DelegateCommand<object>(this.SignOutCommand_Executed);
      this.HyperLinkCommand = new DelegateCommand<object>(this.HyperLinkCommand_Executed);

      var proxyConfiguration = proxyConfigurationStorage.GetIdeaProxyConfigurationOptions();
      var configOptionsV2 = configurationStorage.ReadConfigOptions();
      if (configOptionsV2 != null)
      {
        // Writing the settings field directly skips the KeepSeatReserved setter. No change
        // notification is raised and no save is started while the dialog is being built.
        this.settings.IsReadOnly = configOptionsV2.KeepSeatReserved;
      }

      if (proxyConfiguration != null)
      {
        this.UseProxy = proxyConfiguration.UseProxy;
        this.ProxyUrl = proxyConfiguration.Host;
        this.ProxyPort = proxyConfiguration.Port.ToString();
        this.ProxyUsername = proxyConfiguration.Username;
        this.ProxyPassword = proxyConfiguration.Password;
      }

      WindowsCredentialManagerUserCredentials userInfo = authCredentials.UserInfo;
      if (userInfo != null)
      {
        // Report a missing saved password
        this.authControlErr = userInfo.LicensingPassword != null && userInfo.LicensingPassword != string.Empty
          ? string.Empty
          : Resources.PasswordIsEmpty;
      }
    }

    #region Setter & Getter properties

    /// <summary>
    /// RESERVE/RELEASE
    /// Control variables
    /// </summary>
    public bool MoreVisibleModeReserveRelease
    {
      get => this.isAuthorized;

      set
      {
        this.isAuthorized = value;
        this.OnPropertyChanged(nameof(MoreVisibleModeReserveRelease));
      }
    }

    /// <summary>
    /// EMBEDDED MODE
    /// Control variables
    /// </summary>
    public bool MoreVisibleModeSignInOut
    {
      get => this.isSigendIn;
      set
      {
        // In read-only mode assignments are ignored and the flag keeps its initial value of false.
        if (this.embeddedOperationMode == EmbeddedOperationMode.ReadWrite)
        {
          this.isSigendIn = value;
          this.OnPropertyChanged(nameof(MoreVisibleModeSignInOut));
        }
      }
    }

    /// <summary>
    /// Gets or sets the Submit button state
    /// </summary>
    public bool SubmitIsEnabled
    {
      get => this.submitIsEnabled;
      set
      {
        this.logger.LogDebug(string.Format("Setting SubmitIsEnabled to {0}", value));
        this.submitIsEnabled = value;
        this.OnPropertyChanged(nameof(SubmitIsEnabled));
      }
    }

    /// <summary>
    /// Gets or sets the server credential error.
    /// </summary>
    /// <value>
    /// The server credential error.
    /// </value>
    public string ServerCredentialsError
    {
      get
      {
        return this.serverCredentialErr;
      }

      set
      {
        this.logger.LogDebug("Setting ServerCredentialsError to " + value + ")");
        if (serverCredentialErr != value)
        {
          serverCredentialErr = value;
          this.OnPropertyChanged(nameof(ServerCredentialsError));
        }
      }
    }

    /// <summary>
    /// Gets or sets the authentication password control error.
    /// </summary>
    /// <value>
    /// The authentication password control error.
    /// </value>
    public string AuthPasswordControlError
    {
      get
      {
        return this.authControlErr;
      }

      set
      {
        this.logger.LogDebug("Setting AuthPasswordControlError to " + value + ")");
        if (authControlErr != value)
        {
          authControlErr = value;
          this.OnPropertyChanged(nameof(AuthPasswordControlError));
        }
      }
    }

    /// <summary>
    /// Gets or sets the feature control error.
    /// </summary>
    /// <value>
    /// The feature control error.
    /// </value>
    public string FeatureControlError
    {
      get
      {
        return this.serverControlErr;
      }

      set
      {
        if (serverControlErr != value)
        {
          serverControlErr = value;
          this.OnPropertyChanged(nameof(FeatureControlError));
        }
      }
    }

    /// <summary>
    /// Gets or sets the visibility state of the Sign-out button.
    /// </summary>
    /// <value>
    /// The is signed out.
    /// </value>
    public Visibility IsSignedOut
    {
      get
      {
        return this.isSignedOut;
      }

      set
      {
        if (this.isSignedOut != value)
        {
          this.isSignedOut = value;
          this.OnPropertyChanged(nameof(IsSignedOut));
        }
      }
    }

    /// <summary>
    /// Gets or sets the visibility state of the Sign-in button.
    /// </summary>
    /// <value>
    /// The is signed in.
    /// </value>
    public Visibility IsSignedIn
    {
      get
      {
        return this.isSignedIn;
      }

      set
      {
        if (this.isSignedIn != value)
        {
          this.isSignedIn = value;
          this.OnPropertyChanged(nameof(IsSignedIn));
        }
      }
    }

    /// <summary>
    /// Gets or sets the User name.
    /// </summary>
    /// <value>
    /// The user name.
    /// </value>
    public string UserName
    {
      get
      {
        return this.settings.UserName;
      }

      set
      {
        this.logger.LogDebug("Setting UserName to " + value + ")");
        if (this.settings.UserName != value)
        {
          // The value must not be null because Trim is called on it. The stored value is trimmed,
          // so " bob " is kept as "bob". The comparison above uses the untrimmed value, so setting
          // " bob " again raises the notification again.
          this.settings.UserName = value.Trim();
          this.OnPropertyChanged(nameof(UserName));
        }
      }
    }

    /// <summary>
    /// Gets or sets the authentication password control.
    /// </summary>
    /// <value>
    /// The authentication password control.
    /// </value>
    public string AuthPasswordControl
    {
      get
      {
        // The password text is kept in settings.HostName. Reads and writes of this property go
        // through that member.
        return this.settings.HostName;
      }

      set
      {
        this.logger.LogDebug("Setting AuthPasswordControl)");
        if (this.settings.HostName != value)
        {
          this.settings.HostName = value;
          this.OnPropertyChanged(nameof(AuthPasswordControl));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [remember username].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [remember username]; otherwise, <c>false</c>.
    /// </value>
    public bool RememberUsername
    {
      get
      {
        // The remember-username flag is backed by settings.IsTrial.
        return this.settings.IsTrial;
      }

      set
      {
        this.logger.LogDebug(string.Format("Setting RememberUsername to {0}", value));
        if (this.settings.IsTrial != value)
        {
          this.settings.IsTrial = value;
          OnPropertyChanged(nameof(RememberUsername));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [remember password].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [remember password]; otherwise, <c>false</c>.
    /// </value>
    public bool RememberPassword
    {
      get
      {
        // The remember-password flag is backed by settings.IsHidden.
        return this.settings.IsHidden;
      }

      set
      {
        this.logger.LogDebug(string.Format("Setting RememberPassword to {0}", value));
        if (this.settings.IsHidden != value)
        {
          this.settings.IsHidden = value;
          OnPropertyChanged(nameof(RememberPassword));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to keep the seat reserved after app termination
    /// </summary>
    public bool KeepSeatReserved
    {
      get
      {
        return this.settings.IsReadOnly;
      }

      set
      {
        this.logger.LogDebug(string.Format("Setting KeepSeatReserved to {0}", value));
        if (this.settings.IsReadOnly != value)
        {
          this.settings.IsReadOnly = value;
          this.OnPropertyChanged(nameof(KeepSeatReserved));

          // save asynchronously
          Task<IConfigurationOptionsV2> configOptions = Task.Run(() => this.RefreshFeaturesAsync());
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use proxy server].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [use proxy server]; otherwise, <c>false</c>.
    /// </value>
    public bool UseProxy
    {
      // The proxy values are backed by unrelated-looking ISeatSettings members. This setter raises
      // no change notification.
      get => settings.IsOffline;
      set => settings.IsOffline = value;
    }

    /// <summary>
    /// Gets or sets the proxy URL.
    /// </summary>
    /// <value>
    /// The proxy URL.
    /// </value>
    public string ProxyUrl
    {
      get => settings.SeatId;
      set
      {
        settings.SeatId = value;
        this.OnPropertyChanged(nameof(ProxyUrl));
      }
    }

    /// <summary>
    /// Gets or sets the proxy port.
    /// </summary>
    /// <value>
    /// The proxy port.
    /// </value>
    public string ProxyPort
    {
      get => settings.LicenseKey;
      set
      {
        settings.LicenseKey = value;
        this.OnPropertyChanged(nameof(ProxyPort));
      }
    }

    /// <summary>
    /// Gets or sets the proxy username.
    /// </summary>
    /// <value>
    /// The proxy username.
    /// </value>
    public string ProxyUsername
    {
      get => settings.ProductName;
      set
      {
        settings.ProductName = value;
        this.OnPropertyChanged(nameof(ProxyUsername));
      }
    }

    /// <summary>
    /// Gets or sets the proxy password.
    /// </summary>
    /// <value>
    /// The proxy password.
    /// </value>
    public string ProxyPassword
    {
      get => settings.Edition;
      set
      {
        settings.Edition = value;
        this.OnPropertyChanged(nameof(ProxyPassword));
      }
    }

    /// <summary>
    /// Gets or sets the requested features
    /// </summary>
    public ObservableCollection<IRequestedFeature> Features
    {
      get => settings.RequestedFeatures;
      set
      {
        settings.RequestedFeatures = value;
        this.OnPropertyChanged(nameof(Features));
      }
    }

    #endregion

    #region Commands

    /// <summary>
    /// Gets or sets the hyper link command
    /// </summary>
    public DelegateCommand<object> HyperLinkCommand { get; set; }

    /// <summary>
    /// Gets or sets the password changed command
    /// </summary>
    public DelegateCommand<object> AuthPasswordChangedCommand { get; set; }

    /// <summary>
    /// Gets or sets the reserve seat command.
    /// </summary>
    public DelegateCommand<object> ReserveSeatCommand { get; set; }

    /// <summary>
    /// Gets or sets the release seat command.
    /// </summary>
    public DelegateCommand<object> ReleaseSeatCommand { get; set; }

    /// <summary>
    /// Gets or sets the sign in command.
    /// </summary>
    public DelegateCommand<object> SignInCommand { get; set; }

    /// <summary>
    /// Gets or sets the sign out command.
    /// </summary>
    public DelegateCommand<object> SignOutCommand { get; set; }
    #endregion

    #region Events

    /// <summary>
    /// Updates the UI bound properties and the requested features after the user has signed in.
    /// </summary>
    /// <param name="forceUpdate"> A value passed to the requested features configurator. </param>
    /// <param name="window"> The license window whose controls are updated, if any. </param>
    public async void SignIn(bool forceUpdate, DataRecord window = null)
    {
      ISeatStatus seatStatus;

      this.FeatureControlError = string.Empty;
      this.logger.LogInformation("Sign in - updating controls");
      // Reserving checks settings.IsLicensed, so it must be set before any reservation can go
      // through.
      this.settings.IsLicensed = true;

      // Change visibility of buttons
      this.IsSignedIn = Visibility.Hidden;
      this.IsSignedOut = Visibility.Visible;
      this.MoreVisibleModeReserveRelease = true;
      this.MoreVisibleModeSignInOut = false;

      if (this.authenticationInformationProvider.GetAuthenticationInformation() != null)
      {
        // GetAuthenticationInformation is called twice. The null check and the e-mail read hit the
        // provider separately.
        this.settings.UserName = this.authenticationInformationProvider.GetAuthenticationInformation().Email;
        this.RememberUsername = true;
      }

      WindowsCredentialManagerUserCredentials userInfo = this.authUserCredentials.UserInfo;
      if (userInfo != null)
      {
        // Re-populate saved password
        this.AuthPasswordControl = (userInfo.Email != null && userInfo.LicensingPassword != null) || userInfo.LicensingPassword != string.Empty
          ? userInfo.LicensingPassword
          : string.Empty;
        // Remember-password is true only when a saved e-mail exists and the restored password is
        // non-empty.
        this.RememberPassword = userInfo.Email != null && this.AuthPasswordControl != null && this.AuthPasswordControl != string.Empty;
      }

      if (window != null)
      {
        if (this.RememberPassword)
        {
          // The PasswordBox is filled only when the password is remembered. Otherwise it keeps
          // whatever the user typed.
          window.PasswordBox.Password = this.AuthPasswordControl;
        }

        window.StatusTextBlock.Text = Resources.SignedIn;
        window.SignInOutButton.Content = Resources.SignOut;
        window.SignInOutButton.ToolTip = Resources.SignOutToolTip;
        window.SignInOutButton.Command = this.SignOutCommand;
        window.FeatureComboBox.Items.Refresh();
        window.InfoLabel.Height = 1d;
        window.CredentialsGrid.IsEnabled = false;

        // Change grid height
        if (this.embeddedOperationMode == EmbeddedOperationMode.ReadOnly)
        {
          // Read-only mode hides the download row and shrinks the window to 350 units.
          window.GridDownload.Height = new GridLength(0d);
          window.Height = 350d;
        }
      }

      this.logger.LogInformation(string.Format("Signed in, remember username: {0}, remember password: {1}, user: {2}", this.RememberUsername, this.RememberPassword, this.settings.UserName));
      // The seat status is read before the features load, and it decides which features count as
      // available.
      seatStatus = this.seatStatusProvider.GetSeatStatus(this.embeddedOperationMode);
      this.logger.LogDebug("Loading requested features");

      try
      {
        Dictionary<FeatureId, IRequestedFeature> features = await this.requestedFeaturesConfigurator.GetRequestedFeaturesAsync(forceUpdate, CancellationToken.None);

        if (seatStatus != null)
        {
          // Mark the features that are available in the seat status
          foreach (KeyValuePair<FeatureId, IRequestedFeature> pair in features)
          {
            // A feature is enabled only when its id appears in the seat status. All others are
            // disabled, even if they were enabled before.
            pair.Value.IsEnabled = seatStatus.Features.Any(f => f.FeatureId == pair.Key);
          }

          if (window != null)
          {
            window.FeatureComboBox.IsEnabled = false;
            window.FeatureComboBox.ToolTip = Resources.FeatureSelectionLockedToolTip;
            window.ReserveReleaseButton.Content = Resources.ReleaseSeat;
            window.ReserveReleaseButton.ToolTip = Resources.ReleaseSeatToolTip;
            window.ReserveReleaseButton.Command = this.ReleaseSeatCommand;
            // A seat is already held, so the reserve/release area is switched to release and the
            // extra reserve options are hidden.
            this.MoreVisibleModeReserveRelease = false;
          }
        }

        List<IRequestedFeature> featureList = features.Select(pair => pair.Value).ToList();
        this.logger.LogInformation(string.Format("Requested features loaded: {0}", featureList.Count));
        this.Features = new ObservableCollection<IRequestedFeature>(featureList);

        // With several features each one is watched so that selection changes are saved. A single
        // feature is enabled and written once with no subscription. With no features nothing is
        // written.
        if (this.Features.Count > 1)
        {
          this.ValidateConfiguration(null);
          foreach (IRequestedFeature feature in this.Features)
          {
            feature.PropertyChanged += this.RequestedFeature_PropertyChanged;
          }
        }
        else if (this.Features.Count == 1)
        {
          this.Features.FirstOrDefault().IsEnabled = true;
          IConfigurationOptionsV2 configOptions = await this.ProcessFeatureAsync(this.Features.FirstOrDefault(), false);
        }
      }
      catch (Exception ex)
      {
        this.logger.LogError("Loading of the requested features failed", ex);
        // The check matches the exact exception message text, so any other wording gives the
        // generic loading error.
        if (ex.Message == "Unauthorized")
        {
          this.FeatureControlError = Resources.FeaturesUnauthorized;
        }
        else
        {
          this.FeatureControlError = Resources.FeaturesLoadingFailed;
        }

        // After a loading failure every feature is written as deselected in the configuration.
        IConfigurationOptionsV2 configOptions = await this.ProcessFeatureAsync(null, true);
      }
    }

    /// <summary>
    /// Writes the feature selection into the configuration.
    /// </summary>
    /// <param name="feature"> The feature whose selection is written. </param>
    /// <param name="resetFeatures"> When true all features are deselected. </param>
    /// <returns>Configuration Options.</returns>
    private async Task<IConfigurationOptionsV2> ProcessFeatureAsync(IRequestedFeature feature, bool resetFeatures)
    {
      IConfigurationOptionsV2 updatedOptions = null;

      // The returned options are the object passed to this callback. KeepSeatReserved is written
      // on every call, whatever the other arguments are.
      await this.configurationStorage.UpdateConfigOptionsAsync(async configOptions =>
      {
        configOptions.KeepSeatReserved = this.KeepSeatReserved;

        if (!resetFeatures)
        {
          if (feature != null)
          {
            configOptions.SetFeature(feature.FeatureId, feature.IsSelected);
          }
        }
        else
        {
          // Every FeatureId value is cleared, not just the features that were loaded.
          foreach (FeatureId featureId in Enum.GetValues(typeof(FeatureId)).Cast<FeatureId>())
          {
            configOptions.SetFeature(featureId, false);
          }
        }

        updatedOptions = configOptions;
        // This keeps the lambda a valid async delegate even though it does no asynchronous work.
        await Task.CompletedTask;
      });

      return updatedOptions;
    }

    /// <summary>
    /// Writes the current settings into the configuration.
    /// </summary>
    /// <returns>Configuration Options.</returns>
    private async Task<IConfigurationOptionsV2> RefreshFeaturesAsync()
    {
      return await this.ProcessFeatureAsync(null, false);
    }

    /// <summary>
    /// Sets the feature error when the configuration is not valid.
    /// </summary>
    private void ValidateConfiguration(IConfigurationOptionsV2 configOptions = null)
    {
      if (configOptions == null)
      {
        // With no options given, the stored configuration is read again.
        configOptions = this.configurationStorage.ReadConfigOptions();
      }

      if (!configOptions.IsValid())
      {
        // An invalid configuration shows the no-feature error. A valid one clears the feature
        // error.
        this.FeatureControlError = Resources.NoFeatureSelected;
        return;
      }

      this.FeatureControlError = string.Empty;
    }
    #endregion

    /// <summary>
    /// No object-level error is reported. Only per-property errors are used.
    /// </summary>
    string IDataErrorInfo.Error
    {
      get { return null; }
    }

    string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

    private string GetValidationError(string propertyName)
    {
      string error = null;

      // Only UserName has a rule. Every other name, AuthPasswordControl included, returns null and
      // passes.
      switch (propertyName)
      {
        case nameof(UserName):
          error = this.ValidateAuthenticationControl();
          break;
      }

      return error;
    }

    /// <summary>
    /// Validation has a side effect: it switches the Submit button on or off.
    /// </summary>
    private string ValidateAuthenticationControl()
    {
      if (string.IsNullOrWhiteSpace(this.UserName))
      {
        this.SubmitIsEnabled = false;
        return Resources.UserNameIsEmpty;
      }

      this.SubmitIsEnabled = true;
      return null;
    }

    /// <summary>
    /// Checks the password and enables or disables the Submit button.
    /// </summary>
    /// <returns> The error message, or <c>null</c> if the password is valid. </returns>
    private string ValidatePassword(SecureString password)
    {
      // Length is measured in characters. For example, 0 gives the empty-password error, 3 gives
      // the too-short error, and 4 or more is accepted.
      if (password.Length == 0)
      {
        this.SubmitIsEnabled = false;
        return Resources.PasswordIsEmpty;
      }

      // Mark as invalid if character count is less than 4.
      if (password.Length < 4)
      {
        this.SubmitIsEnabled = false;
        return Resources.PasswordIsTooShort;
      }

      this.SubmitIsEnabled = true;
      return null;
    }

    #region Event Handlers
    private void AuthPasswordChangedCommand_Executed(object parameter)
    {
      // The command parameter must be the PasswordBox, since its SecurePassword is read without a
      // null check.
      var passwordBox = parameter as PasswordBox;
      string passwordError = ValidatePassword(passwordBox.SecurePassword);
      if (passwordError != null)
      {
        this.logger.LogDebug("AuthPasswordChangedCommand_Executed setting AuthPasswordControlError to " + passwordError + ")");
        this.AuthPasswordControlError = passwordError;
        return;
      }

      this.logger.LogDebug("AuthPasswordChangedCommand_Executed setting AuthPasswordControlError to \"Empty String\"");
      this.AuthPasswordControlError = string.Empty;
      // The user name is checked again here, so a valid password alone cannot enable Submit while
      // the user name is blank.
      if (this.ValidProperties)
      {
        this.SubmitIsEnabled = true;
      }
    }

    private async void ReserveSeatCommand_Executed(object parameter)
    {
      try
      {
        this.FeatureControlError = string.Empty;
        Mouse.OverrideCursor = Cursors.Wait;
        this.logger.LogInformation("Reserving seat");

        if (this.settings.IsLicensed && this.settings.RequestedFeatures != null)
        {
          // Only features that are both enabled and selected are reserved, and the array may be
          // empty.
          FeatureId[] featureIds = this.settings.RequestedFeatures
            .Where(f => f.IsEnabled && f.IsSelected)
            .Select(f => f.FeatureId)
            .ToArray();

          this.logger.LogDebug("Reservation of the selected features started");
          this.logger.LogInformation(string.Format("Reserving features: {0}", featureIds));

          ISeatReservation reservation = await this.seatReservationService.ReserveSeatAsync(featureIds, CancellationToken.None, this.embeddedOperationMode);

          // Keep the reservation to release it later
          this.cancellationToken = reservation;

          // The parameter must be the DataRecord window, because its controls are used without a
          // null check.
          DataRecord window = parameter as DataRecord;
          window.FeatureComboBox.IsEnabled = false;
          window.FeatureComboBox.ToolTip = Resources.FeatureSelectionLockedToolTip;
          window.ReserveReleaseButton.Content = Resources.ReleaseSeat;
          window.ReserveReleaseButton.ToolTip = Resources.ReleaseSeatToolTip;
          window.ReserveReleaseButton.Command = this.ReleaseSeatCommand;
          this.MoreVisibleModeReserveRelease = false;
        }

        Mouse.OverrideCursor = null;
      }
      catch (Exception e)
      {
        this.logger.LogWarning("Reservation of the seat failed", e);
        Mouse.OverrideCursor = null;
        this.FeatureControlError = e.GetBaseException().Message;
        this.logger.LogInformation("Reservation of the seat finished with an error");
      }
    }

    private async void ReleaseSeatCommand_Executed(object parameter)
    {
      try
      {
        Mouse.OverrideCursor = Cursors.Wait;

        // The held reservation is disposed before the server release and then cleared, so a second
        // release or a later Dispose does not dispose it twice.
        if (this.cancellationToken != null)
        {
          this.cancellationToken.Dispose();
          this.cancellationToken = null;
        }

        this.logger.LogInformation("Releasing seat");
        // The seat status is read again at release time rather than taken from the stored
        // reservation.
        await this.seatReservationService.ReleaseSeatAsync(this.seatStatusProvider.GetSeatStatus(this.embeddedOperationMode), CancellationToken.None, this.embeddedOperationMode);

        DataRecord window = parameter as DataRecord;
        window.FeatureComboBox.IsEnabled = true;
        window.FeatureComboBox.ToolTip = null;
        window.ReserveReleaseButton.Content = Resources.ReserveSeat;
        window.ReserveReleaseButton.ToolTip = Resources.ReserveSeatToolTip;
        window.ReserveReleaseButton.Command = this.ReserveSeatCommand;
        Mouse.OverrideCursor = null;
        this.MoreVisibleModeReserveRelease = true;
      }
      catch (Exception e)
      {
        this.logger.LogWarning("Release of the seat failed", e);
        Mouse.OverrideCursor = null;
        // Release errors are shown in the credentials error, not the feature error.
        this.ServerCredentialsError = e.GetBaseException().Message;
        this.logger.LogInformation("Release of the seat finished with an error");
      }
    }

    private async void SignInCommand_Executed(object parameter)
    {
      this.logger.LogDebug("Sign in" + " started");
      Mouse.OverrideCursor = Cursors.Wait;
      DataRecord window = parameter as DataRecord;
      this.ServerCredentialsError = string.Empty;

      try
      {
        // Anything that fails from here on is caught below, and its base message is shown as a
        // credential error.
        window.InfoLabel.Content = Resources.PleaseWait;
        this.logger.LogInformation("Updating proxy configuration");

        this.proxyConfigurationStorage.UpdateIdeaProxyConfigurationOptions(options =>
        {
          // Using a proxy follows from a non-empty URL, not from the UseProxy property.
          options.UseProxy = !string.IsNullOrEmpty(this.ProxyUrl);
          options.Host = this.ProxyUrl;
          // An empty port is stored as 0, and "8080" becomes 8080. Non-numeric text makes
          // int.Parse throw, and that reaches the catch below.
          options.Port = string.IsNullOrEmpty(this.ProxyPort) ? 0 : int.Parse(this.ProxyPort);
          options.Username = this.ProxyUsername;
          // The proxy password is read from the password box, not from ProxyPassword.
          options.Password = window.ProxyPasswordBox.Password;
        });

        this.logger.LogInformation("Proxy configuration updated");
        this.logger.LogInformation("Signing in user " + this.UserName + ")");

        await this.authentication.SignInAsync(
          this.UserName,
          window.PasswordBox.Password,
          this.RememberUsername,
          this.RememberUsername && this.RememberPassword,
          this.embeddedOperationMode,
          CancellationToken.None);

        Mouse.OverrideCursor = null;
        this.logger.LogInformation("User signed in");

        window.StatusTextBlock.Text = Resources.SignedIn;
        window.SignInOutButton.Content = Resources.SignOut;
        window.SignInOutButton.ToolTip = Resources.SignOutToolTip;
        window.SignInOutButton.Command = this.SignOutCommand;

        // SignIn is async void and is not awaited. The window updates below run as soon as SignIn
        // reaches its first await. Passing null keeps SignIn away from the window controls, since
        // this method sets them itself.
        this.SignIn(true, null);

        window.FeatureComboBox.Items.Refresh();
        window.InfoLabel.Content = Resources.SignInInfo;
        window.InfoLabel.Height = 1d;
        window.CredentialsGrid.IsEnabled = false;

        if (this.embeddedOperationMode == EmbeddedOperationMode.ReadOnly)
        {
          // In read-only mode the window closes once sign-in succeeds.
          window.Close();
        }
      }
      catch (Exception e)
      {
        this.logger.LogError("Sign in failed", e);
        Mouse.OverrideCursor = null;
        string message = e.GetBaseException().Message;
        this.ServerCredentialsError = message;
        window.InfoLabel.Content = Resources.SignInInfo;
        this.logger.LogInformation("Sign in finished with an error");
      }
    }

    private async void SignOutCommand_Executed(object parameter)
    {
      this.logger.LogDebug("Sign out" + " started");
      this.ServerCredentialsError = string.Empty;

      try
      {
        DataRecord window;

        this.FeatureControlError = string.Empty;
        Mouse.OverrideCursor = Cursors.Wait;

        // The release step runs only when the provider returns a seat status. A null status goes
        // straight to sign-out.
        ISeatStatus seatStatus = await this.seatStatusProvider.GetSeatStatusAsync(this.embeddedOperationMode, CancellationToken.None);
        window = parameter as DataRecord;
        window.InfoLabel.Content = Resources.PleaseWait;

        if (seatStatus != null)
        {
          this.logger.LogInformation("Releasing the reserved seat before sign out");
          // ReleaseSeatCommand_Executed is async void, so sign-out carries on once the release
          // yields, without waiting for the server. Release errors are caught inside that handler
          // and end up in ServerCredentialsError, not in the catch blocks below.
          this.ReleaseSeatCommand_Executed(parameter);
          this.logger.LogInformation("Release of the reserved seat requested");
        }

        this.logger.LogInformation("Signing out");
        await this.authentication.SignOutAsync(CancellationToken.None);

        Mouse.OverrideCursor = null;
        window.StatusTextBlock.Text = Resources.SignIn;
        window.SignInOutButton.Content = Resources.SignIn;
        window.SignInOutButton.ToolTip = Resources.SignInToolTip;
        window.SignInOutButton.Command = this.SignInCommand;

        this.ResetSignedInState(null);

        // The password box is cleared only when no password is kept in the settings.
        if (this.AuthPasswordControl == string.Empty || this.AuthPasswordControl == null)
        {
          window.PasswordBox.Clear();
        }

        window.InfoLabel.Content = Resources.SignInInfo;
        window.InfoLabel.Height = 15d;
        window.CredentialsGrid.IsEnabled = true;
      }
      catch (SignOutFailedBecauseOfRunningProcessesException e)
      {
        this.logger.LogInformation(string.Format("Sign out failed, running processes: {0}", e.RunningProcesses.Count));
        // Each running process goes on its own line, with commas between them. For example, two
        // processes A and B give "<message>", then "A,", then "B".
        string message = string.Concat(
          Resources.SignOutFailedRunningProcesses,
          Environment.NewLine,
          string.Join("," + Environment.NewLine, e.RunningProcesses));
        this.logger.LogWarning("Sign out failed: " + message + ")", null);
        Mouse.OverrideCursor = null;
        MessageBox.Show(message, Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
      catch (Exception e)
      {
        this.logger.LogWarning("Sign out failed", e);
        Mouse.OverrideCursor = null;
        MessageBox.Show(e.GetBaseException().Message, e.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
      }

      // This line is logged whether sign-out succeeded or failed.
      this.logger.LogInformation("Sign out finished");
    }

    /// <summary>
    /// Called when [execute] [hyperlink command].
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    private void HyperLinkCommand_Executed(object parameter)
    {
      string uri = parameter as string;
      this.logger.LogDebug("Opening link " + uri);
      // The parameter is passed straight to Process.Start, so the link target comes from the
      // binding.
      Process process = Process.Start(uri);
    }

    #endregion

    public bool ValidProperties
    {
      get
      {
        // Each validated property is checked in turn, which also sets SubmitIsEnabled as a side
        // effect.
        foreach (string prop in ValidatedProperties)
        {
          if (this.GetValidationError(prop) != null)
          {
            return false;
          }
        }

        return true;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Notify bound data about change
    /// </summary>
    /// <param name="property">The property.</param>
    protected void OnPropertyChanged(string property)
    {
      // Copying the handler to a local first means a subscriber removed between the check and the
      // call cannot cause a null invoke.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      handler?.Invoke(this, new PropertyChangedEventArgs(property));
    }

    /// <summary>
    /// Writes the selection of a changed requested feature into the configuration.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
    private async void RequestedFeature_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      IRequestedFeature feature = sender as IRequestedFeature;
      this.logger.LogTrace("Requested feature {0} changed, selected: {1}", feature.Name, feature.IsSelected);

      IConfigurationOptionsV2 configOptions = null;
      // Only enabled features are written, but validation runs in both cases. When configOptions
      // stays null, the configuration is read again.
      if (feature.IsEnabled)
      {
        configOptions = await this.ProcessFeatureAsync(feature, false);
      }

      this.ValidateConfiguration(configOptions);
    }

    private void Features_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.NewItems != null)
      {
        foreach (INotifyPropertyChanged newFeature in e.NewItems)
        {
          newFeature.PropertyChanged += Feature_PropertyChanged;
        }
      }

      if (e.OldItems != null)
      {
        foreach (INotifyPropertyChanged oldFeature in e.OldItems)
        {
          oldFeature.PropertyChanged -= Feature_PropertyChanged;
        }
      }
    }

    /// <summary>
    /// Features the property changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
    private void Feature_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      string message = string.Format("Feature property changed {0}", 0);
      logger.LogTrace(message, e.PropertyName);
    }

    protected void DisposeResources(bool disposing)
    {
      if (!this.disposedValue)
      {
        // The reservation is disposed only on an explicit Dispose call, never from a finalizer
        // path.
        if (disposing && this.cancellationToken != null)
        {
          this.cancellationToken.Dispose();
          this.cancellationToken = null;
        }

        // The flag makes repeated Dispose calls do nothing.
        this.disposedValue = true;
      }
    }

    public void Dispose()
    {
      this.DisposeResources(true);
      GC.SuppressFinalize(this);
    }
  }
}
