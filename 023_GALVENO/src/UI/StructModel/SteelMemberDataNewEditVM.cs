/*
 * Edits the start and end of a member's check field, each shown as a fraction of member length and
 * as an absolute distance. The begin is stored measured from the start and the end measured from
 * the member end. The setters reject values that would make the two overlap. A successful set
 * stores the position in its own unit and raises change for all four views, since each depends on
 * both ends.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.UI.StructModel
{
	public class SteelMemberDataNewEditVM : BindableBase, ICopyable
	{
		private ISteelMemberData model;
		private IMember1D member;

		public SteelMemberDataNewEditVM(ISteelMemberData memberData, IMember1D member)
		{
			// A missing model is replaced by a new SteelMemberData built for the member.
			if (memberData == null)
			{
				memberData = new SteelMemberData(member);
			}
			this.model = memberData;
			this.member = member;
		}

		public object GetShallowCopy()
		{
			// The copy gets a shallow copy of the model but shares the same member.
			return new SteelMemberDataNewEditVM(((ICopyable)this.model).GetShallowCopy() as ISteelMemberData, member);
		}

		public double MemberLength
		{
			get { return this.member.Geometry.GetLength(); }
		}

		public ISteelMemberData Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
				// An empty property name tells WPF bindings that every property changed.
				RaisePropertyChanged("");
			}
		}

		public double X1BegRel
		{
			get
			{
				// Example: on a member 8 long, a begin at 2 reads as 0.25.
				return model.CheckFieldBegin.GetAbsolutePosition() / MemberLength;
			}
			set
			{
				// The end's share is subtracted, so with X2EndRel at 0.25 values up to 0.75 are
				// accepted. A rejected value re-raises the property so the bound control shows the
				// stored value again.
				if (value < 0 || value > 1 - X2EndRel)
				{
					RaisePropertyChanged("X1BegRel");
					return;
				}

				model.CheckFieldBegin.IsFromStart = true;
				model.CheckFieldBegin.IsRelative = true;
				model.CheckFieldBegin.Position = value;

				RaisePropertyChanged("X1BegRel");
				RaisePropertyChanged("X2EndRel");
				RaisePropertyChanged("X1BegAbs");
				RaisePropertyChanged("X2EndAbs");
			}
		}

		public double X2EndRel
		{
			get
			{
				return model.CheckFieldEnd.GetAbsolutePosition() / MemberLength;
			}
			set
			{
				// Mirrors the begin check: with X1BegRel at 0.3, end values above 0.7 are
				// rejected.
				if (value < 0 || 1 - value < X1BegRel || value > 1)
				{
					RaisePropertyChanged("X2EndRel");
					return;
				}

				model.CheckFieldEnd.IsFromStart = false;
				model.CheckFieldEnd.IsRelative = true;
				model.CheckFieldEnd.Position = value;

				RaisePropertyChanged("X2EndRel");
				RaisePropertyChanged("X1BegRel");
				RaisePropertyChanged("X1BegAbs");
				RaisePropertyChanged("X2EndAbs");
			}
		}

		public double X1BegAbs
		{
			get
			{
				return model.CheckFieldBegin.GetAbsolutePosition();
			}
			set
			{
				// Example: with length 8 and X2EndAbs 2, values from 0 to 6 are accepted; rejected
				// values leave the model unchanged and raise nothing.
				if (value < 0 || value > MemberLength - X2EndAbs)
				{
					return;
				}

				model.CheckFieldBegin.IsFromStart = true;
				model.CheckFieldBegin.IsRelative = false;
				model.CheckFieldBegin.Position = value;

				RaisePropertyChanged("X1BegRel");
				RaisePropertyChanged("X2EndRel");
				RaisePropertyChanged("X1BegAbs");
				RaisePropertyChanged("X2EndAbs");
			}
		}

		public double X2EndAbs
		{
			get
			{
				return model.CheckFieldEnd.GetAbsolutePosition();
			}
			set
			{
				if (value < 0 || MemberLength - value < X1BegAbs || value > MemberLength)
				{
					return;
				}

				model.CheckFieldEnd.IsFromStart = false;
				model.CheckFieldEnd.IsRelative = false;
				model.CheckFieldEnd.Position = value;

				RaisePropertyChanged("X1BegRel");
				RaisePropertyChanged("X2EndRel");
				RaisePropertyChanged("X1BegAbs");
				RaisePropertyChanged("X2EndAbs");
			}
		}

		public double X2AbsFromBeg
		{
			get
			{
				return model.CheckFieldEnd.AbsolutePositionFromStart;
			}
		}
	}
}
