/*
 * Exposes shrinkage-related section values of one stiffness result as read-only properties of a
 * single table row, with index 0 reading the first shrinkage state and index 1 the second. Both
 * states are taken from the result object once, in the constructor, while ShrinkageCoefficient is
 * read from the result object on every call. A missing state makes the per-state properties return
 * 0, and an index other than 0 or 1 gives 0 for every per-state value and an empty row label, so a
 * lookup never throws for a bad index.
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
   /// <summary>
   /// Marked obsolete, so any use of this class from code that is not itself obsolete produces a
   /// warning.
   /// </summary>
   [Obsolete]
   public class CrossSectionCharacteristicsShrinkageVM
   {
      /// <summary>
      /// Kept for ShrinkageCoefficient, which reads from it on every call instead of caching the
      /// value.
      /// </summary>
      private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
      private ResourceDictionary resources;
      /// <summary>
      /// Row selector: 0 picks shrinkage_I and 1 picks shrinkage_II; every getter treats any other
      /// value as an empty row.
      /// </summary>
      private int index;
      private ShrinkageState shrinkage_I;
      private ShrinkageState shrinkage_II;

      /// <summary>
      /// Reads both shrinkage states through resSLSStiffnessOneCombi at once, so the result object
      /// must be non-null here; if its Shrinkage_I or Shrinkage_II is reassigned later, this
      /// instance keeps the earlier references.
      /// </summary>
      public CrossSectionCharacteristicsShrinkageVM(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index)
      {
         this.resources = resources;
         this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
         this.index = index;
         shrinkage_I = resSLSStiffnessOneCombi.Shrinkage_I;
         shrinkage_II = resSLSStiffnessOneCombi.Shrinkage_II;
      }

      /// <summary>
      /// Row label: indexes 0 and 1 map to the two translated texts, and any other index gives an
      /// empty string.
      /// </summary>
      public string TableShrinkageType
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
      /// Every per-state getter in this class follows the same pattern: choose the state by index,
      /// then return 0 if that state is null. For example, index 1 with Shrinkage_II null gives 0,
      /// and index 1 with Shrinkage_II set returns its Rsh.
      /// </summary>
      public double Rsh
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.Rsh;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.Rsh;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      /// <summary>
      /// Does not depend on index, so both rows show the same coefficient; a null
      /// ShrinkageCoefficient object gives 0.
      /// </summary>
      public double ShrinkageCoefficient
      {
         get
         {
            if (resSLSStiffnessOneCombi.ShrinkageCoefficient != null)
            {
               return resSLSStiffnessOneCombi.ShrinkageCoefficient.ShrinkageCoefficient;
            }
            else return 0;
         }
      }

      public double AlfaE
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.AlfaE;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.AlfaE;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double S
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.S;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.S;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double I
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.I;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.I;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }

      public double A
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.A;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.A;
                  }
                  else return 0;

               default:
                  return 0;
            }
         }
      }

      public double Rcs
      {
         get
         {
            switch (index)
            {
               case 0:
                  if (shrinkage_I != null)
                  {
                     return shrinkage_I.Rsh;
                  }
                  else return 0;

               case 1:
                  if (shrinkage_II != null)
                  {
                     return shrinkage_II.Rsh;
                  }
                  else return 0;
               default:
                  return 0;
            }
         }
      }
   }
}
