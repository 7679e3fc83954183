/*
 * Builds the physical and insulation outputs for two clamp shapes, sizing everything from the
 * fields parClampDiameter and parInsulationThickness. Both methods first derive the same
 * proportions from the diameter. They then revolve a channel profile about the X axis into an open
 * ring and project two plates out of the ring's opening along -Y. Next they add hinge cylinders, a
 * stem through the plates and a projected handle outline to m_Physical, followed by an insulation
 * cylinder and box in m_Insulation. RunPDB432 revolves the profile almost a full turn and draws
 * handle arcs. RunPDB433 revolves it through less than half a turn, adds a transformed copy, a
 * bolt and smaller hinges, and uses only straight handle segments.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using System;
    using System.Collections.ObjectModel;

    public partial class Clamp : CustomSymbolDefinition
    {
        #region "Run Methods"
        
        #region "Catalog"
        /// <summary>
        /// Adds ClampBody, UpperSup, LowSup, Hinge_1, Hinge_2, Stem and Handle to m_Physical, and
        /// ClampBodyInsulation and ClampSupportInsulation to m_Insulation. Every physical dimension
        /// is a multiple of parClampDiameter except the 0.004 floor on dCylinderTrick, so the shape
        /// scales linearly with the diameter only from 0.2 upward.
        /// </summary>
        private void RunPDB432(SP3DConnection connection)
        {
            try
            {
                #region "Local variable"

                double dHeight;
                double dWidth;
                double dOuterDiameter;
                double dInnerDiameter;
                double dDepth;
                double dCylinderTrick;
                double dOuterDiameterMin;
                double dSpringPartAngle;
                double dSpringPartAngleDeg;
                double dBodyLength;
                double dExcludedCenterWidth;
                double dRevAngle;

                Collection<Position> collPositions;
                #endregion

                //Check zero
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                #region Compute Body
                // dHeight = 0.075D is the base unit for lip widths and for hinge, stem and handle
                // sizes; D = 0.2 gives 0.015.
                dHeight = 0.075 * parClampDiameter;
                dWidth = dHeight;
                // dWidth starts equal to dHeight, so this gives 2.02h + h + h = 4.02h (0.0603 for
                // D = 0.2), the X extent of the body, plates, hinges and insulation.
                dWidth = 2.02 * dHeight + dWidth + dWidth;
                // These two values are used as distances from the X axis, and dInnerDiameter
                // (0.55D) is the larger one; D = 0.2 gives 0.09 and 0.11.
                dOuterDiameter = 0.9 * parClampDiameter / 2;
                dInnerDiameter = 1.1 * parClampDiameter / 2;
                // Reduces to 0.1D, the radial gap between the two values above and the thickness
                // of each plate; 0.02 for D = 0.2.
                dDepth = 1 * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                // This is the gap between the upper and lower plates, 0.02D floored at 0.004. For
                // D = 0.2 it is exactly 0.004, and any smaller diameter keeps it at 0.004.
                dCylinderTrick = parClampDiameter * 0.01 * 2;
                if (dCylinderTrick < 0.004)
                    dCylinderTrick = 0.004;
                // Y distance of a point on radius dOuterDiameter whose Z is half the gap. The
                // radicand stays non-negative only while 0.45D >= dCylinderTrick/2, i.e. D of
                // about 0.0044 or more; below that Math.Sqrt returns NaN. D = 0.2 gives
                // sqrt(0.0081 - 0.000004), about 0.08998.
                dOuterDiameterMin = Math.Sqrt(dOuterDiameter * dOuterDiameter - dCylinderTrick * 0.5 * (dCylinderTrick * 0.5));
                // Angle from the -Y axis to that point, so Sin(angle) * dOuterDiameter equals
                // dCylinderTrick/2. Later Z terms written as -Sin(dSpringPartAngle) *
                // dOuterDiameter therefore equal -dCylinderTrick/2. D = 0.2 gives atan(0.002 /
                // 0.08998), about 0.0222 rad.
                dSpringPartAngle = Math.Atan(dCylinderTrick * 0.5 / dOuterDiameterMin);
                // Twice the angle, still in radians (about 0.0444 for D = 0.2): the angular width
                // left open in the ring around the plate gap.
                dSpringPartAngleDeg = dSpringPartAngle * 2;
                // Covers both plates, the gap and 4*dHeight: 0.06 + 0.04 + 0.004 = 0.104 for D =
                // 0.2.
                dBodyLength = dHeight * 4 + dDepth * 2 + dCylinderTrick;
                // Distance the plates are projected along -Y: the radial gap times cos(angle) plus
                // 4*dHeight. That is about 0.02 + 0.06 = 0.08 for D = 0.2.
                dExcludedCenterWidth = Math.Cos(dSpringPartAngle) * (dInnerDiameter - dOuterDiameter) + dHeight * 4;
                // A full turn minus the opening, about 6.239 rad for D = 0.2.
                dRevAngle = 2 * System.Math.PI - dSpringPartAngleDeg;
                // One collection carries three closed outlines in turn and is cleared between
                // them.
                collPositions = new Collection<Position>();

                //Body Part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                // The body outline is a closed nine-point profile lying at dSpringPartAngle from
                // -Y, with its first point repeated as its last. At both X ends it spans the full
                // radius from dOuterDiameter to dInnerDiameter. Between X = ±(dWidth/2 - dHeight)
                // it reaches only from radius D/2 out to dInnerDiameter. This leaves two lips
                // dHeight wide that reach in to 0.45D.
                collPositions.Add(new Position(-dWidth / 2, -dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(dWidth / 2, -dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2 - dHeight, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2 - dHeight, -parClampDiameter / 2 * Math.Cos(dSpringPartAngle), parClampDiameter / 2 * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(-dWidth / 2 + dHeight, -parClampDiameter / 2 * Math.Cos(dSpringPartAngle), parClampDiameter / 2 * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(-dWidth / 2 + dHeight, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                // Revolved about the X axis through the origin, with axis vector -X. The profile's
                // first edge lies at Z = dCylinderTrick/2, level with the upper face of the gap
                // between the plates.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(collPositions), new Vector(-1, 0, 0), new Position(0, 0, 0), dRevAngle, true));
                collPositions.Clear();

                //Upper spring part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                // Rectangle in the plane Y = -dOuterDiameter*cos(angle), spanning dWidth in X and
                // running from Z = dCylinderTrick/2 up by dDepth. Projected along -Y by
                // dExcludedCenterWidth, it becomes the plate above the gap.
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2 + dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2 + dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(collPositions), new Vector(0, -1, 0), dExcludedCenterWidth, true));
                collPositions.Clear();

                //Lower spring part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                // Mirror of the upper outline below Z = -dCylinderTrick/2, so the two plates stand
                // dCylinderTrick apart (0.004 for D = 0.2).
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2 - dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2 - dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(collPositions), new Vector(0, -1, 0), dExcludedCenterWidth, true));

                #endregion Compute Body

                #region "Compute Hinge"

                // These two positions are reused through Set for the hinges, the stem and both
                // insulation shapes.
                Position startPoint;
                Position endPoint;

                //Right hinge 
                startPoint = new Position(-dWidth / 2, dInnerDiameter * Math.Cos(Math.PI / 4), dInnerDiameter * Math.Sin(Math.PI / 4));
                // The hinge axis runs along X across dWidth at radius dInnerDiameter, 45 degrees
                // from +Y toward +Z: (0.0778, 0.0778) in Y and Z for D = 0.2. Hinge_2 mirrors it
                // to -Z.
                endPoint = new Position(dWidth / 2, dInnerDiameter * Math.Cos(Math.PI / 4), dInnerDiameter * Math.Sin(Math.PI / 4));
                m_Physical.Outputs.Add("Hinge_1", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight * 2, true));

                //Left hinge 
                startPoint.Set(-dWidth / 2, dInnerDiameter * Math.Cos(Math.PI / 4), -dInnerDiameter * Math.Sin(Math.PI / 4));
                endPoint.Set(dWidth / 2, dInnerDiameter * Math.Cos(Math.PI / 4), -dInnerDiameter * Math.Sin(Math.PI / 4));
                m_Physical.Outputs.Add("Hinge_2", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight * 2, true));

                #endregion "Compute Hinge"

                #region "Compute Stem"

                //Stem end points
                startPoint.Set(0, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2, -Math.Sin(dSpringPartAngle) * dOuterDiameter - dDepth);
                // The start point sits at X = 0 and Y = -dInnerDiameter*cos(angle) -
                // (dExcludedCenterWidth - dDepth)/2, about -0.110 - 0.030 = -0.140 for D = 0.2. It
                // starts in Z at the lower plate's bottom face, -dCylinderTrick/2 - dDepth. Adding
                // dBodyLength ends the stem 4*dHeight above the upper plate: Z runs from -0.022 to
                // 0.082.
                endPoint.Set(startPoint.X, startPoint.Y, startPoint.Z + dBodyLength);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight * 1.5, true));

                #endregion "Compute Stem"

                #region "Compute Handle"

                // The handle outline lies in the plane X = -dHeight and is symmetric about the
                // stem's Y. Each Z is measured from -Sin(angle)*dOuterDiameter + dDepth +
                // dCylinderTrick, which equals dCylinderTrick/2 + dDepth, the top face of the
                // upper plate.
                Collection<ICurve> m_Curves = new Collection<ICurve>();
                // Starts 0.1*dHeight below that face so the handle overlaps the plate, then rises
                // at Y offset +1.5h up to 3.6h.
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6)));
                // Arc defined by three positions, moving the outline from Y offset 1.5h at height
                // 3.6h out to 3h at height 5h.
                m_Curves.Add(Graphics3D.CreateArc(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 2, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 4.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5)));
                // The top edge at height 7.5h spans Y offsets +3h to -3h, 6*dHeight wide (0.09 for
                // D = 0.2).
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5)));
                // Mirror of the earlier arc, returning from offset -3h at height 5h to -1.5h at
                // height 3.6h.
                m_Curves.Add(Graphics3D.CreateArc(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 2, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 4.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight)));
                // The closing segment returns to the first position, which CreateComplexString
                // needs for a closed outline to project.
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight)));

                // Projecting along +X by 2*dHeight gives the handle a thickness from X = -dHeight
                // to +dHeight.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(m_Curves), new Vector(1, 0, 0), 2 * dHeight, true));

                #endregion "Compute Handle"

                //Computing Dimesnion for the Insulation Aspect
                double dInsulationDiameter;
                // For a positive diameter 0.075D always exceeds 0.06D, so Max returns dHeight. D =
                // 0.2 with thickness 0.025 gives 0.03 + 0.231 + 0.05 = 0.311.
                dInsulationDiameter = 2 * Math.Max(dHeight, 0.06 * parClampDiameter) + 2.1 * dInnerDiameter + 2 * parInsulationThickness;

                // A thickness at or below 1e-6 takes the else branch. ClampBodyInsulation is then
                // still added, but as a cylinder 0.002 long at the origin with 0.001 as its size
                // argument.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // The cylinder runs along X over dWidth plus the thickness at each end:
                    // ±0.05515 for D = 0.2 and thickness 0.025.
                    startPoint.Set(-dWidth / 2 - parInsulationThickness, 0, 0);
                    endPoint.Set(dWidth / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    startPoint.Set(-0.001, 0, 0);
                    endPoint.Set(0.001, 0, 0);
                    dInsulationDiameter = 0.001;
                }

                //Compute the insulation cylinder representing the clamp body
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(startPoint, endPoint, dInsulationDiameter, true));

                //Compute the insulation cylinder representing the clamp support
                startPoint.Set(-dWidth / 2 - parInsulationThickness, -0.3 * parClampDiameter, -dInnerDiameter * Math.Sin(Math.PI / 9) - parInsulationThickness); // Math.PI/9 Angle 20 deg
                // X spans dWidth widened by the thickness. Y runs from -0.3D down to -D/2 - 4h -
                // thickness - dDepth; the last bracket recomputes dDepth. Z reaches 7.5*dHeight
                // above plate level plus the thickness. D = 0.2 with thickness 0.025 gives corners
                // (-0.0552, -0.06, -0.0626) and (0.0552, -0.205, 0.1239).
                endPoint.Set(dWidth / 2 + parInsulationThickness, -parClampDiameter / 2 - (dHeight * 4 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2), -Math.Sin(Math.PI / 9) * dInnerDiameter + dDepth + dCylinderTrick + dHeight * 7.5 + parInsulationThickness);
                // The same 1e-6 threshold shrinks the box to a 0.002 cube around the origin. Both
                // insulation outputs are therefore added at any thickness.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPoint.Set(-0.001, -0.001, -0.001);
                    endPoint.Set(0.001, 0.001, 0.001);
                }

                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(startPoint, endPoint));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region "User Supports"

        /// <summary>
        /// Uses the same proportions as RunPDB432 but revolves only through π minus the opening,
        /// then adds a transformed second revolution as ClampSegment. The hinges move to angle
        /// dSpringPartAngle on the +Y side and shrink to size dHeight, a Bolt joins them, and the
        /// handle uses straight segments only.
        /// </summary>
        private void RunPDB433(SP3DConnection connection)
        {
            try
            {
                #region "Local variables"

                double dHeight;
                double dWidth;
                double dOuterDiameter;
                double dInnerDiameter;
                double dDepth;
                double dCylinderTrick;
                double dOuterDiameterMin;
                double dSpringPartAngle;
                double dSpringPartAngleDeg;
                double dBodyLength;
                double dExcludedCenterWidth;
                double dRevAngle;

                Collection<Position> collPositions;
                #endregion

                //Check zero
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                #region Compute Body
                dHeight = 0.075 * parClampDiameter;
                dWidth = dHeight;
                dWidth = 2.02 * dHeight + dWidth + dWidth;
                dOuterDiameter = 0.9 * parClampDiameter / 2;
                dInnerDiameter = 1.1 * parClampDiameter / 2;
                dDepth = 1 * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                dCylinderTrick = parClampDiameter * 0.01 * 2;
                if (dCylinderTrick < 0.004)
                    dCylinderTrick = 0.004;
                dOuterDiameterMin = Math.Sqrt(dOuterDiameter * dOuterDiameter - dCylinderTrick * 0.5 * (dCylinderTrick * 0.5));
                dSpringPartAngle = Math.Atan(dCylinderTrick * 0.5 / dOuterDiameterMin);
                dSpringPartAngleDeg = dSpringPartAngle * 2;
                dBodyLength = dHeight * 4 + dDepth * 2 + dCylinderTrick;
                dExcludedCenterWidth = Math.Cos(dSpringPartAngle) * (dInnerDiameter - dOuterDiameter) + dHeight * 4;
                // Half a turn minus the opening, about 3.097 rad for D = 0.2, so ClampBody covers
                // only one side of the ring.
                dRevAngle = System.Math.PI - dSpringPartAngleDeg;
                collPositions = new Collection<Position>();

                //Body Part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(-dWidth / 2, -dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(dWidth / 2, -dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2 - dHeight, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2 - dHeight, -parClampDiameter / 2 * Math.Cos(dSpringPartAngle), parClampDiameter / 2 * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(-dWidth / 2 + dHeight, -parClampDiameter / 2 * Math.Cos(dSpringPartAngle), parClampDiameter / 2 * Math.Sin(dSpringPartAngle)));
                collPositions.Add(new Position(-dWidth / 2 + dHeight, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                LineString3d m_LineString;
                // Kept in a variable because the same profile is revolved twice below.
                m_LineString = Graphics3D.CreateLineString(collPositions);
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(m_LineString, new Vector(-1, 0, 0), new Position(0, 0, 0), dRevAngle, true));
                Revolution3d dctClampSeg;
                // Built with the same arguments as ClampBody; only the transform below sets
                // ClampSegment apart from it.
                dctClampSeg = Graphics3D.CreateRevolution(m_LineString, new Vector(-1, 0, 0), new Position(0, 0, 0), dRevAngle, true);
                Matrix4X4 m_Matrix4X4;
                m_Matrix4X4 = new Matrix4X4();
                // Entry 10 is set to -1. In a zero-based 4x4 array that is the third diagonal
                // element, so if a new matrix starts as identity, this reflects the copy across Z
                // = 0 onto the other side of the ring.
                m_Matrix4X4.SetIndexValue(10, -1);
                dctClampSeg.Transform(m_Matrix4X4);
                m_Physical.Outputs.Add("ClampSegment", dctClampSeg);
                collPositions.Clear();

                //Upper spring part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2 + dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2 + dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), dCylinderTrick / 2));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(collPositions), new Vector(0, -1, 0), dExcludedCenterWidth, true));
                collPositions.Clear();

                //Lower spring part
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                collPositions.Add(new Position(dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2 - dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2 - dDepth));
                collPositions.Add(new Position(-dWidth / 2, -dOuterDiameter * Math.Cos(dSpringPartAngle), -dCylinderTrick / 2));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(collPositions), new Vector(0, -1, 0), dExcludedCenterWidth, true));
                #endregion Compute Body

                #region "Compute Hinge"

                Position startPoint;
                Position endPoint;

                //Right hinge 
                startPoint = new Position(-dWidth / 2, dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle) + 0.5 * dHeight);
                // The hinges sit on the +Y side at angle dSpringPartAngle, offset in Z by half
                // dHeight beyond dInnerDiameter*sin(angle): Y about 0.1100 and Z about ±0.0099 for
                // D = 0.2. Hinge_2 mirrors Hinge_1 to -Z.
                endPoint = new Position(dWidth / 2, dInnerDiameter * Math.Cos(dSpringPartAngle), dInnerDiameter * Math.Sin(dSpringPartAngle) + 0.5 * dHeight);
                m_Physical.Outputs.Add("Hinge_1", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight, true));

                //Left hinge 
                startPoint.Set(-dWidth / 2, dInnerDiameter * Math.Cos(dSpringPartAngle), -dInnerDiameter * Math.Sin(dSpringPartAngle) - 0.5 * dHeight);
                endPoint.Set(dWidth / 2, dInnerDiameter * Math.Cos(dSpringPartAngle), -dInnerDiameter * Math.Sin(dSpringPartAngle) - 0.5 * dHeight);
                m_Physical.Outputs.Add("Hinge_2", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight, true));

                #endregion "Compute Hinge"

                #region "Compute Stem"

                //Stem end points
                startPoint.Set(0, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2, -Math.Sin(dSpringPartAngle) * dOuterDiameter - dDepth);
                // The stem is computed exactly as in RunPDB432, running from the lower plate's
                // bottom to 4*dHeight above the upper plate.
                endPoint.Set(startPoint.X, startPoint.Y, startPoint.Z + dBodyLength);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight * 1.5, true));

                #endregion "Compute Stem"

                #region "Compute Handle"


                Collection<ICurve> m_Curves = new Collection<ICurve>();
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6)));
                // Where RunPDB432 has an arc, a single straight segment joins the same end
                // positions: here from offset 1.5h at height 3.6h to 3h at height 5h.
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 7.5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5)));
                // The matching straight segment on the negative side runs from offset -3h at
                // height 5h to -1.5h at height 3.6h.
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 3, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 5), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick + dHeight * 3.6), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight)));
                m_Curves.Add(Graphics3D.CreateLine(new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 - dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight), new Position(-dHeight, -dInnerDiameter * Math.Cos(dSpringPartAngle) - (dExcludedCenterWidth - dDepth) / 2 + dHeight * 1.5, -Math.Sin(dSpringPartAngle) * dOuterDiameter + dDepth + dCylinderTrick - 0.1 * dHeight)));



                // Same projection as in RunPDB432: the handle spans X from -dHeight to +dHeight.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(m_Curves), new Vector(1, 0, 0), 2 * dHeight, true));

                #endregion "Compute Handle"



                #region "Compute Bolt"
                // The bolt runs along Z at X = 0, with Y set 0.25*dHeight outside the hinge line.
                // Its Z runs from dInnerDiameter*sin(angle) + 0.25h to the negative of that. For D
                // = 0.2 that gives Y about 0.1137 and Z about ±0.0062, between the two hinges.
                startPoint.Set(0, dInnerDiameter * Math.Cos(dSpringPartAngle) + 0.25 * dHeight, dInnerDiameter * Math.Sin(dSpringPartAngle) + 0.25 * dHeight);
                endPoint.Set(0, dInnerDiameter * Math.Cos(dSpringPartAngle) + 0.25 * dHeight, -dInnerDiameter * Math.Sin(dSpringPartAngle) - 0.25 * dHeight);

                m_Physical.Outputs.Add("Bolt", Graphics3D.CreateCylinder(startPoint, endPoint, dHeight, true));

                #endregion "Compute Bolt"

                //Computing Dimesnion for the Insulation Aspect
                double dInsulationDiameter;
                // Insulation sizing and both 1e-6 threshold branches are identical to RunPDB432,
                // so the same worked numbers apply.
                dInsulationDiameter = 2 * Math.Max(dHeight, 0.06 * parClampDiameter) + 2.1 * dInnerDiameter + 2 * parInsulationThickness;

                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    startPoint.Set(-dWidth / 2 - parInsulationThickness, 0, 0);
                    endPoint.Set(dWidth / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    startPoint.Set(-0.001, 0, 0);
                    endPoint.Set(0.001, 0, 0);
                    dInsulationDiameter = 0.001;
                }

                //Compute the insulation cylinder representing the clamp body
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(startPoint, endPoint, dInsulationDiameter, true));

                //Compute the insulation cylinder representing the clamp support
                startPoint.Set(-dWidth / 2 - parInsulationThickness, -0.3 * parClampDiameter, -dInnerDiameter * Math.Sin(Math.PI / 9) - parInsulationThickness); // Math.PI/9 Angle 20 deg
                endPoint.Set(dWidth / 2 + parInsulationThickness, -parClampDiameter / 2 - (dHeight * 4 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2), -Math.Sin(Math.PI / 9) * dInnerDiameter + dDepth + dCylinderTrick + dHeight * 7.5 + parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPoint.Set(-0.001, -0.001, -0.001);
                    endPoint.Set(0.001, 0.001, 0.001);
                }

                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(startPoint, endPoint));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
        #endregion //"Run Methods"
    }
}
