/*
 * Sends raw data bytes, together with the current SharedAppData.SubApp value wrapped in a
 * StringParam, to the remote operation "IOMtoFrameData" through the injected IWsPipe.
 */
using SyneLin.Common;
using System;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.WsBase;
using SyneLin.WsLib;

namespace FrameModeler
{
  public class Convertor_IOM_FrameDataDAL
  {
    private IWsPipe myService;
    public Convertor_IOM_FrameDataDAL(IWsPipe service)
    {
      this.myService = service;
    }
    public void IOMtoFrameData(byte[] data, Action<IOMtoFrameDataResult> callback)
    {
      // The result reaches the caller only through the lambda; a null callback is allowed, and the
      // result is then dropped.
      myService.Invoke<IConvertor_IOM_FrameData, IOMtoFrameDataResult>(
          null, "IOMtoFrameData", new object[] { data, new SyneLin.WsLib.StringParam() { Value = SyneLin.WsBase.SharedAppData.SubApp } },
        ret => { if (callback != null) callback.Invoke(ret); });
    }
  }
}
