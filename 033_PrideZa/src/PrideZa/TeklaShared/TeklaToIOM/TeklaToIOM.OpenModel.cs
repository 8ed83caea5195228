/*
 * Builds an open structural model from a Tekla selection. CreateIDEAOpenModel makes the empty
 * model with origin settings, and the Add methods then append data to it. AddConnectionToOpenModel
 * places one node at the centre of the selection, derives the connection id from the sorted main
 * beam identifiers, and then calls the member, beam data, anchor, weld, bolt, plate and rebar
 * conversions in a fixed order. AddMemberToOpenModel converts bars first and then turns each model
 * node into a connection point with its own descriptor. Nodes are shared through a point id table
 * and a search of existing points, and coordinates are scaled by 0.001 going in and by 1000 coming
 * back.
 */
using Holders;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.LinkTools;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Tekla;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tekla.Structures.Model;
using Geom = Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    /// <summary>
    /// This class converts Tekla model to PrideZa connection.
    /// </summary>
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Traces the centreline of a lipped channel as one open polyline, from the top lip end
        /// through the top flange, down the web, along the bottom flange to the bottom lip end,
        /// with every point offset by half the thickness. For height 200, widths 80, thickness 4
        /// and lips 20, the points are (78,180), (78,198), (2,198), (2,2), (78,2) and (78,20). Only
        /// the Outline of the region is set.
        /// </summary>
        public static Region2D CreateCenterline_CC(double height, double widthT, double widthB, double thickness, double lipT, double lipB)
        {
            var region = new Region2D();
            var pl = new PolyLine2D();
            var pt = new Point2D();
            pt.X = widthT - thickness * 0.5;
            pt.Y = height - lipT;
            pl.StartPoint = pt;
            var t = new LineSegment2D();
            var pt2 = new Point2D();
            pt2.X = widthT - thickness * 0.5;
            pt2.Y = height - thickness * 0.5;
            t.EndPoint = pt2;
            pl.Segments.Add(t);
            var t1 = new LineSegment2D();
            var pt3 = new Point2D();
            pt3.X = thickness * 0.5;
            pt3.Y = height - thickness * 0.5;
            t1.EndPoint = pt3;
            pl.Segments.Add(t1);
            var t2 = new LineSegment2D();
            var pt4 = new Point2D();
            pt4.X = thickness * 0.5;
            pt4.Y = thickness * 0.5;
            t2.EndPoint = pt4;
            pl.Segments.Add(t2);
            var t3 = new LineSegment2D();
            var pt5 = new Point2D();
            pt5.X = widthB - thickness * 0.5;
            pt5.Y = thickness * 0.5;
            t3.EndPoint = pt5;
            pl.Segments.Add(t3);
            var t4 = new LineSegment2D();
            var pt6 = new Point2D();
            pt6.X = widthB - thickness * 0.5;
            pt6.Y = lipB;
            t4.EndPoint = pt6;
            pl.Segments.Add(t4);
            region.Outline = pl;
            return region;
        }

        /// <summary>
        /// Reads and replaces the stored cross section conversion dictionary.
        /// </summary>
        public ConversionDictionaryString TableCrossSection
        {
            get { return crossSectionTableStore; }
            set { crossSectionTableStore = value; }
        }

        /// <summary>
        /// Reads and replaces the stored material conversion dictionary.
        /// </summary>
        public ConversionDictionaryString TableMaterials
        {
            get { return materialsTableStore; }
            set { materialsTableStore = value; }
        }

        /// <summary>
        /// Keeps the country code on this instance as well as in the origin settings, and sets
        /// cross sections to no conversion. The returned model holds no connections or nodes yet.
        /// </summary>
        public OpenModel CreateIDEAOpenModel(CountryCode countryCode)
        {
            this.CountryCode = countryCode;
            OpenModel osm = new OpenModel();
            
            OriginSettings originSettings = new OriginSettings();
            originSettings.CrossSectionConversionTable = SyneLin.OpenModel.CrossSectionConversionTable.NoConversion;
            originSettings.CountryCode = countryCode;
            osm.OriginSettings = originSettings;
            return osm;

        }

        public void AddConnectionToOpenModel(
            OpenModel openModel, 
            SelectedItemsInTS teklaSelection,
            ConnectionDescriptor connectionDescriptor)
        {
            ConnectionPoint connectionPoint = new ConnectionPoint();

            //add center point of connection into connetction point
            SyneLin.OpenModel.Geometry3D.Point3D point3D = AddNodeToOpenModel(TeklaHelper.GetCenterOfPointSelection(teklaSelection), openModel);
            // The node comes from AddNodeToOpenModel, so a second connection at the same centre
            // reuses the existing node.
            connectionPoint.Node = new ReferenceElement(point3D);

            //collect identifiers of main beams
            List<string> mainBeamIds = new List<string>();
            foreach (global::Tekla.Structures.Model.Beam bar in teklaSelection.MainBeams)
            {
                mainBeamIds.Add(bar.Identifier.ToString());
            }
            // Sorting makes the key independent of selection order, so the same set of main beams
            // always gets the same id from ConversionSelectionIdTable.
            mainBeamIds.Sort();

            //add id of connection point into convertor
            connectionPoint.Id = ConversionSelectionIdTable.AddOrGet(string.Join(ResourceStringProvider.GetString(679), mainBeamIds));
            connectionPoint.Name = string.Format(ResourceStringProvider.GetString(6577), connectionPoint.Id);
            // A ConnectionData entry with the new id is registered in the model before any members
            // are converted.
            var pointList = openModel.Connections;
            var connData = new ConnectionData();
            connData.ConnectionPointId = connectionPoint.Id;
            pointList.Add(connData);

            // Bars are converted with the connection point before that point is added to the
            // model.
            TeklaToIOMMembersConversion.AddBarsToOpenModel(this, openModel, connectionPoint, connectionDescriptor);

            openModel.AddObject(connectionPoint);

            // The remaining conversions run after the connection point is in the model and all use
            // the same descriptor.
            CollectBeamData(openModel, connectionDescriptor);
            TeklaToIOMAnchorsConversion.ReadAnchors(this, openModel, connectionDescriptor);
            TeklaToIOMWeldsConversion.AddWelds(this, openModel, connectionPoint, connectionDescriptor);
            TeklaToIOMBoltsConversion.AddBolts(this, openModel, connectionDescriptor);
            TeklaToIOMPlatesConversion.AddPlates(this, openModel, connectionDescriptor);
            TeklaToIOMRebarGroupsConversion.AddRebarGroups(this, openModel, connectionDescriptor);
        }

        /// <summary>
        /// Converts the members around the selection, then makes every node in the model a
        /// connection point with its own descriptor for cuts, beam data and anchors.
        /// </summary>
        public void AddMemberToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection)
        {
            ConnectionDescriptorFactory factory = ConnectionDescriptorFactory.Instance;
            var beam = TeklaHelper.GetCenterOfPointSelection(teklaSelection);
            var connectionDescriptor = factory.CreateNodeConnectionDescriptor(beam, teklaSelection.MainBeams, teklaSelection.AllObjects);

            // No connection point is passed here, since connection points are made per node
            // afterwards.
            TeklaToIOMMembersConversion.AddBarsToOpenModel(this, openModel, null, connectionDescriptor);


            // Loops over every node in the model, including nodes added before this call.
            foreach (var point in openModel.Point3D)
            {
                // Scales the stored coordinates back by 1000 so the descriptor is built in Tekla
                // coordinates.
                var teklaPoint = new Geom.Point(point.X * 1000, point.Y * 1000, point.Z * 1000);
                connectionDescriptor = factory.CreateNodeConnectionDescriptor(teklaPoint, teklaSelection.MainBeams, teklaSelection.AllObjects);

                ConnectionPoint connectionPoint = new ConnectionPoint();

                //add node into connection point
                connectionPoint.Node = new ReferenceElement(point);
                // The connection point takes the node's id, so node and connection ids match.
                connectionPoint.Id = point.Id;
                connectionPoint.Name = string.Format(ResourceStringProvider.GetString(6577), connectionPoint.Id);

                openModel.AddObject(connectionPoint);

                TeklaToIOMCutsConversion.AddCuts(this, openModel, connectionPoint, connectionDescriptor);
                CollectBeamData(openModel, connectionDescriptor);
                TeklaToIOMAnchorsConversion.ReadAnchors(this, openModel, connectionDescriptor);
            }
        }

        public SyneLin.OpenModel.Geometry3D.Point3D AddNodeToOpenModel(Geom.Point point1, OpenModel openStructModel)
        {
            var nodeSearch = new NodeSearchState();
            nodeSearch.ReferencePoint = point1;

            // Add ids into convertors
            string format = ResourceStringProvider.GetString(6594);
            // Builds the id key from the three coordinates, formatted with invariant culture so
            // the decimal separator does not change with locale. The id is fetched or registered
            // even when a matching point already exists.
            int pointId = ConversionPointIdTable.AddOrGet(string.Concat(
                point1.X.ToString(format, CultureInfo.InvariantCulture),
                point1.Y.ToString(format, CultureInfo.InvariantCulture),
                point1.Z.ToString(format, CultureInfo.InvariantCulture)));

            // find existing point
            SyneLin.OpenModel.Geometry3D.Point3D point3D = openStructModel.Point3D.Find(nodeSearch.MatchesPoint);
            // A matching point is returned as it is and keeps the id it was given earlier.
            if (point3D != null) return point3D;

            // New points are scaled by 0.001, so (1500, 0, 3000) is stored as (1.5, 0, 3.0).
            SyneLin.OpenModel.Geometry3D.Point3D point3DinM = new SyneLin.OpenModel.Geometry3D.Point3D()
            {
                X = point1.X * 0.001,
                Y = point1.Y * 0.001,
                Z = point1.Z * 0.001
            };

            point3DinM.Id = pointId;
            point3DinM.Name = point3DinM.Id.ToString();

            openStructModel.Point3D.Add(point3DinM);
            return point3DinM;
        }

        /// <summary>
        /// Returns the first point accepted by the matcher, or null when none matches.
        /// </summary>
        private SyneLin.OpenModel.Geometry3D.Point3D FindExistingNode(Geom.Point point, OpenModel openStructModel, int toleranceMicroMeters = 0)
        {
            var matcher = new PointMatcherAlt();
            matcher.AltReferencePoint = point;
            var point3D = openStructModel.Point3D.Find(matcher.MatchesAltPoint);
            if (point3D != null)
            {
                return point3D;
            }

            return null;
        }

        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
        {
            // Two NaNs count as equal, and so do any two infinities whatever their signs.
            if (double.IsNaN(leftValue) && double.IsNaN(rightValue) || double.IsInfinity(leftValue) && double.IsInfinity(rightValue))
            {
                return true;
            }

            // The difference is compared inclusively, so 1.0 and 1.0 + 5e-11 are equal under the
            // default tolerance. A NaN against any other value gives false.
            return Math.Abs(leftValue - rightValue) <= tolerance;
        }
    }
}
