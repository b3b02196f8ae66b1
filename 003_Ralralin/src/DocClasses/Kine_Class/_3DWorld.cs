namespace Ralralin.DocClasses.Kine_Class
{
    /// <summary>
    /// Names the 3D views use in the saved layouts.
    /// </summary>
    public static class _3DWorld
    {
        public const string XmlElem_Kine3DUserControl = "Kine3DUserControl";
    }
}
