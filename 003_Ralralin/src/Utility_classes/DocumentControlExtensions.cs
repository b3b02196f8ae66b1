using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// A document's attached documents and forms, and finding controls.
    /// </summary>
    public static class DocumentControlExtensions
    {
        static readonly ConditionalWeakTable<IDocument, Dictionary<Type, object>> attached = new ConditionalWeakTable<IDocument, Dictionary<Type, object>>();

        /// <summary>
        /// The document's attached labels, read from fileName the first time or when a file is given.
        /// </summary>
        public static T GetOrLoadDocument<T>(this IDocument doc, string fileName = null) where T : Labels, new()
        {
            Dictionary<Type, object> docs = attached.GetOrCreateValue(doc);
            if (!docs.TryGetValue(typeof(T), out object found) || fileName != null)
            {
                T labels = new T();
                labels.LoadFrom(fileName ?? Labels.FullPathOf(doc));
                docs[typeof(T)] = found = labels;
            }
            return (T)found;
        }

        /// <summary>
        /// The form the document is shown in, when it is a T.
        /// </summary>
        public static T FindForm<T>(this IDocument doc) where T : Form
        {
            return doc.SagaDocumentContainer as T ?? doc.DocumentContainer as T;
        }

        /// <summary>
        /// The first control of type T inside a control, searched depth first.
        /// </summary>
        public static T FindChildControl<T>(this Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? c.FindChildControl<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Sizes a label to the widest of the texts, scaled by ratio.
        /// </summary>
        public static void ResizeWithText(this Label label, string[] texts, float ratio)
        {
            int width = texts.Length == 0 ? label.Width : texts.Max(t => TextRenderer.MeasureText(t ?? "", label.Font).Width);
            label.Width = Math.Max(1, (int)(width * ratio));
        }
    }

    /// <summary>
    /// Images read from files.
    /// </summary>
    public static class ImagesHelper
    {
        /// <summary>
        /// The first of the files found in the folder, as a bitmap.
        /// </summary>
        public static Bitmap GetBitmap(string folder, List<System.IO.FileInfo> files)
        {
            string path = System.IO.Path.Combine(folder ?? "", files[0].Name);
            return new Bitmap(System.IO.File.Exists(path) ? path : files[0].FullName);
        }
    }
}
