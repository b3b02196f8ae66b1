using System;
using System.Xml;
using System.Windows.Forms;

namespace Ralralin
{
    /// <summary>
    /// Classe d'ecriture Xml personnalisée
    /// </summary>
    public class XmlCustomDictionaryWriter : XmlWriter
    {
        private XmlWriter writer;

        private XmlDictionary dictionary;
        /// <summary>
        /// Instruit la sérialisation d'éviter l'écriture des commentaires dans le XML
        /// </summary>
        public bool SkipComment
        {
            get { return _bSkipComment; }

            set { _bSkipComment = value; }
        }

        /// <summary>
        /// Comments are dropped unless a caller turns this off.
        /// </summary>
        private bool _bSkipComment = true;
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="dictionary">Dictionnaire</param>
        /// <param name="writer">Ecrivain</param>
        public XmlCustomDictionaryWriter(XmlDictionary dictionary, XmlDictionaryWriter writer)
        {
            this.dictionary = dictionary;
            this.writer = writer;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="dictionary">Dictionnaire</param>
        /// <param name="writer">Ecrivain</param>
        public XmlCustomDictionaryWriter(XmlDictionary dictionary, XmlWriter writer)
        {
            this.dictionary = dictionary;
            this.writer = writer;
        }

        #region IXmlDictionaryWriter Membres

        /// <summary>
        /// Destructeur
        /// </summary>
        /// <param name="disposing">Vrai si l'on dispose la classe</param>
        protected override void Dispose(bool disposing)
        {
            // The inner writer is disposed along with this one, so it must not be used afterward.
            writer.Dispose();
        }

        /// <summary>
        /// Fermeture du writer
        /// </summary>
        public override void Close()
        {
            writer.Close();
        }

        /// <summary>
        /// Ecriture du nom
        /// </summary>
        /// <param name="name">Nom à ecrire</param>
        public override void WriteName(string name)
        {
            XmlDictionaryString xmlDictionary;
            // A name that appears in the dictionary is written as the dictionary's string, and any
            // other name is written as given.
            if (dictionary.TryLookup(name, out xmlDictionary))
                writer.WriteName(xmlDictionary.Value);
            else
                writer.WriteName(name);
        }

        /// <summary>
        /// Etat d'écriture courant
        /// </summary>
        public override WriteState WriteState
        {
            get { return writer.WriteState; }
        }

        /// <summary>
        /// Vide la writer mais ne le ferme pas
        /// </summary>
        public override void Flush()
        {
            writer.Flush();
        }

        /// <summary>
        /// Recherche du préfix d'un espace de nom
        /// </summary>
        /// <param name="ns">NameSpace</param>
        public override string LookupPrefix(string ns)
        {
            string s = writer.LookupPrefix(ns);
            return s;
        }

        /// <summary>
        /// Ecriture de Hex binaire
        /// </summary>
        /// <param name="buffer">Tampon de données</param>
        /// <param name="index">Index</param>
        /// <param name="count">Compteur</param>
        public override void WriteBinHex(byte[] buffer, int index, int count)
        {
            writer.WriteBinHex(buffer, index, count);
        }

        /// <summary>
        /// Ecriture de caractère encodés par base 64
        /// </summary>
        /// <param name="buffer">Buffer de données</param>
        /// <param name="index">Index</param>
        /// <param name="count">Compteur</param>
        public override void WriteBase64(byte[] buffer, int index, int count)
        {
            writer.WriteBase64(buffer, index, count);
        }

        /// <summary>
        /// Ecriture d'un bloc de CData
        /// </summary>
        /// <param name="text">Texte à écrire</param>
        public override void WriteCData(string text)
        {
            writer.WriteCData(text);
        }

        /// <summary>
        /// Ecriture d'une entité de caractère correspondant à l'unicode du caractère
        /// </summary>
        /// <param name="ch">Caractère à écrire</param>
        public override void WriteCharEntity(char ch)
        {
            writer.WriteCharEntity(ch);
        }

        /// <summary>
        /// Ecrit le texte en encodant les caractères spéciaux
        /// </summary>
        /// <param name="buffer">Buffer de données</param>
        /// <param name="index">Index</param>
        /// <param name="count">Compteur</param>
        public override void WriteChars(char[] buffer, int index, int count)
        {
            writer.WriteChars(buffer, index, count);
        }

        /// <summary>
        /// Ecriture d'un Xml Commentaire avec le texte spécifié
        /// </summary>
        /// <param name="text">Texte à écrire</param>
        public override void WriteComment(string text)
        {
            if (!SkipComment)
                writer.WriteComment(text);
        }

        /// <summary>
        /// Ecriture d'une déclaration DOCTYPE avec le texte spécifié sous-ensemble
        /// </summary>
        /// <param name="name">Nom du DOCTYPE</param>
        /// <param name="pubid">Identifiant public</param>
        /// <param name="sysid">Système d'identifiant</param>
        /// <param name="subset">Sous-ensemble</param>
        public override void WriteDocType(string name, string pubid, string sysid, string subset)
        {
            writer.WriteDocType(name, pubid, sysid, subset);
        }

        /// <summary>
        /// Ferme le courant d'attribut ouvert dans le précédent appel
        /// </summary>
        public override void WriteEndAttribute()
        {
            writer.WriteEndAttribute();
        }

        /// <summary>
        /// Ferme tous les éléments "ouverts" ,étape par étape, jusqu'&#224; la fermeture du document
        /// </summary>
        public override void WriteEndDocument()
        {
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Ferme un seul élément
        /// </summary>
        public override void WriteEndElement()
        {
            writer.WriteEndElement();
        }

        /// <summary>
        /// Ecriture d'une reference en entité nommée par son nom
        /// </summary>
        /// <param name="name">Nom du DOCTYPE</param>
        public override void WriteEntityRef(string name)
        {
            writer.WriteEntityRef(name);
        }

        /// <summary>
        /// Ferme un élément et ferme le start tag et end tag dans une seule opération
        /// </summary>
        public override void WriteFullEndElement()
        {
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// Ecriture d'une instruction de référence
        /// </summary>
        /// <param name="name">Nom du DOCTYPE</param>
        /// <param name="text">Text à écrire</param>
        public override void WriteProcessingInstruction(string name, string text)
        {
            writer.WriteProcessingInstruction(name, text);
        }

        /// <summary>
        /// Ecriture de données brute
        /// </summary>
        /// <param name="buffer">Tampon de données</param>
        /// <param name="index">Index</param>
        /// <param name="count">Compteur</param>
        public override void WriteRaw(char[] buffer, int index, int count)
        {
            writer.WriteRaw(buffer, index, count);
        }

        /// <summary>
        /// Ecriture de données brutes
        /// </summary>
        /// <param name="data">Données à écrire</param>
        public override void WriteRaw(string data)
        {
            writer.WriteRaw(data);
        }

        /// <summary>
        /// Ecriture du début d'un attribut Xml
        /// </summary>
        /// <param name="prefix">Préfix</param>
        /// <param name="localName">Nom Local</param>
        /// <param name="ns">Espace de nom</param>
        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            writer.WriteStartAttribute(prefix, localName, ns);
        }

        /// <summary>
        /// Ecriture de l'entete de la déclaration du document Xml
        /// </summary>
        public override void WriteStartDocument()
        {
            writer.WriteStartDocument();
        }

        /// <summary>
        /// Ecrit l'entête de la déclaration du document XML
        /// </summary>
        /// <param name="standalone">Standalone</param>
        public override void WriteStartDocument(bool standalone)
        {
            writer.WriteStartDocument(standalone);
        }

        /// <summary>
        /// Ecrit l'entête de déclaration d'un élément XML
        /// </summary>
        /// <param name="prefix">Préfix</param>
        /// <param name="localName">Nom local</param>
        /// <param name="ns">Espace de nom</param>
        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            writer.WriteStartElement(prefix, localName, ns);
        }

        /// <summary>
        /// Ecriture d'une chaine
        /// </summary>
        /// <param name="text">Chaine de texte</param>
        public override void WriteString(string text)
        {
            XmlDictionaryString xmlDictionaryString;
            // An empty string writes nothing at all, so an element still open stays without a text
            // node.
            if (!string.IsNullOrEmpty(text))
            {
                if (dictionary.TryLookup(text, out xmlDictionaryString))
                    writer.WriteString(xmlDictionaryString.Value);
                else
                    writer.WriteString(text);
            }
        }

        /// <summary>
        /// Ecriture d'un paire de caractères alternatifs
        /// </summary>
        /// <param name="lowChar">Caractère bas</param>
        /// <param name="highChar">Caractère haut</param>
        public override void WriteSurrogateCharEntity(char lowChar, char highChar)
        {
            writer.WriteSurrogateCharEntity(lowChar, highChar);
        }

        /// <summary>
        /// Ecriture d'espace blanc formant le text
        /// </summary>
        /// <param name="ws">Buffer de données</param>
        public override void WriteWhitespace(string ws)
        {
            writer.WriteWhitespace(ws);
        }

        /// <summary>
        /// Ecriture d'un element par le boolean typé
        /// </summary>
        /// <param name="value">Tableau d'octet</param>
        public override void WriteValue(bool value)
        {
            // A boolean is looked up as "1" or "0"; on a miss the inner writer writes it as "true"
            // or "false".
            string boolString = value ? "1" : "0";
            XmlDictionaryString xmlDictionaryString;
            if (dictionary.TryLookup(boolString, out xmlDictionaryString))
                writer.WriteString(xmlDictionaryString.Value);
            else
                writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par le DateTime typé
        /// </summary>
        /// <param name="value">Valeur DateTime</param>
        public override void WriteValue(DateTime value)
        {
            XmlDictionaryString xmlDictionaryString;
            // The lookup key uses the current culture's ToString, so whether a value is swapped
            // depends on the culture.
            string dateString = value.ToString();
            if (dictionary.TryLookup(dateString, out xmlDictionaryString))
                writer.WriteString(xmlDictionaryString.Value);
            else
                writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par le DateTimeOffset typé
        /// </summary>
        /// <param name="value">Valeur DateTimeOffset</param>
        public override void WriteValue(DateTimeOffset value)
        {
            XmlDictionaryString xmlDictionaryString;
            // As with DateTime, the lookup key follows the current culture.
            string dateString = value.ToString();
            if (dictionary.TryLookup(dateString, out xmlDictionaryString))
                writer.WriteString(xmlDictionaryString.Value);
            else
                writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par le décimal typé
        /// </summary>
        /// <param name="value">Valeur décimal</param>
        public override void WriteValue(decimal value)
        {
            // Decimal, double, float and object values are never swapped.
            writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par le double typé
        /// </summary>
        /// <param name="value">Valeur double</param>
        public override void WriteValue(double value)
        {
            writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par le float typé
        /// </summary>
        /// <param name="value">Valeur float</param>
        public override void WriteValue(float value)
        {
            writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par l'entier typé
        /// </summary>
        /// <param name="value">Valeur entière</param>
        public override void WriteValue(int value)
        {
            XmlDictionaryString xmlDictionaryString;
            // The lookup key is the current-culture text of the number, like "42".
            string valueString = value.ToString();
            if (dictionary.TryLookup(valueString, out xmlDictionaryString))
            {
                writer.WriteString(xmlDictionaryString.Value);
            }
            else
            {
                writer.WriteValue(value);
            }
        }

        /// <summary>
        /// Ecriture d'un element par l'entier 64 bits typé
        /// </summary>
        /// <param name="value">Valeur entière</param>
        public override void WriteValue(long value)
        {
            XmlDictionaryString xmlDictionaryString;
            string valueString = value.ToString();
            if (dictionary.TryLookup(valueString, out xmlDictionaryString))
                writer.WriteString(xmlDictionaryString.Value);
            else
                writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par objet typé
        /// </summary>
        /// <param name="value">Objet typé écrit dans le texte</param>
        public override void WriteValue(Object value)
        {
            writer.WriteValue(value);
        }

        /// <summary>
        /// Ecriture d'un element par chaine
        /// </summary>
        /// <param name="value">Chaine</param>
        public override void WriteValue(string value)
        {
            XmlDictionaryString xmlDictionaryString;
            // A null value skips the lookup and goes straight to the inner writer.
            if (value != null && dictionary.TryLookup(value, out xmlDictionaryString))
                writer.WriteString(xmlDictionaryString.Value);
            else
                writer.WriteValue(value);
        }
        #endregion
    }
}
