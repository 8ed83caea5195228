namespace SyneLin.Common
{
    /// <summary>Handler of a change in a wrapper collection; the sender is the collection.</summary>
    public delegate void DiCollectionChangedDelegate(object sender, DiCollectionChangedArgs e);
}
