namespace Ralralin
{
    /// <summary>Sampling rates of the acquisition.</summary>
    public static class FREQUENTIEL
    {
        /// <summary>Samples a second of the wireless acquisition.</summary>
        public const double B_ACQUIS_ECH = 100.0;
    }
}
