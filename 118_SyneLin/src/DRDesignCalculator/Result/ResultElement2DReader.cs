/*
 * Reads 2D finite-element results of one result type from two files: an index file of 64-bit
 * integers and a float block file that holds the values. The index file is parsed once at
 * construction into a map from part id to section count and byte offset. The result type set in
 * the constructor picks the file identifier used to open both files, the number of floats per
 * record, the scale and the node class used by every read. Each read method looks up the element's
 * part and walks its records, which are stored section by section with all increments of a section
 * next to each other. The index map and block file are read only under one lock object.
 */
using AnalysisModel;
using GALVENO.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
  public class ResultElement2DReader : ResultReader
  {
    /// <summary>
    /// Chosen once per reader; every switch in the class branches on it and throws
    /// NotSupportedException for any other value.
    /// </summary>
    public enum ResultType
    {
      Stresses = 0,
      Strains = 1,
      InternalForces = 2,
      Criteria = 3,
      CriteriaConcrete = 4,
      ReinforcementStresses = 5,
    }

    readonly ResultType Type;

    /// <summary>
    /// Filled only in Init from the index file; the key is a part id, and the value gives the
    /// part's section count and the byte offset of its first record in the block file. A duplicate
    /// part id in the index makes Dictionary.Add throw during construction.
    /// </summary>
    IDictionary<int, BlockInfo> Parts;
    FloatBlockFile Blocks;

    /// <summary>
    /// Floats per record for reinforcement stresses; it stays 2 unless the type is
    /// ReinforcementStresses, in which case Init overwrites it with the third header value of the
    /// index file.
    /// </summary>
    int ReinforcementStressesCount = 2;

    /// <summary>
    /// Guards Parts and Blocks so that reads from different callers do not interleave on the shared
    /// block file.
    /// </summary>
    readonly object lck_lock = new object();

    /// <summary>
    /// numberIncrement goes to the base class, which supplies GetNumIncrements, the number of
    /// records stored per section; write is passed on to FloatBlockFile.Open.
    /// </summary>
    public ResultElement2DReader(ResultType resultType, IAnalysisModel analysisModel, int numberIncrement, bool write = false) :
      base(numberIncrement)
    {
      Type = resultType;
      Init(analysisModel, write);
    }

    void Init(IAnalysisModel analysisModel, bool write)
    {
      // This count is not the per-record count used by the read methods; here it is only passed to
      // OpenBlock and Path to select this result type's files.
      int dataCount = 0;
      switch (Type)
      {
        case ResultType.InternalForces:
          dataCount = 5;
          break;
        case ResultType.Stresses:
          dataCount = 6;
          break;
        case ResultType.Strains:
          dataCount = 15;
          break;
        case ResultType.Criteria:
          dataCount = 20;
          break;
        case ResultType.CriteriaConcrete:
          dataCount = 21;
          break;
        case ResultType.ReinforcementStresses:
          dataCount = 44;
          break;
        default:
          throw new NotSupportedException("not supported");
      }

      Parts = new Dictionary<int, BlockInfo>();
      Int64BlockReader blockReader = new Int64BlockReader();
      blockReader.OpenBlock(new[] { GetIndexFile(analysisModel) }, dataCount);

      // Three longs are always read from the start of the index. Value 0 is the number of part
      // entries, and value 2 is used only for ReinforcementStresses. Each long takes 8 bytes, so
      // index moves 8 for every value consumed.
      long[] values = new long[3];
      int index = 0;
      blockReader.Read(values, index, 3);
      long count = values[0];
      long numSections = values[1];
      index += 8;
      index += 8;
      // Only this type has a third header value, so its part entries start at byte 24 instead of
      // byte 16.
      if (ResultType.ReinforcementStresses == Type)
      {
        ReinforcementStressesCount = (int)values[2];
        index += 8;
      }
      // Each part entry is three longs: part id, section count and byte offset into the block
      // file. Example: with no third header value and count 2, the entries sit at bytes 16 and 40.
      for (int i = 0; i < count; i++)
      {
        blockReader.Read(values, index, 3);
        BlockInfo info;

        int partId = (int)values[0];
        info.ElementCount = (int)values[1];
        info.Offset = values[2];
        index += 8; index += 8; index += 8;

        Parts.Add(partId, info);
      }
      blockReader.CloseBlock();

      // The block file stays open for the reader's lifetime and is released by Closing or
      // Disposing.
      Blocks = new FloatBlockFile();
      bool res = Blocks.Open(Path(analysisModel, dataCount), write);
    }


    /// <summary>
    /// Returns one ResultElement2D per increment, each holding one node per section in section
    /// order. Because all increments of a section are stored next to each other, idx just advances
    /// one record per read. Example: with 3 increments and dataCount 8, section 1, increment 0 is
    /// at Offset + 3·32 = Offset + 96 bytes. A part missing from the index yields an empty list.
    /// </summary>
    internal IList<ResultElement2D> ReadElementResults(IFemElement2D element2D)
    {
      GetResultTypeInfo(out int dataCount, out float scale);
      IList<ResultElement2D> results = new List<ResultElement2D>();

      lock (lck_lock)
      {
        if (Parts.TryGetValue(element2D.Part.Id, out var info))
        {
          int idx = (int)info.Offset;
          for (int section = 0; section < info.ElementCount; section++)
          {
            float[] vals = new float[dataCount];
            int sectionId = element2D.GetSectionId(section);
            for (int increment = 0; increment < GetNumIncrements(); increment++)
            {
              // A result's SectionId holds its increment number, so this finds the result created
              // for this increment while reading section 0.
              ResultElement2D res = results.FirstOrDefault(r => r.SectionId == increment);
              if (res == null)
              {
                res = new ResultElement2D(element2D, increment);
                results.Add(res);
              }
              Blocks.Read(vals, idx, dataCount);
              ResultElement2DNode node = CreateResultElement2DNode(sectionId, true);
              node.AddResults(vals, scale);
              res.Element2DNodes.Add(node);
              // Each value is a 4-byte float, so one record spans 4 × dataCount bytes.
              idx += 4 * dataCount;
            }
          }
        }
      }


      return results;
    }

    /// <summary>
    /// Reads a polyline element's records as ReadPolyResults does, grouped per increment, then
    /// spreads them over the part's elements returned by FindFemPart. Element i−1 gets a copy of
    /// the section 0 node, a node at its first node id with section i's values, and a node at its
    /// last node id with section i+1's values, wrapping to section 1 after the last. Example: 4
    /// sections give elements 0, 1 and 2 the section pairs (1,2), (2,3) and (3,1). Null elements
    /// are skipped, and values are re-added with scale 1.
    /// </summary>
    [Obsolete]
    internal IList<ResultElement2D> ReadPolyResultsWithModel(IFemElement2DPoly element2D, IAnalysisModel analysisModel)
    {
      _ = analysisModel.FindFemPart(element2D.Part.Id, out IList<IFemElement2D> elements);
      GetResultTypeInfo(out int dataCount, out float scale);
      IList<ResultElement2D> results = new List<ResultElement2D>();

      lock (lck_lock)
      {
        if (Parts.TryGetValue(element2D.Part.Id, out var info))
        {
          int idx = (int)info.Offset;

          Dictionary<int, IList<ResultElement2DNode>> nodes = new Dictionary<int, IList<ResultElement2DNode>>();
          int section;

          for (section = 0; section < info.ElementCount; section++)
          {
            float[] vals = new float[dataCount];
            // Section 0 is keyed by the element's first node id and later sections by
            // SectionCoordinates[section − 1]; only the section 0 node is created with index
            // components.
            int index = section == 0 ? element2D.ElementFirstNodeId : element2D.SectionCoordinates[section - 1];
            for (int i = 0; i < GetNumIncrements(); i++)
            {
              if (!nodes.TryGetValue(i, out var resultNodes))
              {
                resultNodes = new List<ResultElement2DNode>();
                nodes.Add(i, resultNodes);
              }
                
              int res = Blocks.Read(vals, idx, dataCount);

              ResultElement2DNode node = CreateResultElement2DNode(index, section == 0);
              node.AddResults(vals, scale);
              resultNodes.Add(node);
              idx += 4 * dataCount;
            }
          }

          foreach (var kvp in nodes)
          {
            var nodess = kvp.Value;
            for (int i = 1; i < kvp.Value.Count; i++)
            {
              var eee = elements[i - 1];
              if (eee == null)
              {
                continue;
              }

              var res = results.FirstOrDefault(r => r.SectionId == kvp.Key && r.Element2D == eee);
              if (res == null)
              {
                res = new ResultElement2D(eee, kvp.Key);
                results.Add(res);
              }

              ResultElement2DNode nodeA = nodess[0].Clone() as ResultElement2DNode;
              res.Element2DNodes.Add(nodeA);
              ResultElement2DNode node = CreateResultElement2DNode(eee.ElementFirstNodeId, true);
              node.AddResults(nodess[i].Results, 1);
              res.Element2DNodes.Add(node);
              ResultElement2DNode nodeB = CreateResultElement2DNode(eee.ElementLastNodeId, true);
              nodeB.AddResults(nodess[i < nodess.Count - 1 ? i + 1 : 1].Results, 1);
              res.Element2DNodes.Add(nodeB);
            }
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Walks the records in the same way as ReadElementResults, but node keys come from the
    /// polyline's first node id and SectionCoordinates instead of GetSectionId, and only the
    /// section 0 node is created with index components.
    /// </summary>
    internal IList<ResultElement2D> ReadPolyResults(IFemElement2DPoly element2D)
    {
      GetResultTypeInfo(out int dataCount, out float scale);
      IList<ResultElement2D> results = new List<ResultElement2D>();

      lock (lck_lock)
      {
        if (Parts.TryGetValue(element2D.Part.Id, out var info))
        {
          int idx = (int)info.Offset;

          for (int section = 0; section < info.ElementCount; section++)
          {
            float[] vals = new float[dataCount];
            int index = (section == 0) ? element2D.ElementFirstNodeId : element2D.SectionCoordinates[section - 1];

            for (int increment = 0; increment < GetNumIncrements(); increment++)
            {
              ResultElement2D res = results.FirstOrDefault(r => r.SectionId == increment);
              if (res == null)
              {
                res = new ResultElement2D(element2D, increment);
                results.Add(res);
              }

              Blocks.Read(vals, idx, dataCount);

              ResultElement2DNode node = CreateResultElement2DNode(index, section == 0);
              node.AddResults(vals, scale);
              res.Element2DNodes.Add(node);
              idx += 4 * dataCount;
            }
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Re-reads each result's records directly into the Results arrays of its existing nodes. It
    /// finds the node by its section key and computes each record's position directly instead of
    /// using a running offset. It returns false if any Read returns 0, but it still reads the
    /// remaining records. Example: with 2 increments and dataCount 4, the result for increment 1 at
    /// section 2 is read at Offset + (2·2 + 1)·16 = Offset + 80.
    /// </summary>
    internal bool ValidateResults(IList<ResultElement2D> results)
    {
      int dataCount = 8;
      switch (Type)
      {
        case ResultType.InternalForces:
          dataCount = 8;
          break;
        case ResultType.Stresses:
          dataCount = 8;
          break;
        case ResultType.Strains:
          dataCount = 8;
          break;
        case ResultType.Criteria:
          dataCount = 2;
          break;
        case ResultType.CriteriaConcrete:
          dataCount = 4;
          break;
        case ResultType.ReinforcementStresses:
          dataCount = ReinforcementStressesCount;
          break;
        default:
          throw new NotSupportedException("not supported");
      }
      bool res = true;

      foreach (var result in results)
      {
        // The lock is taken once per result rather than around the whole loop, so other reads can
        // run between results.
        lock (lck_lock)
        {
          if (Parts.TryGetValue(result.Element2D.Part.Id, out var info))
          {
            int idx = (int)info.Offset;

            for (int section = 0; section < info.ElementCount; section++)
            {
              int index = -1;


              if (result.Element2D is IFemElement2D)
              {
                index = (result.Element2D as IFemElement2D).GetSectionId(section);
              }
              else
              if (result.Element2D is IFemElement2DPoly)
              {
                var element2D = result.Element2D as IFemElement2DPoly;
                index = section == 0 ? element2D.ElementFirstNodeId : element2D.SectionCoordinates[section - 1];
              }
              float[] vals = result.Element2DNodes.FirstOrDefault(r => r.ElementSectionId == index).Results;
             
              int pos = idx + (section * GetNumIncrements() + result.SectionId) * 4 * dataCount;
              res &= Blocks.Read(vals, pos, dataCount) != 0;
            }
          }
        }
      }

      return res;
    }



    /// <summary>
    /// Reads bond element records with the same layout as ReadElementResults. Its per-record count
    /// and scale repeat GetResultTypeInfo, and its node construction repeats
    /// CreateResultElement2DNode with index components always on.
    /// </summary>
    internal IList<ResultBondElement2D> ReadBondResults(IConcreteReinforcementBondElement element2D)
    {
      int dataCount = 8;
      float scale = 1.0f;
      switch (Type)
      {
        case ResultType.InternalForces:
          dataCount = 8;
          break;
        case ResultType.Stresses:
          dataCount = 8;
          break;
        case ResultType.Strains:
          dataCount = 8;
          break;
        case ResultType.Criteria:
          dataCount = 2;
          // Criteria values are passed to AddResults with scale −1, as in GetResultTypeInfo.
          scale = -1;
          break;
        case ResultType.CriteriaConcrete:
          dataCount = 4;
          break;
        case ResultType.ReinforcementStresses:
          dataCount = ReinforcementStressesCount;
          break;
        default:
          throw new NotSupportedException("not supported");
      }
      IList<ResultBondElement2D> results = new List<ResultBondElement2D>();

      lock (lck_lock)
      {
        if (Parts.TryGetValue(element2D.Part.Id, out var info))
        {
          int idx = (int)info.Offset;

          for (int section = 0; section < info.ElementCount; section++)
          {
            float[] vals = new float[dataCount];
            int index = element2D.GetSectionId(section);
            for (int increment = 0; increment < GetNumIncrements(); increment++)
            {
              ResultBondElement2D res = results.FirstOrDefault(r => r.SectionId == increment);
              if (res == null)
              {
                res = new ResultBondElement2D(element2D, increment);
                results.Add(res);
              }

              Blocks.Read(vals, idx, dataCount);


              ResultElement2DNode node = null;
              switch (Type)
              {
                case ResultType.InternalForces:
                  node = new ResultElement2DNodeForce(index, true);
                  break;
                case ResultType.Stresses:
                  node = new ResultElement2DNodeStress(index, true);
                  break;              
                case ResultType.Strains:
                  node = new ResultElement2DNodeStrains(index, true);
                  break;
                case ResultType.Criteria:
                  node = new ResultElement2DNodeCriteria(index, true);
                  break;
                case ResultType.CriteriaConcrete:
                  node = new ResultElement2DNodeCriteriaConcrete(index, true);
                  break;
                case ResultType.ReinforcementStresses:
                  node = new ResultElement2DNodeReinforcementStresses(index, ReinforcementStressesCount, true);
                  break;
                default:
                  throw new NotSupportedException("not supported");
              }
              node.AddResults(vals, scale);
              res.Element2DNodes.Add(node);
              idx += 4 * dataCount;
            }
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Maps the result type to its node class and passes addIndexComponents through unchanged; the
    /// reinforcement node also receives ReinforcementStressesCount.
    /// </summary>
    ResultElement2DNode CreateResultElement2DNode(int index, bool addIndexComponents)
    {
      switch (Type)
      {
        case ResultType.InternalForces:
          return new ResultElement2DNodeForce(index, addIndexComponents);
        case ResultType.Stresses:
          return new ResultElement2DNodeStress(index, addIndexComponents);
        case ResultType.Strains:
          return new ResultElement2DNodeStrains(index, addIndexComponents);
        case ResultType.Criteria:
          return new ResultElement2DNodeCriteria(index, addIndexComponents);
        case ResultType.CriteriaConcrete:
          return new ResultElement2DNodeCriteriaConcrete(index, addIndexComponents);
        case ResultType.ReinforcementStresses:
          return new ResultElement2DNodeReinforcementStresses(index, ReinforcementStressesCount, addIndexComponents);
        default:
          throw new NotSupportedException("not supported");
      }
    }

    /// <summary>
    /// Closes and disposes the block file and then clears the field, so a second call does nothing;
    /// Closing only closes the file and keeps the object.
    /// </summary>
    protected override void Disposing()
    {
      if (Blocks != null)
      {
        Blocks.Close();
        Blocks.Dispose();
        Blocks = null;
      }
    }

    protected override void Closing()
    {
      Blocks?.Close();    
    }

    /// <summary>
    /// Gives the number of floats per block-file record and the scale passed to AddResults; only
    /// Criteria uses a scale other than 1. These counts differ from the ones in Init, which only
    /// select the files.
    /// </summary>
    void GetResultTypeInfo(out int dataCount, out float scale)
    {
      dataCount = 8;
      scale = 1.0f;
      switch (Type)
      {
        case ResultType.InternalForces:
          dataCount = 8;
          return;
        case ResultType.Stresses:
          dataCount = 8;
          return;
        case ResultType.Strains:
          dataCount = 8;
          return;
        case ResultType.Criteria:
          dataCount = 2;
          scale = -1;
          return;
        case ResultType.CriteriaConcrete:
          dataCount = 4;
          return;
        case ResultType.ReinforcementStresses:
          dataCount = ReinforcementStressesCount;
          return;
        default:
          throw new NotSupportedException("not supported");
      }
    }

    /// <summary>
    /// Index entry for one part: the number of sections stored and the byte offset of its first
    /// record in the block file.
    /// </summary>
    private struct BlockInfo
    {
      public int ElementCount;
      public long Offset;
    }
  }
}
