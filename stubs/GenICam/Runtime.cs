// Stands in for the GenICam runtime's object allocator (GenICam.Runtime), which the pylon SDK sets up;
// there is nothing to release here.
namespace GenICam.Runtime
{
    public static class CObjectAllocator
    {
        public static void Pop() { }
    }
}
