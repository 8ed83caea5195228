/*
 * Exposes a prestressing tendon's stored data to a script engine through a wrapper whose plain
 * properties read and write the underlying data object directly. Script-text fields become
 * evaluated objects instead. The generic base class holds the engine and data and provides helpers
 * that evaluate a script to one object, ask the engine for an array, or parse comma-separated
 * numbers. The tendon wrapper wraps the line vertex input once in its constructor and evaluates
 * geometry and material lazily on first read, caching the result.
 */
using System.Collections.Generic;
using System.Globalization;
using GALVENO.StructModel.Geometry;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Extensions;
using SyneLin.DRDesignDRModel2DClearSript;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.GeometricItems;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection.Polygon;
using GALVENO.StructModel.Libraries.Common.BasicTypes.Structures;

namespace SyneLin.DRDesign.Wrapper
{
    public class PrestressingTendonDataWrp : DRDesignParamWrapper<PrestressingTendonData>, IPrestressingTendonDataParam
    {
        /// <summary>
        /// Cache for the evaluated polygon. Because the getter tests for null, a blank script or a
        /// result that is not a polygon leaves it null, so the script is evaluated again on every
        /// read.
        /// </summary>
        private IPolygon2D mGeometryPoints;
        private IEnumerable<IMaterial> mMaterial;
        private ILine2DInputParam mLineVertexesInputData;

        public PrestressingTendonDataWrp(IDRDesignScriptEngine engine, PrestressingTendonData data)
            : base(engine, data)
        {
            // When the data has no line vertex input, LineVertexesInputData stays null.
            if(data.LineVertexesInputData != null)
            {
                mLineVertexesInputData = new Line2DInputWrp(engine, data.LineVertexesInputData);
            }
            // Init runs after the line wrapper is set, so an override can rely on it; the base
            // implementation does nothing.
            Init();
        }

        public string MaterialName { get => Data.MaterialName; set => Data.MaterialName = value; }
        public double ReinfRatio { get => Data.ReinfRatio; set => Data.ReinfRatio = value; }
        public bool IsOptimized { get => Data.IsOptimized; set => Data.IsOptimized = value; }
        public bool POM { get => Data.POM; set => Data.POM = value; }
        public int OperationId { get => Data.OperationId; set => Data.OperationId = value; }
        public string Name { get => Data.Name; set => Data.Name = value; }
        public TypeShapeInput TypeShapeInput { get => Data.TypeShapeInput; set => Data.TypeShapeInput = value; }
        /// <summary>
        /// After the first read, later changes to Data.GeometryPoints are not seen, because the
        /// cached polygon is returned.
        /// </summary>
        public IPolygon2D GeometryPoints { get => mGeometryPoints ?? (mGeometryPoints = EvaluateValue<IPolygon2D>(Data.GeometryPoints)); }
        public IEnumerable<IMaterial> Material
        {
            // Same lazy caching as GeometryPoints, but the engine builds the list from the script.
            get => mMaterial ?? (mMaterial = EvaluateList<IMaterial>(Data.Material));
        }
        public int Number { get => Data.Number; set => Data.Number = value; }
        public int NumberOfStrandsInLayer { get => Data.NumberOfStrandsInLayer; set => Data.NumberOfStrandsInLayer = value; }
        public int LoadCaseId { get => Data.LoadCaseId; set => Data.LoadCaseId = value; }
        public bool Calculated { get => Data.Calculated; set => Data.Calculated = value; }
        public PrestressingTendonType PrestressingTendonType { get => Data.PrestressingTendonType; set => Data.PrestressingTendonType = value; }
        public LineReinfTypeInput LineReinfTypeInput { get => Data.LineReinfTypeInput; set => Data.LineReinfTypeInput = value; }
        /// <summary>
        /// Read-only: the wrapper is created once in the constructor and always wraps the same
        /// input object.
        /// </summary>
        public ILine2DInputParam LineVertexesInputData { get => mLineVertexesInputData; }
        public double BegPointSigma { get => Data.BegPointSigma; set => Data.BegPointSigma = value; }
        public double EndPointSigma { get => Data.EndPointSigma; set => Data.EndPointSigma = value; }
        public Polyline GeneralLine { get => Data.GeneralLine; set => Data.GeneralLine = value; }

        public AnchorInputData BegAnchor { get => Data.BegAnchor; set => Data.BegAnchor = value; }
        public AnchorInputData EndAnchor { get => Data.EndAnchor; set => Data.EndAnchor = value; }
    }

    public abstract class DRDesignParamWrapper<T> where T : class
    {

        static readonly char[] commaSeparator = new char[] { ',' };

        private IDRDesignScriptEngine mEngine;
        private T mData;
        internal T Data
        {
            get => mData;
            set => mData = value;
        }

        internal IDRDesignScriptEngine Engine
        {
            get => mEngine;
        }

        protected DRDesignParamWrapper(IDRDesignScriptEngine engine, T data)
        {
            mEngine = engine;
            mData = data;
        }

        protected virtual void Init() { }


        protected V EvaluateValue<V>(string script) where V : class
        {
            // Null, empty or whitespace-only scripts give null without calling the engine.
            if (script.IsNullOrWhiteSpace())
                return null;

            object value = Engine.Evaluate(script);
            // The "as" cast yields null rather than throwing when the engine returns a different
            // type.
            return value as V;
        }

        protected IEnumerable<V> EvaluateList<V>(string script) where V : class
        {
            if (script.IsNullOrWhiteSpace())
                return null;

            return Engine.GetArrayFromModel<V>(script);
        }

        /// <summary>
        /// Parses numbers with the invariant culture, so "1.5, 2,,3" gives 1.5, 2 and 3. The empty
        /// entry is dropped, and leading spaces are accepted by double.Parse.
        /// </summary>
        protected IEnumerable<double> EvaluateList(string script)
        {
            if (script.IsNullOrWhiteSpace())
                return null;

            // RemoveEmptyEntries drops only zero-length pieces. A whitespace-only piece such as
            // the middle of ", ," stays in the list and makes double.Parse throw.
            string[] values = script.Split(commaSeparator, System.StringSplitOptions.RemoveEmptyEntries);
            List<double> result = new List<double>(values.Length);
            foreach (var item in values)
            {
                result.Add(double.Parse(item, CultureInfo.InvariantCulture));
            }

            return result;
        }
    }
}
