/*
 * The two copy directions, ToTemp and FromTemp; the default value of the enum is ToTemp.
 */
namespace SyneLin.IdeaProject
{
    public enum CopyDirection
    {
        ToTemp,
        FromTemp
    }
}
