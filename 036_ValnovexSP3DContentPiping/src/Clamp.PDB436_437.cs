/*
 * Builds the 3D graphics of a pipe clamp in two variants, sizing every part from parClampDiameter
 * and parInsulationThickness. Each routine derives its proportions first and revolves a closed
 * cross-section about the X axis to form the ring body. It then adds plates, a stem and a handle
 * to m_Physical.Outputs and insulation solids to m_Insulation.Outputs under fixed names. RunPDB436
 * opens the ring by a gap of heightOfJoin and adds a hinge and a shaped handle, while RunPDB437
 * closes the ring and uses plain boxes and cylinders. When the insulation thickness is at most
 * 1.0e-6, the insulation outputs are still added, as millimetre-scale solids at the origin.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// This symbol represents a pipe clamp.
    /// </summary>
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds a split clamp with a ring revolved about X that leaves a gap on its -Y side. Two
        /// flat plates sit on either side of that gap, a hinge cylinder lies on the +Y side, and a
        /// stem and flat handle pass through the plates. Every size is a multiple of
        /// parClampDiameter except heightOfJoin's 0.004 floor and the insulation offsets.
        /// </summary>
        private void RunPDB436(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            // The zero-value check on ClampDiameter runs before any size is derived, because every
            // dimension below is a multiple of it.
            try
            {
                // Inputs
                Clamp ps = this;
                // Check for zero values on inputs
                UtilityFunctions.CheckParameterForZeroValues(
                    ps,
                    "ClampDiameter");

                double width; //The width of the flat upper surface of the clamp body
                double W; //Distance that extends out from the two sides of the pipe (except the joints) to the clamp.
                double bodyThickness;//the thickness of the clamp body
                double r_outernal; //the radius of the outer hollow cylinder
                double r_innerbolt;//the radius of the inner solid cylinder
                double joinlength;//Width of joint that connects clamp body with pipe
                double heightOfJoin;//height of joint that connects clamp body with pipe
                double displacement;//the relative displacement between the two circles of inner and outer pipes
                double beta;// the angle between the vertical line AO and Line OB, where A, O, B are three points. 
                double sumAngle;// twice of beta
                double hingejointlength;//the length of the hinge join cylinder axis
                double closedlength;//the distance between the two edges of flat upper surface of the clamp body when it is closed
                double ar_4by5C_1 = 2 * Math.PI;//angle of the outer circle
                Collection<Position> numPoints1; //Points to build the clamp body
                Position posStart; //A Position representing the start point of an inndividual object
                Position posEnd; //A Position representing the end point of an individual object
                Collection<ICurve> cs;//Curves to build the handle of the clamp.

                // With D = parClampDiameter: width = 0.22D, joinlength = 4.02*width = 0.8844D,
                // r_outernal = 0.45D, r_innerbolt = 0.605D and bodyThickness = 1.1*0.1D = 0.11D.
                // For D = 0.1 that gives width 0.022, joinlength 0.08844 and a ring from radius
                // 0.045 to 0.0605.
                width = parClampDiameter*0.22;
                W = width;
                joinlength = width*2.02+W+W;
                r_outernal = parClampDiameter/2*0.9;
                r_innerbolt = parClampDiameter/2*1.21;
                bodyThickness = 1.1 * (parClampDiameter * 1.1 - parClampDiameter * 0.9) / 2;
                heightOfJoin = parClampDiameter*0.01*2;
                // heightOfJoin is 2% of the diameter but never below 0.004. For D = 0.1 the raw
                // 0.002 is raised to 0.004, while D = 0.3 keeps 0.006.
                if(heightOfJoin<0.004)
                {
                    heightOfJoin = 0.004;
                }
                // displacement is the leg of a right triangle with hypotenuse r_outernal and
                // opposite side heightOfJoin/2, so beta equals asin(heightOfJoin/2 / r_outernal)
                // and r_outernal*sin(beta) is exactly heightOfJoin/2. For D = 0.1, beta is about
                // 0.0445 rad. If heightOfJoin/2 exceeds r_outernal, the square-root argument is
                // negative and Math.Sqrt returns NaN.
                displacement = Math.Sqrt(r_outernal*r_outernal-heightOfJoin*0.5*(heightOfJoin*0.5));
                beta = Math.Atan(heightOfJoin*0.5/displacement);
                sumAngle = beta * 2;
                // The stem starts at z = -heightOfJoin/2 - bodyThickness, the bottom face of
                // LowSup, so with this length it ends at heightOfJoin/2 + bodyThickness + 4*width,
                // which is 4*width above the top of UpperSup.
                hingejointlength = width * 4 + bodyThickness * 2 + heightOfJoin;
                // closedlength is how far the plates reach along -Y: the radial ring thickness
                // projected by cos(beta), plus 4*width. For D = 0.1 it is about 0.99901*0.0155 +
                // 0.088, or 0.1035.
                closedlength = Math.Cos(beta)*(r_innerbolt-r_outernal)+width*4;
                // Sweeping 2*pi minus twice beta leaves an angular gap whose chord at r_outernal
                // is 2*r_outernal*sin(beta) = heightOfJoin, matching the spacing between the inner
                // faces of UpperSup and LowSup.
                ar_4by5C_1 = (Math.PI * 2) - sumAngle;
                numPoints1 = new Collection<Position>();
                // Each profile point lies on the ray at angle beta in the YZ plane, so this first
                // point sits on r_outernal at z = heightOfJoin/2. The outline reaches r_innerbolt
                // over the full joinlength, but its middle joinlength - 2*W (2.02*width) rests at
                // parClampDiameter/2, so only the two end strips of width W reach in to
                // r_outernal.
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(-joinlength / 2, -r_innerbolt * Math.Cos(beta), r_innerbolt * Math.Sin(beta)));
                numPoints1.Add(new Position(+joinlength / 2, -r_innerbolt * Math.Cos(beta), r_innerbolt * Math.Sin(beta)));
                numPoints1.Add(new Position(+joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2 - W, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2 - W, -parClampDiameter / 2 * Math.Cos(beta), parClampDiameter / 2 * Math.Sin(beta)));
                numPoints1.Add(new Position(-joinlength / 2 + W, -parClampDiameter / 2 * Math.Cos(beta), parClampDiameter / 2 * Math.Sin(beta)));
                numPoints1.Add(new Position(-joinlength / 2 + W, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                // The last point repeats the first, so the line string is closed before it is
                // revolved about the X axis through the origin into the ring body.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(numPoints1), new Vector(-1, 0, 0), new Position(0, 0, 0), ar_4by5C_1, true));

                numPoints1.Clear();
                // A rectangle in the plane y = -r_outernal*cos(beta), spanning joinlength in X and
                // rising bodyThickness above z = heightOfJoin/2, is extruded along -Y by
                // closedlength to form the upper plate beside the gap.
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2 + bodyThickness));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2 + bodyThickness));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(numPoints1), new Vector(0, -1, 0), closedlength, true));

                numPoints1.Clear();
                // This mirrors UpperSup below z = -heightOfJoin/2, so the two plates face each
                // other across a spacing of heightOfJoin.
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), -heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2, -r_outernal * Math.Cos(beta), -heightOfJoin / 2));
                numPoints1.Add(new Position(+joinlength / 2, -r_outernal * Math.Cos(beta), -heightOfJoin / 2 - bodyThickness));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), -heightOfJoin / 2 - bodyThickness));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), -heightOfJoin / 2));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(numPoints1), new Vector(0, -1, 0), closedlength, true));

                //Hinge Joint:
                posStart = new Position(-joinlength / 2, r_innerbolt, 0);
                // The hinge runs along X for the full joinlength at y = +r_innerbolt, on the outer
                // surface of the ring opposite the gap.
                posEnd = new Position(+joinlength / 2, r_innerbolt, 0);
                m_Physical.Outputs.Add("Hinge_1", Graphics3D.CreateCylinder(posStart, posEnd, 2 * width, true));

                //Stem(Water Stop Joint):
                posStart.Set(0, -r_innerbolt * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5, -Math.Sin(beta) * (r_outernal) - bodyThickness);
                // The stem stands at x = 0 and y = -r_innerbolt*cos(beta) - (closedlength -
                // bodyThickness)/2, which is about -0.1066 for D = 0.1. Because
                // sin(beta)*r_outernal equals heightOfJoin/2, its start is the bottom face of
                // LowSup.
                posEnd.Set(posStart.X, posStart.Y, posStart.Z + hingejointlength);

                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(posStart, posEnd, 1.5 * width, true));
                //Handle:
                cs = new Collection<ICurve>();

                // The handle outline lies in the plane x = -width and is symmetric about the
                // stem's Y position yc. Its base level zb = -heightOfJoin/2 + bodyThickness +
                // heightOfJoin = heightOfJoin/2 + bodyThickness is the top face of UpperSup. This
                // first line rises at yc + 1.5*width from 0.1*width below zb, so the handle
                // overlaps the plate, up to zb + 3.6*width.
                Line3d line_1 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin - 0.1 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 3.6 * width));
                cs.Add(line_1);

                // The arc's three points carry the outline outward from 1.5*width to 3*width off
                // the stem axis, passing through yc + 2*width at zb + 4.5*width and ending at zb +
                // 5*width.
                Arc3d arc_1 = Graphics3D.CreateArc(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 3.6 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 2 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 4.5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 5 * width));
                cs.Add(arc_1);

                Line3d line_2 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 7.5 * width));
                cs.Add(line_2);

                // The top edge at zb + 7.5*width spans 6*width, from yc + 3*width to yc - 3*width.
                // line_4, arc_2 and line_5 then mirror the right side back down.
                Line3d line_3 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 7.5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 7.5 * width));
                cs.Add(line_3);

                Line3d line_4 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 7.5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 5 * width));
                cs.Add(line_4);

                Arc3d arc_2 = Graphics3D.CreateArc(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 3 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 2 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 4.5 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 3.6 * width));
                cs.Add(arc_2);

                Line3d line_5 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin + 3.6 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin - 0.1 * width));
                cs.Add(line_5);

                // line_6 returns to line_1's start, so consecutive curves share end points and the
                // complex string is closed.
                Line3d line_6 = Graphics3D.CreateLine(new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 - 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin - 0.1 * width),
                    new Position(-width, -(r_innerbolt) * Math.Cos(beta) - (closedlength - bodyThickness) * 0.5 + 1.5 * width, -Math.Sin(beta) * (r_outernal) + bodyThickness + heightOfJoin - 0.1 * width));
                cs.Add(line_6);

                // Extruding along +X by 2*width from x = -width centres the handle on the stem at
                // x = 0.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(cs), new Vector(1, 0, 0), 2 * width, true));
                //Insulation
                double insulationDiameter = (Math.Max(width, 0.06 * parClampDiameter) * 2 + r_innerbolt * 2.1 + parInsulationThickness * 2);
                //Clamp Body Insulation(same size as clamp)
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1.0e-6))
                {
                    // With insulation, the body cylinder runs along X past each end of joinlength
                    // by the thickness. Its diameter used Math.Max(width, 0.06*parClampDiameter),
                    // which is width for positive diameters, so for D = 0.1 and thickness 0.025 it
                    // is 0.044 + 0.12705 + 0.05 = 0.22105.
                    posStart.Set(-joinlength / 2 - parInsulationThickness, 0, 0);
                    posEnd.Set(+joinlength / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // At or below 1.0e-6 of thickness the output is still added, as a 2 mm long
                    // cylinder at the origin, so ClampBodyInsulation exists either way.
                    posStart.Set(-0.001, 0, 0);
                    posEnd.Set(0.001, 0, 0);
                    // This overrides the diameter computed above, so the placeholder stays 1 mm no
                    // matter how large the diameter is.
                    insulationDiameter = 0.001;
                }
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(posStart, posEnd, insulationDiameter, true));

                //Clamp Support Insulation
                posStart.Set(-joinlength / 2 - parInsulationThickness, -0.3 * parClampDiameter,
                        -r_innerbolt * Math.Sin(0.3490658503988659) - parInsulationThickness);
                // (parClampDiameter*1.1 - parClampDiameter*0.9)/2 is 0.1*parClampDiameter, so the
                // box reaches from y = -0.3*parClampDiameter to -0.6*parClampDiameter - 4*width -
                // thickness. Both Z bounds share the r_innerbolt*sin term, so the box height is
                // bodyThickness + heightOfJoin + 7.5*width + 2*thickness.
                posEnd.Set(+joinlength / 2 + parInsulationThickness,
                    -parClampDiameter / 2 - (width * 4 + parInsulationThickness + (parClampDiameter * 1.1 - parClampDiameter * 0.9) / 2), -Math.Sin(0.3490658503988659) * (r_innerbolt)
                     + bodyThickness + heightOfJoin + 7.5 * width + parInsulationThickness);

                // The box is computed first and then replaced by a 2 mm cube at the origin when
                // the thickness is at most 1.0e-6, which keeps the output name present.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0e-6))
                {
                    posStart.Set(-.001, -.001, -.001);
                    posEnd.Set(.001, .001, .001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(posStart, posEnd));
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a closed-ring variant. Because heightOfJoin is fixed at 0, beta is 0 and the
        /// revolution is a full 2*pi, so there is no gap. The plates, stem and handle are boxes and
        /// cylinders placed at fixed fractions of parClampDiameter.
        /// </summary>
        private void RunPDB437(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            try
            {

                // Inputs
                Clamp ps = this;
                // Check for zero values on inputs
                UtilityFunctions.CheckParameterForZeroValues(
                    ps,
                    "ClampDiameter");

                double width;//The width of the flat upper surface of the clamp body
                double W;//Distance that extends out from the two sides of the pipe (except the joints) to the clamp.
                double r_outernal; //the radius of the outer hollow cylinder
                double r_innerbolt;//the radius of the inner solid cylinder
                double heightOfJoin;//height of joint that connects clamp body with pipe
                double displacement;//the relative displacement between the two circles of inner and outer pipes
                double beta;// the angle between the vertical line AO and Line OB, where A, O, B are three points. 
                double sumAngle;// twice of beta
                double joinlength;//Width of joint that connects clamp body with pipe
                double ar_4by5C_1 = Math.PI * 2;//angle of the outer circle
                double insulationDiameter;
                Collection<Position> numPoints1; //Points to build the clamp body
                Position posStart; //A Position representing the start point of an inndividual object
                Position posEnd; //A Position representing the end point of an individual object

                // With D = parClampDiameter: width = 0.075D, joinlength = 4.02*width = 0.3015D,
                // r_outernal = 0.45D and r_innerbolt = 0.66D. For D = 0.2 that is width 0.015,
                // joinlength 0.0603 and a ring from 0.09 to 0.132.
                width = parClampDiameter* 0.075;
                W = width;
                joinlength = width * 2.02 + W + W;
                r_outernal = parClampDiameter / 2 * 0.9;
                r_innerbolt = parClampDiameter / 2 * 1.2 * 1.1;
                // With heightOfJoin = 0, displacement equals r_outernal, beta is atan(0) = 0 and
                // sumAngle is 0, so ar_4by5C_1 stays 2*pi. The same formulas as RunPDB436 still
                // apply, and cos(beta) = 1 with sin(beta) = 0 puts every profile point on z = 0.
                heightOfJoin = 0;
                displacement = Math.Sqrt(r_outernal*r_outernal - heightOfJoin*0.5*(heightOfJoin*0.5));
                beta = Math.Atan(heightOfJoin*0.5/displacement);
                sumAngle = beta * 2;
                ar_4by5C_1 = (Math.PI * 2) - sumAngle;

                numPoints1 = new Collection<Position>();
                // The outline has the same shape as RunPDB436's cross-section: a ring from
                // r_outernal to r_innerbolt over joinlength, with the middle 2.02*width resting at
                // parClampDiameter/2.
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(-joinlength / 2, -r_innerbolt * Math.Cos(beta), r_innerbolt * Math.Sin(beta)));
                numPoints1.Add(new Position(joinlength / 2, -r_innerbolt * Math.Cos(beta), r_innerbolt * Math.Sin(beta)));
                numPoints1.Add(new Position(joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(joinlength / 2 - W, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(joinlength / 2 - W, -parClampDiameter / 2 * Math.Cos(beta), parClampDiameter / 2 * Math.Sin(beta)));
                numPoints1.Add(new Position(-joinlength / 2 + W, -parClampDiameter / 2 * Math.Cos(beta), parClampDiameter / 2 * Math.Sin(beta)));
                numPoints1.Add(new Position(-joinlength / 2 + W, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                numPoints1.Add(new Position(-joinlength / 2, -r_outernal * Math.Cos(beta), heightOfJoin / 2));
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(numPoints1), new Vector(-1, 0, 0), new Position(0, 0, 0), ar_4by5C_1, true));

                // UpperSup is a box 0.8*joinlength long in X and 0.8*parClampDiameter in Y, from z
                // = 0.5*parClampDiameter to 0.8*parClampDiameter. LowSup mirrors it below z = 0.
                posStart = new Position(-0.4 * joinlength, 0.4 * parClampDiameter, 0.5 * parClampDiameter);
                posEnd = new Position(0.4 * joinlength, -0.4 * parClampDiameter, 0.8 * parClampDiameter);
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateBox(posStart, posEnd));

                posStart.Set(-0.4 * joinlength, 0.4 * parClampDiameter, -0.5 * parClampDiameter);
                posEnd.Set(0.4 * joinlength, -0.4 * parClampDiameter, -0.8 * parClampDiameter);
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateBox(posStart, posEnd));

                // Stem and Handle are cylinders parallel to Y through the mid-thickness of the two
                // boxes (z = ±0.65*parClampDiameter), each 1.05*parClampDiameter long and sized
                // joinlength/2. Their Y ranges are mirrored: the stem reaches further toward -Y
                // and the handle further toward +Y.
                posStart.Set(0, 0.45 * parClampDiameter, 0.65 * parClampDiameter);
                posEnd.Set(0, -0.6 * parClampDiameter, 0.65 * parClampDiameter);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(posStart, posEnd, joinlength * 0.5, true));

                posStart.Set(0, 0.6 * parClampDiameter, -0.65 * parClampDiameter);
                posEnd.Set(0, -0.45 * parClampDiameter, -0.65 * parClampDiameter);
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(posStart, posEnd, joinlength * 0.5, true));

                // The branch below picks the larger of 0.12*parClampDiameter and 2*width, as
                // Math.Max does in RunPDB436. width = 0.075D passes the test for positive D, so
                // for D = 0.2 and thickness 0.025 the value is 0.03 + 0.2772 + 0.05 = 0.3572.
                insulationDiameter = 0.12 * parClampDiameter + 2.1 * r_innerbolt + parInsulationThickness * 2;
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(width, 0.06 * parClampDiameter))
                {
                    insulationDiameter = width * 2 + 2.1 * r_innerbolt + parInsulationThickness * 2;
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1.0e-6))
                {
                    posStart.Set(-joinlength / 2 - parInsulationThickness, 0, 0);
                    posEnd.Set(joinlength / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    posStart.Set(-0.001, 0, 0);
                    posEnd.Set(0.001, 0, 0);
                    // Without insulation, a 1 mm cylinder still adds the ClampBodyInsulation
                    // output, replacing the diameter computed above.
                    insulationDiameter = 0.001;
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(posStart, posEnd, insulationDiameter, true));

                // This box wraps UpperSup and the stem's Y span from 0.45D to -0.6D. It is grown
                // by the thickness in X, in Y and on the outer Z face, while its inner face stays
                // at z = 0.5*parClampDiameter.
                posStart.Set(-0.4 * joinlength - parInsulationThickness, 0.45 * parClampDiameter + parInsulationThickness, 0.5 * parClampDiameter);
                posEnd.Set(0.4 * joinlength + parInsulationThickness, -0.6 * parClampDiameter - parInsulationThickness, 0.8 * parClampDiameter + parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0e-6))
                {
                    posStart.Set(-.001, -.001, -.001);
                    posEnd.Set(.001, .001, .001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(posStart, posEnd));


                // BoltInsulation wraps LowSup and the handle's Y span from -0.45D to 0.6D in the
                // same way. The thickness is added below z = -0.8*parClampDiameter, and the inner
                // face is left at -0.5*parClampDiameter.
                posStart.Set(-0.4 * joinlength - parInsulationThickness, -0.45 * parClampDiameter - parInsulationThickness, -0.5 * parClampDiameter);
                posEnd.Set(0.4 * joinlength + parInsulationThickness, 0.6 * parClampDiameter + parInsulationThickness, -0.8 * parClampDiameter - parInsulationThickness);
                // As with the other insulation outputs, a 2 mm cube at the origin is used instead
                // when the thickness is at most 1.0e-6.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1.0e-6))
                {
                    posStart.Set(-.001, -.001, -.001);
                    posEnd.Set(.001, .001, .001);
                }
                m_Insulation.Outputs.Add("BoltInsulation", Graphics3D.CreateBox(posStart, posEnd));

            } catch (Exception e)
            {
                throw e;
            }
        }
    }
}
