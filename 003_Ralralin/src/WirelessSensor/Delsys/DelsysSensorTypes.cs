/*
 * Lists sensor types. Unknown and NONE are both -1 and declaration order numbers the rest from 0,
 * but DelsysMiniLegacy is set to 9, so 8 has no name and DelsysAnalogInputLegacy is 10.
 * DelsysFirstUnknown, 32, follows TALON as the last member.
 */
namespace Ralralin.WirelessSensor.Delsys
{
    public enum DelsysSensorTypes
    {
        Unknown = -1, NONE = Unknown,
        DelsysStandardLegacy, DelsysSpringContactLegacy, DelsysSnapLeadLegacy
        , DelsysStandardLegacy2, DelsysFSRLegacy, DelsysEKGLegacy, DelsysLoadCellLegacy, DelsysGoniometerLegacy, DelsysMiniLegacy = 9, DelsysAnalogInputLegacy, DelsysImLegacy, DelsysDRLegacy, DelsysTriggerLegacy
        , DelsysTrignoAvanti
        , DelsysTrignoTemperature
        , DelsysTrignoQuattro
        , DelsysTrignoGalileo
        , DelsysTrignoAvantiSnapLead, DelsysTrignoAvantiSpringContact, DelsysTrignoAvantiFSRAdapter, DelsysTrignoAvantiEKGSensor
        , DelsysTrignoAvantiLoadCellAdapter, DelsysTrignoAvantiGoniometerAdapter, DelsysTrignoAvantiMiniSensor, DelsysTrignoAvantiAnalogAdapter
        , AVANTI_ANALOG_EMG, AVANTI_GYRO_BAR, AVANTI_IM_EMG, AVANTI_QUAT, MINI_QUAT_FSR, TALON
        , DelsysFirstUnknown
    }
}
