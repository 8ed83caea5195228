/*
 * Defines the operations the outside world uses to drive a library item: open, validate, close,
 * draw and report. Every result arrives through a callback rather than a return value. The
 * single-instance model is disposable and works on one implied item, while the multi-instance
 * variant names the target item by Guid on every call except open.
 */
namespace SyneLin.WsLib
{
    using System;
    using System.Windows.Media.Imaging;
    using CI.SceneDrw2D;

    /// <summary>
    /// Provides interface to outside world (DalLib, App...)
    /// </summary>
    public interface IDalLibModel : IDisposable
    {
        /// <summary>
        /// The item is opened from raw initialization bytes, and its definition is handed to the
        /// callback.
        /// </summary>
        void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack);
        void CloseLibItem(Action<bool> callBack);
        void Validate(bool initial, LibItemData data, Action<ValidateResult> callBack);
        /// <summary>
        /// additionalData is passed through untyped next to the item data.
        /// </summary>
        void AddLibItemIntoMprl(LibItemData data, Action<object> callBack, object additionalData);
        void GetScene2D(Action<Scene2D> callBack);
        void GetHelpPicture(Action<BitmapImage> callBack);
        /// <summary>
        /// T must be a reference type; the callback receives a Uri for the created report.
        /// </summary>
        void CreateInfoReport<T>(T setup, Action<Uri> callback) where T : class;
    }

    /// <summary>
    /// Provides interface to outside world (DalLib, App...) fo multi instances scenario
    /// </summary>
    public interface IDalWsLibMulti
    {
        void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack);
        void CloseLibItem(Guid libID, Action<bool> callBack);
        void Validate(Guid libID, bool initial, LibItemData libData, Action<ValidateResult> callBack);
        /// <summary>
        /// Unlike the single-instance form, the item data must be supplied here alongside the
        /// identifier.
        /// </summary>
        void GetScene2D(Guid libID, LibItemData libData, Action<Scene2D> callBack);
        void GetHelpPicture(Guid libID, Action<BitmapImage> callBack);
        void CreateInfoReport<T>(Guid libID, T setup, Action<Uri> callback) where T : class;
    }
}
