/*
 * Writes a list of camera frames into a single-stream AVI file. PrepareImagPtrArray records the
 * frame pointers and their sizes. WriteToAviFile then picks the encoder through SelectEncoder and
 * has WriteRiff write the whole file to a ".part" file next to the target, moving it over the
 * target only on success. WriteRiff writes the headers with zero placeholders, writes each frame
 * as a movi chunk while collecting an index, appends idx1, and then seeks back to fill in the
 * values only known at the end. Results are HRESULT-style ints, where a negative value means
 * failure.
 */
namespace BioGenICam;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Writes the prepared frames into a RIFF AVI file with one video stream and an idx1 index.
/// Frames already coded by a real-time compressor are stored as they are; raw frames are coded by
/// the Bayer compressor chosen, or stored uncompressed (8-bit grey with a palette for Mono8,
/// 24-bit BGR otherwise, Bayer mosaics demosaiced).
/// </summary>
public partial class AviFileWriter
{
    private const int E_FAIL = unchecked((int)0x80004005);
    private const int E_ABORT = unchecked((int)0x80004004);
    private const int E_NOTIMPL = unchecked((int)0x80004001);
    private const int E_POINTER = unchecked((int)0x80004003);
    /// <summary>
    /// AVIF_HASINDEX goes into the avih flags to announce the idx1 chunk. AVIIF_KEYFRAME marks
    /// every idx1 entry, since each stored frame stands alone.
    /// </summary>
    private const int AVIF_HASINDEX = 0x10;
    private const int AVIIF_KEYFRAME = 0x10;

    /// <summary>
    /// Set only by the Add...CompressorFilter methods. While it is null, frames are written either
    /// as given (already coded) or as raw DIBs.
    /// </summary>
    private RTCompressor frameCompressor;
    /// <summary>
    /// Four-character code written in strh and strf. SelectEncoder leaves it null for raw storage,
    /// and WriteRiff then writes 0 in its place.
    /// </summary>
    private string fourCC;

    /// <summary>
    /// Holds the first count buffers of the list as the frames to write, with their sizes.
    /// </summary>
    public unsafe void PrepareImagPtrArray(List<nint> bufferList, int count)
    {
        // Earlier arrays are freed first, so calling this again replaces the frame list. count
        // must not exceed bufferList.Count or the indexer throws. A count of 0 leaves imagesCount
        // at 0, and WriteToAviFile then refuses to write.
        this.FreeImagPtrArray();
        this.imagPtrArray = Marshal.AllocCoTaskMem(count * IntPtr.Size);
        this.localCompImagSizeArray = Marshal.AllocCoTaskMem(count * sizeof(int));
        // Only the pointers are copied, so the buffers must stay valid until the file is written.
        // FrameSize reads a Bic0 frame's header or a Bic2 frame's JPEG length, and gives 0 for a
        // null buffer.
        for (int i = 0; i < count; i++)
        {
            ((nint*)this.imagPtrArray)[i] = bufferList[i];
            ((int*)this.localCompImagSizeArray)[i] = this.FrameSize((byte*)bufferList[i]);
        }
        this.compImagSizeArray = this.localCompImagSizeArray;
        this.imagesCount = count;
    }

    /// <summary>
    /// Size of one frame as given: raw, or coded by the real-time compressor.
    /// </summary>
    private unsafe int FrameSize(byte* frame)
        => this.rtCompressorType switch
        {
            BayerCompressors.none => this.width * this.height * RTCompressor.BytesPerPixel(this.pixelFormat),
            BayerCompressors.Bic0 => frame == null ? 0 : RTCompressorBic0.HeaderSize + ((int*)frame)[3],
            BayerCompressors.Bic2 => frame == null ? 0 : (int)Bic2Decompressor.JpegLength(frame),
            _ => 0
        };

    public unsafe int WriteToAviFile(string fileName, BackgroundWorker worker)
    {
        if (this.imagPtrArray == IntPtr.Zero || this.imagesCount <= 0)
            return this.Fail(E_POINTER, "There is no image to write.");

        // Clears a cancel left over from an earlier write. WriteRiff sets it again when the worker
        // cancels.
        this.cancelPending = false;
        int hr = this.SelectEncoder();
        if (hr < 0)
            return hr;

        // Writing to a side file leaves an existing fileName intact until the new file is
        // complete. A failed or cancelled write deletes the ".part" file and returns its code.
        string tempName = fileName + ".part";
        try
        {
            using (var stream = new FileStream(tempName, FileMode.Create, FileAccess.ReadWrite))
                hr = this.WriteRiff(new BinaryWriter(stream, Encoding.ASCII), worker);
            if (hr < 0)
            {
                File.Delete(tempName);
                return hr;
            }
            // File.Move does not overwrite, so the old file is deleted first.
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(tempName, fileName);
            return 0;
        }
        catch (IOException ex)
        {
            return this.Fail(E_FAIL, ex.Message);
        }
        catch (UnauthorizedAccessException ex)
        {
            return this.Fail(E_FAIL, ex.Message);
        }
        finally
        {
            // Runs on every path out of the try, so a compressor made by SelectEncoder lasts for
            // this one write only.
            this.frameCompressor?.Dispose();
            this.frameCompressor = null;
        }
    }

