using System.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

#pragma warning disable 1591

using VELDENOR;
using DraleTix;

using Ralralin.CaptureUserControls;
using Ralralin.Application_Forms;
using Ralralin.UserControls;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using System.Xml;



namespace Ralralin.Document_Forms.AcquisitionForms
{
	/// <summary>
	/// VideoCapturerContextMenu is the menu that driver gets when
	/// she/he clicks on the viewImage with the right mouse button.
	/// </summary>
	public class VideoCapturerContextMenu: ContextMenuStrip
	{
		#region Member's instance data.

		bool fixedToWorld = false;

		/// <summary>
		/// We need the videoCaptureGraph to control values of camera (such as exposure time).
		/// </summary>
		VideoCaptureGraph videoCaptureGraph;

		int nuVideo = -1;
		DirectShowSupplementarySettings dsss = new DirectShowSupplementarySettings();
		#endregion Member's instance data

		#region Events
		EventHandler <PhotoEventArgs> photoCapturedHandler;
		public event EventHandler<PhotoEventArgs> PhotoCapturedEvent
		{
			add { photoCapturedHandler += value; }
			remove { photoCapturedHandler -= value; }
		}

		EventHandler <CameraAttributeChangedEventArgs> cameraAttributeChangedEvent;
		public event EventHandler<CameraAttributeChangedEventArgs> CameraAttributeChanged
		{
			add { cameraAttributeChangedEvent += value; }
			remove { cameraAttributeChangedEvent -= value; }
		}

		#endregion Events

		#region Constructors
		public DirectShowSupplementarySettings SupplementarySettings
		{
			get { return dsss; }
			set { dsss = value; }
		}

		public static string GetLocalizedText(string textCode)
		{
			string returnValue;
			try
			{
				// On any failure the exception message becomes the item text, so the menu is still
				// built when a text code cannot be resolved.
				returnValue = LocalizationResource.GetText(LocalizationResource.Localization_Widget, textCode);
			}

			catch (Exception e)
			{
				returnValue = e.Message;
			}
			return returnValue;
		}

		/// <summary>
		/// Formats an exposure (in microseconds) for display.
		/// </summary>
		public static string ExposureTostring(float exposure)
		{
			// Values of 1000 and up are shown in milliseconds with up to two decimals, so 1500
			// gives "1.5 ms" and 1000 gives "1 ms". Smaller values are rounded to whole
			// microseconds, so 750.4 gives "750 µs".
			if (exposure >= 1000)
				return (exposure / 1000).ToString("0.##", CultureInfo.CurrentCulture) + " ms";
			return exposure.ToString("0", CultureInfo.CurrentCulture) + " \u00b5s";
		}

