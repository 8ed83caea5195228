/*
 * Builds the legend entries for unreinforced zones, each pairing a new scene that holds one filled
 * rectangle with that rectangle's colour and a French caption. Each call returns a fresh list of
 * two entries in loop order, web first, then flange.
 */
using CI.GiCL2D;
using CI.SceneDrw2D;
using CI.UtilsToolkitWPF;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck2DPresenter
    {
        public static IList<Tuple<Scene2D, Color, string>> GetUnRenforcedZonesLegendeComponents()
        {
            #region Ajout de la légende pour les zones non renforcées

            // Swatch size unit scaled from the default size by 60/35; for example, a default of 35
            // gives 60, so the rectangle is 102 wide by 60 high.
            double wDefaultLegendTitle4Steel = ColorsAndLineTypesManagement.GetDefaultSize() * (60.0 / 35.0);
            List<Tuple<Scene2D, Color, string>> _listProviders = new List<Tuple<Scene2D, Color, string>>();

            // i picks the entry: 1 is the web (âme) zone and 2 is the flange (aile) zone.
            for (int i = 1; i <= 2; i++)
            {
                System.Windows.Media.Color fill = System.Windows.Media.Color.FromArgb(25, 127, 127, 127);
                string caption = "Présence de zone non renforcée sur corps profilé (a+2*c≤16*t)";
                switch (i)
                {
                    case 1:
                        caption = "Présence de zone non renforcée sur âme (h≤16*epa)";
                        fill = System.Windows.Media.Color.FromArgb(10, 90, 200, 125);
                        break;
                    case 2:
                        caption = "Présence de zone non renforcée sur aile (c≤13*epa)";
                        fill = System.Windows.Media.Color.FromArgb(10, 250, 00, 25);
                        break;
                }
                Scene2D.Brush brush = new Scene2D.Brush(fill);
                Scene2D s = new Scene2D();
                CI.GiCL2D.Path2D gi = new Path2D(new Rect2D(0, 0, 1.7 * wDefaultLegendTitle4Steel, 1.0 * wDefaultLegendTitle4Steel), true);
                CI.SceneDrw2D.ISceneItem legendProvider4Steel = s.AddItem(gi, brush);

                // The fill colour is returned next to the scene as well as inside its brush.
                _listProviders.Add(new Tuple<Scene2D, Color, string>(s, fill, caption));
            }
            #endregion
            return _listProviders;

        }

    }

}
