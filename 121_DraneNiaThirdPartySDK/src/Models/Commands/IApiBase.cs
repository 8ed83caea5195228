/*
 * Exposes the creation time stamp that every ApiBase message carries.
 */
namespace DraneNia.ThirdParty.SDK.Models.Commands {
    public interface IApiBase {
        string TimeStamp { get; }
    }
}
