/*
 * Holds one extreme result for a 2D member part, adding the kind of element value to the data kept
 * by the base class; an instance is built either from all its fields, with everything but that
 * kind passed to the base, or as a copy of another instance.
 */
using System;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result

{
   /// <summary>
   /// Base class for minmax values
   /// </summary>
   [Serializable]
   public class MinMaxValue2D : MinMaxValue2DBase
   {
      public MinMaxValue2D(SyneLin.DRDesign.MemberPart2D part,
                           MinMax minmax,
                           Point point,
                           double value,
                           SyneLin.DRDesign.Element2DValue valueType,
                           int femElementId,
                           int nodeId,
                           bool isNode,
                           int index
            ) : base(part, minmax, point, value, femElementId, nodeId, isNode, index)
      {
         this.valueType = valueType;
      }



      /// <summary>
      /// The cast selects the base copy constructor, and the value kind is copied here.
      /// </summary>
      public MinMaxValue2D(MinMaxValue2D obj)
         : base((MinMaxValue2DBase)obj)
      {
         this.valueType = obj.valueType;
      }

      public DRDesign.Element2DValue ValueType => valueType;

      #region private

      /// <summary>
      /// Set only by the constructors, since the property exposes no setter.
      /// </summary>
      SyneLin.DRDesign.Element2DValue valueType;

      #endregion private
   }
}
