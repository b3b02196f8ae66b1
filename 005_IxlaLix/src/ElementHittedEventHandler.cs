/*
 * Declares the signature of handlers for events that pass ElementHittedEventArgs.
 */
namespace IxlaLix
{
    public delegate void ElementHittedEventHandler(object sender, ElementHittedEventArgs e);
}
