using System.ComponentModel;

namespace FrameModeler.Controllers
{
	/// <summary>
	/// The results ribbon's view model: the ribbon groups bind to it, and the main region
	/// controller turns the 3D view through its angles (in degrees).
	/// </summary>
	public class ToolBarController : INotifyPropertyChanged
	{
		private double angle3DX;
		private double angle3DY;

		public event PropertyChangedEventHandler PropertyChanged;

		public double Angle3DX
		{
			get { return angle3DX; }
			set { angle3DX = value; OnPropertyChanged(nameof(Angle3DX)); }
		}

		public double Angle3DY
		{
			get { return angle3DY; }
			set { angle3DY = value; OnPropertyChanged(nameof(Angle3DY)); }
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