    /// <summary>
    /// Picks how the frames are stored: as coded in real time, through a Bayer compressor, or raw.
    /// </summary>
    private int SelectEncoder()
    {
        this.frameCompressor = null;
        // Frames already coded in real time need no encoder, only a code that matches their data.
        // Bic2 frames are labelled MJPG when mjpegCompatible is set.
        switch (this.rtCompressorType)
        {
            case BayerCompressors.none:
                break;
            case BayerCompressors.Bic0:
                this.fourCC = "BIC0";
                return 0;
            case BayerCompressors.Bic2:
                this.fourCC = this.mjpegCompatible ? "MJPG" : "BIC2";
                return 0;
            default:
                return this.Fail(E_NOTIMPL, this.rtCompressorType + " images can't be written to an AVI file.");
        }

        // Only a result of exactly 1 from AddBayerCompressorFilter moves on to a named standard
        // compressor or to raw storage. Any other result, 0 included, is returned at once.
        int hr = this.AddBayerCompressorFilter();
        if (hr != 1)
            return hr;
        if (!string.IsNullOrEmpty(this.compressorName))
            return this.AddStdCompressorFilter();
        this.fourCC = null;
        return 0;
    }

    private int AddBic0CompressorFilter()
    {
        this.frameCompressor = new RTCompressorBic0(this.width, this.height, this.pixelFormat);
        this.fourCC = "BIC0";
        return 0;
    }

    private int AddBic1CompressorFilter() => this.Fail(E_NOTIMPL, "The Bic1 compressor has no encoder.");

    private int AddBic2CompressorFilter()
    {
        this.frameCompressor = new RTCompressorBic2(this.width, this.height, this.pixelFormat) { Quality = this.quality };
        this.fourCC = this.mjpegCompatible ? "MJPG" : "BIC2";
        return 0;
    }

    private int AddBic3CompressorFilter()
    {
        try
        {
            this.frameCompressor = new RTCompressorBic3(this.width, this.height, this.pixelFormat) { Quality = this.quality };
        }
        catch (Exception ex)
        {
            return this.Fail(E_FAIL, ex.Message);
        }
        return this.Fail(E_NOTIMPL, "The Bic3 encoder can't write AVI files here.");
    }

    private int AddB264CompressorFilter()
    {
        if (!NativeMethods.chklen(this.b624params.DeviceId))
            return this.Fail(E_FAIL, "B264 encoder is not usable on this computer! Change your software settings.");
        return this.Fail(E_NOTIMPL, "The B264 encoder can't write AVI files here.");
    }

    /// <summary>
    /// A standard compressor named CompressorName, from the system's list.
    /// </summary>
    private unsafe int AddStdCompressorFilter()
    {
        IBaseFilter* compressor;
        int hr = Utilities.GetVideoCompressor(this.compressorName, &compressor);
        if (hr < 0)
            return this.Fail(hr, "The compressor \"" + this.compressorName + "\" is not installed.");
        this.pBicxFilter = compressor;
        return this.Fail(E_NOTIMPL, "The compressor \"" + this.compressorName + "\" can't be used here.");
    }

    private int Fail(int hr, string message)
    {
        // Returns hr unchanged so callers can write return Fail(...). When showError is set, a
        // message box shows the message with the system text for hr.
        if (this.showError)
            MessageBox.Show(message + Environment.NewLine + Utilities.GetErrorMessage(hr), "AVI file");
        return hr;
    }

