namespace Ralralin.DB
{
    /// <summary>
    /// Fills entities from their stored rows by id, in the shared context.
    /// </summary>
    public static class UnsafeApi
    {
        /// <summary>
        /// Copies the stored device with the same id into assistiveDevice; leaves it as it is
        /// when there is none.
        /// </summary>
        public static void GetAssistiveDevice(AssistiveDevice assistiveDevice)
        {
            AssistiveDevice stored = RalralinDB.db.AssistiveDevices.Find(assistiveDevice.AssistiveDeviceId);
            if (stored != null && !ReferenceEquals(stored, assistiveDevice))
                assistiveDevice.Copy(stored);
        }
    }
}
