/*
 * Builds the geometry for two tee variants. Each method reads per-port dimensions through
 * UtilityFunctions.GetPipingPortData and then adds named cylinders and pipe nozzles to the class's
 * m_Physical and m_Insulation output collections. RunPDB2780 shapes a short straight body of
 * diameter parA between two faces parFlangeThickness apart, with a side nozzle on its surface.
 * RunPDB3199 builds two run pipes, a perpendicular branch and an enlarged central body spanning
 * parFacetoFace. Port 1 data in RunPDB2780 and the GetInsDiaAndThick helper share the class
 * members pipeDiam, flangeThick, flangeDiam, cptOffset and depth, so a call that fills them
 * overwrites what the other code reads. Several insulation outputs are clipped to the symbol's own
 * lengths or diameters.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Symbol representing Tee.
    /// </summary>
    public partial class Tee : CustomSymbolDefinition
    {
        /// <summary>
        /// Creates the physical and insulation outputs.
        /// </summary>
        /// <param name="pipeComponent">Pipe Component</param>
        /// <param name="connection">The SP3DConnection</param>
        private void RunPDB2780(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //Get the first port
            PipePortDef port1 = (PipePortDef)pipeComponent.PortDefinitions[0];

            // Ports 2 and 3 use these locals, while port 1 is read into the shared class members,
            // which the insulation code for the port 1 end reads back later.
            double depth2 = 0, cptOffset2 = 0, flangeThick2 = 0, flangeDiam2 = 0, pipeDiam2 = 0;
            double depth3 = 0, cptOffset3 = 0, flangeThick3 = 0, flangeDiam3 = 0, pipeDiam3 = 0;

            // Termination class 5, marked end preparation here, passes false as the last argument
            // for ports 1 and 2 and true for port 3; every other class passes true for all three.
            // Only port 1's class decides the branch for all ports, and the same test picks the
            // last nozzle flag below.
            if (port1.TerminationClass == 5) //End Preparation
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, false);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, false);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
            }
            else // Flanged
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
            }

            //Variable Declaration - Graphics
            Position position;
            Position position2;
            Projection3d geometry;

            //Body
            position = new Position(-parFlangeThickness / 2 - cptOffset, 0, 0);
            // The body spans both faces plus each port's cpt offset. With parFlangeThickness 0.1,
            // cptOffset 0.005 and cptOffset2 0.005, the cylinder runs from x = -0.055 to 0.055, so
            // it is 0.11 long.
            position2 = new Position(parFlangeThickness / 2 + cptOffset2, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parA, true);
            m_Physical.Outputs.Add("Output1", geometry);

            //Ports - Modified to account for CPT Offsets
            Position portpos = new Position(-parFlangeThickness / 2, 0, 0);

            // Nozzles sit at the faces ±parFlangeThickness/2, not at the body ends that include
            // the offsets. Their last argument follows the same termination-class choice used when
            // reading the port data.
            PipeNozzle actualNozzle;
            if (port1.TerminationClass == 5)//End Preparation
            {
                  actualNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, portpos, new Vector(-1, 0, 0), true, false);
            }
            else // Flanged end
            {
                actualNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, portpos, new Vector(-1, 0, 0), true, true);
            }
            m_Physical.Outputs.Add("PNoz1", actualNozzle);

            portpos = new Position(parFlangeThickness / 2, 0, 0);

            if (port1.TerminationClass == 5)//End Preparation
            {
                  actualNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portpos, new Vector(1, 0, 0), true, false);
            }
            else//Flanged end
            {
                actualNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portpos, new Vector(1, 0, 0), true, true);
            }
            m_Physical.Outputs.Add("PNoz2", actualNozzle);

            // Port 3 sits on the body surface at y = -parA/2 facing -y. It is the only nozzle here
            // created with the third argument true, and it gets true as the last argument whatever
            // the termination class.
            actualNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 3, new Position(0, -parA / 2, 0), new Vector(0,-1,0), true, true);
            m_Physical.Outputs.Add("PNoz3", actualNozzle);

            //Insulation
            position.Set(-parFlangeThickness / 2 - cptOffset, 0, 0);
            // Body insulation is split at x = 0 into two cylinders, each parA plus twice the
            // insulation thickness wide, covering the same span as the physical body.
            position2.Set(0, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parA + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBody", geometry);

            position.Set(0, 0, 0);
            position2.Set(parFlangeThickness / 2 + cptOffset2, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parA + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort1", geometry);

            // Insulation at the port 1 end is the flange thickness plus the insulation thickness.
            // With no flange it becomes a token 0.0001, so the cylinder still has length. It uses
            // the port 1 values held in the shared class members.
            double depth1Ins = flangeThick + (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) ? 0.0001 : parInsulationThickness);
            position.Set(-parFlangeThickness / 2 - cptOffset, 0, 0); // Port 2 Insulation
            position2.Set(-parFlangeThickness / 2 - cptOffset + depth1Ins, 0, 0);

            //If the flange thickness is greater than the total length, simply reduce to total length
            if (UtilityFunctions.CompareDoubleGreaterThan(depth1Ins, parFlangeThickness + cptOffset + cptOffset2))
            {
                // When the insulated length exceeds the whole body length (parFlangeThickness plus
                // both offsets, 0.11 in the example above), the cylinder is cut off at the
                // opposite body end, so it covers the body exactly.
                position2.Set(parFlangeThickness / 2 + cptOffset2, 0, 0);
            }

            // The diameter follows the larger of flange and pipe diameter, so a flanged end is
            // covered out to its flange outline.
            double dia1 = Math.Max(flangeDiam, pipeDiam); //Port2 insulation
            geometry = Graphics3D.CreateCylinder(position, position2, dia1 + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort2", geometry);

            // This mirrors the port 1 end, measured from the port 2 body end toward -x; the check
            // below stops it at the port 1 body end.
            double depth2Ins = flangeThick2 + (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) ? 0.0001 : parInsulationThickness);
            position.Set(parFlangeThickness / 2 + cptOffset2, 0, 0);
            position2.Set(parFlangeThickness / 2 + cptOffset2 - depth2Ins, 0, 0);

            //If the flange thickness is greater than the total length, simply reduce to total length
            if (UtilityFunctions.CompareDoubleGreaterThan(depth2Ins, parFlangeThickness + cptOffset + cptOffset2))
            {
                position2.Set(-parFlangeThickness / 2 - cptOffset, 0, 0);
            }

            double dia2 = Math.Max(flangeDiam2, pipeDiam2);
            geometry = Graphics3D.CreateCylinder(position, position2, dia2 + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBranch", geometry);
        }
        /// <summary>
        /// Creates the physical and insulation outputs.
        /// </summary>
        /// <param name="pipeComponent">Pipe Component</param>
        /// <param name="connection">The SP3DConnection</param>
        private void RunPDB3199(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //Variable Declaration - Values
            double parPipeDiameter1 = 0, parFlangeThickness1 = 0, parFlangeDiameter1 = 0, parCpOffset1 = 0, parDepth1 = 0;
            double parPipeDiameter2 = 0, parFlangeThickness2 = 0, parFlangeDiameter2 = 0, parCpOffset2 = 0, parDepth2 = 0;
            double parPipeDiameter3 = 0, parFlangeThickness3 = 0, parFlangeDiameter3 = 0, parCpOffset3 = 0, parDepth3 = 0;

            // All three ports are read with the last argument true, whatever their termination
            // class. The values go into locals, so the shared class members are left untouched.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref parPipeDiameter1, ref parFlangeThickness1, ref parFlangeDiameter1, ref parCpOffset1, ref parDepth1, true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref parPipeDiameter2, ref parFlangeThickness2, ref parFlangeDiameter2, ref parCpOffset2, ref parDepth2, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref parPipeDiameter3, ref parFlangeThickness3, ref parFlangeDiameter3, ref parCpOffset3, ref parDepth3, true);

            //Variable Declaration - Graphics
            Position position;
            Position position2;
            Projection3d geometry;

            //Start - Physical.
            // Run Pipe.
            position = new Position(-parFacetoFace / 2, 0, 0);
            // Each run pipe goes from its face to the centre, so ports 1 and 2 can have different
            // pipe diameters.
            position2 = new Position(0, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parPipeDiameter1, true);
            m_Physical.Outputs.Add("Output1", geometry);

            // Run Pipe.
            position.Set(parFacetoFace / 2, 0, 0);
            position2.Set(0, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parPipeDiameter2, true);
            m_Physical.Outputs.Add("Output2", geometry);

            // Branch Pipe.
            position.Set(0, 0, 0);
            // The branch rises along +y from the centre to parBranchOutOff.
            position2.Set(0, parBranchOutOff, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parPipeDiameter3, true);
            m_Physical.Outputs.Add("Output3", geometry);

            // Body with expanded diameter.
            double bodyDiameter = 1.4 * (UtilityFunctions.CompareDoubleGreaterThan(parPipeDiameter1, parPipeDiameter2) ? parPipeDiameter1 : parPipeDiameter2);
            position.Set(-parFacetoFace / 2 + parOffset, 0, 0);
            position2.Set(parFacetoFace / 2 - parOffset, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, bodyDiameter, true);
            m_Physical.Outputs.Add("Output4", geometry);
            //End - Physical

            // Create PipeNozzles
            PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
            m_Physical.Outputs.Add("PNoz1", nozzle1);

            PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
            m_Physical.Outputs.Add("PNoz2", nozzle2);

            PipeNozzle nozzle3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(0,parBranchOutOff, 0), new Vector(0,1,0), true, true);
            m_Physical.Outputs.Add("PNoz3", nozzle3);

            //Insulation Start
            //Body
            position.Set(-parFacetoFace / 2, 0, 0);
            // Run-end insulation covers only the parOffset length between each face and the body,
            // sized from that end's pipe diameter.
            position2.Set(-parFacetoFace / 2 + parOffset, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parPipeDiameter1 + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBody", geometry);

            //Port1
            position.Set(parFacetoFace / 2, 0, 0);
            position2.Set(parFacetoFace / 2 - parOffset, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, parPipeDiameter2 + 2 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort1", geometry);

            //Port2
            position.Set(0, 0, 0);		/* Nozzle 3 Insulation */
            position2.Set(0, parBranchOutOff, 0);
            // Branch insulation diameter is capped at parFacetoFace, so it never gets wider than
            // the run is long.
            double branchInsDiameter = parPipeDiameter3 + 2 * parInsulationThickness;
            if (UtilityFunctions.CompareDoubleGreaterThan(branchInsDiameter, parFacetoFace)) branchInsDiameter = parFacetoFace;
            geometry = Graphics3D.CreateCylinder(position, position2, branchInsDiameter, true);
            m_Insulation.Outputs.Add("InsulatedPort2", geometry);

            //Port3
            double halfLength = parFacetoFace / 2 - parOffset + parInsulationThickness;
            if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, parOffset)) halfLength = parFacetoFace / 2;
            double insDiameter = 1.4 * (UtilityFunctions.CompareDoubleGreaterThan(parPipeDiameter1, parPipeDiameter2) ? parPipeDiameter1 : parPipeDiameter2) + 2 * parInsulationThickness;
            // The diameter is capped at twice the branch length. For example, 1.4 × 0.1 + 2 ×
            // 0.025 = 0.19 against parBranchOutOff 0.08 becomes 0.16.
            if (UtilityFunctions.CompareDoubleGreaterThan(insDiameter, 2 * parBranchOutOff)) insDiameter = 2 * parBranchOutOff;
            position.Set(-halfLength, 0, 0);
            position2.Set(halfLength, 0, 0);
            geometry = Graphics3D.CreateCylinder(position, position2, insDiameter, true);
            m_Insulation.Outputs.Add("InsulatedBranch", geometry);
            //End Insulation

            //Insulation for flanged end
            //Port1
            if (!UtilityFunctions.CompareDoubleEqualTo(parFlangeThickness1, 0))
            {
                // Flange insulation is added only for ports with nonzero flange thickness. It
                // starts at the face and extends inward by the flange thickness plus the
                // insulation thickness, sized from the flange diameter.
                position.Set(-parFacetoFace / 2, 0, 0);
                position2.Set(-parFacetoFace / 2 + parFlangeThickness1 + parInsulationThickness, 0, 0);
                geometry = Graphics3D.CreateCylinder(position, position2, parFlangeDiameter1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulatedPort3", geometry);
            }
            //Port2
            if (!UtilityFunctions.CompareDoubleEqualTo(parFlangeThickness2, 0))
            {
                position.Set(parFacetoFace / 2, 0, 0);
                position2.Set(parFacetoFace / 2 - parFlangeThickness2 - parInsulationThickness, 0, 0);
                geometry = Graphics3D.CreateCylinder(position, position2, parFlangeDiameter2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsOutput1", geometry);
            }
            //Port3
            if (!UtilityFunctions.CompareDoubleEqualTo(parFlangeThickness3, 0))
            {
                position.Set(0, parBranchOutOff, 0);
                position2.Set(0, parBranchOutOff - parFlangeThickness3 - parInsulationThickness, 0);
                // Branch flange insulation runs down from the branch end and is capped at
                // parFacetoFace, like the branch pipe insulation.
                branchInsDiameter = parFlangeDiameter3 + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(branchInsDiameter, parFacetoFace)) branchInsDiameter = parFacetoFace;
                geometry = Graphics3D.CreateCylinder(position, position2, branchInsDiameter, true);
                m_Insulation.Outputs.Add("InsOutput2", geometry);
            }
            //End Insulation
        }
        /// <summary>
        /// Get the OD and thickness of ptos
        /// </summary>
        /// <param name="portIndex"></param>
        /// <param name="insDia"></param>
        /// <param name="insPortThick"></param>
        /// <param name="pipeComponent"></param>
        /// <param name="insulationThick"></param>
        private void GetInsDiaAndThick(int portIndex, PipeComponent pipeComponent, ref double insDia, ref double insPortThick, double insulationThick)
        {
            // Reads the given port into the shared class members pipeDiam, flangeThick,
            // flangeDiam, cptOffset and depth, replacing any port 1 values RunPDB2780 stored
            // there. insDia is the larger of pipe and flange diameter plus twice insulationThick.
            // insPortThick is flange thickness plus insulationThick, or 0.0001 when the flange
            // thickness equals 0. Any exception from the read is rethrown unchanged.
            try
            {
                UtilityFunctions.GetPipingPortData(portIndex, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

                insDia = Math.Max(pipeDiam, flangeDiam) + 2 * insulationThick;

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    insPortThick = 0.0001;	//Setting a small value
                }
                else
                {
                    insPortThick = flangeThick + insulationThick;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
