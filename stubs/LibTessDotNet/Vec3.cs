// Plain stand-in for LibTessDotNet's vertex type; no package is served.
namespace LibTessDotNet
{
    public struct Vec3
    {
        public float X, Y, Z;
    }
}
