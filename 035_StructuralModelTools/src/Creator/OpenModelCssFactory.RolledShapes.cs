/*
 * Copies a structural-model cross-section into an OpenModel CrossSectionParameter, with one static
 * method per shape kind. Each method copies the Guid and Name, takes the first entry of Components
 * cast to the expected shape class, sets CrossSectionType, then appends named ParameterDouble
 * values read from that shape. What a parameter name holds depends on the type: s_v7 carries H for
 * the L, U and S shapes but t for ShapeOHollow, so readers must check CrossSectionType before
 * using a value.
 */
using System;
using System.Linq;
using CI.CrossSection;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.ModelTypes.CrossSection;
using GALVENO.StructModel.SemanticModel.HelperInterfaces.CrossSection;
using GALVENO.StructModel.SemanticModel.ModelComponents.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;


namespace StructuralModelTools.Creator
{
  public static partial class OpenModelCssFactory
  {
    #region CrossSectionBase

    public static void ConvertShapeL(CrossSectionParameter ooObj1, ICrossSection smObj1)
    {
      ooObj1.Id = smObj1.Guid;
      ooObj1.Name = smObj1.Name;
      // First() throws on an empty Components collection; if the first component is not a ShapeL,
      // the as cast yields null and the first property read below throws NullReferenceException.
      var shape = smObj1.Components.First() as ShapeL;
      ooObj1.CrossSectionType = CrossSectionType.ShapeL;

      // Values are added with Add after anything Parameters already holds, in the order v1, v7,
      // v8, v9.
      var scsheet = ooObj1.Parameters;

      var p31 = new ParameterDouble ();
      p31.Name = CssParameterList.s_v1;
      p31.Value = shape.B ;
      scsheet.Add(p31);

      var p37 = new ParameterDouble ();
      p37.Name = CssParameterList.s_v7;
      p37.Value = shape.H ;
      scsheet.Add(p37);

      var p38 = new ParameterDouble();
      p38.Name = CssParameterList.s_v8; 
      p38.Value = shape.h1;
      scsheet.Add(p38);

      var p39 = new ParameterDouble ();
      p39.Name = CssParameterList.s_v9;
      p39.Value = shape.b2;
      scsheet.Add(p39);


    }


    public static void ConvertShapeU(CrossSectionParameter ooObj1, ICrossSection smObj1)
    {
      ooObj1.Id = smObj1.Guid;
      ooObj1.Name = smObj1.Name;
      var shape = smObj1.Components.First() as ShapeU;
      ooObj1.CrossSectionType = CrossSectionType.ShapeU;

      var scsheet = ooObj1.Parameters;

      var p31 = new ParameterDouble();
      p31.Name = CssParameterList.s_v1;
      p31.Value = shape.B ;
      scsheet.Add(p31);

      var p37 = new ParameterDouble();
      p37.Name = CssParameterList.s_v7;
      p37.Value = shape.H;
      scsheet.Add(p37);

      var p38 = new ParameterDouble();
      p38.Name = CssParameterList.s_v8;
      // s_v8 is written as a fixed 0 rather than a shape dimension, which keeps the same v1, v7,
      // v8, v9 run that ConvertShapeL writes.
      p38.Value = 0;
      scsheet.Add(p38);

      var p39 = new ParameterDouble();
      p39.Name = CssParameterList.s_v9;
      // Here s_v9 carries tw and s_v12 carries tb, whereas ConvertShapeS puts tw in s_v12 and tb
      // in s_v13.
      p39.Value = shape.tw;
      scsheet.Add(p39);

      var p42 = new ParameterDouble();
      p42.Name = CssParameterList.s_v12;
      p42.Value = shape.tb;
      scsheet.Add(p42);

      var p43 = new ParameterDouble();
      p43.Name = CssParameterList.s_v13;
      p43.Value = shape.tt;
      scsheet.Add(p43);

    }

    public static void ConvertShapeOHollow(CrossSectionParameter ooObj1, ICrossSection smObj1)
    {
      ooObj1.Id = smObj1.Guid;
      ooObj1.Name = smObj1.Name;
      var shape = smObj1.Components.First() as ShapeOHollow;
      ooObj1.CrossSectionType = CrossSectionType.ShapeOHollow;

      var scsheet = ooObj1.Parameters;

      // This shape yields only two entries, s_v1 and s_v7, with no v8 or v9.
      var p31 = new ParameterDouble();
      p31.Name = CssParameterList.s_v1; 
      p31.Value = shape.D;
      scsheet.Add(p31);

      var p37 = new ParameterDouble();
      p37.Name = CssParameterList.s_v7;
      p37.Value = shape.t;
      scsheet.Add(p37);
    }


    public static void ConvertShapeS(CrossSectionParameter ooObj1, ICrossSection smObj1)
    {
      ooObj1.Id = smObj1.Guid;
      ooObj1.Name = smObj1.Name;
      var shape = smObj1.Components.First() as ShapeS;
      ooObj1.CrossSectionType = CrossSectionType.ShapeS;


      var scsheet = ooObj1.Parameters;

      var p31 = new ParameterDouble();
      p31.Name = CssParameterList.s_v1;
      p31.Value = shape.B ;
      scsheet.Add(p31);

      var p37 = new ParameterDouble();
      p37.Name = CssParameterList.s_v7;
      p37.Value = shape.H ;
      scsheet.Add(p37);

      var p38 = new ParameterDouble();
      p38.Name = CssParameterList.s_v8;
      p38.Value = shape.h1;
      scsheet.Add(p38);

      var p39 = new ParameterDouble();
      p39.Name = CssParameterList.s_v9;
      p39.Value = shape.b2;
      scsheet.Add(p39);

      // Unlike ConvertShapeU, s_v12 and s_v13 here take tw and tb, so S writes six entries against
      // the four of ConvertShapeL.
      var p42 = new ParameterDouble();
      p42.Name = CssParameterList.s_v12;
      p42.Value = shape.tw;
      scsheet.Add(p42);

      var p43 = new ParameterDouble();
      p43.Name = CssParameterList.s_v13;
      p43.Value = shape.tb;
      scsheet.Add(p43);

    }

    #endregion
  }
}
