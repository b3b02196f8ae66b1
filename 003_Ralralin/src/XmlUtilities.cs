using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;

namespace Ralralin
{
    /// <summary>
    /// Utilitaires XML
    /// </summary>
    public static class XmlUtilities
    {
        /// <summary>
        /// Nom de l'élément XML "Chaine"
        /// </summary>
        public const string XmlElem_String = "String";

        static private NumberFormatInfo numberFormatEnUs;
        static private NumberFormatInfo numberFormatFrFr;
        /// <summary>
        /// Nom de l'élément XML "Réglages"
        /// </summary>
        public static string XmlElm_Settings = "Settings";
        /// <summary>
        /// Nom de l'élément XML "Réglages window"
        /// </summary>
        public static string XmlElm_TabPageSettings = "TabPageSettings";
        /// <summary>
        /// Constructeur statique
        /// </summary>
        static XmlUtilities()
        {
            // Both formats come from cultures built with useUserOverride false, so the user's
            // regional settings in the control panel never change how numbers are read or written
            // here.
            numberFormatEnUs = new CultureInfo("en-US", false).NumberFormat;
            numberFormatFrFr = new CultureInfo("fr-FR", false).NumberFormat;
            // The en-US format loses its group separator, so a value like 1234.5 is written and
            // parsed as "1234.5" and never as "1,234.5", which would break the comma-separated
            // lists.
            numberFormatEnUs.NumberGroupSeparator = "";
        }

        #region XML Lecture

        /// <summary>
        /// Lecture des Elements de catégorie inconnus pour la sérialisation
        /// </summary>
        /// <param name="reader">Reader</param>
        public static void ReadUnknownElementCategory(XmlReader reader)
        {
            SkipElement(reader);
        }

        /// <summary>
        /// Saut d'un élément XML au complet
        /// </summary>
        /// <param name="reader">Reader XML</param>
        public static void SkipElement(XmlReader reader)
        {
            reader.Skip();
        }

        /// <summary>
        /// Lecture de l'contenu de l'element courent XML sous la forme d'un double
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        /// <returns>Valeur lue</returns>
        public static double ReadElementDouble(XmlReader reader)
        {
            // The text is parsed with the fr-FR format, so it must use a comma as the decimal
            // mark; text like "1.5" written by an en-US writer is rejected or misread.
            return double.Parse(reader.ReadElementContentAsString(), numberFormatFrFr);
        }

        /// <summary>
        /// Lit des données de type Couleur à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static Color ReadElementColor(XmlReader reader)
        {
            int intVal = 0;
            // The content is the signed ARGB integer from Color.ToArgb, so an opaque colour is a
            // negative number such as -16777216 for black.
            intVal = int.Parse(reader.ReadElementContentAsString());
            return Color.FromArgb(intVal);
        }

