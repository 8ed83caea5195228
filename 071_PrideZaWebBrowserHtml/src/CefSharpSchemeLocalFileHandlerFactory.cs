using System;
using System.IO;
using CefSharp;
using System.Web;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Provides local access to files for browser using localfile scheme
	/// </summary>
	public class CefSharpSchemeLocalFileHandlerFactory : ISchemeHandlerFactory
	{
		public const string SchemeName = "localfile";

		static CefSharpSchemeLocalFileHandlerFactory()
		{
		}

		public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
		{
			var uri = new Uri(request.Url);
			var url = uri.Host + "://" + uri.AbsolutePath;
			url = HttpUtility.UrlDecode(url);
			if (!File.Exists(url))
				return null;

			var fileExtension = Path.GetExtension(url);
			string mimeType;
			switch (fileExtension)
			{
				case ".html":
					mimeType = "text/html";
					break;
				case ".js":
					mimeType = "text/javascript";
					break;
				case ".png":
					mimeType = "image/png";
					break;
				case ".css":
					mimeType = "text/css";
					break;
				case ".jpg":
				case ".jpeg":
					mimeType = "image/jpeg";
					break;
				case ".manifest":
				case ".appcache":
					mimeType = "text/cache-manifest";
					break;
				default:
					mimeType = "application/octet-stream";
					break;
			}
			//Note in this case we're just returning a ResourceHandler, you have full control
			//over creating it, you could return a ResourceHandler for a Non 200 status code.
			//Alternatively you can create your own instance of IResourceHandler, you might
			//want to do if you're routing the requests via some other mechanism (eg WCF)
			return ResourceHandler.FromFilePath(url, mimeType);
		}
	}
}
