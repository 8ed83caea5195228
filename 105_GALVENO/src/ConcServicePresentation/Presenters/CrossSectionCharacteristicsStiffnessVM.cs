/*
 * Presents the section characteristics of one stiffness result as a single table row, with index 0
 * reading the first characteristics set and index 1 the second. The constructor keeps the sets as
 * delivered. When asked, it also builds a working pair in which each set is moved to its own
 * centre of gravity. Area, first moments and second moments come from the working pair, while the
 * centroid coordinates always come from the delivered pair. Xu is read from the result object on
 * each call, and any index other than 0 or 1 yields 0 or an empty label.
 */
using System;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using CI.CommonUI;
using Prism.Commands;
using Prism.Regions;

namespace GALVENO.ConcServicePresentation.Presenters
{
   public class CrossSectionCharacteristicsStiffnessVM
   {
      private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
      private ResourceDictionary resources;
      private int index;

      /// <summary>
      /// Working pair read by A, Sy, Sz, Iy and Iz; it is the delivered pair itself unless the
      /// constructor replaced it.
      /// </summary>
      private ISectModelCalcChar chars_I;
      private ISectModelCalcChar chars_II;

      /// <summary>
      /// Unmoved pair, read only by Cgy and Cgz, so the reported centroid position does not change
      /// with the move flag.
      /// </summary>
      private ISectModelCalcChar original_chars_I;
      private ISectModelCalcChar original_chars_II;

      /// <summary>
      /// With toCenterOfGravityOfTransformedCSS false, the working pair is the delivered objects
      /// and may be null, and the getters then return 0. With it true, each non-null set is
      /// replaced by the result of GetMoved and each null set by a new SectModelCalcChar. The
      /// getters' null checks then never apply, and that object's default values are shown.
      /// </summary>
      public CrossSectionCharacteristicsStiffnessVM(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index, bool toCenterOfGravityOfTransformedCSS)
      {         
         this.resources = resources;
         this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
         this.index = index;

         original_chars_I = resSLSStiffnessOneCombi.Chars_I;
         original_chars_II = resSLSStiffnessOneCombi.Chars_II;

         chars_I = resSLSStiffnessOneCombi.Chars_I;
         chars_II = resSLSStiffnessOneCombi.Chars_II;

         if (toCenterOfGravityOfTransformedCSS)
         {
            if (chars_I != null)
            {
               // Moves the characteristics to the point given by their own Cgy and Cgz
               // coordinates.
               chars_I = chars_I.GetMoved(new Point(chars_I.Cgy, chars_I.Cgz));
               // E is assigned again from the delivered set after the move, so the moved object
               // carries the source E whatever GetMoved does with it.
               chars_I.E = resSLSStiffnessOneCombi.Chars_I.E;
            }
            else
            {
               chars_I = new SectModelCalcChar();
            }

            if (chars_II != null)
            {
               chars_II = chars_II.GetMoved(new Point(chars_II.Cgy, chars_II.Cgz));
               chars_II.E = resSLSStiffnessOneCombi.Chars_II.E;
            }
            else
            {
               chars_II = new SectModelCalcChar();
            }
         }
      }

      /// <summary>
      /// Uses the same label texts as the shrinkage rows: indexes 0 and 1 map to the two translated
      /// texts, and other values map to an empty string.
      /// </summary>
      public string TableStiffnessType
      {
         get
         {
            switch (index)
            {
               case 0:
                  return PrideZa.Translation.Resources.DictionaryConcreteResultsString_StiffnessUnCrack;
               case 1:
                  return PrideZa.Translation.Resources.DictionaryConcreteResultsString_StiffnessCrack;

               default:
                  return String.Empty;
            }
         }
      }

      /// <summary>
      /// The five working-pair getters share one pattern: select chars_I or chars_II by index, and
      /// return 0 when it is null. Example: with the flag false, index 0 and Chars_I null, the
      /// result is 0. With the flag true and the same input, it returns A of a new
      /// SectModelCalcChar instead.
      /// </summary>
      public double A
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (chars_I != null)
                  {
                     return chars_I.A;
                  }
                  else return 0;

               case 1:
                  if (chars_II != null)
                  {
                     return chars_II.A;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double Sy
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (chars_I != null)
                  {
                     return chars_I.Sy;
                  }
                  else return 0;

               case 1:
                  if (chars_II != null)
                  {
                     return chars_II.Sy;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double Sz
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (chars_I != null)
                  {
                     return chars_I.Sz;
                  }
                  else return 0;

               case 1:
                  if (chars_II != null)
                  {
                     return chars_II.Sz;
                  }
                  else return 0;

               default:
                  return 0;
            }
         }
      }

      public double Iy
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (chars_I != null)
                  {
                     return chars_I.Iy;
                  }
                  else return 0;

               case 1:
                  if (chars_II != null)
                  {
                     return chars_II.Iy;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double Iz
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (chars_I != null)
                  {
                     return chars_I.Iz;
                  }
                  else return 0;

               case 1:
                  if (chars_II != null)
                  {
                     return chars_II.Iz;
                  }
                  else return 0;

               default:
                  return 0;
            }
         }
      }

      /// <summary>
      /// Reads the unmoved pair even when the working pair was moved, and gives 0 when the
      /// delivered set is null.
      /// </summary>
      public double Cgy
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (original_chars_I != null)
                  {
                     return original_chars_I.Cgy;
                  }
                  else return 0;

               case 1:
                  if (original_chars_II != null)
                  {
                     return original_chars_II.Cgy;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double Cgz
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (original_chars_I != null)
                  {
                     return original_chars_I.Cgz;
                  }
                  else return 0;

               case 1:
                  if (original_chars_II != null)
                  {
                     return original_chars_II.Cgz;
                  }
                  else return 0;

               default:
                  return 0;
            }
         }
      }

      /// <summary>
      /// Has no null check and reads Xu_I or Xu_II from the result object at call time rather than
      /// from a value captured in the constructor.
      /// </summary>
      public double Xu
      {
         get
         {
            switch (index)
            {
               case 0:
                  return resSLSStiffnessOneCombi.Xu_I;
               case 1:
                  return resSLSStiffnessOneCombi.Xu_II;
               default:
                  return 0;
            }
         }
      }
   }
}
