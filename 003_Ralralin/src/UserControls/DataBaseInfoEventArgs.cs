/*
 * Packages a status message for display: its text, the colour to draw it in, an event kind number
 * and an optional payload object. Each constructor fills a different subset of these. Three of
 * them turn an integer status into a colour: 0 is black, 1 green, 2 blue-violet, and 3, 4 and 5
 * all red.
 */
using Ralralin.DocClasses;
using IxlaLix;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Ralralin.UserControls
{
    public class DataBaseInfoEventArgs : EventArgs
    {
        string _text;
        Color _color;
        uint _eventKind;
        object _info;

        /// <summary>
        /// Only the colour is set here, so Text is null, EventKind is 0 and Info is null.
        /// </summary>
        public DataBaseInfoEventArgs()
        {
            _color = Color.Black;
        }

        /// <summary>
        /// Event kind is always 0 for this form.
        /// </summary>
        public DataBaseInfoEventArgs(string text, Color color)
        {
            _text = text;
            _color = color;
            _eventKind = 0;
        }

        public DataBaseInfoEventArgs(string text, Color color, uint eventKind)
        {
            _text = text;
            _color = color;
            _eventKind = eventKind;
        }

        /// <summary>
        /// Form for a payload without text; the colour stays black, so a receiver that draws Text
        /// gets nothing to show.
        /// </summary>
        public DataBaseInfoEventArgs(uint eventKind, object info = null)
        {
            _text = null;
            _color = Color.Black;
            _eventKind = eventKind;
            _info = info;
        }

        /// <summary>
        /// A status outside 0 to 5 matches no case, so _color keeps its default value of
        /// Color.Empty while _eventKind is still 0.
        /// </summary>
        public DataBaseInfoEventArgs(string text, int status)
        {
            _text = text;
            _info = null;
            switch (status)
            {
                case 0:
                    _color = Color.Black;
                    _eventKind = 0;
                    break;
                case 1:
                    _color = Color.Green;
                    _eventKind = 0;
                    break;
                case 2:
                    _color = Color.BlueViolet;
                    _eventKind = 0;
                    break;
                case 3:
                    _color = Color.Red;
                    _eventKind = 0;
                    break;
                case 4:
                    _color = Color.Red;
                    _eventKind = 0;
                    break;
                case 5:
                    _color = Color.Red;
                    _eventKind = 0;
                    break;
            }
        }

        /// <summary>
        /// Passing status 0 makes the colour black.
        /// </summary>
        public DataBaseInfoEventArgs(string text, uint eventKind, object info = null)
        {
            SetValues(text, 0, eventKind, info);
        }

        public DataBaseInfoEventArgs(string text, int status, uint eventKind, object info = null)
        {
            SetValues(text, status, eventKind, info);
        }

        /// <summary>
        /// Shared by the last two constructors; it maps the status to a colour the same way as the
        /// (text, status) constructor but keeps the given event kind. For example, status 4 with
        /// event kind 7 gives a red message of kind 7. An unknown status again leaves Color.Empty.
        /// </summary>
        private void SetValues(string text, int status, uint eventKind, object info = null)
        {
            _text = text;
            _info = info;
            switch (status)
            {
                case 0:
                    _color = Color.Black;
                    break;
                case 1:
                    _color = Color.Green;
                    break;
                case 2:
                    _color = Color.BlueViolet;
                    break;
                case 3:
                    _color = Color.Red;
                    break;
                case 4:
                    _color = Color.Red;
                    break;
                case 5:
                    _color = Color.Red;
                    break;
            }

            _eventKind = eventKind;
        }

        /// <summary>
        /// Text and EventKind can only change through a constructor, while Color and Info stay
        /// writable by any receiver.
        /// </summary>
        public string Text { get { return _text; } private set { _text = value; } }

        public Color Color { get { return _color; } set { _color = value; } }

        /// <summary>
        /// The lines of a message to show.
        /// </summary>
        public string[] Message { get; set; }

        /// <summary>
        /// Style starts as Regular whichever constructor runs.
        /// </summary>
        public FontStyle Style { get; set; } = FontStyle.Regular;

        /// <summary>
        /// The control the information comes from.
        /// </summary>
        public System.Windows.Forms.UserControl OriginatingUserControl { get; set; }

        public uint EventKind { get { return _eventKind; } private set { _eventKind = value; } }

        public object Info { get { return _info; } set { _info = value; } }

    }
}
