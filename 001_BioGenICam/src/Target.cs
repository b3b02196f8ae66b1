namespace BioGenICam;

/// <summary>
/// size and num are stored as short; values outside ±32767 are truncated by the casts.
/// </summary>
public struct Target
{
    public int x;
    public int y;
    public short size;
    public short num;
    // Bounding box of the blob, in pixels.
    public int left;
    public int top;
    public int width;
    public int height;

    public Target(int x, int y, int num, int size)
    {
        this.x = x;
        this.y = y;
        this.size = (short)size;
        this.num = (short)num;
        this.left = this.top = this.width = this.height = 0;
    }

    /// <summary>
    /// Centre of intensity in pixels (x and y hold it magnified by BlobsFinderClr.BlobsMagnification).
    /// </summary>
    public TargetVector CenterOfIntensity
        => new TargetVector(this.x / BlobsFinderClr.BlobsMagnification, this.y / BlobsFinderClr.BlobsMagnification);

    /// <summary>
    /// Width and height of the bounding box.
    /// </summary>
    public TargetVector BoundingBox => new TargetVector(this.width, this.height);

    /// <summary>
    /// Upper-left corners of the blob's zones; a blob found by BlobsFinderClr has one zone.
    /// </summary>
    public TargetVectors UpperLeft => new TargetVectors(new TargetVector(this.left, this.top));
}

/// <summary>
/// An integer vector: GetValue(0) is x, GetValue(1) is y.
/// </summary>
public readonly struct TargetVector
{
    private readonly int[] values;

    public TargetVector(params int[] values) => this.values = values;

    public int Length => this.values?.Length ?? 0;

    public int this[int dimension] => this.values[dimension];

    public int GetValue(int dimension) => this.values[dimension];
}

/// <summary>
/// A list of vectors; enumerating it gives their coordinates one after the other.
/// </summary>
public sealed class TargetVectors : System.Collections.IEnumerable
{
    private readonly TargetVector[] vectors;

    public TargetVectors(params TargetVector[] vectors) => this.vectors = vectors;

    public int Length => this.vectors.Length;

    public TargetVector this[int index] => this.vectors[index];

    public System.Collections.IEnumerator GetEnumerator()
    {
        foreach (TargetVector v in this.vectors)
            for (int i = 0; i < v.Length; i++)
                yield return v[i];
    }
}
