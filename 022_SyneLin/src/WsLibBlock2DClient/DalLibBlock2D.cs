using System;
using System.Windows.Media.Imaging;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibBlock2DService;
using Unity;

namespace SyneLin.WsLibBlock2DClient
{
    /// <summary>
    /// The client of the 2D block library's service: each call goes through the pipe to the
    /// service's member of the same name. The block library's service is in no file and nothing
    /// provides it, so each call reports that it could not be made and answers nothing.
    /// </summary>
    public class DalLibBlock2D : WsPipe<IWsService>, IDalLibBlock2D
    {
        public DalLibBlock2D(IUnityContainer container)
            : base(container)
        {
        }

        public void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack)
        {
            Invoke<IDalLibBlock2D, LibItemDefine>(null, nameof(OpenLibItem), new object[] { initData }, callBack);
        }

        public void CloseLibItem(Action<bool> callBack)
        {
            Invoke<IDalLibBlock2D, BoolParam>(null, nameof(CloseLibItem), new object[] { }, ret => callBack?.Invoke(ret != null && ret.Value));
        }

        public void Validate(bool initial, LibItemData data, Action<ValidateResult> callBack)
        {
            Invoke<IDalLibBlock2D, ValidateResult>(null, nameof(Validate), new object[] { new BoolParam { Value = initial }, data }, callBack);
        }

        public void AddLibItemIntoMprl(LibItemData data, Action<object> callBack, object additionalData)
        {
            Invoke<IDalLibBlock2D, LibItemData>(null, nameof(AddLibItemIntoMprl), new object[] { data, additionalData }, ret => callBack?.Invoke(ret));
        }

        public void GetScene2D(Action<Scene2D> callBack)
        {
            Invoke<IDalLibBlock2D, Scene2D>(null, nameof(GetScene2D), new object[] { }, callBack);
        }

        public void GetHelpPicture(Action<BitmapImage> callBack)
        {
            Invoke<IDalLibBlock2D, byte[]>(null, nameof(GetHelpPicture), new object[] { }, ret => callBack?.Invoke(ToBitmapImage(ret)));
        }

        private static BitmapImage ToBitmapImage(byte[] picture)
        {
            if (picture == null || picture.Length == 0)
            {
                return null;
            }

            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new System.IO.MemoryStream(picture);
            image.EndInit();
            image.Freeze();
            return image;
        }

        public void CreateInfoReport<T>(T setup, Action<Uri> callback) where T : class
        {
            Invoke<IDalLibBlock2D, StringParam>(null, nameof(CreateInfoReport), new object[] { setup }, ret => callback?.Invoke(ret?.Value == null ? null : new Uri(ret.Value)));
        }

        public void Geometry(Guid id, Action<GeometryResult> callBack)
        {
            Invoke<IDalLibBlock2D, GeometryResult>(null, nameof(Geometry), new object[] { id.ToByteArray() }, callBack);
        }
    }
}
