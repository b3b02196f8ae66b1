/*
 * Three list display modes with explicit values 0 to 2.
 */
namespace Ralralin
{
    namespace DB
    {
        public enum MainListsDisplayModes
        {
            FullList = 0,
            VariablePageLength = 1,
            FixedPageLength = 2
        }
    }
}
