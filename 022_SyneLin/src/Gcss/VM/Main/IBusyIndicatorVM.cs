namespace SyneLin.Gcss.VM.Main
{
	using CI.SceneDrw2D;

	using SyneLin.Common.PlugIn;
	using SyneLin.WsLibCssClient;
	using SyneLin.WsLibCssService;
	using SyneLin.Controls;
	using SyneLin.Controls.PropertyGrid;
	using SyneLin.GcssModeler.Wrapper;
	using SyneLin.WsLibCssService.Model;

	using CI.Geometry3D;

	using System.Windows.Media.Media3D;
	using CI.BasicTypes;
	using CI.Geometry2D;
	using SyneLin.GcssModeler;
	using SyneLin.GcssModeler.VM;
	using SyneLin.WsCommon.Model;
	using SyneLin.WsLibCssService.DataContract;
	using SyneLin.GcssModeler.Infrastructure;


	/// <summary>
	/// Interface controlling busy indicator (busy/done spinner in the middle of the window)
	/// </summary>
	public interface IBusyIndicatorVM
	{
		/// <summary>
		/// Gets/sets the value of busy indicator flip flop
		/// </summary>
		bool IsBusy { get; set; }

		/// <summary>
		/// Gets/sets the text to be displayed in the busy indicator
		/// </summary>
		string BusyContent { get; set; }
	}
}
