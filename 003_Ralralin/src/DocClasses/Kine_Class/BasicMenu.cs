using Ralralin.WirelessSensor;
using Ralralin.DB;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using static Ralralin.Utilities;
using System.Windows.Forms;

namespace Ralralin.DocClasses.Kine_Class
{
    /// <summary>
    /// Menu de sélection de capteur
    /// </summary>
    public class WlSensorMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Set by the constructor and replaceable through Sensor; the menu text stays whatever was
        /// passed to the base constructor.
        /// </summary>
        private Ralralin.WirelessSensor.WlSensor sensor;
        /// <summary>
        /// Free-form payload for the caller; never read or written by this class itself.
        /// </summary>
        private object info;

        /// <summary>
        /// Création d'un item de menu correspondant à un capteur sans fil
        /// </summary>
        /// <param name="sensor">Capteur sans fil</param>
        /// <param name="textItem">Chaine affichée</param>
        public WlSensorMenuItem(Ralralin.WirelessSensor.WlSensor sensor, string textItem) : base(textItem)
        {
            this.sensor = sensor;
        }

        /// <summary>
        /// Création d'un item de menu correspondant à un capteur sans fil (affiche le numéro de série du capteur)
        /// </summary>
        /// <param name="sensor">Capteur sans fil</param>
        public WlSensorMenuItem(Ralralin.WirelessSensor.WlSensor sensor) : this(sensor, sensor.SID.ToString())
        {
        }

        /// <summary>
        /// Capteur sans fil assicié à ce menu
        /// </summary>
        public Ralralin.WirelessSensor.WlSensor Sensor
        {
            get
            {
                return sensor;
            }
            set
            {
                sensor = value;
            }
        }

        /// <summary>
        /// Chaine de description du menu (info du capteur)
        /// </summary>
        public object Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }
    }

    /// <summary>
    /// Menu de sélection de plan de force
    /// </summary>
    public class FPMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Set by the constructor and replaceable through FP; changing it later does not update the
        /// displayed text.
        /// </summary>
        private CForcePlate fp;
        private object fpDescription;

        /// <summary>
        /// Création d'un item de menu correspondant à un complexe de forceplate
        /// </summary>
        /// <param name="fp">FP</param>
        /// <param name="textItem">Chaine affichée</param>
        public FPMenuItem(CForcePlate fp, string textItem) : base(textItem)
        {
            this.fp = fp;
        }

        /// <summary>
        /// Création d'un item de menu correspondant à un complexe de forceplate (affiche le nom)
        /// </summary>
        /// <param name="fp">FP</param>
        public FPMenuItem(CForcePlate fp) : this(fp, fp.Name)
        {
        }

        /// <summary>
        /// Plan de force assicié à ce menu
        /// </summary>
        public CForcePlate FP
        {
            get
            {
                return fp;
            }
            set
            {
                fp = value;
            }
        }

        /// <summary>
        /// Chaine de description du menu (info du plan de force)
        /// </summary>
        public object Info
        {
            get
            {
                return fpDescription;
            }
            set
            {
                fpDescription = value;
            }
        }
    }
}
