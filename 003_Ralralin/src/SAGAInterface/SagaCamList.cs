/*
 * Holds the SagaCam cameras found on the network and runs settings and disconnects across all of
 * them. BuildEthernetCameraList probes consecutive addresses, keeps the cameras that answer,
 * numbers them in that order and sets the static CamerasUsed flag. SaveSettings writes each
 * camera's settings under its Id, and LoadSettings matches them back by Id, so camera order does
 * not matter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Ralralin.Document_Forms.AcquisitionForms;

namespace SAGAInterface
{
	public class SagaCamList : List<SagaCam>
	{
		/// <summary>
		/// Shared by all lists; set by BuildEthernetCameraList to whether any camera answered.
		/// </summary>
		private static bool camerasUsed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SagaCamList BuildEthernetCameraList(int maxCamNum, int lowestLsbIPAddress)
		{
			// The cameras sit at consecutive addresses of the subnet the preferences name (the
			// host's own when they say so), from the lowest one up.
			byte[] subnet = Ralralin.Application_classes.Preferences.SagaCameras.SubnetIPAddress;
			if (Ralralin.Application_classes.Preferences.SagaCameras.UseSameSubnetIpAsHost)
				subnet = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()).First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).GetAddressBytes();
			SagaCamList list = new SagaCamList();
			// A null subnet yields an empty list.
			for (int i = 0; i < maxCamNum && subnet != null; i++)
			{
				// Only the first three subnet bytes are used; with lowest 10 and maxCamNum 3, last
				// bytes 10, 11 and 12 are tried, and the byte cast wraps past 255.
				System.Net.IPAddress address = new System.Net.IPAddress(new byte[] { subnet[0], subnet[1], subnet[2], (byte)(lowestLsbIPAddress + i) });
				SagaEthernetCam camera = SagaEthernetCam.Connect(address, 500);
				// A null from Connect means no camera at that address, which is skipped.
				if (camera == null)
					continue;
				// Numbers follow list position, so if only 10 and 12 answer they get Numbers 0 and
				// 1.
				camera.Number = list.Count;
				list.Add(camera);
			}
			CamerasUsed = list.Count > 0;
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SagaCam GetCameraById(string Id)
		{
			// List.Find returns null when no camera has this Id.
			return Find(camera => camera.Id == Id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveSettings(BinaryWriter writer)
		{
			// Layout: the count, then for each camera its Id string followed by its own settings;
			// LoadSettings reads them back in this order.
			writer.Write(Count);
			foreach (SagaCam camera in this)
			{
				writer.Write(camera.Id);
				camera.SaveSettings(writer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSettings(BinaryReader reader)
		{
			// Each camera takes the settings saved under its id; those of cameras not here are
			// read and dropped.
			for (int count = reader.ReadInt32(); count > 0; count--)
				SagaCam.LoadSettings(reader, GetCameraById(reader.ReadString()) ?? new SagaCam());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplySettings()
		{
			ForEach(camera => camera.ApplySettings());
		}

		public static bool CamerasUsed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return camerasUsed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				camerasUsed = value;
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
			ForEach(camera => camera.Disconnect());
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
