using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using System;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class ButterflyValve : CustomSymbolDefinition //Defining class 'ButterflyValve' derived from CustomSymbolDefinition
    {
        //---------------------------------------------------------------------------------------------------------------
        //  Method: RunPDB1108, contains the protected implementation for the INSTSymbolFlangedBFCyl1Cyl3Ins symbol
        //---------------------------------------------------------------------------------------------------------------
        private void RunPDB1108(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {          
                 //Collection to Hold the parameter names to check input parameters for zero value
                 string[] parameterNameCollection = new string[2] { "FacetoFace", "Face2toCenter" };
                 // The listed parameters are checked before any geometry is built, so a zero value
                 // stops the method before any output is added.
                 UtilityFunctions.CheckParameterForZeroValues(this, parameterNameCollection);

                 //Step 3. Retrieve input interface Port Data
                 //Port port 1 && port 2
                 double[] dFlangeDiameter = new double[2];
                 double[] dFlangeThickness = new double[2];
                 double[] dDepth = new double[2];
                 double[] dCptOffset = new double[2];
                 double[] dPipeDiameter = new double[2]; 

                 // GetPipingPortData is called with the same argument order in all three methods.
                 // Here each value is kept in a two-slot array, index 0 for port 1 and index 1 for
                 // port 2.
                 UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter[0], ref dFlangeThickness[0], ref dFlangeDiameter[0], ref dCptOffset[0], ref dDepth[0]);
                 UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter[1], ref dFlangeThickness[1], ref dFlangeDiameter[1], ref dCptOffset[1], ref dDepth[1]);
                                    
                 //Step 4 : local Variable Declaration

                 // Refer PDB for following variable name 
                 //    Description         |  PDB Excel sheet    |    Symbol Cs file

                 //(14)Valve Diameter      = parFacetoFace
                 //(15)Insul Thickness     = parInsulationThickness 
                 //(16)Angle of HandWheel  = parHandwheelAngle
                 //(17)Off Centre          = parFace2toCenter
                 //(18)Handwheel CL to Btm = parValCenLineToBot
                 //NA(19)Valve Clearance     = NA
                 //NA(20)Dim. from Flange Face to unit Straight Line Btm = NA
                 //NA(21)Next dim. from Offset dim  = NA
                 //(22)Offset Dim from Valve Centre(B t represent positive dirn) = parOffsetFrmValCen

                 //Step 5. Geometry Building :

                 // Create Symbol geometry

                 // Valve Body Creation 
                 if (UtilityFunctions.CompareDoubleEqualTo(dFlangeDiameter[0], 0.000001))
                    dFlangeDiameter[0] = dPipeDiameter[0];

                 // The body runs from the valve centre's X up the Y axis to parOffsetFrmValCen,
                 // with diameter parFacetoFace. The centre X is -(0.5 * parFacetoFace -
                 // parFace2toCenter), so it is 0 when parFace2toCenter is half of parFacetoFace.
                 // For example, parFacetoFace 0.2 and parFace2toCenter 0.05 give X = -0.05.
                 Position startPosition = new Position(-(0.5 * parFacetoFace - parFace2toCenter), 0, 0);
                 Position endPosition = new Position((-(0.5 * parFacetoFace - parFace2toCenter)), parOffsetFrmValCen, 0);
                 Projection3d ValveBody = Graphics3D.CreateCylinder(startPosition, endPosition, parFacetoFace, true);
                 m_Physical.Outputs.Add("ValveBody", ValveBody);

                 // Valve Port1 Creation 
                 startPosition.Set(-(parFacetoFace - parFace2toCenter), 0, 0);
                 // The port spans from -(parFacetoFace - parFace2toCenter) to parFace2toCenter
                 // along X, so its length always equals parFacetoFace. Its diameter is the port 1
                 // flange diameter, not a diameter parameter.
                 endPosition.Set(parFace2toCenter, 0, 0);
                 Projection3d ValvePort1 = Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeDiameter[0], true);
                 m_Physical.Outputs.Add("Output2", ValvePort1);

                 // Valve Top Port Creation 
                 startPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), parOffsetFrmValCen, 0);
                 endPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), 0.8 * parOffsetFrmValCen, 0); // Magic number for T

                 Projection3d TopPort = Graphics3D.CreateCylinder(startPosition, endPosition, 1.25 * parFacetoFace, true);// Magic number for T
                 m_Physical.Outputs.Add("Output3", TopPort);

                 // Valve Bottom Port  craetion
                 startPosition.Set(0, 0, 0);
                 endPosition.Set(0, -parValCenLineToBot, 0);

                 Projection3d BottomPort = Graphics3D.CreateCylinder(startPosition, endPosition, 0.8 * parFacetoFace, true);// Magic number for T
                 m_Physical.Outputs.Add("Output4", BottomPort);

                 //Creation of Handwheel Part of the Valve
                 Collection<ICurve> curveCollection = new Collection<ICurve>();
                 Vector cylinderAxis = new Vector();
                 Matrix4X4 matrix = new Matrix4X4();

                 // This is the closed profile of one spoke in the X = -0.125 * parFacetoFace
                 // plane: two lines along Z, a half arc of radius 0.125 * parFacetoFace, and a
                 // closing line. It is extruded along +X by 0.25 * parFacetoFace and reused for
                 // all four spokes.
                 Line3d Line1 = Graphics3D.CreateLine(new Position(-0.125 * parFacetoFace, 0.125 * parFacetoFace, 0), new Position(-0.125 * parFacetoFace, 0.125 * parFacetoFace, dFlangeDiameter[0] / 2)); //origination
                 Arc3d Arc1 = Graphics3D.CreateArc(new Position(-0.125 * parFacetoFace, 0.125 * parFacetoFace, dFlangeDiameter[0] / 2), new Position(-0.125 * parFacetoFace, 0, dFlangeDiameter[0] / 2 + 0.125 * parFacetoFace), new Position(-0.125 * parFacetoFace, -0.125 * parFacetoFace, dFlangeDiameter[0] / 2));
                 Line3d Line2 = Graphics3D.CreateLine(new Position(-0.125 * parFacetoFace, -0.125 * parFacetoFace, dFlangeDiameter[0] / 2), new Position(-0.125 * parFacetoFace, -0.125 * parFacetoFace, 0));
                 Line3d Line3 = Graphics3D.CreateLine(new Position(-0.125 * parFacetoFace, -0.125 * parFacetoFace, 0), new Position(-0.125 * parFacetoFace, 0.125 * parFacetoFace, 0));
                 curveCollection.Add(Line1);
                 curveCollection.Add(Arc1);
                 curveCollection.Add(Line2);
                 curveCollection.Add(Line3);
                 cylinderAxis.Set(1, 0, 0);

                 ComplexString3d stickElbow = Graphics3D.CreateComplexString(curveCollection);
                 Projection3d temp = Graphics3D.CreateProjection(stickElbow, cylinderAxis, 0.25 * parFacetoFace, true);
                 Vector normal = new Vector(-1, 0, 0);
                 // The matrix keeps its earlier state and is not reset here. This works only
                 // because it was created new just above. The later copies call SetIdentity first,
                 // so adding a copy without doing that would stack the transforms.
                 matrix.Rotate(12.0 * (Math.PI / 180.0), normal);
                 // This offset has magnitude 0.2 * thickness and lies at 12 degrees in the Y-Z
                 // plane. It is rotated by the same matrix and then appended as a translation, so
                 // each handwheel spoke is tilted and pushed off the axis. The four copies below
                 // differ only in the signs of Y and Z and in the rotation direction.
                 normal.Set(0, 0.2 * dFlangeDiameter[0] * Math.Cos(12.0 * Math.PI / 180.0), 0.2 * dFlangeDiameter[0] * Math.Sin(12.0 * Math.PI / 180.0));
                 normal = matrix.Transform(normal);
                 matrix.Translate(normal);
                 temp.Transform(matrix);
                 m_Physical.Outputs.Add("Output5", temp);

                 temp = Graphics3D.CreateProjection(stickElbow, cylinderAxis, 0.25 * parFacetoFace, true);
                 normal.Set(1, 0, 0);
                 matrix.SetIdentity();
                 matrix.Rotate(12.0 * (Math.PI / 180.0), normal);
                 normal.Set(0, -0.2 * dFlangeDiameter[0] * Math.Cos(12.0 * Math.PI / 180.0), 0.2 * dFlangeDiameter[0] * Math.Sin(12.0 * Math.PI / 180.0));
                 normal = matrix.Transform(normal);
                 matrix.Translate(normal);
                 temp.Transform(matrix);
                 m_Physical.Outputs.Add("Output6", temp);

                 temp = Graphics3D.CreateProjection(stickElbow, cylinderAxis, 0.25 * parFacetoFace, true);
                 matrix.SetIdentity();
                 normal.Set(1, 0, 0);
                 // The spoke is first flipped 180 degrees about X so the last two copies point to
                 // -Z. Then the 12 degree tilt and the offset are applied on a fresh identity
                 // matrix.
                 matrix.Rotate(Math.PI, normal);
                 temp.Transform(matrix);
                 normal.Set(-1, 0, 0);
                 matrix.SetIdentity();
                 matrix.Rotate(12.0 * (Math.PI / 180.0), normal);
                 normal.Set(0, -0.2 * dFlangeDiameter[0] * Math.Cos(12.0 * Math.PI / 180.0), -0.2 * dFlangeDiameter[0] * Math.Sin(12.0 * Math.PI / 180.0));
                 normal = matrix.Transform(normal);
                 matrix.Translate(normal);
                 temp.Transform(matrix);
                 m_Physical.Outputs.Add("Output7", temp);

                 temp = Graphics3D.CreateProjection(stickElbow, cylinderAxis, 0.25 * parFacetoFace, true);
                 matrix.SetIdentity();
                 normal.Set(1, 0, 0);
                 matrix.Rotate(Math.PI, normal);
                 temp.Transform(matrix);
                 normal.Set(1, 0, 0);
                 matrix.SetIdentity();
                 matrix.Rotate(12.0 * (Math.PI / 180.0), normal);
                 normal.Set(0, 0.2 * dFlangeDiameter[0] * Math.Cos(12.0 * Math.PI / 180.0), -0.2 * dFlangeDiameter[0] * Math.Sin(12.0 * Math.PI / 180.0));
                 normal = matrix.Transform(normal);
                 matrix.Translate(normal);
                 temp.Transform(matrix);
                 m_Physical.Outputs.Add("Output8", temp);

                 //Create Ports for the Valve
                 //Nozzle1
                 Position locationOfNozzle1 = new Position(-(parFacetoFace - parFace2toCenter - dDepth[0] + dCptOffset[0]), 0, 0);
                 Vector directionOfNozzle1 = new Vector(-1, 0, 0);
                 PipeNozzle objPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, locationOfNozzle1, directionOfNozzle1, true);
                 m_Physical.Outputs.Add("PNoz1", objPipeNozzle1);

                 //Nozzle2
                 Position locationOfNozzle2 = new Position(parFace2toCenter - dDepth[1] + dCptOffset[1], 0, 0);
                 Vector directionOfNozzle2 = new Vector(1, 0, 0);
                 PipeNozzle objPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, locationOfNozzle2, directionOfNozzle2, true);
                 m_Physical.Outputs.Add("PNoz2", objPipeNozzle2);


                 // Create utity operator
                 //Creating ValveOperator
                 ComponentOcc valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector((Math.Cos(parHandwheelAngle)), 0, (Math.Sin(parHandwheelAngle))), new Vector(0, 1,0));
                 // CreateOperator can return null. When it does, no operator output is added and
                 // no properties are set.
                 if (valveOperator != null)
                 {
                     // A property is set only when the operator exposes the matching interface,
                     // because operators of other types lack it.
                     if ((valveOperator).SupportsInterface("IJUAOffsetFrmValCen"))
                         valveOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                     m_Physical.Outputs.Add("ValveOperator", valveOperator);
                 }
                 // This repeats the substitution made before the body was built.
                 // dFlangeDiameter[0] has not changed since then, so the value used by the
                 // insulation below is the same one used by the physical port.
                 if (UtilityFunctions.CompareDoubleEqualTo(dFlangeDiameter[0], 0.000001))
                    dFlangeDiameter[0] = dPipeDiameter[0];

                 // Insulation Geometry 
                 // Valve Body Insulation Creation 
                 startPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), 0, 0);
                 endPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), parOffsetFrmValCen, 0);
                 Projection3d InsulValveBody = Graphics3D.CreateCylinder(startPosition, endPosition, (parFacetoFace + (2 * parInsulationThickness)), true);
                 m_Insulation.Outputs.Add("InsulCylinder", InsulValveBody);

                 // Valve Port1 Insulation Creation 
                 startPosition.Set(-(parFacetoFace - parFace2toCenter), 0, 0);
                 endPosition.Set(parFace2toCenter, 0, 0);
                 Projection3d InsValvePort1 = Graphics3D.CreateCylinder(startPosition, endPosition, (dFlangeDiameter[0] + (2 * parInsulationThickness)), true);
                 m_Insulation.Outputs.Add("InsOutput2", InsValvePort1);

                 // Valve Top Port Insulation Creation 
                 startPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), parOffsetFrmValCen, 0);
                 endPosition.Set(-(0.5 * parFacetoFace - parFace2toCenter), 0.8 * parOffsetFrmValCen, 0); // Magic number for T

                 Projection3d InsTopPort = Graphics3D.CreateCylinder(startPosition, endPosition, ((1.25 * parFacetoFace) + (2 * parInsulationThickness)), true);// Magic number for T
                 m_Insulation.Outputs.Add("InsOutput3", InsTopPort);

                 // Valve Bottom Port Insulation craetion
                 startPosition.Set(0, -(dFlangeDiameter[0] / 2), 0);
                 endPosition.Set(0, -parValCenLineToBot, 0);

                 Projection3d InsBottomPort = Graphics3D.CreateCylinder(startPosition, endPosition, ((0.8 * parFacetoFace) + (2 * parInsulationThickness)), true);// Magic number for T
                 m_Insulation.Outputs.Add("InsOutput4", InsBottomPort);

            }

            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line. Callers still
                // receive the original exception type.
                throw ex;
            }
        }

        //---------------------------------------------------------------------------------------------------------------
        //  Method: RunPDB2011, contains the protected implementation for the INSTSymbolFlangedBFCyl10Cyl7Plt symbol
        //---------------------------------------------------------------------------------------------------------------
        private void RunPDB2011(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double dPort1PipeDiameter = 0, dPort1FlangeThickness = 0, dPort2PipeDiameter = 0, dPort2FlangeThickness = 0, dPort1FlangeDiameter = 0, dPort2FlangeDiameter = 0, dPort1CptOffset = 0, dPort2CptOffset = 0, dPort1Depth = 0, dPort2Depth = 0;
            try
            {
                // Step 2a. Check All Parameters against Zero
                string[] parameterNameCollection = new string[2] { "FacetoFace", "B" };
                UtilityFunctions.CheckParameterForZeroValues(this, parameterNameCollection);   

                // Step 3a. Retrieve input interface port data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPort1PipeDiameter, ref dPort1FlangeThickness, ref dPort1FlangeDiameter, ref dPort1CptOffset, ref dPort1Depth);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPort2PipeDiameter, ref dPort2FlangeThickness, ref dPort2FlangeDiameter, ref dPort2CptOffset, ref dPort2Depth);

                // Local Variable
                double dCenterToPort1;
                double dCenterToPort2;
                double dValveDiameter;

                dCenterToPort1 = parFacetoFace - parFace2toCenter;
                dCenterToPort2 = parFace2toCenter;
                // The valve diameter comes from the first port value. The body insulation instead
                // uses the larger of the flange and port values at both ends, so it is never
                // smaller than any flange.
                dValveDiameter = dPort1PipeDiameter;
                // This is the height of the mounting pad top above the pipe axis. The top cylinder
                // then runs on from there to parA. For example, parA 0.5 and parB 0.1 give 0.4.
                double dOffSetToPipeAxis = parA - parB;
                // The pad thickness is half the gap between the pad top and the flange outer
                // radius. For example, an offset of 0.4 with a flange of 0.3 gives 0.5 * (0.4 -
                // 0.15) = 0.125.
                double dPlateZPosition = 0.5 * (dOffSetToPipeAxis - 0.5 * Math.Max(dPort1FlangeDiameter, dPort1PipeDiameter));
                double dValveBodyWidth = 0.3 * dValveDiameter;
                // This is half the chord of the body circle at the given width, so the boxes start
                // on the cylinder surface. For example, a diameter of 0.2 gives a width of 0.06
                // and 0.5 * sqrt(0.04 - 0.0036) ≈ 0.0954.
                double dValveBodyHalfWidth = 0.5 * Math.Sqrt(Math.Pow(dValveDiameter, 2) - Math.Pow(dValveBodyWidth, 2));
                double dCenterToFlange1 = dCenterToPort1 - dPort1FlangeThickness;
                // The pad diameter is at least the body width. It grows to twice the distance from
                // the centre to flange 1 when that distance is larger.
                double dPlateLength = 2 * Math.Max(dCenterToFlange1, 0.5 * dValveBodyWidth);
                // This is 1.2 times the shorter centre-to-flange distance. It sets the X extent of
                // box 2 and, halved, the +X end of boxes 1 and 3.
                double dMinimumInsulationClearance = 1.2 * Math.Min(dCenterToPort1 - dPort1FlangeThickness, dCenterToPort2 - dPort2FlangeThickness);
                double dFlangeWidth = dMinimumInsulationClearance / 2;                     

                // Step 4a. Create the output graphics collections for the physical and insulation aspect.
                Position startPosition = new Position(-(dCenterToPort1), 0, 0);
                Position endPosition = new Position((dCenterToPort2), 0, 0);

                // Creating valve body cylinder
                Projection3d ValveBody = Graphics3D.CreateCylinder(startPosition, endPosition, dValveDiameter, true);
                
                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("ValveBody", ValveBody);

                // Creating Valve Body Insulation Cylinder
                Projection3d ValveBodyInsulationCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, (Math.Max(Math.Max(dPort1FlangeDiameter, dPort1PipeDiameter), Math.Max(dPort2FlangeDiameter, dPort2PipeDiameter)) + 2 * parInsulationThickness), true);

                // Adding the Cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsulCylinder", ValveBodyInsulationCylinder);

                // Creating Box
                startPosition.Set(-dCenterToFlange1, dValveBodyHalfWidth, -(dValveBodyWidth / 2));
                endPosition.Set(dFlangeWidth, dOffSetToPipeAxis - dPlateZPosition, (dValveBodyWidth / 2));
                Projection3d Box1 = Graphics3D.CreateBox(startPosition, endPosition);

                // Adding the Box to the Physical Aspect
                m_Physical.Outputs.Add("Box 1", Box1);

                // Creating Box1 Insulation 
                double dInsulBoxStart = Math.Min(dCenterToFlange1 + parInsulationThickness, dCenterToPort1);
                double dInsulBoxEnd = Math.Min(dFlangeWidth + parInsulationThickness, dCenterToPort2);
                startPosition.Set(-dInsulBoxStart, dValveBodyHalfWidth, -((dValveBodyWidth / 2) + parInsulationThickness));
                endPosition.Set(dInsulBoxEnd, (dOffSetToPipeAxis - dPlateZPosition), ((dValveBodyWidth / 2) + parInsulationThickness));
                Projection3d Insulbox1 = Graphics3D.CreateBox(startPosition, endPosition);

                // Adding the Box to the Insulation Aspect
                m_Insulation.Outputs.Add("InsBox 1", Insulbox1);

                // Creating Cylinder 1
                startPosition.Set(0, dOffSetToPipeAxis - dPlateZPosition, 0);
                endPosition.Set(0, dOffSetToPipeAxis, 0);
                Projection3d Cylinder1 = Graphics3D.CreateCylinder(startPosition, endPosition, dPlateLength, true);
                
                // Adding the cylinder1 to the Physical Aspect
                m_Physical.Outputs.Add("Mounting Pad", Cylinder1);

                // Creating Cylinder 1 insulation
                startPosition.Set(0, dOffSetToPipeAxis - dPlateZPosition, 0);
                endPosition.Set(0, dOffSetToPipeAxis, 0);

                // Adding the cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(startPosition, endPosition, dPlateLength + (2 * parInsulationThickness), true));

                 // Creating Cylinder 2
                double distance;
                distance = 0.2 * dPlateLength;

                // start position  for cylinder 2                
                startPosition.Set(0, dOffSetToPipeAxis, 0);

                // end position for cylinder 2
                endPosition.Set(0, parA, 0);

                // Creating the Cylinder 2
                Projection3d Cylinder2 = Graphics3D.CreateCylinder(startPosition, endPosition, distance, true);

                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("TopCylinder", Cylinder2);

                // Creating Box 2
                startPosition.Set(-dMinimumInsulationClearance / 2, -dValveBodyHalfWidth, -dValveBodyWidth / 2);
                endPosition.Set(dMinimumInsulationClearance / 2, -parValCenLineToBot, dValveBodyWidth / 2);
                Projection3d Box2 = Graphics3D.CreateBox(startPosition, endPosition);

                // Adding the Box to the Physical Aspect
                m_Physical.Outputs.Add("Box 2", Box2);

                // Creating Box 2 Insulation
                double dClearDistance;
                // The insulated width is capped at parFacetoFace so box 2's insulation stays
                // within the valve length.
                dClearDistance = Math.Min(dMinimumInsulationClearance + 2 * parInsulationThickness, parFacetoFace);
                startPosition.Set(-dClearDistance / 2, -dValveBodyHalfWidth, -dValveBodyWidth / 2 - parInsulationThickness);
                endPosition.Set(dClearDistance / 2, -parValCenLineToBot - parInsulationThickness, dValveBodyWidth / 2 + parInsulationThickness);
                // Adding the box to the Insulation Aspect
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(startPosition, endPosition));

                 // Creating Box 3
                startPosition.Set(-dCenterToFlange1, -dValveBodyHalfWidth, -dValveBodyWidth / 2);
                endPosition.Set(dFlangeWidth, -0.8 * parValCenLineToBot, dValveBodyWidth / 2);
                Projection3d Box3 = Graphics3D.CreateBox(startPosition, endPosition);

                // Adding the Box to the Physical Aspect
                m_Physical.Outputs.Add("Box 3", Box3);

                // Creating Box 3 Insulation
                startPosition.Set(-dInsulBoxStart, -dValveBodyHalfWidth, -dValveBodyWidth / 2 - parInsulationThickness);
                endPosition.Set(dInsulBoxEnd, -0.8 * parValCenLineToBot - parInsulationThickness, dValveBodyWidth / 2 + parInsulationThickness);
                Projection3d Insulbox3 = Graphics3D.CreateBox(startPosition, endPosition);

                // Adding Box to the Insulation Aspect
                m_Insulation.Outputs.Add("InsBox 3", Insulbox3);

                // Create Nozzle1 
                PipeNozzle objNozzle1;
                objNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-(dCenterToPort1), 0, 0), new Vector(-1, 0, 0), true);

                // Adding Nozzle to the Physical Aspect
                m_Physical.Outputs.Add("PNoz1", objNozzle1);

                // Create Nozzle2 
                PipeNozzle objNozzle2;
                objNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((dCenterToPort2), 0, 0), new Vector(1, 0, 0), true);

                // Adding Nozzle to the Physical Aspect
                m_Physical.Outputs.Add("PNoz2", objNozzle2);

                // Create utility operator                
                ComponentOcc valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector((Math.Cos(parHandwheelAngle)), 0, (Math.Sin(parHandwheelAngle))), new Vector(0, 1, 0));
                if (valveOperator != null)
                {
                    if ((valveOperator).SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue(dOffSetToPipeAxis, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if ((valveOperator).SupportsInterface("IJUAValCenLineToBot"))
                        valveOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if ((valveOperator).SupportsInterface("IJUAPlateDiameter"))
                        valveOperator.SetPropertyValue(dPlateLength, "IJUAPlateDiameter", "PlateDiameter");

                    if ((valveOperator).SupportsInterface("IJUATrenchDepth"))
                        valveOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                    // Width is passed only when it is above 0.0001. A zero or unset width leaves
                    // the operator's own value in place.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && (valveOperator).SupportsInterface("IJUAWidth"))
                        valveOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // Add the Operator to the Physical Aspect
                    m_Physical.Outputs.Add("ValveOperator", valveOperator);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //---------------------------------------------------------------------------------------------------------------
        //  Method: RunPDB2012, contains the protected implementation for the INSTSymbolFlangedBFCyl10Cyl7Med symbol
        //---------------------------------------------------------------------------------------------------------------
        private void RunPDB2012(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double dPort1PipeDiameter = 0, dPort1FlangeThickness = 0, dPort2PipeDiameter = 0, dPort2FlangeThickness = 0, dPort1FlangeDiameter = 0, dPort2FlangeDiameter = 0, dPort1CptOffset = 0, dPort2CptOffset = 0, dPort1Depth = 0, dPort2Depth = 0;
            try
            {
                // Step 2a. Check All Parameters against Zero
                string[] parameterNameCollection = new string[2] { "FacetoFace", "B" };
                UtilityFunctions.CheckParameterForZeroValues(this, parameterNameCollection);               

                // Step 3a. Retrieve input interface port data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPort1PipeDiameter, ref dPort1FlangeThickness, ref dPort1FlangeDiameter, ref dPort1CptOffset, ref dPort1Depth);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPort2PipeDiameter, ref dPort2FlangeThickness, ref dPort2FlangeDiameter, ref dPort2CptOffset, ref dPort2Depth);

                // A near-zero parOffset is replaced by a quarter of parFacetoFace. parOffset is
                // not used afterwards in this method.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parOffset, 0.0001))              
                    parOffset = parFacetoFace / 4;
                

                // Step 4a. Create the output graphics collections for the physical and insulation aspect.
                double dCenterToPort1;
                double dCenterToPort2;
                double dValveDiameter;
                double dOffSetToPipeAxis;
                double dPlateZPosition;
                double dFlangeThickness;
                double dCylinderdOffSetToCenter;
                double dCylinderHeightZPosition;
                dCenterToPort1 = parFacetoFace - parFace2toCenter;
                dCenterToPort2 = parFace2toCenter;
                dValveDiameter = dPort1PipeDiameter;
                dOffSetToPipeAxis = parA - parB;
                Position startPosition = new Position(-(dCenterToPort1), 0, 0);
                Position endPosition = new Position((dCenterToPort2), 0, 0);

                // Creating valve body cylinder
                Projection3d ValveBody = Graphics3D.CreateCylinder(startPosition, endPosition, dValveDiameter, true);
                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("ValveBody", ValveBody);

                // Creating Valve Body Insulation Cylinder
                Projection3d ValveBodyInsulationCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, (Math.Max(Math.Max(dPort1FlangeDiameter, dPort1PipeDiameter), Math.Max(dPort2FlangeDiameter, dPort2PipeDiameter)) + 2 * parInsulationThickness), true);
                // Adding the Cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsulCylinder", ValveBodyInsulationCylinder);
                
                // In this style the pad thickness is one fifth of the gap, not half of it as in
                // RunPDB2011.
                dPlateZPosition = 0.2 * (dOffSetToPipeAxis - 0.5 * Math.Max(dPort1FlangeDiameter, dPort1PipeDiameter));
                dCylinderdOffSetToCenter = 0.3 * dValveDiameter;
                dFlangeThickness = 0.2 * dValveDiameter;
                // The neck cylinders start on the body surface at the chord height for a width of
                // 0.2 * diameter. For example, a diameter of 0.2 gives 0.5 * sqrt(0.04 - 0.0016) ≈
                // 0.098.
                dCylinderHeightZPosition = 0.5 * Math.Sqrt(Math.Pow(dValveDiameter, 2) - Math.Pow(dFlangeThickness, 2));
               
                // Creating Cylinder
                startPosition.Set(0, dCylinderHeightZPosition, 0);
                endPosition.Set(0, dOffSetToPipeAxis - dPlateZPosition, 0);
                Projection3d CylinderOne = Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeThickness, true);                

                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("Cylinder 1", CylinderOne);

                // Creating Cylinder Insulation
                // Adding the Cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsCylinder 1", Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeThickness + 2 * parInsulationThickness, true));
                             
                // Creating Mounting Pad
                startPosition.Set(0, dOffSetToPipeAxis - dPlateZPosition, 0);
                endPosition.Set(0, dOffSetToPipeAxis, 0);

                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(startPosition, endPosition, dCylinderdOffSetToCenter, true));
                // Adding the Cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(startPosition, endPosition, dCylinderdOffSetToCenter + (2 * parInsulationThickness), true));                

                // Creating Top Cylinder
                double dFlangeheight;
                dFlangeheight = 0.2 * dCylinderdOffSetToCenter;
                startPosition.Set(0, dOffSetToPipeAxis, 0);
                endPosition.Set(0, parA, 0);

                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("TopCylinder", Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeheight, true));

                // Creating Cylinder 2
                startPosition.Set(0, -dCylinderHeightZPosition, 0);
                endPosition.Set(0, -parValCenLineToBot, 0);

                // Adding the Cylinder to the Physical Aspect
                m_Physical.Outputs.Add("Cylinder 2", Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeThickness, true));
                
                // startPosition is reused from Cylinder 2. Only the far end is extended by the
                // insulation thickness.
                endPosition.Set(0, -parValCenLineToBot - parInsulationThickness, 0);

                // Adding Cylinder to the Insulation Aspect
                m_Insulation.Outputs.Add("InsCylinder 2", Graphics3D.CreateCylinder(startPosition, endPosition, dFlangeThickness + 2 * parInsulationThickness, true));

                // Create Nozzle1 
                PipeNozzle objNozzle1;
                objNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-(dCenterToPort1), 0, 0), new Vector(-1, 0, 0), true);
                // Adding Nozzle to the Physical Aspect
                m_Physical.Outputs.Add("PNoz1", objNozzle1);

                // Create Nozzle2 
                PipeNozzle objNozzle2;
                objNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((dCenterToPort2), 0, 0), new Vector(1, 0, 0), true);

                // Adding Nozzle to the Physical Aspect
                m_Physical.Outputs.Add("PNoz2", objNozzle2);

                // Create utility operator                
                ComponentOcc valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (valveOperator != null)
                {
                    if ((valveOperator).SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue(dOffSetToPipeAxis, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if ((valveOperator).SupportsInterface("IJUAValCenLineToBot"))
                        valveOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if ((valveOperator).SupportsInterface("IJUAPlateDiameter"))
                        valveOperator.SetPropertyValue(dCylinderdOffSetToCenter, "IJUAPlateDiameter", "PlateDiameter");

                    if ((valveOperator).SupportsInterface("IJUATrenchDepth"))
                        valveOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && (valveOperator).SupportsInterface("IJUAWidth"))
                        valveOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // Add the Operator to the Physical Aspect
                    m_Physical.Outputs.Add("ValveOperator", valveOperator);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
