// Stands in for SlimDX.DirectInput (keyboard and joystick input through DirectInput): the keys.
namespace SlimDX.DirectInput
{
    public enum Key { Unknown = 0 }
}
