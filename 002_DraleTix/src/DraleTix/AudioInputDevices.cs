/*
 * Builds a list of unique audio device names and decides which audio capture devices to offer.
 * AddUniqueDevName adds a "#" and a number to a name already in the shared static devNameList, and
 * it adds nothing while that list is null. IsValidAudioDevice accepts any name unless it starts
 * with "Audio" and contains "Pro Capture". Such a name passes only when its two-digit channel and
 * one-digit input match a pair in VideoInputDevices.MagewellValidChannels. The other classes hold
 * bit flag constants for seeking capabilities and mixer modes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using CaptureNative;

namespace DraleTix
{
    public class AudioInputDevices : IDisposable
    {
        public AudioInputDevices() { }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool AddUniqueDevName(string devName)
        {
            bool flag = false;
            // While devNameList is null the name is dropped and false is returned.
            if (AudioInputDevices.devNameList != null)
            {
                string text = string.Copy(devName);
                int num = 1;
                if (AudioInputDevices.devNameList.Contains(text))
                {
                    do
                    {
                        int num2 = num;
                        // Suffixes start at 1: with "Mic" and "Mic#1" already listed, "Mic" tries
                        // "Mic#1", then "Mic#2", and stores "Mic#2".
                        text = devName + "#" + num2.ToString();
                        num++;
                    }
                    while (AudioInputDevices.devNameList.Contains(text));
                }
                AudioInputDevices.devNameList.Add(text);
                flag = true;
            }
            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsValidAudioDevice(string deviceName)//检查音频设备名称是否有效
        {
            bool flag;

            if (deviceName.StartsWith("Audio") && deviceName.Contains("Pro Capture"))
            {
                flag = false;
                // A name too short, or with non-digits at the parsed positions, throws in
                // Substring or int.Parse; the catch then leaves flag false.
                try
                {
                    List<int> magewellValidChannels = VideoInputDevices.MagewellValidChannels;
                    // An empty pair list leaves flag false, so every such device is rejected.
                    if (magewellValidChannels.Count != 0)
                    {
                        int count = magewellValidChannels.Count;
                        // The list holds count / 2 whole pairs, and a trailing odd element is
                        // skipped: 5 entries give 2 pairs.
                        int num = Convert.ToInt32((long)count / 2L);
                        //将deviceName的第7个字符开始读取，共两个，作为有效数字，显示视频频道。将其赋值给num2
                        int num2 = int.Parse(deviceName.Substring(7, 2));
                        //视频输入索引值，赋值给num3
                        int num3 = int.Parse(deviceName.Substring(10, 1));
                        int num4 = 0;
                        // The loop stops at the first matching pair. With pairs {1,0, 2,1},
                        // channel 2 and input 1 match at num4 = 1.
                        while (num4 < num && !flag)
                        {
                            if (magewellValidChannels[num4 * 2] == num2)
                            {
                                flag |= magewellValidChannels[num4 * 2 + 1] == num3;
                            }
                            num4++;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return flag;
            }
            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected unsafe static MonikerHandle*[] audioInDevMonikerList = new MonikerHandle*[8];

        protected static int audioInDevMonikerCount = 0;

        protected static List<string> devNameList = null;
    }
    public class AM_SEEKING
    {
        public AM_SEEKING() { }
        /// <summary>
        /// Each value is a distinct bit, so capabilities combine with bitwise OR.
        /// </summary>
        public static uint CanSeekAbsolute = 1;
        public static uint CanSeekForwards = 2;
        public static uint CanSeekBackwards = 4;
        public static uint CanGetCurrentPos = 8;
        public static uint CanGetStopPos = 16;
        public static uint CanGetDuration = 32;
        public static uint CanPlayBackwards = 64;
        public static uint CanDoSegments = 128;
        public static uint Source = 256;
    }

    public class MIXER_MODE
    {
        public MIXER_MODE() { }
        public static uint Divide = 1;
        public static uint PIP = 2;
        public static uint Mix = 4;
        public static uint Scale = 8;
        /// <summary>
        /// Vertical and Horizontal reuse the values of Divide and PIP, so they must be read apart
        /// from the mode bits.
        /// </summary>
        public static uint Vertical = 1;
        public static uint Horizontal = 2;
    }
}
