/*
 * Opens modal dialogs for choosing an MPRL table for cross sections, prestress materials,
 * materials, plate thicknesses or fasteners, and reports the choice through a callback. Each
 * detailed overload gets an IDalMprl service from MprlService.DalMprl, builds a filter, loads the
 * table list asynchronously, wraps it in a list view model, preselects the current entry and shows
 * a MprlTablesNavigatorDialog. The short overloads only build a new data object with an empty GUID
 * and forward to the detailed ones. The service stays open while the dialog and any follow-up
 * request run, and is disposed afterwards.
 */
using SyneLin.MprlModel;
using SyneLin.MprlManager;
using SyneLin.WsLibCssClient.Mprl;
using System;
using SyneLin.WsLibCssService;
using CI.Units;

namespace SyneLin.WsLibCssClient
{      
  /// <summary>
  /// Static class for navigation over MPRL.
  /// </summary>
  public static class MprlNavigator
  {
    /// <summary>
    /// Open dialog with MPRL section.
    /// </summary>
    /// <param name="formCode">Form code.</param>
    public static void ShapeTypeDialog(string formCode, Action<CssMprlData> onResult)
    {
      // An empty GUID marks the data as having no chosen table yet; Description keeps its default.
      CssMprlData data = new CssMprlData();
      data.FormCode = formCode;
      data.GUID = Guid.Empty;
      MprlNavigator.ShapeTypeDialog(data, false, onResult);
    }

    /// <summary>
    /// Open dialog for navigation in MPRL section.
    /// </summary>
    /// <param name="data">Data of mprl section.</param>
    /// <param name="editing">Evaluating editing mode.</param>    
    public static void ShapeTypeDialog(CssMprlData data, bool editing, Action<CssMprlData> onResult)
    {           
      IDalMprl service = MprlService.DalMprl();
      // The filter uses only the form code; if FormCode is null, calling ToString on it throws
      // before any request starts.
      string filter = DalMprlFilterName.StringOpt("CodeType", data.FormCode.ToString());
      service.GetTableInfoListAsync(
        filter,
        (tbl) =>
        {
          // When no list arrives, the service is disposed and onResult is never called, so the
          // caller gets no callback at all.
          if (tbl == null)
          {
            service.Dispose();
            return;
          }

          // The editing flag reaches only this view model; the other dialogs in this class have no
          // such flag.
          CssListTableVM css = new CssListTableVM(service, tbl, filter, editing);
          css.SelectTable(data.GUID, data.Description);

          // This dialog gets no selection callback, so the result is read from SelectedTable after
          // ShowDialog returns, and the service is disposed only then, while the view model may
          // still use it during the dialog.
          MprlTablesNavigatorDialog dlg = new MprlTablesNavigatorDialog(css, AppStrings.MPRLDialog_DialogTitleCss, null, false);

          dlg.ShowDialog();
          service.Dispose();

          // A false or unset DialogResult means no callback at all; only a confirmed dialog
          // reaches ResultCss, which may itself report null.
          if (dlg.DialogResult.HasValue && dlg.DialogResult.Value)
          {
            TableVM tb = dlg.SelectedTable;
            MprlNavigator.ResultCss(data, tb, onResult);
          }
        });      
    }    

    /// <summary>
    /// Reports null for a missing table or a table without a version; otherwise it builds a new
    /// result with the table id as GUID, the form code copied from the request, and the version
    /// stored in Description.
    /// </summary>
    private static void ResultCss(CssMprlData data, TableVM tb, Action<CssMprlData> onResult)
    {
      if (tb == null)
      {
        onResult(null);
        return;
      }
            
      if (tb.TableVersion != null)
      {
        CssMprlData result = new CssMprlData();
        result.GUID = tb.MprlId;
        result.FormCode = data.FormCode;
        // Description carries the version, and it is passed back to SelectTable on the next call,
        // so reopening with this result selects the same table.
        result.Description = tb.TableVersion;

        onResult(result);
        return;
      }

      onResult(null);
    }

    /// <summary>
    /// Open dialog with MPRL material.
    /// </summary>
    /// <param name="type">Material type.</param>
    public static void MaterialPrestressTypeDialog(MaterialType type, Action<MaterialMprlData> onResult)
    {
      MaterialMprlData data = new MaterialMprlData();
      data.MaterialType = type;
      data.GUID = Guid.Empty;
      MprlNavigator.MaterialPrestressTypeDialog(data, onResult);
    }

