/*
 * Builds the piping ports and the physical and insulation solids for three tee layouts, chosen per
 * part data basis: 829, 830/831 and 832. The run lies along X centred on the origin, and the
 * branch leaves in the XY plane at parAngle. The 829 layout adds a fourth port straight down along
 * -Z. Each method reads port sizes through GetPipingPortData, which writes the shared fields
 * pipeDiam, flangeThick, flangeDiam, cptOffset and depth. Later reads overwrite earlier ones, so
 * the order of those calls decides which port's sizes the next piece of geometry uses. Insulation
 * pieces use the matching pipe or flange diameter plus twice parInsulationThickness.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Linq;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class Tee : CustomSymbolDefinition
    {
        //PDB829---Tee-Reduced straight portion of Tees
        private void RunPDB829(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Reused to hold each of the four nozzles just before it is added to the physical
            // outputs.
            PipeNozzle port;
            double insThick;
            double insdiam;
            Position StartPosition;
            Position EndPosition;
            double runHalfLength;
            double runLength;
            int index;
            Projection3d Port1Cylinder;
            Projection3d InsPort1Cylinder;
            // Sizes for ports 2 to 4 go into these locals. The shared fields keep port 1 sizes
            // until port 2 is read, which happens after the run body insulation is built.
            double flangeThick2 = 0;
            double flangeThick4 = 0;
            double flangeDiam2 = 0;
            double flangeDiam4 = 0;
            double p_ASLengthUnSpecified;
            double pipeDiam4 = 0;
            double flangeDiam3 = 0;
            double pipeDiam3 = 0;
            double flangeThick3 = 0;
            // Creates four ports: port 1 at -X, port 2 at +X, port 3 on the angled branch and port
            // 4 down -Z. It then insulates the run, each flange and both branches.
            try
            {
                //Check for the zero flats
                if (UtilityFunctions.CompareDoubleEqualTo(parFace3toCenter, 0))
                    parFace3toCenter = parFace1toCenter;
                //Get Port1 data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                // Port 1 nozzle length is the whole run less the port 1 flange. For example,
                // parFace1toCenter 0.2 and flangeThick 0.03 give 2*0.2-0.03 = 0.37.
                p_ASLengthUnSpecified = 2 * parFace1toCenter - flangeThick;
                port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), p_ASLengthUnSpecified, true, true);
                m_Physical.Outputs.Add("Noz_", port);
                // Port 2 is placed without a length, on +X opposite port 1.
                port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace1toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", port);
                // Port 3 faces outward at parAngle in the XY plane with its face parFace3toCenter
                // from the centre. Port 4 uses the same distance but points along -Z.
                port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), parFace3toCenter, true, true);
                m_Physical.Outputs.Add("PNoz2", port);
                port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, new Position(0, 0, -parFace3toCenter), new Vector(0, 0, -1), parFace3toCenter, true, true);
                m_Physical.Outputs.Add("PNoz3", port);
                //Insulation
                StartPosition = new Position();
                EndPosition = new Position();
                // The run lies from -parFace1toCenter to +parFace1toCenter, so runLength is its
                // full length. Positions below are measured from the port 1 face as -runHalfLength +
                // offset.
                runHalfLength = parFace1toCenter;
                runLength = 2 * parFace1toCenter;
                index = 0;
                // A port 1 flange collar is drawn only for a nonzero flange thickness. Its length
                // is flangeThick plus insulation, capped at the run length. For example, 0.03+0.05
                // = 0.08 < 0.4 gives a cylinder from x -0.2 to -0.12.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(runLength, (flangeThick + parInsulationThickness)))
                    {
                        insThick = (flangeThick + parInsulationThickness);
                    }
                    else
                    {
                        insThick = runLength;
                    }
                    StartPosition.Set(-runHalfLength, 0, 0);
                    EndPosition.Set(-runHalfLength + insThick, 0, 0);
                    insdiam = flangeDiam + (2 * parInsulationThickness);
                    Port1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                    index += 1;
                    m_Insulation.Outputs.Add("ObjIns_" + index.ToString(), Port1Cylinder);
                }
                // Run body insulation starts behind the port 1 flange and reaches the port 2 face,
                // using port 1 pipe diameter.
                insdiam = pipeDiam + (2 * parInsulationThickness);
                StartPosition.Set(-runHalfLength + flangeThick, 0, 0);
                // The run body ends at runLength - runHalfLength, which is +parFace1toCenter, the
                // port 2 face.
                EndPosition.Set(runLength - runHalfLength, 0, 0);
                InsPort1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                index += 1;
                m_Insulation.Outputs.Add("ObjIns_" + index.ToString(), InsPort1Cylinder);
                // These reads overwrite pipeDiam with port 2's value, and cptOffset and depth end
                // holding port 4's values. Port 3 and port 4 sizes go into their own locals.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick2, ref flangeDiam2, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam4, ref flangeThick4, ref flangeDiam4, ref cptOffset, ref depth, true);
                // Port 2 collar mirrors port 1. It starts at the +X face and extends back toward
                // the centre by flangeThick2 plus insulation, capped at runLength.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    insThick = (flangeThick2 + parInsulationThickness);
                    if (UtilityFunctions.CompareDoubleGreaterThan(insThick, runLength))
                    {
                        insThick = runLength;
                    }
                    StartPosition.Set(runLength - runHalfLength, 0, 0);
                    EndPosition.Set(runLength - runHalfLength - insThick, 0, 0);
                    insdiam = flangeDiam2 + (2 * parInsulationThickness);
                    Port1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                    index += 1;
                    m_Insulation.Outputs.Add("ObjIns_" + index.ToString(), Port1Cylinder);
                }
                // Port 3 collar runs along the branch direction, from the face inward by
                // flangeThick3 plus insulation, with no cap.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
                {
                    insdiam = (flangeDiam3 + (2 * parInsulationThickness));
                    StartPosition.Set(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0);
                    EndPosition.Set((parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle), (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), 0);
                    Port1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                    index += 1;
                    m_Insulation.Outputs.Add("ObjIns_" + index.ToString(), Port1Cylinder);
                }
                // bodyIndex records whether the port 4 collar has taken the name "InsulatedBody".
                // If it has, the branch 3 cylinder below is stored as "InsulatedPort1" instead.
                int bodyIndex = 0;
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick4, 0))
                {
                    insdiam = (flangeDiam4 + (2 * parInsulationThickness));
                    // Port 4 collar runs from the face at z = -parFace3toCenter up toward the
                    // centre.
                    StartPosition.Set(0, 0, -parFace3toCenter);
                    EndPosition.Set(0, 0, -(parFace3toCenter - flangeThick4 - parInsulationThickness));
                    insdiam = (flangeDiam4 + (2 * parInsulationThickness));
                    Port1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                    bodyIndex++;
                    m_Insulation.Outputs.Add("InsulatedBody", Port1Cylinder);
                }
                // Branch 3 insulation fills from where the port 3 collar ends to the origin. With
                // no port 3 flange, flangeThick3 stays 0, so it starts parInsulationThickness
                // inside the face.
                StartPosition.Set((parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle), (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), 0);
                EndPosition.Set(0, 0, 0);
                insdiam = pipeDiam3 + 2 * parInsulationThickness;
                Projection3d m_AS1Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                if (bodyIndex == 0)
                    m_Insulation.Outputs.Add("InsulatedBody", m_AS1Cylinder);
                else
                    m_Insulation.Outputs.Add("InsulatedPort1", m_AS1Cylinder);

                // Branch 4 insulation does the same along -Z. Its output name uses a fixed index
                // of 1.
                StartPosition.Set(0, 0, -(parFace3toCenter - flangeThick4 - parInsulationThickness));
                EndPosition.Set(0, 0, 0);
                insdiam = pipeDiam4 + 2 * parInsulationThickness;
                Projection3d m_AS2Cylinder = Graphics3D.CreateCylinder(StartPosition, EndPosition, insdiam, true);
                index = 1;
                m_Insulation.Outputs.Add("ObjCyl2_" + index.ToString(), m_AS2Cylinder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //PDB830_831---Reduced of the Branch-Concentric and Eccentric Reducer
        private void RunPDB830_831(PipeComponent pipeComponent, SP3DConnection connection)
        {
            int iDataBasis;
            Position Location;
            Position Location1;
            Projection3d Cylinder;
            int i;
            double depth2 = 0;
            double Diam1;
            double Diam2, pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, insThick, insdiam;
            // Draws a short stub on the run, a curved reducing branch swept from a circle, ports 1
            // and 2, and matching insulation including flange collars.
            try
            {
                // For basis 830, the port 2 centre distance is derived from the overall length.
                // For example, parFacetoFace 0.5 and parFace1toCenter 0.2 give parFace2toCenter
                // 0.3. For 831 the supplied value is used.
                iDataBasis = pipeComponent.PartDataBasis;
                if (iDataBasis == 830)
                {
                    parFace2toCenter = parFacetoFace - parFace1toCenter;
                }
                //Get the Port 1 data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                //Create artificial length as in CS to match the shape
                Location = new Position();
                Location1 = new Position();
                // The stub spans 70% to 100% of parFace2toCenter along +X, with 1.4 times the port
                // 1 pipe diameter. For example, 0.3 and 0.1 give x 0.21 to 0.3 and diameter 0.14.
                Location.Set(0.7 * parFace2toCenter, 0, 0);
                Location1.Set(parFace2toCenter, 0, 0);
                Cylinder = Graphics3D.CreateCylinder(Location, Location1, 1.4 * pipeDiam, true);
                i = 1;
                m_Physical.Outputs.Add("ObjCyl_" + i.ToString(), Cylinder);
                //Get Port2 data
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset, ref depth2, true);
                //Determine the distance from center of surface pipe to the outer-most point of branch
                //This also determines the end of the nozzle
                if (UtilityFunctions.CompareDoubleGreaterThan(parAngle, (Math.PI / 2)))
                {
                    // Above 90 degrees the bend distance is shortened by the port 2 depth read
                    // into depth2. At 90 degrees or less it is the full parFace3toCenter.
                    Diam1 = parFace3toCenter - depth2;
                    Diam2 = parFace3toCenter - depth2;
                }
                else
                {
                    Diam1 = parFace3toCenter;
                    Diam2 = parFace3toCenter;
                }
                //Business as usual logic
                Circle3d P3Circle = Graphics3D.CreateCircle(new Position(-Diam2, 0, 0), new Vector(-1, 0, 0), pipeDiam2 / 2.0);
                // The port 2 bore circle sits at x = -Diam2 facing -X. It is revolved by parAngle
                // about a Z-parallel axis through (-Diam1, Diam1, 0), which lies Diam1 from the
                // circle centre, so the swept tube has bend radius Diam1.
                Position Vertex = new Position(-Diam1, Diam1, 0);
                Vector Xaxis = new Vector(0.0, 0.0, 1.0);
                Revolution3d P3Surface = Graphics3D.CreateRevolution(P3Circle, Xaxis, Vertex, parAngle, true);
                m_Physical.Outputs.Add("PNoz1", P3Surface);
                // Port 1 is read again so the shared fields hold port 1 sizes before the port 1
                // nozzle is created.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                //Place the SP PortBasedAxisNozzle
                double port1 = parFace1toCenter + parFace2toCenter + 0.0254;
                // Port 1 nozzle length spans both centre distances plus 0.0254. For example,
                // 0.2+0.3+0.0254 = 0.5254.
                PipeNozzle port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), port1, true, true);
                m_Physical.Outputs.Add("PNoz2", port);
                // The shared fields hold port 2 sizes while the port 2 nozzle is placed on the
                // branch. The port 1 read that follows restores pipeDiam, flangeThick and
                // flangeDiam for the run insulation.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz3", port);
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                //Create artificial length as in CS to match the shape
                Location.Set(0.7 * parFace2toCenter, 0, 0);
                Location1.Set(parFace2toCenter, 0, 0);
                // The insulated stub spans the same X range, with diameter 1.4 times pipeDiam plus
                // twice the insulation.
                Cylinder = Graphics3D.CreateCylinder(Location, Location1, 1.4 * pipeDiam + 2 * parInsulationThickness, true);
                i = 1;
                m_Insulation.Outputs.Add("ObjCyl_" + i.ToString(), Cylinder);
                //Business as usual logic
                //If padd thick > surf pipe rad
                insThick = pipeDiam2 / 2 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThan(Diam1, insThick))
                {
                    insThick = (Diam1 - 0.0001);
                }
                P3Circle = Graphics3D.CreateCircle(new Position(-Diam2, 0, 0), new Vector(-1, 0, 0), insThick);
                Vertex.Set(-Diam1, Diam1, 0);
                Xaxis.Set(0.0, 0.0, 1.0);
                P3Surface = Graphics3D.CreateRevolution(P3Circle, Xaxis, Vertex, parAngle, true);
                i = 1;
                m_Insulation.Outputs.Add("CurSur_" + i.ToString(), P3Surface);
                double Diam3 = 0;
                // Diam3 is the insulated run length measured from the port 1 face. For 830,
                // parFacetoFace equals parFace1toCenter+parFace2toCenter through the derivation
                // above, so both bases agree. Any other basis leaves Diam3 at 0.
                if (iDataBasis == 830)
                {
                    Diam3 = parFacetoFace;
                }
                else if (iDataBasis == 831)
                {
                    Diam3 = parFace1toCenter + parFace2toCenter;
                }
                i = 0;
                // The port 1 collar is drawn only for a nonzero flange thickness, with length
                // flangeThick plus insulation capped at Diam3.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(Diam3, (flangeThick + parInsulationThickness)))
                    {
                        insThick = (flangeThick + parInsulationThickness);
                    }
                    else
                    {
                        insThick = Diam3;
                    }
                    Location.Set(-parFace1toCenter, 0, 0);
                    Location1.Set(-parFace1toCenter + insThick, 0, 0);
                    insdiam = (flangeDiam + (2 * parInsulationThickness));
                    Projection3d Port1Cylinder = Graphics3D.CreateCylinder(Location, Location1, insdiam, true);
                    i++;
                    m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), Port1Cylinder);
                }
                insdiam = (pipeDiam + (2 * parInsulationThickness));
                Location.Set(-parFace1toCenter + flangeThick, 0, 0);
                // The body ends at Diam3 - parFace1toCenter. For example, 0.5-0.2 = 0.3, which is
                // the parFace2toCenter end of the stub.
                Location1.Set(Diam3 - parFace1toCenter, 0, 0);
                Projection3d P3Cylinder = Graphics3D.CreateCylinder(Location, Location1, insdiam, true);
                i++;
                m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), P3Cylinder);
                // flangeThick2 and flangeDiam2 still describe port 2 from the first port 2 read.
                // The later port 2 read wrote only the shared fields.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    insdiam = (flangeDiam2 + (2 * parInsulationThickness));
                    Location.Set(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0);
                    Location1.Set((parFace3toCenter - flangeThick2 - parInsulationThickness) * Math.Cos(parAngle), (parFace3toCenter - flangeThick2 - parInsulationThickness) * Math.Sin(parAngle), 0);
                    P3Cylinder = Graphics3D.CreateCylinder(Location, Location1, insdiam, true);
                    i++;
                    m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), P3Cylinder);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //PDB832---Reduced Concentric and Eccentric Tees
        private void RunPDB832(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Draws a curved branch for port 3, places three ports, and adds insulation for the
            // curved branch, the run body and each flanged port.
            try
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                //Get Port2 Data
                double flangeThick3 = 0, flangeDiam3 = 0, pipeDiam2 = 0, pipeDiam3 = 0, flangeThick2 = 0, flangeDiam2 = 0;
                // Both the port 2 and port 3 reads overwrite the shared depth field, so the bend
                // distance below uses port 3's depth.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset, ref depth, true);
                //Get Port3 Data
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset, ref depth, true);
                //Determine the distance from center of surface pipe to the outer-most point of branch
                //This also determines the end of the nozzle
                double Diam1, Diam2;
                // At 90 degrees or more the bend distance is pulled back by that depth. Below 90
                // it is parFace3toCenter.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parAngle, (Math.PI / 2)))
                {
                    Diam1 = parFace3toCenter - depth;
                    Diam2 = parFace3toCenter - depth;
                }
                else
                {
                    Diam1 = parFace3toCenter;
                    Diam2 = parFace3toCenter;
                }
                //If PD2 > pipe OD, PD2 = OD
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam3, pipeDiam))
                {
                    // The branch bore is limited to the port 1 pipe diameter.
                    pipeDiam3 = pipeDiam;
                }
                Circle3d P3Circle = Graphics3D.CreateCircle(new Position(-Diam2, 0, 0), new Vector(-1, 0, 0), pipeDiam3 / 2.0);
                Position Vertex = new Position(-Diam1, Diam1, 0);
                Vector Xaxis = new Vector(0.0, 0.0, 1.0);
                Revolution3d P3Surface = Graphics3D.CreateRevolution(P3Circle, Xaxis, Vertex, parAngle, true);
                int i = 1;
                m_Physical.Outputs.Add("CurSur_" + i.ToString(), P3Surface);
                // Re-reading port 1 also resets depth to port 1's value, which is what
                // parSeat3toCenter uses below.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                //Commonly used port faces
                double port1 = parFacetoFace;
                // Port 1 nozzle length is the full face-to-face length. Port 2 sits at
                // parFacetoFace - parFace1toCenter; for example, 0.5-0.2 = 0.3.
                PipeNozzle port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), port1, true, true);
                m_Physical.Outputs.Add("PNoz1", port);
                port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace - parFace1toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", port);
                port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz3", port);

                //Insulation aspect
                //cutsur
                double insThick = 0;
                double insdiam;
                //If PD2 > pipe OD, PD2 = OD
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(pipeDiam3, pipeDiam))
                {
                    pipeDiam3 = pipeDiam;
                }
                // parSeat3toCenter is the port 3 face distance less depth. Above 90 degrees the
                // bend uses it directly; otherwise adding depth back gives parFace3toCenter. For
                // example, 0.15 and 0.02 give 0.13 or 0.15.
                parSeat3toCenter = parFace3toCenter - depth;
                insThick = (pipeDiam3 / 2 + parInsulationThickness);
                //If angle > 90 deg. Seat Depth
                if (UtilityFunctions.CompareDoubleGreaterThan(parAngle, (Math.PI / 2)))
                {
                    Diam1 = parSeat3toCenter;
                    Diam2 = parSeat3toCenter;
                }
                else
                {
                    Diam1 = parSeat3toCenter + depth;
                    Diam2 = parSeat3toCenter + depth;
                }
                //If padd thick > surf pipe rad
                if (UtilityFunctions.CompareDoubleLessThan(Diam1, insThick))
                {
                    // As on the physical side, the insulated radius is clamped just under the bend
                    // distance so the circle stays off the revolution axis.
                    insThick = (Diam1 - 0.0001);
                }
                P3Circle = Graphics3D.CreateCircle(new Position(-Diam2, 0, 0), new Vector(-1, 0, 0), insThick);
                Vertex.Set(-Diam1, Diam1, 0);
                Xaxis.Set(0.0, 0.0, 1.0);
                P3Surface = Graphics3D.CreateRevolution(P3Circle, Xaxis, Vertex, parAngle, true);
                i = 1;
                m_Insulation.Outputs.Add("CurSur_" + i.ToString(), P3Surface);

                Position P3Pos1;
                Position P3Pos2;
                //Cylinder for Port1
                P3Pos1 = new Position();
                P3Pos2 = new Position();
                i = 0;
                // The port 1 collar length is flangeThick plus insulation, capped at
                // parFacetoFace.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (flangeThick + parInsulationThickness)))
                    {
                        insThick = (flangeThick + parInsulationThickness);
                    }
                    else
                    {
                        insThick = parFacetoFace;
                    }
                    P3Pos1.Set(-parFace1toCenter, 0, 0);
                    P3Pos2.Set(-parFace1toCenter + insThick, 0, 0);
                    insdiam = (flangeDiam + (2 * parInsulationThickness));
                    Projection3d Port1Cylinder = Graphics3D.CreateCylinder(P3Pos1, P3Pos2, insdiam, true);
                    i = i + 1;
                    m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), Port1Cylinder);
                }


                //Cylinder for the body
                insdiam = (pipeDiam + (2 * parInsulationThickness));
                // Body insulation runs from behind the port 1 flange to the port 2 face.
                P3Pos1.Set(-parFace1toCenter + flangeThick, 0, 0);
                P3Pos2.Set(parFacetoFace - parFace1toCenter, 0, 0);
                Projection3d P3Cylinder = Graphics3D.CreateCylinder(P3Pos1, P3Pos2, insdiam, true);
                i = i + 1;
                m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), P3Cylinder);

                //Cylinder for Port2
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // The port 2 collar extends back from its face by flangeThick2 plus
                    // insulation, with no cap.
                    P3Pos1.Set(parFacetoFace - parFace1toCenter, 0, 0);
                    insThick = (flangeThick2 + parInsulationThickness);
                    P3Pos2.Set(parFacetoFace - parFace1toCenter - insThick, 0, 0);
                    insdiam = (flangeDiam2 + (2 * parInsulationThickness));
                    P3Cylinder = Graphics3D.CreateCylinder(P3Pos1, P3Pos2, insdiam, true);
                    i = i + 1;
                    m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), P3Cylinder);
                }

                //Cylinder for Port3
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
                {
                    // The port 3 collar runs along the branch direction, from the face inward by
                    // flangeThick3 plus insulation.
                    insdiam = (flangeDiam3 + (2 * parInsulationThickness));
                    P3Pos1.Set(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0);
                    P3Pos2.Set((parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle), (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), 0);
                    Projection3d port3Cylinder = Graphics3D.CreateCylinder(P3Pos1, P3Pos2, insdiam, true);
                    i = i + 1;
                    m_Insulation.Outputs.Add("ObjIns_" + i.ToString(), port3Cylinder);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
