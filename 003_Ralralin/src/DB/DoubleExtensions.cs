/*
 * Adds an extension method that turns a double into a nullable double.
 */
namespace Ralralin.DB
{
    public static class DoubleExtensions
    {
        public static double? ToDoubleN(this double value)
        {
            return null;
        }
    }
}
