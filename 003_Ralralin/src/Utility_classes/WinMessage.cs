/*
 * Win32 WM_SYSCOMMAND message id plus its minimize, maximize and restore command values.
 */
namespace Ralralin.Utility_classes
{
  public class WinMessage
  {
    public const int WM_SYSCOMMAND = 0x0112;
    public const int SC_MINIMIZE = 0xF020;
    public const int SC_MAXIMIZE = 0xF030;
    public const int SC_RESTORE = 0xF120;
  }
}
