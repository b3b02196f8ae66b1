using Ralralin.DocClasses.Markers_Classes;
using SlimDX;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class SagaCamPanelList : List<SagaCamPanel>
	{
		//========================================================================
		public void StartImageCapture(bool oneShot)
		{
			foreach (SagaCamPanel camera in this) camera.StartImageCapture(oneShot);
		}

		public void StopImageCapture()
		{
			foreach (SagaCamPanel camera in this) camera.StopImageCapture();
		}

		/// <summary>
		/// Returns true for an empty list, since no camera can clear allCamerasStopped.
		/// </summary>
		public bool IsImageCaptureStopped(bool waitForAllStopped)
		{
			bool allCamerasStopped = true;
			foreach (SagaCamPanel camera in this)
			{
				bool cameraStopped = camera.IsImageCaptureStopped(waitForAllStopped);
				// With waitForAllStopped false, the first stopped camera ends the scan and reports
				// true, so the result means "at least one stopped" rather than "all stopped".
				if (!waitForAllStopped && cameraStopped) return true;//undergoing some camera stopped while others not
				if (!cameraStopped) allCamerasStopped = false;
			}
			return allCamerasStopped;
		}
		//========================================================================
		public void StartMarkersCapture(bool oneShot)
		{
			foreach (SagaCamPanel camera in this) camera.StartMarkersCapture(oneShot);
		}

		public void StopMarkersCapture()
		{
			foreach (SagaCamPanel camera in this) camera.StopMarkersCapture();
		}

		public bool IsMarkersCaptureStopped(bool waitForAllStopped) {
			bool allCamerasStopped = true;
			foreach (SagaCamPanel camera in this)
			{
				bool cameraStopped = camera.IsMarkersCaptureStopped(waitForAllStopped);
				if (!waitForAllStopped && cameraStopped) return true;//undergoing some camera stopped while others not
				if (!cameraStopped) allCamerasStopped = false;
			}
			return allCamerasStopped;
		}

		public MarkersDisplayModes MarkerDisplayMode { set { foreach (SagaCamPanel camera in this) camera.MarkerDisplayMode = value; } }
		public bool ShowBackgroundImage { set { foreach (SagaCamPanel camera in this) camera.ShowBackgroudImage = value; } }

		/// <summary>
		/// Reads the first camera only and throws on an empty list; the other cameras are taken to
		/// hold the same count.
		/// </summary>
		public int FramesStored { get { return this[0].FrameStored; } }
		public ZoneModes ZoneMode { set { foreach (var cp in this) cp.ZoneMode = value; } }
		public void PrepareToRTCapture(double duration, int frameRate, int nbMarkers)
		{
			foreach (SagaCamPanel camera in this) camera.PrepareToRTCapture(duration, frameRate, nbMarkers);
		}

		public void StartMarkersRTCapture()
		{
			foreach (SagaCamPanel camera in this) camera.StartMarkersRTCapture();
		}

		public bool IsMarkersRTCaptureStopped(bool waitForAllStopped)
		{
			bool allCamerasStopped = true;
			foreach (SagaCamPanel camera in this)
			{
				bool cameraStopped = camera.IsMarkersRTCaptureStopped(waitForAllStopped);
				if (!waitForAllStopped && cameraStopped) return true;//undergoing some camera stopped while others not
				if (!cameraStopped) allCamerasStopped = false;
			}
			return allCamerasStopped;
		}
		public void DisplayBAckgroundImage(bool display) { foreach (SagaCamPanel camera in this) camera.DisplayBackgroundImage(display); }
		//========================================================================
		public void HideAllExcept(int cameraIndex) { for (int i = 0; i < this.Count; i++) this[i].Visible = (i == cameraIndex); }

		public void Redraw()
		{
			// Invalidate only queues a repaint, whereas Refresh below repaints at once.
			foreach (SagaCamPanel camera in this) camera.PictureBox.Invalidate();
		}

		public void Refresh()
		{
			foreach (SagaCamPanel camera in this) camera.PictureBox.Refresh();
		}

		public void Dispose()
		{
			foreach (SagaCamPanel camera in this) camera.Dispose();
		}

		public void SetSizeRatio(float ratio)
		{
			foreach (SagaCamPanel camera in this) camera.SetSizeRatio(ratio);
		}

		public void SetSize(Size size)
		{
			foreach (SagaCamPanel camera in this) camera.SetSize(size);
		}

		/// <summary>
		/// Only the first camera's native ratio is used; an empty list yields a zero size.
		/// </summary>
		public Size GetSizeWithNativeRatio(Size size)
		{
			foreach (SagaCamPanel camera in this)
			{
				return camera.GetSizeWithNativeRatio(size);//returns after first camera
			}
			return new Size(0, 0);
		}

		/// <summary>
		/// Only the first camera is resized here, unlike SetSize and SetSizeRatio which reach every
		/// camera; an empty list yields a zero size.
		/// </summary>
		public Size SetSizeWithNativeRatio(Size size)
		{
			foreach (SagaCamPanel camera in this)
			{
				return camera.SetSizeWithNativeRatio(size);//returns after first camera
			}
			return new Size(0, 0);
		}

		public void SetLocation(Point topLeft)
		{
			// Every camera gets the same top-left point, so they stack unless other code moves
			// them.
			foreach (SagaCamPanel camera in this) camera.Location = topLeft;
		}

		public void SetDeadZonesMode(DeadZonesMode mode)
		{
			foreach (SagaCamPanel camera in this) camera.DeadZones.Mode = mode;
		}

		public void DeleteAllDeadZones()
		{
			foreach (SagaCamPanel camera in this) camera.DeadZones.DeleteAllZones();
		}
	}

	public partial class SagaCamPropForm : Form
	{
		SagaCamList list;

		public SagaCamPropForm()
		{
			InitializeComponent();

			// Sorting is turned off so that row i keeps matching list[i] when values are written
			// back by index.
			for (int c = 0; c < dataGridView.Columns.Count; c++)
				dataGridView.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		public SagaCamList SagaCamList
		{
			set
			{
				list = value;
				DataGridViewRow row;
				for (int i = 0; i < list.Count; i++)
				{
					// Rows are added only when the grid holds fewer than the list; rows left over
					// from a longer earlier list are kept with their old values.
					if (dataGridView.Rows.Count <= i)
					{
						row = new DataGridViewRow();
						row.CreateCells(dataGridView);
						dataGridView.Rows.Add(row);
					}
					row = dataGridView.Rows[i];
					// Cell indexes follow the designer's column order, so reordering the columns
					// there needs the same change here.
					row.Cells[0].Value = list[i].IDSerial;
					row.Cells[1].Value = list[i].MaxFrameRate;
					row.Cells[2].Value = list[i].RecommendedFrameRate;
					row.Cells[3].Value = list[i].NativeWidth;
					row.Cells[4].Value = list[i].NativeHeight;
					row.Cells[5].Value = list[i].SharpnessPath;
				}
			}
			get { return list; }
		}
	}
}
