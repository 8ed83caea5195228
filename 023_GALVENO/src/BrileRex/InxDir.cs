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
}
