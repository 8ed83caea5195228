namespace GALVENO.Presenter
{
    using CI.GraphicModel;

    /// <summary>
    /// Layer class for drawing layer 
    /// </summary>
    public class Layer : ILayer
    {
        /// <summary>
        /// Initializes a new instance of the Layer class.
        /// </summary>
        public Layer()
        {
            // Starts with Id 0 and an empty Name, so a layer made this way never has a null Name.
            this.Initialize();
        }

        /// <summary>
        /// Sets both values directly without Initialize; a null layerName stays null.
        /// </summary>
        public Layer(int id, string layerName) 
        {
            this.Id = id;
            this.Name = layerName;
        }
        /// <summary>
        /// Gets or sets unique ID for layer
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets name of the layer
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize the variables to defaults
        /// </summary>
        private void Initialize()
        {
            this.Id = 0;
            this.Name = string.Empty;
        }
    }
}
