/*
 * Static helpers. One turns an HRESULT into message text; one maps pixel formats to CV_Bayer
 * codes. Others list or find video compressors, looking at standard ones before VfW ones. The rest
 * write typed XML elements, read back a rectangle, and skip an element. The private constructor
 * means the class cannot be instantiated.
 */
namespace BioGenICam;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;

public partial class Utilities
{
    private Utilities()
    {
    }

    public static unsafe string GetErrorMessage(int hr)
    {
        // A 512-character buffer is filled by AMGetErrorTextW, read up to the first NUL, and freed
        // before returning.
        IntPtr buffer = Marshal.AllocCoTaskMem(512 * sizeof(char));
        NativeMethods.AMGetErrorTextW(hr, (char*)buffer.ToPointer(), 512u);
        string message = Marshal.PtrToStringUni(buffer);
        Marshal.FreeCoTaskMem(buffer);
        return message;
    }

    /// <summary>
    /// Mono8 and every unlisted format fall back to RG2BGR.
    /// </summary>
    public static CV_Bayer GetCV_Bayer(PixelFormatGenICam pixelFormat)
    {
        switch (pixelFormat)
        {
            case PixelFormatGenICam.Mono8:
                return CV_Bayer.RG2BGR;
            case PixelFormatGenICam.BayerGR8:
                return CV_Bayer.GB2BGR;
            case PixelFormatGenICam.BayerRG8:
                return CV_Bayer.BG2BGR;
            case PixelFormatGenICam.BayerGB8:
                return CV_Bayer.GR2BGR;
        }

        return CV_Bayer.RG2BGR;
    }

    public static List<string> GetVideoCompressors()
    {
        // Standard compressor names come first, followed by the VfW ones.
        List<string> compressors = GetStdVideoCompressors();
        compressors.AddRange(GetVfwVideoCompressors());
        return compressors;
    }

    public static unsafe int GetVideoCompressor(string compressorName, IBaseFilter** compressor)
    {
        int hr = GetStdVideoCompressor(compressorName, compressor);
        // Falls back to VfW only when the standard lookup returns a failure HRESULT, and then
        // returns the VfW result.
        if (hr < 0)
        {
            hr = GetVfwVideoCompressor(compressorName, compressor);
        }

        return hr;
    }

    public static void WriteElement(XmlWriter writer, string elementName, float value)
    {
        writer.WriteStartElement(elementName);
        writer.WriteValue(value);
        writer.WriteEndElement();
    }

    public static void WriteElement(XmlWriter writer, string elementName, int value)
    {
        writer.WriteStartElement(elementName);
        writer.WriteValue(value);
        writer.WriteEndElement();
    }

    public static void WriteElement(XmlWriter writer, string elementName, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        writer.WriteStartElement(elementName);
        writer.WriteValue(value);
        writer.WriteEndElement();
    }

    public static void WriteElement(XmlWriter writer, string elementName, Rectangle value)
    {
        writer.WriteStartElement(elementName);
        int height = value.Height;
        int width = value.Width;
        int y = value.Y;
        int x = value.X;
        // Written as "x; y; width; height", e.g. "10; 20; 300; 200", which ReadElementRectangle
        // parses back.
        writer.WriteString(x.ToString() + "; " + y.ToString() + "; " + width.ToString() + "; " + height.ToString());
        writer.WriteEndElement();
    }

    public static void WriteElement(XmlWriter writer, string elementName, string value)
    {
        // A null value writes no element at all.
        if (value != null)
        {
            writer.WriteStartElement(elementName);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }
    }

    public static Rectangle ReadElementRectangle(XmlReader reader)
    {
        string content = reader.ReadElementContentAsString();
        string[] parts = content.Split(new[] { ';' });
        // int.Parse accepts the space after each ';'. Fewer than four parts throws
        // IndexOutOfRangeException, and a non-number throws FormatException.
        var rectangle = new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
        return rectangle;
    }

    /// <summary>
    /// Expects the reader on a start element. It reads until a node with the same name that is
    /// either an end element or an empty element, then reads one node past it. Any exception is
    /// swallowed, leaving the reader wherever it stopped.
    /// </summary>
    public static void SkipElement(XmlReader reader)
    {
        try
        {
            string name = reader.Name;
            while (true)
            {
                if (reader.Name.Equals(name))
                {
                    if (reader.NodeType == XmlNodeType.EndElement ||
                        (reader.NodeType == XmlNodeType.Element && reader.IsEmptyElement))
                    {
                        reader.Read();
                        return;
                    }
                }

                reader.Read();
            }
        }
        catch (Exception)
        {
        }
    }
}
