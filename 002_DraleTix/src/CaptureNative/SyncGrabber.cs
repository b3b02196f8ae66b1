/*
 * Holds one capture grabber's native pointers and flags, plus static state shared by every grabber
 * in the process: an unmanaged wait-handle array, its capacity, its fill count and a stop event.
 * AllocateHandles sizes the array first. WaitForGrabbers polls and WaitForGrabbersTimeout blocks
 * until all registered handles are signalled; then both set the stop event, close the handles and
 * reset the count. Every dispose and release path calls ReleaseResources.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CaptureNative
{
	internal partial class SyncGrabber : IDisposable
	{
		unsafe public DsFilter* Filter;

		unsafe public CaptureContext* ContextPtr;

		unsafe public FrameBuffer* FrameBufferPtr;

		public Guid MediaSubtype;

		public bool IsCapturing;

		unsafe public byte* Buffer;

		public bool IsStopped;

		/// <summary>
		/// Number of filled slots at the front of HandleArray; AllocateHandles and every successful
		/// wait reset it to 0.
		/// </summary>
		public static int GrabberCount;

		public static int HandleCapacity;

		public static unsafe void* StopEvent;

		/// <summary>
		/// Unmanaged array of HandleCapacity slots, each 4 bytes wide as allocated in
		/// AllocateHandles.
		/// </summary>
		public static unsafe void** HandleArray;

		public int GetIdleStatus()
		{
			return 0;
		}

		void ReleaseOnFinalize()
		{
			this.ReleaseResources();
		}

		public void ReleaseGrabbers()
		{
			this.ReleaseResources();
		}

		unsafe public DsFilter* GetFilter()
		{
			return this.Filter;
		}

		unsafe public void PrepareFrameBuffer(Bitmap image)
		{
			if (null != this.FrameBufferPtr)
			{
				int width;
				int height = image.Height;
				width = image.Width;
				byte* frame = (byte*)this.FrameBufferPtr;
				frame[6] = 0;
				// Sizing happens only while the int at offset 8 is still 0: width and height go to
				// offsets 12 and 16, and offset 8 receives Module1.aah of the 24-bit byte count.
				// For 640x480 that count is 640*480*3 = 921600. Later calls keep the size recorded
				// first.
				if (0 == *(int*)(frame + 8))
				{
					*(int*)(frame + 12) = width;
					*(int*)(frame + 16) = height;
					*(int*)(frame + 8) = Module1.aah((uint)(width * height * 3));
				}
				frame[5] = 1;
			}
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool CopyImage(Bitmap image, [MarshalAs(UnmanagedType.U1)] bool upDownMirror)
		{
			return this.getLastImage(image, upDownMirror, true);
		}

		public static int GetNextGrabberIndex()
		{
			// Returns one more than GrabberCount, so with 2 registered handles it gives 3.
			return SyncGrabber.GrabberCount + 1;
		}

		public unsafe static void AllocateHandles(int count)
		{
			if (SyncGrabber.HandleArray != null)
			{
				Module1.free((void*)SyncGrabber.HandleArray);
				SyncGrabber.HandleArray = null;
			}
			if (SyncGrabber.HandleArray == null)
			{
				// Allocates count << 2 bytes, so 3 slots take 12 bytes; malloc does not zero the
				// new slots.
				SyncGrabber.HandleArray = (void**)Module1.malloc((uint)(count << 2));
			}
			SyncGrabber.HandleCapacity = count;
			SyncGrabber.GrabberCount = 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool WaitForGrabbers()
		{
			// A timeout of 0 makes this a non-blocking poll. With bWaitAll set to 1, a result of 0
			// means every registered handle is signalled.
			if (Module1.WaitForMultipleObjects((uint)SyncGrabber.GrabberCount, SyncGrabber.HandleArray, 1, 0u) == 0u)
			{
				Module1.SetEvent(SyncGrabber.StopEvent);
				int num = 0;
				if (0 < SyncGrabber.GrabberCount)
				{
					do
					{
						Module1.CloseHandle(((int*)SyncGrabber.HandleArray)[num]);
						((int*)SyncGrabber.HandleArray)[num] = 0;
						num++;
					}
					while (num < SyncGrabber.GrabberCount);
				}
				SyncGrabber.GrabberCount = 0;
				return true;
			}
			return false;
		}

		public unsafe static uint WaitForGrabbersTimeout(uint timeout)
		{
			int num;
			uint num2 = Module1.WaitForMultipleObjects((uint)SyncGrabber.GrabberCount, SyncGrabber.HandleArray, 1, timeout);
			if (num2 == 0u)
			{
				Module1.SetEvent(SyncGrabber.StopEvent);
				num = 0;
				if (0 < SyncGrabber.GrabberCount)
				{
					do
					{
						Module1.CloseHandle(((int*)SyncGrabber.HandleArray)[num]);
						((int*)SyncGrabber.HandleArray)[num] = 0;
						num++;
					}
					while (num < SyncGrabber.GrabberCount);
				}
				SyncGrabber.GrabberCount = 0;
				return 0u;
			}
			if (num2 == 258u)
			{
				return 258u;
			}
			// WAIT_FAILED is reported as the Win32 last-error code. Any other result, such as an
			// abandoned wait, becomes 0xFFFFFFFF.
			if (num2 == 4294967295u)
			{
				return Module1.GetLastError();
			}
			return 4294967295u;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.ReleaseResources();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		static unsafe SyncGrabber()
		{
			SyncGrabber.GrabberCount = 0;
			SyncGrabber.HandleCapacity = 0;
			SyncGrabber.StopEvent = null;
			SyncGrabber.HandleArray = null;
		}
	}
}
