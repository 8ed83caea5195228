namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The names of the DRD service's methods that DRDDataManagerProviderDAL calls through the pipe.
	/// </summary>
	internal static class MethodNames
	{
		public const string InitializeWS = nameof(IDRDDataManagerProvider.InitializeWS);
		public const string ResultData = nameof(IDRDDataManagerProvider.ResultData);
		public const string CreateNewDataFromTopology = nameof(IDRDDataManagerProvider.CreateNewDataFromTopology);
		public const string ReadGroupeTopologyXML = nameof(IDRDDataManagerProvider.ReadGroupeTopologyXML);
	}
}
