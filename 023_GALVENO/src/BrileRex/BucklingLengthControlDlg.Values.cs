using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Structure;

namespace GALVENO.BrileRex
{
	public partial class BucklingLengthControlDlg
	{
		/// <summary>
		/// Writes the check box's state into the node's restraint flag of the direction, the flag
		/// that Check reads.
		/// </summary>
		private void SetCheck(INodalRestraining nodalRestraining, BucklingDirection directionAct, bool check)
		{
			switch (directionAct)
			{
				case BucklingDirection.yy:
					nodalRestraining.YY = check;
					break;
				case BucklingDirection.zz:
					nodalRestraining.ZZ = check;
					break;
				case BucklingDirection.yz:
					nodalRestraining.YZ = check;
					break;
				case BucklingDirection.LtbBeamsAndColumns:
					nodalRestraining.Ltb = check;
					break;
				case BucklingDirection.LtbBottomSide:
					nodalRestraining.LtbBottomSide = check;
					break;
				case BucklingDirection.LtbUpperSide:
					nodalRestraining.LtbUpperSide = check;
					break;
				case BucklingDirection.defy:
					nodalRestraining.DefYY = check;
					break;
				case BucklingDirection.defz:
					nodalRestraining.DefZZ = check;
					break;
				case BucklingDirection.Mcr:
					nodalRestraining.Mcr = check;
					break;
			}
		}

		/// <summary>
		/// Puts the values the provider worked out for a buckling length that changed (buc) into
		/// the buckling values of its first part, in the columns the dialog shows for the
		/// direction (as InxDir writes an edited one), and marks the part modified.
		/// </summary>
		private void SetDefaultValBuckling(BucklingDirection dir, int partInx, IBucklingCoefficients buc)
		{
			IBucklingCoefficients partBuc = sl.Parts[partInx].Coefficients;
			switch (dir)
			{
				case BucklingDirection.yy:
					partBuc.Kyy = buc.Kyy;
					partBuc.act_L0Y = buc.act_L0Y;
					break;
				case BucklingDirection.zz:
					partBuc.Kzz = buc.Kzz;
					partBuc.act_L0Z = buc.act_L0Z;
					break;
				case BucklingDirection.yz:
					partBuc.Kyz = buc.Kyz;
					partBuc.act_L0YZ = buc.act_L0YZ;
					break;
				case BucklingDirection.LtbBeamsAndColumns:
					partBuc.Kz_ltb = buc.Kz_ltb;
					partBuc.Kw = buc.Kw;
					partBuc.Mcr = buc.Mcr;
					break;
				case BucklingDirection.LtbBottomSide:
					partBuc.KzzBottomSide = buc.KzzBottomSide;
					partBuc.KwBottomSide = buc.KwBottomSide;
					partBuc.McrBottomSide = buc.McrBottomSide;
					break;
				case BucklingDirection.LtbUpperSide:
					partBuc.KzzUpperSide = buc.KzzUpperSide;
					partBuc.KwUpperSide = buc.KwUpperSide;
					partBuc.McrUpperSide = buc.McrUpperSide;
					break;
				case BucklingDirection.defy:
					partBuc.DefYY = buc.DefYY;
					break;
				case BucklingDirection.defz:
					partBuc.DefZZ = buc.DefZZ;
					break;
			}
			(sl.Parts[partInx] as CI.DataModel.ElementBase)?.Modify();
		}
	}
}
