/*
 * Library command for a work plane. It defines the editor fields for the input method, the origin,
 * rotation angles or a normal vector, and a fatigue option, hides the fields the chosen method
 * does not use, and converts between LibItemData and WorkPlaneData. FromCM writes the plane origin
 * and the three stored parameters into the fields of the current method. ToCM reads them back and
 * builds the plane normal, either by rotating a matrix or from the normalized vector. It stores
 * that plane together with the raw parameters. Every step addresses fields through the myID enum
 * cast to int, so the define, validation and both conversions must stay in step.
 */
using SyneLin.WsLib; using GALVENO;using GALVENO.UI;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.WsLib.PlugIn;
using System;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;
using ConModeler.ConnectionPlugIn.LibCommand;
using SyneLin.Connections;
using ConModeler.Connection2D;
using ConModeler.Properties;
using GALVENO.UI.Form;
using CI.Geometry3D;
using SyneLin.Common;
using SyneLin.Connections.Model;
using SyneLin.Connections.View.Tools;
using CI.Geometry2D;
using CI.Model2D;
using System.Windows;
using CI.Geometry2D.Primitives;
using CI.Geometry2D.Toolkit;
using CI.Geometry2D.BuildingBlocks;
using SyneLin.Connections.Commands.DataProviders;
using CI.Geometry2D.Providers;
using CI.CrossSectionService;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using ConModeler.Connection2D.ToolProviders;

namespace ConModeler.ConnectionPlugIn {
  /// <summary>
  /// LibCommandItem passes GetType().GUID to the command factory, so this GUID decides which
  /// command data is created for this item.
  /// </summary>
  [Guid("42bcf790-dd87-4774-a8cf-9c7fa26f509a")]
  public class WorkPlaneCmd : LibCommandItem<WorkPlaneData> {
    /// <summary>
    /// Field ids come from enum positions, starting at MainGroup = 0. Inserting or reordering
    /// members shifts the ints that existing LibItemData is keyed by.
    /// </summary>
    public enum myID {
      MainGroup,
      InputMethod,
      OriginGroup,
      OriginX, OriginY, OriginZ,
      RotationGroup,
      RotX, RotY, RotZ,
      NormalGroup,
      NormX, NormY, NormZ,
      FatigueGroup, IsFatigue
    }

    #region Constructor
    public WorkPlaneCmd(IConnectionEditorContextProvider contextProvider)
      : base(contextProvider) {
    }
    #endregion

    #region Create Define
    public override void CreateMyDefine(LibItemDefine def) {
      def.AddGroupe((int)myID.MainGroup, Resources.WorkPlaneCaption, string.Empty);
      // The rotation method is the default, so a fresh item shows the rotation fields and hides
      // the normal ones.
      def.AddEnum<WorkPlaneInputMethod>((int)myID.InputMethod, Resources.WorkPlaneMethod,
        Resources.WorkPlaneMethod, WorkPlaneInputMethod.eRotation, LibCmdDefines.PlaneInputMethod);
      def.AddGroupe((int)myID.OriginGroup, Resources.WorkPlaneOrigin, string.Empty);
      def.AddDouble((int)myID.OriginX, "X", Resources.WorkPlane_X_TT, 0, TypeUnit.eLength);
      def.AddDouble((int)myID.OriginY, "Y", Resources.WorkPlane_Y_TT, 0, TypeUnit.eLength);
      def.AddDouble((int)myID.OriginZ, "Z", Resources.WorkPlane_Z_TT, 0, TypeUnit.eLength);
      def.AddGroupe((int)myID.RotationGroup, Resources.RotationCaption, string.Empty);
      def.AddDouble((int)myID.RotX, Resources.Cmd_WorkPlane_RotX, Resources.Cmd_WorkPlane_RotXTT, 0, TypeUnit.eAngle);
      def.AddDouble((int)myID.RotY, Resources.Cmd_WorkPlane_RotY, Resources.Cmd_WorkPlane_RotYTT, 0, TypeUnit.eAngle);
      // Rz gets a field and a default of 0, but MyValidate hides it for both methods. It can still
      // carry a value written by FromCM from Param3.
      def.AddDouble((int)myID.RotZ, "Rz", Resources.Rotation, 0, TypeUnit.eAngle);
      def.AddGroupe((int)myID.NormalGroup, Resources.WorkPlaneNormal, string.Empty);
      def.AddDouble((int)myID.NormX, "dX", Resources.WorkPlane_dx, 0, TypeUnit.eUnitLess);
      def.AddDouble((int)myID.NormY, "dY", Resources.WorkPlane_dy, 0, TypeUnit.eUnitLess);
      // The default normal (0, 0, 1) matches the global Z fallback ToCM uses for a zero vector.
      def.AddDouble((int)myID.NormZ, "dZ", Resources.WorkPlane_dz, 1, TypeUnit.eUnitLess);
      def.AddGroupe((int)myID.FatigueGroup, Resources.WorkPlaneFatigueAnalysis, string.Empty);
      def.AddBool((int)myID.IsFatigue, Resources.WrokPlaneCreateFatSections, null, false);
    }


