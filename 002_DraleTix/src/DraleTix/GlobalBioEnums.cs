/*
 * Constants for compressor choice, binning factors whose numeric value equals the factor, and
 * grabber callback modes.
 */
namespace DraleTix
{
	public enum DSBayerCompressors
	{
		none = -1,
		Bic0,
		Bic1,
		Bic2,
		B264
	}

    public enum BinningFactor
    {
        Disable = 1,
        Factor2 = 2,
        Factor4 = 4,
        Factor8 = 8,
        Factor16 = 16
    }

	public enum CallbackModes
	{
		None = 0,
		SampleCB ,
		BufferCB 
	}
}
