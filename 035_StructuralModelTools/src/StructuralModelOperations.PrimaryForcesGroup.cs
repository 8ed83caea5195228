/*
 * Combines per-member primary internal forces with the relative positions where they act, and
 * builds such forces from point loads along a chain of members. AddToAll merges one group's forces
 * into running totals: it first aligns the position grids with InsertPosition, then adds the
 * group's values at every position of the totals. PrimaryForcesGroup walks the members in order
 * with sorted point loads. It carries the current axial force and bending moments from load to
 * load and from member to member as global vectors, so each member reads them in its own local
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using GALVENO.Analysis;
using CI.Common;
using CI.DataModel.Useful;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using CI.Material.Metal;
using CI.ReinforcedSection;
using CI.Section;
using CI.Stress;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using Newtonsoft.Json;
using CI.CrossSection;
using static GALVENO.StructModel.Loading.LoadBuilder;
using System.Collections;
using PrideZa.Diagnostics;

namespace StructuralModelTools
{
    /// <summary>
    /// Metody pro přípravu modelu(Structuralmodel)
    /// </summary>
    public static partial class StructuralModelOperations
    {
        #region Private methods

        /// <summary>
        /// Forces and positions are index-aligned per member, and the totals are changed in place.
        /// Every member of forcesGroup must already be a key of forcesAll and relativePositionsAll,
        /// and the other way round, or a dictionary lookup throws.
        /// </summary>
        private static void AddToAll(IDictionary<IMember1D, IList<IInternalForce>> forcesAll,
            IDictionary<IMember1D, IList<double>> relativePositionsAll,
            IDictionary<IMember1D, IList<IInternalForce>> forcesGroup,
            IDictionary<IMember1D, IList<double>> relativePositionsGroup)
        {
            // On the first call the group's list objects are adopted as they are, so the totals
            // share those lists with the group.
            if (forcesAll.Count == 0)
            {
                foreach (var item in forcesGroup)
                {
                    var member = item.Key;
                    forcesAll.Add(member, item.Value);
                }

                foreach (var item in relativePositionsGroup)
                {
                    var member = item.Key;
                    relativePositionsAll.Add(member, item.Value);
                }
            }
            else
            {
                foreach (var item in forcesGroup)
                {
                    var member = item.Key;
                    var posAll = relativePositionsAll[member];
                    var posGroup = relativePositionsGroup[member];

                    var forces = forcesAll[member];

                    // Each new group position is added twice to the totals, with two cloned
                    // neighbouring forces, so a position can hold separate values on either side
                    // of a jump.
                    foreach (var position in posGroup)
                    {
                        int index;
                        if (InsertPosition(position, posAll, out index))
                        {
                            // InsertPosition returns true only with index at least 1, so a true
                            // result always passes this check.
                            if (index > 0)
                            {
                                posAll.Insert(index, position); // double
                                posAll.Insert(index, position); // double

                                if (index < forces.Count)
                                {
                                    var forceEnd = forces[index - 1];
                                    var newForceEnd = (forceEnd as InternalForce).Clone();
                                    var newForceStart = (forces[index] as InternalForce).Clone();

                                    forces.Insert(index, newForceEnd);
                                    forces.Insert(index, newForceStart);
                                }
                            }
                        }
                    }
                }

                // Second pass: each total force, at its aligned position, gets the group's force
                // read at that position.
                foreach (var item in forcesAll)
                {
                    var member = item.Key;
                    var posAll = relativePositionsAll[member];
                    var posGroup = relativePositionsGroup[member];

                    var forces = forcesGroup[member];

                    int j = 0;
                    foreach (var force in item.Value)
                    {
                        int posIndex = j++;

                        double relativePos = posAll[posIndex];
                        // Even indices count as segment starts, so GetForcesAtPosition can pick
                        // the value on the correct side of a pair of equal positions.
                        bool isStart = posIndex == 0 || posIndex % 2 == 0;
                        InternalForce addForce = PrimaryForcesBuilder.GetForcesAtPosition(forces, posGroup, relativePos, isStart);

                        force.Nx += addForce.Nx;
                        force.Mz += addForce.Mz;
                        force.My += addForce.My;
                        force.Mx += addForce.Mx;
                        force.Vy += addForce.Vy;
                        force.Vz += addForce.Vz;
                    }
                }
            }
        }

        /// <summary>
        /// Assumes positionsAll is ascending. Example with [0, 0.5, 1]: 0.3 returns true with index
        /// 1; 0.5 returns false with index 1; 1.2 returns false with index -1.
        /// </summary>
        private static bool InsertPosition(double positionGroup, IList<double> positionsAll, out int index)
        {
            // Tolerance for AEquals, which decides that a group position already exists.
            double rel = 1E-5;

            for (int i = 0; i < positionsAll.Count; i++)
            {
                double pos = positionsAll[i];
                if (positionGroup.AEquals(pos, rel))
                {
                    index = i;
                    return false;
                }
            }
            // Only strictly interior gaps are considered, so positions outside the range, or a
            // list with fewer than two entries, give -1.
            for (int i = 0; i < positionsAll.Count - 1; i++)
            {
                double pos = positionsAll[i];
                double pos2 = positionsAll[i + 1];
                if (pos < positionGroup && positionGroup < pos2)
                {
                    index = i + 1;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        [Obsolete("Stara metoda vyzadujici mit nastaveno excentricity kabelu - to nelze ted")]
        private static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForcesGroup(IList<IMember1D> members,
            IList<ILoadInPoint> loadsInPoint, IDictionary<IMember1D, IList<double>> relativePositions, bool postTen)
        {
            IDictionary<IMember1D, IList<IInternalForce>> forces = new Dictionary<IMember1D, IList<IInternalForce>>();

            // zajistim aby body byly seradne podle polohy
            loadsInPoint.BubbleSort(CompareImpulsPositions);
            // With post-tensioning, the last load after sorting ends the force run on its member.
            ILoadInPoint lastLip = null;
            if (postTen)
                lastLip = loadsInPoint.LastOrDefault();

            double f = -1, fM = -1;
            double N = 0, Mx = 0, My = 0;
            Vector3D p1GCS = new Vector3D(0, 0, 0);
            Vector3D p2GCS = new Vector3D(0, 0, 0);
            Vector3D p3GCS = new Vector3D(0, 0, 0);
            int index = 0;
            IInternalForce lastForce = null;
            foreach (var member in members)
            {
                index++;
                var lips = LipsOnMember(member.Elements, loadsInPoint);
                IList<IInternalForce> mRes = new List<IInternalForce>();
                forces.Add(member, mRes);

                var positions = new List<double>();
                relativePositions.Add(member, positions);


                // The carried global vectors are read in this member's local system just past its
                // start, giving the incoming N, Mx and My.
                Matrix44 m4inv = member.GetLCSToPosition(0.001) as Matrix44;

                Vector3D pll1 = m4inv.TransformToLCS(p1GCS);
                N = pll1.X;
                Vector3D pll2 = m4inv.TransformToLCS(p2GCS);
                Mx = pll2.Y;
                Vector3D pll3 = m4inv.TransformToLCS(p3GCS);
                My = pll3.Z;


                foreach (var lip in lips)
                {
                    double relative = (lip.LoadedObject as CI.Geometry3D.IPointOnLine).GetPosition();
                    var resF = CreateNullIForce();

                    m4inv = member.GetLCSToPosition(relative) as Matrix44;
                    Vector3D plocal = new Vector3D(lip.Fx, lip.Fy, lip.Fz);
                    Vector3D mlocal = new Vector3D(lip.Mx, lip.My, lip.Mz);
                    Vector3D pLCSLocal = m4inv.TransformToLCS(plocal);
                    Vector3D mLCSLocal = m4inv.TransformToLCS(mlocal);

                    // Load force and moment are in the local system at the load's own position;
                    // only the axial part and the moments feed the subtraction below.
                    InternalForce Mbp = new InternalForce(pLCSLocal.X, mLCSLocal.Y, mLCSLocal.Z);
                    Mbp.Vy = pLCSLocal.Y * f;
                    Mbp.Vz = pLCSLocal.Z * fM;

                    // The last load keeps the carried values instead of subtracting its own
                    // contribution.
                    if (lip == lastLip)
                    {
                        resF.Nx = N;
                        resF.Mz = Mx;
                        resF.My = My;
                    }
                    else
                    {
                        resF.Nx = N - Mbp.Nx;
                        resF.Mz = Mx - Mbp.Mz;
                        resF.My = My - Mbp.My;
                    }

                    // Eccentricities turn the axial force and moments into torsion and shears.
                    // Example: Nx = -100, Ey = 0.1, Ez = 0 give Vy = 10 and Vz = 0; Mz = 5, My =
                    // 2, Ey = 0.1, Ez = 0.2 give Mx = -(0.5 - 0.4) = -0.1.
                    resF.Mx = (resF.Mz * lip.Ey - resF.My * lip.Ez) * -1;
                    resF.Vy = resF.Nx * lip.Ey * -1;
                    resF.Vz = resF.Nx * lip.Ez * -1;

                    // lastForce is not cleared between members, so the previous load's result,
                    // re-evaluated with this load's eccentricities, is handed on before the
                    // current result is stored.
                    if (lastForce != null)
                    {
                        double lastMx = (lastForce.Mz * lip.Ey - lastForce.My * lip.Ez) * -1;
                        double lastVy = lastForce.Nx * lip.Ey * -1;
                        double lastVz = lastForce.Nx * lip.Ez * -1;
                        AddForcesFromPreviousImpulse(lastForce, lastMx, lastVy, lastVz, mRes, positions, relative);
                    }

                    mRes.Add(resF);
                    positions.Add(relative);

                    //nastavení dalších vstupů
                    N = resF.Nx;
                    Mx = resF.Mz;
                    My = resF.My;
                    p1GCS = new Vector3D(N, 0, 0);
                    p1GCS = m4inv.TransformToGCS(p1GCS);

                    p2GCS = new Vector3D(0, Mx, 0);
                    p2GCS = m4inv.TransformToGCS(p2GCS);

                    p3GCS = new Vector3D(0, 0, My);
                    p3GCS = m4inv.TransformToGCS(p3GCS);


                    lastForce = resF;

                    // After the last load a zero force is added 1e-6 further along, which makes
                    // the force drop to nothing there. The carried state resets and any remaining
                    // loads on this member are skipped.
                    if (lip == lastLip)
                    {
                        resF = CreateNullIForce();
                        mRes.Add(resF);
                        relative += 0.000001;
                        positions.Add(relative);

                        p1GCS = new Vector3D(0, 0, 0);
                        p2GCS = new Vector3D(0, 0, 0);
                        p3GCS = new Vector3D(0, 0, 0);
                        break;
                    }
                }
            }
            return forces;
        }
        #endregion
    }
}
