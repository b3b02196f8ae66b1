namespace Ralralin.DB
{
    /// <summary>
    /// The context the entity factories (Referent.Create, ShoeSize.Create, SpatioTempParam.Create...)
    /// add their new rows to; it follows the engine selected in the database settings.
    /// </summary>
    public static class RalralinDB
    {
        private static EFcBioModel model;

        public static EFcBioModel db
        {
            get
            {
                if (model == null)
                    model = DBSetupForm.GetAppDbContext();
                return model;
            }
        }

        /// <summary>
        /// Drops the shared context, after the selected database changed.
        /// </summary>
        public static void Reset()
        {
            model?.Dispose();
            model = null;
        }
    }
}
