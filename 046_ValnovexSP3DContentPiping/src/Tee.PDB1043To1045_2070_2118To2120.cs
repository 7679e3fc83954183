/*
 * Builds the physical and insulation geometry of tee-shaped piping symbols for several part data
 * bases, each in its own private run method of the partial Tee class. Each method first reads port
 * data with UtilityFunctions.GetPipingPortData: port 1's values go into class members (pipeDiam,
 * flangeThick, flangeDiam, cptOffset, depth), and the other ports' values go into locals. It then
 * places pipe nozzles with PortHelper on the -X, +X and +Y axes (only -X and +Y in the two-port
 * 2118 method) and stores them in m_Physical.Outputs under fixed keys. It also builds body
 * cylinders, plus a skinned body for 1043 to 1045, as physical outputs. Insulation cylinders sized
 * from parInsulationThickness go into m_Insulation.Outputs. Port data must be read before any
 * geometry, because positions, lengths and diameters all derive from it.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using System;
    using System.Collections.ObjectModel;

    public partial class Tee : CustomSymbolDefinition
    {
        #region "Symbol Run Methods"
        #region "RunPDB1043_1044_1045"

        /// <summary>
        /// Builds a tee whose run and branch seat distances depend on the part data basis, with
        /// nozzles given explicit lengths, a skinned body joining branch and run, and insulation
        /// for run, branch and each port face.
        /// </summary>
        private void RunPDB1043_1044_1045(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double parHeight1, parHeight2, parFace2toCenter;
            double port2Dia = 0, port3Dia = 0;
            double port2FlangeThic = 0, port3FlangeThic = 0;
            double port2FlangeDiam = 0, port3FlangeDiam = 0;
            double port2CptOffset = 0, port3CptOffset = 0;
            double port2Depth = 0, op2Depth = 0;
            try
            {
                // The three checks are independent ifs. For any basis other than 1043, 1044 or
                // 1045, val1, val2 and val3 stay 0, and all positions collapse toward the origin.
                int partDataBasis = pipeComponent.PartDataBasis;
                double val1 = 0;
                double val2 = 0;
                double val3 = 0;

                // Assign the parameters as per the part data basis values
                if (partDataBasis == 1043)
                {
                    // Example: parSeattoSeat 0.5 and parSeat1toCenter 0.2 give val1 0.2 and val2
                    // 0.3, so the two run seats add up to the seat-to-seat value. Basis 1044
                    // derives val1 the same way from parSeat2toCenter.
                    val1 = parSeat1toCenter;
                    val2 = parSeattoSeat - parSeat1toCenter;
                    val3 = parSeat3toCenter;
                }

                if (partDataBasis == 1044)
                {
                    val1 = parSeattoSeat - parSeat2toCenter;
                    val2 = parSeat2toCenter;
                    val3 = parSeat3toCenter;
                }

                if (partDataBasis == 1045)
                {
                    // Basis 1045 takes all three seat distances directly, with no seat-to-seat
                    // relation between them.
                    val1 = parSeat1toCenter;
                    val2 = parSeat2toCenter;
                    val3 = parSeat3toCenter;
                }

                #region "Get the port data"

                port2FlangeDiam = 0;
                port3FlangeDiam = 0;

                // Port 1 writes into class members that later lines read. Ports 2 and 3 fill
                // locals, and port 3's depth lands in op2Depth.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Dia, ref port2FlangeThic, ref port2FlangeDiam, ref port2CptOffset, ref port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Dia, ref port3FlangeThic, ref port3FlangeDiam, ref port3CptOffset, ref op2Depth, true);
                #endregion
                // Nozzle 1 is pushed outward by cptOffset, and its length is the seat distance
                // plus port 1's depth. Example: val1 0.2, cptOffset 0.01 and depth 0.03 give a
                // nozzle at x = -0.21 with length 0.23.
                parHeight1 = val1 + depth;
                PipeNozzle pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 1, new Position(-val1 - cptOffset, 0, 0), new Vector(-1, 0, 0), parHeight1, false, true);
                this.m_Physical.Outputs["PNoz1"] = pipePort;

                // Nozzles 2 and 3 take only the seat distance as length, without their port depth.
                parHeight2 = val2;
                pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 2, new Position(val2 + port2CptOffset, 0, 0), new Vector(1, 0, 0), parHeight2, false, true);
                this.m_Physical.Outputs["PNoz2"] = pipePort;

                parHeight2 = val3;
                pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 3, new Position(0, val3 + port3CptOffset, 0), new Vector(0, 1, 0), parHeight2, false, true);
                this.m_Physical.Outputs["PNoz3"] = pipePort;

                Collection<ICurve> curves = new Collection<ICurve>();

                // parHeight2 is reused here as the run radius plus the branch radius. It sets how
                // far the first guide line drops from the branch port plane toward the run.
                // Example: pipeDiam 0.2 and port3Dia 0.1 give 0.15.
                parHeight2 = pipeDiam / 2 + (port3Dia / 2);
                Position center1 = new Position(0, val3 + port3CptOffset, 0);
                Vector normal1 = new Vector(0, 1, 0);
                // This circle at the branch port plane, with radius port3Dia/2, is the only entry
                // in coll1. coll2 gathers two complex strings, each a line followed by an arc,
                // lying on the z = -d/2 and z = +d/2 sides of the branch.
                Circle3d circle = Graphics3D.CreateCircle(center1, normal1, port3Dia / 2);
                Collection<BusinessObject> coll1 = new Collection<BusinessObject>();
                Collection<BusinessObject> coll2 = new Collection<BusinessObject>();
                coll1.Add(circle);
                Position startPosition = new Position(0, val3 + port3CptOffset, -port3Dia / 2);
                Position endPosition = new Position(0, val3 + port3CptOffset - parHeight2, -port3Dia / 2);
                Line3d line = Graphics3D.CreateLine(startPosition, endPosition);
                curves.Add(line);
                // The arc lies in the YZ plane (normal -X) with its centre on the Z axis at z =
                // -d/2. Its end point z = parHeight2 - d/2 equals pipeDiam/2, the top of the run
                // pipe. With 0.2 and 0.1 that is 0.1.
                center1.Set(0, 0, -port3Dia / 2);
                normal1.Set(-1, 0, 0);
                startPosition.Set(0, val3 + port3CptOffset - parHeight2, -port3Dia / 2);
                endPosition.Set(0, 0, parHeight2 - (port3Dia / 2));
                Arc3d arc = Graphics3D.CreateArc(center1, normal1, startPosition, endPosition);
                curves.Add(arc);
                ComplexString3d curveCollection = Graphics3D.CreateComplexString(curves);
                coll2.Add(curveCollection);
                curves = new Collection<ICurve>();

                startPosition.Set(0, val3 + port3CptOffset, port3Dia / 2);
                // This Y value is where the plane z = d/2 meets the run pipe surface: sqrt((D/2)²
                // - (d/2)²). With 0.2 and 0.1 that is about 0.0866. It needs port3Dia no larger
                // than pipeDiam, otherwise Math.Sqrt returns NaN.
                endPosition.Set(0, Math.Sqrt(Math.Pow(pipeDiam / 2, 2) - Math.Pow(port3Dia / 2, 2)), port3Dia / 2);
                line = Graphics3D.CreateLine(startPosition, endPosition);
                curves.Add(line);
                // The second arc is centred on the run axis and sweeps from that intersection to
                // (0, 0, pipeDiam/2). Both complex strings therefore end at the same point on top
                // of the run.
                center1.Set(0, 0, 0);
                normal1.Set(-1, 0, 0);
                startPosition.Set(0, endPosition.Y, port3Dia / 2);
                endPosition.Set(0, 0, pipeDiam / 2);
                arc = Graphics3D.CreateArc(center1, normal1, startPosition, endPosition);
                curves.Add(arc);
                curveCollection = Graphics3D.CreateComplexString(curves);
                coll2.Add(curveCollection);

                ReadOnlyCollection<BusinessObject> collection1;
                // Skins a surface from the two complex strings and the branch circle. The loop
                // writes each returned object to the same key, so only the last one remains as
                // VortexBody.
                collection1 = Graphics3D.CreateBySkinning(coll2, coll1, false);
                foreach (BusinessObject item in collection1)
                {
                    this.m_Physical.Outputs["VortexBody"] = item;
                }

                // Insulation
                parHeight2 = pipeDiam + 2 * parInsulationThickness;

                // Output port 1 faces
                startPosition.Set(-val1 - cptOffset, 0, 0);
                endPosition.Set(0, 0, 0);
                // Run insulation goes from the port 1 nozzle position to the origin, with diameter
                // pipeDiam plus twice the thickness (0.2 and 0.025 give 0.25). Ports 2 and 3
                // follow the same pattern with their own diameters.
                Projection3d insulatedBody = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedBody"] = insulatedBody;

                // Output port 2 faces
                parHeight2 = port2Dia + 2 * parInsulationThickness;
                startPosition.Set(val2 + port2CptOffset, 0, 0);
                endPosition.Set(0, 0, 0);
                Projection3d insulatedBody1 = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedBody2"] = insulatedBody1;

                parHeight2 = port3Dia + 2 * parInsulationThickness;
                startPosition.Set(0, val3 + port3CptOffset, 0);
                endPosition.Set(0, 0, 0);
                Projection3d insulatedBody2 = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedBranch"] = insulatedBody2;

                // Output 1 Port (Near to face 1 port)
                parHeight2 = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                // Face insulation length is the flange thickness, floored at 0.0001 so the
                // cylinder never has zero length. Its diameter is the larger of flange and pipe
                // diameter plus twice the insulation thickness.
                parFace2toCenter = Math.Max(flangeThick, 0.0001);
                startPosition.Set(-(val1 + depth), 0, 0);
                // Subtracting the negative thickness moves the end inward from the face at -(val1
                // + depth). Example: val1 0.2, depth 0.03 and flangeThick 0.02 span -0.23 to
                // -0.21. Face positions here use depth, while nozzle positions use cptOffset.
                endPosition.Set(-(val1 + depth) - (-parFace2toCenter), 0, 0);
                insulatedBody = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedPort1"] = insulatedBody;
                
                // Output 2 Port (Near to face 2 port)
                parHeight2 = Math.Max(port2FlangeDiam, port2Dia) + 2 * parInsulationThickness;
                // Same 0.0001 floor, applied through CompareDoubleGreaterThan instead of Math.Max.
                parFace2toCenter = UtilityFunctions.CompareDoubleGreaterThan(port2FlangeThic, 0.0001) ? (port2FlangeThic) : 0.0001;
                startPosition.Set(val2 + port2Depth, 0, 0);
                endPosition.Set(val2 + port2Depth - parFace2toCenter, 0, 0);
                insulatedBody1 = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedPort2"] = insulatedBody1;

                // Output 3 Port (Near to face 3 port)
                parHeight2 = Math.Max(port3FlangeDiam, port3Dia) + 2 * parInsulationThickness;
                parFace2toCenter = UtilityFunctions.CompareDoubleGreaterThan(port3FlangeThic, 0.0001) ? (port3FlangeThic) : 0.0001;
                // op2Depth still holds port 3's depth at this point, so the face sits at val3 plus
                // that depth on +Y.
                startPosition.Set(0, val3 + op2Depth, 0);
                endPosition.Set(0, val3 + op2Depth - parFace2toCenter, 0);
                insulatedBody2 = Graphics3D.CreateCylinder(startPosition, endPosition, parHeight2);
                this.m_Insulation.Outputs["InsulatedPort3"] = insulatedBody2;

                // Port 1 data is read again. op2Depth now receives port 1's depth, after the port
                // 3 insulation has already used it.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref op2Depth, true);
                parHeight1 = pipeDiam / 2 + (port3Dia / 2);
                // This cylinder lies along X at z = -d/2, spans ±(d/2 + 2t) and has diameter
                // pipeDiam + port3Dia. Example: D 0.2, d 0.1 and t 0.025 give x from 0.1 to -0.1
                // and diameter 0.3.
                startPosition.Set((port3Dia / 2) + (2 * parInsulationThickness), 0, -port3Dia / 2);
                endPosition.Set(-((port3Dia / 2) + (2 * parInsulationThickness)), 0, -port3Dia / 2);
                Projection3d insulatedCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 2 * parHeight1);
                this.m_Insulation.Outputs["InsVortexBody"] = insulatedCylinder;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region "RunPDB2070"

        /// <summary>
        /// Builds a tee whose three ports all sit at parSeat1toCenter from the centre. Nozzles
        /// carry no explicit length, and the body is two plain cylinders.
        /// </summary>
        private void RunPDB2070(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double op1Dia = 0, op1FlangeThic = 0, port2FlangeDiam = 0, port2CptOffset = 0, port2Depth = 0;
            double port3Dia = 0, port3FlangeThic = 0, port3FlangeDiam = 0, port3CptOffset = 0, port3Depth = 0;

            // Get the port data
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
            // Port 2's diameter and flange thickness go into op1Dia and op1FlangeThic. Those two
            // variables are later reused for each port's insulation values.
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref op1Dia, ref op1FlangeThic, ref port2FlangeDiam, ref port2CptOffset, ref port2Depth, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Dia, ref port3FlangeThic, ref port3FlangeDiam, ref port3CptOffset, ref port3Depth, true);

            // Create port 1
            Position port1 = new Position(-parSeat1toCenter - cptOffset, 0, 0);
            Vector axis1 = new Vector(-1, 0, 0);
            // Each nozzle is offset outward by its own port's cptOffset. The same Position and
            // Vector objects are reset with Set for ports 2 and 3.
            PipeNozzle nozzleOutput1 = PortHelper.CreatePipeNozzle(pipeComponent as Part, connection, false, 1, port1, axis1, false, true);
            this.m_Physical.Outputs["PNoz1"] = nozzleOutput1;

            // Create port 2
            port1.Set(parSeat1toCenter + port2CptOffset, 0, 0);
            axis1.Set(1, 0, 0);
            nozzleOutput1 = PortHelper.CreatePipeNozzle(pipeComponent as Part, connection, false, 2, port1, axis1, false, true);
            this.m_Physical.Outputs["PNoz2"] = nozzleOutput1;

            // Create port 3
            port1.Set(0, parSeat1toCenter + port3CptOffset, 0);
            axis1.Set(0, 1, 0);
            nozzleOutput1 = PortHelper.CreatePipeNozzle(pipeComponent as Part, connection, false, 3, port1, axis1, false, true);
            this.m_Physical.Outputs["PNoz3"] = nozzleOutput1;

            // Create first part for the physical aspect
            Position startPosition = new Position(-parSeat1toCenter - depth, 0, 0);
            // The run cylinder spans from the port 1 face to the port 2 face, each at
            // parSeat1toCenter plus that port's depth. The branch cylinder starts at the origin.
            Position endPosition = new Position(parSeat1toCenter + port2Depth, 0, 0);
            Projection3d cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam);
            m_Physical.Outputs["Cylinder"] = cylinder;

            // Create second part for the physical aspect
            startPosition.Set(0, 0, 0);
            endPosition.Set(0, parSeat1toCenter + port3Depth, 0);
            cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, port3Dia);
            m_Physical.Outputs["Cylinder1"] = cylinder;

            // Create nozzle for the insulation aspect
            double height = parSeat1toCenter + depth;
            // Get the port1 Insulation
            this.GetInsDiaAndThick(1, pipeComponent, ref op1Dia, ref op1FlangeThic, parInsulationThickness);
            op1FlangeThic = Math.Min(height, op1FlangeThic);
            startPosition.Set(-height, 0, 0);
            endPosition.Set(-height - (-op1FlangeThic), 0, 0);
            Projection3d insulatedCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, op1Dia);
            m_Insulation.Outputs["InsulatedPort1"] = insulatedCylinder;

            // Get the port2 Insulation
            height = parSeat1toCenter + port2Depth;
            // The same clamp is repeated for port 2 on +X and port 3 on +Y, each measured inward
            // from its own face.
            this.GetInsDiaAndThick(2, pipeComponent, ref op1Dia, ref op1FlangeThic, parInsulationThickness);
            op1FlangeThic = Math.Min(height, op1FlangeThic);
            startPosition.Set(height, 0, 0);
            endPosition.Set(height - op1FlangeThic, 0, 0);
            Projection3d insulatedCylinder1 = Graphics3D.CreateCylinder(startPosition, endPosition, op1Dia);
            m_Insulation.Outputs["InsulatedPort2"] = insulatedCylinder1;

            // Port 3 Insulation
            height = parSeat1toCenter + port3Depth;
            this.GetInsDiaAndThick(3, pipeComponent, ref op1Dia, ref op1FlangeThic, parInsulationThickness);
            op1FlangeThic = Math.Min(height, op1FlangeThic);
            startPosition.Set(0, height, 0);
            endPosition.Set(0, height - op1FlangeThic, 0);
            Projection3d insulatedCylinder2 = Graphics3D.CreateCylinder(startPosition, endPosition, op1Dia);
            m_Insulation.Outputs["InsulatedPort3"] = insulatedCylinder2;

            // Create insulation for the joint between face1 and face2.
            op1Dia = pipeDiam + (2 * parInsulationThickness);
            // The run insulation diameter is capped at the full run length 2(parSeat1toCenter +
            // depth). Example: parSeat1toCenter 0.1, depth 0.02, pipeDiam 0.2 and thickness 0.05
            // give 0.3, capped to 0.24.
            op1Dia = UtilityFunctions.CompareDoubleGreaterThan(op1Dia, 2 * (parSeat1toCenter + depth)) ? 2 * (parSeat1toCenter + depth) : op1Dia;
            // Both ends are pulled inward by port 1's flangeThick, so the body insulation sits
            // between the two face insulation cylinders.
            startPosition.Set(-parSeat1toCenter - depth + flangeThick, 0, 0);
            endPosition.Set(parSeat1toCenter + port2Depth - flangeThick, 0, 0);
            Projection3d insulatedBody = Graphics3D.CreateCylinder(startPosition, endPosition, op1Dia);
            m_Insulation.Outputs["InsulatedBody"] = insulatedBody;

            // Create insulation for the branch joint.
            op1Dia = port3Dia + (2 * parInsulationThickness);
            // The branch diameter uses the same run-based cap. Its length runs from the port 3
            // face, less port 1's flangeThick, to the origin.
            op1Dia = UtilityFunctions.CompareDoubleGreaterThan(op1Dia, 2 * (parSeat1toCenter + depth)) ? 2 * (parSeat1toCenter + depth) : op1Dia;
            startPosition.Set(0, parSeat1toCenter + port3Depth - flangeThick, 0);
            endPosition.Set(0, 0, 0);
            insulatedBody = Graphics3D.CreateCylinder(startPosition, endPosition, op1Dia);
            m_Insulation.Outputs["InsulatedBranch"] = insulatedBody;
        }
        #endregion
        #region "RunPDB2118"

        /// <summary>
        /// Builds a two-port variant: a run along X from -parFacetoCenter to parLength -
        /// parFacetoCenter and a branch on +Y. Port 3 is never read.
        /// </summary>
        private void RunPDB2118(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port2Dia = 0, port2FlangeThic = 0, port2FlangeDiam = 0, port2CptOffset = 0, op1Height, port2Depth = 0;
            double op2Height = 0;
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
     
            // Retrieve port 2 values
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Dia, ref port2FlangeThic, ref port2FlangeDiam, ref port2CptOffset, ref port2Depth, true);

            // parLength is a class member, so this replacement stays on the instance. Example:
            // parFacetoCenter 0.1 and parLength 0.05 set parLength to 0.2, giving a run from -0.1
            // to 0.1.
            if (UtilityFunctions.CompareDoubleEqualTo(parLength, 0.000001) || UtilityFunctions.CompareDoubleLessThan(parLength, parFacetoCenter))
            {
                parLength = 2 * parFacetoCenter;
            }

            // Nozzle lengths fall back to 5% of parLength when a port has no flange thickness. A
            // parLength of 0.2 gives 0.01.
            if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
            {
                op1Height = 0.05 * parLength;
            }
            else
            {
                op1Height = flangeThick;
            }

            if (UtilityFunctions.CompareDoubleEqualTo(port2FlangeThic, 0))
            {
                op2Height = 0.05 * parLength;
            }
            else
            {
                op2Height = port2FlangeThic;
            }

            Position startPosition = new Position(-parFacetoCenter, 0, 0);
            Position endPosition = new Position(parLength - parFacetoCenter, 0, 0);
            // Both body cylinders are 1.2 times their port diameter. The branch cylinder spans
            // -parFacetoCenter to +parFacetoCenter, so it crosses the whole run.
            Projection3d addCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * pipeDiam);
            
            this.m_Physical.Outputs["ObjCyl1"] = addCylinder;
            startPosition.Set(0, -parFacetoCenter, 0);
            endPosition.Set(0, parFacetoCenter, 0);
            addCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * port2Dia);
            this.m_Physical.Outputs["ObjCyl2"] = addCylinder;
            // Nozzles sit exactly at the faces, without cptOffset, and take the lengths chosen
            // above.
            PipeNozzle pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), op1Height, true, true);
            this.m_Physical.Outputs["PNoz1"] = pipePort;
            PipeNozzle pipePort1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 2, new Position(0, parFacetoCenter, 0), new Vector(0, 1, 0), op2Height, true, true);
            this.m_Physical.Outputs["PNoz2"] = pipePort1;

            startPosition.Set(-parFacetoCenter, 0, 0);
            // Run insulation is extended by the thickness only at the +X end, and branch
            // insulation only at the -Y end. The port faces are covered by the face cylinders
            // below.
            endPosition.Set(parLength - parFacetoCenter + parInsulationThickness, 0, 0);
            Projection3d insCyl = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * pipeDiam + 2 * parInsulationThickness);
            this.m_Insulation.Outputs["InsulatedBody"] = insCyl;
            startPosition.Set(0, -parFacetoCenter - parInsulationThickness, 0);
            endPosition.Set(0, parFacetoCenter, 0);
            Projection3d insCyl1 = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * port2Dia + 2 * parInsulationThickness);
            this.m_Insulation.Outputs["InsulatedBody1"] = insCyl1;

            double insDiameter = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
            // The face cylinder runs inward from the port 1 face by the flange thickness, floored
            // at 0.0001. Port 2 mirrors this downward from +parFacetoCenter.
            double height = UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 0.0001) ? flangeThick : (0.0001);
            startPosition.Set(-parFacetoCenter, 0, 0);
            endPosition.Set(-parFacetoCenter + height, 0, 0);
            Projection3d insProj = Graphics3D.CreateCylinder(startPosition, endPosition, insDiameter);
            this.m_Insulation.Outputs["InsulatedPort1"] = insProj;

            insDiameter = Math.Max(port2FlangeDiam, port2Dia) + 2 * parInsulationThickness;
            height = UtilityFunctions.CompareDoubleGreaterThan(port2FlangeThic, 0.0001) ? port2FlangeThic : 0.0001;
            startPosition.Set(0, parFacetoCenter, 0);
            endPosition.Set(0, parFacetoCenter - height, 0);
            Projection3d insProj1 = Graphics3D.CreateCylinder(startPosition, endPosition, insDiameter);
            this.m_Insulation.Outputs["InsulatedPort2"] = insProj1;
        }
        #endregion
        #region "RunPDB2119_2120"

        /// <summary>
        /// Builds a tee with a run symmetric about the origin and a branch reaching
        /// +parBranchFacetoCenter. For basis 2119 the branch starts part way down rather than at
        /// -parBranchFacetoCenter.
        /// </summary>
        private void RunPDB2119_2120(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Half-run length falls back from parFace1toCenter to parFace3toCenter, then to
            // parBranchFacetoCenter. Example: 0, 0 and 0.15 give 0.15. The last fallback does not
            // depend on the port reads in between.
            double faceToCenter = parFace1toCenter;

            if (UtilityFunctions.CompareDoubleEqualTo(faceToCenter, 0))
            {
                faceToCenter = parFace3toCenter;
            }

            // Retrieve port 2 and port 3 values
            double port2Dia = 0, port2FlangeThic = 0, port2FlangeDiam = 0, port2CptOffset = 0, port2Depth = 0;
            double port3Dia = 0, port3FlangeThic = 0, port3FlangeDiam = 0, port3CptOffset = 0, port3Depth = 0;
            double op1Height, op2Height, op3Height;
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
            // Ports 2 and 3 read their flange diameters into their own locals, so the later
            // max(flangeDiam, pipeDiam) uses port 1's flange diameter.
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Dia, ref port2FlangeThic, ref port2FlangeDiam, ref port2CptOffset, ref port2Depth, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Dia, ref port3FlangeThic, ref port3FlangeDiam, ref port3CptOffset, ref port3Depth, true);

            if (UtilityFunctions.CompareDoubleEqualTo(faceToCenter, 0))
            {
                faceToCenter = parBranchFacetoCenter;
            }

            // Without a flange thickness, each nozzle length is a quarter of faceToCenter. A
            // faceToCenter of 0.2 gives 0.05.
            if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
            {
                op1Height = 0.25 * faceToCenter;
            }
            else
            {
                op1Height = flangeThick;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(port2FlangeThic, 0))
            {
                op2Height = 0.25 * faceToCenter;
            }
            else
            {
                op2Height = port2FlangeThic;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(port3FlangeThic, 0))
            {
                op3Height = 0.25 * faceToCenter;
            }
            else
            {
                op3Height = port3FlangeThic;
            }

            // Main symbol body
            Position startPosition = new Position(-faceToCenter, 0, 0);
            Position endPosition = new Position(faceToCenter, 0, 0);
            Projection3d addCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * pipeDiam);
            this.m_Physical.Outputs["objcyl1"] = addCylinder;

            int partDatabasis = pipeComponent.PartDataBasis;

            if (partDatabasis == 2119)
            {
                // For 2119 the branch starts 0.75 of the way from -parBranchFacetoCenter toward
                // the run's outer radius 0.6 pipeDiam. Example: parBranchFacetoCenter 0.2 and
                // pipeDiam 0.1 give 0.14 × 0.75 = 0.105, so the start is y = -0.095.
                startPosition.Set(0, -parBranchFacetoCenter + (0.75 * (parBranchFacetoCenter - (1.2 * pipeDiam / 2))), 0);
            }
            else
            {
                startPosition.Set(0, -parBranchFacetoCenter, 0);
            }

            // Both bases end the branch at +parBranchFacetoCenter, with diameter 1.2 times
            // port3Dia.
            endPosition.Set(0, parBranchFacetoCenter, 0);
            addCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * port3Dia);
            this.m_Physical.Outputs["ObjCyl2"] = addCylinder;

            // Nozzles sit exactly at the faces, without cptOffset.
            PipeNozzle pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 1, new Position(-faceToCenter, 0, 0), new Vector(-1, 0, 0), op1Height, true, true);
            this.m_Physical.Outputs["PNoz1"] = pipePort;
            pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 2, new Position(faceToCenter, 0, 0), new Vector(1, 0, 0), op2Height, true, true);
            this.m_Physical.Outputs["PNoz2"] = pipePort;
            pipePort = PortHelper.CreatePipeNozzleWithLength(pipeComponent as Part, connection, 3, new Position(0, parBranchFacetoCenter, 0), new Vector(0, 1, 0), op3Height, true, true);
            this.m_Physical.Outputs["PNoz3"] = pipePort;

            // 1.	Insulation Figure:
            startPosition.Set(-faceToCenter - parInsulationThickness, 0, 0);
            // Run insulation extends the thickness past both faces. Branch insulation extends it
            // only below its start point.
            endPosition.Set(faceToCenter + parInsulationThickness, 0, 0);
            Projection3d insCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * pipeDiam + 2 * parInsulationThickness);
            this.m_Insulation.Outputs["InsulatedBody"] = insCylinder;

            if (partDatabasis == 2119)
            {
                startPosition.Set(0, -parBranchFacetoCenter + (0.75 * (parBranchFacetoCenter - (1.2 * pipeDiam / 2))) - parInsulationThickness, 0);
            }
            else
            {
                startPosition.Set(0, -parBranchFacetoCenter - parInsulationThickness, 0);
            }
            endPosition.Set(0, parBranchFacetoCenter, 0);
            // Here the insulation is added to 1.2 × port3Dia, as for the run insulation.
            Projection3d insCylinder1 = Graphics3D.CreateCylinder(startPosition, endPosition, 1.2 * port3Dia + 2 * parInsulationThickness);
            this.m_Insulation.Outputs["InsulatedBody1"] = insCylinder1;

            double insDiameter = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
            double height = UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 0.0001) ? flangeThick : 0.0001;
            startPosition.Set(-faceToCenter, 0, 0);
            // The port 1 face cylinder reaches inward from -faceToCenter by the flange thickness,
            // floored at 0.0001.
            endPosition.Set(-faceToCenter + height, 0, 0);
            Projection3d insProj = Graphics3D.CreateCylinder(startPosition, endPosition, insDiameter);
            this.m_Insulation.Outputs["InsulatedPort1"] = insProj;

            insDiameter = Math.Max(port2FlangeDiam, port2Dia) + 2 * parInsulationThickness;
            height = UtilityFunctions.CompareDoubleGreaterThan(port2FlangeThic, 0.0001) ? port2FlangeThic : 0.0001;
            // The port 2 cylinder runs from faceToCenter less the flange thickness back to the
            // origin. It covers the inner half of the run rather than just the flange length.
            // Example: 0.2 and 0.02 give 0.18 down to 0.
            startPosition.Set(faceToCenter - height, 0, 0);
            endPosition.Set(0, 0, 0);
            Projection3d insProj1 = Graphics3D.CreateCylinder(startPosition, endPosition, insDiameter);
            this.m_Insulation.Outputs["InsulatedPort2"] = insProj1;

            insDiameter = Math.Max(port3FlangeDiam, port3Dia) + 2 * parInsulationThickness;
            // The port 3 height comes from its flange thickness. The diameter used for the
            // cylinder is set on the following line from pipeDiam plus twice the insulation
            // thickness.
            height = UtilityFunctions.CompareDoubleGreaterThan(port3FlangeThic, 0.0001) ? port3FlangeThic : 0.0001;

            insDiameter = pipeDiam + 2 * parInsulationThickness;
            // Runs from the branch face, less that height, down to the origin.
            startPosition.Set(0, parBranchFacetoCenter - height, 0);
            endPosition.Set(0, 0, 0);
            Projection3d insProj2 = Graphics3D.CreateCylinder(startPosition, endPosition, insDiameter);
            this.m_Insulation.Outputs["InsulatedPort3"] = insProj2;
        }
        #endregion

        #endregion
    }
}
