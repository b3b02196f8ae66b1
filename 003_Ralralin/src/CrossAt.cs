/*
 * Three placement choices for capture user controls, with implicit values 0 to 2.
 */
namespace Ralralin
{
    namespace CaptureUserControls
    {
        public enum CrossAt
        {
            minimum,
            maximum,
            value
        };
    }
}
