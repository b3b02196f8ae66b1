namespace Ralralin
{
    /// <summary>
    /// Each step halves the matrix side, so the area shrinks by four each time. For example,
    /// _1over4 gives 1/4 × 1/4 = 1/16.
    /// </summary>
    public enum SpotModes
    {
        	Off,        // Total compaction
            _1over2,    // 1 / 2 matrix  (1/4)
            _1over4,    // 1 / 4 matrix  (1/16)
            _1over8,    // 1 / 8 matrix  (1/64)
            _1over16,   // 1 / 16 matrix (1/256)
    }
}
