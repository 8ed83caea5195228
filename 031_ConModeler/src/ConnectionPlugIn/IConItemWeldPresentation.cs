/*
 * Declares a stateless contract for turning weld check results and stress result arrays into 2D
 * scenes and 3D beam draw data, filtered by a list of component indices.
 */
using System;
using System.Collections.Generic;
using GALVENO.Results;
using CI.SceneDrw2D;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConItemWeldPresentation
    {
        /// <summary>
        /// The three weld methods share one signature and return nothing, so their output can only
        /// come back through the passed tuple list or other side effects.
        /// </summary>
        void FillSceneGetGraphWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components);
        void GetGraphWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components);
        void CalcScaleWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components);
        void FillSceneGrapStressDiagrams(IResultsBeamDrawData3D stressDiagram, Scene2D scene, List<int> components);
        /// <summary>
        /// Takes a single component index, unlike the other methods, which take a list of
        /// components.
        /// </summary>
        IResultsBeamDrawData3D GetGrapStressDiagram(List<double[]> resData, int component);
        void CalcScaleStressDiagrams(List<double[]> resData, IResultsBeamDrawData3D stressData);
    }
}
