using System.ComponentModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM
{
	/// <summary>
	/// The editor of a point restraint against lateral-torsional buckling on a member: its position
	/// as a length from the member's beginning and its orientation. A shallow copy edits a copy of
	/// the restraint and of its point, so the restraint itself stays as it was until the edits are
	/// written back.
	/// </summary>
	public class LTBRestraintPointNewEditVM : INotifyPropertyChanged, ICopyable
	{
		public LTBRestraintPointNewEditVM(ILTBRestraintPoint model, IMember1D member)
		{
			Model = model;
			Member = member;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ILTBRestraintPoint Model { get; }

		public IMember1D Member { get; }

		/// <summary>The restraint's distance from the member's beginning; set, the point keeps it as a length from the start.</summary>
		public double FromBegAbs
		{
			get { return Model.Point.AbsolutePositionFromStart; }
			set
			{
				Model.Point.IsRelative = false;
				Model.Point.IsFromStart = true;
				Model.Point.Position = value;
				OnPropertyChanged("FromBegAbs");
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
			var model = (ILTBRestraintPoint)((ICopyable)Model).GetShallowCopy();
			model.Point = CopyOf(Model.Point);
			return new LTBRestraintPointNewEditVM(model, Member);
		}

		internal static IPointOnLine CopyOf(IPointOnLine point)
		{
			if (point == null)
			{
				return null;
			}

			return new PointOnLine(point.PolyLine, point.Position) { IsRelative = point.IsRelative, IsFromStart = point.IsFromStart };
		}

		private void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
