/*
 * Declares a parameterless void callback for a timer tick.
 */
namespace IxlaLix
{
    public delegate void TimerTickDlg();
}