    #endregion
    #region Initialize Operation
    /// <summary>
    /// Work planes need no operation setup, and the cleanup override below likewise leaves libData
    /// unchanged.
    /// </summary>
    public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData,
      IConnectionEditorContext context,
      CI.ApplicationSettings.PreDesign.IPDSettings pDSettings) {
    }
    #endregion

    #region CleanUp Default Values
    public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true) {
      return;
    }
    #endregion
    #region Validation
    public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context,
      ValidateResult ret) {
      // The result data is the same object that was passed in, unchanged.
      ret.ResData = data;
      WorkPlaneInputMethod m3 = data.ReadEnum<WorkPlaneInputMethod>((int)myID.InputMethod);
      // Each method hides the other method's fields through the indexer, which adds or overwrites
      // keys. eVector hides only RotX and RotY here, because RotZ is hidden below for both
      // methods. An unlisted method value hides neither set.
      switch (m3) {
        case WorkPlaneInputMethod.eRotation:
          ret.UnVisibility[(int)myID.NormalGroup] = true;
          ret.UnVisibility[(int)myID.NormX] = true;
          ret.UnVisibility[(int)myID.NormY] = true;
          ret.UnVisibility[(int)myID.NormZ] = true;
          break;
        case WorkPlaneInputMethod.eVector:
          ret.UnVisibility[(int)myID.RotationGroup] = true;
          ret.UnVisibility[(int)myID.RotX] = true;
          ret.UnVisibility[(int)myID.RotY] = true;
          break;
      }
      // Rz is always hiden
      ret.UnVisibility[(int)myID.RotZ] = true;

      //hide the Fatigue Group
      if (context?.DataWs?.HeaderData?.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue) {
        // Fatigue fields show only when the analysis check is eFatigue. A null context, DataWs or
        // HeaderData makes the chain compare null, so they are hidden too.
        ret.UnVisibility[(int)myID.FatigueGroup] = true;
        ret.UnVisibility[(int)myID.IsFatigue] = true;
      }

      // Always reports valid. Only an exception, caught in the base Validate, turns the result to
      // false.
      return true;
    }
    #endregion

    #region From CM
    public override void FromCM(LibItemData libData, WorkPlaneData cmdData, IConnectionEditorContext context) {
      libData.WriteEnum<WorkPlaneInputMethod>((int)myID.InputMethod, cmdData.Method);
      // Only the origin comes from the plane. The fields for the normal are refilled from Param1
      // to Param3, not from Plane.NormalVector.
      var p = cmdData.Plane.PointOnPlane;
      libData.WriteDouble((int)myID.OriginX, p.X);
      libData.WriteDouble((int)myID.OriginY, p.Y);
      libData.WriteDouble((int)myID.OriginZ, p.Z);

      // Param1 to Param3 mean angles or vector components depending on Method. An unknown method
      // throws after the origin has already been written.
      switch (cmdData.Method) {
        case WorkPlaneInputMethod.eRotation:
          libData.WriteDouble((int)myID.RotX, cmdData.Param1);
          libData.WriteDouble((int)myID.RotY, cmdData.Param2);
          libData.WriteDouble((int)myID.RotZ, cmdData.Param3);
          break;
        case WorkPlaneInputMethod.eVector:
          libData.WriteDouble((int)myID.NormX, cmdData.Param1);
          libData.WriteDouble((int)myID.NormY, cmdData.Param2);
          libData.WriteDouble((int)myID.NormZ, cmdData.Param3);
          break;
        default:
          throw new NotImplementedException();
      }

      //fatigue checkbox
      libData.WriteBool((int)myID.IsFatigue, cmdData.IsFatigue);
    }
    #endregion
    #region To CM
    public override void ToCM(WorkPlaneData cmdData, LibItemData libData, IConnectionEditorContext context) {
      var px = libData.ReadDouble((int)myID.OriginX);
      var py = libData.ReadDouble((int)myID.OriginY);
      var pz = libData.ReadDouble((int)myID.OriginZ);
      WorkPlaneInputMethod inputMethod = libData.ReadEnum<WorkPlaneInputMethod>((int)myID.InputMethod);
      // Method is set before the switch, so an unsupported value still lands in cmdData before the
      // exception.
      cmdData.Method = inputMethod;
      Vector3D vNor;
      switch (inputMethod) {
        case WorkPlaneInputMethod.eRotation:
          var rotX = libData.ReadDouble((int)myID.RotX);
          var rotY = libData.ReadDouble((int)myID.RotY);
          var rotZ = libData.ReadDouble((int)myID.RotZ);
          cmdData.Param1 = rotX;
          cmdData.Param2 = rotY;
          cmdData.Param3 = rotZ;

          // Rotations are applied in Z, Y, X order. Angles within 1e-9 of zero are skipped, so for
          // example Rx = 0.5 with Ry = Rz = 0 applies a single X rotation.
          Matrix44 rorM = new Matrix44();
          if (!Extension.IsZero(rotZ, 0.000000001)) {
            rorM.Rotate(rotZ, Axis.AxisZ);
          }

          if (!Extension.IsZero(rotY, 0.000000001)) {
            rorM.Rotate(rotY, Axis.AxisY);
          }

          if (!Extension.IsZero(rotX, 0.000000001)) {
            rorM.Rotate(rotX, Axis.AxisX);
          }

          // The plane normal is the Z axis of the rotated matrix, converted to the WPF vector type
          // Plane3D takes.
          vNor = rorM.AxisZ.ToMediaVector();
          break;
        case WorkPlaneInputMethod.eVector:
          var vx = libData.ReadDouble((int)myID.NormX);
          var vy = libData.ReadDouble((int)myID.NormY);
          var vz = libData.ReadDouble((int)myID.NormZ);
          // The raw, unnormalized components are kept so FromCM shows the user's numbers again.
          cmdData.Param1 = vx;
          cmdData.Param2 = vy;
          cmdData.Param3 = vz;
          vNor = new Vector3D(vx, vy, vz);
          // Normalizes the user vector, e.g. (0, 3, 4) becomes (0, 0.6, 0.8). A (0, 0, 0) input
          // has no direction to normalize to, so it falls back to the global Z axis.
          if (vNor.LengthSquared == 0) vNor = new Vector3D(0, 0, 1); else vNor.Normalize();
          break;
        default:
          throw new NotImplementedException();
      }
      // A new Plane3D replaces whatever plane cmdData held.
      Plane3D p3d = new Plane3D();
      p3d.NormalVector = vNor;
      p3d.PointOnPlane = new Point3D(px, py, pz);
      cmdData.Plane = p3d;

      //fatigue checkbox
      cmdData.IsFatigue = libData.ReadBool((int)myID.IsFatigue);
    }
    #endregion
  }
}
