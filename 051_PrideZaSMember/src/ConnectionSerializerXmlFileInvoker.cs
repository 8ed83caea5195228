using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the version of the application that writes the report.</summary>
	internal static class ConnectionSerializerXmlFileInvoker
	{
		internal static Version UpdateDirectory()
		{
			return typeof(ConnectionSerializerXmlFileInvoker).Assembly.GetName().Version;
		}
	}
}
