// Stand-in for the keyboard helper, which probes the lighting keyboard through a device that is
// not here. With -init it exits with KeyboardType.Missing (0): it finds no lighting keyboard.
namespace ZLightSpaceHelper
{
    internal static class Program
    {
        private const int KeyboardTypeMissing = 0;

        private static int Main(string[] args)
        {
            return KeyboardTypeMissing;
        }
    }
}
