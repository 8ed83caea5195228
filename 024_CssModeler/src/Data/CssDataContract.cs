/*
 * Root record of a cross-section modeller project for DataContract serialization: a version
 * number, project data, report setup and id-keyed dictionaries of materials, cross-sections,
 * matrices, internal forces and design data. CreateDefault gives a new project with every
 * collection empty except one linked pair: internal forces 1 in matrix 1. Dispose only suppresses
 * finalization and releases nothing.
 */
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    [DataContract]
    public class CssDataContract : IDisposable
    {
        public CssDataContract()
        {
        }

        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public ProjectData ProjectData { get; set; }

        [DataMember]
        public Dictionary<int, MaterialData> Material { get; set; }

        [DataMember]
        public Dictionary<int, CrossSectionData> CrossSection { get; set; }

        [DataMember]
        public Dictionary<int, MatrixData> Matrixes { get; set; }

        [DataMember]
        public Dictionary<int, InternalForces> InternalForces { get; set; }

        [DataMember]
        public Dictionary<int, DesignData> Design { get; set; }

        [DataMember]
        public ReportSetupData ReportSetup { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public static CssDataContract CreateDefault()
        {
            CssDataContract dt = new CssDataContract();
            dt.Version = 0;
            dt.ProjectData = ProjectData.CreateDefault();
            dt.Design = new Dictionary<int, DesignData>();
            dt.CrossSection = new Dictionary<int, CrossSectionData>();
            dt.Material = new Dictionary<int, MaterialData>();
            dt.InternalForces = new Dictionary<int, InternalForces>();
            dt.Matrixes = new Dictionary<int, MatrixData>();
            dt.ReportSetup = new ReportSetupData();
            InitializeNewData(dt);
            return dt;
        }

        /// <summary>
        /// The link runs both ways, so code following either side finds the other: the forces hold
        /// MatrixId and the matrix lists the forces' Id. Dictionary keys are the records' own Ids.
        /// </summary>
        private static void InitializeNewData(CssDataContract dt)
        {
            InternalForces f = new InternalForces();
            f.Id = 1;
            // f1 and f are the same object, as are matrix_g and matrix.
            InternalForces f1 = f;

            MatrixData matrix = new MatrixData();
            matrix.Id = 1;
            matrix.Type = TypeDesign.ULS;
            matrix.System = TypeSystem.Principal;
            matrix.Name = "no matrix";
            MatrixData matrix_g = matrix;

            f1.MatrixId = matrix_g.Id;
            matrix_g.InternalForcesIds.Add(f1.Id);
            dt.InternalForces.Add(f1.Id, f1);
            dt.Matrixes.Add(matrix_g.Id, matrix_g);
        }
    }
}
