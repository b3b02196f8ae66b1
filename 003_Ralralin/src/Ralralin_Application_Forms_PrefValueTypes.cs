/*
 * Two form option enums; both start at none = 0, but nameDate is 1 in CommentMode and 2 in
 * TestInfoMode.
 */
using System.Drawing.Imaging;

namespace Ralralin
{
	namespace Application_Forms
	{
        public enum CommentMode
        {
            none = 0,
            nameDate = 1,
            nameDateHour = 2,
            testComment = 3,
        }
        public enum TestInfoMode
        {
            none = 0,
            name = 1,
            nameDate = 2,
            nameDateHour = 3,
        }
    }
}
