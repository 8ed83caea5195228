namespace CI.WSTransmitter
{
  /// <summary>
  /// Keys of the shared data dictionary (<c>CI.Common.DE.Instance.Data</c>) that the licence side fills.
  /// The numbers are the ones 098's VersionManager and 109's ISTools read for the same entries.
  /// </summary>
  public enum WellKnownProperties
  {
    UserName = 864,
    Lic_Id = 867,
    Lic_Name = 868,
    IsUserAuthenticated = 875,
    NALicenseType = 877,
    NAActivationType = 878,
    NALicenseCode = 879,
    IsStudentConnectionCheck = 1030,
  }
}
