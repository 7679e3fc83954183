/*
 * Extension methods and enums for symbol geometry code. The double comparisons forward to
 * UtilityFunctions, and the position, vector and sequence checks are built on them, so each uses
 * whatever tolerance those helpers apply. The catalog helpers read a section's width and depth
 * through one shared lookup. The GetProjectedSurfaces overloads fill in the optional end planes
 * and the sweep orientation, then hand everything to InteropHelper.GetProjectedSurfaces, which
 * uses the skinning option enums declared at the end.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Structure.Middle.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    #region Extension Methods Classes
    public static class PositionExtensions
    {
        #region Position Methods
        /// <summary>
        /// Compares X, Y and Z one at a time through IsEqualTo and is true only when all three
        /// match; it stops at the first coordinate that differs.
        /// </summary>
        public static bool CheckEqualityWithtolerance(this Position position1, Position position2)
        {
            return (position1.X.IsEqualTo(position2.X) && position1.Y.IsEqualTo(position2.Y) && position1.Z.IsEqualTo(position2.Z));
        }
        #endregion
    }

    public static class VectorExtensions
    {
        #region Vector Methods
        /// <summary>
        /// Reverses the vector and returns the reversed vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static Vector Reverse(this Vector vector)
        {
            // A new vector is built, so the argument itself is left unchanged.
            return new Vector(-vector.X, -vector.Y, -vector.Z);
        }
        /// <summary>
        /// Same component-by-component test as for positions, so parallel vectors of different
        /// lengths count as unequal.
        /// </summary>
        public static bool CheckEqualityWithtolerance(this Vector vector1, Vector vector2)
        {
            return (vector1.X.IsEqualTo(vector2.X) && vector1.Y.IsEqualTo(vector2.Y) && vector1.Z.IsEqualTo(vector2.Z));
        }
        #endregion
    }

    public static class IEnumerableDoubleExtensions
    {
        /// <summary>
        /// Counts the values that IsNonZero accepts, so an empty sequence gives zero and returns
        /// true. Count walks the whole sequence rather than stopping at the first non-zero value.
        /// </summary>
        public static bool AreAllZero(this IEnumerable<double> values)
        {
            return values.Count(value => value.IsNonZero()) == 0;
        }

        /// <summary>
        /// Mirror of AreAllZero: true when no value passes IsZero, so an empty sequence counts as
        /// both all zero and all non-zero.
        /// </summary>
        public static bool AreAllNonZero(this IEnumerable<double> values)
        {
            return values.Count(value => value.IsZero()) == 0;
        }
    }

    public static class DoubleExtensions
    {
        /// <summary>
        /// Zero is judged by UtilityFunctions.CompareDoubleEqualTo against 0, so a value that
        /// helper treats as equal to 0 counts as zero.
        /// </summary>
        public static bool IsZero(this double value)
        {
            return UtilityFunctions.CompareDoubleEqualTo(value, 0);
        }

        public static bool IsNonZero(this double value)
        {
            // Defined as the negation of IsZero, so the two never disagree for the same value.
            return !value.IsZero();
        }

        public static bool IsGreaterThanOrEqualTo(this double value, double compareWith)
        {
            return UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(value, compareWith);
        }

        public static bool IsLessThanOrEqualTo(this double value, double compareWith)
        {
            return UtilityFunctions.CompareDoubleLessThanOrEqualTo(value, compareWith);
        }

        public static bool IsGreaterThan(this double value, double compareWith)
        {
            return UtilityFunctions.CompareDoubleGreaterThan(value, compareWith);
        }

        public static bool IsLessThan(this double value, double compareWith)
        {
            return UtilityFunctions.CompareDoubleLessThan(value, compareWith);
        }

        public static bool IsEqualTo(this double value, double compareWith)
        {
            return UtilityFunctions.CompareDoubleEqualTo(value, compareWith);
        }
    }

    public static class CatalogStructHelperExtensions
    {
        /// <summary>
        /// Looks up both width and depth on every call and returns only the width;
        /// GetCrossSectionDepth repeats the same lookup for the depth.
        /// </summary>
        public static double GetCrossSectionWidth(this CatalogStructHelper catalogStructureHelper, string referenceStandard, string sectionName)
        {
            double width, depth;
            UtilityFunctions.GetCrossSectionDimensions(referenceStandard, sectionName, out width, out depth);
            return width;
        }

        public static double GetCrossSectionDepth(this CatalogStructHelper catalogStructureHelper, string referenceStandard, string sectionName)
        {
            double width, depth;
            UtilityFunctions.GetCrossSectionDimensions(referenceStandard, sectionName, out width, out depth);
            return depth;
        }
    }

    public static class CrossSectionServicesExtensions
    {
        /// <summary>
        /// Full form: every argument, including the end position-normal arrays and the sweep
        /// orientation, is passed through unchanged.
        /// </summary>
        public static Collection<ISurface> GetProjectedSurfaces(this CrossSectionServices crossSectionServices, SP3DConnection connection, CrossSection crossSection, ICurve projectionPath, int cardinalPoint, bool mirrorOption, double rotationAngle, double[] startPositionNormal, double[] endPositionNormal, SweepOptions sweepOptions, SweepOrientation sweepOrientation)
        {
            return InteropHelper.GetProjectedSurfaces(connection, crossSection, projectionPath, cardinalPoint, mirrorOption, rotationAngle, startPositionNormal, endPositionNormal, sweepOptions, sweepOrientation);
        }

        public static Collection<ISurface> GetProjectedSurfaces(this CrossSectionServices crossSectionServices, SP3DConnection connection, CrossSection crossSection, ICurve projectionPath, int cardinalPoint, bool mirrorOption, double rotationAngle, SweepOptions sweepOptions)
        {
            // With no end arrays, no end planes are given; InteropHelper turns these nulls into
            // empty arrays, and the orientation is fixed to AlongPath.
            double[] startPositionNormal = null;
            double[] endPositionNormal = null;
            return InteropHelper.GetProjectedSurfaces(connection, crossSection, projectionPath, cardinalPoint, mirrorOption, rotationAngle, startPositionNormal, endPositionNormal, sweepOptions, SweepOrientation.AlongPath);
        }

        public static Collection<ISurface> GetProjectedSurfaces(this CrossSectionServices crossSectionServices, SP3DConnection connection, CrossSection crossSection, ICurve projectionPath, int cardinalPoint, bool mirrorOption, double rotationAngle, Position posStart, Vector startNormal, Position posEnd, Vector endNormal, SweepOptions sweepOptions)
        {
            double[] startPositionNormal = null;
            double[] endPositionNormal = null;
            // An end array is built only when both its position and its normal are given; if
            // either is null, the array stays null and that end is left unspecified.
            if (posStart != null && startNormal != null)
            {
                // The layout is position, then normal: a start at (1, 2, 3) with normal (0, 0, 1)
                // gives {1, 2, 3, 0, 0, 1}.
                startPositionNormal = new double[6];
                startPositionNormal[0] = posStart.X;
                startPositionNormal[1] = posStart.Y;
                startPositionNormal[2] = posStart.Z;
                startPositionNormal[3] = startNormal.X;
                startPositionNormal[4] = startNormal.Y;
                startPositionNormal[5] = startNormal.Z;
            }

            if (posEnd != null && endNormal != null)
            {
                endPositionNormal = new double[6];
                endPositionNormal[0] = posEnd.X;
                endPositionNormal[1] = posEnd.Y;
                endPositionNormal[2] = posEnd.Z;
                endPositionNormal[3] = endNormal.X;
                endPositionNormal[4] = endNormal.Y;
                endPositionNormal[5] = endNormal.Z;
            }

            return InteropHelper.GetProjectedSurfaces(connection, crossSection, projectionPath, cardinalPoint, mirrorOption, rotationAngle, startPositionNormal, endPositionNormal, sweepOptions, SweepOrientation.AlongPath);
        }
    }
    #endregion

    #region enums

    /// <summary>
    /// These option enums are shared settings for the skinning and sweep calls. The members after
    /// the first ones are the further names the symbols pass; the geometry service receives them
    /// as they are.
    /// </summary>
    public enum SkinningCornerOptions
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order (AverageCorner 0,
        /// CircularCorner 1), so inserting or reordering members changes the numbers passed on.
        /// </summary>
        AverageCorner,
        CircularCorner,
        CrossSectionPlaneStartPoint, Exact, ExactTransitions, Miter, NormalizedRatio, Round, RoundCornerCCB,
        RoundSmooth, SKINNING_ROUNDED, ShortestDistance, Smooth
    }
    public enum SkinningBreakOptions
    {
        /// <summary>
        /// DoNotBreak, the value InteropHelper passes for every sweep, is 0.
        /// </summary>
        DoNotBreak,
        BreakCrossSection,
        BreakPath,
        BreakPathAndCrossSection,
        FillSquare, FilletBreak, Intersect, Miter, None, SKINNING_SQUARE, Smooth, SplitAtBreaks, createNaturalFaceted
    }
    public enum SkinningCrossSectionStart
    {
        /// <summary>
        /// InteropHelper passes StartAtTraceBeg, value 1, for every sweep.
        /// </summary>
        StartAtTraceAnywhere,
        StartAtTraceBeg,
        Barycenter, ByMacroOfaPoint, Default, FirstPoint, MiddleOfSegment, Round, SKINNING_START_TO_PATH, Start,
        Transformed, TrueRefSystem, Unrounded
    }
    public enum SkinningCrossSectionOrientation
    {
        /// <summary>
        /// TraditionalOrientation is chosen for SweepOrientation.AlongPath, and ZOrientation for
        /// any other orientation.
        /// </summary>
        TraditionalOrientation,
        ZOrientation
    }

    #endregion
}
