/*
 * Collects the result readers a check expression needs, evaluates one named result value for a 2D
 * element, and assigns 1D elements and the filament containers at their chain ends to design-info
 * keys. The dictionary returned by GetExpresionResultValues is what GetValue takes as
 * resultReaders.
 */
using AnalysisModel;
using CI.Geometry2DInterop;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Formula;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using static SyneLin.DRDesignCalculator.Result.ResultElement2DReader;

namespace SyneLin.DRDesignCalculator.Check
{


  public static partial class CheckValue2DTools
  {
    /// <summary>
    /// Names are matched by substring on the modified expression, so a reader name inside a longer
    /// name is also picked up. The returned dictionary holds a reader per plain name, a null entry
    /// per composite name with sub-readers, and those sub-readers' readers.
    /// </summary>
    public static IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> GetExpresionResultValues(string expresion, out IEnumerable<string> values)
    {
      var expResultValues = new HashSet<string>();
      Dictionary<string, Tuple<ResultElement2DReader.ResultType, int>> readers = new Dictionary<string, Tuple<ResultElement2DReader.ResultType, int>>();
      var allReaders = ResultElement2DReader.Readers();
      var expresionModificated = CheckValue2DTools.ModifyExpression(expresion);

      foreach (var reader in allReaders)
      {
        if (expresionModificated.IndexOf(reader.Key) > -1)
        {
          readers[reader.Key] = reader.Value;
          expResultValues.Add(reader.Key);
        }
      }


      // A composite name is added to values even when its sub-reader list is empty, but then it
      // gets no dictionary entry.
      foreach (var readerPair in vr.Readers.Readers.ReadersList)
      {
        if (expresionModificated.IndexOf(readerPair.Key) > -1)
        {
          bool first = expResultValues.Add(readerPair.Key);

          first = true;
          foreach (var subReader in readerPair.Value)
          {
            if (first)
            {
              readers[readerPair.Key] = null;
              first = false;
            }
            if (!readers.ContainsKey(subReader))
            {
              readers[subReader] = allReaders[subReader];
            }
          }
        }

      }

      values = expResultValues;
      return readers;
    }


    public static double GetValue(string value, IDictionary<ResultType, ResultElement2DNode> resultElement, IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> resultReaders)
    {
      // stress values
      if (value.Equals("FzzTop+FzzBot", StringComparison.OrdinalIgnoreCase) || value.Equals("FzzBot-FzzTop", StringComparison.OrdinalIgnoreCase))
      {
        // Both force names use the same three inputs, with Fyy1 as the third; only the MainValues
        // accessor differs.
        float fzzTop = (float)ResultValueProvider.GetValue("FzzTop", resultElement, resultReaders);
        float fzzBot = (float)ResultValueProvider.GetValue("FzzBot", resultElement, resultReaders);
        float fyy = (float)ResultValueProvider.GetValue("Fyy1", resultElement, resultReaders);
        MainValues mv = new MainValues(fzzTop, fzzBot, fyy);

        if (value.Equals("FzzTop+FzzBot", StringComparison.OrdinalIgnoreCase))
        {
          return mv.GetFi();

        }
        else if (value.Equals("FzzBot-FzzTop", StringComparison.OrdinalIgnoreCase))
        {
          return mv.GetPsi();

        }


      }

      if (value.Equals("MmaxTop+MmaxBot", StringComparison.OrdinalIgnoreCase) || value.Equals("MminTop+MminBot", StringComparison.OrdinalIgnoreCase) || value.Equals("MminBot-MmaxTop", StringComparison.OrdinalIgnoreCase))
      {
        float mzzTop = (float)ResultValueProvider.GetValue("MzzTop", resultElement, resultReaders);
        float mzzBot = (float)ResultValueProvider.GetValue("MzzBot", resultElement, resultReaders);
        float myy = (float)ResultValueProvider.GetValue("Myy1", resultElement, resultReaders);
        MainValues mv = new MainValues(mzzTop, mzzBot, myy);
        if (value.Equals("MmaxTop+MmaxBot", StringComparison.OrdinalIgnoreCase))
        {
          return mv.GetFi();

        }
        else if (value.Equals("MminTop+MminBot", StringComparison.OrdinalIgnoreCase))
        {
          return mv.GetPsi();

        }
        else if (value.Equals("MminBot-MmaxTop", StringComparison.OrdinalIgnoreCase))
        {
          // The middle angle of the Fi/Psi pair is turned by a quarter turn, e.g. a middle angle
          // of 0 gives about 1.5708.
          return mv.GetFiPsi().MiddleAngle + Math.PI / 2.0;

        }
      }


      // Any other name goes through the reader map, and an unknown name gives NaN instead of an
      // error.
      if (!resultReaders.ContainsKey(value))
      {
        return double.NaN;
      }

      var tuple = resultReaders[value];

      ResultElement2DNode result;
      // The reader's result type picks the node, and its index picks the value inside that node. A
      // missing node also gives NaN.
      if (resultElement.TryGetValue(tuple.Item1, out result))
      {
        return result.GetValue(tuple.Item2);
      }

      return double.NaN;
    }
    public static IDictionary<IFemElement1D, int> GetReinforcementsMap(IDRDResultNonLinear result)
    {
      Dictionary<IFemElement1D, int> resultsMap = new Dictionary<IFemElement1D, int>();

      // Only 1D elements that are filament containers can be attached to the ends of a design
      // chain.
      List<AnalysisModel.IFemElement1D> dbs = result.GetAllIFemElement1D().Where(f => f is IFilamentContainer).ToList();

      //connect SM and DB
      foreach (var designInfo in result.GetAllDesignInfos())
      {
        foreach (var sm in designInfo.Value)
        {
          // Dictionary.Add throws on a repeated key, so each element must belong to only one
          // design info.
          resultsMap.Add(sm, designInfo.Key);
        }
        IFemElement1D start = designInfo.Value.FirstOrDefault();
        IFemElement1D end = designInfo.Value.LastOrDefault();
        // Pass 0 checks the first element's start point and pass 1 the last element's end point. A
        // one-element list has both ends checked, and an empty list is skipped.
        for (int p = 0; p < 2; p++)
        {
          IFemElement1D sm = null;
          if (p == 0)
          {
            sm = start;
          }
          else
          {
            sm = end;
          }
          //Connect DB with SM
          if (sm != null)
          {
            Pnt2D pnt2D = p == 0 ? sm.GetPosStart() : sm.GetPosEnd();

            // The first container whose polyline lies within 0.1 of the point is taken. A
            // container already mapped keeps the key of the design info that reached it first.
            IFemElement1D dbFound = dbs.Find(item => GeomUtils1D.IsPointOnPolyLine(item.GetPolyLine2D(), pnt2D, 0.1));
            if (dbFound != null && !resultsMap.ContainsKey(dbFound))
            {
              resultsMap.Add(dbFound, designInfo.Key);

            }
          }


        }

      }
      return resultsMap;
    }
  }
}
