/*
 * Builds the 3D symbol graphics for a tee in two variants. One has a cubic central body with
 * straight ends on the X axis and on -Y. The other has a straight run along X and a branch whose
 * port lies at parAngle in the XY plane. Each method reads every port's pipe diameter, flange
 * thickness, flange diameter, offset and depth through UtilityFunctions.GetPipingPortData. It then
 * adds solids and pipe nozzles to m_Physical.Outputs and insulation solids to m_Insulation.Outputs
 * under fixed names. Sizes come from fields of the partial Tee class such as parFacetoFace,
 * parFacetoCenter and parInsulationThickness, so these must hold values before either method runs.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Content.Piping;
using Valnovex.SP3D.CommonSymbolFunctions;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Symbol definition class.
    /// </summary>
    public partial class Tee : CustomSymbolDefinition
    {
        //Body
        private void RunPDB3319(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds the variant with a cube of side MaxD at the origin, run ends on X at
            // ±parFacetoFace/2 and the branch end on -Y at parFacetoCenter; the catch passes any
            // exception on to the caller.
            try
            {
                // One slot per port, with index 0 to 2 for ports 1 to 3, each filled through the
                // ref arguments below.
                double[] pipeDiameter = new double[3];
                double[] flangeDiameter = new double[3];
                double[] flangeThickness = new double[3];
                double[] cptOffset = new double[3];
                double[] depth = new double[3];

                // All three reads pass true as the last argument, and every size used later in
                // this method comes from them.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter[0], ref flangeThickness[0],
                    ref flangeDiameter[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter[1], ref flangeThickness[1],
                    ref flangeDiameter[1], ref cptOffset[1], ref depth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiameter[2], ref flangeThickness[2],
                    ref flangeDiameter[2], ref cptOffset[2], ref depth[2], true);

                // The central box is sized from the larger of the port 1 and port 3 pipe
                // diameters. Port 2's diameter is not used, so the run cylinders start at ±MaxD/2,
                // on the box faces.
                double MaxD = Math.Max(pipeDiameter[0], pipeDiameter[2]);

                // The corners are opposite, so the box is a cube of side MaxD centred on the
                // origin; pipe diameters 0.1, 0.08 and 0.12 give MaxD 0.12 and corners at ±0.06.
                Position point1 = new Position((MaxD / 2), (MaxD / 2), (MaxD / 2));
                Position point2 = new Position(-(MaxD / 2), -(MaxD / 2), -(MaxD / 2));
                Projection3d projBox = Graphics3D.CreateBox(point1, point2);
                m_Physical.Outputs.Add("Output1", projBox);

                // The port 1 cylinder starts on the box face at x = -MaxD/2 and runs in -X.
                point1.Set(-(MaxD / 2), 0, 0);
                // Each run cylinder stops short of its face by that port's flange thickness.
                // For example, parFacetoFace 0.3 and thickness 0.02 end it at x = -0.13.
                point2.Set(-((parFacetoFace / 2) - flangeThickness[0]), 0, 0);
                Projection3d projCylinder = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[0], true);
                m_Physical.Outputs.Add("Output2", projCylinder);
                // Port 2's cylinder mirrors port 1 in +X but takes its own pipe diameter and
                // flange thickness.
                point1.Set((MaxD / 2), 0, 0);
                point2.Set(((parFacetoFace / 2) - flangeThickness[1]), 0, 0);
                projCylinder = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[1], true);
                m_Physical.Outputs.Add("Output3", projCylinder);
                // The branch cylinder runs down -Y from the box face and is measured with
                // parFacetoCenter rather than parFacetoFace.
                point1.Set(0, -(MaxD / 2), 0);
                point2.Set(0, -(parFacetoCenter - flangeThickness[2]), 0);
                projCylinder = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[2], true);
                m_Physical.Outputs.Add("Output4", projCylinder);

                //Create a pipe nozzle
                Position position = new Position(-(parFacetoFace / 2), 0, 0);
                Vector direction = new Vector(-1, 0, 0);
                // Each nozzle sits on its port face and points outward along the axis of that end;
                // the port number passed here matches the index read above.
                PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, position, direction, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);

                //Create a pipe nozzle
                position.Set((parFacetoFace / 2), 0, 0);
                direction.Set(1, 0, 0);
                PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, position, direction, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);

                //Create a pipe nozzle
                position.Set(0, -parFacetoCenter, 0);
                direction.Set(0, -1, 0);
                PipeNozzle pipeNozzle3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, position, direction, true);
                m_Physical.Outputs.Add("PNoz3", pipeNozzle3);


                //Insulation
                point1.Set(MaxD / 2, (MaxD / 2) + parInsulationThickness, (MaxD / 2) + parInsulationThickness);
                // Only Y and Z are widened by parInsulationThickness, while X stays at ±MaxD/2
                // where the run insulation cylinders begin; MaxD 0.12 and insulation 0.025 give Y
                // and Z extents of ±0.085.
                point2.Set(-(MaxD / 2), -(MaxD / 2) - parInsulationThickness, -(MaxD / 2) - parInsulationThickness);
                Projection3d projBoxIns = Graphics3D.CreateBox(point1, point2);
                m_Insulation.Outputs.Add("InsulatedBody", projBoxIns);

                // The insulation cylinders reuse the run cylinders' end points, with each diameter
                // grown by twice parInsulationThickness.
                point1.Set(-(MaxD / 2), 0, 0);
                point2.Set(-((parFacetoFace / 2) - (flangeThickness[0])), 0, 0);
                Projection3d projCylinderIns = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[0] + 2 * (parInsulationThickness), true);
                m_Insulation.Outputs.Add("InsulatedBranch", projCylinderIns);
                point1.Set((MaxD / 2), 0, 0);
                point2.Set(((parFacetoFace / 2) - flangeThickness[1]), 0, 0);
                projCylinderIns = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[1] + 2 * (parInsulationThickness), true);
                m_Insulation.Outputs.Add("InsOutput3", projCylinderIns);
                point1.Set(0, -(MaxD / 2), 0);
                point2.Set(0, -(parFacetoCenter - flangeThickness[2]), 0);
                projCylinderIns = Graphics3D.CreateCylinder(point1, point2, pipeDiameter[2] + 2 * (parInsulationThickness), true);
                m_Insulation.Outputs.Add("InsOutput4", projCylinderIns);

                // These are declared unassigned, and each gets a value only inside its own branch
                // below.
                Projection3d InsulatedPort1, InsulatedPort2, InsulatedPort3;
                // Port insulation is added only for flanges thicker than 1e-6. When a port is
                // skipped, no output with that name is produced.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[0], 0.000001))
                {
                    point1.Set(-(parFacetoFace / 2), 0, 0);
                    // The insulation runs from the port face inward for the flange thickness plus one
                    // insulation thickness, so it overlaps the run insulation.
                    point2.Set(-(parFacetoFace / 2) + flangeThickness[0] + parInsulationThickness, 0, 0);
                    InsulatedPort1 = Graphics3D.CreateCylinder(point1, point2, flangeDiameter[0] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", InsulatedPort1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[1], 0.000001))
                {
                    point1.Set(parFacetoFace / 2, 0, 0);
                    // Port 2 is on +X, so its insulation runs from the face in -X.
                    point2.Set((parFacetoFace / 2) - flangeThickness[1] - parInsulationThickness, 0, 0);
                    InsulatedPort2 = Graphics3D.CreateCylinder(point1, point2, flangeDiameter[1] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", InsulatedPort2);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[2], 0.000001))
                {
                    point1.Set(0, -parFacetoCenter, 0);
                    // Port 3's face is at -parFacetoCenter, so moving inward means adding in +Y.
                    point2.Set(0, -parFacetoCenter + flangeThickness[2] + parInsulationThickness, 0);
                    InsulatedPort3 = Graphics3D.CreateCylinder(point1, point2, flangeDiameter[2] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort3", InsulatedPort3);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
               
        }
        //Body
        private void RunPDB1_190_192_194_196(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds the variant with a run along X from -parFacetoCenter to parFace2toCenter and
            // a branch port at parFace3toCenter along parAngle; parAngle goes to Math.Cos and
            // Math.Sin, so it is in radians.
            try
            {

                //Verifying the input parameter values
                partDataBasis = pipeComponent.PartDataBasis;
                // For bases 1 and 190 both faces take parFacetoCenter. Base 192 copies it only
                // into parFace3toCenter, and 194 only into parFace2toCenter, so the other face
                // keeps its own value. Bases 191, 193 and any value not listed leave both
                // unchanged.
                switch (partDataBasis)
                {
                    case 1:
                        parFace2toCenter = parFacetoCenter;
                        parFace3toCenter = parFacetoCenter;
                        break;
                    case 190:
                        parFace2toCenter = parFacetoCenter;
                        parFace3toCenter = parFacetoCenter;
                        break;
                    case 192:
                        parFace3toCenter = parFacetoCenter;
                        break;
                    case 194:
                        parFace2toCenter = parFacetoCenter;
                        break;
                    case 191:
                        break;
                    case 193:
                        break;
                }

                // Only FacetoCenter is named in this check, so parFace2toCenter and
                // parFace3toCenter are not passed to it.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");


                double[] pipeDiameter = new double[3];
                double[] flangeDiameter = new double[3];
                double[] flangeThickness = new double[3];
                double[] cptOffset = new double[3];
                double[] depth = new double[3];

                // These reads pass false as the last argument, and their values size only Body and
                // Branch. Body extends past each run face by that port's offset: parFacetoCenter
                // 0.2 and cptOffset 0.01 put its start at x = -0.21.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter[0], ref flangeThickness[0],
                    ref flangeDiameter[0], ref cptOffset[0], ref depth[0], false);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter[1], ref flangeThickness[1],
                    ref flangeDiameter[1], ref cptOffset[1], ref depth[1], false);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiameter[2], ref flangeThickness[2],
                    ref flangeDiameter[2], ref cptOffset[2], ref depth[2], false);

                //But as projection points set the origin at (0,0,0) as the body is a symmetric component in XY plane
                m_Physical.Outputs.Add("Body",
                    Graphics3D.CreateCylinder(new Position(-(parFacetoCenter + cptOffset[0]), 0, 0),
                    new Position((parFace2toCenter + cptOffset[1]), 0, 0),
                    pipeDiameter[0], true));
                // The branch solid runs from the origin along +Y to parFace3toCenter minus the
                // port 3 offset, without using parAngle.
                m_Physical.Outputs.Add("Branch",
                    Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, (parFace3toCenter - cptOffset[2]), 0),
                    pipeDiameter[2], true));

                // The ports are read again with true as the last argument. These values overwrite
                // the arrays, and the nozzles and insulation below use them.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter[0], ref flangeThickness[0],
                    ref flangeDiameter[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter[1], ref flangeThickness[1],
                    ref flangeDiameter[1], ref cptOffset[1], ref depth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiameter[2], ref flangeThickness[2],
                    ref flangeDiameter[2], ref cptOffset[2], ref depth[2], true);

                m_Physical.Outputs.Add("PNoz1",
                    PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                    new Position(-(parFacetoCenter), 0, 0),
                    new Vector(-1, 0, 0), true));
                m_Physical.Outputs.Add("PNoz2",
                    PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                    new Position(parFace2toCenter, 0, 0),
                    new Vector(1, 0, 0), true));
                // Port 3's position and direction share the unit vector (cos parAngle, sin
                // parAngle); parAngle π/2 puts it at (0, parFace3toCenter, 0) facing +Y.
                m_Physical.Outputs.Add("PNoz3",
                    PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3,
                    new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0),
                    new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true));

                //Inspsulation
                double dvarOutDia = (pipeDiameter[0] + (parInsulationThickness * 2));
                // The run insulation stops each flange thickness short of its run face and uses
                // port 1's pipe diameter along its whole length.
                m_Insulation.Outputs.Add("InsulatedBody",
                    Graphics3D.CreateCylinder(new Position(-(parFacetoCenter - flangeThickness[0]), 0, 0),
                    new Position(parFace2toCenter - flangeThickness[1], 0, 0),
                    dvarOutDia, true));


                // A zero flange thickness is raised to 0.0001 so the port insulation cylinder still
                // has a length. With thickness 0 and parInsulationThickness 0, both ends would fall on
                // the same point.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[0], 0))
                    flangeThickness[0] = 0.0001;
                // Example: flange diameter 0.15, pipe diameter 0.1 and insulation 0.025 give 0.2;
                // with parFacetoCenter 0.2 and flange thickness 0.02 the cylinder spans x = -0.2
                // to -0.155.
                dvarOutDia = (Math.Max(flangeDiameter[0], pipeDiameter[0])) + (2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InsulatedPort1",
                    Graphics3D.CreateCylinder(new Position(-(parFacetoCenter), 0, 0),
                    new Position(-(parFacetoCenter - flangeThickness[0] - parInsulationThickness), 0, 0),
                    dvarOutDia, true));

                // The same clamp is applied to port 2 before its cylinder length is worked out.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[1], 0))
                    flangeThickness[1] = 0.0001;
                // Ports 2 and 3, like port 1, take the larger of their flange and pipe diameters.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter[1], pipeDiameter[1]))
                    dvarOutDia = (flangeDiameter[1] + (2 * parInsulationThickness));
                else
                dvarOutDia = (pipeDiameter[1] + (2 * parInsulationThickness));
                m_Insulation.Outputs.Add("InsulatedPort2",
                    Graphics3D.CreateCylinder(new Position(parFace2toCenter, 0, 0),
                    new Position(parFace2toCenter - flangeThickness[1] - parInsulationThickness, 0, 0),
                    dvarOutDia, true));

                // The branch insulation starts at the origin and ends one flange thickness short
                // of the port 3 face along parAngle, using port 3's pipe diameter only.
                dvarOutDia = (pipeDiameter[2] + (parInsulationThickness * 2));
                m_Insulation.Outputs.Add("InsulatedBranch",
                    Graphics3D.CreateCylinder(new Position(0, 0, 0),
                    new Position((parFace3toCenter - flangeThickness[2]) * Math.Cos(parAngle),
                    (parFace3toCenter - flangeThickness[2]) * Math.Sin(parAngle), 0),
                    dvarOutDia, true));

                // This clamp comes after InsulatedBranch, so a zero thickness on port 3 still lets the
                // branch insulation reach the full parFace3toCenter.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[2], 0))
                    flangeThickness[2] = 0.0001;
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter[2], pipeDiameter[2]))
                    dvarOutDia = (flangeDiameter[2] + (2 * parInsulationThickness));
                else
                dvarOutDia = (pipeDiameter[2] + (2 * parInsulationThickness));
                // Port 3's insulation runs from the face back toward the origin along parAngle,
                // for flange thickness plus insulation thickness.
                m_Insulation.Outputs.Add("InsulatedPort3",
                    Graphics3D.CreateCylinder(new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0),
                    new Position((parFace3toCenter - flangeThickness[2] - parInsulationThickness) * Math.Cos(parAngle),
                    (parFace3toCenter - flangeThickness[2] - parInsulationThickness) * Math.Sin(parAngle), 0),
                    dvarOutDia, true));
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
