using System;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.BrileRex;

partial class InxDir : BindableBase
{
	ISystemLength1D sl;
	/// <summary>
	/// Raised after each accepted value, before the property change notice.
	/// </summary>
	public event EventHandler UpdateValEventHandler = null;

	public InxDir(ISystemLength1D sl)
	{
		this.sl = sl;

	}
	public int inx { get; set; }
	public BucklingDirection dir { get; set; }
	public int Column { get; set; }

	double val;

	public double Val
	{
		get
		{
			return val;
		}
		set
		{
			// Values below 0.00001, including zero and negatives, are ignored silently: the old
			// value stays and no event fires.
			if (value >= 0.00001)
			{
				val = value;
				ValBuckling(dir, inx, Column, val);
				if (UpdateValEventHandler != null)
				{
					UpdateValEventHandler(this, null);
				}
				this.RaisePropertyChanged("Val");
			}
		}
	}
	/// <summary>
	/// Writes the value of the column into the buckling values of the part: the columns are those
	/// the dialog shows for the direction (coefficient and length for yy, zz and yz; kz, kw and
	/// Mcr for the lateral-torsional directions; the one value of a deflection).
	/// </summary>
	private void ValBuckling(BucklingDirection dir, int partInx, int column, double value)
	{
		IBucklingCoefficients buc = sl.Parts[partInx].Coefficients;
		switch (dir)
		{
			case BucklingDirection.yy:
				if (column == 0) buc.Kyy = value; else buc.act_L0Y = value;
				break;
			case BucklingDirection.zz:
				if (column == 0) buc.Kzz = value; else buc.act_L0Z = value;
				break;
			case BucklingDirection.yz:
				if (column == 0) buc.Kyz = value; else buc.act_L0YZ = value;
				break;
			case BucklingDirection.LtbBeamsAndColumns:
				if (column == 0) buc.Kz_ltb = value; else if (column == 1) buc.Kw = value; else buc.Mcr = value;
				break;
			case BucklingDirection.LtbBottomSide:
				if (column == 0) buc.KzzBottomSide = value; else if (column == 1) buc.KwBottomSide = value; else buc.McrBottomSide = value;
				break;
			case BucklingDirection.LtbUpperSide:
				if (column == 0) buc.KzzUpperSide = value; else if (column == 1) buc.KwUpperSide = value; else buc.McrUpperSide = value;
				break;
			case BucklingDirection.defy:
				buc.DefYY = value;
				break;
			case BucklingDirection.defz:
				buc.DefZZ = value;
				break;
		}
		(sl.Parts[partInx] as CI.DataModel.ElementBase)?.Modify();
	}
}
