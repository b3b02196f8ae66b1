// Stands in for SlimDX.Multimedia (wave and RIFF helpers).
namespace SlimDX.Multimedia
{
    public enum WaveFormatTag { Pcm = 1 }
}
