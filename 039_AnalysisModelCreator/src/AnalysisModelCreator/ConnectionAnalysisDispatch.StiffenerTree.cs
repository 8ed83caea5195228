namespace AnalysisModelCreator
{
    using PrideZa.ConnectionBasicTypes;
    using AnalysisModel;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Data;
    using PrideZa.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CI.Geometry3D;
    using CI.StructuralElements;
    using SyneLin.ConnectionCalculator;
    using SyneLin.Connections;
    using AnalysisModelCreatorConnection;

    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Dispatch type of plate
        /// </summary>
        /// <param name="idPlate">plate id</param>
        /// <param name="plate">plate</param>
        /// <param name="analysisModelIn">input model</param>
        private PhysicalType1D DispatchTreeStiffener(int idPlate, IConnector plate, IAnalysisModel analysisModelIn)
        {
#pragma warning disable SA1312 // Variable names must begin with lower-case letter
            double E = 2.1E+11;
            double v = 0.3d;
#pragma warning restore SA1312 // Variable names must begin with lower-case letter

            MaterialIso matPlate = MaterialIso.CreateNew();
            matPlate.E = E;
            matPlate.Nu = v;
            // Isotropic shear modulus; with E = 2.1e11 and nu = 0.3 this gives about 8.08e10.
            matPlate.G = matPlate.E / (2d * (1d + matPlate.Nu));
            // Post-increment: the material takes the current counter value and the next material
            // gets a fresh id.
            matPlate.Id = lastMaterialId++;
            (analysisModelIn as AnalysisModelK2).Materials.Add(matPlate);

            // radius of tube
            double hb = plate.BoltAssembly.Diameter * 0.5;

            // add steel tube representing plate
            var tube = PhysicalType1D.CreateNew();
            tube.A = Math.PI * Math.Pow(hb, 2d);
            // The area above uses the full radius (half the diameter), but the inertias below use
            // a quarter of the diameter, so the tube is far less stiff in bending and torsion than
            // its area suggests. For a 20 mm bolt: A uses r = 10 mm, the inertias use r = 5 mm.
            hb *= 0.5;
            // Polar moment of a solid circle, pi/2 * r^4, twice the bending moments Iy and Iz
            // below.
            tube.It = Math.PI / 2 * Math.Pow(hb, 4d);
            tube.Iy = Math.PI / 4 * Math.Pow(hb, 4d);
            tube.Iz = Math.PI / 4 * Math.Pow(hb, 4d);
            tube.Id = idPlate;
            tube.MaterialId = matPlate.Id;

            return tube;
        }

        /// <summary>
        /// Dispatch type of plate made from more beams
        /// </summary>
        /// <param name="idPlate">plate id</param>
        /// <param name="plate">plate</param>
        /// <param name="analysisModelIn">input model</param>
        private PhysicalType1DComp DispatchTreeStiffenerYielding(int idPlate, IConnector plate, IAnalysisModel analysisModelIn)
        {
            double E = 2.1E+11;
            double v = 0.3d;

            // number of beam elements per 1 plate
            int divisions = 6;

            // area of one beam element
            double h = plate.BoltAssembly.Area / divisions;

            // distance of beam elements from the centre
            double radius = plate.BoltAssembly.Diameter * 0.5 * 2d / 3d;
            // The step is 2*pi / divisions, so the components go once around the circle.
            double angle = 2d * Math.PI / divisions;

            MaterialIso matPlate = MaterialIso.CreateNew();
            matPlate.E = E;
            matPlate.Nu = v;
            matPlate.G = matPlate.E / (2d * (1d + matPlate.Nu));
            matPlate.Id = lastMaterialId++;
            (analysisModelIn as AnalysisModelK2).Materials.Add(matPlate);

            IMatrix44 current44 = IMatrix44Static.Identity();
            current44.PopFrame();

            var comp = PhysicalType1DComp.CreateNew();
            comp.Id = idPlate;
            comp.MaterialId = matPlate.Id;

            List<int> types = new List<int>();
            // Runs divisions times (0..5), so six components are added, each with area h,
            // making the total area equal to the bolt area.
            for (int i = 0; i < divisions; i++)
            {
                // The point is placed with the frame as it stands before this iteration's
                // rotation, so the first component always lies on the local X axis.
                IPoint3D newPoint = current44.Transform(new Point3D(radius, 0, 0));
                // Component ids are 1-based (i + 1); the same empty types list is passed to every
                // component.
                var aeles = Physical1DComp.CreateNew(new System.Windows.Point(newPoint.X, newPoint.Y), h, matPlate.Id, Physical1DCompType.Line, i + 1, types, 0, 0);
                comp.Components.Add(aeles);
                // The same step is applied on top of the previous ones, so the points are evenly
                // spaced around the circle.
                current44.RotateLocal(angle, current44.AxisZ);
            }

            return comp;
        }

        /// <summary>
        /// get last indices for naming of generated physical object
        /// </summary>
        public int GetLastProperty(IAnalysisModel analysisModel)
        {
            // Starts from the stored counter, so the result is never lower than lastPropertyId
            // even if the model holds no properties.
            int maxID = lastPropertyId;
            // Shell thickness, 1D physical and bush ids share one id space; all three are scanned
            // so a new id does not clash with any of them.
            foreach (var thicknessObj in (analysisModel as AnalysisModelK2).Pshell)
            {
                if (maxID < thicknessObj.Id)
                {
                    maxID = thicknessObj.Id;
                }
            }

            foreach (var physicalObj in (analysisModel as AnalysisModelK2).Physical1D)
            {
                if (maxID < physicalObj.Id)
                {
                    maxID = physicalObj.Id;
                }
            }

            foreach (var pbObj in (analysisModel as AnalysisModelK2).PBush20s)
            {
                if (maxID < pbObj.Id)
                {
                    maxID = pbObj.Id;
                }
            }

            return maxID;
        }

        /// <summary>
        /// Creates BoltData instance
        /// </summary>
        /// <param name="plate">plate</param>
        /// <param name="connection">connection</param>
        /// <param name="preload">if true - preload is calculated</param>
        /// <param name="hasExtPlate">if true - has ext plate</param>
        /// <returns>new instance of BoltData.</returns>
        private BoltData CalcData(IConnector plate, IFastenerGrid connection, bool preload, bool hasExtPlate)
        {
            IList<int> steelGrades = connectionModel.GetSteelGradeIds();

            // The last argument is true only for the two quality mesh setups.
            BoltData newBoltData = new BoltData(plate.BoltAssembly, connection, preload, hasExtPlate, steelGrades, meshSetup.SetupType == MeshSetupType.Quality2D || meshSetup.SetupType == MeshSetupType.Quality3D);
            BoltData.CalcPlateParameters(newBoltData, plate);
            return newBoltData;
        }

        /// <summary>
        /// Creates IPBush representing list of bolts in bolt's grid. 
        /// </summary>
        /// <param name="idPlate">plate id</param>
        /// <param name="plate">plate</param>
        /// <param name="grid">list of bolts</param>
        /// <param name="deltaX">grid moving</param>
        /// <param name="deltaY">grid moving</param>
        /// <param name="Lcr">critical length (buckling)</param>
        /// <returns>instance of IPBush20</returns>
        private IPBush20 CreateBoltsFromGrid(int idPlate, IConnector plate, IBoltGrid grid, double deltaX, double deltaY, double Lcr, IMeshSetup meshSetup)
        {
            IPBush20 b;
            if (grid.Type == BoltShearType.HRCShear || grid.Type == BoltShearType.CShear)
            {
                // Shear-type grids return at once, so the mesh-type adjustments below apply only
                // to grids built for tension.
                return CreateBoltModel(idPlate, plate, grid, deltaX, deltaY); // of shear bolts
            }
            else
            {
                b = CreateConnection_Tension(idPlate, plate, grid, deltaX, deltaY, meshSetup, Lcr);
            }

            // HRCShear or CShear calculation
            if (meshSetup.MeshType == MeshType.AutoMeshCShear || meshSetup.MeshType == MeshType.AutoMeshHrcShear)
            {
                b.Ko = 1.01;
                b.Npbolt = 3;
                b.bInteraction = false;
                // Shear-mesh types use an interaction-free bush with Kd_5_6 from Ks times npsl.
                b.Kd_5_6 = b.Ks * b.npsl;
            }

            // User defined CShear
            if (meshSetup.MeshType == MeshType.AutoMeshCShearUser)
            {
                b.Ko = 1.01;
                b.Npbolt = 2;
                b.bInteraction = false;
                // The same, but split over the user-set number of plastic hinges; nPlasticHinges
                // must not be zero.
                b.Kd_5_6 = b.Ks * b.npsl / meshSetup.nPlasticHinges;
            }

            if (meshSetup.MeshType == MeshType.AutoMesh)
            {
                b.Kd_5_6 = b.Ks * b.npsl;
            }

            return b;
        }

        /// <summary>
        /// Checks whether grid has more rows
        /// </summary>
        /// <param name="grid">grid</param>
        /// <returns>result</returns>
        private bool HasMoreRows(IBoltGrid grid)
        {
            foreach (var bolt in grid.FastenerList)
            {
                // Returns true as soon as any bolt's assembly length is above 1.0; returns false
                // for an empty list.
                if (bolt.BoltAssembly.Length > 1d)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates IPBush representing bolts of the grid loaded in tension
        /// </summary>
        /// <param name="idPlate">plate id</param>
        /// <param name="plate">plate</param>
        /// <param name="grid">list of bolts</param>
        /// <param name="deltaX">grid moving</param>
        /// <param name="deltaY">grid moving</param>
        /// <param name="meshSetup">mesh setup</param>
        /// <param name="Lcr">critical length (buckling)</param>
        /// <returns>instance of IPBush20</returns>
        private IPBush20 CreateConnection_Tension(int idPlate, IConnector plate, IFastenerGrid grid, double deltaX, double deltaY, IMeshSetup meshSetup, double Lcr)
        {
            double area = plate.BoltAssembly.Area;
            double tensileArea = plate.BoltAssembly.TensileStressArea;
            double clampLength = grid.ClampLength;
            double fub = plate.BoltAssembly.Fub;

            // default bolt when its data are missing
            if (area < 1e-08)
            {
                double defaultRadius = 0.014;
                area = Math.PI * defaultRadius * defaultRadius;
                tensileArea = area;
                fub = 8e+08;
            }

            BoltData boltData = CalcData(plate, grid, false, false);

            double v = 0.3;
            double e = 2.1e+11;
            double g = e / (2d * (1d + v));

            double diameter = plate.BoltAssembly.Diameter;
            double headDiameter = plate.BoltAssembly.HeadDiameter;
            // The hole is taken 1 mm larger than the bolt diameter.
            double holeDiameter = diameter + 0.001;
            double headHeight = plate.BoltAssembly.HeadHeight;
            // Nut height is doubled to allow for two nuts.
            double nutsHeight = plate.BoltAssembly.NutHeight * 2d;

            IPBush20 bush = PBush20.CreateNew();
            bush.BoltStiffness = new BoltStiffness(e, diameter, headDiameter, holeDiameter, headHeight, nutsHeight, clampLength, 0d, area, tensileArea);
            bush.MaxTension = fub * tensileArea;
            // Rotational stiffness is 0.1 % of Kt, which is read from the bush after BoltStiffness
            // is assigned.
            bush.Krot = bush.Kt * 0.001;

            double slipFactor = CalculateSlipFactor(plate);
            double stiffnessRatio = CalculateStiffnessRatio(plate);

            // CalcData has already done this once; here it is run again before the tension and
            // check-type flags are set.
            BoltData.CalcPlateParameters(boltData, plate);
            boltData.IsTension = true;
            boltData.CheckType = meshSetup.CheckType;

            double shearResistance = codeBridge.GetShearResistance(boltData);
            SetShearParameters(bush, slipFactor, stiffnessRatio, shearResistance);

            bush.Gap = 0d;
            bush.Kmin = bush.Kt * 1e-05;
            // Shear stiffness 3*A*G/Lcr; Lcr must not be zero.
            bush.Kshear = 3d * area * g / Lcr;

            double factor;
            double gamma;
            codeBridge.GetTensionFactors(out factor, out gamma);

            double limitDeformation = codeBridge.GetLimitDeformation(plate.BoltAssembly.Length) * meshSetup.LimitStrainFactor;
            double tension = codeBridge.GetTensionResistance(boltData, limitDeformation);

            boltData.ProjectSettings = connectionModel.ProjectSettings;
            boltData.Materials = connectionModel.GetMaterials();

            double tensionCoefficient = codeBridge.GetTensionCoefficient(meshSetup.CheckType, boltData, limitDeformation);
            double deformationCoefficient = codeBridge.GetDeformationCoefficient(boltData, limitDeformation);
            // The code coefficients scale resistance and limit deformation before they are capped
            // against the bolt's own tensile capacity.
            tension *= tensionCoefficient;
            limitDeformation *= deformationCoefficient;

            // tension is limited by resistance of the bolt
            if (tension > bush.MaxTension)
            {
                factor *= bush.MaxTension / tension;
                limitDeformation *= tension / bush.MaxTension;
                tension = bush.MaxTension;
            }

            // The partial safety factor is applied last, after any cap.
            factor /= gamma;

            bush.DesignTension = tension;
            bush.bPreload = false;
            bush.bInteraction = true;
            bush.Delta = diameter * 0.01;
            bush.Ko = 0d;
            bush.Factor = factor;
            bush.LimitDeformation = limitDeformation;
            bush.Reduction = 0.98;
            bush.Precision = 1e-05;
            // The bush takes the plate id, the same space GetLastProperty scans.
            bush.Id = idPlate;

            return bush;
        }
    }
}
