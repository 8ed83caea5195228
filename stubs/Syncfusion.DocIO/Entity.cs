// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    /// <summary>A part of the document; its owner holds it among its child entities.</summary>
    public abstract class Entity : IEntity
    {
        public abstract EntityType EntityType { get; }

        public Entity Owner { get; internal set; }

        public IEntity NextSibling
        {
            get
            {
                EntityCollection siblings = (Owner as ICompositeEntity)?.ChildEntities;
                int index = siblings == null ? -1 : siblings.IndexOf(this);
                return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
            }
        }
    }
}