        /// <summary>
        /// Lecture de donnée de type Point à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur xml</param>
        public static Point ReadElementPoint(XmlReader reader)
        {
            // The text must have the form Point.ToString gives, like "{X=10,Y=-4}"; when it does
            // not match, the groups are empty and int.Parse throws a FormatException.
            Match match = Regex.Match(reader.ReadElementContentAsString(), @"X=(-?\d+)\s*,\s*Y=(-?\d+)");
            return new Point(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
        }

        /// <summary>
        /// Lit des données de type Size à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static Size ReadElementSize(XmlReader reader)
        {
            // The text must have the form Size.ToString gives, like "{Width=640, Height=480}";
            // when it does not match, int.Parse throws on the empty group.
            Match match = Regex.Match(reader.ReadElementContentAsString(), @"Width=(-?\d+)\s*,\s*Height=(-?\d+)");
            return new Size(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
        }

        /// <summary>
        /// Lecture de donnée de type Rectangle à partir d'un XMl element courant
        /// </summary>
        /// <param name="reader">Lecteur xml</param>
        public static Rectangle ReadElementRectangle(XmlReader reader)
        {
            // The text must have the form Rectangle.ToString gives, with X, Y, Width and Height in
            // that order.
            Match match = Regex.Match(reader.ReadElementContentAsString(),
                @"X=(-?\d+)\s*,\s*Y=(-?\d+)\s*,\s*Width=(-?\d+)\s*,\s*Height=(-?\d+)");
            return new Rectangle(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value),
                int.Parse(match.Groups[3].Value), int.Parse(match.Groups[4].Value));
        }

        /// <summary>
        /// Lit des données de type SizeF à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static SizeF ReadElementSizeF(XmlReader reader)
        {
            // The lazy groups stop at the first comma followed by "Height" and at the closing
            // brace, so a decimal comma inside Width survives; the number is then parsed in the
            // current culture, which must be the one the writer used.
            Match match = Regex.Match(reader.ReadElementContentAsString(), @"Width=(.+?)\s*,\s*Height=(.+?)\}");
            return new SizeF(float.Parse(match.Groups[1].Value, CultureInfo.CurrentCulture),
                float.Parse(match.Groups[2].Value, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Lit des données de type Rectangle à partir dun element XML courant XML
        /// </summary>
        /// <param name="reader">Lecteur de shéma XML</param>
        public static RectangleF ReadElementRectangleF(XmlReader reader)
        {
            // Each lazy group runs up to the next ", Name=" or the closing brace, so a value
            // holding a decimal comma stays whole; the parse uses the current culture, as SizeF
            // does.
            Match match = Regex.Match(reader.ReadElementContentAsString(),
                @"X=(.+?)\s*,\s*Y=(.+?)\s*,\s*Width=(.+?)\s*,\s*Height=(.+?)\}");
            return new RectangleF(float.Parse(match.Groups[1].Value, CultureInfo.CurrentCulture),
                float.Parse(match.Groups[2].Value, CultureInfo.CurrentCulture),
                float.Parse(match.Groups[3].Value, CultureInfo.CurrentCulture),
                float.Parse(match.Groups[4].Value, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Lit des données de type byte[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static byte[] ReadElementByteTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            // The list is comma separated with no trailing comma, the form the byte[] writer
            // produces; an empty element gives one empty field, and byte.Parse throws on it.
            string[] strTab = strValues.Split(',');
            byte[] data = new byte[strTab.Length];
            for (int i = 0; i < data.Length; i++)
                data[i] = byte.Parse(strTab[i]);

            return data;
        }

        /// <summary>
        /// Lit des données de type short[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static short[] ReadElementShortTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            // The list uses the comma separators of the short[] writer; an empty or non-numeric
            // field throws.
            string[] strTab = strValues.Split(',');
            short[] data = new short[strTab.Length];
            for (int i = 0; i < data.Length; i++)
                data[i] = short.Parse(strTab[i]);

            return data;
        }

        /// <summary>
        /// Lit des données de type ushort[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static ushort[] ReadElementUShortTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            // The list is comma separated; an empty element gives one empty field, and
            // ushort.Parse throws on it.
            string[] strTab = strValues.Split(',');
            ushort[] data = new ushort[strTab.Length];
            for (int i = 0; i < data.Length; i++) data[i] = ushort.Parse(strTab[i]);

            return data;
        }

        /// <summary>
        /// Lit des données de type int[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static int[] ReadElementIntTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            // The list uses the comma separators of the int[] writer; an empty element throws in
            // int.Parse.
            string[] strTab = strValues.Split(',');
            int[] data = new int[strTab.Length];
            for (int i = 0; i < data.Length; i++) data[i] = int.Parse(strTab[i]);

            return data;
        }


        /// <summary>
        /// Lit des données de type float[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static float[] ReadElementFloatTab_old(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            string[] strTab = strValues.Split(',');
            float[] data = new float[strTab.Length];
            // Each value is parsed in the current culture, so a list written with a decimal comma
            // is cut apart wrongly by the comma split.
            for (int i = 0; i < data.Length; i++) data[i] = float.Parse(strTab[i]);
            return data;
        }
        public static float[] ReadElementFloatTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            // The float[] writer ends every value with ';', so splitting "1,0E+000;2,0E+000;"
            // gives three fields, and the last one is always empty.
            string[] strTab = strValues.Split(';');

            // Dropping that trailing empty field leaves two values in the example; an empty
            // element gives one field and so a zero-length array.
            float[] data = new float[strTab.Length - 1];

            for (int i = 0; i < data.Length; i++)
                data[i] = float.Parse(strTab[i], numberFormatFrFr);

            return data;
        }

        public static double[] ReadElementDoubleTab_old(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            string[] strTab = strValues.Split(',');
            double[] data = new double[strTab.Length];
            // Values in this list use the en-US dot decimal, so the comma can serve only as the
            // separator between them.
            for (int i = 0; i < data.Length; i++) data[i] = double.Parse(strTab[i], numberFormatEnUs);
            return data;
        }
        public static double[] ReadElementDoubleTab(XmlReader reader)
        {
            string strValues = reader.ReadElementContentAsString();
            string[] strTab = strValues.Split(';');
            // One field from non-empty text means the list has no ';' in it, so it is read as the
            // comma-separated en-US layout; empty text falls through and gives an empty array.
            if (strTab.Length == 1 && strValues.Length != 0)
            {
                // A single value in the ';' layout still ends with ';' and so splits into two
                // fields; it never reaches this branch.
                strTab = strValues.Split(',');
                double[] oldData = new double[strTab.Length];
                for (int i = 0; i < oldData.Length; i++) oldData[i] = double.Parse(strTab[i], numberFormatEnUs);
                return oldData;
            }


            // The trailing ';' always leaves one empty last field, so "1,5E+000;2,5E+000;" gives
            // two values.
            double[] data = new double[strTab.Length - 1];

            for (int i = 0; i < data.Length; i++)
                data[i] = double.Parse(strTab[i], numberFormatFrFr);

            return data;
        }

        /// <summary>
        /// Lit des données de type string[] à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static string[] ReadElementStringTab(XmlReader reader)
        {
            // ReadString leaves the reader on the end tag, where ReadElementContentAsString would
            // move past the element, so the caller must consume the end tag.
            string strValues = reader.ReadString();
            // An empty element yields an array holding one empty string, not an empty array, and a
            // value that contains a comma is split into parts.
            string[] strTab = strValues.Split(new char[] { ',' });
            string[] data = new string[strTab.Length];

            for (int i = 0; i < data.Length; i++)
                data[i] = strTab[i];

            return data;
        }

        /// <summary>
        /// Lit des données de type liste contenant des string to XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        /// <param name="stringArrayName">Nom de l'élément contenant le tableau de chaines</param>
        /// <param name="elementName">Nom de l'éléments contenant une chaine</param>
        public static List<string> ReadElementStrings(XmlReader reader, string stringArrayName, string elementName = XmlElem_String)
        {
            List<string> list = null;

            return list;
        }

        /// <summary>
        /// Lit des données de type Font à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static Font ReadElementFont(XmlReader reader)
        {
            string fontName = null;
            float emSize = 0;
            FontStyle style = FontStyle.Regular;

            // The element must hold Name, Size and Style children in that order, since
            // ReadElementString checks each name as it goes and throws on any other.
            reader.ReadStartElement();
            fontName = reader.ReadElementString("Name");
            // Size is parsed in the current culture, matching WriteElement(float), which writes in
            // the current culture too.
            emSize = float.Parse(reader.ReadElementString("Size"));
            // Style is the enum name text, so combined flags like "Bold, Italic" parse back into
            // one value.
            style = (FontStyle)Enum.Parse(typeof(FontStyle), reader.ReadElementString("Style"));
            reader.ReadEndElement();

            return new Font(fontName, emSize, style);
        }

        /// <summary>
        /// Lit des données de type enum à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        /// <param name="enumType">Type enum</param>
        public static object ReadElementEnum(XmlReader reader, Type enumType)
        {
            // Enum.Parse accepts the name or a number and throws on unknown text.
            object obj = Enum.Parse(enumType, reader.ReadElementContentAsString());
            return obj;
        }

        /// <summary>
        /// Lit des données de type enum à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        /// <param name="enumType">Type enum</param>
        /// <param name="defaultValue">Valeur par defaut</param>
        public static object ReadElementEnum(XmlReader reader, Type enumType, object defaultValue)
        {
            object obj = Enum.Parse(enumType, reader.ReadElementContentAsString());
            // A number that no member defines parses without error, and only such a value falls
            // back to the default; unknown names still throw.
            if (!Enum.IsDefined(enumType, obj)) obj = defaultValue;

            return obj;
        }

        /// <summary>
        /// The text of the element elementName the reader is on, the reader left on its end tag;
        /// defaultValue when the reader is on another node or the content can't be read.
        /// </summary>
        public static string SafeReadElementContentAsString(this XmlReader reader, string elementName, string defaultValue)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.Name != elementName)
                return defaultValue;
            try
            {
                return reader.ReadString();
            }
            catch (XmlException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The element's text as a boolean ("True"/"False" as bool.ToString writes it, any case);
        /// defaultValue when it is missing or not a boolean.
        /// </summary>
        public static bool SafeReadElementContentAsBoolean(this XmlReader reader, string elementName, bool defaultValue)
        {
            return bool.TryParse(SafeReadElementContentAsString(reader, elementName, null), out bool value) ? value : defaultValue;
        }

        /// <summary>
        /// Lit des données de type image à partir d'un XML element courant
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static System.Drawing.Image ReadElementImage(XmlReader reader)
        {
            // ReadString leaves the reader on the end tag, and the caller must move past it.
            byte[] byteTab = Convert.FromBase64String(reader.ReadString());
            MemoryStream ms = new MemoryStream(byteTab);

            // The stream is left open because GDI+ needs the source stream to stay open for as
            // long as the Image is used.
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Lecture d'un tableau à double entrée contenanttous les attributs d'un élement XML
        /// </summary>
        /// <param name="reader">Lecteur XML</param>
        public static String[,] ReadElementAttributes(XmlReader reader)
        {
            String[,] attributes = new String[reader.AttributeCount, 2];
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                attributes[i, 0] = reader.Name;
                attributes[i, 1] = reader.Value;
            }
            reader.MoveToElement();
            return attributes;
        }
        /// <summary>
        /// Nom de l'application
        /// </summary>
        static string ProductName
        {
            get { return Utilities.GetProductName(); }
        }


        #endregion

        #region XML Ecriture

        /// <summary>
        /// Methode commune d'écriture de l'en-tete des préférences
        /// </summary>
        /// <param name="writer">ecrivain XML</param>
        /// <param name="categoryName">Nom de la categorie</param>
        public static void WriteCategoryPrefHeader(XmlWriter writer, string categoryName)
        {
        }

        /// <summary>
        /// Methode commune d'écriture de l'en-tete des paramètres de catégorie
        /// </summary>
        /// <param name="writer">ecrivain XML</param>
        /// <param name="categoryName">Nom de la catégorie sous forme de chaine</param>
        public static void WriteCategorySettingsHeader(XmlWriter writer, string categoryName)
        {
        }

        /// <summary>
        /// Methode commune d'écriture de l'en-tete des paramètres de fenetre
        /// </summary>
        /// <param name="writer">ecrivain XML</param>
        /// <param name="tabPageName">Nom de la Tab Page</param>
        public static void WriteTabPageSettingsHeader(XmlWriter writer, string tabPageName)
        {

        }

        /// <summary>
        /// Ecriture d'un élément sous forme de chaine remplaçant un element XML
        /// vide par un chaine vide
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="fileName">Nom du fichier</param>
        public static void WriteFileNameElement(XmlWriter writer, string elementName, string fileName)
        {
            writer.WriteElementString(elementName, fileName ?? string.Empty);
        }
        #region XML Ecriture simple et interfacage

        /// <summary>
        /// Ecriture d'un élément pour tous les types de données grâce aux overload
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, object value)
        {
            // Any type without its own overload is written with ToString in the current culture.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous forme de DateTime
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, DateTime value)
        {
            // DateTime.ToString uses the current culture, so the text reads back only on a machine
            // with the same date format.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de chaine
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, string value)
        {
            writer.WriteElementString(elementName, value);
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de chaine
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, string value,
            string[] attributeNames, string[] attributes)
        {
            writer.WriteStartElement(elementName);
            // Only pairs present in both arrays are written, and the longer array's extra entries
            // are ignored.
            if (attributeNames != null && attributes != null)
                for (int i = 0; i < attributeNames.Length && i < attributes.Length; i++)
                    writer.WriteAttributeString(attributeNames[i], attributes[i]);

            writer.WriteString(value);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Ecriture d'un élément sous forme de couleur
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, Color value)
        {
            // The colour is stored as its signed ARGB integer, which ReadElementColor turns back
            // with FromArgb.
            writer.WriteElementString(elementName, value.ToArgb().ToString());
        }


        /// <summary>
        /// Ecriture d'un élément sous forme de Point
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, Point value)
        {
            // Point.ToString gives "{X=..,Y=..}", the form ReadElementPoint's pattern expects.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de Size
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, Size value)
        {
            // Size.ToString gives "{Width=.., Height=..}", the form ReadElementSize expects.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous forme de Rectangle
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, Rectangle value)
        {
            // Rectangle.ToString gives the four fields in the order ReadElementRectangle matches.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de SizeF
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, SizeF value)
        {
            // The floats come out in the current culture, and the braces let ReadElementSizeF's
            // lazy pattern find the end of Height.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous forme de RectangleF
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, RectangleF value)
        {
            // The floats come out in the current culture, which ReadElementRectangleF reads back
            // with the same culture.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome booléenne
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, bool value)
        {
            // bool.ToString gives "True" or "False".
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de int 
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, int value)
        {
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de int 64 bits
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, long value)
        {
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de float
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, float value)
        {
            // Written in the current culture, as ReadElementFont parses it.
            writer.WriteElementString(elementName, value.ToString());
        }

