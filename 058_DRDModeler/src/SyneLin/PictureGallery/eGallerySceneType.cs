namespace SyneLin.PictureGallery
{
    /// <summary>
    /// Application specific scene type.
    /// The mode for model scene creation.
    /// </summary>
    public enum eGallerySceneType
    {
        /// <summary>
        /// As the first member this has value 0, so an unset scene type reads as NotSpecified.
        /// </summary>
        NotSpecified,
        Scene2D,
        Scene2DDetailedCheck,
        /// <summary>
        /// Members have implicit values from 0 to 3, so inserting a member shifts the values of
        /// those after it.
        /// </summary>
        Scene3D
    }
}
