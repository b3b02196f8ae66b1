namespace Ralralin.UserControls
{
    /// <summary>
    /// Asks the host whether the test with this id is open already.
    /// </summary>
    public delegate bool CheckTestOpenDlg(int testId);
}
