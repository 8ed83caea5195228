/*
 * Builds a text report of the topology classification for debugging. It reads the main beam, its
 * three joint topologies, its 3D axis vectors and every classified beam, and joins them into one
 * string. Nothing is modified.
 */
using System;
using System.Linq;
using GALVENO;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;

namespace SyneLin.Connections.Topology
{
  public partial class ConTypologyFactory
  {
    /// <summary>
    /// Each header and formatted line ends in a newline, but the per-beam entries under the last
    /// two headers are appended back to back with no separator.
    /// </summary>
    public string GetDebugTypologyResults()
    {
      string str1 = "Joint direction:\n";
      string str2 = string.Format("Main beam: {0}, {1}, {2}, {3}\n", this.MainBeam.Beam.BIMId, this.MainBeam.Beam.Section.Name, this.MainBeam.Beam.Section.Id, this.classifiedBeam.Position);
      string str3 = "Main beam joint topology: " + FormatHalfaxisVectors(this.MainBeam.JointTopology);
      string str4 = "Adjacent point A joint topology: " + FormatHalfaxisVectors(this.MainBeam.AdjacentPointATopology);
      string str5 = "Adjacent point B joint topology: " + FormatHalfaxisVectors(this.MainBeam.AdjacentPointBTopology);
      CI.Geometry3D.Vector3D normalVector = this.MainBeam3DAxis.NormalVector;
      // Components go through string.Format with the current culture, so the decimal separator can
      // differ between machines.
      string str6 = string.Format("Main beam normal vector: ({0},{1},{2})\n", (object) normalVector.X, (object) normalVector.Y, (object) normalVector.Z);
      CI.Geometry3D.Vector3D direction = this.MainBeam3DAxis.Direction;
      string str7 = string.Format("Main beam axis vector: ({0},{1},{2})\n", (object) direction.X, (object) direction.Y, (object) direction.Z);
      CI.Geometry3D.Vector3D startVector = this.MainBeam3DAxis.StartVector;
      string str8 = string.Format("Main beam to start vector: ({0},{1},{2})\n", (object) startVector.X, (object) startVector.Y, (object) startVector.Z);
      string classifiedBeams = "Classified beams:\n";
      // Each tuple becomes "Beam: BIMId, Item1, Item2, Item3", appended to the captured local, so
      // two beams read as "Beam: 7, 1, 2, aBeam: 8, ...".
      this.ClassifiedBeams.Select<ValueTuple<int, int, string, ClassifiedBeam>, string>((Func<ValueTuple<int, int, string, ClassifiedBeam>, string>) (p => string.Format("Beam: {0}, {1}, {2}, {3}", new object[] { p.Item4.Beam.BIMId, p.Item1, p.Item2, p.Item3 }))).ForEach<string>((Action<string>) (p => classifiedBeams += p));
      string jointGroups = "Joint Groups:\n";
      // One MaterialDef element is emitted per classified beam, with its BIMId as the ID
      // attribute.
      this.ClassifiedBeams.Select<ValueTuple<int, int, string, ClassifiedBeam>, string>((Func<ValueTuple<int, int, string, ClassifiedBeam>, string>) (p => string.Format("<MaterialDef ID=\"{0}\"/>", p.Item4.Beam.BIMId, (object) p.Item4.Index))).ForEach<string>((Action<string>) (p => jointGroups += p));
      string str9 = "\n";
      return string.Concat(new string[] { str1, str2, str3, str4, str5, str6, str7, str8, classifiedBeams, jointGroups, str9 });
    }
  }
}