    /// <summary>
    /// Open dialog for navigation in MPRL material for prestress.
    /// </summary>
    /// <param name="data">Mprl material data.</param>
    public static void MaterialPrestressTypeDialog(MaterialMprlData data, Action<MaterialMprlData> onResult, bool isDefaultBtn = false)
    {
      IDalMprl service = MprlService.DalMprl();      
      // The filter combines the country code, the literal "CodeType" and the material type name.
      string filter = DalMprlFilterName
        .StringOpt(data.CountryCode.ToString(), "CodeType", data.MaterialType.ToString());
            
      service.GetTableInfoListAsync(
        filter,
        (tbl) => 
        {
          if (tbl == null)
          {
            service.Dispose();
            return;
          }
          
          MaterialListTableVM mat = new MaterialListTableVM(service, tbl, filter);
          // Preselects by GUID and version; with the empty GUID from the short overload, no
          // earlier choice is passed in.
          mat.SelectTable(data.GUID, data.Version);

          // Unlike the section dialog, the dialog calls this callback with the chosen table or
          // null, so the service is disposed inside the callback rather than after ShowDialog.
          MprlTablesNavigatorDialog dlg = new MprlTablesNavigatorDialog(
            mat,
            AppStrings.MPRLDialog_DialogTitleMaterials,
            (tb) =>
            {
              if (tb != null)
              {
                // The table file is fetched by table id and version, and the result is built only
                // when that request answers, so onResult is called after a further asynchronous
                // step.
                service.GetTableFileAsync(tb.MprlId, tb.TableVersion, (mprlData) =>
                  {
                    service.Dispose();

                    MaterialMprlData res = new MaterialMprlData();
                    // The id is kept only when a version exists; a table with id X and a null
                    // version gives Guid.Empty and a null Version.
                    res.GUID = tb.TableVersion != null ? tb.MprlId : Guid.Empty;
                    // Type and country are copied from the request here, whereas
                    // MaterialTypeDialog reads them from the chosen table.
                    res.MaterialType = data.MaterialType;
                    res.CountryCode = data.CountryCode;
                    res.Version = tb.TableVersion;                  
                    res.MprlData = mprlData;
                    onResult(res);
                  });
                return;
              }

              service.Dispose();
              onResult(null);
            },
            isDefaultBtn);

          dlg.ShowDialog();
        });
    }

    /// <summary>
    /// Open dialog with MPRL material.
    /// </summary>
    /// <param name="type">Material type.</param>
    public static void MaterialTypeDialog(MaterialType type, Action<MaterialMprlData> onResult)
    {
      MaterialMprlData data = new MaterialMprlData();
      data.MaterialType = type;
      data.GUID = Guid.Empty;
      MprlNavigator.MaterialTypeDialog(data, onResult);
    }

    /// <summary>
    /// Open dialog for navigation in MPRL material.
    /// </summary>
    /// <param name="data">Mprl material data.</param>
    public static void MaterialTypeDialog(MaterialMprlData data, Action<MaterialMprlData> onResult, bool isDefaultBtn = false)
    {
      IDalMprl service = MprlService.DalMprl();      
      string filter = DalMprlFilterName
        .StringOpt(data.CountryCode.ToString(), "CodeType", data.MaterialType.ToString());

      service.GetTableInfoListAsync(
        filter,
        (tbl) =>
          {
            if(tbl == null)
            {
              service.Dispose();
              return;
            }

            MaterialListTableVM mat = new MaterialListTableVM(service, tbl, filter);
            mat.SelectTable(data.GUID, data.Version);

            MprlTablesNavigatorDialog dlg = new MprlTablesNavigatorDialog(
              mat,
              AppStrings.MPRLDialog_DialogTitleMaterials,
              (tb) =>
              {
                if (tb != null)
                {
                  service.GetTableFileAsync(tb.MprlId, tb.TableVersion, (mprlData) =>
                    {
                      service.Dispose();

                      MaterialMprlData res = new MaterialMprlData();
                      res.GUID = tb.TableVersion != null ? tb.MprlId : Guid.Empty;
                      // Enum.Parse with ignoreCase false needs tb.Filter to match a MaterialType
                      // member name exactly; otherwise it throws and onResult is not reached.
                      res.MaterialType = (MaterialType)Enum.Parse(typeof(MaterialType), tb.Filter, false);
                      // The country comes from the chosen table, so the result can differ from the
                      // country in the request.
                      res.CountryCode = tb.CountryCode;
                      res.Version = tb.TableVersion;
                      res.MprlData = mprlData;
                      onResult(res);
                    });
                  return;
                }

                // Here onResult runs before the service is disposed, the reverse of the order in
                // the prestress dialog.
                onResult(null);
                service.Dispose();
              },
              isDefaultBtn);

            dlg.ShowDialog();
          });
    }

    /// <summary>
    /// Open dialog with MPRL thickness.
    /// </summary>
    public static void PlateThicknessTypeDialog(Action<PlateMprlData> onResult)
    {
      PlateMprlData data = new PlateMprlData();
      data.GUID = Guid.Empty;
      // default gives the zero value of EUnitSystem, and its name becomes part of the filter in
      // the overload.
      MprlNavigator.PlateThicknessTypeDialog(data, default(CI.Units.EUnitSystem), onResult);
    }

