/*
 * Builds the 3D shapes of a pipe clamp symbol in two variants, with every size scaled from a clamp
 * diameter and an insulation thickness held in private fields. Each Run method checks the diameter
 * and derives radii and spacings from it. It then revolves a closed outline about the X axis to
 * form the ring body and adds further solids to the Physical aspect: boxes and cylinders in
 * RunPDB437, and cylinders, a revolved knob and two projected wing plates in RunPDB438. Both
 * methods then add insulation solids to the Insulation aspect, shrinking each to a
 * millimetre-scale shape when the thickness is at most 1e-6. RunPDB437 adds three insulation
 * outputs and RunPDB438 adds two.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// Only ClampBody and ClampBodyInsulation are declared through SymbolOutput attributes below.
    /// The other output names the methods add at run time (UpperSup, LowSup, Stem, Handle, Wings_1,
    /// Wings_2, ClampSupportInsulation, BoltInsulation) are not listed on the class.
    /// </summary>
    [VariableOutputs]
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.NonCacheable)]
    public class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Base dimension for the whole symbol: every radius, offset and box corner in both Run
        /// methods is a multiple of this value, so doubling it doubles the whole clamp.
        /// </summary>
        private double parClampDiameter;
        /// <summary>
        /// Added to shape extents to grow the insulation solids. Values at or below 1e-6 count as
        /// no insulation and switch each insulation output to a tiny fixed shape.
        /// </summary>
        private double parInsulationThickness;
        /// <summary>
        /// Physical aspect; its Outputs collection receives the body and all the extra solids built
        /// in the Run methods.
        /// </summary>
        [SymbolOutput("ClampBody", "Clamp Body ")]
        [Aspect("Physical", "Physical", Valnovex.SP3D.Common.Middle.AspectID.Physical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Insulation aspect; its Outputs collection receives the insulation cylinder and boxes
        /// built at the end of each Run method.
        /// </summary>
        [SymbolOutput("ClampBodyInsulation", "Clamp Body Insulation")]
        [Aspect("Insulation", "Insulation", Valnovex.SP3D.Common.Middle.AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Variant with a 0.075·D body radius, a 1.2 outer scale and box-shaped supports. It also
        /// builds two cylinders across Y and adds three insulation outputs.
        /// </summary>
        private void RunPDB437(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            try
            {
                Clamp symbolDefinition = this;
                // The check must come first. With a zero diameter, distBetweenCenters below
                // becomes 0 and gap*0.5/distBetweenCenters is 0/0, giving NaN for halfAngle and
                // for every outline point built from it.
                UtilityFunctions.CheckParameterForZeroValues(symbolDefinition, new string[] { "ClampDiameter" });
                double bodyRadius = 0.075 * parClampDiameter;
                double gapThickness = (1.1 * parClampDiameter - parClampDiameter) / 2;
                double supRadius = bodyRadius;
                // Span of the ring along X: 2.02·r + 2·r = 4.02·r. For D = 0.1, r = 0.0075, so the
                // span is 0.03015.
                double backSideInterval = 2.02 * bodyRadius + supRadius + supRadius;
                double bodyInnerRadius = 0.9 * parClampDiameter / 2;
                double scaleFactor = 1.2;
                // With scaleFactor 1.2 the outer radius is 0.66·D. For D = 0.1 that gives an outer
                // radius of 0.066 and a body thickness of 0.012, against an inner radius of 0.045.
                double bodyOuterRadius = scaleFactor * 1.1 * parClampDiameter / 2;
                double bodyThickness = scaleFactor * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                double gap = 0;
                // Because gap is fixed at 0, distBetweenCenters equals bodyInnerRadius and
                // halfAngle is atan(0) = 0. So every Cos(halfAngle) below is 1 and every
                // Sin(halfAngle) is 0.
                double distBetweenCenters = System.Math.Sqrt(bodyInnerRadius * bodyInnerRadius - gap * 0.5 * (gap * 0.5));
                double halfAngle = System.Math.Atan(gap * 0.5 / distBetweenCenters);
                double angleDevovered = halfAngle * 2;
                double heightFromCenter = bodyRadius * 4 + bodyThickness * 2 + gap;
                double clampLength = System.Math.Cos(halfAngle) * (bodyOuterRadius - bodyInnerRadius) + bodyRadius * 4;
                double boltRadius = bodyRadius;
                double boltSupLength = bodyRadius;
                double stemHeight = bodyRadius * 4;
                // With the angle at 0 this is a full 2π sweep, so the revolved body is a closed
                // ring.
                double boundRevRad = 2.0 * System.Math.PI - angleDevovered;

                Collection<Position> revPositions = new Collection<Position>();
                // Outline in the X/Y plane, where Y is the distance from the revolution axis. It
                // runs as a rectangle from the inner to the outer radius across the full span,
                // then steps inward by supRadius at each end.
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(halfAngle), bodyOuterRadius * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(halfAngle), bodyOuterRadius * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(backSideInterval / 2 - supRadius, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                // The middle stretch sits at D/2, which is farther out than the 0.45·D inner
                // radius. This leaves a recess in the inner face between x = ±(span/2 −
                // supRadius). For D = 0.1 that is ±0.007575, from radius 0.045 out to 0.05.
                revPositions.Add(new Position(backSideInterval / 2 - supRadius, -(parClampDiameter / 2) * System.Math.Cos(halfAngle), parClampDiameter / 2 * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(-backSideInterval / 2 + supRadius, -(parClampDiameter / 2) * System.Math.Cos(halfAngle), parClampDiameter / 2 * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(-backSideInterval / 2 + supRadius, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                // Repeats the first point so the outline is closed before it is revolved.
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));

                LineString3d revLine = Graphics3D.CreateLineString(revPositions);

                // Sweeps the outline about the −X direction through the origin, so the ring's axis
                // lies along X.
                Revolution3d clampBodyRev = Graphics3D.CreateRevolution(revLine, new Vector(-1, 0, 0),
                        new Position((0.0), (0.0), (0.0)),
                        boundRevRad, true);
                this.m_Physical.Outputs.Add("ClampBody", clampBodyRev);

                // Upper support box centred on X over ±0.4·span, ±0.4·D in Y and z from 0.5·D to
                // 0.8·D. For D = 0.1 the corners are (−0.01206, 0.04, 0.05) and (0.01206, −0.04,
                // 0.08).
                Position corner1 = new Position(-0.4 * backSideInterval, 0.4 * parClampDiameter, +0.5 * parClampDiameter);
                Position corner2 = new Position(+0.4 * backSideInterval, -0.4 * parClampDiameter, +0.8 * parClampDiameter);
                Projection3d boxUpperSup = Graphics3D.CreateBox(corner1, corner2);
                this.m_Physical.Outputs.Add("UpperSup", boxUpperSup);

                // The same two Position objects are reset for each later shape. This box mirrors
                // the upper one below the axis, at z from −0.5·D to −0.8·D.
                corner1.Set(-0.4 * backSideInterval, 0.4 * parClampDiameter, -0.5 * parClampDiameter);
                corner2.Set(0.4 * backSideInterval, -0.4 * parClampDiameter, -0.8 * parClampDiameter);
                Projection3d boxLowSup = Graphics3D.CreateBox(corner1, corner2);
                this.m_Physical.Outputs.Add("LowSup", boxLowSup);

                // Cylinder along Y at x = 0, z = 0.65·D, running from y = 0.45·D to y = −0.6·D
                // with radius half the span.
                corner1.Set(0, 0.45 * parClampDiameter, 0.65 * parClampDiameter);
                corner2.Set(0, -0.6 * parClampDiameter, 0.65 * parClampDiameter);
                Projection3d stemHole = Graphics3D.CreateCylinder(corner1, corner2, 0.5 * backSideInterval, true);
                this.m_Physical.Outputs.Add("Stem", stemHole);

                // Mirror of the stem at z = −0.65·D, with its Y range swapped to run from 0.6·D to
                // −0.45·D. The stemHole variable is reused, but it is added under the name Handle.
                corner1.Set(0, 0.6 * parClampDiameter, -0.65 * parClampDiameter);
                corner2.Set(0, -0.45 * parClampDiameter, -0.65 * parClampDiameter);
                stemHole = Graphics3D.CreateCylinder(corner1, corner2, 0.5 * backSideInterval, true);
                this.m_Physical.Outputs.Add("Handle", stemHole);

                //Aspect:Insulation
                //Insulation of Body
                double clampBodyInsulationRadius;
                // For any positive diameter bodyRadius is 0.075·D, which meets the 0.06·D limit,
                // so the first formula applies. For D = 0.1 it gives 0.015 + 0.1386 + 2t.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(bodyRadius, 0.06 * parClampDiameter))
                    clampBodyInsulationRadius = 2.0 * bodyRadius + 2.1 * bodyOuterRadius + 2.0 * parInsulationThickness;
                else
                    clampBodyInsulationRadius = 0.12 * parClampDiameter + 2.1 * bodyOuterRadius + 2.0 * parInsulationThickness;

                // With real insulation, the cylinder runs along X over the span plus the thickness
                // on each side.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1.0E-06))
                {
                    corner1.Set(-backSideInterval / 2 - parInsulationThickness, 0, 0);
                    corner2.Set(backSideInterval / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // Without insulation, the output is still produced but as a cylinder 0.002
                    // long with radius 0.001.
                    corner1.Set(-0.001, 0, 0);
                    corner2.Set(0.001, 0, 0);
                    clampBodyInsulationRadius = 0.001;
                }
                Projection3d ClampBodyInsulation = Graphics3D.CreateCylinder(corner1, corner2, clampBodyInsulationRadius, true);
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", ClampBodyInsulation);

                //Insulation of supports
                corner1.Set(-0.4 * backSideInterval - parInsulationThickness, 0.45 * parClampDiameter + parInsulationThickness, 0.5 * parClampDiameter);
                // Box over ±(0.4·span + t) in X, from 0.45·D + t to −0.6·D − t in Y and from 0.5·D
                // to 0.8·D + t in Z, enclosing the upper support and the stem.
                corner2.Set(0.4 * backSideInterval + parInsulationThickness, -0.6 * parClampDiameter - parInsulationThickness, 0.8 * parClampDiameter + parInsulationThickness);
                // This test overrides the corners just set. At or below 1e-6 the box becomes a
                // 0.002 cube at the origin.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0E-06))
                {
                    corner1.Set(-0.001, -0.001, -0.001);
                    corner2.Set(0.001, 0.001, 0.001);
                }
                Projection3d ClampSupportInsulation = Graphics3D.CreateBox(corner1, corner2);
                this.m_Insulation.Outputs.Add("ClampSupportInsulation", ClampSupportInsulation);

                //Insulation of Bolt
                corner1.Set(-0.4 * backSideInterval - parInsulationThickness, -0.45 * parClampDiameter - parInsulationThickness, -0.5 * parClampDiameter);
                // Mirrors the support insulation below the axis, from z = −0.5·D to −0.8·D − t,
                // with its Y limits swapped to cover the handle cylinder's range.
                corner2.Set(0.4 * backSideInterval + parInsulationThickness, 0.6 * parClampDiameter + parInsulationThickness, -0.8 * parClampDiameter - parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0E-06))
                {
                    corner1.Set(-0.001, -0.001, -0.001);
                    corner2.Set(0.001, 0.001, 0.001);
                }
                Projection3d BoltInsulation = Graphics3D.CreateBox(corner1, corner2);
                this.m_Insulation.Outputs.Add("BoltInsulation", BoltInsulation);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Variant with a 0.085·D body radius and no outer scaling. Its supports are cylinders
        /// along X, joined by a vertical stem that carries a revolved knob and two wing plates. It
        /// adds two insulation outputs.
        /// </summary>
        private void RunPDB438(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            try
            {
                Clamp symbolDefinition = this;
                UtilityFunctions.CheckParameterForZeroValues(symbolDefinition, new string[] { "ClampDiameter" });
                // For D = 0.1 this gives r = 0.0085, a span of 4.02·r = 0.03417 and an outer
                // radius of 0.055.
                double bodyRadius = 0.085 * parClampDiameter;
                double gapThickness = (1.1 * parClampDiameter - parClampDiameter) / 2;
                double supRadius = bodyRadius;
                double backSideInterval = 2.02 * bodyRadius + supRadius + supRadius;
                double bodyInnerRadius = 0.9 * parClampDiameter / 2;
                // With scaleFactor 1.0 the outer radius is 0.55·D, smaller than in RunPDB437.
                double scaleFactor = 1.0;
                double bodyOuterRadius = scaleFactor * 1.1 * parClampDiameter / 2;
                double bodyThickness = scaleFactor * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;

                double gap = 0;
                double distBetweenCenters = System.Math.Sqrt(bodyInnerRadius * bodyInnerRadius - gap * 0.5 * (gap * 0.5));
                double halfAngle = System.Math.Atan(gap * 0.5 / distBetweenCenters);
                double angleDevovered = halfAngle * 2;
                double heightFromCenter = bodyRadius * 4 + bodyThickness * 2 + gap;
                double clampLength = System.Math.Cos(halfAngle) * (bodyOuterRadius - bodyInnerRadius) + bodyRadius * 4;
                double boltRadius = bodyRadius;
                double boltSupLength = bodyRadius;
                double stemHeight = bodyRadius * 4;
                double boundRevRad = 2.0 * System.Math.PI - angleDevovered;

                Collection<Position> revPositions = new Collection<Position>();
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(halfAngle), bodyOuterRadius * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(halfAngle), bodyOuterRadius * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(backSideInterval / 2 - supRadius, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(backSideInterval / 2 - supRadius, -(parClampDiameter / 2) * System.Math.Cos(halfAngle), parClampDiameter / 2 * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(-backSideInterval / 2 + supRadius, -(parClampDiameter / 2) * System.Math.Cos(halfAngle), parClampDiameter / 2 * System.Math.Sin(halfAngle)));
                revPositions.Add(new Position(-backSideInterval / 2 + supRadius, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                revPositions.Add(new Position(-backSideInterval / 2, -(bodyInnerRadius) * System.Math.Cos(halfAngle), gap / 2));
                LineString3d revLine = Graphics3D.CreateLineString(revPositions);

                /////////////////////////////////////////////////////////////////////////////
                //Body
                /////////////////////////////////////////////////////////////////////////////
                Revolution3d clampBodyRev = Graphics3D.CreateRevolution(revLine, new Vector(-1, 0, 0),
                    new Position((0.0), (0.0), (0.0)),
                    boundRevRad, true);
                this.m_Physical.Outputs.Add("ClampBody", clampBodyRev);

                /////////////////////////////////////////////////////////////////////////////
                //Upper Sup
                /////////////////////////////////////////////////////////////////////////////

                Position corner1 = new Position(-backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180), bodyOuterRadius * System.Math.Sin(20 * Math.PI / 180));
                Position corner2 = new Position(backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180), bodyOuterRadius * System.Math.Sin(20 * Math.PI / 180));

                // Supports are placed at 20° above and below the Y axis on the outer radius, then
                // moved a further supInnerRadius outward in −Y. For D = 0.1 the centre line is at
                // y ≈ −0.0518 − 0.0064 = −0.0581, z ≈ ±0.0188.
                double supInnerRadius = 0.75 * supRadius;
                double supOuterRadius = 1.5 * supRadius;
                corner1.Set(-backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    bodyOuterRadius * System.Math.Sin(20 * Math.PI / 180));

                corner2.Set(backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    bodyOuterRadius * System.Math.Sin(20 * Math.PI / 180));

                // Support cylinder spanning the full ring width along X with radius 1.5·supRadius,
                // 0.01275 for D = 0.1.
                Projection3d boxUpSup = Graphics3D.CreateCylinder(corner1, corner2, supOuterRadius, true);
                this.m_Physical.Outputs.Add("UpperSup", boxUpSup);

                /////////////////////////////////////////////////////////////////////////////
                //Low Sup
                /////////////////////////////////////////////////////////////////////////////

                corner1.Set(-backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                -(bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180));

                corner2.Set(backSideInterval / 2, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    -(bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180));

                // Same cylinder as the upper support, at the mirrored negative Z.
                Projection3d boxLowSup = Graphics3D.CreateCylinder(corner1, corner2, supOuterRadius, true);
                this.m_Physical.Outputs.Add("LowSup", boxLowSup);

                /////////////////////////////////////////////////////////////////////////////
                //Stem
                /////////////////////////////////////////////////////////////////////////////

                double stemRad = 0.75 * bodyRadius;
                // Vertical cylinder at x = 0 joining the two support centre lines. It runs from
                // the lower support's z up to 4.2·r above the upper one; for D = 0.1 that is z
                // from −0.0188 to about 0.0545.
                corner1.Set(0, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                 -(bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180));

                corner2.Set(0, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 4.2 * bodyRadius);

                Projection3d stem = Graphics3D.CreateCylinder(corner1, corner2, stemRad, true);
                this.m_Physical.Outputs.Add("Stem", stem);

                /////////////////////////////////////////////////////////////////////////////
                //Handle
                /////////////////////////////////////////////////////////////////////////////

                double handleRad = 0.3 * bodyRadius;
                // Knob outline in the X/Z plane on the support centre line. X steps through 0,
                // −0.7r, −0.7r, −1.0r, −0.5r, −0.5r, 0 while z rises by 1.5r, 1.0r and 0.5r from
                // the upper support height.
                double handleFilletRad = 0.5 * bodyRadius;
                double handleWidth = 0.7 * bodyRadius;

                // The outline starts and ends at x = 0, on the revolution axis, so a full turn
                // about Z gives a solid knob rather than a tube.
                Collection<Position> pos = new Collection<Position>();
                pos.Add(new Position(0, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180)));
                pos.Add(new Position(-handleWidth, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180)));
                pos.Add(new Position(-handleWidth, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius));
                pos.Add(new Position(-handleWidth - (handleRad), -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius));
                pos.Add(new Position((-handleWidth - (handleRad) + handleFilletRad), -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius + 1.0 * bodyRadius));
                pos.Add(new Position((-handleWidth - (handleRad) + handleFilletRad), -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius + 1.0 * bodyRadius + 0.5 * bodyRadius));
                pos.Add(new Position(0, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius + 1.0 * bodyRadius + 0.5 * bodyRadius));

                LineString3d line = Graphics3D.CreateLineString(pos);
                Vector axis = new Vector(0, 0, 1);

                // Revolves 2π about +Z through the outline's top point. That axis is the line x =
                // 0 at the stem's y, so each outline x value becomes a radius.
                Revolution3d handle = Graphics3D.CreateRevolution(line, axis, new Position(0, -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius,
                    (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 1.5 * bodyRadius + 1.0 * bodyRadius + 0.5 * bodyRadius), 2.0 * System.Math.PI, true);

                this.m_Physical.Outputs.Add("Handle", handle);

                /////////////////////////////////////////////////////////////////////////////
                //Wings
                /////////////////////////////////////////////////////////////////////////////

                double wingOffset = 0.3 * bodyRadius;
                double wingLength = 1.5 * bodyRadius;
                // Wings sit one third of supInnerRadius less far out in −Y than the stem centre
                // line, and span z from 2.5r to 3.0r above the upper support height.
                double wingY = -(bodyOuterRadius) * System.Math.Cos(20 * Math.PI / 180) - supInnerRadius * 2.0 / 3;
                double wingBottom = (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 2.5 * bodyRadius;
                double wingTop = (bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) + 3.0 * bodyRadius;

                Collection<ICurve> curveElems = new Collection<ICurve>();

                // First edge: a vertical segment at x = wingOffset from wingBottom to wingTop.
                Line3d line3d = Graphics3D.CreateLine(new Position(wingOffset, wingY, wingBottom),
                    new Position(wingOffset, wingY, wingTop));

                curveElems.Add(line3d);

                // Second edge leans 30° from vertical. For D = 0.1 it ends near (0.0089, 0.0554)
                // from a start at (0.00255, 0.0443).
                line3d = Graphics3D.CreateLine(new Position(wingOffset, wingY, wingTop),
                    new Position(wingOffset + wingLength * System.Math.Sin(30 * Math.PI / 180), wingY,
                    wingTop + wingLength * System.Math.Cos(30 * Math.PI / 180)));

                curveElems.Add(line3d);

                // Arc through three points. It starts at the end of the leaning edge, passes 0.25r
                // right and 0.25r down from it, and ends 45° out from the bottom point along
                // wingLength.
                Arc3d arcelem3d = Graphics3D.CreateArc(new Position(wingOffset + wingLength * System.Math.Sin(30 * Math.PI / 180), wingY,
                    wingTop + wingLength * System.Math.Cos(30 * Math.PI / 180)),
                    new Position(wingOffset + 0.25 * bodyRadius + wingLength * System.Math.Sin(30 * Math.PI / 180), wingY,
                    wingTop + wingLength * System.Math.Cos(30 * Math.PI / 180) - 0.25 * bodyRadius),
                    new Position(wingOffset + wingLength * System.Math.Sin(45 * Math.PI / 180), wingY,
                    wingBottom + wingLength * System.Math.Cos(45 * Math.PI / 180)));

                curveElems.Add(arcelem3d);

                line3d = Graphics3D.CreateLine(new Position(wingOffset + wingLength * System.Math.Sin(45 * Math.PI / 180), wingY,
                    wingBottom + wingLength * System.Math.Cos(45 * Math.PI / 180)),
                    new Position(wingOffset, wingY, wingBottom));
                curveElems.Add(line3d);

                // The four curves join end to end, and the last line returns to the first point,
                // so the string is closed.
                ComplexString3d AuxWing = Graphics3D.CreateComplexString(curveElems);

                //Wings
                Projection3d wings = Graphics3D.CreateProjection(AuxWing, new Vector(0, -1, 0), 0.5 * bodyRadius, true);
                this.m_Physical.Outputs.Add("Wings_1", wings);

                // A second identical projection is built rather than reusing the first, so Wings_1
                // keeps its own position.
                wings = Graphics3D.CreateProjection(AuxWing, new Vector(0, -1, 0), 0.5 * bodyRadius, true);
                Matrix4X4 transform = new Matrix4X4();
                // Setting the first diagonal entry to −1 negates X if the rest of the matrix is
                // identity. That would mirror this copy onto the other side of the x = 0 plane
                // from Wings_1.
                transform.SetIndexValue(0, -1.00);
                wings.Transform(transform);
                this.m_Physical.Outputs.Add("Wings_2", wings);

                //Insulation of Body

                /////////////////////////////////////////////////////////////////////////////
                //Aspect:Insulation
                /////////////////////////////////////////////////////////////////////////////
                double clampBodyInsulationRadius;
                // For positive D, 0.085·D is above 0.06·D, so the first formula applies. For D =
                // 0.1 it gives 0.017 + 0.1155 + 2t.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(bodyRadius, 0.06 * parClampDiameter))
                    clampBodyInsulationRadius = 2.0 * bodyRadius + 2.1 * bodyOuterRadius + 2.0 * parInsulationThickness;
                else
                    clampBodyInsulationRadius = 0.12 * parClampDiameter + 2.1 * bodyOuterRadius + 2.0 * parInsulationThickness;

                // Same switch as in RunPDB437: an X-axis cylinder over the span plus thickness, or
                // a 0.002-long cylinder of radius 0.001 when the thickness is at most 1e-6.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1.0E-06))
                {
                    corner1.Set(-backSideInterval / 2 - parInsulationThickness, 0, 0);
                    corner2.Set(backSideInterval / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    corner1.Set(-0.001, 0, 0);
                    corner2.Set(0.001, 0, 0);
                    clampBodyInsulationRadius = 0.001;
                }
                Projection3d ClampBodyInsulation = Graphics3D.CreateCylinder(corner1, corner2, clampBodyInsulationRadius, true);
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", ClampBodyInsulation);

                //Insulation of supports
                corner1.Set(-backSideInterval / 2 - parInsulationThickness, -0.3 * parClampDiameter, -(bodyOuterRadius) * System.Math.Sin(20 * Math.PI / 180) - parInsulationThickness);
                // Single box around the supports, stem and knob. Y runs from −0.3·D to −(D/2 + 4r
                // + t + 0.1·D), and Z from the lower support height − t to 7.5r + bodyThickness
                // above it, plus t. For D = 0.1 and t = 0, Y ends at −0.094 and Z spans −0.0188 to
                // 0.0550.
                corner2.Set(backSideInterval / 2 + parInsulationThickness, -parClampDiameter / 2 - (bodyRadius * 4.0 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2),
                    -System.Math.Sin(20 * Math.PI / 180) * bodyOuterRadius + bodyThickness + gap + 7.5 * bodyRadius + parInsulationThickness);

                // At or below 1e-6, the corners just computed are replaced by a 0.002 cube at the
                // origin.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0E-06))
                {
                    corner1.Set(-0.001, -0.001, -0.001);
                    corner2.Set(0.001, 0.001, 0.001);
                }
                Projection3d ClampSupportInsulation = Graphics3D.CreateBox(corner1, corner2);
                this.m_Insulation.Outputs.Add("ClampSupportInsulation", ClampSupportInsulation);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }


    }

}
