/*
 * Deinterlacing modes with implicit values 0 to 4, matching the numbers noted beside each member.
 */
namespace Ralralin
{
    namespace Application_classes
    {
        public enum DeinterlaceModes
        {
            Nonee,          // 0
            Bob,            // 1
            Weave,          // 2
            SpatialAverage, // 3
            TemporalAverage // 4
        }
    }
}
