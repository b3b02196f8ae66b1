/*
 * Output destinations; the To… and Printer names are aliases, so Screen continues after mail at 3.
 */
namespace Ralralin
{
    public enum SendTo
    {
        printer,
        file,
        mail,
        ToPrinter = printer,
        Printer = printer,
        ToFile = file,
        ToEMail = mail,
        Screen,
        LyonVDB,
        MarseilleDB,
        ToClipBoard,
        PrintPreview,
        All
    }
}
