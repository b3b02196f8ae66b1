namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Messages of the program in the user's language, by category and code.
    /// </summary>
    public static class MessageSystem
    {
        public static string GetCultureMessage(CategoryMess category, string messageCode)
        {
            return MessageUtilities.GetString(category, messageCode) ?? messageCode;
        }
    }
}
