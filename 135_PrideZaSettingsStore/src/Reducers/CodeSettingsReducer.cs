/*
 * Reducer-style Invoke over CodeSettingsState and an action; it builds a copy of the incoming
 * state with the copy constructor.
 */
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.SettingsFactory;
using PrideZa.SettingsStore.States;
using System.Xml.Serialization;
using Redux;

namespace PrideZa.SettingsStore.Reducers
{
  public class CodeSettingsReducer : IAction
  {
    public CodeSettingsState Invoke(CodeSettingsState state, IAction action)
    {
      CodeSettingsState newState = new CodeSettingsState(state);


      return state;
    }
  }
}
