/*
 * Computes the concrete-block support regions and their area for a base plate. It flattens the
 * contact-stress regions, moves the compression center into the block's local system and lets the
 * calculator filter regions when it supports that. It then asks the injected calculator for
 * supporting regions, unions them and clips the union to the block outline. An empty input gives
 * an empty result, and an empty clip falls back to the whole outline.
 */
using CI.Geometry2D;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CI.Geometry3D;
using CrtBlockSupportAreaResults = PrideZa.ConnectionBasicTypes.Data.CrtBlockSupportAreaResults;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
  public class CrtBlockSupportAreasCalculationWrapper
  {
    private ISupportingAreaCalculator crtBlockSupportAreaCalculator;
    public CrtBlockSupportAreasCalculationWrapper(ISupportingAreaCalculator crtBlockSupportAreaCalculator)
    {
      this.crtBlockSupportAreaCalculator = crtBlockSupportAreaCalculator;
    }

    public CrtBlockSupportAreaResults Calculate(IDictionary<int, IList<IRegion2D>> contactStressBorder, IConcreteBlock crtBlock, System.Windows.Media.Media3D.Point3D compressionCenter, IPlate defaultBasePlate, IConnectionModel connectionModel, ConModeler.ConnectionPlugIn.IConnectionSetup connectionSetup)
    {
      CrtBlockSupportAreaResults res = new CrtBlockSupportAreaResults();
      var data = new CrtBlockSupportAreaCalculatorData();
      data.CrtBlock = crtBlock;
      data.DefaultBasePlate = defaultBasePlate;
      data.ConnectionModel = connectionModel;
      data.ConnectionSetup = connectionSetup;
      // Flattens all region lists into one list; the dictionary keys are dropped.
      data.ContactStressBorderRegions = contactStressBorder.SelectMany(c => c.Value).ToList();

      //contact stress regions can be empty when NEN is used
      if (data.ContactStressBorderRegions.Count == 0)
        return res;

      // Converts the WPF point into the CI geometry point type that the block's LCS transform
      // takes.
      CI.Geometry3D.Point3D compressionCenter3DCI = new CI.Geometry3D.Point3D(compressionCenter.X, compressionCenter.Y, compressionCenter.Z);
      data.CompressionCenter = crtBlock.LCS.TransformToLCS(compressionCenter3DCI);
      // Snaps tiny coordinates to exactly zero: X = 0.00005 becomes 0, while X = -0.0002 is kept.
      data.CompressionCenter.X = Math.Abs(data.CompressionCenter.X) < 0.0001 ? 0 : data.CompressionCenter.X;
      data.CompressionCenter.Y = Math.Abs(data.CompressionCenter.Y) < 0.0001 ? 0 : data.CompressionCenter.Y;
      data.CompressionCenter.Z = Math.Abs(data.CompressionCenter.Z) < 0.0001 ? 0 : data.CompressionCenter.Z;

      // Only calculators that implement IFilterablePryingAreas filter the list, and that filtering
      // can remove every region; the check that follows then returns the empty result.
      if (crtBlockSupportAreaCalculator is IFilterablePryingAreas)
      {
        (crtBlockSupportAreaCalculator as IFilterablePryingAreas).FilterCompressedRegionsContainingCompressionCenter(data);
      }

      //contact stress regions can be empty when NEN is used
      if (data.ContactStressBorderRegions.Count == 0)
        return res;

      CrtBlockSupportAreasHelper.CreateFoundationGeometry(defaultBasePlate, crtBlock);

      IList<IRegion2D> crtBlkSupportingRegions = crtBlockSupportAreaCalculator.GetSupportingRegions(data);

      //create union
      ClipperController clipper = new ClipperController(couplingRatio: 5);
      clipper.Clear();
      clipper.Add(crtBlkSupportingRegions, ClipperLib.PolyType.ptSubject);
      // Merges overlapping supporting regions so that shared parts are counted once when the area
      // is summed.
      var supportingRegionsUnited = clipper.Union().ToArray();

      IMatrix44 lcs = defaultBasePlate.LCS;
      // The block outline is converted to 2D with the base plate's LCS before it is used as the
      // clip polygon.
      var outline2D = GeometryTools.ConvertTo2D(crtBlock.Geometry.Outline, lcs);

      clipper.Clear();
      clipper.Add(supportingRegionsUnited, ClipperLib.PolyType.ptSubject);
      clipper.Add(outline2D, ClipperLib.PolyType.ptClip);

      var intersected = clipper.Intersection().ToArray();
      res.SupportingRegions = intersected;

      // When the intersection is empty, the whole block outline counts as support, so the area
      // becomes the outline's area.
      if (res.SupportingRegions == null || res.SupportingRegions.Count == 0)
      {
        res.SupportingRegions = new List<IRegion2D>() { new Region2D(outline2D) };
      }

      var regionCharact = new Region2DCharacteristics();
      // The reported area is the A value of the region characteristics computed over all
      // supporting regions.
      res.SupportingArea = regionCharact.Calculate(res.SupportingRegions).A;

      return res;
    }
  }
}
