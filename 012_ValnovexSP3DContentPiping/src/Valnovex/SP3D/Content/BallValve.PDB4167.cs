/*
 * Builds the physical and insulation graphics for a four-port ball valve. The face-to-face length
 * is split into f1, from port 1's face to the origin, and f2, from the origin to port 2's face,
 * and flange and pipe data is read for ports 1 to 4. Body, stem, jacket, nozzle and operator
 * outputs go to m_Physical; padded copies of the same shapes go to m_Insulation. Most sizes are
 * fractions of f1, f2 and port 1's flange diameter. The pos1, pos2 and polygon objects are shared
 * by all steps, so each step must Set or Clear them before use.
 */
using Valnovex.SP3D;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// The pipe component and connection are passed on unchanged to the port-data lookups, the
        /// nozzle helpers and operator creation. Each output is added under a fixed name.
        /// </summary>
        private void RunPDB4167(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Face-to-face is checked here because it is split into f1 and f2 below and every
                // x extent derives from those two values.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace"); 

                double f1, f2;
                f1 = parFace1toCenter;
                // For example, a face-to-face of 0.3 with face 1 to center of 0.12 gives f1 = 0.12
                // and f2 = 0.18, so port 1's face sits at x = -0.12 and port 2's face at x = 0.18.
                f2 = parFacetoFace - parFace1toCenter;
                // Slot i of each array holds the data for port i+1, so portFlangeDiam[0] is port
                // 1's flange diameter.
                double[] portPipeDiam = new double[5];
                double[] portFlangeThick = new double[5];
                double[] portFlangeDiam = new double[5];
                double[] portCptOffset = new double[5]; 
                double[] portDepth = new double[5];

                // Each call writes its results through ref into one slot of every array, so each
                // port's five values share the same index.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref portPipeDiam[0], ref portFlangeThick[0], ref portFlangeDiam[0], ref portCptOffset[0], ref portDepth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref portPipeDiam[1], ref portFlangeThick[1], ref portFlangeDiam[1], ref portCptOffset[1], ref portDepth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref portPipeDiam[2], ref portFlangeThick[2], ref portFlangeDiam[2], ref portCptOffset[2], ref portDepth[2], true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref portPipeDiam[3], ref portFlangeThick[3], ref portFlangeDiam[3], ref portCptOffset[3], ref portDepth[3], true);
                
                // These two positions are reused as the end points of every cylinder below and are
                // reset by Set each time.
                Position pos1 = new Position(), pos2 = new Position();
                Vector vec = new Vector();

                // Geometry of the ball valve body
                pos1.Set(0.25 * f2, 0, 0);
                // With f2 = 0.18 the left cone spans x = 0.045 to 0.063, and the ball body spans
                // 0.0675 to 0.0855. The two are separated by a short gap.
                pos2.Set(0.35 * f2, 0, 0);
                // The left cone and the ball body are short cylinders placed at fixed fractions of
                // f2, all sized from port 1's flange diameter.
                Projection3d cylLeftCone = Graphics3D.CreateCylinder(pos1, pos2, 0.9 * portFlangeDiam[0], true);
                m_Physical.Outputs.Add("LeftCone", cylLeftCone);
                pos1.Set(0.375 * f2, 0, 0);
                pos2.Set(0.475 * f2, 0, 0);
                Projection3d cylValveBody = Graphics3D.CreateCylinder(pos1, pos2, 0.9 * portFlangeDiam[0], true);
                m_Physical.Outputs.Add("ValveBody", cylValveBody);
                
                // This profile is closed by repeating its first point, and it lies in the xy plane
                // with y >= 0, so revolving it about x gives a solid body out to port 2's flange.
                Collection<Position> polygon = new Collection<Position>();
                polygon.Add(new Position(0.475 * f2, 0, 0));
                polygon.Add(new Position(0.475 * f2, 0.95 * portFlangeDiam[0] / 4, 0)); 
                // Along x the profile stops at port 2's flange back face (f2 minus its thickness),
                // not at f2, which leaves the flange zone free. With f2 = 0.18 and a thickness of
                // 0.02, the step sits at 0.85 * 0.16 = 0.136.
                polygon.Add(new Position(0.85 * (f2 - portFlangeThick[1]), 0.95 * portFlangeDiam[0] / 4, 0));  
                polygon.Add(new Position(0.875 * (f2 - portFlangeThick[1]), 0.9 * portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(0.975 * (f2 - portFlangeThick[1]), 0.9 * portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(f2 - portFlangeThick[1], 0.95 * portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(f2 - portFlangeThick[1], 0, 0));
                polygon.Add(new Position(0.475 * f2, 0, 0));
                LineString3d string1 = Graphics3D.CreateLineString(polygon);
                // A full 2π turn about the x axis through the origin makes the profile's y values
                // into radii, so 0.95 * flangeDiam / 4 becomes a diameter of about half the flange
                // diameter.
                Revolution3d revRightBody = Graphics3D.CreateRevolution(string1, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Physical.Outputs.Add("RightCone", revRightBody);

                // Body stem
                polygon.Clear();
                // The stem profile is revolved about the y axis instead, so the stem stands up from the
                // body. Its x extent scales with the bore length f1 minus port 1's flange thickness.
                polygon.Add(new Position(0, portFlangeDiam[0] / 4, 0));
                // All x values here are negative. With f1 = 0.12 and flange thickness 0.02 the
                // base term is 0.1, so the steps fall at x = -0.05, -0.06 and -0.07. Revolving
                // about y turns these into radii of a stepped collar.
                polygon.Add(new Position(-0.5 * (f1 - portFlangeThick[0]), portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(-0.5 * (f1 - portFlangeThick[0]), 0.935 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 0.935 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 1.1 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 1.1 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 1.2 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(0, 1.2 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(0, portFlangeDiam[0] / 4, 0));
                LineString3d string2 = Graphics3D.CreateLineString(polygon);
                Revolution3d revVavleBodyStem = Graphics3D.CreateRevolution(string2, new Vector(0, 1, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Physical.Outputs.Add("VavleBodyStem", revVavleBodyStem);

                // Stem extension
                polygon.Clear();
                // This closed outline in the xy plane runs from the collar (1.1 to 1.25 of half
                // the flange diameter) up to parOffsetFrmValCen, with a crossbar between 0.95 and
                // 1.05 of that offset. It repeats its first point at the end.
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 1.1 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 1.25 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 1.25 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 0.95 * parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 0.95 * parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 0.95 * parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 1.05 * parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.25 * (f1 - portFlangeThick[0]), 1.05 * parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.25 * (f1 - portFlangeThick[0]), parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.5 * (f1 - portFlangeThick[0]), parOffsetFrmValCen, 0));
                polygon.Add(new Position(-0.5 * (f1 - portFlangeThick[0]), 1.2 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 1.2 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.6 * (f1 - portFlangeThick[0]), 1.1 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(-0.7 * (f1 - portFlangeThick[0]), 1.1 * portFlangeDiam[0] / 2, 0));
                LineString3d string3 = Graphics3D.CreateLineString(polygon);
                // The outline is pushed 0.15 * f1 along +z, which is 0.018 for f1 = 0.12, giving a
                // flat plate of that thickness.
                Projection3d projStem1 = Graphics3D.CreateProjection(string3, new Vector(0, 0, 1), 0.15 * f1, true);
                m_Physical.Outputs.Add("StemExtension1", projStem1);

                Matrix4X4 matrix = new Matrix4X4();
                matrix.SetIdentity();
                // A half turn about y maps (x, y, z) to (-x, y, -z). The copy therefore lands on
                // the +x side, mirroring the first plate, and extends toward -z instead of +z.
                matrix.Rotate(Math.PI, new Vector(0, 1, 0));
                Projection3d projStem2 = Graphics3D.CreateProjection(string3, new Vector(0, 0, 1), 0.15 * f1, true);
                projStem2.Transform(matrix);
                m_Physical.Outputs.Add("StemExtension2", projStem2);

                // A short collar along y, from 0.6 to 0.65 times port 1's flange diameter, with
                // diameter 0.9 * (f1 - flange thickness).
                pos1.Set(0, 1.2 * portFlangeDiam[0] / 2, 0);
                pos2.Set(0, 1.3 * portFlangeDiam[0] / 2, 0);
                Projection3d cylStem1 = Graphics3D.CreateCylinder(pos1, pos2, 0.9 * (f1 - portFlangeThick[0]), true);
                m_Physical.Outputs.Add("StemExtension3", cylStem1);
                pos1.Set(0, 1.2 * portFlangeDiam[0] / 2, 0);
                // The stem shaft rises along y from the collar to the operator offset
                // parOffsetFrmValCen, with a diameter slightly below the collar's.
                pos2.Set(0, parOffsetFrmValCen, 0);
                Projection3d cylStem2 = Graphics3D.CreateCylinder(pos1, pos2, 0.8 * (f1 - portFlangeThick[0]), true);
                m_Physical.Outputs.Add("StemExtension4", cylStem2);

                // Partial Jacket
                polygon.Clear();
                // hh is the length of the flat part of the jacket next to port 1. For example,
                // 0.45 * 0.1 = 0.045.
                double hh = 0.45 * (f1 - portFlangeThick[0]);
                // The jacket profile starts at port 1's flange back face (x = thickness - f1) and
                // tapers to 0.25 * f2, which is where the left cone begins, so the jacket meets
                // it.
                polygon.Add(new Position(portFlangeThick[0] - f1, 0, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1, 1.2 * portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1 + hh, 1.2 * portFlangeDiam[0] / 4, 0));
                polygon.Add(new Position(0.25 * f2, 0.9 * portFlangeDiam[0] / 2, 0));
                polygon.Add(new Position(0.25 * f2, 0, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1, 0, 0));
                LineString3d rectanglePartialJacket = Graphics3D.CreateLineString(polygon);
                Revolution3d revPartialJacket = Graphics3D.CreateRevolution(rectanglePartialJacket, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true); 
                m_Physical.Outputs.Add("PartialJacket", revPartialJacket);

                // Create nozzles
                Position portPos = new Position(-f1, 0, 0);
                Vector portDir = new Vector(-1, 0, 0);
                PipeNozzle pipingPort1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, portPos, portDir, true, true);
                m_Physical.Outputs.Add("PNoz1", pipingPort1);

                // The same portPos and portDir objects are reset for each nozzle.
                portPos.Set(f2, 0, 0);
                portDir.Set(1, 0, 0);
                PipeNozzle pipingPort2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portPos, portDir, true, true);
                m_Physical.Outputs.Add("PNoz2", pipingPort2);

                // Port 3 sits above the run at z = +parInletOutletYOffset and points in +z. Its
                // length argument equals that offset, which is the distance from the port face to
                // the run axis. Its x is measured as f1 minus parInletOutletXOffset.
                portPos.Set(f1 - parInletOutletXOffset, 0, parInletOutletYOffset);
                portDir.Set(0, 0, 1);
                PipeNozzle nozzle3 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, portPos, portDir, parInletOutletYOffset, true, true);
                m_Physical.Outputs.Add("PNoz3", nozzle3);

                // Port 4 mirrors port 3 below the run, at negative z and pointing in -z.
                portPos.Set(f1 - parInletOutletXOffset, 0, -parInletOutletYOffset);
                portDir.Set(0, 0, -1);
                PipeNozzle nozzle4 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, portPos, portDir, parInletOutletYOffset, true, true);
                m_Physical.Outputs.Add("PNoz4", nozzle4);

                // The operator sits at the origin. Its first direction lies in the xz plane at
                // parHandwheelAngle from +x: 0 gives +x, and π/2 gives +z. Its second direction is
                // +y, along the stem.
                ComponentOcc valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (valveOperator != null)
                {
                    // The stem offset is copied to the operator only when it is non-null and
                    // exposes that interface. The output below is added either way, even when
                    // CreateOperator returned null.
                    if (valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                }
                m_Physical.Outputs.Add("ValveOperator", valveOperator);

                // Create Insulation around ball body
                pos1.Set(0.25 * f2, 0, 0);
                pos2.Set(0.475 * f2, 0, 0);
                Projection3d insBody = Graphics3D.CreateCylinder(pos1, pos2, 0.9 * portFlangeDiam[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("BallInsulation", insBody);

                // Insulation around right body
                polygon.Clear();
                // This profile is the right-body profile with each radius raised by the insulation
                // thickness. Its inner edge also lifts off the axis by that thickness.
                polygon.Add(new Position(0.475 * f2, 0, 0));
                polygon.Add(new Position(0.475 * f2, 0.95 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(0.85 * (f2 - portFlangeThick[1]), 0.95 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(0.875 * (f2 - portFlangeThick[1]), 0.9 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(0.975 * (f2 - portFlangeThick[1]), 0.9 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(f2 - portFlangeThick[1], 0.95 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(f2 - portFlangeThick[1], parInsulationThickness, 0));
                polygon.Add(new Position(0.475 * f2, parInsulationThickness, 0));
                LineString3d insRightBody = Graphics3D.CreateLineString(polygon);
                Revolution3d revInsRightBody = Graphics3D.CreateRevolution(insRightBody, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                m_Insulation.Outputs.Add("InsLongFlange", revInsRightBody);

                // Insulation around stem extension
                pos1.Set(-0.7 * (f1 - portFlangeThick[0]) - parInsulationThickness, 1.05 * parOffsetFrmValCen, -0.001 - parInsulationThickness);
                pos2.Set(0.7 * (f1 - portFlangeThick[0]) + parInsulationThickness, 0.935 * portFlangeDiam[0] / 2, 0.001 + parInsulationThickness);
                Projection3d insStemBox = Graphics3D.CreateBox(pos1, pos2);
                m_Insulation.Outputs.Add("InsStemExtension", insStemBox);

                // Insulation around partial Jacket
                polygon.Clear();
                // The jacket profile again, with every y value lifted by the insulation thickness.
                polygon.Add(new Position(portFlangeThick[0] - f1, parInsulationThickness, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1, 1.2 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1 + hh, 1.2 * portFlangeDiam[0] / 4 + parInsulationThickness, 0));
                polygon.Add(new Position(0.25 * f2, 0.9 * portFlangeDiam[0] / 2 + parInsulationThickness, 0));
                polygon.Add(new Position(0.25 * f2, parInsulationThickness, 0));
                polygon.Add(new Position(portFlangeThick[0] - f1, parInsulationThickness, 0));
                LineString3d insRectanglePartialJacket = Graphics3D.CreateLineString(polygon);
                Revolution3d insRevPartialJacket = Graphics3D.CreateRevolution(insRectanglePartialJacket, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                m_Insulation.Outputs.Add("InsPartialJacket", insRevPartialJacket);

                // Insulation around ports
                double maxPortDiameter1 = Math.Max(portFlangeDiam[0], portPipeDiam[0]) + 2 * parInsulationThickness;
                double maxPortDiameter2 = Math.Max(portFlangeDiam[1], portPipeDiam[1]) + 2 * parInsulationThickness;

                // Port insulation is drawn only when the flange thickness exceeds 0.000001. Ports
                // without a flange thickness get none.
                if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[0], 0.000001))
                {
                    // The port 1 cylinder runs from the port face inward by the flange thickness
                    // plus the insulation thickness.
                    pos1.Set(-f1, 0, 0);
                    pos2.Set(-(f1 - portFlangeThick[0] - parInsulationThickness), 0, 0);
                    // When flange thickness plus insulation exceeds the face-to-face, the cylinder
                    // is clamped at the opposite face. For example, a 0.28 flange thickness with
                    // 0.03 insulation against a 0.3 valve would otherwise overshoot.
                    if (UtilityFunctions.CompareDoubleGreaterThan((portFlangeThick[0] + parInsulationThickness), parFacetoFace))
                    {
                        pos2.Set(f2, 0, 0);
                    }
                    Projection3d insPort1 = Graphics3D.CreateCylinder(pos1, pos2, maxPortDiameter1, true);
                    m_Insulation.Outputs.Add("InsPort1", insPort1);
                }
                if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[1], 0.000001))
                {
                    // Port 2 mirrors port 1, running from x = f2 inward toward -x. It is clamped
                    // at port 1's face when it would overshoot.
                    pos1.Set(f2, 0, 0);
                    pos2.Set(f2 - portFlangeThick[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleGreaterThan((portFlangeThick[1] + parInsulationThickness), parFacetoFace))
                    {
                        pos2.Set(-f1, 0, 0);
                    }
                    Projection3d insPort2 = Graphics3D.CreateCylinder(pos1, pos2, maxPortDiameter2, true);
                    m_Insulation.Outputs.Add("InsPort2", insPort2);
                }
                // Side-port insulation is skipped when that port's flange diameter is zero.
                if (!UtilityFunctions.CompareDoubleEqualTo(portFlangeDiam[2], 0))
                {
                    pos1.Set(f1 - parInletOutletXOffset, 0, parInletOutletYOffset);
                    // This runs from the port face back toward the run by the flange thickness plus
                    // the insulation thickness.
                    pos2.Set(f1 - parInletOutletXOffset, 0, parInletOutletYOffset - portFlangeThick[2] - parInsulationThickness);
                    Projection3d insPort3 = Graphics3D.CreateCylinder(pos1, pos2, portFlangeDiam[2] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPort3", insPort3);
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(portFlangeDiam[3], 0))
                {
                    pos1.Set(f1 - parInletOutletXOffset, 0, -parInletOutletYOffset);
                    // Port 4 sits below the run, so its cylinder runs toward the run axis by
                    // adding, not subtracting, the flange and insulation thickness.
                    pos2.Set(f1 - parInletOutletXOffset, 0, -parInletOutletYOffset + portFlangeThick[3] + parInsulationThickness);
                    Projection3d insPort4 = Graphics3D.CreateCylinder(pos1, pos2, portFlangeDiam[3] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPort4", insPort4);
                }
 
            }
            catch (Exception e)
            {
                // Exceptions from any step propagate to the caller. Outputs added before the
                // failure stay in their collections.
                throw e;
            }
        }
    }
}
