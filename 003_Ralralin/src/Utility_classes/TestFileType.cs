/*
 * Test file formats: None is -1, so Saga is 0 and the default.
 */
namespace Ralralin.Utility_classes
{
    public enum TestFileType { None = -1, Saga, Ivan }
}
