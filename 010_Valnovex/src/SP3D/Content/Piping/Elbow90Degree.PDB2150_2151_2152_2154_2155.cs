/*
 * Builds the solids, pipe nozzles and insulation for five variants of the Elbow90Degree symbol,
 * one RunPDB method per variant. Each method first reads port data through
 * UtilityFunctions.GetPipingPortData into the shared fields (pipeDiameter, flangeThickness and so
 * on). It then derives lengths from the class's par* parameter fields and adds named outputs to
 * m_PhysicalAspect and m_InsulationAspect. Port 1 sits on the negative X axis facing -X, and port
 * 2 sits at a face distance along the parAngle direction in the XY plane. Some defaults are
 * written back into the parameter fields themselves, so any later read of those fields sees the
 * substituted values.
 */
using System;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Elbow90Degree Symbol Definition Class
    /// </summary>
    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        /// 
        ///  This method creates the physical , insulation aspect of Elbow90Degree symbol.
        /// are the outputs of graphic construction of Elbow90Degree.
        /// 
        /// PipeComponenet.
        /// SP3DConnection.
        private void RunPDB2150(PipeComponent pipeComponent , SP3DConnection connection)
        {
         
            // Any exception from the geometry or port calls is caught and thrown again to the
            // caller, so no partial recovery happens here.
            try
            {     
                //Get Input Port Details
                 UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);

                // With pipeDiameter = 100, the bevelled face diameter is 74.
                double faceToCenter = 0.74 * pipeDiameter ;
                // The bevel angle is converted from degrees to radians because Math.Tan expects
                // radians.
                double angleOfBevel = 52.5 * Math.PI / 180.0;
                // This is the axial length of each bevel cone. Its radius drops by (D - 0.74D)/2
                // over this length, so the cone side slopes 52.5° from the axis. For example, D =
                // 100 gives 26 / (2 × 1.3032) ≈ 9.98.
                double arcStartToCenter = (pipeDiameter - faceToCenter) / (2 * Math.Tan(angleOfBevel));

                // A face-2 distance at or below 0.000001 counts as unset, and the field is
                // overwritten with parFace1toCenter, so both legs become equal.
                bool depend = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, 0.000001);
                if (depend == false)
                    parFace2toCenter = parFace1toCenter;
                // A zero elbow radius is replaced by the largest radius that fits the shorter leg.
                // For example, F1 = F2 = 200 and D = 100 give 200 - 9.98 = 190.02.
                depend = !UtilityFunctions.CompareDoubleEqualTo(parElbowRadius, 0.0);
                if (depend == false)
                    parElbowRadius = Math.Min(parFace1toCenter, parFace2toCenter) - arcStartToCenter;

                // Each port's tangent is taken from its own face.
                tangentLength1 = parFace1toCenter - parElbowRadius - arcStartToCenter;
                // With the default radius, the shorter leg gets a tangent of exactly 0. In the
                // example, 200 - 190.02 - 9.98 = 0.
                tangentLength2 = parFace2toCenter - parElbowRadius - arcStartToCenter;
                // The arc's start point and the rotation axis both lie one elbow radius from the
                // origin, so the arc ends where the two leg axes meet it.
                arcStPointToCenter = parElbowRadius ;
                yPosition = parElbowRadius;

                Circle3d circle;

                // The cross-section circle at (-R, 0, 0) faces X. Revolving it about a Z-parallel
                // axis through (-R, R, 0) by parAngle sweeps the bend. For 90°, (-R, 0) maps to
                // (0, R) on the port-2 axis.
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2);
                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                Position centerPosition = new Position(-parFace1toCenter + arcStartToCenter, 0, 0);
                // The straight runs from the bevel's inner end to x = -F1 + a + (F1 - R - a) = -R,
                // the arc start. TOLERANCE then pushes it slightly into the bent body so the
                // solids overlap.
                Position endPosition = new Position(-parFace1toCenter + arcStartToCenter + tangentLength1 + TOLERANCE, 0, 0);
                m_PhysicalAspect.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter, true));

                // Along the port-2 direction, this start distance simplifies to R - TOLERANCE,
                // mirroring the overlap on leg 1.
                centerPosition.Set((parFace2toCenter - tangentLength2 - TOLERANCE - arcStartToCenter) * Math.Cos(parAngle), (parFace2toCenter - tangentLength2 - TOLERANCE - arcStartToCenter) * Math.Sin(parAngle), 0);
                // Leg 2 stops at F2 - a, where the second bevel cone begins.
                endPosition.Set((parFace2toCenter - arcStartToCenter) * Math.Cos(parAngle), (parFace2toCenter - arcStartToCenter) * Math.Sin(parAngle), 0);
                m_PhysicalAspect.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter, true));

                Position  centerPos  = new Position(-parFace1toCenter + arcStartToCenter, 0, 0);
                Position  endPos  = new Position(-parFace1toCenter, 0, 0);

                // The cone narrows from the full pipe radius at x = -F1 + a to faceToCenter/2 at
                // the port face x = -F1.
                m_PhysicalAspect.Outputs.Add("Bevel1", Graphics3D.CreateCone(centerPos, endPos, pipeDiameter / 2, faceToCenter / 2, true));

                centerPos.Set((parFace2toCenter - arcStartToCenter) * Math.Cos(parAngle), (parFace2toCenter - arcStartToCenter) * Math.Sin(parAngle), 0);
                endPos.Set(parFace2toCenter * Math.Cos(parAngle), parFace2toCenter * Math.Sin(parAngle), 0);

                m_PhysicalAspect.Outputs.Add("Bevel2", Graphics3D.CreateCone(centerPos, endPos, pipeDiameter / 2, faceToCenter / 2, true));

                // The nozzle is placed at the leg-1 face and points outward along -X.
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                // Port 2 lies at distance parFace2toCenter along (cos parAngle, sin parAngle) and
                // faces outward along that same unit vector.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter * Math.Cos(parAngle), parFace2toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));

                // The insulated bend reuses the physical revolution axis and angle but grows the
                // section radius by parInsulationThickness.
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2 + parInsulationThickness);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                centerPosition.Set(-parFace1toCenter, 0, 0);
                // This end simplifies to -R, so insulated leg 1 covers the bevel and the tangent
                // with no TOLERANCE overlap.
                endPosition.Set(-parFace1toCenter + tangentLength1 + arcStartToCenter, 0, 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter + 2 * parInsulationThickness, true));
        
                // Insulated leg 2 runs from distance R out to the face F2.
                centerPosition.Set((parFace2toCenter - tangentLength2  - arcStartToCenter) * Math.Cos(parAngle), (parFace2toCenter - tangentLength2  - arcStartToCenter) * Math.Sin(parAngle), 0);
                endPosition.Set(parFace2toCenter * Math.Cos(parAngle), parFace2toCenter * Math.Sin(parAngle), 0);
              m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter + 2 * parInsulationThickness, true));
          }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// 
        ///   This method creates the physical , insulation aspect of Elbow90Degree symbol.
        ///   are the outputs of graphic construction of Elbow90Degree.
        /// 
        /// PipeComponenet.
        /// SP3DConnection.      
        private void RunPDB2151(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {     
                //Get Input Port Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);

                double faceToCenter = 0.74 * pipeDiameter ;
                double angleOfBevel = 52.5 * Math.PI / 180.0;
                // The extra end length equals the bevel length, so each leg loses 2a before its
                // tangent.
                double arcStartToCenter =  (pipeDiameter - faceToCenter) / (2 * Math.Tan(angleOfBevel));
                double endClub = arcStartToCenter;

                bool depend = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, 0.000001);
                if (depend == false)
                    parFace2toCenter = parFace1toCenter;
                depend = !UtilityFunctions.CompareDoubleEqualTo(parElbowRadius, 0.0);
                // The default radius leaves room for both a and endClub. With F1 = F2 = 200 and D
                // = 100, R ≈ 200 - 2 × 9.98 = 180.05.
                if (depend == false)
                    parElbowRadius = Math.Min(parFace1toCenter, parFace2toCenter) - endClub - arcStartToCenter;

                // The tangent length is zero on the shorter leg when the default radius is used.
                tangentLength1 = parFace1toCenter - parElbowRadius - endClub - arcStartToCenter;
                tangentLength2 = parFace2toCenter - parElbowRadius - endClub - arcStartToCenter;
                arcStPointToCenter = parElbowRadius ;
                yPosition = parElbowRadius;

                Circle3d circle;

                // The section circle has radius 0.6D and its centre is shifted -0.1D in Y, so it
                // sits R + 0.1D from the axis. Its inner edge is at R - 0.5D, matching the inner
                // edge of a D-diameter pipe on radius R.
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter , -pipeDiameter * 0.1, 0), new Vector(1, 0, 0), pipeDiameter * 0.6);
                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                // Leg 1 starts after both the bevel and the end length, at -F1 + 2a, and ends at
                // -R + TOLERANCE.
                Position centerPosition = new Position(-parFace1toCenter + arcStartToCenter +endClub, 0, 0);
                Position endPosition = new Position(-parFace1toCenter + arcStartToCenter +endClub +tangentLength1 + TOLERANCE, 0, 0);
                // The straight legs use diameter 0.6D, a different size from the 1.2D bent body.
                m_PhysicalAspect.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter * 0.6 , true));

                centerPosition.Set((parFace2toCenter - tangentLength2  - TOLERANCE - arcStartToCenter - endClub) * Math.Cos(parAngle), (parFace2toCenter - tangentLength2  - TOLERANCE - arcStartToCenter - endClub) * Math.Sin(parAngle), 0);
                endPosition.Set((parFace2toCenter - arcStartToCenter -endClub) * Math.Cos(parAngle), (parFace2toCenter - arcStartToCenter -endClub) * Math.Sin(parAngle), 0);
                m_PhysicalAspect.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter * 0.6, true));

                Position  centerPos  = new Position(-parFace1toCenter + arcStartToCenter, 0, 0);
                Position  endPos  = new Position(-parFace1toCenter, 0, 0);

                m_PhysicalAspect.Outputs.Add("Bevel1", Graphics3D.CreateCone(centerPos, endPos, pipeDiameter / 2, faceToCenter / 2, true));

                centerPos.Set((parFace2toCenter - arcStartToCenter) * Math.Cos(parAngle), (parFace2toCenter - arcStartToCenter) * Math.Sin(parAngle), 0);
                endPos.Set(parFace2toCenter * Math.Cos(parAngle), parFace2toCenter * Math.Sin(parAngle), 0);

                m_PhysicalAspect.Outputs.Add("Bevel2", Graphics3D.CreateCone(centerPos, endPos, pipeDiameter / 2, faceToCenter / 2, true));

                Circle3d backCircle;

                // At x = -R - a, the back circle has the plain pipe radius D/2 and lies on the leg
                // axis.
                backCircle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter - endClub, 0, 0), new Vector(1, 0, 0), pipeDiameter * 0.5);

                // circle still holds the elbow's start section here; it is reassigned only after
                // this call. The ruled surface therefore joins the offset 0.6D section to the D/2
                // back circle.
                m_PhysicalAspect.Outputs.Add("Back1", Graphics3D.CreateRuledSurface(circle, backCircle, true));

                // For parAngle = 90°, rotating the start section centre (-R, -0.1D) about (-R, R)
                // yields (0.1D, R). That point is the bend's end section, facing Y.
                circle = Graphics3D.CreateCircle(new Position(pipeDiameter * 0.1, yPosition, 0), new Vector(0, 1, 0), pipeDiameter * 0.6);
                // This mirrors Back1 on leg 2, a length a further along Y at radius D/2.
                backCircle = Graphics3D.CreateCircle(new Position(0, yPosition + endClub, 0), new Vector(0, 1, 0), pipeDiameter * 0.5);
                m_PhysicalAspect.Outputs.Add("Back2", Graphics3D.CreateRuledSurface(circle, backCircle, true));

                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter * Math.Cos(parAngle), parFace2toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));
        
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, -pipeDiameter * 0.1, 0), new Vector(1, 0, 0), pipeDiameter * 0.6+ parInsulationThickness);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));


                // The insulated legs keep the -0.1D Y offset and the 1.2D body diameter. Leg 1
                // ends at -F1 + t1 + 2a = -R.
                centerPosition.Set(-parFace1toCenter, -pipeDiameter * 0.1, 0);
                endPosition.Set(-parFace1toCenter + tangentLength1 + arcStartToCenter + endClub, -pipeDiameter * 0.1, 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter * 1.2 + 2 * parInsulationThickness, true));
        
                // The X shift of 0.1D offsets insulated leg 2 the same way the bent section is
                // offset at its 90° end.
                centerPosition.Set((parFace2toCenter - tangentLength2  - arcStartToCenter - endClub) * Math.Cos(parAngle) + pipeDiameter * 0.1, (parFace2toCenter - tangentLength2  - arcStartToCenter - endClub) * Math.Sin(parAngle), 0);
                endPosition.Set(parFace2toCenter * Math.Cos(parAngle) + pipeDiameter * 0.1, parFace2toCenter * Math.Sin(parAngle), 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(centerPosition, endPosition, pipeDiameter * 1.2 + 2 * parInsulationThickness, true));
          }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// 
        ///   This method creates the physical , insulation aspect of Elbow90Degree symbol.
        ///   are the outputs of graphic construction of Elbow90Degree.
        /// 
        /// PipeComponenet.
        /// SP3DConnection.      
        private void RunPDB2152(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //Get Input Port Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                //Get Outlet Port Data
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);
                //Get Outlet Port2 Data
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiameter3, ref flangeThickness3, ref flangeDiameter3, ref cptOffset3, ref depth3, true);

                //Check for bodyOutsideDiameter value
                bool depend = UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0.0);
                // A zero body diameter defaults to 1.2 times the port-1 pipe diameter.
                if (depend == true)
                    parBodyOutsideDia = pipeDiameter * 1.2;
                //Check for elbow Radius value
                depend = UtilityFunctions.CompareDoubleEqualTo(parElbowRadius, 0.0);
                // The default radius leaves room for a HALFINCH stub and half the body diameter on
                // leg 1, so tangentLength becomes 0.
                if (depend == true)
                    parElbowRadius = parFace1toCenter - HALFINCH  - parBodyOutsideDia / 2;

                // Both legs use parFace1toCenter and this single tangent length; no separate
                // face-2 value is read.
                tangentLength = parFace1toCenter - parElbowRadius - HALFINCH -  parBodyOutsideDia / 2.0;
                // The rotation axis sits R' = R + body/2 from the origin. With D = 100, body =
                // 120, F1 = 300 and the default R, R' = 300 - HALFINCH.
                arcStPointToCenter = parElbowRadius + parBodyOutsideDia / 2.0;
                yPosition = parElbowRadius + parBodyOutsideDia / 2.0;
                Circle3d circle;

                // The bend section radius is half the body diameter, unlike the stubs, which use
                // the port pipe diameters.
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), parBodyOutsideDia / 2);
                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                // Leg 1 begins with a HALFINCH-long stub of pipe diameter at the face, before the
                // larger body cylinder.
                Position centerPos = new Position(-parFace1toCenter, 0, 0);
                Position endPos = new Position(-parFace1toCenter + HALFINCH, 0, 0);

                m_PhysicalAspect.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter, true));

                centerPos.Set(-parFace1toCenter + HALFINCH, 0, 0);
                endPos.Set(-parFace1toCenter + HALFINCH + tangentLength + TOLERANCE, 0, 0);

                m_PhysicalAspect.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(centerPos, endPos, parBodyOutsideDia, true));

                // Leg 2 mirrors leg 1: a pipeDiameter2 stub from F1 back to F1 - HALFINCH, then a
                // body cylinder down to R' - TOLERANCE.
                centerPos.Set(parFace1toCenter * Math.Cos(parAngle), parFace1toCenter * Math.Sin(parAngle), 0);
                endPos.Set((parFace1toCenter - HALFINCH) * Math.Cos(parAngle), (parFace1toCenter - HALFINCH) * Math.Sin(parAngle), 0);
                m_PhysicalAspect.Outputs.Add("Cylinder3", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter2, true));

                centerPos.Set((parFace1toCenter - HALFINCH) * Math.Cos(parAngle), (parFace1toCenter - HALFINCH) * Math.Sin(parAngle), 0);
                endPos.Set((parFace1toCenter - HALFINCH - tangentLength - TOLERANCE) * Math.Cos(parAngle), (parFace1toCenter - HALFINCH - tangentLength - TOLERANCE) * Math.Sin(parAngle), 0);
                m_PhysicalAspect.Outputs.Add("Cylinder4", Graphics3D.CreateCylinder(centerPos, endPos, parBodyOutsideDia, true));
         
                // The outlet body runs along X from -parOffset to parOffset - HALFINCH, with
                // diameter 1.2 × pipeDiameter3.
                centerPos.Set( -parOffset, 0, 0);
                endPos.Set( parOffset - HALFINCH, 0, 0);
                m_PhysicalAspect.Outputs.Add("OutletCylinder1", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter3 * 1.2, true));

                centerPos.Set(parOffset, 0, 0);
                endPos.Set(parOffset - HALFINCH,0,0);
                m_PhysicalAspect.Outputs.Add("OutletCylinder2", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter3, true));

                // Port 1 is placed from parLength and parOffset, not from parFace1toCenter, so its
                // face can differ from the Cylinder1 start at -F1.
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parLength + parOffset, 0, 0), new Vector(-1, 0, 0), true, true));
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace1toCenter * Math.Cos(parAngle), parFace1toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));
                // Port 3 sits at x = parOffset and faces +X, at the end of the pipeDiameter3 stub.
                m_PhysicalAspect.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(parOffset, 0, 0), new Vector(1, 0, 0), true, true));
        
                // The insulated bend radius comes from 0.6 × pipeDiameter, not from
                // parBodyOutsideDia.
                circle = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter * 0.6  + parInsulationThickness);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));
                
                centerPos.Set(-parFace1toCenter, 0, 0);
                // The end simplifies to -R', so insulation covers the stub and tangent up to the
                // arc start.
                endPos.Set(-parFace1toCenter + tangentLength + HALFINCH, 0, 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(centerPos, endPos, parBodyOutsideDia + 2 * parInsulationThickness, true));

                centerPos.Set((parFace1toCenter - tangentLength - HALFINCH) * Math.Cos(parAngle), (parFace1toCenter - tangentLength - HALFINCH) * Math.Sin(parAngle), 0);
                endPos.Set(parFace1toCenter * Math.Cos(parAngle), parFace1toCenter * Math.Sin(parAngle), 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(centerPos, endPos, parBodyOutsideDia + 2 * parInsulationThickness, true));
			
                // Outlet insulation spans the full -parOffset to parOffset range at the outlet
                // body diameter plus insulation on both sides.
                centerPos.Set(-parOffset,0,0);
                endPos.Set(parOffset ,0,0);
                m_InsulationAspect.Outputs.Add("InsCylinder3", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter3 * 1.2 + 2 * parInsulationThickness, true));		
 
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// 
        ///   This method creates the physical , insulation aspect of Elbow90Degree symbol.
        ///   are the outputs of graphic construction of Elbow90Degree.
        /// 
        /// PipeComponenet.
        /// SP3DConnection.      
        private void RunPDB2154(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //Get Input Port Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);

                
                // The body is two crossing cylinders of pipe diameter, one along X and one along
                // Y, each spanning -parFacetoCenter to parFacetoCenter through the origin.
                Position centerPos = new Position(-parFacetoCenter, 0, 0);
                Position endPos = new Position(parFacetoCenter, 0, 0);

                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter, true));

                centerPos.Set(0, -parFacetoCenter, 0);
                endPos.Set(0, parFacetoCenter, 0);

                m_PhysicalAspect.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter, true));

                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                // Port 2 uses parAngle for placement, while both cylinders here are fixed to the X
                // and Y axes.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));

                centerPos.Set(-parFacetoCenter, 0, 0);
                // Insulation along X extends parInsulationThickness past the +X end, but not past
                // the port-1 face.
                endPos.Set(parFacetoCenter + parInsulationThickness, 0, 0);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter + 2 * parInsulationThickness, true));

                // Along Y, insulation extends parInsulationThickness past the -Y end only.
                centerPos.Set(0, -parFacetoCenter - parInsulationThickness, 0);
                endPos.Set(0, parFacetoCenter, 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter + 2 * parInsulationThickness, true));
        
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// 
        ///   This method creates the physical , insulation aspect of Elbow90Degree symbol.
        ///   are the outputs of graphic construction of Elbow90Degree.
        /// 
        /// PipeComponenet.
        /// SP3DConnection.      
        private void RunPDB2155(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //Check for Face to Center Parameter Value Zero
                UtilityFunctions.CheckParameterForZeroValues (this, "FacetoCenter");
                //Get Input Port Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                
                Position centerPos = new Position(-parFacetoCenter, 0, 0);
                // centerPos.X is read right after construction, so the end lies parLength along +X
                // from -parFacetoCenter.
                Position endPos = new Position(centerPos.X + parLength, 0, 0);

                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter, true));

                // The branch runs only in +Y from the origin, unlike the two-sided cross in
                // RunPDB2154.
                centerPos.Set(0, 0, 0);
                endPos.Set(0, parFacetoCenter, 0);
                m_PhysicalAspect.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter, true));
                
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));
         
                centerPos.Set(-parFacetoCenter, 0, 0);
                // centerPos was just reset to -parFacetoCenter, so this end lies parLength +
                // parInsulationThickness along +X from the port-1 face.
                endPos.Set(centerPos.X + parLength + parInsulationThickness, 0, 0);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter + 2 * parInsulationThickness, true));

                centerPos.Set(0, 0, 0);
                endPos.Set(0, parFacetoCenter, 0);
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(centerPos, endPos, pipeDiameter + 2 * parInsulationThickness, true));
        
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