    private unsafe int WriteRiff(BinaryWriter w, BackgroundWorker worker)
    {
        // Raw means nothing codes the frames, neither a real-time compressor nor frameCompressor.
        // Only raw frames are converted to DIBs.
        bool raw = this.rtCompressorType == BayerCompressors.none && this.frameCompressor == null;
        bool grey = raw && this.pixelFormat == PixelFormatGenICam.Mono8;
        // Grey raw frames and BIC0 data get 8 bits per pixel byte, capped at 24; everything else
        // becomes 24-bit BGR. For example, a format with 1 byte per pixel gives 8.
        int bitCount = grey || this.fourCC == "BIC0" ? 8 * Math.Min(3, RTCompressor.BytesPerPixel(this.pixelFormat)) : 24;
        // DIB rows are padded to a multiple of 4 bytes. For example, 641 pixels at 24 bits give
        // 1923 bytes, and (1923 + 3) & ~3 = 1924.
        int stride = (this.width * bitCount / 8 + 3) & ~3;
        int rawFrameSize = stride * this.height;
        // A frame rate of 0 or less falls back to 25 frames per second.
        float rate = this.frameRate > 0 ? this.frameRate : 25f;
        // "00db" marks uncompressed DIB chunks and "00dc" compressed ones. The same id is repeated
        // in every idx1 entry.
        string chunkId = raw ? "00db" : "00dc";

        // The RIFF size is written as 0 here and patched at the end, once the file length is
        // known.
        Chunk(w, "RIFF", 0);
        w.Write(Encoding.ASCII.GetBytes("AVI "));
        long hdrl = List(w, "hdrl");
        // avih holds ten 32-bit fields and 16 reserved bytes, 56 in all. The first field is
        // microseconds per frame: 40000 at 25 fps.
        Chunk(w, "avih", 56);
        w.Write((int)Math.Round(1000000.0 / rate));
        // Max bytes per second and the suggested buffer size depend on the largest frame, so their
        // positions are kept and filled in after the frames.
        long maxBytesPerSecPos = w.BaseStream.Position;
        w.Write(0);
        w.Write(0);
        w.Write(AVIF_HASINDEX);
        w.Write(this.imagesCount);
        w.Write(0);
        w.Write(1);
        long suggestedPos = w.BaseStream.Position;
        w.Write(0);
        w.Write(this.width);
        w.Write(this.height);
        w.Write(new byte[16]);
        long strl = List(w, "strl");
        Chunk(w, "strh", 56);
        w.Write(Encoding.ASCII.GetBytes("vids"));
        w.Write(raw ? 0 : FourCC(this.fourCC));
        w.Write(0);
        w.Write(0);
        w.Write(0);
        w.Write(1000);
        // The frame rate is rate over scale. For example, 25 fps is written as 25000/1000, and
        // 29.97 keeps its fraction as 29970/1000.
        w.Write((int)Math.Round(rate * 1000));
        w.Write(0);
        w.Write(this.imagesCount);
        long suggestedStreamPos = w.BaseStream.Position;
        w.Write(0);
        w.Write(-1);
        w.Write(0);
        w.Write((short)0);
        w.Write((short)0);
        w.Write((short)this.width);
        w.Write((short)this.height);
        // A 40-byte BITMAPINFOHEADER, followed for grey frames by 256 palette entries of 4 bytes
        // each.
        Chunk(w, "strf", 40 + (grey ? 1024 : 0));
        w.Write(40);
        w.Write(this.width);
        w.Write(this.height);
        w.Write((short)1);
        w.Write((short)bitCount);
        w.Write(raw ? 0 : FourCC(this.fourCC));
        w.Write(raw ? rawFrameSize : this.width * this.height * bitCount / 8);
        w.Write(0);
        w.Write(0);
        w.Write(grey ? 256 : 0);
        w.Write(0);
        if (grey)
        {
            // A grey ramp: entry i holds i in blue, green and red with the reserved byte 0, so
            // pixel value i shows as that grey.
            for (int i = 0; i < 256; i++)
                w.Write(i | (i << 8) | (i << 16));
        }
        // strl lies inside hdrl, so the inner list is closed first.
        EndList(w, strl);
        EndList(w, hdrl);

        // idx1 offsets are counted from the position of the "movi" type code that List returns.
        long movi = List(w, "movi");
        var index = new List<(int offset, int size)>(this.imagesCount);
        byte[] rowBuffer = raw ? new byte[rawFrameSize] : null;
        int maxSize = 0;
        for (int i = 0; i < this.imagesCount; i++)
        {
            // Checked before each frame. The E_ABORT result makes WriteToAviFile delete the
            // partial file, and cancelPending stays set for the caller.
            if (this.cancelPending || (worker != null && worker.CancellationPending))
            {
                this.cancelPending = true;
                return E_ABORT;
            }

            byte* frame;
            int size = this.GetImagePtrAt(i, &frame);
            if (frame == null)
                return this.Fail(E_POINTER, "Image " + i + " is missing.");
            if (raw)
            {
                this.ToDib(frame, rowBuffer, stride, grey);
            }
            else if (this.frameCompressor != null)
            {
                byte* coded;
                // CompressImage gives back a pointer to the coded data and its length; a length of
                // 0 or less is a failure.
                size = this.frameCompressor.CompressImage(frame, &coded);
                if (size <= 0)
                    return this.Fail(E_FAIL, "Image " + i + " could not be compressed.");
                frame = coded;
            }

            int length = raw ? rawFrameSize : size;
            index.Add(((int)(w.BaseStream.Position - movi), length));
            w.Write(Encoding.ASCII.GetBytes(chunkId));
            w.Write(length);
            if (raw)
            {
                w.Write(rowBuffer);
            }
            else
            {
                var bytes = new byte[length];
                Marshal.Copy((IntPtr)frame, bytes, 0, length);
                w.Write(bytes);
            }
            // RIFF chunks start on even offsets, so an odd length gets one zero pad byte. The pad
            // byte is not counted in the chunk size.
            if ((length & 1) != 0)
                w.Write((byte)0);
            maxSize = Math.Max(maxSize, length);
            if (worker != null && worker.WorkerReportsProgress)
                worker.ReportProgress((i + 1) * 100 / this.imagesCount);
        }
        EndList(w, movi);

        // Each idx1 entry is 16 bytes: chunk id, flags, offset and size.
        Chunk(w, "idx1", index.Count * 16);
        foreach (var (offset, size) in index)
        {
            w.Write(Encoding.ASCII.GetBytes(chunkId));
            w.Write(AVIIF_KEYFRAME);
            w.Write(offset);
            w.Write(size);
        }

        w.BaseStream.Position = 4;
        w.Write((int)(w.BaseStream.Length - 8));
        w.BaseStream.Position = maxBytesPerSecPos;
        // Largest frame times the frame rate, capped at int.MaxValue. For example, 200000 bytes at
        // 25 fps gives 5000000.
        w.Write((int)Math.Min(int.MaxValue, maxSize * (double)rate));
        w.BaseStream.Position = suggestedPos;
        w.Write(maxSize);
        w.BaseStream.Position = suggestedStreamPos;
        w.Write(maxSize);
        w.Flush();
        return 0;
    }

