namespace IxlaLix
{
    /// <summary>
    /// Side of the body a MuscleSelector picks on; Both takes either side.
    /// </summary>
    public enum nCondition
    {
        Both,
        Left,
        Right
    }
}
