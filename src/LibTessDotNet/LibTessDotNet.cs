/*
 * Public types for a polygon tessellator: contour vertices pair a position with caller data, a
 * callback takes a position, source data and weights, plus orientation, output and winding
 * options.
 */
namespace LibTessDotNet
{
    public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);

    public enum ContourOrientation
    {
        Original = 0,
        Clockwise,
        CounterClockwise
    }

    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }

    public enum ElementType
    {
        Polygons = 0,
        ConnectedPolygons,
        BoundaryContours
    }

    public enum WindingRule
    {
        EvenOdd = 0,
        NonZero,
        Positive,
        Negative,
        AbsGeqTwo
    }
}
