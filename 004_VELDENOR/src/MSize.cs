namespace VELDENOR
{
    /// <summary>
    /// Plain value pair of line and column counts, used by the MatrixS size constructor and the
    /// MatrixSize property.
    /// </summary>
    public struct MSize
    {
        int lines, columns;

        /// <summary>
        /// Returns the number of columns of a matrix size.
        /// </summary>
        public int Columns { get { return columns; } }

        /// <summary>
        /// Returns the number of lines of a matrix size.
        /// </summary>
        public int Lines { get { return lines; } }

        public MSize(int lines, int columns)
        {
            this.lines = lines;
            this.columns = columns;
        }
    }
}
