/*
 * Declares a radio acquisition variable that holds a Bluetooth channel field, while every member
 * returns a fixed value or does nothing. Copy returns null. The rate, count and sample-time
 * conversions return 0. Calvar reports success with the value 0. None of the file and XML methods
 * touch the stream or call the base class.
 */
namespace Ralralin.DocClasses.Variable_Classes
{
    internal class CBluetoothAngleVar : CADDataVar
    {
        private Ralralin.Document_Forms.BluetoothAcq.BlueChannel fChannel;

        public override Ralralin.DocClasses.Variable_Classes.CVariable Copy()
        {
            // Returns null rather than a new instance, so a caller duplicating variables gets no
            // copy back.
            return null;
        }

        public override void Copy(Ralralin.DocClasses.Variable_Classes.CVariable aVariable)
        {
        }

        /// <summary>
        /// This and IsRadioVar both report true, so the variable is treated as both acquisition
        /// data and radio data.
        /// </summary>
        public override bool IsDaqVar()
        {
            return true;
        }

        public override bool IsRadioVar()
        {
            return true;
        }

        public override int GetMinFrequencyUsed()
        {
            return 0;
        }

        /// <summary>
        /// This and the following conversions, from image counts to sample-time mapping and rate,
        /// all return 0 whatever the argument.
        /// </summary>
        public override int NbEc2Im()
        {
            return 0;
        }

        public override double dNbEc2Im()
        {
            return 0;
        }

        public override int NuEchIm(int index)
        {
            return 0;
        }

        public override int cTimEch(double time)
        {
            return 0;
        }

        public override double cEchTim(double sample)
        {
            return 0;
        }

        public override double GetRate()
        {
            return 0;
        }

        /// <summary>
        /// Returns null, so any caller that shows a unit gets no text.
        /// </summary>
        public override string GetUnitBaseName()
        {
            return null;
        }

        public override void InitVar()
        {
        }

        /// <summary>
        /// Each index yields 0 and returns true, so a caller sees a successful zero reading for
        /// every sample.
        /// </summary>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;
            return true;
        }

        public override void AddItemTo(System.Windows.Forms.ContextMenuStrip menu)
        {
        }

        private void OnFirstItemClick(object sender, System.EventArgs e)
        {
        }

        private void OnSecondItemClick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the other variables, this method and the XML methods do not call the base class,
        /// so no base data is read or written for this variable.
        /// </summary>
        public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
        {
        }

        public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
        }

        public override void LoadFromXml(System.Xml.XmlReader reader)
        {
        }

        public override void PutTo(System.Xml.XmlWriter writer)
        {
        }
    }
}
