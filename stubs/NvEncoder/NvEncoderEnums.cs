// Stands in for the NVIDIA video encoder (NVENC) settings enums used by the B264 compressor.
// Members named from the B264 settings file's comments.
public enum NvCodec
{
    H264,
    HEVC
}

public enum EncoderPreset
{
    Default,
    HQ,
    LowLatencyHP,
    HP,
    LowLatencyHQ,
    Lossless
}

public enum RateControlMode
{
    CONSTQP,
    VBR,
    CBR,
    VBR_MINQP,
    _2_PASS_QUALITY,
    _2_PASS_FRAMESIZE_CAP,
    _2_PASS_VBR
}
