/*
 * Nine screen video modes with implicit values, AllScreens 0 through AVIFile 8.
 */
namespace Ralralin
{
    public enum ScreenVideoMode
    {
        AllScreens,
        MainScreen,
        MainWindow,
        CompareView,
        TestView,
        VideoOnly,
        None,
        GDIScreen,
        AVIFile
    }
}
