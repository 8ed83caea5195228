/*
 * Converts the bolt groups of a Tekla connection into bolt grids of the open model, and maps Tekla
 * beams to open-model cross-sections. AddBolts reads each bolt group's report properties and
 * derives head, nut, hole and thread sizes from the reported diameter. It then scales the group
 * origin and bolt positions by 0.001, collects the ids of the bolted parts and appends the grid to
 * the connection added last to the model. NormalizeProfileName shortens a profile name to a known
 * standard prefix. TeklaToIOM_CSS finds a cross-section by profile and grade, first in a cache,
 * then in the model, and only then builds a new one.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Point3d = Tekla.Structures.Geometry3d.Point;
namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Grid ids restart at 1 on each call and rise by one per bolt group, so they are unique
        /// only among the grids of one call. The model must already hold at least one connection,
        /// because every grid is appended to the last entry of openModel.Connections.
        /// </summary>
        public void AddBolts(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            int boltGridId = 1;
            BoltGroup boltGroup;
            foreach (var item in conDescriptor.BoltGroup.Values)
            {
                boltGroup = item;
                Hashtable hashtable = new Hashtable();
                // A key that receives no value reads back as null from the hashtable, and the
                // empty check below treats null as missing.
                bool boltSizeFounded = boltGroup.GetStringReportProperties(ProfileReportProperties, ref hashtable);

                string boltStandardStr = (string)hashtable[ProfileNameKey];
                string boltStandardStrand = (string)hashtable[FallbackProfileNameKey];
                // When the primary profile name is null or empty, the fallback name is used, so
                // the normalized Type comes from whichever name is present.
                if (string.IsNullOrEmpty(boltStandardStr))
                {
                    boltStandardStr = boltStandardStrand;
                }
                //Bolt standard
                boltStandardStr = NormalizeProfileName(boltStandardStr);

                Hashtable boltSizeInfo = new Hashtable();
                bool boltSizeInfoFound = boltGroup.GetDoubleReportProperties(DiameterReportProperties, ref boltSizeInfo);

                //Bolt Dimensions
                double boltDiameter = 1e-3 * (double)boltGroup.BoltSize; // size of bolt, unit in mm
                // Every derived size below comes from the reported diameter, not from BoltSize,
                // scaled from millimetres to metres; BoltSize only feeds Size.
                double boltDiameterInfo = 1e-3 * (double)boltSizeInfo[BoltDiameterKey];
                // Head and nut sizes are fixed ratios of the diameter. For a 20 mm bolt, d is
                // 0.02, head height and width are 0.034, nut height is 0.012, the hole is 0.021
                // and the thread length is 0.012.
                double boltHight = 1.7 * boltDiameterInfo; // Estimated only heigh
                double boltWidth = boltHight;
                double boltLengthOfNut = 0.6 * boltDiameterInfo; // Estimated only Height
                // HoleClearance receives the diameter plus one millimetre, which is the whole hole
                // size rather than the gap alone.
                double boltHolesDiameter = boltDiameterInfo + 1e-3;
                double boltLengthOfThread = 0.6 * boltDiameterInfo;

                // setup bolt data
                BoltGrid boltGrid = new BoltGrid();
                // Post-increment gives the first grid id 1 and the next grid id 2.
                boltGrid.Id = boltGridId++;
                boltGrid.ConnectedPartIds = new List<string>();
                boltGrid.Diameter = boltDiameterInfo;
                boltGrid.HeadHeight = boltHight;
                boltGrid.HeadWidth = boltWidth;
                boltGrid.NutHeight = boltLengthOfNut;
                boltGrid.HoleClearance = boltHolesDiameter;
                boltGrid.LengthOfThread = boltLengthOfThread;
                boltGrid.Size = boltDiameter;
                boltGrid.Type = boltStandardStr;
                // Standard keeps the raw fallback report value without normalization, while Type
                // holds the normalized name.
                boltGrid.Standard = boltStandardStrand;

                // setup bolt Coordinate system                
                BoltGrid boltGridCS = boltGrid;
                Tekla.Structures.Geometry3d.CoordinateSystem reportCS = boltGroup.GetCoordinateSystem();

                // Working coordinate system
                System.Windows.Media.Media3D.Point3D originWCS = TeklaExtensions.ToPoint3D(reportCS.Origin);
                Tekla.Structures.Geometry3d.Vector VectorX = reportCS.AxisX;
                Tekla.Structures.Geometry3d.Vector VectorY = reportCS.AxisY;
                // Taking X cross Y makes the normal complete a right-handed frame from the group's
                // two axes.
                Tekla.Structures.Geometry3d.Vector VectorNormal = Tekla.Structures.Geometry3d.Vector.Cross(reportCS.AxisX, reportCS.AxisY);

                BoltGrid boltGridBoltPosition = boltGridCS;
                Point3D boltPositionOrigin = new Point3D();
                // The origin is scaled by 0.001 to match the metre-based sizes above; the axis
                // vectors below only give directions and are copied unscaled.
                boltPositionOrigin.X = originWCS.X * 0.001;
                boltPositionOrigin.Y = originWCS.Y * 0.001;
                boltPositionOrigin.Z = originWCS.Z * 0.001;
                boltGridBoltPosition.BoltPositionOrigin = boltPositionOrigin;

                BoltGrid boltGridBoltPositionCS_X = boltGridCS;
                Vector3D vectorX = new Vector3D();
                vectorX.X = VectorX.X;
                vectorX.Y = VectorX.Y;
                vectorX.Z = VectorX.Z;
                boltGridBoltPositionCS_X.BoltPositionCS_X = vectorX;

                BoltGrid boltGridBoltPositionCS_Y = boltGridCS;
                Vector3D vectorY = new Vector3D();
                vectorY.X = VectorY.X;
                vectorY.Y = VectorY.Y;
                vectorY.Z = VectorY.Z;
                boltGridBoltPositionCS_Y.BoltPositionCS_Y = vectorY;

                BoltGrid boltGridBoltPositionCS_Normal = boltGridCS;
                Vector3D vectorNormal = new Vector3D();
                vectorNormal.X = VectorNormal.X;
                vectorNormal.Y = VectorNormal.Y;
                vectorNormal.Z = VectorNormal.Z;
                boltGridBoltPositionCS_Normal.BoltPositionCS_Normal = vectorNormal;

                BoltGrid boltGroupWrap = boltGridCS;

                //add bolts to bolt grid of a bolt group
                foreach (var point in boltGroup.BoltPositions)
                {
                    // Each position is cast to a Tekla point and scaled by 0.001, the same factor
                    // as the origin.
                    Point3d bolt = point as Point3d;

                    var boltGroupHelper = boltGroupWrap.Bolts;
                    // The Bolts list is created on first use, so a group with no positions leaves
                    // it unset.
                    if (boltGroupHelper == null)
                    {
                        boltGroupHelper = boltGroupWrap.Bolts = new List<Point3D>();
                    }

                    Point3D boltPositionCs = new Point3D();
                    boltPositionCs.X = bolt.X * 0.001;
                    boltPositionCs.Y = bolt.Y * 0.001;
                    boltPositionCs.Z = bolt.Z * 0.001;

                    boltGroupHelper.Add(boltPositionCs);

                }

                int partToBoltToId = boltGroup.PartToBoltTo.Identifier.ID;
                int partToBeBoltedId = boltGroup.PartToBeBolted.Identifier.ID;
                // The part bolted to is listed first, then the part being bolted, then any further
                // parts, in that order.
                boltGroupWrap.ConnectedPartIds.Add(partToBoltToId.ToString());
                boltGroupWrap.ConnectedPartIds.Add(partToBeBoltedId.ToString());

                if (boltGroup.OtherPartsToBolt != null)
                {
                    IEnumerator enumerator = boltGroup.OtherPartsToBolt.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            // Entries that are not Part objects are skipped, so only real parts
                            // add ids.
                            if (!(enumerator.Current is Part part))
                            {
                                continue;
                            }

                            List<string> mainPartNames = boltGroupWrap.ConnectedPartIds;
                            int partId = part.Identifier.ID;
                            mainPartNames.Add(partId.ToString());
                        }
                    }
                    finally
                    {
                        // The enumerator is disposed even when reading a part throws, matching
                        // what foreach would do.
                        if (enumerator is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }
                }

                // The grid belongs to the most recently added connection; with an empty
                // Connections list the index would be -1.
                List<BoltGrid> lastBoltGridCollection = openModel.Connections[openModel.Connections.Count - 1].BoltGrids;
                if (lastBoltGridCollection == null)
                {
                    List<BoltGrid> boltGridCollection = new List<BoltGrid>();
                    openModel.Connections[openModel.Connections.Count - 1].BoltGrids = boltGridCollection;
                    lastBoltGridCollection = boltGridCollection;
                }
                lastBoltGridCollection.Add(boltGroupWrap);
            }
        }
        private static string NormalizeProfileName(string boltStandard)
        {
            // Prefixes are tested in this order, so a name that starts with more than one of them
            // gets the earlier one.
            if (boltStandard.StartsWith(IdeaConstants.CE))
            {
                boltStandard = IdeaConstants.CE;
            }
            else if (boltStandard.StartsWith(IdeaConstants.DINENISO))
            {
                boltStandard = IdeaConstants.DINENISO;
            }
            else if (boltStandard.StartsWith(IdeaConstants.EN15048))
            {
                boltStandard = IdeaConstants.EN15048;
            }
            else if (boltStandard.StartsWith(IdeaConstants.AFNORNFE))
            {
                boltStandard = IdeaConstants.AFNORNFE;
            }
            else if (boltStandard.StartsWith(IdeaConstants.ANSIASMEB))
            {
                boltStandard = IdeaConstants.ANSIASMEB;
            }
            else if (boltStandard.StartsWith(IdeaConstants.BS3692))
            {
                boltStandard = IdeaConstants.BS3692;
            }
            else if (boltStandard.StartsWith(IdeaConstants.CNS))
            {
                boltStandard = IdeaConstants.CNS;
            }
            else if (boltStandard.StartsWith(IdeaConstants.GB))
            {
                boltStandard = IdeaConstants.GB;
            }
            else if (boltStandard.StartsWith(IdeaConstants.GOST))
            {
                boltStandard = IdeaConstants.GOST;
            }
            else if (boltStandard.StartsWith(IdeaConstants.ISO))
            {
                boltStandard = IdeaConstants.ISO;
            }
            else if (boltStandard.StartsWith(IdeaConstants.JIS))
            {
                boltStandard = IdeaConstants.JIS;
            }

            // A name matching no listed prefix is returned unchanged.
            return boltStandard;


        }
        /// <summary>
        /// Reads and writes a static field, so the value is shared by every instance of the class.
        /// </summary>
        public static List<RelationWeldBentPlate> relationWeldBentPlates
        {
            get
            {
                return weldBentPlateRelations;
            }
            set
            {
                weldBentPlateRelations = value;
            }
        }

        /// <summary>
        /// Lookups run from cheapest to most costly: the cache, then the model's existing sections,
        /// then a new conversion. Each path stores its result in the cache under the same key.
        /// </summary>
        public CrossSection TeklaToIOM_CSS(OpenModel openStructModel, Beam beam)
        {
            CrossSectionFilter filter = new CrossSectionFilter();
            filter.OpenModel = openStructModel;
            filter.ProfileName = beam.Profile.ProfileString;
            filter.Grade = beam.Material.MaterialString;
            // The key joins profile and grade with no separator; for example, "HEA200" with "S355"
            // gives "HEA200S355".
            string key = filter.ProfileName + filter.Grade;
            if (crossSectionCache.ContainsKey(key))
            {
                // Any later call with the same profile and grade returns this cached instance
                // without searching the model again.
                crossSectionCache.TryGetValue(key, out var cachedCrossSection);
                return cachedCrossSection;
            }

            // When a matching section is already in the model, the first matching one is reused
            // and cached instead of a new one being added.
            if (filter.OpenModel.CrossSections.Exists(new Predicate<CrossSection>(filter.MatchesProfile)))
            {
                // The first section in the model that matches the filter is reused and cached, so
                // no duplicate is added.
                var crossSection = filter.OpenModel.CrossSections.Find(new Predicate<CrossSection>(filter.MatchesProfile));
                crossSectionCache.Add(key, crossSection);
                return crossSection;
            }

            // Only cold-formed and parameter sections are added to the model here. Any other kind
            // is still cached and returned, so later calls reuse it without adding it.
            CrossSection openStructCS = TeklaToIOM_CSS_Connection(filter.OpenModel, beam);

            if (openStructCS is CrossSectionGeneralColdFormed crossSectionGroup)
            {
                filter.OpenModel.CrossSections.Add(crossSectionGroup);
            }

            if (openStructCS is CrossSectionParameter parameterCS)
            {
                filter.OpenModel.CrossSections.Add(parameterCS);
            }

            // Caching after the add makes the next request for this profile and grade return the
            // same instance.
            crossSectionCache.Add(key, openStructCS);
            return openStructCS;
        }
    }
}