    /// <summary>
    /// Open dialog for navigation in MPRL plate thicknesses.
    /// </summary>
    /// <param name="data">Mprl plate data.</param>
    /// <param name="unitSystem">Units of plate data.</param>
    public static void PlateThicknessTypeDialog(PlateMprlData data, CI.Units.EUnitSystem unitSystem, Action<PlateMprlData> onResult, bool isDefaultBtn = false)
    {
      IDalMprl service = MprlService.DalMprl();
      // The plate filter uses the unit system name and "CodeType" only, without a country code.
      service.GetTableInfoListAsync(
        DalMprlFilterName.StringOpt(unitSystem.ToString(), "CodeType"), 
        (tbl) =>
          {
            if (tbl == null)
            {
              service.Dispose();
              return;
            }

            // The same filter is built again with the same arguments and handed to the view model.
            PlateThicknessListTableVM plate = new PlateThicknessListTableVM(service, tbl, DalMprlFilterName.StringOpt(unitSystem.ToString(), "CodeType"));
            plate.SelectTable(data.GUID, data.Version);

            MprlTablesNavigatorDialog dlg = new MprlTablesNavigatorDialog(
              plate,
              AppStrings.MPRLDialog_DialogDecide,
              (tb) =>
              {
                if (tb != null)
                {
                  // The thickness is requested by table version alone; the table id is not passed.
                  service.GetTableResultAsync(tb.TableVersion, (thick) =>
                    {
                      service.Dispose();
                      // A thickness of zero is reported as no result: a reply of 0 calls
                      // onResult(null) and builds no data.
                      if (thick == 0)
                      {
                        onResult(null);
                        return;
                      }
                      
                      PlateMprlData plData = new PlateMprlData();
                      // As for materials, the id is kept only when the table has a version.
                      plData.GUID = tb.TableVersion != null ? tb.MprlId : Guid.Empty;
                      plData.Version = tb.TableVersion;
                      plData.Thickness = thick;
                      onResult(plData);
                    });
                  return;
                }

                service.Dispose();
                onResult(null);
              },
              isDefaultBtn);

            dlg.ShowDialog();
          });
    }

    /// <summary>
    /// Open dialog with MPRL fastener.
    /// </summary>
    /// <param name="type">Fastener type.</param>
    public static void FastenerTypeDialog(FastenerType type, CodeType countryCode, Action<FastenerMprlData> onResult)
    {
      FastenerMprlData data = new FastenerMprlData();
      data.GUID = Guid.Empty;
      data.FastToolType = type;
      data.CountryCode = countryCode;
      MprlNavigator.FastenerTypeDialog(data, onResult);
    }

    /// <summary>
    /// Open dialog for navigation in MPRL fastener.
    /// </summary>
    /// <param name="data">Mprl fastener data.</param>
    public static void FastenerTypeDialog(FastenerMprlData data, Action<FastenerMprlData> onResult, bool isDefaultBtn = false)
    {
      IDalMprl service = MprlService.DalMprl();
      string what;

      // The dialog title depends on the fastener type; any type not listed here gets the generic
      // fasteners title.
      switch (data.FastToolType)
      {
        case FastenerType.COLD_ROLLED:
          what = AppStrings.MPRLDialog_DialogTitleColdRolled; 
          break;
        case FastenerType.RAISED_COLD_WORKED:
          what = AppStrings.MPRLDialog_DialogTitleRaisedColdWorked;
          break;
        case FastenerType.DRY_UTILITY_LINES:
          what = AppStrings.MPRLDialog_DialogTitleDryUtilityLines;
          break;
        default:
          what = AppStrings.MPRLDialog_DialogTitleFasteners; 
          break;
      }

      // The filter has the same shape as for materials, with the fastener type name in place of
      // the material type.
      string filter = DalMprlFilterName
        .StringOpt(data.CountryCode.ToString(), "CodeType", data.FastToolType.ToString());

      service.GetTableInfoListAsync(
        filter,
        (tbl) =>
          {
            if (tbl == null)
            {
              service.Dispose();
              return;
            }

            // The view model is given only the fastener type name as its filter argument, not the
            // full filter string used for the list request.
            MaterialListTableVM fst = new MaterialListTableVM(service, tbl, data.FastToolType.ToString());
            fst.SelectTable(data.GUID, data.Version);

            MprlTablesNavigatorDialog dlg = new MprlTablesNavigatorDialog(
              fst,
              what,
              (tb) =>
              {
                // No file or value is fetched for fasteners, so the service is disposed as soon as
                // the dialog reports, before the result is built.
                service.Dispose();

                if (tb != null)
                {
                  FastenerMprlData rs = new FastenerMprlData();
                  // Same id rule as the other dialogs; type and country are copied from the
                  // request, not read from the table.
                  rs.GUID = tb.TableVersion != null ? tb.MprlId : Guid.Empty;
                  rs.FastToolType = data.FastToolType;
                  rs.Version = tb.TableVersion;
                  rs.CountryCode = data.CountryCode;
                  onResult(rs);
                  return;
                }

                // A null table reports null to the caller after the service has already been
                // disposed above.
                onResult(null);
              },
              isDefaultBtn);

            dlg.ShowDialog();
          });
    }
  }
}
