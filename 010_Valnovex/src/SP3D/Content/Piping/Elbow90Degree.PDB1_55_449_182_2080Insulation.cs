/*
 * Builds the insulation solids for a 90-degree elbow symbol and adds them as named outputs to the
 * insulation aspect, choosing the geometry by partDataBasis. For a basis up to 1, 55 or 182 it
 * first derives the elbow radius, tangent lengths, face-to-center distances and arc start from the
 * part parameters, then revolves an insulation profile about an axis offset by the radius and adds
 * a cylinder over each port. For 449 and 2080 it reads face, arc and axis values already held in
 * the shared members and adds separate tangent and flange-port cylinders. Any other basis adds no
 * output. Values it writes back into shared members, such as tangent lengths, radius,
 * parFacetoCenter and flange thicknesses, stay changed after it returns.
 */
using System;
using System.Collections.ObjectModel;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Elbow90Degree: CustomSymbolDefinition
    {
        /// <summary>
        /// Method defined for Insulated aspect insulating part with part data basis values 1, 55, 182, 449 and 2080.
        /// </summary>
         private void RunPDB1_55_449_182_2080Insulation(ReferenceData.Middle.PipeComponent pipeComponent,SP3DConnection connection)
        {
            // Any exception from the calculation or geometry calls is caught here and passed on to
            // the caller.
            try
            {
                
                double insRadius = 0;
                // Despite its name this holds an outer diameter: the pipe or flange diameter plus
                // twice the insulation thickness.
                double insUptoFlange = 0;
         
                //Set the default properties if part data basis is less than or equal to 1
                if (partDataBasis <= 1|| partDataBasis == 55|| partDataBasis == 182)
                {
                    if (partDataBasis <= 1)
                    {
                        tangentLength1 = flangeThickness;
                        tangentLength2 = flangeThickness2;
                        face1ToCenter = parFacetoCenter;
                        face2ToCenter = parFacetoCenter;
                        //
                        // Minimum center to face distance can be set has default value,
                        // If default properties are not set
                        //
                        elbowRadius1 = (parFacetoCenter - flangeThickness) / Math.Tan(bendAngle90Deg / 2);
                        // Each port's radius uses its own flange, as the physical body does, so the
                        // smaller is kept. When bendAngle90Deg is a right angle, tan of half is 1;
                        // with parFacetoCenter 0.2 and flangeThickness2 0.02 the radius is 0.18.
                        elbowRadius2 = (parFacetoCenter - flangeThickness2) / Math.Tan(bendAngle90Deg / 2);
                        // The smaller radius is kept; on a tie elbowRadius1 is used. For example,
                        // with parFacetoCenter 0.2, flangeThickness 0.02 and flangeThickness2 0.03
                        // at a right angle, the radii are 0.18 and 0.17, so 0.17 wins.
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(elbowRadius1, elbowRadius2))
                        {
                            elbowRadius = elbowRadius1;
                        }
                        else
                        {
                            elbowRadius = elbowRadius2;
                        }

                        // Tangent length is whatever of the face-to-center distance the arc does
                        // not use; continuing the example, 0.2 - 0.17 × 1 = 0.03 for both ports.
                        tangentLength1 = face1ToCenter - elbowRadius * Math.Tan(bendAngle90Deg / 2);

                        tangentLength2 = face2ToCenter - elbowRadius * Math.Tan(bendAngle90Deg / 2);
                        // The face distances are rebuilt from the actual angle parAngle, so a
                        // non-right angle changes the face positions while the tangent lengths
                        // stay fixed; at a right angle the example gives 0.17 + 0.03 = 0.2 again.
                        face1ToCenter = elbowRadius * Math.Tan(parAngle / 2) + tangentLength1;

                        face2ToCenter = elbowRadius * Math.Tan(parAngle / 2) + tangentLength2;
                        // The arc begins where the straight tangent ends, so its distance from the
                        // center is the face distance less the tangent.
                        arcStPointToCenter = face1ToCenter - tangentLength1;
                        // The revolution axis sits this far off the port axis, so the bend is
                        // centred at distance elbowRadius.
                        yPosition = elbowRadius;
                    }
                    else
                    {
                        //
                        // Part Data Basis == 55 - E-90Equal, 182 - A-90Unequal
                        //
                        if (partDataBasis == 55)
                        {
                            elbowRadius = parElbowRadius;
                            face1ToCenter = parFacetoCenter;
                            face2ToCenter = parFacetoCenter;
                            tangentLength1 = face1ToCenter - elbowRadius * Math.Tan(bendAngle90Deg / 2);
                            tangentLength2 = face2ToCenter - elbowRadius * Math.Tan(bendAngle90Deg / 2);
                            // Here the arc start is computed directly from the radius, which
                            // equals face1ToCenter minus tangentLength1 after the lines below.
                            arcStPointToCenter = elbowRadius * Math.Tan(parAngle / 2);
                            yPosition = elbowRadius;
                            face1ToCenter = elbowRadius * Math.Tan(parAngle / 2) + tangentLength1;
                            face2ToCenter = elbowRadius * Math.Tan(parAngle / 2) + tangentLength2;
                        }
                        else
                        {
                            if (partDataBasis == 182)
                            {
                                elbowRadius = parFace2toCenter;
                                // Port 1 gets the whole tangent and port 2 none, so the arc runs
                                // right up to face 2; the zero tangent is raised to 0.0001 below.
                                face1ToCenter = parFace2toCenter + parTangentLength1;
                                face2ToCenter = parFace2toCenter;
                                tangentLength1 = parTangentLength1;
                                tangentLength2 = 0;
                                arcStPointToCenter = face2ToCenter;
                                yPosition = elbowRadius;
                            }
                        }
                    }

                    //
                    // Set the default values for tangentLength1 & tangentLength2
                    //
                    if (UtilityFunctions.CompareDoubleLessThan(tangentLength1, 0.0001))
                        tangentLength1 = 0.0001;
                    // These floors keep the port cylinders from having zero length.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, 0.0001))
                        tangentLength2 = 0.0001;
                    //
                    // Create insulation for Body
                    //
                    insRadius = pipeDiameter / 2 + parInsulationThickness;
                    // The body insulation is sized from the flange when the flange is wider than
                    // the pipe.
                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter, pipeDiameter))
                        insRadius = flangeDiameter / 2 + parInsulationThickness;
                    // The unequal-face case below needs face 1's final distance; subtracting
                    // tangentLength1 from it puts the profile at the arc start.
                    parFacetoCenter = face1ToCenter;
                    // A circle no larger than the bend radius stays on one side of the revolution
                    // axis, so it can be revolved directly.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(insRadius, elbowRadius))
                    {
                        Circle3d insArc = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), insRadius);
                        Revolution3d insSolid = Graphics3D.CreateRevolution(insArc, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true);

                        m_InsulationAspect.Outputs.Add("InsulatedBody", insSolid);
                    }
                    else
                    {
                        // This equals -arcStPointToCenter for bases up to 1 and 55, because
                        // face1ToCenter there is arc start plus tangent.
                        double x = -parFacetoCenter + tangentLength1;
                        // This is the height where the insulation circle, centred on the port
                        // axis, meets the plane y = yPosition that holds the revolution axis. For
                        // example, with insRadius 0.15 and elbowRadius 0.09, r = sqrt(0.0225 -
                        // 0.0081) = 0.12.
                        double r = Math.Sqrt(insRadius * insRadius - elbowRadius * elbowRadius);
                        // The points trace a closed profile in the plane x, starting and ending on
                        // the axis line y = yPosition, running round through positive z down to y
                        // = -insRadius and back through negative z, so the revolved solid never
                        // crosses its axis.
                        Collection<Position> positions = new Collection<Position>();
                        positions.Add(new Position(x, yPosition, 0));
                        positions.Add(new Position(x, yPosition, r));
                        positions.Add(new Position(x, yPosition / 2, insRadius));

                        positions.Add(new Position(x, 0, insRadius));
                        positions.Add(new Position(x, -insRadius / 2, insRadius));
                        positions.Add(new Position(x, -insRadius, insRadius / 2));

                        positions.Add(new Position(x, -insRadius, 0));
                        positions.Add(new Position(x, -insRadius, -insRadius / 2));

                        positions.Add(new Position(x, -insRadius / 2, -insRadius));
                        positions.Add(new Position(x, 0, -insRadius));
                        positions.Add(new Position(x, yPosition / 2, -insRadius));
                        positions.Add(new Position(x, yPosition, -r));
                        positions.Add(new Position(x, yPosition, 0));
                        // The same 13 points are passed in order and the first point is repeated
                        // at the end to close the curve.
                        BSplineCurve3d insArc = Graphics3D.CreateBSplineCurve(5, positions);

                        // The axis and sweep angle match the circle case, so both profiles give a
                        // bend of the same extent.
                        Revolution3d insSolid = Graphics3D.CreateRevolution(insArc, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true);

                        m_InsulationAspect.Outputs.Add("InsulatedBody", insSolid);
                    }

                    //
                    // Create insulation for Port1
                    //
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter, 0))
                        insUptoFlange = pipeDiameter + parInsulationThickness * 2;
                    else
                        insUptoFlange = flangeDiameter + parInsulationThickness * 2;
                    // The cylinder runs from the port 1 face along the x axis for tangentLength1;
                    // a zero flange diameter counts as no flange, so the pipe diameter is used.
                    m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(
                            new Position(-face1ToCenter, 0, 0),
                            new Position(-face1ToCenter + tangentLength1, 0, 0),
                            insUptoFlange, true));

                    //
                    // Create insulation for Port2
                    //
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter2, 0))
                        insUptoFlange = pipeDiameter2 + parInsulationThickness * 2;
                    else
                        insUptoFlange = flangeDiameter2 + parInsulationThickness * 2;
                    // Port 2 lies along the direction parAngle from the center in the xy plane; at
                    // a right angle cos is 0 and sin 1, so the cylinder runs down the y axis from
                    // face2ToCenter by tangentLength2.
                    m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(
                            new Position(face2ToCenter * Math.Cos(parAngle), face2ToCenter * Math.Sin(parAngle), 0),
                            new Position((face2ToCenter - tangentLength2) * Math.Cos(parAngle), (face2ToCenter - tangentLength2) * Math.Sin(parAngle), 0),
                            insUptoFlange, true));
                }
                else
                {
                    //
                    // Part data basis 449 - A-90S-S, 2080 - S-90S-S
                    //
                    if (partDataBasis == 449 || partDataBasis == 2080)
                    {
                        // The tangent is the face distance less half the pipe diameter; for
                        // example, face-to-center 0.15 and pipe diameter 0.1 give 0.1.
                        if (partDataBasis == 449)
                            tangentLength2 = parFacetoCenter - pipeDiameter / 2.0;
                        else if (partDataBasis == 2080)
                            tangentLength2 = parFace2toCenter - pipeDiameter / 2.0;

                        // The circle is shifted down by half the insulation thickness and enlarged
                        // by the same half, so its top stays on the bend axis (y = D/2) and the
                        // revolution never crosses that axis.
                        Circle3d insArc = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, -parInsulationThickness / 2.0, 0), new Vector(1, 0, 0), pipeDiameter / 2.0 + parInsulationThickness / 2.0);

                        // The revolution uses arcStPointToCenter and yPosition as they already
                        // stand in the shared members, as this branch does not set them.
                        m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(insArc, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                        // The minimum is applied after tangentLength2 is derived, so a face
                        // distance below half the pipe diameter still yields a short cylinder.
                        if (UtilityFunctions.CompareDoubleLessThan(tangentLength1, 0.0001))
                            tangentLength1 = 0.0001;
                        if (UtilityFunctions.CompareDoubleLessThan(tangentLength2, 0.0001))
                            tangentLength2 = 0.0001;

                        //Insulation for tangent portion 1
                        insUptoFlange = pipeDiameter + 2 * parInsulationThickness;
                        // The tangent cylinders use only the pipe diameters, while the flange
                        // cylinders below take the larger of flange and pipe.
                        m_InsulationAspect.Outputs.Add("InsTanPortion_1", Graphics3D.CreateCylinder(
                            new Position(-face1ToCenter, 0, 0),
                            new Position(-face1ToCenter + tangentLength1, 0, 0),
                            insUptoFlange, true));
                        //Insulation for tangent portion 2
                        insUptoFlange = pipeDiameter2 + 2 * parInsulationThickness;
                        // Port 2 is placed on the y axis directly, which matches the general
                        // parAngle form only at a right angle.
                        m_InsulationAspect.Outputs.Add("InsTanPortion_2",
                            Graphics3D.CreateCylinder(
                            new Position(0, face2ToCenter, 0),
                            new Position(0, face2ToCenter - tangentLength2, 0),
                            insUptoFlange, true));

                        // A zero flange thickness is raised to 0.0001 and written back to the
                        // shared member.
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness, 0))
                        {
                            flangeThickness = 0.0001;
                        }

                        // Math.Max makes a zero or small flange diameter fall back to the pipe
                        // diameter.
                        insUptoFlange = Math.Max(flangeDiameter, pipeDiameter) + 2 * parInsulationThickness;
                        // The flange cover is longer than the flange by one insulation thickness,
                        // so it also covers the flange's inner face.
                        m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(
                            new Position(-face1ToCenter, 0, 0),
                            new Position(-face1ToCenter + flangeThickness + parInsulationThickness, 0, 0),
                            insUptoFlange, true));

                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                        {
                            flangeThickness2 = 0.0001;
                        }

                        insUptoFlange = Math.Max(flangeDiameter2, pipeDiameter2) + 2 * parInsulationThickness;
                        // This mirrors port 1, running from face 2 toward the center by flange
                        // thickness plus insulation thickness.
                        m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(
                            new Position(0, face2ToCenter, 0),
                            new Position(0, face2ToCenter - flangeThickness2 - parInsulationThickness, 0),
                            insUptoFlange, true));
                    }
                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }
}
