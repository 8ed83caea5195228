using System;
using System.Collections.Generic;
using System.IO;
using GALVENO.StructModel.Structure;

// Using CI
using GALVENO.StructModel;
using AnalysisModel;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Manages computation parameters that can be set by the user
    /// </summary>
    public class ConnectionSetup : IConnectionSetup
    {
        /// <summary>
        /// Defaults for a new setup. Lengths appear to be in metres, e.g. MinSize 0.01 and MaxSize
        /// 0.05.
        /// </summary>
        public ConnectionSetup()
        {
            MinSize = 0.01;
            MaxSize = 0.05;
            NumElement = 8;
            NumElementRhs = 16;
            WarnCheckLevel = 0.95;
            OptimalCheckLevel = 0.6;
            LimitPlasticStrain = 0.05;
            LimitDeformation = 0.03;
            LimitDeformationCheck = false;
            AnalysisGNL = false;
            WarnPlasticStrain = 0.03;
            DivisionCylindricalTubes = 24;
            DivisionRectangularTubes = 3;
            StopAtLimitStrain = false;
            AnchorLengthForStiffness = 8;
            ConcentrationFactor = 2.0;
            JointBetaFactor = 0.67;
            NumberIterations = 15;
            EffectiveAreaStressCoeff = 0.1;
            FrictionCoefficient = 0.25;
            Mdiv = 3;
            WeldEvaluationData = WeldEvaluation.Program;
            AddBoreHoles = true;
            SizeRefinement = 2.0;
            GammaInst = 1.2;
            GammaC = 1.5;
            PlateThicknessBoltCoeff = 0.5;
            PlateThicknessWeldCoeff = 0.5;
            MemberLengthRatio = 2.0;
            ExtensionLengthRationOpenSections = 1.25;
            ExtensionLengthRationCloseSections = 1.25;
            ShearGapElement = true;
            ShearGapSize = 1;
            CheckDetailing = false;
            StiffnessEvaluation = false;
            StiffnessFrameBraced = false;
            DistanceDiameterBetween = 2.2;
            DistanceDiameterEdge = 1.2;
            DistanceDiameterBetweenBP = 4;
            DeformationCapacity = true;
            ConeBreakoutCheckType = ConeBreakoutCheckType.PlateAndBolt;
            ApplyGeneralDiagram = false;
            // Worked numbers: d = 0.008 and A = π·d·d ≈ 2.011e-4.
            double d = 8e-3; //prumer
            double A = Math.PI * d * d; 
            double fy = 800000000; // Mpa 
            // Kt = 2.1e11 · 2.011e-4 / 0.2 ≈ 2.111e8. Ks reuses the same value.
            Kt = 2.1e11 * A / 0.2; //tah
            Ks = Kt; //smyk
            // Fls = Flt = 8e8 · 2.011e-4 ≈ 1.608e5.
            Fls = Flt = fy * A;
            Ktn = 1e-3;
            Ksn = 1e-3;

            ApplyBearingCheck = true;
            // 26.57° converted to radians, ≈ 0.4637.
            BearingAngle = Math.PI * 26.57 / 180;
            DecreasingFtrd = 0.85;
            WeldEccFactor = 0;
            WeldEpsFactor = 0.08;
            GammaM3 = 1.25;
            FactorPreloadBolt = 0.7;
            FrictionCoefficientPbolt = 0.3;
            WeldRefFactor = 1;

            BaseMetalCapacity = false;
            AlphaCC = 1.0;
            CrackedConcrete = true;
            //** RBP ISC ***//
            RigidBP = false;

            FatigueSectionOffset = 1.5;

            Multiply = 4.0;
            Nep = 6;
        }

        /// <summary>
        /// deprecated
        /// </summary>
        public CI.DataModel.IModelItem SteelSetup { get; set; }
        [Obsolete]
        public CI.DataModel.IModelItem ConcreteSetup { get; set; }

        public double LimitPlasticStrain { get; set; }
        public double LimitDeformation { get; set; }
        public bool LimitDeformationCheck { get; set; }
        public bool AnalysisGNL { get; set; }
        public double WarnPlasticStrain { get; set; }
        public double WarnCheckLevel { get; set; }
        public double OptimalCheckLevel { get; set; }
        public bool StopAtLimitStrain { get; set; }

        [Obsolete]
        private bool ApplyPlasticWeldElements { get; set; }
        [Obsolete]
        private double WeldKcoeff { get; set; }

        public bool AddBoreHoles { get; set; }
        public int DivisionCylindricalTubes { get; set; }
        public int DivisionRectangularTubes { get; set; }
        public int AnchorLengthForStiffness { get; set; }
        public double ConcentrationFactor { get; set; }
        public double JointBetaFactor { get; set; }
        public double FrictionCoefficient { get; set; }
        public double EffectiveAreaStressCoeff { get; set; }
        public int NumberIterations { get; set; }
        public int Mdiv { get; set; }
        public WeldEvaluation WeldEvaluationData { get; set; }

        public PrideZa.ConnectionBasicTypes.Data.PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadTypeSNIP { get; set; }
        public PrideZa.ConnectionBasicTypes.Data.WeldingTypeSNIP WeldingTypeSNIP { get; set; }
        public PrideZa.ConnectionBasicTypes.Data.WeldLoadTypeCHN WeldLoadTypeCHN { get; set; }
        public PrideZa.ConnectionBasicTypes.Data.FrictionJointServiceFactorSNIP FrictionJointServiceFactorSNIP { get; set; }
        public PrideZa.ConnectionBasicTypes.Data.WeldCheckMethodHK WeldCheckMethodHK { get; set; }

        public double GammaInst { get; set; }
        public double GammaC { get; set; }

        public double MemberLengthRatio { get; set; }
        public double ExtensionLengthRationOpenSections { get; set; }
        public double ExtensionLengthRationCloseSections { get; set; }

        public bool CheckDetailing { get; set; }
        public bool StiffnessEvaluation { get; set; }
        public bool StiffnessFrameBraced { get; set; }

        public double DistanceDiameterBetween { get; set; }
        public double DistanceDiameterEdge { get; set; }
        public double DistanceDiameterBetweenBP { get; set; }

        public PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

        public bool ApplyBearingCheck { get; set; }

        [Obsolete]
        public bool ApplyInteractionBolt { get; set; }

        public bool ApplyBetapInfluence { get; set; }

        public bool ApplyFillerPlateReductionFactor { get; set; }


        public double BearingAngle { get; set; }
        public double DecreasingFtrd { get; set; }
        public double WeldEccFactor { get; set; }

        [Obsolete]
        public bool ApplyBoltInteraction { get; set; }

        public double WeldEpsFactor { get; set; }
        public double WeldRefFactor { get; set; }

        public double FactorPreloadBolt { get; set; }
        public double GammaM3 { get; set; }
        public double FrictionCoefficientPbolt { get; set; }

        public bool BaseMetalCapacity { get; set; }
        public double AlphaCC { get; set; }
        public bool CrackedConcrete { get; set; }

        //** RBP ISC ***//
        public bool RigidBP { get; set; }
        public double BoltToEdgeDistParToLoad { get; set; }
        public double BoltToEdgeDistPerpToLoadBearing { get; set; }
        public double BoltToEdgeDistPerpToLoadPreloaded { get; set; }

        public PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS CrtCompCheckIS { get; set; }

        public double BoltMaxGripLengthCoeff { get; set; }
        public double AnchorsLoadTypeSNIP { get; set; }
        public double CoeffPryOutK { get; set; }
        public double GammaBt { get; set; }
        public double GammaNp { get; set; }
        public double GammaNc { get; set; }
        public double GammaVcp { get; set; }
        public double GammaVc { get; set; }
        public double FatigueSectionOffset { get; set; }

        //Editor3D

        /// <summary>
        /// Gets and sets:
        /// Minimal size of triangluar finite elements in elment groups for now used in Editor3D.
        /// </summary>
        public double MinSize { get; set; }

        /// <summary>
        /// Gets and sets:
        /// Maximal size of triangluar finite elements in elment groups for now used in Editor3D.
        /// </summary>
        public double MaxSize { get; set; }
        /// <summary>
        /// Gets and sets:
        /// 	Is a number of subdivisions within a finite element edge.
        /// </summary>
        /// <remarks>
        ///	The size and the number of triangular FE elements in the Element Group within the FE cutted mesh are affected by this parameter. Only converting
        ///	triangles to larger elements (from Fixed Cutting points) can overrule this tolerance.
        /// </remarks>
        public int NumElement { get; set; }

        /// <summary>
        /// Gets and sets:
        /// Is a factor used for refining of all generated zones near to the midplanes, especially in rectangular tubes, butt welds and near boltholes.
        /// </summary>
        /// <remarks>A size of finite elements and the number of Fixed Cutting Points are affected by this parameter. Only converting triangles to larger elements
        /// (from> Fixed Cutting Points) can overrule this tolerance. Bimetal cut close to surfaces of material with the higher Young's modulus</remarks>
        public double SizeRefinement { get; set; }
        //plastnost, mesh, check

        /// <summary>
        /// Gets and sets:
        /// Is coefficient which is used in AutoMesh for reducing the thickness of plate elements within bolts.
        /// </summary>
        /// <remarks>It helps to account for tensile stress concentration.</remarks>
        public double PlateThicknessBoltCoeff { get; set; }

        /// <summary>
        /// Gets and sets:
        /// Is coefficient which is used in AutoMesh for reducing the thickness of plate elements within butt welds.
        /// </summary>
        /// <remarks>It helps to capture membrane of the plate in joint</remarks>
        public double PlateThicknessWeldCoeff { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public bool BoltTensionLimitDecreased { get; set; }

        /// <summary>
        /// Gets and sets:
        /// With a shear gap element it is possible to change the compressive contact of material points.
        /// </summary>
        /// <remarks>
        /// This makes it possible to get a weak stiffness or even a stiffness of zero for tension of contacting surfases in steel-steel contacts.
        /// </remarks>
        public bool ShearGapElement { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public double BoltStiffnessCoefficientAxial { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public double BoltStiffnessCoefficientShear { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public bool StiffCoeffAlternative { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public double StiffCoeffC1 { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public double StiffCoeffC2 { get; set; }

        /// <summary>
        /// Gets and sets:
        /// Maximal thickness of gap element which is applied for pre-loaded bolts and for other bolts if the influence of contact - pressure is not applied.
        /// </summary>
        /// <remarks>A gap element is modelled as the nonlinear spring element connecting two material points in the plate and the end
        /// point of bolt element with the initial offset equal to the denoted gap. The initial thickness of gap element is calculated as the thickness of holes on one side of the
        /// endplate and the diameter of stiff element on the second side of the endplate and decreased with ShearGapSize coefficient.</remarks>
        public double ShearGapSize { get; set; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [Obsolete]
        public bool BucklingAnalysis { get; set; }

        public bool DeformationCapacity { get; set; }

        public double Multiply { get; set; }

        public int Nep { get; set; }
                
        public bool ApplyGeneralDiagram { get; set; }

        public double Kt { get; set; }
        public double Flt { get; set; }
        public double Ktn { get; set; }

        public double Ks { get; set; }
        public double Fls { get; set; }
        public double Ksn { get; set; }

        public int NumElementRhs { get; set; }

        public bool ReinforcedConcretePad { get; set;}
    }
}
