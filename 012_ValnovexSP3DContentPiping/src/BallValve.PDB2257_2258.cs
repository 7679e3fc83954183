/*
 * Builds the physical and insulation solids, the two pipe ports and an optional operator for two
 * ball valve symbol variants, as members of the partial BallValve class. Each method first fills
 * the shared port fields (pipeDiam, flangeThick, flangeDiam and their port 2 twins) from the pipe
 * component. It then derives body lengths from the face-to-face parameters and adds named solids
 * to m_Physical and insulation shells to m_Insulation. RunPDB2257 places port 1 at
 * -parFace1toCenter, so its body can sit off-centre, while RunPDB2258 centres everything on the
 * origin. Because the geometry reads those fields, the port data calls must run first in each
 * method.
 */
using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Content.Piping;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds a straight valve along the x axis with two bolted boxes on the port 2 side, each
        /// held by four corner studs and hex nuts, and a stacked cylinder-cone-cylinder stem along
        /// +y. The origin is the valve centre, port 1 lies at -parFace1toCenter and port 2 at
        /// parFacetoFace - parFace1toCenter.
        /// </summary>
        private void RunPDB2257(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Get the valid inputs
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
                // Port 2 data fills the separate "2" fields, which are used only by the port 2
                // insulation at the end of this method.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Set the attribute values
                double parOffsetFrmValCenValue = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 1.5 * pipeDiam : parOffsetFrmValCen;
                double cylinder1Length = parFace1toCenter - flangeThick;
                // Each length runs from the centre to the inner flange face on one side. For
                // example, parFacetoFace 0.3, parFace1toCenter 0.1 and both flange thicknesses
                // 0.02 give cylinder1Length 0.08 and cylinder2Length 0.18.
                double cylinder2Length = parFacetoFace - parFace1toCenter - flangeThick2;

                // The main run spans -cylinder1Length to +cylinder2Length, stopping one flange
                // thickness short of each port face. With the example numbers that is -0.08 to
                // 0.18, against ports at -0.1 and 0.2.
                Position startPosition = new Position(-cylinder1Length, 0, 0);
                Position endPosition = new Position(cylinder2Length, 0, 0);
                Projection3d aspect = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam, true);
                m_Physical.Outputs.Add("LeftCone", aspect);
                
                // The first box covers 0.35 to 0.5 of cylinder2Length along x and ±0.75 pipeDiam
                // in y and z. startPosition and endPosition are reused through the rest of the
                // method and reset with Set before each solid.
                startPosition.Set(0.35 * cylinder2Length, -0.75 * pipeDiam, -0.75 * pipeDiam);
                endPosition.Set(.5 * cylinder2Length, 0.75 * pipeDiam, .75 * pipeDiam);
                Projection3d aspect1 = Graphics3D.CreateBox(startPosition, endPosition);
                m_Physical.Outputs.Add("ValveBody", aspect1);

                // The second box covers 0.55 to 0.7 of cylinder2Length, leaving a gap of 0.05 of
                // cylinder2Length between the two boxes.
                startPosition.Set(0.55 * cylinder2Length, -0.75 * pipeDiam, -0.75 * pipeDiam);
                endPosition.Set(.7 * cylinder2Length, 0.75 * pipeDiam, .75 * pipeDiam);
                aspect1 = Graphics3D.CreateBox(startPosition, endPosition);
                m_Physical.Outputs.Add("RightCone", aspect1);
                double height;
                Vector vec = new Vector();
                int outputCount = 0;
                
                // The j and k loops visit the four corners at ±0.65 pipeDiam. Math.Pow(-1, k)
                // gives -1 for k = 1 and +1 for k = 2, and Math.Pow(-1, j + 1) gives -1 for j = 0
                // and +1 for j = 1. The (y, z) order is therefore (-,-), (+,-), (-,+), (+,+), and
                // the outputs are named _1 to _4 in that order.
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 1; k <= 2; k++)
                    {
                       Position position1 = new Position(0.35 * cylinder2Length,
                           Math.Pow(-1, k) * 0.65 * pipeDiam,
                           Math.Pow(-1, j + 1) * 0.65 * pipeDiam);

                        Vector normal = new Vector(1, 0, 0);
                        Circle3d circle = Graphics3D.CreateCircle(position1, normal, 0.25 * pipeDiam);

                        // Projecting 0.15 of cylinder2Length along +x from x = 0.35 makes each
                        // circle solid end at 0.5, matching the first box's x range.
                        height = 0.15 * cylinder2Length;
                        vec.Set(1, 0, 0);
                        Projection3d aspect2 = Graphics3D.CreateProjection(circle, vec, height, true);
                        outputCount++;
                        m_Physical.Outputs.Add("Circle1_" + outputCount, aspect2);

                    }
                }
               
                // The counter resets here because this loop uses the distinct prefix Circle2_.
                // These solids run from 0.55 to 0.7 of cylinder2Length, matching the second box.
                outputCount = 0;
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 1; k <= 2; k++)
                    {
                        
                        Position position1 = new Position(0.55 * cylinder2Length,
                           Math.Pow(-1, k) * 0.65 * pipeDiam,
                           Math.Pow(-1, j + 1) * 0.65 * pipeDiam);

                        Vector normal = new Vector(1, 0, 0);
                        Circle3d circle = Graphics3D.CreateCircle(position1, normal, 0.25 * pipeDiam);

                        height = 0.15 * cylinder2Length;
                        vec.Set(1, 0, 0);
                        Projection3d aspect2 = Graphics3D.CreateProjection(circle, vec, height, true);
                        outputCount++;
                        m_Physical.Outputs.Add("Circle2_" + outputCount, aspect2);
                        
                    }
                }

                outputCount = 0;
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 1; k <= 2; k++)
                    {
                        // Each stud runs from 0.25 to 0.8 of cylinder2Length at the same four
                        // corners, so it passes through both boxes and sticks out 0.1 beyond each
                        // outer face.
                        startPosition.Set(0.25 * cylinder2Length,
                            Math.Pow(-1, k) * 0.65 * pipeDiam,
                            Math.Pow(-1, j + 1) * 0.65 * pipeDiam);
                        endPosition.Set(0.8 * cylinder2Length,
                            Math.Pow(-1, k) * 0.65 * pipeDiam,
                            Math.Pow(-1, j + 1) * 0.65 * pipeDiam);
    
                        Projection3d aspect2 = Graphics3D.CreateCylinder(startPosition, endPosition, 0.15 * pipeDiam, true);
                        outputCount++;
                        m_Physical.Outputs.Add("Stud_" + outputCount, aspect2);
                    }
                }

                // The circumradius is 0.225 × pipeDiam × cos 30°, about 0.1949 × pipeDiam, which
                // is 0.0195 for pipeDiam 0.1.
                double circumradius = (0.45 / 2) * pipeDiam * Math.Cos(Math.PI / 6);
                SymbolGeometryHelper stemHexagon = new SymbolGeometryHelper();
                stemHexagon.ActivePosition = new Position(0.0, 0.0, 0.0);
                // The helper stays at the origin with a fixed orientation. Each hexagon is built
                // there and then moved to its corner by its own translation matrix.
                stemHexagon.SetOrientation(new Vector(1, 0, 0), new Vector(0, 1, 0));

                outputCount = 0;
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 1; k <= 2; k++)
                    {
                        // These nuts take a depth of -0.065 × cylinder2Length and are moved to x =
                        // 0.35, the outer face of the first box. The second set uses the opposite
                        // sign at x = 0.70, so the two sets of prisms extend in opposite x
                        // directions from their faces.
                        Projection3d hexagon1 = Graphics3D.CreatePolygon(ref stemHexagon, 6, circumradius, -0.065 * cylinder2Length, true);

                        Vector moveFrHex1 = new Vector(0.35 * cylinder2Length,
                                                       Math.Pow(-1, k) * 0.65 * pipeDiam,
                                                       Math.Pow(-1, j + 1) * 0.65 * pipeDiam);
                        Matrix4X4 trnsfrmMtr = new Matrix4X4();
                        trnsfrmMtr.Translate(moveFrHex1);
                        hexagon1.Transform(trnsfrmMtr);

                        outputCount++;
                        m_Physical.Outputs.Add("Hexagon_" + outputCount, hexagon1);
                    }
                }

                // outputCount is not reset before this loop, so these nuts continue as Hexagon_5
                // to Hexagon_8 and their names stay distinct from the first four.
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 1; k <= 2; k++)
                    {
                        Projection3d hexagon1 = Graphics3D.CreatePolygon(ref stemHexagon, 6, circumradius, 0.065 * cylinder2Length, true);

                        Vector moveFrHex1 = new Vector(0.70 * cylinder2Length,
                                                       Math.Pow(-1, k) * 0.65 * pipeDiam,
                                                       Math.Pow(-1, j + 1) * 0.65 * pipeDiam);
                        Matrix4X4 trnsfrmMtr = new Matrix4X4();
                        trnsfrmMtr.Translate(moveFrHex1);
                        hexagon1.Transform(trnsfrmMtr);

                        outputCount++;
                        m_Physical.Outputs.Add("Hexagon_" + outputCount, hexagon1);
                    }
                }

                // The stem rises along +y from the pipe surface at 0.5 pipeDiam. It uses 0.8, 0.9
                // and 1.0 of the offset, so with pipeDiam 0.1 and the default offset of 0.15 the
                // sections span 0.05–0.12, 0.12–0.135 and 0.135–0.15.
                startPosition.Set(0, 0.5 * pipeDiam, 0);
                endPosition.Set(0, 0.8 * parOffsetFrmValCenValue, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, 0.6 * parWidth, true);
                m_Physical.Outputs.Add("TopCylinder1", aspect);

                startPosition.Set(0, 0.8 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, 0.9 * parOffsetFrmValCenValue, 0);
                // The cone receives half-widths, 0.3 and 0.4 × parWidth, in the same way
                // InsTopCone below halves its diameters. Its ends therefore step from the width of
                // TopCylinder1 toward that of TopCylinder2.
                Cone3d coneAspect = Graphics3D.CreateCone(startPosition, endPosition, 0.6 * parWidth / 2, 0.8 * parWidth / 2, true);
                m_Physical.Outputs.Add("TopCone", coneAspect);

                startPosition.Set(0, 0.9 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, parOffsetFrmValCenValue, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, parWidth, true);
                m_Physical.Outputs.Add("TopCylinder2", aspect);
                
                // Create Nozzles
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace - parFace1toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                // Any exception while creating or configuring the operator is swallowed. The
                // symbol is still built with its geometry and nozzles, but without a ValveOperator
                // output.
                try
                {
                    // Create Valve Operator
                    ComponentOcc oValveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, 
                        new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                    // The resolved offset, including the 1.5 × pipeDiam fallback, is passed to the
                    // operator only when the operator exposes that interface.
                    if (oValveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        oValveOperator.SetPropertyValue(parOffsetFrmValCenValue, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    m_Physical.Outputs.Add("ValveOperator", oValveOperator);
                }
                catch 
                {
                    // do not add the Valve Operator
                }

                // Insulation
                startPosition.Set(-cylinder1Length, 0, 0);
                endPosition.Set(cylinder2Length, 0, 0);
                // Each insulation solid grows the matching physical width by 2 ×
                // parInsulationThickness, which is one thickness on each side.
                double dia = pipeDiam + 2 * parInsulationThickness;
                Projection3d projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("BallInsulation", projPort);

                // The insulation boxes use a half-size of 0.875 pipeDiam rather than 0.75, and add
                // the insulation thickness on every side and at both x ends.
                startPosition.Set(0.35 * cylinder2Length - parInsulationThickness, -0.875 * pipeDiam - parInsulationThickness, -0.875 * pipeDiam - parInsulationThickness);
                endPosition.Set(.5 * cylinder2Length + parInsulationThickness, 0.875 * pipeDiam + parInsulationThickness, .875 * pipeDiam + parInsulationThickness);
                Projection3d iBoxAsp1 = Graphics3D.CreateBox(startPosition, endPosition);
                m_Insulation.Outputs.Add("InsBox1", iBoxAsp1);

                startPosition.Set(0.55 * cylinder2Length - parInsulationThickness, -0.875 * pipeDiam - parInsulationThickness, -0.875 * pipeDiam - parInsulationThickness);
                endPosition.Set(.7 * cylinder2Length + parInsulationThickness, 0.875 * pipeDiam + parInsulationThickness, .875 * pipeDiam + parInsulationThickness);
                iBoxAsp1 = Graphics3D.CreateBox(startPosition, endPosition);
                m_Insulation.Outputs.Add("InsBox2", iBoxAsp1);

                //InsTopCylinder1
                startPosition.Set(0, 0.5 * pipeDiam, 0);
                endPosition.Set(0, 0.8 * parOffsetFrmValCenValue, 0);
                dia = 0.6 * parWidth + 2 * parInsulationThickness;
                Projection3d iCyliAsp = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsTopCylinder1", iCyliAsp);

                //InsTopCone
                startPosition.Set(0, 0.8 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, 0.9 * parOffsetFrmValCenValue, 0);
                dia = 0.6 * parWidth + 2 * parInsulationThickness;
                double dia2 = 0.8 * parWidth + 2 * parInsulationThickness;
                Cone3d iConeAsp = Graphics3D.CreateCone(startPosition, endPosition, dia / 2, dia2 / 2, true);
                m_Insulation.Outputs.Add("InsTopCone", iConeAsp);

                //InsTopCylinder2
                startPosition.Set(0, 0.9 * parOffsetFrmValCenValue - parInsulationThickness, 0);
                endPosition.Set(0, parOffsetFrmValCenValue, 0);
                dia = parWidth + 2 * parInsulationThickness;
                iCyliAsp = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsTopCylinder2", iCyliAsp);

                
                // Insulation Insulated - Port 1
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    startPosition.Set(-parFace1toCenter, 0, 0);
                    endPosition.Set(-parFace1toCenter + flangeThick + parInsulationThickness, 0, 0);
                    dia = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    Projection3d insPort1 = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                    m_Insulation.Outputs.Add("InsPort1", insPort1);
                }

                // Insulation Insulated - Port 2
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    startPosition.Set(parFacetoFace - parFace1toCenter, 0, 0);
                    // For port 2 the cylinder starts at the port face and ends inward toward the
                    // centre, mirroring port 1.
                    endPosition.Set(parFacetoFace - parFace1toCenter - flangeThick2 - parInsulationThickness, 0, 0);
                    dia = Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness;
                    Projection3d insPort2 = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                    m_Insulation.Outputs.Add("InsPort2", insPort2);
                }

            }
            catch (Exception ex)
            {
                // Any failure outside the operator block is passed on to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Builds a symmetric valve centred on the origin. Short pipe stubs sit at each end, with a
        /// pair of wider cylinders at 0.1–0.2 of the body length. A full revolution of an
        /// elliptical arc about the x axis forms the body, and three stacked stem cylinders rise
        /// along +y. parFace1toCenter is not read here, so both ports sit at ±parFacetoFace / 2.
        /// </summary>
        private void RunPDB2258(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Get the valid inputs
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Set the attribute values
                double parOffsetFrmValCenValue = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 1.2 * pipeDiam : parOffsetFrmValCen;
                double parValCenLineToBotValue = UtilityFunctions.CompareDoubleEqualTo(parValCenLineToBot, 0) ? .7 * pipeDiam : parValCenLineToBot;
                // cylinder1Length is the span between the two inner flange faces. parFacetoFace
                // 0.3 with flange thicknesses of 0.02 each gives 0.26, so the body runs from -0.13
                // to 0.13.
                double cylinder1Length = parFacetoFace - flangeThick - flangeThick2;

                // Create the remaininf physical aspects
                Position startPosition = new Position(-0.5 * cylinder1Length, 0, 0);
                Position endPosition = new Position(-0.4 * cylinder1Length, 0, 0);
                Projection3d aspect = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam, true);
                m_Physical.Outputs.Add("LeftCone", aspect);

                // This stub is created from the outer end inward, from 0.5 to 0.4 of the length,
                // mirroring LeftCone.
                startPosition.Set(0.5 * cylinder1Length, 0, 0);
                endPosition.Set(0.4 * cylinder1Length, 0, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam, true);
                m_Physical.Outputs.Add("ValveBody", aspect);

                // RightCone and Cylinder1 butt together at 0.15 of the length and share the same
                // diameter. Together they form one band from 0.1 to 0.2 of cylinder1Length.
                startPosition.Set(0.1 * cylinder1Length, 0, 0);
                endPosition.Set(0.15 * cylinder1Length, 0, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, 2 * parValCenLineToBotValue, true);
                m_Physical.Outputs.Add("RightCone", aspect);

                startPosition.Set(0.15 * cylinder1Length, 0, 0);
                endPosition.Set(0.2 * cylinder1Length, 0, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, 2 * parValCenLineToBotValue, true);
                m_Physical.Outputs.Add("Cylinder1", aspect);
                
                // Create rotated elliptical arc (valve body style)
                Vector revAxis = new Vector(1, 0, 0);
                // The arc's centre is offset to y = -0.5 × pipeDiam, and its major axis of 0.4 ×
                // cylinder1Length lies along x. The arc therefore spans the body from -0.4 to 0.4
                // of the length in x.
                Position ellipsePosition = new Position(0, -0.5 * pipeDiam, 0);
                Vector ellipseMajorAxis = new Vector(0.4 * cylinder1Length, 0, 0);
                // The ratio is minor over major. pipeDiam 0.1 and cylinder1Length 0.26 give 0.025
                // / 0.104, about 0.2404. A zero cylinder1Length makes the divisor zero, so the
                // ratio becomes infinite.
                double ratio = (0.25 * pipeDiam) / (0.4 * cylinder1Length);
                double startAngle = 0.0;
                double endAngle = Math.PI;
                Vector normal = new Vector(0, 0, -1);
                EllipticalArc3d ellipseArc = Graphics3D.CreateEllipticalArc(ellipsePosition, normal, ellipseMajorAxis, ratio, startAngle, endAngle);
                // The same Position object is reset to the origin after the arc is created, so
                // that it serves as the point on the revolution axis. The half arc from 0 to π is
                // then swept a full 2π about the x axis.
                ellipsePosition.Set(0, 0, 0);
                Revolution3d revolution = Graphics3D.CreateRevolution(ellipseArc, revAxis, ellipsePosition, 2 * Math.PI, true);
                m_Physical.Outputs.Add("Ellipse", revolution);

                //TopCylinder1
                startPosition.Set(0, 0.5 * pipeDiam, 0);
                // The stem steps through 0.875, 0.925 and 1.0 of the offset. With pipeDiam 0.1 and
                // the default offset of 0.12, the sections span 0.05–0.105, 0.105–0.111 and
                // 0.111–0.12, with widths 0.6, 0.8 and 1.0 × parWidth.
                endPosition.Set(0, 0.875 * parOffsetFrmValCenValue, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, 0.6 * parWidth, true);
                m_Physical.Outputs.Add("TopCylinder1", aspect);

                //TopCylinder2
                startPosition.Set(0, 0.875 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, 0.925 * parOffsetFrmValCenValue, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, 0.8 * parWidth, true);
                m_Physical.Outputs.Add("TopCylinder2", aspect);
                
                //TopCylinder3
                startPosition.Set(0, 0.925 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, parOffsetFrmValCenValue, 0);
                aspect = Graphics3D.CreateCylinder(startPosition, endPosition, parWidth, true);
                m_Physical.Outputs.Add("TopCylinder3", aspect);
                
                // Create Nozzles
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);
                
                try
                {
                    // Create Valve Operator
                    ComponentOcc oValveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, 
                        new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                    if (oValveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        oValveOperator.SetPropertyValue(parOffsetFrmValCenValue, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    m_Physical.Outputs.Add("ValveOperator", oValveOperator);
                }
                catch 
                {
                    // do not add the Valve Operator
                }
                
                // Insulation
                //BallInsulation
                startPosition.Set(-0.5 * cylinder1Length, 0, 0);
                endPosition.Set(-0.4 * cylinder1Length, 0, 0);
                double dia = pipeDiam + 2 * parInsulationThickness;
                Projection3d projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("BallInsulation", projPort);

                //InsCylinder1
                startPosition.Set(0.5 * cylinder1Length, 0, 0);
                endPosition.Set(0.4 * cylinder1Length, 0, 0);
                dia = pipeDiam + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsCylinder1", projPort);

                //InsCylinder2
                startPosition.Set(0.1 * cylinder1Length - parInsulationThickness, 0, 0);
                endPosition.Set(0.15 * cylinder1Length, 0, 0);
                dia = 2 * parValCenLineToBotValue + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsCylinder2", projPort);

                //InsCylinder3
                startPosition.Set(0.15 * cylinder1Length, 0, 0);
                endPosition.Set(0.2 * cylinder1Length + parInsulationThickness, 0, 0);
                dia = 2 * parValCenLineToBotValue + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsCylinder3", projPort);

                //Calculate ratio for insulation EllipticalArc
                revAxis.Set(1, 0, 0);
                ellipsePosition.Set(0, -0.5 * pipeDiam, 0);
                // The insulated ellipse grows both semi-axes by the insulation thickness. The
                // example with t = 0.025 gives a major of 0.129 and a minor of 0.05, for a ratio
                // of about 0.3876.
                ellipseMajorAxis.Set(0.4 * cylinder1Length + parInsulationThickness, 0, 0);
                ratio = (0.25 * pipeDiam + parInsulationThickness) / (0.4 * cylinder1Length + parInsulationThickness);
                startAngle = 0.0;
                endAngle = Math.PI;
                normal.Set(0, 0, -1);
                ellipseArc = Graphics3D.CreateEllipticalArc(ellipsePosition, normal, ellipseMajorAxis, ratio, startAngle, endAngle);
                ellipsePosition.Set(0, 0, 0);
                revolution = Graphics3D.CreateRevolution(ellipseArc, revAxis, ellipsePosition, 2 * Math.PI, true);
                m_Insulation.Outputs.Add("InsEllipse", revolution);

                //InsTopCylinder1
                startPosition.Set(0, 0.5 * pipeDiam, 0);
                endPosition.Set(0, 0.875 * parOffsetFrmValCenValue, 0);
                dia = 0.6 * parWidth + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsTopCylinder1", projPort);

                //InsTopCylinder2
                startPosition.Set(0, 0.875 * parOffsetFrmValCenValue, 0);
                endPosition.Set(0, 0.925 * parOffsetFrmValCenValue, 0);
                dia = 0.8 * parWidth + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsTopCylinder2", projPort);

                //InsTopCylinder3
                startPosition.Set(0, 0.925 * parOffsetFrmValCenValue - parInsulationThickness, 0);
                endPosition.Set(0, parOffsetFrmValCenValue, 0);
                dia = parWidth + 2 * parInsulationThickness;
                projPort = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                m_Insulation.Outputs.Add("InsTopCylinder3", projPort);

                // Insulation Insulated - Port 1
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // The start, -cylinder1Length / 2 - flangeThick, equals -parFacetoFace / 2
                    // only when both flange thicknesses are equal. For example, thicknesses of
                    // 0.02 and 0.03 with parFacetoFace 0.3 give a start of -0.145 against a port
                    // at -0.15.
                    startPosition.Set(-cylinder1Length / 2 - flangeThick, 0, 0);
                    endPosition.Set(-cylinder1Length / 2 + parInsulationThickness, 0, 0);
                    dia = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    Projection3d insPort1 = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                    m_Insulation.Outputs.Add("InsPort1", insPort1);
                }

                // Insulation Insulated - Port 2
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // Port 2 insulation mirrors port 1. It runs from the outer flange face inward
                    // past the body end by one insulation thickness.
                    startPosition.Set(cylinder1Length / 2 + flangeThick2, 0, 0);
                    endPosition.Set(cylinder1Length / 2 - parInsulationThickness, 0, 0);
                    dia = Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness;
                    Projection3d insPort2 = Graphics3D.CreateCylinder(startPosition, endPosition, dia, true);
                    m_Insulation.Outputs.Add("InsPort2", insPort2);
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the operator block is passed on to the caller.
                throw ex;
            }
        }
    }
}
