using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DraleTix;

namespace CaptureNative
{
	internal partial class SyncGrabber
	{
		private CallbackModes callbackMode = CallbackModes.None;

		/// <summary>
		/// Chooses how the sample grabber hands over frames; None stops it.
		/// </summary>
		public unsafe int SetCallback(CallbackModes mode)
		{
			if (this.Filter == null)
				return unchecked((int)0x80004003);
			int hr = DsFilter.SetCallback(this.Filter, (int)mode);
			if (hr >= 0)
				this.callbackMode = mode;
			return hr;
		}

		/// <summary>
		/// Copies the grabbed frame (24-bit rows, bottom row first) into image. With onlyRequested
		/// it copies only a frame delivered after PrepareFrameBuffer (flag byte 6 set); upDownMirror
		/// keeps the rows in their stored order, which shows the image upside down.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool getLastImage(Bitmap image, [MarshalAs(UnmanagedType.U1)] bool upDownMirror, [MarshalAs(UnmanagedType.U1)] bool onlyRequested)
		{
			if (this.FrameBufferPtr == null || image == null)
				return false;
			byte* frame = (byte*)this.FrameBufferPtr;
			byte* pixels = (byte*)(nint)(*(int*)(frame + 8));
			if (pixels == null || (onlyRequested && frame[6] == 0))
				return false;
			int width = Math.Min(*(int*)(frame + 12), image.Width);
			int height = Math.Min(*(int*)(frame + 16), image.Height);
			int srcStride = *(int*)(frame + 12) * 3;
			int srcHeight = *(int*)(frame + 16);
			BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			try
			{
				for (int y = 0; y < height; y++)
				{
					int srcRow = upDownMirror ? y : srcHeight - 1 - y;
					System.Buffer.MemoryCopy(pixels + (long)srcRow * srcStride, (byte*)data.Scan0 + (long)y * data.Stride, width * 3, width * 3);
				}
			}
			finally
			{
				image.UnlockBits(data);
			}
			frame[6] = 0;
			return true;
		}

		/// <summary>
		/// Stops the callbacks and frees the frame buffer, the context and the filter.
		/// </summary>
		public unsafe void ReleaseResources()
		{
			if (this.Filter != null && this.callbackMode != CallbackModes.None)
				this.SetCallback(CallbackModes.None);
			if (this.FrameBufferPtr != null)
			{
				int pixels = *(int*)((byte*)this.FrameBufferPtr + 8);
				if (pixels != 0)
					Module1.aai((void*)(nint)pixels);
				NativeObjects.Release(this.FrameBufferPtr);
				this.FrameBufferPtr = null;
			}
			NativeObjects.Release(this.ContextPtr);
			this.ContextPtr = null;
			NativeObjects.Release(this.Filter);
			this.Filter = null;
			if (this.Buffer != null)
			{
				Module1.free(this.Buffer);
				this.Buffer = null;
			}
			this.IsCapturing = false;
			this.IsStopped = true;
		}
	}
}
