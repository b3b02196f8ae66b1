using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;
using Ralralin.UserControls;

namespace Ralralin
{
    public class WhiteBalanceMethod
    {
        /// <summary>
        /// Hardware separates balancing on the camera from balancing in software.
        /// </summary>
        public bool Hardware;
        public int Algorithm;
        public int Model;
        public string AlgorithmName;
        public string ModelName;
        /// <summary>
        /// The numbers a vendor's method is told by, each under its name.
        /// </summary>
        public List<NumberParameterReadOnly> Parameters = new List<NumberParameterReadOnly>();
        /// <summary>
        /// True for a method the camera's maker defines.
        /// </summary>
        protected bool isFactory;
        private string text;

        /// <summary>
        /// The parameterless constructor supports field-by-field initialisation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhiteBalanceMethod()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhiteBalanceMethod(bool hardware, int algorithm, int model)
        {
            Hardware = hardware;
            Algorithm = algorithm;
            Model = model;
        }

        public virtual WhiteBalanceMethod Copy()
        {
            WhiteBalanceMethod copy = (WhiteBalanceMethod)MemberwiseClone();
            return copy;
        }

        public virtual void CopyTo(WhiteBalanceMethod wbMethod)
        {
            wbMethod.Hardware = Hardware;
            wbMethod.Algorithm = Algorithm;
            wbMethod.Model = Model;
            wbMethod.AlgorithmName = AlgorithmName;
            wbMethod.ModelName = ModelName;
        }

        /// <summary>
        /// Writes the method as attributes of the element the writer is in.
        /// </summary>
        public virtual void Save(XmlWriter writer)
        {
            writer.WriteAttributeString("Hardware", Hardware.ToString());
            writer.WriteAttributeString("Algorithm", Algorithm.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Model", Model.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AlgorithmName", AlgorithmName ?? "");
            writer.WriteAttributeString("ModelName", ModelName ?? "");
        }

        /// <summary>
        /// Reads a method from the attributes of the element the reader is on, as Save writes them.
        /// </summary>
        public static WhiteBalanceMethod Load(XmlReader reader)
        {
            return new WhiteBalanceMethod(bool.Parse(reader.GetAttribute("Hardware")),
                                          int.Parse(reader.GetAttribute("Algorithm"), CultureInfo.InvariantCulture),
                                          int.Parse(reader.GetAttribute("Model"), CultureInfo.InvariantCulture))
            {
                AlgorithmName = reader.GetAttribute("AlgorithmName"),
                ModelName = reader.GetAttribute("ModelName"),
            };
        }

        /// <summary>
        /// Equivalent is used instead of overriding Equals, so the display names need not take part
        /// in the comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Equivalent(WhiteBalanceMethod wbMethod)
        {
            return wbMethod != null && Hardware == wbMethod.Hardware && Algorithm == wbMethod.Algorithm && Model == wbMethod.Model;
        }

        /// <summary>
        /// The name shown for the method.
        /// </summary>
        public string Text
        {
            get { return ToString(); }
            set { text = value; }
        }

        /// <summary>
        /// The value of the parameter of that name; 0 when there is none.
        /// </summary>
        public int GetValue(string name)
        {
            NumberParameterReadOnly parameter = Parameters.Find(p => p.Name == name);
            return parameter == null ? 0 : parameter.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (text != null)
                return text;
            return string.IsNullOrEmpty(ModelName) ? AlgorithmName : AlgorithmName + " - " + ModelName;
        }
    }
}
