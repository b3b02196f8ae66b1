/*
 * Declares the handler signature for image-list popup events, taking ImageListPopupEventArgs.
 */
namespace IxlaLix
{
    public delegate void ImageListPopupEventHandler(
        object sender,
        ImageListPopupEventArgs ilpea);
}
