namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// One selectable combination type: display name, type id and ULS flag.
    /// </summary>
    public class CombiTypeSourceClass
    {
        public CombiTypeSourceClass(string name,int id, bool isULS)
        {
            this.Name = name;
            this.Id = id;
            this.IsULS = isULS;
        }

        public override string ToString()
        {
            // The combo shows the name text.
            return this.Name;
        }

        public string Name { get; set; }
        public int Id { get; set; }
        public bool IsULS { get; set; }
    }    
}
