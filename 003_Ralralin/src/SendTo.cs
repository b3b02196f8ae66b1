namespace Ralralin
{
    /// <summary>
    /// This picks where a printable output goes. IPrintableContents and DoPrint both use it.
    /// </summary>
    public enum SendTo
    {
        printer,
        file,
        mail
    }
}
