/*
 * Declares a callback taking an integer reason code and an untyped info object.
 */
namespace IxlaLix
{
    public delegate void ReactOnActionDlg(
        int reason, object info);
}
