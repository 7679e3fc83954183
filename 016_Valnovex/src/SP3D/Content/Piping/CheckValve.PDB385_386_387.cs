using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Equipment.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using SharedSymbolMath = Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve : CustomSymbolDefinition
    {
        private void runPDB385_386_387(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Get the port information from the catalog 1
                double port1PipeDiameter = 0, port1FlangeThickness = 0, port1CptOffset = 0, port1FlangeDiameter = 0, port1Depth = 0;
                // Get the port information from the catalog 2
                double port2PipeDiameter = 0, port2FlangeThickness = 0, port2CptOffset = 0, port2FlangeDiameter = 0, port2Depth = 0;
                SharedSymbolMath.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDiameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                SharedSymbolMath.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2PipeDiameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);

                int partDataBasis = pipeComponent.PartDataBasis;

                double x1Value = 0;
                double x2Value = 0;

                // Basis 385 splits face-to-face evenly between the two sides. Basis 386 uses one
                // face-to-centre value for both sides, and 387 has a separate value for each side.
                // Any other basis leaves both at zero.
                if (partDataBasis == 385)
                {
                    x1Value = parFacetoFace / 2;
                    x2Value = parFacetoFace / 2;
                }
                else if (partDataBasis == 386)
                {
                    x1Value = parFacetoCenter;
                    x2Value = parFacetoCenter;
                }
                else if (partDataBasis == 387)
                {
                    x1Value = parFace1toCenter;
                    x2Value = parFace2toCenter;
                }
                Position position;
                Position endPosition;

                //----------------------------------------------
                // Place body
                //----------------------------------------------
                if (SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeThickness, -1e-06))
                    port1FlangeThickness = 0.0001;
                else if (SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(port2FlangeThickness, -1e-06))
                    port2FlangeThickness = 0.0001;

                // The body spans between the inner faces of the two ends, pulled in from each face
                // by that port's flange thickness, so it does not overlap the connection ends.
                position = new Position(-x1Value + port1FlangeThickness, 0, 0);
                endPosition = new Position(x2Value - port2FlangeThickness, 0, 0);

                Projection3d cylinder = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, port1PipeDiameter, true);
                m_Physical.Outputs.Add("Body", cylinder);

                //----------------------------------------------
                // Place branch
                //----------------------------------------------
                double angle = Math.PI / 4;
                double distance = Math.Sqrt(Math.Pow(port1PipeDiameter / 2, 2) + Math.Pow(x2Value, 2)); // distance between port2 and branch axis end point
                // This is the angle of the line from the centre to the body corner at port 2, so
                // adding it to the branch angle gives the direction used for the envelope.
                double offsetAngle = Math.Atan(0.5 * port1PipeDiameter / x2Value); // angle between x-axis and distance

                //calculate maximum of diameter so branch is within body envelope
                double variableAngle = (angle + offsetAngle);

                // This envelope keeps the angled branch inside the body. For example, with
                // port1PipeDiameter = 0.2 and x2Value = 0.3, distance = 0.316 and variableAngle =
                // 0.785 + 0.322 = 1.107 rad, giving an envelope of 2 * 0.316 * cos(1.107) = 0.283.
                double diameterMaxEnvelope1 = 2 * distance * Math.Cos(variableAngle);
                // The second envelope limits the branch by the port 1 side length. With x1Value =
                // 0.3 it is 0.6 / sin(45°) = 0.849.
                double diameterMaxEnvelope2 = (2 * x1Value) / Math.Sin(angle);
                double maxDimension = port1PipeDiameter / Math.Cos(angle);

                // The branch is drawn at the nominal width port1PipeDiameter / cos(45°) unless
                // that exceeds either envelope, in which case it is cut to 95% of the smaller
                // envelope. With the example above it stays at 0.283, so it just reaches the body
                // envelope.
                if (SharedSymbolMath.UtilityFunctions.CompareDoubleGreaterThan(maxDimension, diameterMaxEnvelope1) || SharedSymbolMath.UtilityFunctions.CompareDoubleGreaterThan(maxDimension, diameterMaxEnvelope2))
                {
                    maxDimension = 0.95 * Math.Min(diameterMaxEnvelope1, diameterMaxEnvelope2); //Less by 5% to acccomadate tolerence
                }

                Position position2 = new Position();
                if (partDataBasis == 385)
                {
                    // For basis 385 the branch base sits halfway between the centre and the port 1
                    // face. For the other bases it sits at the centre.
                    position2.Set(-0.25 * parFacetoFace, 0, 0);
                }
                else if (partDataBasis == 386 || partDataBasis == 387)
                {
                    position2.Set(0, 0, 0);
                }

                position = new Position(position2);

                // The branch rises at 45° in the XY plane from its base, so its end lies
                // parBranchLength * 0.707 along both X and Y.
                endPosition.Set(position.X + parBranchLength * Math.Cos(angle), parBranchLength * Math.Sin(angle), 0);
                Projection3d cylinder1 = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, maxDimension, true);
                m_Physical.Outputs.Add("Branch", cylinder1);


                //=============================
                // 3. Place filler
                //=============================
                if (SharedSymbolMath.UtilityFunctions.CompareDoubleGreaterThan(maxDimension, port1PipeDiameter))
                {
                    position.Set(position2.X, 0, 0);
                    // With a 45° branch, tan equals 1, so the cone runs from the branch base to a
                    // point r back along x and r down in y, where r is half of port1PipeDiameter.
                    // That point lies on the far side of the body.
                    endPosition.Set((position2.X - (port1PipeDiameter) / (2 * Math.Tan(angle))), (-port1PipeDiameter) / 2, 0);

                    //Create the cone           
                    Cone3d cone = SharedSymbolMath.Graphics3D.CreateCone(position, endPosition, maxDimension / 2, 0, true);
                    m_Physical.Outputs.Add("Filler", cone);
                }

                //----------------------------------------------
                // Place Nozzle 1
                //----------------------------------------------
                PipeNozzle pipeNozzle = SharedSymbolMath.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-x1Value, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle);

                //----------------------------------------------
                // Place Nozzle 2
                //----------------------------------------------
                pipeNozzle = SharedSymbolMath.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(x2Value, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle);

                //=============================
                // 3. Place Insulation Aspect
                //=============================

                //---------------------------------------------
                // Place Insulated Branch
                //---------------------------------------------
                position = new Position(position2);
                endPosition.Set(position.X + parBranchLength * Math.Cos(angle), parBranchLength * Math.Sin(angle), 0);
                // The branch insulation reuses the clamped branch width and adds the insulation
                // thickness on each side.
                Projection3d cylinder2 = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, maxDimension + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulatedBody", cylinder2);

                //---------------------------------------------
                // Place Insulated Body
                //---------------------------------------------
                if (SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeDiameter, 1e-06))
                    port1FlangeDiameter = 0.0001;

                // The body insulation runs face to face along the full valve length.
                double insDiameter = port1FlangeDiameter + 2 * parInsulationThickness;

                // The body insulation wraps whichever is larger, the port 1 flange diameter or
                // port1PipeDiameter, so it always covers the drawn body.
                if (SharedSymbolMath.UtilityFunctions.CompareDoubleGreaterThan(port1PipeDiameter, port1FlangeDiameter))
                {
                    insDiameter = port1PipeDiameter + 2 * parInsulationThickness;
                }

                //set position
                position.Set(-x1Value, 0, 0);
                endPosition.Set(x2Value, 0, 0);

                //create the Cylinder Body
                Projection3d ins2 = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, insDiameter, true);
                m_Insulation.Outputs.Add("InsOutput2", ins2);

                //=============================
                // Place Port Insulation
                //=============================
                double[] pipeDiameter = new double[2];
                double[] flangeThickness = new double[2];
                double[] flangeDiameter = new double[2];
                double[] cptOffset = new double[2];
                double[] depth = new double[2];
                // Get the piping point information from the catalog 
                SharedSymbolMath.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter[0], ref flangeThickness[0], ref flangeDiameter[0], ref cptOffset[0], ref depth[0], true);
                SharedSymbolMath.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter[1], ref flangeThickness[1], ref flangeDiameter[1], ref cptOffset[1], ref depth[1], true);

                //port 1
                if (!SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness[0], 0))
                {
                    position.Set(-x1Value, 0, 0);
                    // The end insulation extends inward from the port face by the flange thickness
                    // plus the insulation thickness.
                    endPosition.Set((-x1Value + flangeThickness[0] + parInsulationThickness), 0, 0);

                    //set position
                    if (SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(x1Value, flangeThickness[0] + parInsulationThickness))
                    {
                        endPosition.Set(0, 0, 0);
                    }

                    Projection3d ins3 = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, flangeDiameter[0] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPNoz1", ins3);
                }
                //port 2
                if (!SharedSymbolMath.UtilityFunctions.CompareDoubleEqualTo(flangeThickness[1], 0))
                {
                    position.Set(x2Value, 0, 0);
                    endPosition.Set((x2Value - flangeThickness[1] - parInsulationThickness), 0, 0);

                    //set position
                    if (SharedSymbolMath.UtilityFunctions.CompareDoubleLessThanOrEqualTo(x2Value, flangeThickness[1] + parInsulationThickness))
                    {
                        endPosition.Set(0, 0, 0);
                    }

                    Projection3d ins4 = SharedSymbolMath.Graphics3D.CreateCylinder(position, endPosition, flangeDiameter[1] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPNoz2", ins4);

                }



            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
