/*
 * Builds the 3D graphics for two variants of a clamp symbol, selected by the PDB numbers 434 and
 * 435. Both methods derive every size from parClampDiameter and parInsulationThickness and add
 * named shapes to m_Physical and m_Insulation. Each one first checks the diameter and computes
 * proportional sizes. It then revolves a closed profile into a split ring, adds the support, stem
 * and handle solids, and finally adds the insulation shapes. When the insulation thickness is at
 * or below 0.000001, each insulation output is still added, but as a tiny placeholder of about
 * 0.001.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Math = System.Math;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Clamp symbol
    /// </summary>
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// PDS PDB # 434, Clamp in 2 halves of diameter 20mm with insulation, many items bottom 
        /// </summary>
        private void RunPDB434(SP3DConnection connection)
        {
            // Every dimension below is a multiple of parClampDiameter, so the zero check on
            // ClampDiameter comes before any geometry is built.
            try
            {
                //Get Part Data
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });

                //20 degrees
                const double supportAngle = 0.3490658503988659;

                //A
                double lugA = 0.075 * parClampDiameter;
                //B
                double lugB = lugA;
                // width = 2.02·lugA + 2·lugB = 4.02 · 0.075 · D = 0.3015·D. With D = 0.1 this
                // gives lugA = 0.0075 and width = 0.03015. The other radii work out to clampExtR =
                // 0.45·D, clampExtThicknessHalf = 0.605·D and T = 0.11·D.
                double width = 2.02 * lugA + lugB + lugB;

                //clampExteriorRadius
                double clampExtR = (0.9 * parClampDiameter) / 2;
                //taking half of x gives
                double clampExtThicknessHalf = (1.21 * parClampDiameter) / 2;
                //E
                double T = (1.1 * (1.1 * parClampDiameter - 0.9 * parClampDiameter)) / 2;
                //We'll use 20mm nut
                double H = parClampDiameter * 0.2;
                // H is the gap between the two halves, floored at 0.004. D = 0.1 gives H = 0.02,
                // while D = 0.015 gives 0.003, which is raised to 0.004. Because of the floor,
                // clampExtR must exceed H/2, which needs D above about 0.0044, or the square root
                // below gets a negative argument.
                H = H < 0.004 ? 0.004 : H;
                // B is the distance from the axis to a chord of length H on the circle of radius
                // clampExtR. With D = 0.1: sqrt(0.045² − 0.01²) ≈ 0.04387.
                double B = System.Math.Sqrt(clampExtR * clampExtR - 0.5 * H * (0.5 * H));
                // angleNut is the half angle of that chord, so sin(angleNut) = (H/2)/clampExtR.
                // With D = 0.1 this is atan(0.01/0.04387) ≈ 0.2241 rad.
                double angleNut = Math.Atan(0.5 * H / B);
                double angle = 2 * angleNut;
                // d = 4·lugA + 2·T + H = 0.3·D + 0.22·D + 0.2·D = 0.72·D, which is 0.072 for D =
                // 0.1. It sets how far the stem and handle reach below the clamp.
                double d = lugA * 4 + T * 2 + H;
                // The revolution sweeps the full turn minus the chord angle, leaving an opening of
                // chord H at radius clampExtR. With D = 0.1, aEx ≈ 6.2832 − 0.4482 ≈ 5.835 rad.
                double aEx = System.Math.PI * 2 - angle;

                // The profile lies on the radial line at angle angleNut from −y. It runs from
                // radius clampExtR out to clampExtThicknessHalf and across the full width. It
                // comes back in, steps inward by lugB, reaches radius D/2 across the middle, and
                // returns.
                Collection<Position> positions = new Collection<Position>();
                positions.Add(new Position(-width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(-width / 2, -clampExtThicknessHalf * Math.Cos(angleNut), clampExtThicknessHalf * Math.Sin(angleNut)));
                positions.Add(new Position(+width / 2, -clampExtThicknessHalf * Math.Cos(angleNut), clampExtThicknessHalf * Math.Sin(angleNut)));
                positions.Add(new Position(width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(width / 2 - lugB, -clampExtR * Math.Cos(angleNut), H / 2));
                // The middle section between ±(width/2 − lugB) sits at radius D/2 = 0.5·D. The
                // outer lugB-wide edges reach in to clampExtR = 0.45·D.
                positions.Add(new Position(width / 2 - lugB, -(parClampDiameter / 2.0) * Math.Cos(angleNut), (parClampDiameter / 2.0) * Math.Sin(angleNut)));
                positions.Add(new Position(-width / 2 + lugB, -(parClampDiameter / 2.0) * Math.Cos(angleNut), (parClampDiameter / 2.0) * Math.Sin(angleNut)));
                positions.Add(new Position(-width / 2 + lugB, -clampExtR * Math.Cos(angleNut), H / 2));
                // Repeating the first point closes the profile so the revolution produces a solid.
                positions.Add(new Position(-width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                //ClampBody
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(positions), new Vector(-1, 0, 0), new Position(0, 0, 0), aEx, true));
                //Support 1
                Position tempStartUpperPos = new Position(-width / 2, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, clampExtThicknessHalf * Math.Sin(supportAngle));
                // The upper support is a cylinder along x spanning the clamp width, with size
                // 1.5·lugA. It sits at 20° on the outer radius, pushed a further 0.75·lugA outward
                // in −y.
                Position tempEndUpperPos = new Position(+width / 2, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, clampExtThicknessHalf * Math.Sin(supportAngle));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 1.5 * lugA, true));
                //Support 2
                tempStartUpperPos.Set(-width / 2, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, -clampExtThicknessHalf * Math.Sin(Math.PI / 4));
                // The lower support keeps the same y as the upper one, but its z is
                // −clampExtThicknessHalf·sin(π/4) rather than using supportAngle.
                tempEndUpperPos.Set(+width / 2, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, -clampExtThicknessHalf * Math.Sin(Math.PI / 4));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 1.5 * lugA, true));
                //stem
                tempStartUpperPos.Set(0, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, clampExtThicknessHalf * Math.Sin(Math.PI / 4));
                // The stem runs at x = 0 from z = +clampExtThicknessHalf·sin(π/4) down to d below
                // −clampExtThicknessHalf·sin(20°).
                tempEndUpperPos.Set(0, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, -clampExtThicknessHalf * Math.Sin(supportAngle) - d);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 1.75 * lugA, true));

                // The handle is a thicker cylinder (size 2.5·lugA) on the stem line, covering the
                // span from 0.8·d to 0.5·d below the stem's lower reference.
                tempStartUpperPos.Set(0, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, -clampExtThicknessHalf * Math.Sin(supportAngle) - 0.8 * d);
                tempEndUpperPos.Set(0, -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA, -clampExtThicknessHalf * Math.Sin(supportAngle) - 0.5 * d);
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 2.5 * lugA, true));

                //Insulation
                double insulationDiameter = 2 * System.Math.Max(lugA, 0.06 * parClampDiameter) + 2.1 * clampExtThicknessHalf + 2 * parInsulationThickness;
                //Insulation 
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // The insulated cylinder is the clamp width grown by the insulation thickness
                    // on each side. Its diameter, insulationDiameter, already includes twice the
                    // thickness.
                    tempStartUpperPos.Set(-width / 2 - parInsulationThickness, 0, 0);
                    // insulationDiameter = 2·max(lugA, 0.06·D) + 2.1·clampExtThicknessHalf +
                    // 2·thickness. For positive D the max picks lugA, because 0.075·D > 0.06·D.
                    // With D = 0.1 and a thickness of 0.025: 0.015 + 0.12705 + 0.05 ≈ 0.192.
                    tempEndUpperPos.Set(+width / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // At or below the threshold, a 0.002-long, 0.001-size cylinder at the origin
                    // still fills the ClampBodyInsulation output.
                    tempStartUpperPos.Set(-0.001, 0, 0);
                    tempEndUpperPos.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;
                }
                // This call runs on both branches, so ClampBodyInsulation is added whatever the
                // thickness.
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, insulationDiameter, true));
                //Second insulation
                tempStartUpperPos.Set(-width / 2 - parInsulationThickness,
                                    -(parClampDiameter / 2.0),
                                    clampExtThicknessHalf * Math.Sin(Math.PI / 4) + parInsulationThickness);

                // The box reaches from the clamp top at y = −D/2 out past the handle's outer edge
                // (0.75·lugA + 2.5·lugA) and down past the stem end d. Each side is grown by the
                // insulation thickness.
                tempEndUpperPos.Set(+width / 2 + parInsulationThickness,
                                    -clampExtThicknessHalf * Math.Cos(supportAngle) - 0.75 * lugA - 2.5 * lugA - parInsulationThickness,
                                    -clampExtThicknessHalf * Math.Sin(supportAngle) - d - parInsulationThickness);
                // The full box corners are computed first and then replaced here by a 0.002 cube
                // when thickness is at or below the threshold.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    tempStartUpperPos.Set(-0.001, -0.001, -0.001);
                    tempEndUpperPos.Set(0.001, 0.001, 0.001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(tempStartUpperPos, tempEndUpperPos));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// PDS PDB # 435, Clamp in 2 halves of diameter 20mm with insulation, many items side 
        /// </summary>
        private void RunPDB435(SP3DConnection connection)
        {
            // The body setup matches RunPDB434, except that clampExtThicknessHalf is 0.55·D, H is
            // 0.4·D, and there are no T or d terms.
            try
            {
                //Get Part Data
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });

                //A
                double lugA = 0.075 * parClampDiameter;
                //B
                double lugB = lugA;
                double width = 2.02 * lugA + lugB + lugB;

                //clampExteriorRadius
                double clampExtR = (0.9 * parClampDiameter) / 2;
                //taking half of x gives
                double clampExtThicknessHalf = (1.1 * parClampDiameter) / 2;
                //We'll use 20mm nut
                double H = parClampDiameter * 0.4;
                H = H < 0.004 ? 0.004 : H;
                double B = System.Math.Sqrt(clampExtR * clampExtR - 0.5 * H * (0.5 * H));
                // With D = 0.1: R = 0.045, H = 0.04, B = sqrt(0.002025 − 0.0004) ≈ 0.04031, and
                // angleNut ≈ atan(0.4961) ≈ 0.4606 rad.
                double angleNut = Math.Atan(0.5 * H / B);
                double angle = 2 * angleNut;
                // With D = 0.1, aEx ≈ 6.2832 − 0.9212 ≈ 5.362 rad, a wider opening than in 434
                // because H is doubled.
                double aEx = System.Math.PI * 2 - angle;

                Collection<Position> positions = new Collection<Position>();
                positions.Add(new Position(-width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(-width / 2, -clampExtThicknessHalf * Math.Cos(angleNut), clampExtThicknessHalf * Math.Sin(angleNut)));
                positions.Add(new Position(+width / 2, -clampExtThicknessHalf * Math.Cos(angleNut), clampExtThicknessHalf * Math.Sin(angleNut)));
                positions.Add(new Position(width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(width / 2 - lugB, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(width / 2 - lugB, -(parClampDiameter / 2.0) * Math.Cos(angleNut), (parClampDiameter / 2.0) * Math.Sin(angleNut)));
                positions.Add(new Position(-width / 2 + lugB, -(parClampDiameter / 2.0) * Math.Cos(angleNut), (parClampDiameter / 2.0) * Math.Sin(angleNut)));
                positions.Add(new Position(-width / 2 + lugB, -clampExtR * Math.Cos(angleNut), H / 2));
                positions.Add(new Position(-width / 2, -clampExtR * Math.Cos(angleNut), H / 2));
                // This profile is kept in inner so the body and both supports revolve the same
                // curve. The supports use half a turn about an x-parallel axis through (0,
                // −clampExtR·cos(angleNut) − H/2, 0.8·H).
                LineString3d inner = Graphics3D.CreateLineString(positions);
                //ClampBody
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(inner, new Vector(-1, 0, 0), new Position(0, 0, 0), aEx, true));
                //Support 1
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateRevolution(inner, new Vector(-1, 0, 0), new Position(0, -clampExtR * Math.Cos(angleNut) - H / 2, 0.8 * H), Math.PI, true));
                //Support 2
                Revolution3d revolution = Graphics3D.CreateRevolution(inner, new Vector(-1, 0, 0), new Position(0, -clampExtR * Math.Cos(angleNut) - H / 2, 0.8 * H), Math.PI, true);
                Matrix4X4 mat = new Matrix4X4();
                // Index 10 is the third diagonal entry in either row or column order. Setting it
                // to −1 negates z, so this copy of the upper support lands on the opposite side of
                // z = 0.
                mat.SetIndexValue(10, -1);
                revolution.Transform(mat);
                m_Physical.Outputs.Add("LowSup", revolution);
                //sweep
                Collection<ICurve> curvesColl = new Collection<ICurve>();

                // The five lines form an open loop in the plane y = −clampExtR·cos(angleNut) −
                // H/2. The loop starts at x = 0.2·width, goes around a rectangle 0.2·lugB outside
                // ±H/2, and stops at x = −0.2·width, leaving a gap in the bottom edge.
                Line3d line1 = Graphics3D.CreateLine(new Position(0.2 * width, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB),
                                                    new Position(width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB));
                curvesColl.Add(line1);

                Line3d line2 = Graphics3D.CreateLine(new Position(width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB),
                                                 new Position(width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, H / 2 + 0.2 * lugB));
                curvesColl.Add(line2);

                Line3d line3 = Graphics3D.CreateLine(new Position(width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, H / 2 + 0.2 * lugB),
                                                 new Position(-width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, H / 2 + 0.2 * lugB));
                curvesColl.Add(line3);

                Line3d line4 = Graphics3D.CreateLine(new Position(-width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, H / 2 + 0.2 * lugB),
                                                  new Position(-width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB));
                curvesColl.Add(line4);

                Line3d line5 = Graphics3D.CreateLine(new Position(-width / 2, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB),
                                                  new Position(-0.2 * width, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB));
                curvesColl.Add(line5);
                // A circle of size 0.2·lugB is placed at the path's start and faces +x, matching
                // the first line's direction. It is swept along the path with caps, producing a
                // tubular frame.
                ReadOnlyCollection<BusinessObject> skinningBO = Graphics3D.CreateBySingleSweepWCaps(Graphics3D.CreateComplexString(curvesColl), Graphics3D.CreateCircle(new Position(0.2 * width, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.2 * lugB), new Vector(1, 0, 0), 0.2 * lugB), SkinningCornerOptions.Round, SkinningBreakOptions.FillSquare, SkinningCrossSectionStart.Round, true);

                // Because the counter is incremented before each add, the swept pieces are named
                // Sweep_1, Sweep_2 and so on in the order the sweep returns them.
                int i = 0;
                foreach (BusinessObject bo in skinningBO)
                {
                    i++;
                    m_Physical.Outputs.Add("Sweep_" + i, bo);
                }
                // The curve list is emptied so the stem profile can reuse it without the frame
                // lines.
                curvesColl.Clear();

                //stem
                Line3d line11 = Graphics3D.CreateLine(new Position(-width / 2, clampExtThicknessHalf * Math.Cos(angleNut) + 0.3 * H, -H / 2),
                                                    new Position(-width / 2, clampExtThicknessHalf * Math.Cos(angleNut) + 0.3 * H, H / 2));
                curvesColl.Add(line11);
                // The arc closes the stem profile, bulging 0.7·H toward −y from the straight edge
                // at x = −width/2. This gives a D shape.
                Arc3d arc1 = Graphics3D.CreateArc(new Position(-width / 2, clampExtThicknessHalf * Math.Cos(angleNut) + 0.3 * H, H / 2),
                                                     new Position(-width / 2, clampExtThicknessHalf * Math.Cos(angleNut) - 0.4 * H, 0),
                                                     new Position(-width / 2, clampExtThicknessHalf * Math.Cos(angleNut) + 0.3 * H, -H / 2));
                curvesColl.Add(arc1);
                // The D-shaped profile is projected along +x by the full width, so the stem spans
                // from −width/2 to +width/2.
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(curvesColl), new Vector(1, 0, 0), width, true));
                //Handle
                Position tempStartUpperPos = new Position(0, -clampExtR * Math.Cos(angleNut) - H / 2, -H / 2 - 0.15 * lugB);
                // The handle is a cone from the frame's lower edge at x = 0 to a point offset
                // −0.3·width in x and 6·lugA further down. It tapers from 0.25·width to 0.1·lugA.
                Position tempEndUpperPos = new Position(-0.3 * width, -clampExtThicknessHalf * Math.Cos(angleNut) + lugA, -H / 2 - 0.15 * lugB - 6 * lugA); ;
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCone(tempStartUpperPos, tempEndUpperPos, 0.25 * width, 0.1 * lugA, true));

                //Insulation
                double insulationDiameter = 2 * System.Math.Max(lugA, 0.06 * parClampDiameter) + 2.1 * clampExtThicknessHalf + 2 * parInsulationThickness;
                // This uses the same insulation diameter rule and near-zero placeholder as
                // RunPDB434.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    tempStartUpperPos.Set(-width / 2 - parInsulationThickness, 0, 0);
                    tempEndUpperPos.Set(+width / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    tempStartUpperPos.Set(-0.001, 0, 0);
                    tempEndUpperPos.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;
                }
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, insulationDiameter, true));
                //Second insulation
                tempStartUpperPos.Set(width / 2 + parInsulationThickness,
                                    -clampExtThicknessHalf * Math.Cos(angleNut) + lugB / 2 + parInsulationThickness,
                                    -0.8 * H - parInsulationThickness);

                // The box encloses the support region: x ±(width/2 + t), y =
                // −clampExtThicknessHalf·cos(angleNut) ± (lugB/2 + t), and z ±(0.8·H + t).
                tempEndUpperPos.Set(-width / 2 - parInsulationThickness,
                                    -clampExtThicknessHalf * Math.Cos(angleNut) - lugB / 2 - parInsulationThickness,
                                    0.8 * H + parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    tempStartUpperPos.Set(-0.001, -0.001, -0.001);
                    tempEndUpperPos.Set(0.001, 0.001, 0.001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(tempStartUpperPos, tempEndUpperPos));
                //Handle insulation

                tempStartUpperPos.Set(0,
                                    -clampExtThicknessHalf * Math.Cos(angleNut),
                                    -H / 2 - 0.15 * lugB + parInsulationThickness);

                // The snap insulation follows the handle cone's end point, but it starts at y =
                // −clampExtThicknessHalf·cos(angleNut), and each end's z is shifted by the
                // thickness.
                tempEndUpperPos.Set(-0.3 * width,
                                    -clampExtThicknessHalf * Math.Cos(angleNut) + lugA,
                                    -H / 2 - 0.15 * lugB - 6 * lugA - parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    tempStartUpperPos.Set(-0.001, -0.001, -0.001);
                    tempEndUpperPos.Set(0.001, 0.001, 0.001);
                }
                // The two threshold tests are complementary. Above the threshold, the cylinder
                // size is the cone's base 0.25·width plus the thickness; otherwise the endpoints
                // are already collapsed and the size is 0.001.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                    m_Insulation.Outputs.Add("SnapInsulation", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 0.25 * width + parInsulationThickness, true));
                else
                    m_Insulation.Outputs.Add("SnapInsulation", Graphics3D.CreateCylinder(tempStartUpperPos, tempEndUpperPos, 0.001, true));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
