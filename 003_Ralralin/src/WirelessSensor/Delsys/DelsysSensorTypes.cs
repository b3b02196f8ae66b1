namespace Ralralin.WirelessSensor.Delsys
{
    /// <summary>
    /// Numbered like WlSensorModels for Delsys entries. DelsysMiniLegacy = 9 keeps the same gap.
    /// </summary>
    public enum DelsysSensorTypes
    {
        Unknown = -1,
        DelsysStandardLegacy, DelsysSpringContactLegacy, DelsysSnapLeadLegacy
        , DelsysStandardLegacy2, DelsysFSRLegacy, DelsysEKGLegacy, DelsysLoadCellLegacy, DelsysGoniometerLegacy, DelsysMiniLegacy = 9, DelsysAnalogInputLegacy, DelsysImLegacy, DelsysDRLegacy, DelsysTriggerLegacy
        , DelsysTrignoAvanti
        , DelsysTrignoTemperature
        , DelsysTrignoQuattro
        , DelsysTrignoGalileo
        , DelsysTrignoAvantiSnapLead, DelsysTrignoAvantiSpringContact, DelsysTrignoAvantiFSRAdapter, DelsysTrignoAvantiEKGSensor
        , DelsysTrignoAvantiLoadCellAdapter, DelsysTrignoAvantiGoniometerAdapter, DelsysTrignoAvantiMiniSensor, DelsysTrignoAvantiAnalogAdapter
        , DelsysFirstUnknown
    }
}
