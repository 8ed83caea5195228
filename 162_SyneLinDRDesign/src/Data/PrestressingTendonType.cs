namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The kind of a prestressing tendon: pre- or post-tensioned, a strand, a wire, a bar tendon.
    /// </summary>
    public enum PrestressingTendonType
    {
        Pre,
        Post,
        PrestressingStrand,
        PrestressingTendon,
        Wire,
        HI_STR_SEVEN_WIRE_RELAXATION_CLASS_2,
    }
}
