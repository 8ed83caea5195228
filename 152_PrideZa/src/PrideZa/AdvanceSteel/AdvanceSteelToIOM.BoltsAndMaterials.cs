/*
 * Converts Advance Steel bolt patterns, beam profiles and material names into OpenModel objects
 * during back-annotation. AddBolt builds a BoltGrid from one bolt pattern, with its scaled sizes,
 * its coordinate system, each bolt position and the ids of the parts it joins, and appends it to
 * the model's last connection. ASToIOM_CSS2 caches cross-section parameters by profile signature
 * in csStParameters, so each profile's cross section is added to the model once. GetMaterial2 and
 * GetConceteMaterial share MaterialCache, reusing model materials found by key name before
 * creating new ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADLink;
using Autodesk.AdvanceSteel.Connection;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.Connection.Types;
using Autodesk.AdvanceSteel.Connection.Macros;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Database;
using Autodesk.AdvanceSteel.DotNetRoots.NamingConvention;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Arrangement;
using Autodesk.AdvanceSteel.ModelAdministration;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using ASDataObjects;
using ASRepository;
using PrideZa.ConnectionServices;
using App.Singletons;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {

        #region BACKANNOTATION

        

        public void AddBolt(OpenModel openModel, ScrewBoltPattern bolt)
        {
            BoltGrid boltGrid = new BoltGrid();

            // Post-increment gives this grid the current counter value and advances BoltSequence,
            // so successive calls get consecutive ids, e.g. 5 then 6.
            boltGrid.Id = BoltSequence++;
            boltGrid.ConnectedPartIds = new List<string>();
            // Lengths and points are multiplied by MillimeterScale; the axis vectors below are
            // copied unscaled because they are directions, not lengths.
            boltGrid.Diameter = bolt.BoltDiameter * MillimeterScale;
            boltGrid.HeadDiameter = bolt.LengthH * MillimeterScale;
            boltGrid.DiagonalHeadDiameter = bolt.LengthH * MillimeterScale;
            boltGrid.HeadHeight = bolt.EdgeH * MillimeterScale;
            // The bore hole is the bolt diameter plus GageClassH, e.g. 20 + 2 = 22 before scaling.
            boltGrid.BoreHole = (bolt.BoltDiameter + bolt.GageClassH) * MillimeterScale;
            boltGrid.TensileStressArea = new NumberingStrategy().Number(bolt.BoltType.ToString(), bolt.BoltDiameter, true);
            boltGrid.NutThickness = bolt.Reference * MillimeterScale;
            boltGrid.AnchorLen = bolt.FiberDistance * MillimeterScale;
            boltGrid.Standard = bolt.Standard;
            boltGrid.Material = bolt.Grade;

            Point3d origin;
            Vector3d x, y, z;
            // GetCoordSystem returns the pattern's origin and its three axes through out
            // parameters.
            bolt.CS.GetCoordSystem(out origin, out x, out y, out z);

            boltGrid.Origin = new Point3D();
            boltGrid.Origin.X = origin.X * MillimeterScale;
            boltGrid.Origin.Y = origin.Y * MillimeterScale;
            boltGrid.Origin.Z = origin.Z * MillimeterScale;

            boltGrid.AxisX = new Vector3D();
            boltGrid.AxisX.X = x.X;
            boltGrid.AxisX.Y = x.Y;
            boltGrid.AxisX.Z = x.Z;

            boltGrid.AxisY = new Vector3D();
            boltGrid.AxisY.X = y.X;
            boltGrid.AxisY.Y = y.Y;
            boltGrid.AxisY.Z = y.Z;

            boltGrid.AxisZ = new Vector3D();
            boltGrid.AxisZ.X = z.X;
            boltGrid.AxisZ.Y = z.Y;
            boltGrid.AxisZ.Z = z.Z;

            Point3d[] boltsPosition;
            // Each bolt position is scaled and added to Positions; if the pattern has no bolts,
            // the loop never runs and Positions stays unset.
            bolt.GetAllBoltsPosition(out boltsPosition);

            foreach (var position in boltsPosition)
            {
                List<Point3D> list = boltGrid.Positions ?? (boltGrid.Positions = new List<Point3D>());
                var point = new Point3D();
                point.X = position.X * MillimeterScale;
                point.Y = position.Y * MillimeterScale;
                point.Z = position.Z * MillimeterScale;

                list.Add(point);
            }


            // Gets the ids of the plates taking part in this pattern, queried with the pattern's
            // own COP id.
            bolt.GetParticipatingPlatesIds(out var ids, bolt.GetCOPId());
            var objIds = ids.ToArray();
            for (var i = 0; i < objIds.Length; i++)
            {
                // Each id is converted with AsOldId to load the object; its handle string is the
                // default part id.
                var obj = FilerObject.GetFilerObject(objIds[i].AsOldId());
                long handle = obj.Handle;
                string plateId = handle.ToString();
                var plate = obj as Plate;
                if (plate != null)
                {
                    handle = plate.Handle;
                    // For plates the part number is appended to the handle, e.g. handle 1234 and
                    // part number "P1" give "1234P1".
                    plateId = handle.ToString() + plate.PartNumber;
                }

                List<string> plates = boltGrid.ConnectedPartIds;
                if (plates == null) boltGrid.ConnectedPartIds = (plates = new List<string>());

                plates.Add(plateId);
            }

            // The grid goes to the last connection, so Connections must hold at least one entry;
            // an empty list makes the index -1 and throws. BoltGrids is created on first use.
            List<SyneLin.OpenModel.Connection.BoltGrid> grids =
                (openModel.Connections[openModel.Connections.Count - 1].BoltGrids ??
                 (openModel.Connections[openModel.Connections.Count - 1].BoltGrids = new List<SyneLin.OpenModel.Connection.BoltGrid>()));
            grids.Add(boltGrid);
        }
        #endregion

        #region CSS Backannotation

        public CSStParameter ASToIOM_CSS2(ref OpenModel openStructModel, Beam beam)
        {
            // The signature of the beam's main profile is the cache key, so beams sharing a
            // profile share one cross section.
            string signature = ProfileSignature.Create(ProfileHelper.GetMainProfile(beam.GetProfType())).Signature;

            if (csStParameters.ContainsKey(signature))
            {
                csStParameters.TryGetValue(signature, out CSStParameter parameter);
                return parameter;
            }

            CSStParameter cSStParameter = new CSStParameter();
            cSStParameter.Beam = beam;

            cSStParameter.CrossSection = GetCrossSection(openStructModel, beam);

            //Save the data into lookup dictionary
            openStructModel.CrossSection.Add(cSStParameter.CrossSection);
            csStParameters.Add(signature, cSStParameter);

            return cSStParameter;
        }

        // https://forge.autodesk.com/en/docs/as/2022/cs/articles/Working-with-Material-Database.html
        /// <summary>
        /// Returns AS material defined by string matName
        /// </summary>
        public ASDataObjects.AstorBase.Material GetASMaterial(string matName)
        {
            // Queries the catalog material repository with a filter built from a resource string
            // and matName; FirstOrDefault yields null when nothing matches.
            var materialCOP = RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>(eDatabase.Catalog, -1);
            var foundMaterial = materialCOP.Where(string.Format(MessageResourceProvider.GetString(1306), matName)).FirstOrDefault();
            return foundMaterial;
        }

        protected Material GetMaterial2(OpenModel openStructModel, string beamMaterial)
        {
            var key = GetMaterialKey(beamMaterial);
            Material materialFound;
            // Without a key, the raw material name is the cache key and a steel material is built
            // from it.
            if (key == null)
            {
                if (!MaterialCache.TryGetValue(beamMaterial, out materialFound))
                {
                    materialFound = GetSteelMaterial(openStructModel, beamMaterial);
                    MaterialCache[beamMaterial] = materialFound;
                }
                return materialFound;
            }

            if (!MaterialCache.TryGetValue(key.Name, out materialFound))
            {
                // The model's steel list is searched first, then its concrete list, both by key
                // name.
                materialFound = (Material)openStructModel.MatSteel.Find(m => m.Name == key.Name) ??
                    openStructModel.MatConcrete.Find(m => m.Name == key.Name);

                if (materialFound == null)
                {
                    // When the model has no material of that name, one is created from the key and
                    // a non-conformity is recorded with the original name.
                    materialFound = GetSteelMaterial(openStructModel, key);
                    AddNonConformity(new Guid("1B7D3611-D88E-45F4-A941-6E3285267E8A"), beamMaterial);
                }
                // Caching by key.Name means different raw names that give the same key share one
                // material.
                MaterialCache[key.Name] = materialFound;
            }
            return materialFound;
        }

        protected Material GetConceteMaterial(OpenModel openStructModel, string concreteMaterial)
        {
            var key = GetMaterialKey(concreteMaterial);
            Material materialFound;
            if (!MaterialCache.TryGetValue(key.Name, out materialFound))
            {
                // Only the concrete list is searched before CreateConcreteMaterial; since
                // MaterialCache is shared with GetMaterial2, an entry already cached under this
                // key name is returned as it is.
                materialFound = openStructModel.MatConcrete.Find(m => m.Name == key.Name) ??
                    CreateConcreteMaterial(openStructModel, key);
                MaterialCache[key.Name] = materialFound;
            }
            return materialFound;
        }
        #endregion
    }
}
