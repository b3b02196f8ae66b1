namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Provides human-readable formatted event names
    /// </summary>
    public static partial class GaitEventNames
    {
        /// <summary>
        /// Gets the supp desc order string.
        /// </summary>
        public static string SuppDescOrderStr { get; private set; }

        /// <summary>
        /// Gets the start string.
        /// </summary>
        public static string StartStr { get; private set; }

        /// <summary>
        /// Gets the end string.
        /// </summary>
        public static string EndStr { get; private set; }

        /// <summary>
        /// Gets the support string.
        /// </summary>
        public static string SupportStr { get; private set; }

        /// <summary>
        /// Gets the terminal stance string.
        /// </summary>
        public static string TerminalStanceStr { get; private set; }

        /// <summary>
        /// Gets the left string.
        /// </summary>
        public static string LeftStr { get; private set; }

        /// <summary>
        /// Gets the left string lower case.
        /// </summary>
        public static string LeftStrLw { get; private set; }

        /// <summary>
        /// Gets the left start support category.
        /// </summary>
        public static string LeftStartSupportCategory { get; private set; }

        /// <summary>
        /// Gets the left end support category.
        /// </summary>
        public static string LeftEndSupportCategory { get; private set; }

        /// <summary>
        /// Gets the right string.
        /// </summary>
        public static string RightStr { get; private set; }

        /// <summary>
        /// Gets the right string lower case.
        /// </summary>
        public static string RightStrLw { get; private set; }

        /// <summary>
        /// Gets the right string fixed version (right instead of rightm)
        /// </summary>
        public static string RightStrF { get; private set; }

        /// <summary>
        /// Gets the right string fixed version lowercase (right instead of rightm).
        /// </summary>
        public static string RightStrFLw { get; private set; }

        /// <summary>
        /// Gets the right start support category.
        /// </summary>
        public static string RightStartSupportCategory { get; private set; }

        /// <summary>
        /// Gets the right end support category.
        /// </summary>
        public static string RightEndSupportCategory { get; private set; }

        /// <summary>
        /// Runs once, before the first member is used. The order matters because each category is
        /// built from strings assigned above it.
        /// </summary>
        static GaitEventNames()
        {
            SuppDescOrderStr = LS("SuppDescOrder");
            StartStr = LS("Start");
            EndStr = LS("End");
            SupportStr = LS("Support");
            TerminalStanceStr = LS("TerminalStance");
            LeftStr = LS("Left");
            LeftStrLw = LeftStr.ToLower();
            // SuppDescOrderStr is a format string filled as {0}=start/end, {1}=side, {2}=support,
            // so the translation decides the word order.
            LeftStartSupportCategory = string.Format(SuppDescOrderStr, StartStr, LeftStr, SupportStr);
            LeftEndSupportCategory = string.Format(SuppDescOrderStr, EndStr, LeftStr, SupportStr);
            // "RightM" and "Right" are looked up separately. RightStr is used in labels, while
            // RightStrF is the plain form that RightToRightM searches for.
            RightStr = LS("RightM");
            RightStrLw = RightStr.ToLower();
            RightStrF = LS("Right");
            RightStrFLw = RightStrF.ToLower();

            // fall back to the plain right string when no translation exists
            if (RightStr.StartsWith("__"))
            {
                RightStr = RightStrF;
                RightStrLw = RightStrFLw;
            }

            // The right categories must be built after the fallback above, or they would carry the
            // untranslated marker.
            RightStartSupportCategory = string.Format(SuppDescOrderStr, StartStr, RightStr, SupportStr);
            RightEndSupportCategory = string.Format(SuppDescOrderStr, EndStr, RightStr, SupportStr);
        }

        #region METHODS
        /// <summary>
        /// Check if input string contains "right" or "Right" instead of "rightM"
        /// </summary>
        /// <param name="strContainingRight">The string that may contain the right string.</param>
        /// <returns>The string with the right string replaced.</returns>
        public static string RightToRightM(string strContainingRight)
        {
            // Null input returns null. The capitalised form is replaced before the lowercase one,
            // and every occurrence is replaced. When both strings are equal, the text comes back
            // unchanged.
            return strContainingRight?
                .Replace(RightStrF, RightStr)
                .Replace(RightStrFLw, RightStrLw);
        }


        #endregion

    }
}