    /// <summary>
    /// One raw frame as DIB rows: bottom row first (top row first when FlipVertically), padded to
    /// 4 bytes.
    /// </summary>
    private unsafe void ToDib(byte* frame, byte[] dib, int stride, bool grey)
    {
        // dib is pinned during the copies. Each source row lands at stride spacing, so padding
        // bytes keep their old values.
        fixed (byte* dst = dib)
        {
            if (grey)
            {
                for (int y = 0; y < this.height; y++)
                    Buffer.MemoryCopy(frame + (long)y * this.width, dst + (long)this.DibRow(y) * stride, this.width, this.width);
                return;
            }

            // Colour frames first become a packed BGR image with width*3 bytes per row. The buffer
            // is freed in finally even if the conversion throws.
            byte* bgr = (byte*)Marshal.AllocHGlobal(this.width * 3 * this.height);
            try
            {
                // With bgrPixel set, RGB8Packed frames are copied as they are. Every other format,
                // Bayer mosaics included, goes through RTCompressorBic2.ToBgr24.
                if (this.bgrPixel && this.pixelFormat == PixelFormatGenICam.RGB8Packed)
                    Buffer.MemoryCopy(frame, bgr, this.width * 3L * this.height, this.width * 3L * this.height);
                else
                    RTCompressorBic2.ToBgr24(frame, this.width, this.height, this.pixelFormat, bgr, this.width * 3);
                for (int y = 0; y < this.height; y++)
                    Buffer.MemoryCopy(bgr + (long)y * this.width * 3, dst + (long)this.DibRow(y) * stride, this.width * 3, this.width * 3);
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)bgr);
            }
        }
    }

    /// <summary>
    /// DIBs are stored bottom-up, so by default source row 0 goes to the last DIB row: with height
    /// 480, y 0 maps to 479. flipVertically keeps the source order.
    /// </summary>
    private int DibRow(int y) => this.flipVertically ? y : this.height - 1 - y;

    /// <summary>
    /// Packs four characters little-endian, with the first in the low byte. code needs at least 4
    /// characters.
    /// </summary>
    private static int FourCC(string code)
        => code[0] | (code[1] << 8) | (code[2] << 16) | (code[3] << 24);

    private static void Chunk(BinaryWriter w, string id, int size)
    {
        w.Write(Encoding.ASCII.GetBytes(id));
        w.Write(size);
    }

    private static long List(BinaryWriter w, string type)
    {
        // Writes a 0 size, then returns the position just after it, which is where the list type
        // starts, so EndList can patch the size.
        Chunk(w, "LIST", 0);
        long start = w.BaseStream.Position;
        w.Write(Encoding.ASCII.GetBytes(type));
        return start;
    }

    private static void EndList(BinaryWriter w, long start)
    {
        long end = w.BaseStream.Position;
        // The size field is the 4 bytes before start. The stream is then put back at end so
        // writing continues after the list.
        w.BaseStream.Position = start - 4;
        w.Write((int)(end - start));
        w.BaseStream.Position = end;
    }
}
