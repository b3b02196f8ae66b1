namespace Ralralin.DocClasses.Computer3D
{
    /// <summary>
    /// The tolerances a body model reads from its document's segments model.
    /// </summary>
    public enum BodyModelFlagsIndex
    {
        LengthRectificationTolerance,
        PconnectTolerance,
    }
}
