using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Ralralin.Document_Forms.AcquisitionForms;

namespace SAGAInterface
{
	/// <summary>
	/// A list of networked cameras that is configured as a group; each setter and Set method
	/// applies one value to the whole list.
	/// </summary>
	public class SagaCamList : List<SagaCam>
	{
		/// <summary>
		/// Static, so the flag is shared by all lists rather than held per list.
		/// </summary>
		private static bool camerasUsed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SagaCamList BuildEthernetCameraList(int maxCamNum, int lowestLsbIPAddress)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SagaCam GetCameraById(string Id)
		{
			return null;
		}

		/// <summary>
		/// Writes in binary form; LoadSettings must read the fields back in the same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveSettings(BinaryWriter writer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSettings(BinaryReader reader)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplySettings()
		{
		}

		public static bool CamerasUsed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartSaga3rt()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TermSaga3rt()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Disconnect()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProcessMode(SagaCamProcessModes processMode)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMagnification(short magnification)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTrigger(SagaCamTriggerModes triggerMode)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCaptureShutter(int shutter)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetVideoLiveShutter(int shutter)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AdaptFlashToFrameRate(short frameRate)
		{
		}

		/// <summary>
		/// Write-only properties push one value to every camera in the list; there is no getter
		/// because the cameras may hold different values.
		/// </summary>
		public bool FlashesEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int NbMarkersToFind
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public ZoneModes ZoneMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SagaCamList()
		{
		}
	}
}
