/*
 * Left, Right or Both, with implicit values 0, 1 and 2.
 */
namespace Ralralin
{
    namespace DB
    {
        public enum Side
        {
            Left,
            Right,
            Both
        }
    }
}
