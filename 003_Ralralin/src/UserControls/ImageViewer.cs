namespace Ralralin.UserControls
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;


	using Ralralin.Utility_classes;
	using System.IO;

	/// <summary>
	/// Component that can display and edit a picture.
	/// </summary>
	public class ImageViewer : IPhotoInUserControl
	{
		PictureBox pictureBox;
		bool _mouseDown = false;
		bool _cancel_mouseDown = false;
		List<UndoCommand> _undo_cmds = new List<UndoCommand>();
        UndoManager _UndoMgr;
		/// <summary>
		/// Gets/sets whether the default image is being shown.
		/// </summary>
		public bool ImageIsDefault { get; set; } = true;

		Image _default_img;

		/// <summary>
		/// Create an instance.
		/// </summary>
		/// <param name="pictureBox">Widget that is to be the display-and-edit widget.</param>
        /// <param name="undoMgr">Undo manager to inform.</param>
		public ImageViewer(PictureBox pictureBox, UndoManager undoMgr)
		{
			this.pictureBox = pictureBox;
            UndoMgr = undoMgr;
        }

		/// <summary>
		/// Gets/sets Undo manager controlling undo detail.
		/// </summary>
        public UndoManager UndoMgr { get; set; }

		/// <summary>
		/// Gets/sets default image.
		/// </summary>
		public Image DefaultImage
		{
			get
			{
                // Returns the image last assigned as default, whatever the picture box shows now.
                return _default_img;
			}
			set
			{
				_default_img = value;
				// The new default is only pushed to the screen while no user photo is shown;
				// otherwise it is kept for the next InitImage.
				if (ImageIsDefault)
				{
					pictureBox.Image = _default_img;
				}
			}
		}

		/// <summary>
		/// Gets/sets the image that is to be shown.
		/// Setting a new value also resets undo and redo functionality.
		/// </summary>
		public Image Photo
		{
            get
            {
                return pictureBox.Image;
            }
            set
            {
                // InitImage runs first because it replaces the undo list; adding the command
                // afterwards leaves it as the only entry in the fresh list.
                InitImage();
                pictureBox.Image = value;
                if (value != null)
                {
                    _undo_cmds.Add(new UndoCmd_SetPortrait(this, value));
                    ImageIsDefault = false;
                }
            }
        }

		/// <summary>
		/// Clear the displayed image.
		/// </summary>
		/// <param name="image">Picture to display after the clearing. 
		/// A null value causes the last default value to be used, or null if none exists.</param>
		public void InitImage(byte[] image = null)
		{
			// Resets to the default picture before any command is recorded, so a recorded command
			// captures the default as its previous photo.
			ImageIsDefault = true;
            pictureBox.Image = _default_img;
			RemoveUndoCommands();
			if (image != null)
			{
				if (_undo_cmds == null)
				{
					throw new Exception("Programming error - toggle the checkbox");
				}
				Image im = new Bitmap(new MemoryStream(image));
				_undo_cmds.Add(new UndoCmd_SetPortrait(this, im));
				pictureBox.Image = im;
				ImageIsDefault = false;
			}
		}

		/// <summary>
		/// Initializes the widget to display a file.
		/// </summary>
		/// <param name="fileName">The file to display.</param>
		public void SetImage(string fileName)
		{
			ImageIsDefault = false;
			// An empty path falls back to the default picture; otherwise the file is recorded
			// as a command.
			if (fileName.IsNullOrEmpty())
			{
				InitImage();
			}
			else
			{
				if (_undo_cmds == null)
				{
					throw new Exception("Programming error - toggle the checkbox");
				}
				// new Bitmap keeps the file open for the life of the bitmap, and a missing or
				// non-image path throws here.
				Image im = new Bitmap(fileName);
				_undo_cmds.Add(new UndoCmd_SetPortrait(this, im));
				pictureBox.Image = im;
			}
		}

		/// <summary>
		/// Initializes the widget to display a picture from a global image.
		/// </summary>
		/// <param name="im">Picture to be displayed.</param>
		public void SetImage(Image im)
		{
			ImageIsDefault = false;
			if (im == null)
			{
				InitImage();
			}
			else if (!_undo_cmds.Any())
			{
				// An image that arrives while the list is empty is re-encoded in its own format
				// and sent through InitImage, which resets to the default again.
				MemoryStream ms = new MemoryStream();
				im.Save(ms, im.RawFormat);
				InitImage(ms.ToArray());

			}
			else
			{
				if (_undo_cmds == null)
				{
					throw new Exception("Programming error - toggle the checkbox");
				}
				_undo_cmds.Add(new UndoCmd_SetPortrait(this, im));
				pictureBox.Image = im;
			}
		}

		/// <summary>
		/// Stop people using undo functionality to recover a test subject photo being edited.
		/// </summary>
		public void RemoveUndoCommands()
		{
			// A new list is assigned rather than cleared, so any other holder of the old list
			// keeps its entries.
			_undo_cmds = new List<UndoCommand>();
		}
	}
}
