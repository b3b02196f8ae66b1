namespace Ralralin
{
    public partial class PrintTestDocument
    {
        /// <summary>The text of <paramref name="key"/> in the user's language.</summary>
        private static string LT(string key)
        {
            return Language.Value.Translate(key, key);
        }
    }
}
