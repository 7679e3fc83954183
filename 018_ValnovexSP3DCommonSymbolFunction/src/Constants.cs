/*
 * Shared numeric constants: tolerances for length and angle comparisons, a thickness treated as
 * negligible, an aspect identifier and integer cross-section shape codes.
 */
namespace Valnovex.SP3D.CommonSymbolFunctions
{
    public static class Constants
    {
        public const double LINEAR_TOLERANCE = 0.000001;
        public const double ANGULAR_TOLERANCE = 0.00001;
        public const double NEGLIGIBLE_THICKNESS = 0.0001;

        public const int HOLE_ASPECT_ID = 524288;

        public const int CROSS_SECTION_SHAPE_OVAL = 2;
        public const int CROSS_SECTION_SHAPE_USER_DEFINED = 6;
        public const int CROSS_SECTION_SHAPE_USHAPE = 5;
    }
}
