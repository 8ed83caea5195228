/*
 * Builds the massive cross-section group node and its six shape entries for the new cross-section
 * tree. The constructor gives the node a fresh ID and the MassiveCss type, creates the child list
 * and fills it. Each child pairs a CssType, which the icon converter turns into its image, with a
 * creator object for that shape.
 */
using System;
using System.Collections.Generic;
using SyneLin.MPRL;
using CI.DataModel;
using GALVENO.StructModel.Libraries;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// massive master item
    /// </summary>
    public class Massive : CssTypeItem
    {

        public Massive(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)


        {

            this.ID = Guid.NewGuid().ToString();
            this.CssType = CssType.MassiveCss;
            // The list must exist before FillSubIems, which clears it and then appends to it.
            this.SubItems = new List<CssTypeItem>();

            FillSubIems(mprl, contStorage, projLibrary);

        }

        private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {

           // Clearing first keeps a repeated fill from duplicating entries; children are added in
           // the fixed order rectangle, I, T, L, circle, polygon.
           this.SubItems.Clear();

           this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveRectangle, null,
                                               new Rectangular(mprl, contStorage, projLibrary)));


            this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveI, null,
                                                  new IProfile(mprl, contStorage, projLibrary)));
            this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveT, null,
                                                 new TProfile(mprl, contStorage, projLibrary)));

            this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveL, null,
                                            new L1Iprofile(mprl, contStorage, projLibrary)));
            this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveCircle, null,
                                                 new Circle(mprl, contStorage, projLibrary)));
            // The polygon entry uses MassiveGeneral, which shares its icon with General.
            this.SubItems.Add(new CssTypeItem(Guid.NewGuid().ToString(), CssType.MassiveGeneral, null,
                                            new Polygon(mprl, contStorage, projLibrary)));

        }

    }
}
