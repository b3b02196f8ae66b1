/*
 * Sensor models share one integer range split into blocks: the first family counts from 0, and the
 * others start at 100, 200, 300, 400 and 500. Each block ends with a FirstUnknown member one past
 * its last model, for example CometaFirstUnknown 104, WitFirstUnknown 204 and YostFirstUnknown
 * 302. Unknown and unknown are both -1.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlSensorModels
    {
        Unknown = -1, unknown = Unknown,
        /// <summary>
        /// Values 0 to 16 and 18 to 25 carry the same names as in DelsysSensorTypes; 17 and 26
        /// upward differ, so 26 is DelsysSimu here and AVANTI_ANALOG_EMG there.
        /// </summary>
        DelsysStandardLegacy, DelsysSpringContactLegacy, DelsysSnapLeadLegacy
        , DelsysStandardLegacy2, DelsysFSRLegacy, DelsysEKGLegacy, DelsysLoadCellLegacy, DelsysGoniometerLegacy, DelsysMiniLegacy = 9, DelsysAnalogInputLegacy, DelsysImLegacy, DelsysDRLegacy, DelsysTriggerLegacy
        , DelsysTrignoAvanti
        , DelsysTrignoTemperature
        , DelsysTrignoQuattro
        , DelsysTrignoDEMG
        , DelsysTrignoAvantiSnapLead, DelsysTrignoAvantiSpringContact, DelsysTrignoAvantiFSRAdapter, DelsysTrignoAvantiEKGSensor
        , DelsysTrignoAvantiLoadCellAdapter, DelsysTrignoAvantiGoniometerAdapter, DelsysTrignoAvantiMiniSensor, DelsysTrignoAvantiAnalogAdapter
        , DelsysSimu
        , delsysAvantiAnalogEMGSensor, delsysAvantiGyroBarSensor, delsysAvantiIMEMGSensor, delsysAvantiOrientSensor, delsysFSRSensor, delsysTalonIM_EMGSensor
        , DelsysFirstUnknown, delsysUnknownSensor = DelsysFirstUnknown
        
        , CometaPicoEMG = 100, CometaWave, CometaWaveTrack, CometaAccessory, CometaFirstUnknown

        , WitBWT901CL = 200, WitWT901BLE, WitWT901BLECL, WtGyro, WitFirstUnknown

        , Yost3sMiniWireless = 300, YOST_WIRELESS, YostFirstUnknown

        , XsDot = 400, XsDotFirstUnknown
        
        , QSense = 500, qsMtw, QSenseFirstUnknown
    }
}
