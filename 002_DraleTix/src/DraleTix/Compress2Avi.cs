/*
 * Holds the native graph interface pointers, an owning window handle, wait and end flags and a
 * B264Parameters block for one compression run, under the id 112. The constructor sets every
 * native pointer to null, so nothing is held until other members of this partial class fill them.
 * Both disposal paths end in Cleanup.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BioGenICam;

namespace DraleTix
{
	public partial class Compress2Avi : IDisposable
	{
		protected unsafe CaptureNative.DsFilter* compressorFilter;

		protected unsafe CaptureNative.ICompressor* pCompress;

		protected unsafe CaptureNative.ICaptureGraphBuilder* pCGBuilder;

		protected unsafe CaptureNative.IFilterGraph* pGraph;

		protected unsafe CaptureNative.DsFilter* pMultiplex;

		protected unsafe CaptureNative.DsFilter* pSource;

		protected unsafe CaptureNative.IMediaControl* pMediaController;

		protected unsafe CaptureNative.IMediaSeeking* pMediaSeeking;

		protected unsafe CaptureNative.IMediaEvent* pMediaEvent;

		protected int theHWND;

		/// <summary>
		/// Ended() reports this flag, and the constructor starts it at false.
		/// </summary>
		protected bool end;

		protected bool waitCompletion;

		protected B264Parameters b624params;

		public static uint IdCompress2Avi = 112u;

		/// <summary>
		/// A zero window handle is stored as 0. Any other handle's pointer value is cast to int and
		/// kept in theHWND.
		/// </summary>
		public unsafe Compress2Avi(IntPtr hwndApp, [MarshalAs(UnmanagedType.U1)] bool waitMode)
		{
			B264Parameters bB264Parameters = new B264Parameters(0);
			b624params = bB264Parameters;
			compressorFilter = null;
			pCompress = null;
			pCGBuilder = null;
			pMultiplex = null;
			pGraph = null;
			pSource = null;
			pMediaController = null;
			pMediaEvent = null;
			pMediaSeeking = null;
			if (hwndApp != IntPtr.Zero)
			{
				theHWND = (int)hwndApp.ToPointer();
			}
			else
			{
				theHWND = 0;
			}
			waitCompletion = waitMode;
			end = false;
		}

		public B264Parameters B264Params
		{
			get
			{
				return b624params;
			}
			set
			{
				b624params = value;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Ended()
		{
			return end;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches make the same Cleanup call, so the disposing flag does not change what
			// is released.
			if (disposing)
			{
				Cleanup();
				return;
			}
			Cleanup();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
