/*
 * Holds the native timeline, render-engine and media-control interface pointers, plus a window
 * handle and wait and end flags, for one image-to-AVI run under the id 111. The constructor sets
 * every pointer to null and the smart render engine flag to false, and both disposal paths call
 * Cleanup.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DraleTix
{
	public partial class ImagesToAvi : IDisposable
	{
		protected unsafe CaptureNative.ITimeline* pTL;

		protected unsafe CaptureNative.ITimelineObject* pTLGroupObj;

		protected unsafe CaptureNative.ITimelineGroup* pTLGroup;

		protected unsafe CaptureNative.IRenderEngine* pRender;

		protected unsafe CaptureNative.IMediaControl* pMediaController;

		protected unsafe CaptureNative.IMediaSeeking* pMediaSeeking;

		protected unsafe CaptureNative.IMediaEvent* pMediaEvent;

		protected int theHWND;

		protected bool end;

		protected bool useSmartRenderEngine;

		protected bool waitCompletion;

		public static uint IdImagesToAvi = 111u;

		/// <summary>
		/// A zero window handle becomes 0. Any other handle's pointer value is cast to int and kept
		/// in theHWND.
		/// </summary>
		public unsafe ImagesToAvi(IntPtr hwndApp, [MarshalAs(UnmanagedType.U1)] bool waitMode)
		{
			pTL = null;
			pTLGroupObj = null;
			pTLGroup = null;
			pRender = null;
			pMediaController = null;
			pMediaEvent = null;
			pMediaSeeking = null;
			useSmartRenderEngine = false;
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

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Ended()
		{
			return end;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Cleanup runs whatever value disposing has.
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
