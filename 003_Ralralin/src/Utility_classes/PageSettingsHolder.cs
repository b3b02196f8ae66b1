using System.Drawing.Printing;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// The page settings kept for printing one item, made when first asked for.
    /// </summary>
    public class PageSettingsHolder
    {
        private PageSettings pageSettings;

        public PageSettings Get()
        {
            if (pageSettings == null)
                pageSettings = new PageSettings();
            return pageSettings;
        }

        public void Set(PageSettings settings)
        {
            pageSettings = settings;
        }
    }
}
