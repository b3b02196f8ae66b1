namespace Ralralin.Time_Events
{
    /// <summary>
    /// Classe utilisée pour décrire le format de sauvegarde des time events.
    /// </summary>
    public enum TE_Formats { GaitRite, PKMAS, Simple }
}
