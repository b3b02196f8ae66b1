namespace IxlaLix
{
    /// <summary>
    /// What the program attaches to a MuscleSelectorToolStrip to name the element hit (by its ID):
    /// a channel when a section selector exists, a muscle otherwise.
    /// </summary>
    public interface IHitItemDefinition
    {
        bool SectionSelectorExist { get; }
        object getHitChannelName(int elementID);
        string getHitMuscleName(int elementID);
        object getWlChannelForElementID(int elementID);
    }
}
