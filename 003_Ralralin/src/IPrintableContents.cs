/*
 * Declares printable content: width, height, page count, drawing at a vertical offset, and its
 * send target.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Ralralin
{
  public interface IPrintableContents
  {
    int GetWidth();
    int GetHeight();
    int GetNbPages();
    void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset);
    SendTo WhereToSend { get; }
  }
}
