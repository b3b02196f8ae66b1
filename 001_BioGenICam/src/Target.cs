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

    public Target(int x, int y, int num, int size)
    {
        this.x = x;
        this.y = y;
        this.size = (short)size;
        this.num = (short)num;
    }
}
