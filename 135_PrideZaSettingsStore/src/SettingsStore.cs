/*
 * A Redux store for one settings state type that also records which settings type and design code
 * it serves. The reducer, initial state and middlewares pass unchanged to the base Store, and both
 * tags stay writable after construction.
 */
using SyneLin.WsLibCssService;

using Redux;

using CI.ApplicationSettings;

using PrideZa.SettingsStore.States;

namespace PrideZa.SettingsStore
{
    /// <inheritdoc />
    public class SettingsStore<T> : Store<T>, ISettingsStore<T>
        where T : ISettingsState
    {
        /// <inheritdoc />
        public SettingsType SettingsType { get; set; }

        /// <inheritdoc />
        public CodeType CodeType { get; set; }

        /// <inheritdoc />
        public SettingsStore(SettingsType settingsType, CodeType codeType, Reducer<T> reducer, T initialState = default, params Middleware<T>[] middlewares)
            : base(reducer, initialState, middlewares)
        {
            CodeType = codeType;
            SettingsType = settingsType;
        }
    }
}
