/*
 * Generates the graphics for three tee symbol variants, each in its own Run method that turns the
 * par* dimensions and the piping port data into solids added to the physical and insulation output
 * collections. RunPDB2435 builds a base-supported tee: a base plate, a center rib and a row of
 * side ribs under a run along x, with the branch pointing along -z. RunPDB2211 builds a
 * cylindrical body whose cones taper toward the run ports, with the branch along +y. RunPDB2212
 * builds a box body with short cylinders out to the run ports and the branch on the box top. Port
 * 1 data is read into the shared fields pipeDiam, flangeThick, flangeDiam, cptOffset and depth,
 * while ports 2 and 3 are read into locals; each method reads port data before using the diameters
 * it returns.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    
    /// <summary>
    /// Tee
    /// </summary>
    public partial class Tee : CustomSymbolDefinition
    {
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        // 1. Constructed from C++ code PDB2435
        // - Tees (Equal, Equal-Reducing, TTee)
        // - Symbol is created numerically (parameters are invalid)
        // - Ribs supports from center piece to end pieces
        //   are created conditionally based on 
        //   NumberOfRibs, RibThickness, and RibSpacing
        private void RunPDB2435(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // dA is the distance from the center to the branch face: parFace3toCenter when it is
            // non-zero, otherwise parFace1toCenter, so an equal tee can leave the branch dimension
            // at zero. dB is the base plate length along z.
            double dA, dB;
            
            //Access Connection Parameters
            if (!(UtilityFunctions.CompareDoubleEqualTo(parFace3toCenter, 0)))
            {
                dA = parFace3toCenter;
            }
            else
            {
                dA = parFace1toCenter;
            }

            //BaseLength
            if (!(UtilityFunctions.CompareDoubleEqualTo(parBaseLength, 0)))
            {
                // A zero parBaseLength falls back to parBaseWidth, which gives a square base
                // plate.
                dB = parBaseLength;
            }
            else
            {
                dB = parBaseWidth;
            }

            //The Base Plate
            Position ptLow = new Position(-parBaseWidth / 2, -parBasetoCenter, dB / 2);
            // The plate spans ±parBaseWidth/2 in x and ±dB/2 in z, and rises parBaseThickness from
            // the base level -parBasetoCenter. For example, width 0.3, dB 0.4, basetoCenter 0.5
            // and thickness 0.02 give x -0.15..0.15, y -0.5..-0.48 and z 0.2..-0.2.
            Position ptHigh = new Position(parBaseWidth / 2, -parBasetoCenter + parBaseThickness, -(dB / 2));
            Projection3d oBox = Graphics3D.CreateBox(ptLow, ptHigh);
            this.m_Physical.Outputs.Add("BasePlate", oBox);
            //'Center Rib support from body to Base

            //'Access body Insulation
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

            //Rib
            ptLow.Set(parBaseWidth / 2, -parBasetoCenter, parRibThickness / 2);
            // The center rib runs from the bottom of the base up to the underside of the run pipe
            // at y = -pipeDiam/2. It is parRibThickness thick in z, centered on the branch axis.
            // It depends on pipeDiam, which was just filled from port 1.
            ptHigh.Set(-parBaseWidth / 2, -pipeDiam / 2, -(parRibThickness / 2));
            Projection3d cRib = Graphics3D.CreateBox(ptLow, ptHigh);
            this.m_Physical.Outputs.Add("CenterRib", cRib);
            //'Ribs from body to base plate
            Collection<ICurve> coll = new Collection<ICurve>();
            // These four lines form a closed trapezoid in the plane x = parBaseWidth/2. It starts
            // at mid-thickness of the base at z = dB/2, rises to the run axis height y = 0 at z =
            // pipeDiam/2, crosses to z = -pipeDiam/2, drops back to the base at z = -dB/2, and
            // closes along the base. Each segment starts where the previous one ended.
            ptLow.Set(parBaseWidth / 2, -parBasetoCenter + 0.5 * parBaseThickness, dB / 2);
            ptHigh.Set(parBaseWidth / 2, 0, pipeDiam / 2);
            Line3d line = Graphics3D.CreateLine(ptLow, ptHigh);
            coll.Add(line);
            ptLow.Set(parBaseWidth / 2, 0, pipeDiam / 2);
            ptHigh.Set(parBaseWidth / 2, 0, -(pipeDiam / 2));
            line = Graphics3D.CreateLine(ptLow, ptHigh);
            coll.Add(line);
            ptLow.Set(parBaseWidth / 2, 0, -(pipeDiam / 2));
            ptHigh.Set(parBaseWidth / 2, -parBasetoCenter + 0.5 * parBaseThickness, -(dB / 2));
            line = Graphics3D.CreateLine(ptLow, ptHigh);
            coll.Add(line);
            ptLow.Set(parBaseWidth / 2, -parBasetoCenter + 0.5 * parBaseThickness, -(dB / 2));
            ptHigh.Set(parBaseWidth / 2, -parBasetoCenter + 0.5 * parBaseThickness, dB / 2);
            line = Graphics3D.CreateLine(ptLow, ptHigh);
            coll.Add(line);
            // The joined profile is the shape of each side rib. Each rib is a projection of this
            // profile toward -x.
            ComplexString3d cs = Graphics3D.CreateComplexString(coll);
            Vector oProjDir = new Vector(-1, 0, 0);
            Vector offset = new Vector();
            Matrix4X4 ma = new Matrix4X4();
            // ribbase is the margin left at each side once all the ribs and the gaps between them
            // are centered across the base width. For example, width 0.3 with 3 ribs of 0.02 at
            // spacing 0.05 occupies 2*0.05 + 3*0.02 = 0.16, so ribbase = (0.3 - 0.16)/2 = 0.07.
            // With parNumberofRibs at zero the loop does not run and no Ribs2_ outputs are added.
            double ribbase = (parBaseWidth - ((parNumberofRibs - 1) * parRibSpacing + parNumberofRibs * parRibThickness)) / 2;
            for (int ii = 1; ii <= parNumberofRibs; ii++)
            {
                // The matrix is reset so that each rib gets only its own offset, not one composed
                // onto the previous iteration's translation.
                ma.SetIdentity();
                // Rib ii starts at ribbase plus one rib pitch (spacing plus thickness) for each
                // earlier rib. For example, ii = 2 gives 0.07 + 0.07 = 0.14.
                double ribpos = ribbase + (ii - 1) * (parRibSpacing + parRibThickness);
                Projection3d proj = Graphics3D.CreateProjection(cs, oProjDir, parRibThickness, true);
                // The profile sits at x = W/2 and is projected parRibThickness toward -x, so
                // shifting it by -ribpos places rib ii between W/2 - ribpos and W/2 - ribpos - t.
                // For example, with W = 0.3, t = 0.02 and three ribs, rib 1 spans 0.08..0.06 and
                // rib 3 spans -0.06..-0.08, which is symmetric about the center.
                offset.Set(-ribpos, 0, 0);
                ma.Translate(offset);
                proj.Transform(ma);
                this.m_Physical.Outputs.Add("Ribs2_" + ii, proj);
            }
            //Supported Nozzle Aspect Outputs
            PipeNozzle oNozzle;

            // Ports 1 and 2 sit at ±parFace1toCenter along x and face outward. Both are given
            // length parFace1toCenter, so the run is symmetric here. Port 3 faces -z at distance
            // dA, below the run, on the same side as the center rib's z-axis.
            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), parFace1toCenter, true, true);
            this.m_Physical.Outputs.Add("PNoz1", oNozzle);

            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(parFace1toCenter, 0, 0), new Vector(1, 0, 0), parFace1toCenter, true, true);
            this.m_Physical.Outputs.Add("PNoz2", oNozzle);

            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, 0, -(dA)), new Vector(0, 0, -1), dA, true, true);
            this.m_Physical.Outputs.Add("PNoz3", oNozzle);

            //'Access Insulation
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick, 0))
            {
                flangeThick = 0.0001;
            }
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

            //'Insulation for nozzles
            ptLow.Set(-(parFace1toCenter - flangeThick - parInsulationThickness), 0, 0);
            // The body insulation spans between the inner ends of the two run-port insulation
            // segments, ±(parFace1toCenter - flangeThick - parInsulationThickness). For example,
            // face 0.3, flange 0.02 and insulation 0.05 give ±0.23, with a diameter of pipeDiam +
            // 0.1.
            ptHigh.Set((parFace1toCenter - flangeThick - parInsulationThickness), 0, 0);
            double insulationDiameter = pipeDiam + (parInsulationThickness * 2);
            Projection3d insPort = Graphics3D.CreateCylinder(ptLow, ptHigh, insulationDiameter, true);
            this.m_Insulation.Outputs.Add("InsulatedBody", insPort);

            //'Insulation for Port 1
            ptLow.Set(-parFace1toCenter, 0, 0);
            // The port 1 segment covers from the face inward to where the body insulation begins.
            // Its diameter is widened to the flange diameter plus insulation when the flange is
            // wider than the pipe. For example, pipe 0.1, flange 0.2 and insulation 0.05 give 0.3
            // instead of 0.2.
            ptHigh.Set(-(parFace1toCenter - flangeThick - parInsulationThickness), 0, 0);
            insulationDiameter = pipeDiam + (parInsulationThickness * 2);
            if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam, pipeDiam))
            {
                insulationDiameter = flangeDiam + (parInsulationThickness * 2);
            }
            insPort = Graphics3D.CreateCylinder(ptLow, ptHigh, insulationDiameter, true);
            this.m_Insulation.Outputs.Add("InsulatedPort1", insPort);

            // Ports 2 and 3 are read into these locals so that the port 1 values in the shared
            // fields stay available for the remaining steps.
            double pipeDiam2 = 0;  //port2 PipeDiam
            double flangeThick2 = 0;  //port2 Thick
            double flangeDiam2 = 0;  //port2 FlangeDiam
            double pipeDiam3 = 0;  //port3 PipeDiam
            double flangeThick3 = 0;  //port3 Thick
            double flangeDiam3 = 0;  //port3 FlangeDiam
            double depth2 = 0; //port2 depth
            double depth3 = 0; //port3 depth

            //'   Access each port through PipingPortData (preffered over working with port coordinate system)

            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset, ref depth2, true);
            // Both port reads pass the shared cptOffset field, so after these calls it holds the
            // value read for port 3.
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset, ref depth3, true);
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick2, 0))
            {
                flangeThick2 = 0.0001;
            }

            //'   Insulation for Port2
            ptLow.Set(parFace1toCenter, 0, 0);
            // The port 2 segment mirrors port 1 on the +x side. It runs from the face inward by
            // port 2's flange thickness plus the insulation thickness, and is widened in the same
            // way when flangeDiam2 exceeds pipeDiam2.
            ptHigh.Set((parFace1toCenter - flangeThick2 - parInsulationThickness), 0, 0);
            insulationDiameter = pipeDiam2 + (parInsulationThickness * 2);

            if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, pipeDiam2))
            {
                insulationDiameter = flangeDiam2 + (parInsulationThickness * 2);
            }

            insPort = Graphics3D.CreateCylinder(ptLow, ptHigh, insulationDiameter, true);
            this.m_Insulation.Outputs.Add("InsulatedPort2", insPort);

            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick3, 0))
            {
                flangeThick3 = 0.0001;

            }

            //'   Insulation for Port3
            ptLow.Set(0, 0, -(dA - flangeThick3 - parInsulationThickness));
            // The branch body insulation runs down the -z axis from the center to dA -
            // flangeThick3 - parInsulationThickness. It uses the plain branch pipe diameter, with
            // no flange widening.
            ptHigh.Set(0, 0, 0);
            insulationDiameter = pipeDiam3 + (parInsulationThickness * 2);
            insPort = Graphics3D.CreateCylinder(ptLow, ptHigh, insulationDiameter, true);
            this.m_Insulation.Outputs.Add("InsulatedBranch", insPort);

            ptLow.Set(0, 0, -dA);
            // The branch end segment covers the remaining length to the face at -dA. It is widened
            // to the port 3 flange diameter when that is larger.
            ptHigh.Set(0, 0, -(dA - flangeThick3 - parInsulationThickness));
            insulationDiameter = pipeDiam3 + (parInsulationThickness * 2);

            if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam3, pipeDiam3))
            {
                insulationDiameter = flangeDiam3 + (parInsulationThickness * 2);
            }

            Projection3d insPort3 = Graphics3D.CreateCylinder(ptLow, ptHigh, insulationDiameter, true);
            this.m_Insulation.Outputs.Add("InsPort3", insPort3);

            ptLow.Set(parBaseWidth / 2, -parBasetoCenter, dB / 2);
            // A single box encloses the base plate and all ribs for insulation. It spans the full
            // base width and length, from the base bottom up to the run axis at y = 0, and is not
            // enlarged by the insulation thickness.
            ptHigh.Set(-parBaseWidth / 2, 0, -(dB / 2));
            Projection3d oBoxIns = Graphics3D.CreateBox(ptLow, ptHigh);
            this.m_Insulation.Outputs.Add("InsRibs", oBoxIns);
        }
        //-------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------
        // 2. Constructed from C++ code PDB2211 - CYLINDRICAL GEOMETRY
        // - Tees (Equal, Equal-Reducing, TTee)
        // - Symbol is created numerically (parameters are invalid)
        private void RunPDB2211(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //'Local Variables
            Projection3d oCylinder;
            Projection3d insCylinder;
            //'Access BDB Hub connection Parameters
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);


            // Only port 1 is read into the shared fields; ports 2 and 3 use these locals,
            // including their own cptOffset values.
            double flangeThick2 = 0;
            double flangeDiam2 = 0;
            double pipeDiam2 = 0;
            double pipeDiam3 = 0;
            double flangeThick3 = 0;
            double flangeDiam3 = 0;
            double depth3 = 0;
            double depth2 = 0;
            double cptOffset2 = 0;
            double cptOffset3 = 0;
            double trimDL1;
            double trimDL2;
            double trimDL3;

            //'Access each port w/ PipingPortData (preffered over port coordinate system)
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);

            //'******************************************************************
            //'This part of the code finds the trimmed dimensions of the cylindrical body
            //'because face1toCenter are face2toCenter are constructed for center faces
            //'
            //'******************************************************************
            trimDL1 = parFace1toCenter - flangeThick - (pipeDiam3 / 2);
            // trimDL1 and trimDL2 are the lengths left between the edge of the branch footprint
            // (pipeDiam3/2 from the center) and the back of each run flange. For example, face1
            // 0.3, flange 0.02 and pipeDiam3 0.1 give 0.3 - 0.02 - 0.05 = 0.23. trimDL3 starts
            // from the center, so it subtracts only the port 3 flange thickness.
            trimDL2 = parFace2toCenter - flangeThick2 - (pipeDiam3 / 2);
            trimDL3 = parFace3toCenter - flangeThick3;
            //'******************************************************************
            Position ptLow = new Position(-pipeDiam3 / 2, 0, 0);
            Position ptHigh = new Position(pipeDiam3 / 2, 0, 0);

            //Cylinders and Cones for the Physical Aspiect Body
            oCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, 0.8 * parFace3toCenter, true);
            // The central body cylinder covers x = ±pipeDiam3/2. Its diameter comes from the
            // branch face distance, 0.8 * parFace3toCenter, rather than from a pipe size. For
            // example, face3 0.25 gives a 0.2 diameter.
            this.m_Physical.Outputs.Add("Cylinder1", oCylinder);

            ptLow.Set(-pipeDiam3 / 2, 0, 0);
            ptHigh.Set(-(pipeDiam3 / 2) - (0.6 * (trimDL1)), 0, 0);
            // Cone1 narrows from the body radius to the port 1 pipe radius over the first 60% of
            // trimDL1. Cylinder2 then carries pipeDiam over the remaining 40%, ending at
            // -(pipeDiam3/2 + trimDL1), which equals -(parFace1toCenter - flangeThick). In the
            // example, that end is -0.28.
            Cone3d oConeGeom = Graphics3D.CreateCone(ptLow, ptHigh, 0.8 * parFace3toCenter / 2, pipeDiam / 2, true);
            this.m_Physical.Outputs.Add("Cone1", oConeGeom);

            ptLow.Set(-(pipeDiam3 / 2) - (0.6 * (trimDL1)), 0, 0);
            ptHigh.Set(-(pipeDiam3 / 2) - (trimDL1), 0, 0);
            oCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, pipeDiam, true);
            this.m_Physical.Outputs.Add("Cylinder2", oCylinder);

            ptLow.Set(pipeDiam3 / 2, 0, 0);
            ptHigh.Set((pipeDiam3 / 2) + (0.6 * (trimDL2)), 0, 0);
            // transDiam is the diameter the +x side tapers to. It is 1.2 * pipeDiam2, unless that
            // exceeds the body diameter 0.8 * parFace3toCenter, in which case 1.2 * pipeDiam from
            // port 1 is used. For example, pipeDiam2 0.1 and face3 0.25 compare 0.12 with 0.2,
            // which gives 0.12.
            double transDiam = UtilityFunctions.CompareDoubleGreaterThan((1.2) * pipeDiam2, (0.8) * parFace3toCenter) ? (1.2) * pipeDiam : (1.2) * pipeDiam2;

            oConeGeom = Graphics3D.CreateCone(ptLow, ptHigh, 0.8 * parFace3toCenter / 2, transDiam / 2, true);
            this.m_Physical.Outputs.Add("Cone2", oConeGeom);

            // When port 2 has no flange (flangeDiam2 zero), Cylinder3 covers 60% to 80% of trimDL2
            // and Cone3 tapers the last 20% from transDiam down to pipeDiam2. With a flange,
            // Cylinder3 runs all the way to the flange and Cone3 is not added.
            if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam2, 0))
            {
                ptLow.Set((pipeDiam3 / 2) + (0.6 * (trimDL2)), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + (0.8 * (trimDL2)), 0, 0);
            }
            else
            {
                ptLow.Set((pipeDiam3 / 2) + (0.6 * trimDL2), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + (trimDL2), 0, 0);
            }
            oCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, transDiam, true);
            this.m_Physical.Outputs.Add("Cylinder3", oCylinder);
            if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam2, 0))
            {
                ptLow.Set((pipeDiam3 / 2) + (0.8 * (trimDL2)), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + (trimDL2), 0, 0);
                oConeGeom = Graphics3D.CreateCone(ptLow, ptHigh, transDiam / 2, pipeDiam2 / 2, true);
                this.m_Physical.Outputs.Add("Cone3", oConeGeom);
            }

            //'Set up the supported Port Aspect
            PipeNozzle oNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
            this.m_Physical.Outputs.Add("PNoz1", oNozzle);
            oNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
            this.m_Physical.Outputs.Add("PNoz2", oNozzle);

            double temp = parFace3toCenter;
            // The branch nozzle length is parFace3toCenter, unless that compares equal to
            // 0.000001, in which case flangeThick3 is used. Unlike RunPDB2435, port 3 here points
            // along +y.
            if (UtilityFunctions.CompareDoubleEqualTo(temp, 0.000001))
            {
                temp = flangeThick3;
            }
            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, parFace3toCenter, 0), new Vector(0, 1, 0), temp, true, true);
            this.m_Physical.Outputs.Add("PNoz3", oNozzle);
            //'Set up the Body Insulation Aspect
            ptLow.Set(-pipeDiam3 / 2, 0, 0);
            ptHigh.Set(pipeDiam3 / 2, 0, 0);
            // Each insulation solid repeats the matching physical solid over the same extents,
            // with every diameter grown by twice parInsulationThickness.
            double insulDiam = 0.8 * parFace3toCenter + (parInsulationThickness * 2);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsCylinder1", insCylinder);

            ptLow.Set(-pipeDiam3 / 2, 0, 0);
            ptHigh.Set(-(pipeDiam3 / 2) - (0.6 * trimDL1), 0, 0);
            insulDiam = 0.8 * parFace3toCenter + (parInsulationThickness * 2);
            double insulDiam1 = pipeDiam + (2 * parInsulationThickness);
            Cone3d insCone = Graphics3D.CreateCone(ptLow, ptHigh, insulDiam / 2, insulDiam1 / 2, true);
            this.m_Insulation.Outputs.Add("InsCone1", insCone);

            ptLow.Set(-(pipeDiam3 / 2) - (0.6 * trimDL1), 0, 0);
            ptHigh.Set(-(pipeDiam3 / 2) - trimDL1, 0, 0);
            insulDiam = pipeDiam + (2 * parInsulationThickness);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsCylinder2", insCylinder);

            ptLow.Set(pipeDiam3 / 2, 0, 0);
            ptHigh.Set((pipeDiam3 / 2) + (0.6 * trimDL2), 0, 0);
            // The insulation transition diameter is recomputed with a different threshold, 1.6 *
            // pipeDiam, instead of the body diameter. Because of this, the physical and insulated
            // transitions can pick different sources. For example, pipeDiam 0.1 and pipeDiam2 0.1
            // compare 0.12 with 0.16, which gives 0.12.
            transDiam = UtilityFunctions.CompareDoubleGreaterThan((1.2) * pipeDiam2, ((1.6) * pipeDiam)) ? (1.2) * pipeDiam : (1.2) * pipeDiam2;
            insulDiam = 0.8 * parFace3toCenter + (parInsulationThickness * 2);
            insulDiam1 = transDiam + (2 * parInsulationThickness);
            insCone = Graphics3D.CreateCone(ptLow, ptHigh, insulDiam / 2, insulDiam1 / 2, true);
            this.m_Insulation.Outputs.Add("InsCone2", insCone);

            // The same flange test as in the physical aspect decides whether InsCylinder3 stops at
            // 80% of trimDL2 and whether InsCone3 is added.
            if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam2, 0))
            {
                ptLow.Set((pipeDiam3 / 2) + (0.6 * trimDL2), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + (0.8 * trimDL2), 0, 0);
            }
            else
            {
                ptLow.Set((pipeDiam3 / 2) + (0.6 * trimDL2), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + trimDL2, 0, 0);
            }
            insulDiam = transDiam + (2 * parInsulationThickness);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsCylinder3", insCylinder);

            if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam2, 0))
            {
                ptLow.Set((pipeDiam3 / 2) + (0.8 * trimDL2), 0, 0);
                ptHigh.Set((pipeDiam3 / 2) + trimDL2, 0, 0);
                insulDiam = transDiam + (2 * parInsulationThickness);
                insulDiam1 = pipeDiam2 + (2 * parInsulationThickness);
                insCone = Graphics3D.CreateCone(ptLow, ptHigh, insulDiam / 2, insulDiam1 / 2, true);
                this.m_Insulation.Outputs.Add("InsCone3", insCone);
            }
            // The branch insulation runs up +y from the center to the back of the port 3 flange,
            // at parFace3toCenter - flangeThick3.
            ptLow.Set(0, 0, 0);
            ptHigh.Set(0, parFace3toCenter - flangeThick3, 0);
            insulDiam = pipeDiam3 + (2 * parInsulationThickness);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("Cylinder4", insCylinder);

            double insLength = 0;
            //'Port Insulation for port1
            GetInsDiaAndThick(1, pipeComponent, ref insulDiam, ref insLength, parInsulationThickness);
            // GetInsDiaAndThick overwrites insulDiam and insLength by reference for the given
            // port. The length is then capped at trimDL1 so the port segment stays within the
            // straight run. For example, 0.3 is capped to 0.23, giving a cylinder from -0.3 to
            // -0.07.
            insLength = Math.Min(trimDL1, insLength);
            ptLow.Set(-parFace1toCenter, 0, 0);
            ptHigh.Set(-(parFace1toCenter - insLength), 0, 0);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsulatedPort1", insCylinder);

            //'Port Insulation for port2
            GetInsDiaAndThick(2, pipeComponent, ref insulDiam, ref insLength, parInsulationThickness);
            // This cap uses trimDL2, so the port 2 segment runs inward from +parFace2toCenter by
            // at most the trimmed run length on that side.
            insLength = Math.Min(trimDL2, insLength);
            ptLow.Set(parFace2toCenter, 0, 0);
            ptHigh.Set((parFace2toCenter - insLength), 0, 0);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsulatedPort2", insCylinder);

            //'Port Insulation for port3
            GetInsDiaAndThick(3, pipeComponent, ref insulDiam, ref insLength, parInsulationThickness);
            // For the branch, the segment is measured down from the face at y = parFace3toCenter,
            // capped at parFace3toCenter - flangeThick3.
            insLength = Math.Min(trimDL3, insLength);
            ptLow.Set(0, parFace3toCenter, 0);
            ptHigh.Set(0, parFace3toCenter - insLength, 0);
            insCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, insulDiam, true);
            this.m_Insulation.Outputs.Add("InsulatedPort3", insCylinder);

        }

        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        // 3. Constructed from C++ code PDB2212 - CYLINDRICAL GEOMETRY
        // - Tees (Equal, Equal-Reducing, TTee)
        // - Symbol is created numerically (parameters are invalid)
        private void RunPDB2212(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //'Access BDB Hub connection Parameters
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

            // As in RunPDB2211, port 1 goes into the shared fields and ports 2 and 3 into these
            // locals.
            double flangeThick2 = 0;
            double flangeDiam2 = 0;
            double pipeDiam2 = 0;
            double pipeDiam3 = 0;
            double flangeThick3 = 0;
            double flangeDiam3 = 0;
            double depth3 = 0;
            double depth2 = 0;
            double cptOffset2 = 0;
            double cptOffset3 = 0;
            double trimDL1;
            double trimDL2;

            //'Access each port w/ PipingPortData (preffered over port coordinate system)
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
            //'******************************************************************
            //'This part of the code finds the trimmed dimensions of the cylindrical body
            //'because face1toCenter are face2toCenter are constructed for center faces
            //'
            //'******************************************************************
            trimDL1 = parFace1toCenter - flangeThick;
            // The body here is a box rather than a cylinder, so each trimmed run length subtracts
            // only the flange thickness, with no branch radius. For example, 0.3 - 0.02 gives
            // 0.28.
            trimDL2 = parFace2toCenter - flangeThick2;
            //'******************************************************************
            //'******************************************************************
            //'Constructing Figure


            Position ptLow = new Position(-trimDL1, 0, 0);
            // Cylinder1 fills the outer 30% of the port 1 run, from -trimDL1 to -0.7 * trimDL1.
            // For example, that is -0.28 to -0.196.
            Position ptHigh = new Position(-0.7 * trimDL1, 0, 0);
            Projection3d oCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, pipeDiam, true);
            this.m_Physical.Outputs.Add("Cylinder1", oCylinder);

            ptLow.Set(-0.7 * trimDL1, -parFace3toCenter, -parFace3toCenter);
            // The box body runs from -0.7 * trimDL1 to 0.7 * trimDL2 in x and ±parFace3toCenter in
            // y and z. Its top face lies at the port 3 location.
            ptHigh.Set(0.7 * trimDL2, parFace3toCenter, parFace3toCenter);
            Projection3d oBox = Graphics3D.CreateBox(ptLow, ptHigh);
            this.m_Physical.Outputs.Add("Box1", oBox);

            ptLow.Set(0.7 * trimDL2, 0, 0);
            ptHigh.Set(trimDL2, 0, 0);
            oCylinder = Graphics3D.CreateCylinder(ptLow, ptHigh, pipeDiam2, true);
            this.m_Physical.Outputs.Add("Cylinder2", oCylinder);

            //'Set up the supported Port Aspect
            PipeNozzle oNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
            this.m_Physical.Outputs.Add("PNoz1", oNozzle);
            oNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
            this.m_Physical.Outputs.Add("PNoz2", oNozzle);
            // Port 3 sits on the top face of the box at (0, parFace3toCenter, 0) and faces +y. It
            // is created with true as the third argument, where the run ports pass false.
            oNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 3, new Position(0, parFace3toCenter, 0), new Vector(0, 1, 0), true, true);
            this.m_Physical.Outputs.Add("PNoz3", oNozzle);

            //'Set up Insulation Aspect
            ptLow.Set(-trimDL1, 0, 0);
            ptHigh.Set(-0.7 * trimDL1, 0, 0);
            // The port 1 cylinder insulation keeps the physical extent and grows the diameter by
            // twice the insulation thickness.
            double ins = pipeDiam + 2 * parInsulationThickness;
            Projection3d insuBody = Graphics3D.CreateCylinder(ptLow, ptHigh, ins, true);
            this.m_Insulation.Outputs.Add("InsulatedBody", insuBody);


            // The box insulation grows the physical box by parInsulationThickness on every side.
            ptLow.Set(-0.7 * trimDL1 - parInsulationThickness, -parFace3toCenter - parInsulationThickness, -parFace3toCenter - parInsulationThickness);
            ptHigh.Set(0.7 * trimDL2 + parInsulationThickness, parFace3toCenter + parInsulationThickness, parFace3toCenter + parInsulationThickness);
            Projection3d insuPort1 = Graphics3D.CreateBox(ptLow, ptHigh);
            this.m_Insulation.Outputs.Add("InsulatedPort1", insuPort1);

            ptLow.Set(0.7 * trimDL2, 0, 0);
            ptHigh.Set(trimDL2, 0, 0);
            // The port 2 cylinder insulation matches Cylinder2's extent, 0.7 * trimDL2 to trimDL2.
            ins = pipeDiam2 + 2 * parInsulationThickness;
            insuBody = Graphics3D.CreateCylinder(ptLow, ptHigh, ins, true);
            this.m_Insulation.Outputs.Add("InsulatedPort2", insuBody);

            double insLength = 0;
            //'Port Insulation for port1
            GetInsDiaAndThick(1, pipeComponent, ref ins, ref insLength, parInsulationThickness);
            // GetInsDiaAndThick overwrites ins and insLength by reference. The length is capped at
            // trimDL1 before the segment is drawn inward from -parFace1toCenter.
            insLength = Math.Min(trimDL1, insLength);
            ptLow.Set(-parFace1toCenter, 0, 0);
            ptHigh.Set(-(parFace1toCenter - insLength), 0, 0);
            Projection3d insuPort = Graphics3D.CreateCylinder(ptLow, ptHigh, ins, true);
            this.m_Insulation.Outputs.Add("InsulatedBranch", insuPort);

            //'Port Insulation for port2
            GetInsDiaAndThick(2, pipeComponent, ref ins, ref insLength, parInsulationThickness);
            // The same cap with trimDL2 keeps the port 2 segment within the straight run, drawn
            // inward from +parFace2toCenter.
            insLength = Math.Min(trimDL2, insLength);
            ptLow.Set(parFace2toCenter, 0, 0);
            ptHigh.Set(parFace2toCenter - insLength, 0, 0);
            Projection3d insuPort2 = Graphics3D.CreateCylinder(ptLow, ptHigh, ins, true);
            this.m_Insulation.Outputs.Add("InsulatedPort3", insuPort2);
        }
    }
}
