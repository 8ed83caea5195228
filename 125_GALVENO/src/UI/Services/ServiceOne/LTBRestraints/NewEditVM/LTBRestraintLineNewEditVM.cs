using System.ComponentModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM
{
	/// <summary>
	/// The editor of a line restraint against lateral-torsional buckling on a member: where it
	/// begins and ends, as lengths from the member's beginning, and its orientation. A shallow
	/// copy edits a copy of the restraint and of its two points.
	/// </summary>
	public class LTBRestraintLineNewEditVM : INotifyPropertyChanged, ICopyable
	{
		public LTBRestraintLineNewEditVM(ILTBRestraintLine model, IMember1D member)
		{
			Model = model;
			Member = member;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ILTBRestraintLine Model { get; }

		public IMember1D Member { get; }

		/// <summary>The restraint's beginning, as a distance from the member's beginning.</summary>
		public double X1BegAbs
		{
			get { return Model.BeginPoint.AbsolutePositionFromStart; }
			set
			{
				SetFromStart(Model.BeginPoint, value);
				OnPropertyChanged("X1BegAbs");
			}
		}

		/// <summary>The restraint's end, as a distance from the member's beginning.</summary>
		public double X2EndAbs
		{
			get { return Model.EndPoint.AbsolutePositionFromStart; }
			set
			{
				SetFromStart(Model.EndPoint, value);
				OnPropertyChanged("X2EndAbs");
			}
		}

		public LTBRestraintOrientation RestraintOrientation
		{
			get { return Model.RestraintOrientation; }
			set
			{
				Model.RestraintOrientation = value;
				OnPropertyChanged("RestraintOrientation");
			}
		}

		public object GetShallowCopy()
		{
			var model = (ILTBRestraintLine)((ICopyable)Model).GetShallowCopy();
			model.BeginPoint = LTBRestraintPointNewEditVM.CopyOf(Model.BeginPoint);
			model.EndPoint = LTBRestraintPointNewEditVM.CopyOf(Model.EndPoint);
			return new LTBRestraintLineNewEditVM(model, Member);
		}

		private static void SetFromStart(IPointOnLine point, double length)
		{
			point.IsRelative = false;
			point.IsFromStart = true;
			point.Position = length;
		}

		private void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
