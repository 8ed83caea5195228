/*
 * Lists the kinds of scene action, with None as the default zero value.
 */
namespace PrideZa.SMemberStore.States
{
    public enum SceneAction
    {
        None,
        Loading,
        Reinforcement,
        Support,
        RenderingMode,
    }
}