		public VideoCapturerContextMenu(VideoCaptureGraph videoCaptureGraph, int nuVideo) : base()
		{
			this.videoCaptureGraph = videoCaptureGraph;
			this.nuVideo = nuVideo;

			//
			// Photo Capture
			//
			ToolStripMenuItem insertMenuItem = new ToolStripMenuItem("&Photo Capture");
			insertMenuItem.Click += PhotoCapturButton_Click;

			//
			// Capture with Mouse
			//
			ToolStripMenuItem captureWithMouseMenuItem = new ToolStripMenuItem(GetLocalizedText("MenuIN11A"));
			captureWithMouseMenuItem.Click += CaptureWithMouseMenuItem_Click;

			//
			// Capture With External Trigger
			//
			ToolStripMenuItem captureWithExternalTriggerMenuItem = new ToolStripMenuItem(GetLocalizedText("MenuIN12A"));
			captureWithExternalTriggerMenuItem.Click += CaptureWithExternalTriggerMenuItem_Click;

			//
			// PhotoTakingFromCameraMenu adds its items to the drop-down of the photo capture menu item.
			PhotoTakingFromCameraMenu photoTakingMenu = new PhotoTakingFromCameraMenu(insertMenuItem.DropDown as ToolStripDropDownMenu);
			// PhotoTaken is raised with null arguments, so PhotoCapturedEvent handlers can receive
			// a null PhotoEventArgs.
			photoTakingMenu.PhotoTaken += (sender, e) => OnPhotoCaptured(e);

			insertMenuItem.DropDownItems.Add(captureWithMouseMenuItem);
			insertMenuItem.DropDownItems.Add(captureWithExternalTriggerMenuItem);
			insertMenuItem.Enabled = true;
			Items.Add(insertMenuItem);

			Items.Add(new ToolStripSeparator());
			ToolStripMenuItem exposure;
			// At this point dsss is still the instance created by the field initializer, so this
			// test reads its initial NuVideo, not the nuVideo argument.
			if (dsss.NuVideo == 0)
			{
				exposure = new ToolStripMenuItem("Exposure (camera like R&C)");
				exposure.DropDown.Closing += Exposure_DropDown_Closing;
				ExposureSlider sliderValueAuto = new ExposureSlider(true);

				sliderValueAuto.Value = dsss.M3exposure;
				sliderValueAuto.OnValueChanged += OnValueChanged3M;
				sliderValueAuto.OnInteractionEnded += new EventHandler<ValueEventArgs>(SliderValueAuto_OnInteractionEnded);
				exposure.DropDown.Items.Add(sliderValueAuto.ToolStripItem);

				// This handler is added after SliderValueAuto_OnInteractionEnded, so the exposure
				// is applied before the drop-down is hidden.
				sliderValueAuto.OnInteractionEnded += (object sender, ValueEventArgs e) => exposure.DropDown.Hide();

			}
			else
			{
				exposure = new ToolStripMenuItem("Exposure (camera like Pg)");
			}

			Items.Add(exposure);
			ToolStripMenuItem gainModeSubMenu = new ToolStripMenuItem("Gain Mode");
			ToolStripItem loga;

			loga = new GainModeMenuItemDS(videoCaptureGraph, AutoModesDS.GainAuto_Off);
			loga.Click += gainModeSubMenu_Click;
			gainModeSubMenu.DropDownItems.Add(loga);

			loga = new GainModeMenuItemDS(videoCaptureGraph, AutoModesDS.GainAuto_Once);
			loga.Click += gainModeSubMenu_Click;
			gainModeSubMenu.DropDownItems.Add(loga);

			loga = new GainModeMenuItemDS(videoCaptureGraph, AutoModesDS.GainAuto_On);
			loga.Click += gainModeSubMenu_Click;
			gainModeSubMenu.DropDownItems.Add(loga);

			Items.Add(gainModeSubMenu);
			ToolStripMenuItem whiteBalanceSubMenu = new ToolStripMenuItem("White Balance Mode");
			loga = new WhiteBalanceMenuItemDS(videoCaptureGraph, AutoModesDS.WhiteBalanceAuto_Off);
			loga.Click += whiteBalanceSubMenu_Click;
			whiteBalanceSubMenu.DropDownItems.Add(loga);

			loga = new WhiteBalanceMenuItemDS(videoCaptureGraph, AutoModesDS.WhiteBalanceAuto_Once);
			loga.Click += whiteBalanceSubMenu_Click;
			whiteBalanceSubMenu.DropDownItems.Add(loga);

			loga = new WhiteBalanceMenuItemDS(videoCaptureGraph, AutoModesDS.WhiteBalanceAuto_On);
			loga.Click += whiteBalanceSubMenu_Click;
			whiteBalanceSubMenu.DropDownItems.Add(loga);

			Items.Add(whiteBalanceSubMenu);
		}
		#endregion Constructors

		private void Exposure_DropDown_Closing(object sender, System.EventArgs e)
		{
			// The drop-down is hidden explicitly once the owning menu is no longer visible, so the
			// slider panel does not stay open on its own.
			switch (((ToolStripDropDown)sender).OwnerItem.Owner.Visible)
			{
				case false:

					((ToolStripDropDownItem)((ToolStripDropDown)sender).OwnerItem).DropDown.Visible = false;
					break;

				default:

					break;
			}
		}

		private void gainModeSubMenu_Click(object sender, System.EventArgs e)
		{
			if (videoCaptureGraph != null)
			{
				// GainModeMenuItemDS.OnClick calls SetGainMode before base.OnClick raises Click.
				// That means this handler reports the mode just chosen.
				CameraAttributeChangedEventArgs cameraAttributeChangedEventArgs = new CameraAttributeChangedEventArgs(CameraAttribute.GainMode, (float)videoCaptureGraph.GainMode);
				if (cameraAttributeChangedEvent != null)
					cameraAttributeChangedEvent(this, cameraAttributeChangedEventArgs);
			}
		}

