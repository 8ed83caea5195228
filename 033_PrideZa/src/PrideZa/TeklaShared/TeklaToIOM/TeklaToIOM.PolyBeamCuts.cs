/*
 * For a poly beam whose profile the catalog lookup reports as unknown, builds a plate from it.
 * When the connection descriptor holds a matching beam handle and the last connection in om holds
 * a matching beam entry, it marks the plate as a negative object and records a surface cut of the
 * plate by that beam. It works on the last entry of om.Connections, so a connection must already
 * be there before this runs.
 */
using Tekla.Structures.Catalogs;
using T3D = Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using BM = Tekla.Structures.Model;
using System.Collections.Generic;
using System;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.AutodetectionUtilities;
using ConProjectManager;
using ConnectionDefinitions;
using Descriptors = PrideZa.TeklaShared.Descriptors;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        private void AddPolyBeamCuts(
            SyneLin.OpenModel.OpenModel om, BM.PolyBeam mainBeam, Descriptors.ConnectionDescriptor conDesc, ref int ierr)
        {
            PolyBeamContext polyBeamContext = new PolyBeamContext();
            polyBeamContext.TargetPolyBeam = mainBeam;
            LibraryProfileItem item = new LibraryProfileItem();
            item.Select(polyBeamContext.TargetPolyBeam.Profile.ProfileString);
            // Only unknown profiles are handled here; a profile the catalog recognises leaves om
            // untouched.
            if (item.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
            {
                BeamCutContext cutContext = new BeamCutContext();
                // The plate is built before either match is checked, so if a match fails the plate
                // keeps no negative flag and gets no cut.
                SyneLin.OpenModel.Connection.PlateData connPlate = CreatePlate(om, polyBeamContext.TargetPolyBeam, conDesc, ref ierr);

                cutContext.MatchedMember = conDesc.Beams.Find(new Predicate<Holders.BeamHandle>(polyBeamContext.IsSamePolyBeam));

                if (cutContext.MatchedMember != null)
                {
                    // cutContext carries the handle matched just above, and its predicate searches
                    // the last connection's beams.
                    SyneLin.OpenModel.Connection.BeamData cuttingBeam = om.Connections[om.Connections.Count - 1].Beams.Find(new Predicate<SyneLin.OpenModel.Connection.BeamData>(cutContext.IsBeamDataMatch));

                    if (cuttingBeam != null)
                    {
                        connPlate.IsNegativeObject = true;

                        //Cuts
                        List<SyneLin.OpenModel.Connection.CutBeamByBeamData> beamCuts = om.Connections[om.Connections.Count - 1].CutBeamByBeams;
                        // The connection may not have a cut list yet, so a new one is attached to
                        // it and the cut added below is kept on the connection.
                        if (beamCuts == null)
                        {
                            List<SyneLin.OpenModel.Connection.CutBeamByBeamData> newCuts;
                            om.Connections[om.Connections.Count - 1].CutBeamByBeams = newCuts = new List<SyneLin.OpenModel.Connection.CutBeamByBeamData>();
                            beamCuts = newCuts;
                        }

                        // The plate is the modified object and the matched beam cuts it, with no
                        // weld.
                        SyneLin.OpenModel.Connection.CutBeamByBeamData cur_cut = new SyneLin.OpenModel.Connection.CutBeamByBeamData();
                        cur_cut.ModifiedObject = new SyneLin.OpenModel.ReferenceElement(connPlate);
                        cur_cut.CuttingObject = new SyneLin.OpenModel.ReferenceElement(cuttingBeam);
                        cur_cut.IsWeld = false;
                        cur_cut.Method = SyneLin.OpenModel.Connection.CutMethod.Surface;
                        cur_cut.Orientation = SyneLin.OpenModel.Connection.CutOrientation.Parallel;
                        cur_cut.PlaneOfCut = SyneLin.OpenModel.Connection.DistanceComparison.Closer;
                        beamCuts.Add(cur_cut);
                    }
                }
            }
        }
    }

}
