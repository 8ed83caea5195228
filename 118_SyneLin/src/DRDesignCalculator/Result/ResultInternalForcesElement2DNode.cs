using System;

namespace SyneLin.DRDesignCalculator.Result
{
   /// <summary>
   /// Holds the eight 2D internal force components of one node, in the fixed order Nx, Ny, Nxy, Mx,
   /// My, Mxy, Qx, Qy used by every indexed member below.
   /// </summary>
   public class ResultInternalForcesElement2DNode : ResultElement2DNode
   {
      public ResultInternalForcesElement2DNode(int nodeId, bool isNode) : base(nodeId, isNode)
      {
      }

      #region IResult2D

      /// <summary>
      /// Nx	Nx, Nxy	Normálná síla ve směru x, tečná síla ve směru y <kN/m>
      /// Ny	Ny, Nxy	Normálná síla ve směru y, tečná síla ve směru x <kN/m>
		/// Nxy	Nx, Ny	Tečná síla v rovině xy <kN/m>
		/// Mx	Mx, Mxy	Moment ve směru x, kroutící moment ve směru xy <kNm/m>
		/// My	My, Mxy	Moment ve směru y, kroutící moment ve směru yx <kNm/m>
		/// Mxy	Mx, My	Kroutící moment v rovině xy <kNm/m>
		/// Qx	Qx, Tx	Příčná síla ve směru x, tečná příčná síla ve směru y <kN/m>
		/// Qy	Qy, Ty	Příčná síla ve směru y, tečná příčná síla ve směru x <kN/m>
		/// </summary>
		/// <param name="values">Array of values for one element orded as described above.</param>
      public override void SetValues(float[] values, float coeff = 1)
      {
         // Only the fields here carry the scaling. With coeff 2 and values[3] = 1.5, Mx becomes 3.
         // The array must hold at least eight values, or this method throws
         // IndexOutOfRangeException.
         Nx   = values[0] * coeff;
         Ny   = values[1] * coeff;
         Nxy  = values[2] * coeff;
         Mx   = values[3] * coeff;
         My   = values[4] * coeff;
         Mxy  = values[5] * coeff;
         Qx   = values[6] * coeff;
         Qy   = values[7] * coeff;
      }

      /// <summary>
      /// Sets the value in the corresponding inx-th position. Warning: The unit must be processed  after
      /// reading the results and before saving them to internal model. The results read from the efficient file 
      /// contains kN/m and kNm/m.
      /// The order of the values is as follows corresponding also to the Design Results DLL.
      ///  Nx	Nx, Nxy	Normálná síla ve směru x, tečná síla ve směru y <kN/m>
      /// Ny	Ny, Nxy	Normálná síla ve směru y, tečná síla ve směru x <kN/m>
      /// Nxy	Nx, Ny	Tečná síla v rovině xy <kN/m>
      /// Mx	Mx, Mxy	Moment ve směru x, kroutící moment ve směru xy <kNm/m>
      /// My	My, Mxy	Moment ve směru y, kroutící moment ve směru yx <kNm/m>
      /// Mxy	Mx, My	Kroutící moment v rovině xy <kNm/m>
      /// Qx	Qx, Tx	Příčná síla ve směru x, tečná příčná síla ve směru y <kN/m>
      /// Qy	Qy, Ty	Příčná síla ve směru y, tečná příčná síla ve směru x <kN/m>
      /// </summary>
      /// <param name="inx"></param>
      /// <param name="value"></param>
      public override void SetValue(int inx, float value)
      {
         // An index outside 0 to 7 changes no field here.
         switch (inx)
         {
            case 0:
               Nx = value;
               break;
            case 1:
               Ny = value;
               break;
            case 2:
               Nxy = value;
               break;
            case 3:
               Mx = value;
               break;
            case 4:
               My = value;
               break;
            case 5:
               Mxy = value;
               break;
            case 6:
               Qx = value;
               break;
            case 7:
               Qy = value;
               break;
         }
      }

      /// <summary>
      /// see SetValue for more details.
      /// </summary>
      /// <param name="inx"></param>
      /// <returns></returns>
      public override float GetValue(int inx)
      {
         // Index order must match SetValue and SetValues, or values read back land in the wrong
         // component.
         switch (inx)
         {
            case 0:
               return Nx;
            case 1:
               return Ny;
            case 2:
               return Nxy;
            case 3:
               return Mx;
            case 4:
               return My;
            case 5:
               return Mxy;
            case 6:
               return Qx;
            case 7:
               return Qy;
            default:
               // An unknown index returns NaN rather than throwing, so callers must check the
               // result.
               return float.NaN;
         }
      }

      /// <summary>
      /// Only the eight force fields are cleared here. State kept by the base is not touched.
      /// </summary>
      public override void SetZero()
      {
         Nx = 0;
         Ny = 0;
         Nxy = 0;
         Mx = 0;
         My = 0;
         Mxy = 0;
         Qx = 0;
         Qy = 0;
      }

      #endregion IResult2D

      #region private
      private	float	Nx = 0;
		private	float	Ny = 0;
      private float Nxy = 0;
      private float Mx = 0;
      private float My = 0;
      private float Mxy = 0;
      private float Qx = 0;
      private float Qy = 0;

      #endregion

      /// <summary>
      /// Must stay equal to the number of switch cases and fields, currently eight.
      /// </summary>
      protected override int ValuesCount()
      {
         return 8;
      }
   }
}