		private void whiteBalanceSubMenu_Click(object sender, System.EventArgs e)
		{
			if (videoCaptureGraph != null)
			{
				// Same order as gain: the item has already set the new white balance mode on the
				// graph before this handler reads it.
				CameraAttributeChangedEventArgs cameraAttributeChangedEventArgs = new CameraAttributeChangedEventArgs(CameraAttribute.WhiteBalanceMode, (float)videoCaptureGraph.WhiteBalanceMode);
				if (cameraAttributeChangedEvent != null)
					cameraAttributeChangedEvent(this, cameraAttributeChangedEventArgs);
			}
		}

		void SliderValueAuto_OnInteractionEnded(object sender, ValueEventArgs e)
		{
			OnValueChanged3M(sender, e);
		}

		private void OnValueChanged3M(object sender, ValueEventArgs e)
		{
			// nuVideo comes from the constructor and defaults to -1. A negative value takes the
			// other exposure path, which uses NuExposure and PgExposure from dsss.
			if ((nuVideo >= 0))
			{
				// The desired flag is cleared while m3Exposure is replaced and set again
				// afterwards. Keep this order when changing these three lines.
				videoCaptureGraph.m3ExposureDesired = false;
				videoCaptureGraph.m3Exposure = this.SupplementarySettings.M3exposure = e.Value;
				videoCaptureGraph.m3ExposureDesired = true;
			}
			else
			{
				videoCaptureGraph.SetExposureTime((ExposureModesDS)this.dsss.NuExposure, dsss.PgExposure);

			}
		}

		public void UpdateExposureMenu()
		{
		}

		private void PhotoCapturButton_Click(object sender, System.EventArgs e)
		{
			if (videoCaptureGraph != null)
			{
				// Nothing is done when no graph was supplied.
				videoCaptureGraph.WaitFrame();

			}
		}

		private void CaptureWithMouseMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void CaptureWithExternalTriggerMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnPhotoCaptured(PhotoEventArgs photoEventArgs)
		{
			if (photoCapturedHandler != null)
				photoCapturedHandler(this, photoEventArgs);
		}
	}

	public partial class ExposureMenuItemDS : VideoCaptureGraphMenuItem
	{
		int exposure = -1;

		public static int[] StandardExposures = new int[] {
			500, 1000, 2000, 3000, 4000, 5000, 7500, 10000, 15000, 20000} ;

		/// <summary>
		/// Retrieves first standard exposure (microseconds) that's >= exposure.
		/// </summary>
		/// <param name="exposure">The exposure (in microseconds) needed</param>
		/// <returns>The first standard exposure >= exposure</returns>
		public static int GetFirstGreaterOrEqualStandardExposure(int exposure)
		{
			int returnValue;

			// Stops at the first standard value that is at least exposure, or runs off the end.
			// For example 2500 gives index 3, so 3000 is returned, and 5000 gives 5000 exactly.
			for (returnValue = 0; (returnValue < StandardExposures.Length) && (StandardExposures[returnValue] < exposure); returnValue++ ) { }

			// The index is clamped so values above the table return its largest entry. For example
			// 25000 returns 20000, not a value that is greater or equal. Zero or negative input
			// returns 500.
			return StandardExposures[Math.Min(returnValue, StandardExposures.Length - 1)];
		}

		private void test()
		{
		}
		public int Exposure
		{
			get
			{
				return exposure;
			}
			set
			{
				exposure = value;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		} // OnClick
	} // ExposureMenuItemDS

	/// <summary>
	/// GainModeMenuItemDS represents an item in the Gain Mode submenu
	/// displayed when the mouse is right-clicked in the DirectShowCaptureFrame.
	/// </summary>
	public partial class GainModeMenuItemDS: VideoCaptureGraphMenuItem
	{
		/// <summary>
		/// GainModeMenuItemDS member data
		/// </summary>
		GainAutoModes gainAutoModes = GainAutoModes.Continous;

		/// <summary>
		/// OnClick is overriden to implement the desired action when this
		/// menu item is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// A null graph makes the click only raise the normal Click event.
			if (videoCaptureGraph != null)
				videoCaptureGraph.SetGainMode((AutoModesDS)gainAutoModes);

