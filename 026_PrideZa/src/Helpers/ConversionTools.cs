/*
 * Static helpers and one adapter used around connection data. SynchronizeDrawingSetup copies
 * display flags from a DrawingSetup onto a connection drawing setup's diagram plane.
 * ConvertElementsCollectionToString turns a recognised element collection into one
 * separator-joined text. IsAnyActiveLoad reports whether a connection has an active load with a
 * force or moment beyond 1e-6. SafConverterInput gives the SAF converter three things: the
 * project's country code, the SAF stream it was built with, and a persistence file beside the
 * project file.
 */
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.AppAutomation;
using PrideZa.BimImporter;
using PrideZa.Plugin;
using PrideZa.SAF2IOM;
using PrideZa.Store;
using Unity.Lifetime;
using PrideZa.Store.Presentation;
using SyneLin.IdeaProject;
using PrideZa.Structure.Circle;
using PrideZa.Structure;
using System.IO;
using SyneLin.IdeaProject.IdeaProjectData;
using SyneLin.IdeaProject.IdeaProjectHistory;
using SyneLin.WsBaseCore.Json;
using Unity;
using Unity.Builder;
using Unity.Exceptions;
using Unity.Extension;
using Unity.Injection;
using Unity.Policy;
using PrideZa.SettingsStore.Api;

namespace PrideZa.Helpers
{
    public static class ConversionTools
    {
        /// <summary>
        /// Copies each flag one to one onto target.DiagramPlane, which must already exist. Several
        /// flags are renamed on the way: DrawPlates becomes DrawConnectors, the DrawUfoPlane flags
        /// become VisibleFemUfo ones, and DrawUfoFinite and DrawUfoFiniteZeroElements become
        /// VisibleFeUfo and VisibleFeUfoZeroNodes. A new flag must therefore be paired by hand on
        /// both sides.
        /// </summary>
        public static void SynchronizeDrawingSetup(DrawingSetup drawingSetup, ConnectionDrawingSetup target)
        {
            target.DiagramPlane.DrawAtomic = drawingSetup.DrawAtomic;
            target.DiagramPlane.DrawAutomaticLines = drawingSetup.DrawAutomaticLines;
            target.DiagramPlane.DrawBolts = drawingSetup.DrawBolts;
            target.DiagramPlane.DrawConnectors = drawingSetup.DrawPlates;
            target.DiagramPlane.DrawCrossSectionEcc = drawingSetup.DrawCrossSectionEcc;
            target.DiagramPlane.DrawFillets = drawingSetup.DrawFillets;
            target.DiagramPlane.DrawIntermId = drawingSetup.DrawIntermId;
            target.DiagramPlane.DrawN = drawingSetup.DrawN;
            target.DiagramPlane.DrawStiffenerEcc = drawingSetup.DrawStiffenerEcc;
            target.DiagramPlane.DrawUfo = drawingSetup.DrawUfo;
            target.DiagramPlane.DrawWelds = drawingSetup.DrawWelds;
            target.DiagramPlane.DrawXs = drawingSetup.DrawXs;
            target.DiagramPlane.FsvMemberAxes = drawingSetup.FsvMemberAxes;
            target.DiagramPlane.FsvMemberDesignLine = drawingSetup.FsvMemberDesignLine;
            target.DiagramPlane.NsvMemberAxes = drawingSetup.NsvMemberAxes;
            target.DiagramPlane.NsvMemberDesignLine = drawingSetup.NsvMemberDesignLine;
            target.DiagramPlane.PsContractorAxes = drawingSetup.PsContractorAxes;
            target.DiagramPlane.PsContractorDesignLine = drawingSetup.PsContractorDesignLine;
            target.DiagramPlane.PsMemberAxes = drawingSetup.PsMemberAxes;
            target.DiagramPlane.PsMemberDesignLine = drawingSetup.PsMemberDesignLine;
            target.DiagramPlane.VisibleFemUfo = drawingSetup.DrawUfoPlane;
            target.DiagramPlane.VisibleFemUfoColumn = drawingSetup.DrawUfoPlaneColumn;
            target.DiagramPlane.VisibleFemUfoCompression = drawingSetup.DrawUfoPlaneCompression;
            target.DiagramPlane.VisibleFemUfoOrientation = drawingSetup.DrawUfoPlaneMemberOrientation;
            target.DiagramPlane.VisibleFemUfoTension = drawingSetup.DrawUfoPlaneTension;
            target.DiagramPlane.VisibleFeUfo = drawingSetup.DrawUfoFinite;
            target.DiagramPlane.VisibleFeUfoZeroNodes = drawingSetup.DrawUfoFiniteZeroElements;
        }

