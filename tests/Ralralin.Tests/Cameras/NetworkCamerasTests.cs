using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Cameras
{
	public class NetworkCamerasTests
	{
		/// <summary>
		/// A network camera played at an address of this machine: it takes the connections on the
		/// command port and keeps the bytes it receives.
		/// </summary>
		class PlayedCamera : IDisposable
		{
			/// <summary>
			/// Stopping the listener makes the pending AcceptSocket throw SocketException, which
			/// ends the accept loop; both threads are background threads, so none of them keeps the
			/// test process alive.
			/// </summary>
			readonly TcpListener listener;
			/// <summary>
			/// Shared by every connection's reader thread, so it is only touched under its own
			/// lock.
			/// </summary>
			readonly List<byte> received = new List<byte>();

			public PlayedCamera(string address)
			{
				listener = new TcpListener(IPAddress.Parse(address), SagaEthernetCam.CommandPort);
				listener.Start();
				new Thread(() =>
				{
					try
					{
						while (true)
						{
							Socket socket = listener.AcceptSocket();
							new Thread(() =>
							{
								var buffer = new byte[256];
								for (int count; (count = socket.Receive(buffer)) > 0;)
									lock (received)
										received.AddRange(buffer.Take(count));
							}) { IsBackground = true }.Start();
						}
					}
					catch (SocketException)
					{
					}
				}) { IsBackground = true }.Start();
			}

			/// <summary>
			/// Polls up to 100 times, 20 ms apart (about 2 s), for the command as a contiguous run
			/// anywhere in all bytes received since the start. The sleep is in the loop's
			/// increment, so it runs after the lock is released and readers can add bytes
			/// meanwhile.
			/// </summary>
			public bool Received(params byte[] command)
			{
				for (int wait = 0; wait < 100; wait++, Thread.Sleep(20))
					lock (received)
						for (int i = 0; i + command.Length <= received.Count; i++)
							if (received.Skip(i).Take(command.Length).SequenceEqual(command))
								return true;
				return false;
			}

			public void Dispose() => listener.Stop();
		}

		/// <summary>
		/// A modal dialog blocks click() inside its own message loop, and Application.Idle still
		/// fires there. The handler finds the first open modal form of type T, lets answer read it,
		/// and closes it so click() can return. With T as Form, any open modal form is taken. The
		/// handler is removed in finally so it cannot close dialogs of later steps.
		/// </summary>
		static void Answer<T>(Action<T> answer, Action click) where T : Form
		{
			EventHandler onIdle = (s, e) =>
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
				if (dialog != null)
				{
					answer(dialog);
					dialog.Close();
				}
			};
			Application.Idle += onIdle;
			try
			{
				click();
			}
			finally
			{
				Application.Idle -= onIdle;
			}
		}

		[Fact]
		public void FindListsTheCamerasNumberedAfterTheIdsFileAndSavedSettingsComeBackToThem()
		{
			// The current subnet is kept so finally can put it back.
			byte[] address = Preferences.SagaCameras.SubnetIPAddress;
			Preferences.SagaCameras.SubnetIPAddress = new byte[] { 127, 0, 0, 1 };
			File.WriteAllLines(SagaCameraMngr.CameraIdsFileName, new[] { "127.0.0.2\t0", "127.0.0.1\t1" });
			MoviaForm moviaForm = StartMainWindow();
			using (var camera1 = new PlayedCamera("127.0.0.1"))
			using (var camera2 = new PlayedCamera("127.0.0.2"))
				try
				{
					DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk"));
					Item(documentForm.MainMenuStrip, "cameraManagerMenuItem").PerformClick();
					SagaCamManagerForm managerForm = documentForm.OwnedForms.OfType<SagaCamManagerForm>().Single();
					Func<string, Button> button = text => managerForm.Controls[0].Controls.OfType<Button>().Single(b => b.Text == text);

					// The report is a message box: read and closed.
					string report = null;
					Answer<Form>(f => report = f.Text, () => button("Find").PerformClick());
					Assert.Equal("Network cameras", report);
					Assert.Equal(new[] { "127.0.0.2", "127.0.0.1" }, managerForm.CameraManager.MainSagaCamList.Select(c => c.Id));
					// Setup, camera number, then the number, big-endian.
					Assert.True(camera2.Received(1, 14, 0, 0));
					Assert.True(camera1.Received(1, 14, 0, 1));

					string serial = null;
					// The serial is the first cell of the properties dialog's grid; for the first
					// listed camera it equals its address.
					Answer<SagaCamPropForm>(f => serial = (string)f.Controls.OfType<DataGridView>().Single().Rows[0].Cells[0].Value, () => button("Properties...").PerformClick());
					Assert.Equal("127.0.0.2", serial);

					managerForm.CameraManager.MainSagaCamList[0].Frequency = 100;
					button("Save settings").PerformClick();
					Answer<Form>(f => { }, () => button("Find").PerformClick());
					// Setup, frequency, 100.
					Assert.True(camera2.Received(1, 7, 0, 100));
					managerForm.Close();
				}
				finally
				{
					moviaForm.Close();
					moviaForm.Dispose();
					Preferences.SagaCameras.SubnetIPAddress = address;
					File.Delete(SagaCameraMngr.CameraIdsFileName);
					File.Delete(SagaCameraMngr.CameraSettingsFileName);
				}
		}
	}
}
