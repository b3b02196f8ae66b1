namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// Kinds of the hexagon events of C3D files: a stimulus, a foot strike, a foot to floor.
    /// </summary>
    public enum enumHexagonCategories
    {
        None,
        Stim,
        FS,
        FTF,
    }
}