        /// <summary>
        /// Returns an empty string for null input or for a type no case matches. Each element
        /// contributes its Name, or prefix plus Id when the name is null or empty.
        /// AppConstants.ElementSeparator goes between items but not after the last. Example with
        /// prefix "M": elements ("B1", 3) and ("", 7) give "B1", the separator, then "M7".
        /// </summary>
        public static string ConvertElementsCollectionToString(this object value, string prefix)
        {
            var res = string.Empty;
            if (value != null)
            {
                List<(string Name, int Id)> elements = null;

                // Cases are tried in order, so a collection implementing more than one of these
                // interfaces is read through the first that matches.
                switch (value)
                {
                    case IEnumerable<GALVENO.StructModel.Structure.IElement1D> elements1D:
                        elements = elements1D.Select(e => (e.Name, e.Id)).ToList();
                        break;
                    case IEnumerable<GALVENO.StructModel.Structure.IConnectionPoint> connectionPoints:
                        elements = connectionPoints.Select(e => (e.Name, e.Id)).ToList();
                        break;
                    case IEnumerable<CI.Common.CheckMember.IDesignMember> designMembers:
                        elements = designMembers.Select(d => (d.Name, d.Id)).ToList();
                        break;
                    case IEnumerable<GALVENO.StructModel.Structure.ISubStructure> subStructures:
                        elements = subStructures.Select(e => (e.Name, e.Id)).ToList();
                        break;
                    default:
                        break;
                }

                // When no case matched, elements is null and the lifted comparison with null is
                // false, so the loop body never runs.
                for (int i = 0; i < elements?.Count; i++)
                {
                    var el = elements[i];
                    res += el.Name + (el.Name.IsNullOrEmpty() ? prefix + el.Id : string.Empty);
                    if (i < elements.Count - 1)
                    {
                        res += AppConstants.ElementSeparator;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Walks every active load effect and looks up the force set for each active-load ID it
        /// lists, skipping IDs missing from ConnData_Action_ActiveLoadID. Returns true at the first
        /// set where any of Fx, Fy, Fz, Mx, My or Mz is not Zero within 1e-6. Returns false for
        /// null data, when either dictionary is null, or when every referenced set is within that
        /// threshold.
        /// </summary>
        public static bool IsAnyActiveLoad(this ConnData ConnectionData)
        {
            if (ConnectionData?.ConnData_Action_ActiveLoadID != null && ConnectionData.ConnData_Action_LoadEffect != null)
            {
                foreach (var item in ConnectionData.ConnData_Action_LoadEffect.Values)
                {
                    if (item.IsActive)
                    {
                        foreach (var id in item.Where_ActiveLoadID)
                        {
                            if (ConnectionData.ConnData_Action_ActiveLoadID.TryGetValue(id, out var forces))
                            {
                                if (!forces.Fx.Zero(1e-6) || !forces.Fy.Zero(1e-6) || !forces.Fz.Zero(1e-6) || !forces.Mx.Zero(1e-6) || !forces.My.Zero(1e-6) || !forces.Mz.Zero(1e-6))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }

    #region Classes

    /// <summary>
    /// Keeps the project and stream it was built with and asks the project again on each request.
    /// </summary>
    internal class SafConverterInput : ISafConverterInput
    {
        private readonly SyneLin.IIdeaProject _ideaProject;
        private readonly Stream _safStream;

        public SafConverterInput(SyneLin.IIdeaProject ideaProject, Stream safStream)
        {
            _ideaProject = ideaProject;
            _safStream = safStream;
        }

        /// <summary>
        /// Read from the project info on every access and cast to the open-model enum, so both
        /// enums must keep the same underlying values.
        /// </summary>
        public SyneLin.OpenModel.CountryCode CountryCode
        {
            get
            {
                var ideaProjectInfo = _ideaProject.GetProjectInfo();
                return (SyneLin.OpenModel.CountryCode)ideaProjectInfo.ProjectMech.CountryCode;
            }
        }

        /// <summary>
        /// The caller owns and must dispose the returned stream. A writable stream starts from an
        /// empty file; a read-only stream uses OpenOrCreate, which never removes an existing file.
        /// </summary>
        public Stream GetPersistenceStream(bool writable = false)
        {
            return File.Open(GetPersistencePath(), writable ? System.IO.FileMode.Create : System.IO.FileMode.OpenOrCreate, writable ? FileAccess.Write : FileAccess.Read);
        }

        /// <summary>
        /// Returns the constructor's stream, the same instance each call; this class does not open,
        /// rewind or dispose it.
        /// </summary>
        public Stream GetSafStream()
        {
            return _safStream;
        }

        public bool PersistenceExists()
        {
            string safPath = GetPersistencePath();
            return File.Exists(safPath);
        }

        /// <summary>
        /// The project's file path with its extension changed to SafConverter.SafExtension, so the
        /// file sits next to the project with the same base name.
        /// </summary>
        private string GetPersistencePath()
        {
            return _ideaProject.FilePath.ChangeExtension(SafConverter.SafExtension);
        }
    }
    #endregion
}
