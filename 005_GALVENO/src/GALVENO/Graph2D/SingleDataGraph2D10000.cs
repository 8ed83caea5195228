#region Using Directives

using CI.Geometry2D;
using CI.SceneDrw2D;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace GALVENO.Graph2D
{
   /// <summary>
   /// Data and boundaries of a single graph.
   /// </summary>
   public class SingleDataGraph2D10000
   {
      #region Private Fileds

      //nastavenia osí grafu
      private SettingsSingleGraph2D graph2DAxeSettings;

      //vsetky funkcie ktore sa budu v grafe zobrazovat
      private Dictionary<int, FunctionGraph2D> function;

      #endregion

      #region Constructor

      /// <summary>
      /// Creates new instance of this class.
      /// </summary>
      public SingleDataGraph2D10000()
      {
         this.function = new Dictionary<int, FunctionGraph2D>();
         this.graph2DAxeSettings = new SettingsSingleGraph2D();
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Settings of the graph of function.
      /// </summary>
      public SettingsSingleGraph2D Graph2DAxeSettings
      {
         get { return this.graph2DAxeSettings; }
         set { this.graph2DAxeSettings = value; }
      }

      /// <summary>
      /// Definition areas for each function
      /// </summary>
      public Dictionary<int, FunctionGraph2D> Function
      {
         get
         {
            return this.function;
         }
         set { this.function = value; }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// In order to see the whole graph is calculated boundaries.
      /// </summary>
      public void MakeBoundary()
      {
         //ak nie je funkcia, tak nehladaj popisne udaje
         if (this.function.Count < 1)
         {
            return;
         }

         //vyberieme všetky popisné údaje a nájdeme najmenší a najväčší bod
         KeyValuePair<int, FunctionGraph2D> kp = this.function.First();
         // Seed the union with the first function's bounds. The loop below unions the first
         // function again, which leaves the result unchanged.
         kp.Value.GetBoundary(out this.graph2DAxeSettings.PlotBounds);

         // k danen min,max doplnime podla postupnosti
         foreach (KeyValuePair<int, FunctionGraph2D> item in this.function)
         {
            Rect rect2;
            item.Value.GetBoundary(out rect2);
            // Rect.Union grows PlotBounds to cover every function, so the final rectangle spans
            // the lowest and highest value of all of them.
            this.graph2DAxeSettings.PlotBounds.Union(rect2);
         }

         //upravenie min, max
         if (Math.Sign(this.graph2DAxeSettings.PlotBounds.Top) * Math.Sign(this.graph2DAxeSettings.PlotBounds.Bottom) > 0)
         {
            // With ZeroType neither None nor Relative, yMin stays 0 and the bottom edge moves to
            // zero.
            double yMin = 0;

            if (this.graph2DAxeSettings.ZeroType == ZeroLevel.None)
            {
               yMin = this.graph2DAxeSettings.MinMarkY;
            }
            else if (this.graph2DAxeSettings.ZeroType == ZeroLevel.Relative)
            {
               // MinMarkY is a fraction of the plotted height. Example: height 50 and MinMarkY 0.1
               // give an offset of 5.
               yMin = this.graph2DAxeSettings.PlotBounds.Height * this.graph2DAxeSettings.MinMarkY;

               if (Math.Sign(this.graph2DAxeSettings.PlotBounds.Top) > 0)
               {
                  yMin = this.graph2DAxeSettings.PlotBounds.Top - yMin;
               }
               else
               {
                  yMin = this.graph2DAxeSettings.PlotBounds.Bottom + yMin;
               }

               // The rounding step is one decade below the magnitude of a third of yMin. Example:
               // yMin 95 gives 31.67, which is magnitude 2, then num 1 and a step of 10.
               int num = GetOrderOfMagnitude(Math.Abs(yMin) / 3d);
               if (num > 0)
               {
                  num--;
               }

               double delitel = Math.Pow(10, num);

               if (Math.Sign(this.graph2DAxeSettings.PlotBounds.Top) > 0)
               {
                  // With positive values, yMin is rounded down. Example: 95 becomes 90.
                  yMin = Math.Floor(yMin / delitel) * delitel;
               }
               else
               {
                  // With negative values, yMin is rounded down.
                  yMin = Math.Floor(yMin / delitel) * delitel;
               }
            }

            Point location = this.graph2DAxeSettings.PlotBounds.Location;
            // The rectangle is extended to reach yMin, so the data range stays inside it.
            this.graph2DAxeSettings.PlotBounds.Union(new Point(location.X, yMin));
            this.graph2DAxeSettings.NextMarkY = yMin;
         }
      }

      /// <summary>
      /// Calculates low and high boundary in y dimension.
      /// </summary>
      /// <param name="numAxeSkutEx">Length of the axis used for scaling.</param>
      /// <param name="numAxeSkutNula">Length of the axis used when the graph has zero height.</param>
      public void CalcBottomTomSpaceY(double numAxeSkutEx, double numAxeSkutNula)
      {
         //graf nemá nulový rozsah na osi y
         if (this.graph2DAxeSettings.PlotBounds.Bottom > 0.00000001 || this.graph2DAxeSettings.PlotBounds.Top < -0.00000001)
         {
            //hornná hranica
            this.graph2DAxeSettings.MaxY = this.graph2DAxeSettings.PlotBounds.Bottom;

            //spodná hranica
            this.graph2DAxeSettings.MinY = this.graph2DAxeSettings.PlotBounds.Top;

            if (this.graph2DAxeSettings.MinY > 0d)
            {
               this.graph2DAxeSettings.NazyPix = Math.Abs(this.graph2DAxeSettings.PlotBounds.Top - this.graph2DAxeSettings.NextMarkY);
               this.graph2DAxeSettings.ZhoraPix = Math.Abs(this.graph2DAxeSettings.PlotBounds.Bottom - this.graph2DAxeSettings.NextMarkY);
            }
            else
            {
               this.graph2DAxeSettings.ZhoraPix = Math.Abs(this.graph2DAxeSettings.PlotBounds.Top - this.graph2DAxeSettings.NextMarkY);
               this.graph2DAxeSettings.NazyPix = Math.Abs(this.graph2DAxeSettings.PlotBounds.Bottom - this.graph2DAxeSettings.NextMarkY);
            }

            this.graph2DAxeSettings.ToNomarkFormatY = 1.0;
            if ((this.graph2DAxeSettings.NazyPix + this.graph2DAxeSettings.ZhoraPix) > (0.000000001))
            {
               // Scale factor from value units to axis length. The guard against a near-zero sum
               // prevents a division by zero and leaves the factor at 1.
               this.graph2DAxeSettings.ToNomarkFormatY = numAxeSkutEx / (this.graph2DAxeSettings.NazyPix + this.graph2DAxeSettings.ZhoraPix);
            }

            this.graph2DAxeSettings.SpaceAxeStepY = this.graph2DAxeSettings.ToNomarkFormatY * this.graph2DAxeSettings.ZhoraPix;
            this.graph2DAxeSettings.BottomMarkY = this.graph2DAxeSettings.ToNomarkFormatY * this.graph2DAxeSettings.NazyPix;

            //príliš malé hodnoty
            if (this.graph2DAxeSettings.SpaceAxeStepY < 0.00001)
            {
               this.graph2DAxeSettings.SpaceAxeStepY = 3.0;
            }
            if (this.graph2DAxeSettings.BottomMarkY < 0.00001)
            {
               this.graph2DAxeSettings.BottomMarkY = 3.0;
            }
         }
         //nulový rozsah na osi y
         else
         {
            this.graph2DAxeSettings.SetInfinity = true;
            // Without a value range, the axis length is split evenly above and below the mark.
            this.graph2DAxeSettings.BottomMarkY = numAxeSkutNula / 2d;
            this.graph2DAxeSettings.SpaceAxeStepY = numAxeSkutNula / 2d;
         }
      }
      #endregion

      #region Static Methods

      /// <summary>
      /// Counts divisions by ten until the value is at most 1. Example: 31.67 gives 2 and 1 gives
      /// 0. Zero and negative inputs give 0.
      /// </summary>
      internal static int GetOrderOfMagnitude(double number)
      {
         int numPlace = 0;

         while (number > 1d)
         {
            number /= 10;
            numPlace++;
         }

         return numPlace;
      }

      #endregion

      #region Internal Methods

      /// <summary>
      /// Returns the function stored under functionId, or creates and registers an empty one, so
      /// each id maps to exactly one function.
      /// </summary>
      internal FunctionGraph2D GetOrCreateFunction(int functionId)
      {
         //funcia s tymto klúčoma v zozname je
         if (this.function.ContainsKey(functionId))
         {
            //vratime funkciu
            return this.function[functionId];
         }
         //funkcia nie je
         else
         {
            FunctionGraph2D fg = new FunctionGraph2D();
            this.function.Add(functionId, fg);
            return fg;
         }
      }

      #endregion
   }
}