			base.OnClick(e);
		} // OnClick
	} // GainModeMenuItemDS

	/// <summary>
	/// WhiteBalanceMenuItemDS represents an item in the White Balance Mode submenu
	/// displayed when the mouse is right-clicked in the DirectShowCaptureFrame.
	/// </summary>
	public partial class WhiteBalanceMenuItemDS: VideoCaptureGraphMenuItem
	{
		/// <summary>
		/// WhiteBalanceMenuItemDS member data
		/// </summary>
		WhiteBalanceModes whiteBalanceModes = WhiteBalanceModes.Off;

		/// <summary>
		/// OnClick is overriden to implement the desired action when this
		/// menu item is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			if (videoCaptureGraph != null)
				videoCaptureGraph.SetWhiteBalanceMode((AutoModesDS)whiteBalanceModes);

			base.OnClick(e);
		} // OnClick
	}  // WhiteBalanceMenuItemDS

	/// <summary>
	/// This class is to facilitate event handling and other stuff for ToolStripMenuItems that handle
	/// VideoCaptureGraphs. All menu items derived from VideoCaptureGraphMenuItem "contains" a VideoCaptureGraph.
	/// It simply saves the constructor arguments.
	/// </summary>
	public class VideoCaptureGraphMenuItem : ToolStripMenuItem
	{
		#region Member Data
		protected VideoCaptureGraph videoCaptureGraph;
		#endregion Member Data

		#region Properties
		public VideoCaptureGraph VideoCaptureGraph
		{
			get { return videoCaptureGraph; }
		}
		#endregion Properties

		public VideoCaptureGraphMenuItem(VideoCaptureGraph videoCaptureGraph, string text, Image image):base(text, image)
		{
			this.videoCaptureGraph = videoCaptureGraph;
		} // constructor

		public VideoCaptureGraphMenuItem(VideoCaptureGraph videoCaptureGraph, string text) : base(text)
		{
			this.videoCaptureGraph = videoCaptureGraph;
		} // constructor

		public VideoCaptureGraphMenuItem(VideoCaptureGraph videoCaptureGraph) : base()
		{
			this.videoCaptureGraph = videoCaptureGraph;
		} // constructor
	} // VideoCaptureGraphMenuItem

	/// <summary>
	/// PhotoTakingFromCameraMenu has the menu items relevant to taking a single photo directly
	/// from the camera. Those menu items will be a part of another menu, and normally we would
	/// just pass data to their menu's event handler and do the work there. However, we want
	/// these items to be in the same menu with other items that require other event handlers,
	/// so we do it the other way. This component takes the destination menu as an argument.
	/// </summary>
	public class PhotoTakingFromCameraMenu
	{
		#region Properties
		#region Events
		EventHandler<PhotoEventArgs> photoEventHandlers;
		public event EventHandler<PhotoEventArgs> PhotoTaken
		{
			add { photoEventHandlers += value; }
			remove { photoEventHandlers -= value; }
		}
		#endregion Events
		#endregion Properties

		#region Member Data
		private ToolStripDropDownMenu dropDownMenu;
		private ToolStripMenuItem take1PhotoMenuItem;
		ToolStripDropDownMenu folderDropDown;
		#endregion Member Data

		public PhotoTakingFromCameraMenu(ToolStripDropDownMenu toolStripDropDownMenu)
		{
			dropDownMenu = toolStripDropDownMenu;
			// The host menu is supplied from outside, and the item is appended to whatever items
			// it already holds.
			dropDownMenu.VisibleChanged += VisibleChanged;
			folderDropDown = new ToolStripDropDownMenu();
			folderDropDown.BackColor = USSystem.MenusAndToolsAppearance.FileMenusBackColor;
			folderDropDown.Renderer = USSystem.MenusAndToolsAppearance.FileMenusRenderer;

			folderDropDown.Visible = false;
			// Create a 'stand alone' menu item to take a single Image, and add it to the currentend of the destination menu.
			take1PhotoMenuItem = new ToolStripMenuItem("Choose existing folder to save videos", null, Take1PhotoMenuItem_Click);
			take1PhotoMenuItem.DropDown.Opening += DropDownMenuItem_Opening;

			dropDownMenu.Items.Add(take1PhotoMenuItem);

		}

		void DropDownMenuItem_Opening(object sender, CancelEventArgs e)
		{

		}

		private void VisibleChanged(object sender, EventArgs e)
		{
			// The folder drop-down is separate from the host menu and is closed when the host menu
			// hides.
			if (((ToolStripDropDownMenu)sender).Visible == false) folderDropDown.Hide();
		}

		private void Take1PhotoMenuItem_Click(object sender, System.EventArgs e)
		{
			if (photoEventHandlers != null)
				photoEventHandlers(this, null);
		}

		private void folderDropDownItem_Click(object sender, EventArgs e)
		{
			var folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.ShowNewFolderButton = false;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.take1PhotoMenuItem.Enabled = true;
			}

		}
	} // PhotoTakingFromCameraMenu

	/// <summary>
	/// VideoCalibratedEvents' arguments are an instance of a VideoProjector class, and the number of the video
	/// that was calibrated.
	/// </summary>
	public class VideoCalibratedEventArgs : EventArgs
	{
		public IVideoProjector videoProjector;
		public int nuVideo;

		public VideoCalibratedEventArgs(IVideoProjector videoProjector, int nuVideo)
		{
			this.videoProjector = videoProjector;
			this.nuVideo = nuVideo;
		} // constructor
	} // VideoCalibratedEventArgs




	/// <summary>
	/// VideoProjector is the default implementation of the IVideoProjector interface.
	/// </summary>
	public class VideoProjector : IVideoProjector
	{
		#region Member Data
		protected int nuVideo;
		/// <summary>
		/// A magnification of 1 is the default unless it is set or loaded.
		/// </summary>
		protected int blobsMagnification = 1;
		protected string cameraName = null;

		protected bool succeeded = false;
		protected double rmsError;

		#region Serialization Member data
		protected static string VP_AttributeType = "Type";
		protected static string VP_NuVideo = "NuVideo";
		static string VP_BlobsMagnification = "BlobsMagnification";
		static string VP_CameraName = "CameraName";
		static string VP_RmsError = "RmsError";
		#endregion Serialization Member data
		#endregion Member Data

		#region Constructors
		public VideoProjector(int nuVideo)
		{
			this.nuVideo = nuVideo;
		} // constructor

		public VideoProjector(int nuVideo, string cameraName)
		{
			this.nuVideo = nuVideo;
			this.cameraName = cameraName;
		} // constructor
		#endregion Constructors

		#region IVideoProjector Members
		//
		// Uninteresting, then...
		//
		public int NuVideo
		{
			get { return nuVideo; }
		}

		public string CameraName
		{
			get { return cameraName; }
		}

		public int BlobsMagnification
		{
			get { return blobsMagnification; }
			set { blobsMagnification = value; }
		}
		//
		// Virtual members to be overridden...
		//
		public virtual string TypeString
		{
			get { return "VideoProjector"; }
		} // TypeString

		/// <summary>
		/// Returns true if the calibration calculation succeeded. False if it hasn't been performed (or was performed
		/// and failed.)
		/// </summary>
		public virtual bool Succeeded
		{
			get { return succeeded; }
		} // Succeeded

		/// <summary>
		/// Returns the X and Y coordinates (in pixels) of the center of this camera. The "orientation" of the point
		/// corresponds to the "orientation" as captured by the camera. The Z shuld be on the normal, that goes from the
		/// soure to the screen.
		/// </summary>
		public virtual VectorD OpticalCenter
		{
			// The base class has no optical center, and any read of it throws.
			get { throw new ApplicationException("This function has not been implemented"); }
		} // OpticalCenter

		/// <summary>
		/// The property RmsError gets the root-mean-square error of the geometry
		/// </summary>

		public virtual double RmsError
		{
			get { return rmsError; }
			set { rmsError = value; }
		} // RmsError

		/// <summary>
		/// Transform a 3d coordinate to display coordinates (x left, y down)
		/// </summary>
		/// <param name="t3d">x,y,z - corrdinates (z is height)</param>
		/// <returns>x,y coordinates; y is down</returns>
		public virtual Point Project(float[] t3d)
		{
			return Point.Empty;
		} // Project

		/// <summary>
		/// Transform a 3d coordinate to camera system x,y : x -left, y - down, center is 0,0 ; origin is center
		/// </summary>
		/// <param name="t3d">x,y,z - corrdinates (z is height)</param>
		/// <returns>x,y to camera system; x left, y down</returns>
		public virtual Point ProjectToCam(float[] t3d)
		{
			return Point.Empty;
		} // Project
		#endregion IVideoProjector Members

		#region XML Dictionary Implementation
		public static string XmlVP_Element
		{
			get { return "VideoProjector"; }
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public void Save(XmlWriter writer)
		{
			writer.WriteStartAttribute(VP_AttributeType);
			writer.WriteValue(TypeString);
			writer.WriteEndAttribute();

			writer.WriteStartAttribute(VP_NuVideo);
			writer.WriteValue(nuVideo);
			writer.WriteEndAttribute();

			writer.WriteStartAttribute(VP_BlobsMagnification);
			writer.WriteValue(blobsMagnification);
			writer.WriteEndAttribute();

			writer.WriteStartAttribute(VP_CameraName);
			writer.WriteValue(cameraName);
			writer.WriteEndAttribute();

			// NaN marks an unknown error and is left out of the file. A projector built by the
			// constructors starts at 0, so 0 is written unless something sets NaN.
			if (!double.IsNaN(rmsError))
			{
				writer.WriteStartAttribute(VP_RmsError);
				// Narrowed to float, so a reloaded RmsError keeps only single precision.
				writer.WriteValue((float)rmsError);
				writer.WriteEndAttribute();
			}

			// Attributes must all be written before SaveElements, because an XmlWriter cannot add
			// attributes once child content has started.
			SaveElements(writer);
		}

		protected virtual void SaveElements(XmlWriter writer)
		{
			// intentionally left blank
		}

		public static VideoProjector Load(XmlReader reader)
		{
			VideoProjector returnValue;
			string typeString;
			int nuVideo;

			if (reader.NodeType != XmlNodeType.Attribute)
				reader.MoveToFirstAttribute();
			// The reader may sit on the element or on any attribute. The next steps expect Type to
			// come first and NuVideo right after it, which is the order Save writes them in.
			typeString = reader.Value;
			if (reader.LocalName != VP_AttributeType)
				reader.MoveToNextAttribute();
			typeString = reader.Value;

			if (reader.LocalName != VP_NuVideo)
				reader.MoveToNextAttribute();
			// int.Parse uses the current culture here, while RmsError below is parsed with the
			// invariant culture.
			nuVideo = int.Parse(reader.Value);

			// MoveToAttribute by name does not depend on attribute order. BlobsMagnification and
			// CameraName must be present, or the Value read afterwards belongs to whatever node
			// the reader is still on.
			reader.MoveToAttribute(VP_BlobsMagnification);
			int blobsMagnification = int.Parse(reader.Value);

			reader.MoveToAttribute(VP_CameraName);
			string cameraName = reader.Value;
			// The Type attribute alone picks the concrete class. Any other value throws instead of
			// falling back to the base type.
			if (typeString == XmlVP_Element)
				returnValue = new VideoProjector(nuVideo, cameraName);
			else if (typeString == VP_VELDENOR.XmlVP_Element)
				returnValue = new VP_VELDENOR(nuVideo, cameraName);
			else if (typeString == VideoDltCalibator.VP_Type)
				returnValue = new VideoDltCalibator(nuVideo, cameraName);
			else
				throw new ApplicationException("Unrecognized typeString attribute when loading VideoProjector");

			returnValue.blobsMagnification = blobsMagnification;

			// A missing or empty RmsError, which Save leaves out for NaN, loads back as NaN, so a
			// NaN survives a save and load round trip.
			if (reader.MoveToAttribute(VP_RmsError) && reader.Value != string.Empty)
				returnValue.rmsError = float.Parse(reader.Value, CultureInfo.InvariantCulture);
			else
				returnValue.rmsError = double.NaN;

			// A subclass can reject its own elements. In that case Load returns null rather than a
			// half-filled projector.
			if (returnValue.LoadElements(reader))
				return returnValue;
			return null;
		}

		protected virtual bool LoadElements(XmlReader reader)
		{
			return true;
		}
		#endregion XML Dictionary Implementation
	} // VideoProjector

}
#pragma warning restore 1591
