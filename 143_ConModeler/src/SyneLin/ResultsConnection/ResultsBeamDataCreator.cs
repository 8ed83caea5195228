using AnalysisModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.StructModel.Loading;
using SyneLin.CalculationModel;
using SyneLin.Common.UserPreferences;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ResultsConnection
{
  /// <summary>
  /// This class provides methods for collecting data about forces of beam ends that are be sent to Connection module. The data are calculated from member forces for all load
  /// cases (Can be specific load case, envelope, ...)
  /// </summary>
  public static class ResultsBeamDataCreator
  {

    /// <summary>
    /// Fills the dictionary of forces at beam ends. There is one item for each end point - end point has ConnectorId.
    /// </summary>
    /// <param name="analysisModel">The class covering traditional analysis models - those carrying node
    /// loads and members loads.</param>
    /// <param name="members">The dictionary of problem structure Members defined by some unique integer id.</param>
    /// <param name="results">The class providing results storage in the resulting report.</param>
    /// <param name="reader">1D FEM results provider</param>
    /// <param name="memEndFroces">Dictionary of forces at ends of beam coresponding to end connection Ids.</param>
    public static void BeamEndForces(
      IAnalysisModel analysisModel,
      IDictionary<int, GALVENO.StructModel.Structure.IMember1D> members,
      IResultsData results,
      GALVENO.Results.IFemResultsProvider reader,
      IDictionary<int, IList<float[]>> memEndFroces)
    {
      if (analysisModel != null && analysisModel.MapConnectorElement != null)
      {
        foreach (KeyValuePair<int, IList<int>> item in analysisModel.MapConnectorElement)
        {
          int ConnectorId = item.Key;
          IList<float[]> forces = new List<float[]>();
          foreach (int memberId in item.Value)
          {
            float[] val = new float[6];
            for (int i = 0; i < 6; i++)
            {
              val[i] = 0;
            }
            CI.DataModel.IModelItem modelItem = members[memberId];
            int numSec = reader.GetNumSection(modelItem);
            var elementsIdent = new FEMIdent(true, 0);
            int inx = numSec - 1;
            IIdentSection identSection = null;
            double offset = 0;

            elementsIdent.Inx = inx;
            // this will fill the identSection
            reader.GetDx(results.ResultsSettings.TypeResults, modelItem, elementsIdent, ref identSection);

            var combiDesc = new GALVENO.StructModel.Loading.CombiDescription(1);
            combiDesc.DescriptionType = CombiDescriptionType.LoadCaseEnv;

            float[] elemVal = null;
            // this will fill the elemval
            reader.GetResultsVal(results.ResultsSettings.TypeResults, modelItem, elementsIdent, offset, ref combiDesc, ref elemVal);

            var elemValMagn = results.ResultsSettings.ActResultsProp.magnitude;

            SetValue(ref val, elemVal, 0);
            val[1] = elemVal[1];
            val[2] = elemVal[2];
            val[3] = elemVal[3];
            val[4] = elemVal[4];
            val[5] = elemVal[5];
            forces.Add(val);
          }

          memEndFroces.Add(ConnectorId, forces);
        }
      }
    }

    private static void SetValue(ref float[] boltVal, float[] val, int i)
    {
      if (Math.Abs(boltVal[i]) < Math.Abs(val[i]))
        boltVal[i] = val[i];
    }
  }
}
