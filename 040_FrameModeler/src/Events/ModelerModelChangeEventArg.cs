namespace FrameModeler.Events
{
    /// <summary>What changed in the frame modeler's model, and the model that it changed in.</summary>
    public class ModelerModelChangeEventArg
    {
        public enum ModelActionType
        {
            GeometryChange,
        }

        public ModelActionType Action { get; set; }

        /// <summary>The changed model (the data provider's structural model).</summary>
        public object Parameter { get; set; }
    }
}
