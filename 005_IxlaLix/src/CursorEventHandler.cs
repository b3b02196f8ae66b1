/*
 * Declares the handler signature that receives a sender and a CursorEventArgs.
 */
namespace IxlaLix
{
    public delegate void CursorEventHandler(
        object sender, 
        CursorEventArgs e);
}