        /// <summary>
        /// Ecriture d'un élément sous fome de double
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Valeur</param>
        public static void WriteElement(XmlWriter writer, string elementName, double value,
            NumberFormatInfo format = null)
        {
            string strVal;
            if (format == null)
                format = numberFormatFrFr;

            // E14 keeps 15 significant digits; with fr-FR, 1234.5 is written
            // "1,23450000000000E+003", which ReadElementDouble reads back.
            strVal = value.ToString("E14", format);
            writer.WriteElementString(elementName, strVal);
        }

        /// <summary>
        /// Ecriture d'un élément tableau d'octet
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, byte[] value)
        {
            string strValues = "";
            // An empty array gets past the loop but throws IndexOutOfRange on the last element
            // below; a null array throws at once.
            for (int i = 0; i < value.Length - 1; i++) strValues += value[i].ToString() + ",";
            strValues += value[value.Length - 1].ToString();

            writer.WriteElementString(elementName, strValues);
        }

        /// <summary>
        /// Ecriture d'un élément tableau de short
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, short[] value)
        {
            string strValues = "";
            // Like the byte writer, this needs at least one element, and an empty array throws.
            for (int i = 0; i < value.Length - 1; i++) strValues += value[i].ToString() + ",";
            strValues += value[value.Length - 1].ToString();

            writer.WriteElementString(elementName, strValues);
        }


        /// <summary>
        /// Ecriture d'un tableau d'int
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, int[] value)
        {
            string strValues = "";
            // Like the byte writer, this needs at least one element, and an empty array throws.
            for (int i = 0; i < value.Length - 1; i++) strValues += value[i].ToString() + ",";
            strValues += value[value.Length - 1].ToString();

            writer.WriteElementString(elementName, strValues);
        }

        /// <summary>
        /// Ecriture d'un element sous forme de tableau de string
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, IList values)
        {
        }

        /// <summary>
        /// Ecriture d'un tableau de chaines
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementGroupName">Nom du groupe d'éléments</param>
        /// <param name="value">Tableau de valeurs</param>
        /// <param name="elementName">Nom du groupe d'éléments</param>
        public static void WriteElement(XmlWriter writer, string elementGroupName, string[] values,
            string elementName = XmlElem_String)
        {
        }

        /// <summary>
        /// Ecriture d'un tableau de float
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, float[] value,
            NumberFormatInfo format = null)
        {
            string strValues = "";
            if (format == null)
                format = numberFormatFrFr;

            // Each value is followed by ';', trailing one included, and the reader depends on that
            // last empty field; an empty array writes "".
            for (int i = 0; i < value.Length; i++)
            {
                // E7 gives eight significant digits, enough to keep a float; the default fr-FR
                // format puts a decimal comma inside each value.
                strValues += value[i].ToString("E7", format);
                strValues += ";";
            }

            writer.WriteElementString(elementName, strValues);
        }

        /// <summary>
        /// Ecriture d'un tableau de double
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="value">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, double[] value,
            NumberFormatInfo format = null)
        {
            string strValues = "";
            if (format == null)
                format = numberFormatFrFr;

            for (int i = 0; i < value.Length; i++)
            {
                // E14 with a ';' after every value gives the new layout, which
                // ReadElementDoubleTab tells apart from the old comma list.
                strValues += value[i].ToString("E14", format);
                strValues += ";";
            }

            writer.WriteElementString(elementName, strValues);
        }

        /// <summary>
        /// Ecriture d'une fonte
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="font">Fonte</param>
        public static void WriteElement(XmlWriter writer, string elementName, Font font)
        {
            writer.WriteStartElement(elementName);
            WriteElement(writer, "Name", font.Name);
            // Size uses the float overload in the current culture, and Style uses the object
            // overload, which writes the enum name.
            WriteElement(writer, "Size", font.Size);
            WriteElement(writer, "Style", font.Style);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Ecriture d'une Image
        /// </summary>
        /// <param name="writer">Ecrivain</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="image">Image</param>
        /// <param name="format">Format d'image</param>
        /// <param name="writerIsBinary">Vrai si le writer est binaire</param>
        public static void WriteElement(XmlWriter writer, string elementName, System.Drawing.Image image,
            System.Drawing.Imaging.ImageFormat format, bool writerIsBinary = false)
        {
            string contentString = null;
            byte[] content;
            MemoryStream ms = new MemoryStream();
            // With no format given the image is saved as PNG.
            image.Save(ms, format ?? ImageFormat.Png);
            content = ms.ToArray();

            // A text writer gets base64 built here, while a binary writer receives the raw bytes
            // through WriteBase64.
            if (!writerIsBinary)
                contentString = Convert.ToBase64String(content);

            writer.WriteStartElement(elementName);

            if (!writerIsBinary)
                writer.WriteString(contentString);
            else
                writer.WriteBase64(content, 0, content.Length);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Ecriture d'un tableau à double entrée contenanttous les attributs d'un élement XML
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="elementName">Nom de l'élément XML</param>
        /// <param name="attributes">Tableau de valeurs</param>
        public static void WriteElement(XmlWriter writer, string elementName, String[,] attributes)
        {
        }
        #endregion

        #endregion

        #region Lecture/Ecriture pour PrintSetting

        /// <summary>
        /// Impression - Elément représentant le category name dans le XML
        /// </summary>
        public static string XmlPrintSettingsCategoryName { get { return "Impressions"; } }

        /// <summary>
        /// Chargement des settings d'impression
        /// </summary>
        /// <param name="reader">Ecrivain XML</param>
        /// <param name="printerName">Nom de l'imprimante</param>
        /// <param name="pageSettings">Page settings</param>
        public static void LoadPrintSettings(XmlReader reader, out string printerName, out PageSettings pageSettings)
        {
            bool blReadComplete = false;
            bool contentRead = false;
            string strRead = "";

            Dictionary<string, bool> isOrientationLandscape = new Dictionary<string, bool>();
            Dictionary<string, int> TopMargin = new Dictionary<string, int>();
            Dictionary<string, int> BottomMargin = new Dictionary<string, int>();
            Dictionary<string, int> LeftMargin = new Dictionary<string, int>();
            Dictionary<string, int> RightMargin = new Dictionary<string, int>();

            Dictionary<string, int> Height = new Dictionary<string, int>();
            Dictionary<string, int> Width = new Dictionary<string, int>();

            printerName = "";

            // Three documents, keyed "Document1" to "Document3", start with portrait orientation
            // and zero margins and size, so a missing child keeps those defaults.
            for (int i = 0; i < 3; i++)
            {
                isOrientationLandscape.Add("Document" + (i + 1), false);

                TopMargin.Add("Document" + (i + 1), 0);
                BottomMargin.Add("Document" + (i + 1), 0);
                LeftMargin.Add("Document" + (i + 1), 0);
                RightMargin.Add("Document" + (i + 1), 0);

                Height.Add("Document" + (i + 1), 0);
                Width.Add("Document" + (i + 1), 0);
            }

            while (!blReadComplete)
            {
                if (contentRead) reader.MoveToContent();
                else if (!reader.Read()) break;
                XmlNodeType nodeType = reader.NodeType;
                string nodeName = reader.Name;
                // The name is updated on end tags too, so closing a known element such as
                // FlushPrintSettings also matches a case.
                if (reader.NodeType == XmlNodeType.EndElement) strRead = reader.Name;
                else if (reader.NodeType != XmlNodeType.Whitespace) strRead = reader.Name;

                switch (strRead)
                {
                    case ("Document1"):
                        break;
                    case ("Orientation1"):
                        // ReadElementContent moves the reader past the element, onto the node that
                        // follows it, which is handled next without a further Read.
                        isOrientationLandscape["Document1"] = reader.ReadElementContentAsBoolean();
                        break;
                    case ("TopMargin1"):
                        TopMargin["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("BottomMargin1"):
                        BottomMargin["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("LeftMargin1"):
                        LeftMargin["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("RightMargin1"):
                        RightMargin["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Height1"):
                        Height["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Width1"):
                        Width["Document1"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Document2"):
                        break;
                    case ("Orientation2"):
                        isOrientationLandscape["Document2"] = reader.ReadElementContentAsBoolean();
                        break;
                    case ("TopMargin2"):
                        TopMargin["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("BottomMargin2"):
                        BottomMargin["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("LeftMargin2"):
                        LeftMargin["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("RightMargin2"):
                        RightMargin["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Height2"):
                        Height["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Width2"):
                        Width["Document2"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Document3"):
                        break;
                    case ("Orientation3"):
                        isOrientationLandscape["Document3"] = reader.ReadElementContentAsBoolean();
                        break;
                    case ("TopMargin3"):
                        TopMargin["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case ("BottomMargin3"):
                        BottomMargin["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case ("LeftMargin3"):
                        LeftMargin["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case ("RightMargin3"):
                        RightMargin["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Height3"):
                        Height["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case ("Width3"):
                        Width["Document3"] = reader.ReadElementContentAsInt();
                        break;
                    case "PrinterName":
                        printerName = reader.ReadElementContentAsString();
                        break;
                    case "FlushPrintSettings":
                        // The loop ends only at a non-empty FlushPrintSettings start tag or at the
                        // end of the input; an empty <FlushPrintSettings/> does not stop it.
                        if (!reader.IsEmptyElement)
                            blReadComplete = true;
                        break;
                }
                contentRead = reader.NodeType != nodeType || reader.Name != nodeName;
            }

            // The values read for Document1 are applied to a new PageSettings; the paper size is
            // set only when both dimensions were read.
            pageSettings = new PageSettings();
            pageSettings.Landscape = isOrientationLandscape["Document1"];
            pageSettings.Margins = new Margins(LeftMargin["Document1"], RightMargin["Document1"],
                TopMargin["Document1"], BottomMargin["Document1"]);
            if (Width["Document1"] > 0 && Height["Document1"] > 0)
                pageSettings.PaperSize = new PaperSize("Custom", Width["Document1"], Height["Document1"]);
        }

        /// <summary>
        /// Ecriture des réglages d'impression
        /// </summary>
        /// <param name="writer">Ecrivain XML</param>
        /// <param name="printerName">Nom de l'imprimante</param>
        /// <param name="pageSettings">Réglages des pages</param>
        public static void SavePrintSettings(XmlWriter writer, string printerName, PageSettings pageSettings)
        {
            // The printer name and the page values are written as the elements LoadPrintSettings
            // reads, the page values under Document1, followed by a non-empty FlushPrintSettings.
            writer.WriteElementString("PrinterName", printerName);
            writer.WriteStartElement("Document1");
            writer.WriteElementString("Orientation1", XmlConvert.ToString(pageSettings.Landscape));
            writer.WriteElementString("TopMargin1", XmlConvert.ToString(pageSettings.Margins.Top));
            writer.WriteElementString("BottomMargin1", XmlConvert.ToString(pageSettings.Margins.Bottom));
            writer.WriteElementString("LeftMargin1", XmlConvert.ToString(pageSettings.Margins.Left));
            writer.WriteElementString("RightMargin1", XmlConvert.ToString(pageSettings.Margins.Right));
            writer.WriteElementString("Height1", XmlConvert.ToString(pageSettings.PaperSize.Height));
            writer.WriteElementString("Width1", XmlConvert.ToString(pageSettings.PaperSize.Width));
            writer.WriteEndElement();
            writer.WriteStartElement("FlushPrintSettings");
            writer.WriteFullEndElement();
        }
        #endregion
    }
}
