/*
 * Builds the 3D geometry for two clamp variants, adding named solids to m_Physical and
 * m_Insulation. Each method follows the same order: zero-check ClampDiameter, derive a hole
 * diameter from it, divide parClampDiameter by 1.1 in place, compute the derived sizes, build the
 * ring body, supports, stem and handle, then build an insulation cylinder and box. Because
 * parClampDiameter is overwritten, every later line in the method sees the reduced value,
 * including the insulation section. Almost every size is a multiple of dHoleDiameter or of the
 * reduced diameter, so one input drives the whole shape.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class Clamp : CustomSymbolDefinition
    {
        #region Custom Coded Section
        /// <summary>
        /// Builds a closed ring clamp sized from ClampDiameter alone, with round supports, a
        /// vertical stem, a turned handle and two mirrored wings, then its insulation cylinder and
        /// box.
        /// </summary>
        private void RunPDB439(SP3DConnection connection)
        {
            try
            {
                // The array lists the parameters the zero check inspects; only ClampDiameter is
                // listed.
                string[] strValues = new string[1];
                strValues[0] = "ClampDiameter";

                UtilityFunctions.CheckParameterForZeroValues(this, strValues);
                // basic dimensions
                double dHoleDiameter = 0;    // hole diameter
                // dHoleDiameter comes from the input diameter before the rescale below (input 0.11
                // gives 0.0033). The rescale then turns 0.11 into 0.1, so 1.1 * parClampDiameter /
                // 2 later equals half the input diameter again.
                dHoleDiameter = (0.030 * parClampDiameter); // calculation of hole diameter
                                                            /// to obtain OD of the clamp
                parClampDiameter = parClampDiameter / 1.1;
                double dTemp = (1.1 * parClampDiameter - parClampDiameter) / 2;

                double dCylinderClampWidth = dHoleDiameter;  // default, clamp width
                // Two end bands of width dCylinderClampWidth plus a 2.02h middle give 4.02h, which
                // is 0.013266 for input 0.11.
                double dClampLength = 2.02 * dHoleDiameter + dCylinderClampWidth + dCylinderClampWidth;
                /// bolt radius
                double dBoltRadius = (0.9 * parClampDiameter) / 2;
                double dFactor = 1;
                // With dFactor 1 the outer radius is half the input diameter (0.055), while
                // dBoltRadius is 0.45 of the reduced diameter (0.045).
                double dOuterRadius = dFactor * 1.1 * parClampDiameter / 2;
                // The ring's radial thickness is 0.1 of the reduced diameter, 0.01 in the example.
                double dClampThickness = dFactor * ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2;
                double dGap = 0;
                // With dGap at 0, d3 equals dBoltRadius and the angle is 0. The sweep below is
                // therefore a full 2π, and every profile point has z = 0.
                double d3 = Math.Sqrt(dBoltRadius * dBoltRadius - dGap * 0.5 * (dGap * 0.5)); // cathetus of triangle of clamp
                double dTanAngle = Math.Atan(dGap * 0.5 / d3);
                double dAngle2 = dTanAngle * 2;
                // dSpan sets how far the stem runs above the upper support: 4h plus twice the
                // thickness, 0.0132 + 0.02 = 0.0332 in the example.
                double dSpan = dHoleDiameter * 4 + dClampThickness * 2 + dGap;
                double dStickUpHeight = Math.Cos(dTanAngle) * (dOuterRadius - dBoltRadius) + (dHoleDiameter * 4);
                double physicalHandleRadius = (dHoleDiameter);
                double stemRadius = dHoleDiameter;
                double stemLength = dHoleDiameter * 4;
                // The revolution sweeps 2π minus the angle taken by the gap. Here that angle is 0,
                // so the sweep is a full turn.
                double desfasamiento = Math.PI * 2 - (dAngle2);

                //--------------------------------------------------------------
                // Construct the Physical Aspect outputs for a given action type
                //--------------------------------------------------------------

                Collection<Position> position = new Collection<Position>();
                // The nine points trace a closed stepped cross-section in the XY plane, with the
                // last point repeating the first. The end bands of width h reach from the bolt
                // radius to the outer radius. Between them the middle part only reaches down to
                // half the reduced diameter (0.05 against 0.045).
                position.Add(new Position(-(dClampLength) / 2, -(dBoltRadius) * Math.Cos(dTanAngle), dGap / 2)); // static part 
                position.Add(new Position(-(dClampLength) / 2, -(dOuterRadius) * Math.Cos(dTanAngle), dOuterRadius * Math.Sin(dTanAngle)));
                position.Add(new Position((dClampLength) / 2, -(dOuterRadius) * Math.Cos(dTanAngle), dOuterRadius * Math.Sin(dTanAngle)));
                position.Add(new Position((dClampLength) / 2, -(dBoltRadius) * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position((dClampLength) / 2 - dCylinderClampWidth, -(dBoltRadius) * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position((dClampLength) / 2 - dCylinderClampWidth, -(parClampDiameter / 2) * Math.Cos(dTanAngle), parClampDiameter / 2 * Math.Sin(dTanAngle)));
                position.Add(new Position(-(dClampLength) / 2 + dCylinderClampWidth, -(parClampDiameter / 2) * Math.Cos(dTanAngle), parClampDiameter / 2 * Math.Sin(dTanAngle)));
                position.Add(new Position(-(dClampLength) / 2 + dCylinderClampWidth, -(dBoltRadius) * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(-(dClampLength) / 2, -(dBoltRadius) * Math.Cos(dTanAngle), dGap / 2));

                LineString3d staticClampBody = Graphics3D.CreateLineString(position);
                // Revolving the section about the X axis through the origin turns it into the ring
                // body around the pipe axis.
                Revolution3d physicalClampBody = Graphics3D.CreateRevolution(staticClampBody as ICurve, new Vector(-1, 0, 0), new Position(0, 0, 0), desfasamiento, true);

                m_Physical.Outputs.Add("ClampBody", physicalClampBody);

                // upper support
                Position startPoint = new Position(-(dClampLength) / 2, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9));
                // The supports sit at 20 degrees (π/9) either side of −Y on the outer radius,
                // pushed a further 0.75h outward in Y. They run the full clamp length along X,
                // with a size argument of 1.5h.
                Position endPoint = new Position((dClampLength) / 2, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9));
                Projection3d upperSupport = Graphics3D.CreateCylinder(startPoint, endPoint, (dHoleDiameter / 2 * 2 * 1.5), true);

                m_Physical.Outputs.Add("UpperSup", upperSupport);

                // lower support
                startPoint.Set(-(dClampLength) / 2, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), -dOuterRadius * Math.Sin(Math.PI / 9));
                // The lower support mirrors the upper one by negating z; startPoint and endPoint
                // are reused, so the upper cylinder must already be created.
                endPoint.Set((dClampLength) / 2, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), -dOuterRadius * Math.Sin(Math.PI / 9));
                Projection3d lowerSupport = Graphics3D.CreateCylinder(startPoint, endPoint, (dHoleDiameter / 2 * 2 * 1.5), true);

                m_Physical.Outputs.Add("LowSup", lowerSupport);

                // stem 
                physicalHandleRadius = 0.75 * physicalHandleRadius;
                // The stem runs along Z at x = 0 in the supports' Y plane, from the lower
                // support's z up to the upper support's z plus dSpan. Its size is 0.75h, reduced
                // just above.
                startPoint.Set(0, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), -dOuterRadius * Math.Sin(Math.PI / 9));
                endPoint.Set(0, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + dSpan);
                Projection3d stem = Graphics3D.CreateCylinder(startPoint, endPoint, physicalHandleRadius, true);

                m_Physical.Outputs.Add("Stem", stem);

                // handle
                position.Clear();
                // The seven handle points lie in the supports' Y plane with x from 0 to −h, rising
                // 3h above the upper support. The revolution axis is vertical through x = 0, so
                // the points at x = 0 lie on it and the turn gives a solid knob around the stem.
                position.Add(new Position(0, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9)));
                position.Add(new Position(-0.7 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9)));
                position.Add(new Position(-0.7 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 1.5 * dHoleDiameter));// punto medio
                position.Add(new Position(-dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 1.5 * dHoleDiameter));
                position.Add(new Position(-0.5 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 2.5 * dHoleDiameter));
                position.Add(new Position(-0.5 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter));
                position.Add(new Position(0, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter));

                staticClampBody = Graphics3D.CreateLineString(position);
                // Any point on the vertical axis would do as the centre; the top of the profile is
                // used.
                Revolution3d handle = Graphics3D.CreateRevolution(staticClampBody as ICurve, new Vector(0, 0, 1), new Position(0, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2 * 1.5), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter), 2 * Math.PI, true);

                m_Physical.Outputs.Add("Handle", handle);

                // wings - their looks are similar, but these 2 wings are on different directions
                Collection<ICurve> lines = new Collection<ICurve>();

                Line3d oLine;
                // The wing outline is a closed loop of four curves in the plane y = −outerR·cos20°
                // − h/2. It goes up 0.5h at x = 0.3h, then out 1.5h at 30 degrees from vertical to
                // x = 1.05h, z + 4.299h. An arc follows to the 45-degree point at x ≈ 1.361h, z +
                // 3.561h, and a line returns to the start.
                oLine = Graphics3D.CreateLine(new Position(0.3 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 2.5 * dHoleDiameter), new Position(0.3 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter));
                lines.Add(oLine);
                oLine = Graphics3D.CreateLine(new Position(0.3 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter), new Position(0.3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Sin(Math.PI / 6), -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Cos(Math.PI / 6)));
                lines.Add(oLine);
                Arc3d oArc = Graphics3D.CreateArc(new Position(0.3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Sin(Math.PI / 6), -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Cos(Math.PI / 6)), new Position(0.3 * dHoleDiameter + 0.25 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Sin(Math.PI / 6), -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Cos(Math.PI / 6) - 0.25 * dHoleDiameter), new Position(0.3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Sin(Math.PI / 4), -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 2.5 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Cos(Math.PI / 4)));
                lines.Add(oArc);
                oLine = Graphics3D.CreateLine(new Position(0.3 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Sin(Math.PI / 4), -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 2.5 * dHoleDiameter + 1.5 * dHoleDiameter * Math.Cos(Math.PI / 4)), new Position(0.3 * dHoleDiameter, -(dOuterRadius) * Math.Cos(Math.PI / 9) - (dHoleDiameter / 2), dOuterRadius * Math.Sin(Math.PI / 9) + 2.5 * dHoleDiameter));
                lines.Add(oLine);

                ComplexString3d oComp = Graphics3D.CreateComplexString(lines);
                // Projecting 0.5h along −Y spans y from −h/2 to −h below the outer-radius line,
                // centred on the stem's −0.75h plane.
                Projection3d aFlange = Graphics3D.CreateProjection(oComp, new Vector(0, -1, 0), 0.5 * dHoleDiameter, true);

                m_Physical.Outputs.Add("Wings_1", aFlange);

                // A fresh projection is built because Transform changes aFlange in place, and the
                // first one is already stored as Wings_1.
                aFlange = Graphics3D.CreateProjection(oComp, new Vector(0, -1, 0), 0.5 * dHoleDiameter, true);
                Matrix4X4 oTransform = new Matrix4X4();
                oTransform.SetIdentity();
                // Setting element 0 of the identity to −1 negates x, so the second wing mirrors
                // the first across the YZ plane.
                oTransform.SetIndexValue(0, -1);

                aFlange.Transform(oTransform);

                m_Physical.Outputs.Add("Wings_2", aFlange);


                //----------------------------------------------------------------
                // Construct the Insulation Aspect outputs for a given action type
                //----------------------------------------------------------------

                dHoleDiameter = (0.030 * parClampDiameter);    // calculation of hole diameter
                // dHoleDiameter was just recomputed from the reduced diameter, so it is 1/1.1 of
                // the physical value (0.003 against 0.0033). This insulation length of 4.02h is
                // therefore slightly shorter than the ring.
                dClampLength = 2.02 * dHoleDiameter + dHoleDiameter + dHoleDiameter;
                double Out;
                // The size passed to the cylinder is picked by comparing h with 0.06 of the
                // reduced diameter. For input 0.11 with thickness 0.025, h = 0.003 is below 0.006,
                // so the else branch gives 0.012 + 0.1155 + 0.05 = 0.1775.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(dHoleDiameter, (0.060 * parClampDiameter)))
                {
                    Out = 2.0 * dHoleDiameter + (2.1 * dOuterRadius) + 2.0 * parInsulationThickness;
                }
                else
                {
                    Out = (0.12 * parClampDiameter) + (2.1 * dOuterRadius) + 2.0 * parInsulationThickness;
                }

                // build the cylinder to cover the clamp body
                // This 0.001 is used only to avoid a zero length result
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // With real insulation the cylinder covers the clamp length plus the thickness
                    // at each end along X.
                    startPoint.Set(-dClampLength / 2 - parInsulationThickness, 0, 0);
                    endPoint.Set(dClampLength / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // A thickness of 1e-6 or less counts as none. The output is still added, but
                    // as a 2 mm long cylinder of size 0.001, with Out overridden.
                    startPoint.Set(-0.001, 0, 0);
                    endPoint.Set(0.001, 0, 0);
                    Out = 0.001;
                }
                // The cylinder lies on the X axis through the origin, the same axis the ring was
                // revolved about.
                Projection3d clampBodyInsulation = Graphics3D.CreateCylinder(startPoint, endPoint, Out, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", clampBodyInsulation);

                // build the box to cover the supports

                // This 0.001 is used only to avoid a zero length result
                startPoint.Set(-dClampLength / 2 - parInsulationThickness, -0.3 * parClampDiameter, -dOuterRadius * Math.Sin(Math.PI / 9) - parInsulationThickness);
                // The far Y corner lies at −(D/2 + 4h + t + 0.1D) with the reduced D; the 1.1D −
                // 0.9D term equals dClampThickness. The top Z corner reaches 7.5h plus the
                // thickness and insulation above the lower support line.
                endPoint.Set(dClampLength / 2 + parInsulationThickness, -parClampDiameter / 2 - ((dHoleDiameter * 4)
                    + parInsulationThickness
                     + ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2)
                    , -Math.Sin(Math.PI / 9) * dOuterRadius + dClampThickness + dGap + 7.5 * dHoleDiameter + parInsulationThickness);
                // The corners are computed first and then replaced by a 2 mm cube when insulation
                // is 1e-6 or less, so an output is always added.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPoint.Set(-0.001, -0.001, -0.001);
                    endPoint.Set(0.001, 0.001, 0.001);
                }
                // The box is built from the two opposite corner positions set above.
                Projection3d clampSupportInsulation = Graphics3D.CreateBox(startPoint, endPoint);
                m_Insulation.Outputs.Add("ClampSupportInsulation", clampSupportInsulation);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a split ring clamp with a slit of width dGap centred on −Y, flat supports either
        /// side of the slit, a hinge cylinder opposite it, a stem and a flat looped handle. It
        /// reads ClampWidth, ClampLength and insulation thickness as well as ClampDiameter.
        /// </summary>
        private void RunPDB440(SP3DConnection connection)
        {
            try
            {
                // Only ClampDiameter goes to the zero check, so ClampWidth and ClampLength are not
                // checked by it.
                string[] strValues = new string[1];
                strValues[0] = "ClampDiameter";

                UtilityFunctions.CheckParameterForZeroValues(this, strValues);

                // basic dimensions
                double dHoleDiameter = (0.050 * parClampDiameter); // calculation of hole diameter
                /// to obtain OD of the clamp
                parClampDiameter = parClampDiameter / 1.1;
                // h was taken from the input diameter (0.05 × 0.11 = 0.0055) before
                // parClampDiameter was reduced to 0.1.
                double dCylinderClampWidth = dHoleDiameter;
                double dClampWidth = parClampWidth;
                // Bolt radius is 0.4 of the reduced diameter (0.04); outer radius is half the
                // input diameter (0.055).
                double dBoltRadius = parClampDiameter / 2.5;
                double dOuterRadius = parClampDiameter * 1.1 / 2;
                // Since 1.1 times the reduced diameter is the input diameter, the allowance is
                // ClampLength minus that diameter. ClampLength 0.15 gives 0.04 and a support
                // thickness of 0.02. A ClampLength below the diameter makes the allowance and
                // every size built on it negative.
                double dLengthAllowance = parClampLength - parClampDiameter * 1.1;
                double dClampThickness = 0.5 * dLengthAllowance;
                // The slit is 0.05 of the reduced diameter, 0.005 in the example.
                double dGap = parClampDiameter * 0.05;
                double d3 = Math.Sqrt(dBoltRadius * dBoltRadius - dGap * 0.5 * (dGap * 0.5));
                // d3 is the other leg of the right triangle with hypotenuse dBoltRadius, so the
                // angle is the slit's half-angle at the bolt radius. Here sin = 0.0025 / 0.04 =
                // 0.0625, about 0.0625 rad.
                double dTanAngle = Math.Atan(dGap * 0.5 / d3);
                double dAngle2 = dTanAngle * 2;
                double dSpan = dHoleDiameter * 4 + dClampThickness * 2 + dGap;
                // The supports reach from the bolt radius past the outer radius by 0.7 of the
                // allowance: 0.99805 × 0.015 + 0.028 ≈ 0.043 in the example.
                double dStickUpHeight = Math.Cos(dTanAngle) * (dOuterRadius - dBoltRadius) + 0.7 * dLengthAllowance;
                double physicalHandleRadius = dHoleDiameter;
                double stemRadius = dHoleDiameter;
                double stemLength = dHoleDiameter * 4;
                // The sweep leaves out the slit's full angle: 2π − 0.1251 ≈ 6.1581 rad.
                double desfasamiento = Math.PI * 2 - dAngle2;

                //--------------------------------------------------------------
                // Construct the Physical Aspect outputs for a given action type
                //--------------------------------------------------------------

                Collection<Position> position = new Collection<Position>();
                // The points follow the same stepped section as the closed clamp, but across
                // ClampWidth and tilted by dTanAngle. Each point at radius r sits at y = −r·cos a,
                // z = r·sin a, and dGap / 2 equals dBoltRadius·sin a, so the section starts at one
                // edge of the slit.
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2)); // static part 
                position.Add(new Position(-dClampWidth / 2, -dOuterRadius * Math.Cos(dTanAngle), dOuterRadius * Math.Sin(dTanAngle)));
                position.Add(new Position(dClampWidth / 2, -dOuterRadius * Math.Cos(dTanAngle), dOuterRadius * Math.Sin(dTanAngle)));
                position.Add(new Position(dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(dClampWidth / 2 - dCylinderClampWidth, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(dClampWidth / 2 - dCylinderClampWidth, -(parClampDiameter / 2) * Math.Cos(dTanAngle), parClampDiameter / 2 * Math.Sin(dTanAngle)));
                position.Add(new Position(-dClampWidth / 2 + dCylinderClampWidth, -(parClampDiameter / 2) * Math.Cos(dTanAngle), parClampDiameter / 2 * Math.Sin(dTanAngle)));
                position.Add(new Position(-dClampWidth / 2 + dCylinderClampWidth, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));

                LineString3d staticClampBody = Graphics3D.CreateLineString(position);
                // Revolving by desfasamiento about the X axis stops short of a full ring, leaving
                // the slit open.
                Revolution3d physicalClampBody = Graphics3D.CreateRevolution(staticClampBody as ICurve, new Vector(-1, 0, 0), new Position(0, 0, 0), desfasamiento, true);

                m_Physical.Outputs.Add("ClampBody", physicalClampBody);

                // upper support
                position.Clear();
                // A rectangle across the clamp width rises one support thickness from the slit's
                // upper edge. It lies in the plane y = −dBoltRadius·cos a and is projected along
                // −Y by dStickUpHeight.
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));
                position.Add(new Position(dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2 + dClampThickness));
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2 + dClampThickness));
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), dGap / 2));

                staticClampBody = Graphics3D.CreateLineString(position);
                Projection3d upperSupport = Graphics3D.CreateProjection(staticClampBody as ICurve, new Vector(0, -1, 0), dStickUpHeight, true);

                m_Physical.Outputs.Add("UpperSup", upperSupport);

                // lower support
                position.Clear();
                // The lower support mirrors the upper one in z below the slit's lower edge.
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), -dGap / 2));
                position.Add(new Position(dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), -dGap / 2));
                position.Add(new Position(dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), -dGap / 2 - dClampThickness));
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), -dGap / 2 - dClampThickness));
                position.Add(new Position(-dClampWidth / 2, -dBoltRadius * Math.Cos(dTanAngle), -dGap / 2));

                staticClampBody = Graphics3D.CreateLineString(position);
                Projection3d lowerSupport = Graphics3D.CreateProjection(staticClampBody as ICurve, new Vector(0, -1, 0), dStickUpHeight, true);

                m_Physical.Outputs.Add("LowSup", lowerSupport);

                // hinge
                Position startPoint = new Position(-dClampWidth / 2, dOuterRadius, 0);
                // The hinge lies along X at y = +dOuterRadius, opposite the slit, with a size of
                // 0.6 of the allowance.
                Position endPoint = new Position(dClampWidth / 2, dOuterRadius, 0);
                Projection3d hinge = Graphics3D.CreateCylinder(startPoint, endPoint, 0.6 * dLengthAllowance, true);

                m_Physical.Outputs.Add("Hinge_1", hinge);

                // stem 
                physicalHandleRadius = 1.5 * physicalHandleRadius;
                // The stem sits 0.35 of the allowance beyond the outer radius. It starts halfway
                // through the lower support's thickness, at −dGap/2 − 0.25·allowance, and rises
                // dSpan = 4h + allowance + dGap.
                startPoint.Set(0, -dOuterRadius - 0.35 * dLengthAllowance, -Math.Sin(dTanAngle) * dBoltRadius - 0.25 * dLengthAllowance);
                // endPoint copies startPoint's coordinates, so startPoint must be set on the line
                // before.
                endPoint.Set(startPoint.X, startPoint.Y, startPoint.Z + dSpan);
                Projection3d stem = Graphics3D.CreateCylinder(startPoint, endPoint, physicalHandleRadius, true);

                m_Physical.Outputs.Add("Stem", stem);

                // handle
                double dHandleY = -dOuterRadius - 0.35 * dLengthAllowance;
                // −sin(a)·dBoltRadius is −dGap/2, so dHandleZ equals dGap/2 plus the support
                // thickness: the top face of the upper support. dHandleY matches the stem's Y.
                double dHandleZ = -Math.Sin(dTanAngle) * dBoltRadius + dClampThickness + dGap;

                Collection<ICurve> lines = new Collection<ICurve>();

                Line3d oLine;
                Arc3d oArc;
                // The handle outline lies in the plane x = −h and is symmetric about dHandleY. A
                // neck ±1.5h wide runs from just below the support top to 3.6h, arcs flare to ±3h
                // at 5h, and straight sides rise to 7.5h. The top edge and the closing bottom edge
                // finish the loop.
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY + 1.5 * dHoleDiameter, dHandleZ - 0.1 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY + 1.5 * dHoleDiameter, dHandleZ + 3.6 * dHoleDiameter));
                lines.Add(oLine);
                oArc = Graphics3D.CreateArc(new Position(-dHoleDiameter, dHandleY + 1.5 * dHoleDiameter, dHandleZ + 3.6 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY + 2 * dHoleDiameter, dHandleZ + 4.5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY + 3 * dHoleDiameter, dHandleZ + 5 * dHoleDiameter));
                lines.Add(oArc);
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY + 3 * dHoleDiameter, dHandleZ + 5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY + 3 * dHoleDiameter, dHandleZ + 7.5 * dHoleDiameter));
                lines.Add(oLine);
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY + 3 * dHoleDiameter, dHandleZ + 7.5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY - 3 * dHoleDiameter, dHandleZ + 7.5 * dHoleDiameter));
                lines.Add(oLine);
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY - 3 * dHoleDiameter, dHandleZ + 7.5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY - 3 * dHoleDiameter, dHandleZ + 5 * dHoleDiameter));
                lines.Add(oLine);
                oArc = Graphics3D.CreateArc(new Position(-dHoleDiameter, dHandleY - 3 * dHoleDiameter, dHandleZ + 5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY - 2 * dHoleDiameter, dHandleZ + 4.5 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY - 1.5 * dHoleDiameter, dHandleZ + 3.6 * dHoleDiameter));
                lines.Add(oArc);
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY - 1.5 * dHoleDiameter, dHandleZ + 3.6 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY - 1.5 * dHoleDiameter, dHandleZ - 0.1 * dHoleDiameter));
                lines.Add(oLine);
                oLine = Graphics3D.CreateLine(new Position(-dHoleDiameter, dHandleY - 1.5 * dHoleDiameter, dHandleZ - 0.1 * dHoleDiameter), new Position(-dHoleDiameter, dHandleY + 1.5 * dHoleDiameter, dHandleZ - 0.1 * dHoleDiameter));
                lines.Add(oLine);

                ComplexString3d oComp = Graphics3D.CreateComplexString(lines);
                // Projecting 2h along +X makes the handle span x from −h to +h, centred on the
                // stem.
                Projection3d handle = Graphics3D.CreateProjection(oComp, new Vector(1, 0, 0), 2 * dHoleDiameter, true);

                m_Physical.Outputs.Add("Handle", handle);

                //----------------------------------------------------------------
                // Construct the Insulation Aspect outputs for a given action type
                //----------------------------------------------------------------

                double Out = 0.6 * dLengthAllowance + 2.0 * dOuterRadius + 2.0 * parInsulationThickness;

                // build the cylinder to cover the clamp body
                // This 0.001 is used only to avoid a zero length result
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Out was set above to 0.6 of the allowance plus the outer diameter plus twice
                    // the insulation: 0.024 + 0.11 + 0.05 = 0.184 for thickness 0.025.
                    startPoint.Set(-dClampWidth / 2 - parInsulationThickness, 0, 0);
                    endPoint.Set(dClampWidth / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // Insulation of 1e-6 or less gives a 2 mm long cylinder of size 0.001, so the
                    // output still exists.
                    startPoint.Set(-0.001, 0, 0);
                    endPoint.Set(0.001, 0, 0);
                    Out = 0.001;
                }
                Projection3d clampBodyInsulation = Graphics3D.CreateCylinder(startPoint, endPoint, Out, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", clampBodyInsulation);

                // build the box to cover the supports

                // This 0.001 is used only to avoid a zero length result
                startPoint.Set(-dClampWidth / 2 - parInsulationThickness, -parClampDiameter / 2, -dOuterRadius * Math.Sin(Math.PI / 9) - parInsulationThickness);
                // The box spans the clamp width plus insulation in X. In Y it runs from half the
                // reduced diameter out past the support tips by the insulation thickness. In Z it
                // runs from below the 20-degree outer point up to 7.5h above the upper support
                // plus insulation.
                endPoint.Set(dClampWidth / 2 + parInsulationThickness, -dOuterRadius * Math.Cos(Math.PI / 9) - 0.7 * dLengthAllowance - parInsulationThickness, -Math.Sin(Math.PI / 9) * dOuterRadius + dClampThickness + dGap + 7.5 * dHoleDiameter + parInsulationThickness);
                // The computed corners are replaced by a 2 mm cube when insulation is 1e-6 or
                // less.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPoint.Set(-0.001, -0.001, -0.001);
                    endPoint.Set(0.001, 0.001, 0.001);
                }
                // The box is built from the two opposite corner positions, so their order on each
                // axis does not need to be low-to-high.
                Projection3d clampSupportInsulation = Graphics3D.CreateBox(startPoint, endPoint);
                m_Insulation.Outputs.Add("ClampSupportInsulation", clampSupportInsulation);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
