/*
 * Holds a subject's left and right leg lengths under an integer key, and converts them to and from
 * a small XML fragment. GetXmlString writes an element named after the runtime type name in upper
 * case, with one child per length. SetFromXmlString finds that same element and reads the children
 * back. Because both methods use GetType(), a subclass writes and reads its own type name
 * consistently.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Linq;

namespace Ralralin.DB
{
    /// <summary>
    /// Represents a set of subject's biometric parameters.
    /// </summary>
    public class BiometricParameterSet
    {
        private int biometricParametersId;

        private float leftLegLength;

        private float rightLegLength;

        public void Copy(BiometricParameterSet parameters)
        {
            if ((object)parameters != null)
            {
                // Unlike AssistiveDevice.Copy, this also copies the key. A null argument changes
                // nothing.
                BiometricParametersId = parameters.BiometricParametersId;
                LeftLegLength = parameters.LeftLegLength;
                RightLegLength = parameters.RightLegLength;
            }
        }

        public void SetFromXmlString(string xmlString)
        {
            // Parse throws on null or malformed text before any property is touched.
            XDocument xDocument = XDocument.Parse(xmlString);
            // Descendants of the document include the root itself, so a fragment whose root is the
            // type element, as GetXmlString produces, is found. Names are looked up in the root's
            // namespace. For the output of GetXmlString this is the empty namespace.
            XElement xElement = xDocument.Descendants(xDocument.Root.Name.Namespace + GetType().Name.ToUpper()).FirstOrDefault();
            if ((object)xElement != null)
            {
                XElement xElement2 = xElement.Element(xDocument.Root.Name.Namespace + "LeftLegLength");
                // A missing child element leaves that length at its current value. A missing type
                // element leaves both lengths unchanged.
                if ((object)xElement2 != null)
                {
                    LeftLegLength = xElement2.Value.ConvertToFloat();
                }
                xElement2 = xElement.Element(xDocument.Root.Name.Namespace + "RightLegLength");
                if ((object)xElement2 != null)
                {
                    RightLegLength = xElement2.Value.ConvertToFloat();
                }
            }
        }

        public string GetXmlString()
        {
            string text = $"{LeftLegLength.ToString().ConvertToString()}";
            string text2 = $"{RightLegLength.ToString().ConvertToString()}";
            // No namespace is written, which matches the empty-namespace lookups in
            // SetFromXmlString when the text is parsed back.
            return $"<{GetType().Name.ToUpper()}><LeftLegLength>{text}</LeftLegLength><RightLegLength>{text2}</RightLegLength></{GetType().Name.ToUpper()}>";
        }

        protected BiometricParameterSet()
        {
        }

        public static BiometricParameterSet CreateBiometricParameterSetUnsafe()
        {
            return (BiometricParameterSet)Activator.CreateInstance(typeof(BiometricParameterSet), nonPublic: true);
        }

        public BiometricParameterSet(float leftleglength, float rightleglength)
        {
            // The key is not set here and stays 0.
            LeftLegLength = leftleglength;
            RightLegLength = rightleglength;
        }

        public static BiometricParameterSet Create(float leftleglength, float rightleglength)
        {
            return new BiometricParameterSet(leftleglength, rightleglength);
        }

        [Required]
        [Key]
        public int BiometricParametersId
        {
            get
            {
                return biometricParametersId;
            }
            // The key can be set only by Copy and subclasses.
            protected set
            {
                biometricParametersId = value;
            }
        }

        [Required]
        public float LeftLegLength
        {
            get
            {
                return leftLegLength;
            }
            set
            {
                leftLegLength = value;
            }
        }

        [Required]
        public float RightLegLength
        {
            get
            {
                return rightLegLength;
            }
            set
            {
                rightLegLength = value;
            }
        }
    }
}
