namespace Ralralin.UserControls
{
	using System;
	using System.Linq;
    using System.Drawing;
    using System.IO;

    using Ralralin.Utility_classes;

    /// <summary>
    /// Record changes to a photo. Specific to person data, due to the need to inform others of changes.
    /// </summary>
    public class UndoCmd_SetPortrait : UndoCommand
    {
        IPhotoInUserControl _photoControl;
        Image _newPhoto;
        Image _previousPhoto;
        Image _defaultPhoto;

        /// <summary>
        /// Implements constructor.
        /// </summary>
        /// <param name="personDefUserControl">Attention point for the photo.</param>
        /// <param name="photo">Image that is to be recorded.</param>
        /// <remarks>The default image could be higher permission.</remarks>
        public UndoCmd_SetPortrait(IPhotoInUserControl personDefUserControl, System.Drawing.Image photo)
        {
            _photoControl = personDefUserControl;
            // Provided image could be permission-limited
            MemoryStream history = new MemoryStream();
            photo.Save(history, photo.RawFormat);
            history.Position = 0;
            // Bitmap.FromStream needs the stream to stay open for the life of the image, so these
            // streams are never disposed.
            _newPhoto = Bitmap.FromStream(history);

            // Assume permission is same as original
            if (_photoControl.Photo != null)
            {
                history = new MemoryStream();
                _photoControl.Photo.Save(history, _photoControl.Photo.RawFormat);
                history.Position = 0;
                _previousPhoto = Bitmap.FromStream(history);
            }
            else
            {
                _previousPhoto = null;
            }

            // Get the default image, provided by the person widget.
            // Regardless of permissions to get the default photo (for
            // example, this particular user-control widget always has
            // executive-permission to retrieve the original).            
            if (_photoControl.DefaultImage != null)
            {
                history = new MemoryStream();
                _photoControl.DefaultImage.Save(history, _photoControl.DefaultImage.RawFormat);
                history.Position = 0;
                _defaultPhoto = Bitmap.FromStream(history);
            }
        }

        /// <summary>
        /// Implements the virtual clean up.
        /// </summary>
        public override void Dispose()
        {
            // Release the photo copies held by this command.
            _newPhoto?.Dispose();
            _newPhoto = null;
            _previousPhoto?.Dispose();
            _previousPhoto = null;
            _defaultPhoto?.Dispose();
            _defaultPhoto = null;
        }

        /// <summary>
        /// Store Do( ).
        /// </summary>
        public override void Do() { }

        /// <summary>
        /// Go back to the previous state.
        /// </summary>
        public override void Undo()
        {
            _photoControl.SetImage(_previousPhoto);
            // This runs after SetImage and restores the default image recorded at construction.
            _photoControl.DefaultImage = _defaultPhoto;
        }

        /// <summary>
        /// Restore the most recent state.
        /// </summary>
        public override void Redo()
        {
            _photoControl.SetImage(_newPhoto);
            // Set after SetImage because SetImage can reset to the default through InitImage.
            _photoControl.ImageIsDefault = false;
        }

        /// <summary>
        /// Describe an image from the undo-redo implementation.
        /// </summary>
        /// <returns></returns>
        public override string GetText()
        {
            // The image is formatted with its ToString, which gives the type name, not the picture
            // content.
            return $"Due to -Set Portrait- restore the event that left the user at a point where the image is {_newPhoto}";
        }
    }
}
