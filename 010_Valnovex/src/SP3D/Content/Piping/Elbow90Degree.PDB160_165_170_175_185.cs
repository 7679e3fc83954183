/*
 * Builds the 3D shape of an elbow for part data bases 160, 165, 170, 175 and 185.
 * RunPDB160_165_170_175_185 works out the tangent lengths, bend radius and centre-to-face
 * distances from the symbol parameters. It then revolves port 1's circular cross-section by
 * parAngle about the Z axis to form the physical body and places the two pipe nozzles. Insulation
 * cylinders for the tangents and flanges, and a revolved insulation body, go to the insulation
 * aspect. CreateElbow and CreateElbowWithRevolution rebuild the body from the instance members
 * face1ToCenter, tangentLength1, face2ToCenter, tangentLength2 and elbowRadius, either by skinning
 * or by revolution.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;

    using System.Collections.ObjectModel;
    using System.Linq;

    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// Defines a symbol named as 90 Degree Elbow.
    /// </summary>
    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        /// <summary>
        /// This method Runs the symbol when Part data basis is 160,165,170,175 or 185 
        /// taking parameters that have association to ports
        /// </summary>
        /// <param name="pipeComponent">Pipe Component</param>
        /// <param name="connection">SPConnection Object for Current Element</param>
        private void RunPDB160_165_170_175_185(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These start at 0 and are filled through ref by GetPipingPortData. portCptOffset and
            // portDepth are shared by both ports, so after each pair of calls they hold port 2's
            // values.
            double port1FlangeThickness = 0;
            double port2FlangeThickness = 0;
            double port1FlangeDiameter = 0;
            double port2FlangeDiameter = 0;
            double portCptOffset = 0;
            double portDepth = 0;
            double port1Diameter = 0;
            double port2Diameter = 0;

            try
            {
                // The distances are measured from the origin, which is the elbow's centre point.
                // Port 1 lies on negative X and port 2 along the direction at parAngle from +X.
                // Only the five listed bases set these values; any other partDataBasis leaves all
                // five at 0.
                double tangentLength1 = 0;
                double tangentLength2 = 0;
                double elbowRadius = 0;
                double face1ToCenter = 0;
                double face2ToCenter = 0;

                switch (this.partDataBasis)
                {
                    //PDB=160 If you have Bend radius and Tangent length.
                    case 160:
                        UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "BendRadius" });
                        tangentLength1 = this.parTangentLength;
                        tangentLength2 = this.parTangentLength;
                        elbowRadius = this.parBendRadius;
                        // parAngle goes straight into Math.Tan, so it is in radians. Example:
                        // angle π/2, bend radius 0.2 and tangent 0.05 give 0.2 × tan(π/4) + 0.05 =
                        // 0.25.
                        face1ToCenter = this.parBendRadius * Math.Tan(this.parAngle / 2) + this.parTangentLength;                        
                        face2ToCenter = face1ToCenter;
                        break;

                    //PDB=165 If you have Facetocenter and Tangent length.
                    case 165:
                        UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" }); //Only FaceToCenter is taken from the operator for the dimension. 
                        tangentLength1 = this.parTangentLength;
                        tangentLength2 = this.parTangentLength;
                        // The bend radius is derived by inverting the case 160 formula. Example:
                        // face to center 0.25, tangent 0.05 and angle π/2 give (0.25 − 0.05) / 1 =
                        // 0.2. The single parTangentLength serves both ends.
                        elbowRadius = (this.parFacetoCenter - parTangentLength) / Math.Tan(this.parAngle / 2);
                        face1ToCenter = parFacetoCenter;
                        face2ToCenter = parFacetoCenter;                        
                        break;
                    
                    //PDB=170 If you have Bend radius, Tangent 1 and Tangent 2.
                    case 170:
                        UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "BendRadius" });
                        elbowRadius = parBendRadius;
                        tangentLength1 = this.parTangentLength1;
                        tangentLength2 = this.parTangentLength2;
                        // Both faces share the bend part R·tan(angle/2), but each adds its own
                        // tangent, so the two centre-to-face distances can differ.
                        face1ToCenter = this.parBendRadius * Math.Tan(this.parAngle / 2) + this.parTangentLength1;
                        face2ToCenter = this.parBendRadius * Math.Tan(this.parAngle / 2) + this.parTangentLength2;
                        break;

                    //PDB=175 If you have Bend Radius and Tangent length1.
                    case 175:
                        UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "BendRadius" });
                        elbowRadius = parBendRadius;
                        tangentLength1 = this.parTangentLength1;
                        // Only port 1 has a straight tangent here. Port 2's face sits right at the
                        // end of the bend, which is why tangentLength2 is 0.
                        face2ToCenter = parBendRadius * Math.Tan(this.parAngle / 2);
                        face1ToCenter = this.parTangentLength1 + parBendRadius * Math.Tan(this.parAngle / 2);                        
                        tangentLength2 = 0;
                        break;

                    //PDB=185 If you have Face1toCenter, Tangent 1 and Tangent 2.
                    case 185:
                        UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter" });
                        face1ToCenter = this.parFace1toCenter;
                        tangentLength1=  this.parTangentLength1;
                        tangentLength2 = this.parTangentLength2;
                        // Example: Face1toCenter 0.25, tangent 1 of 0.05, tangent 2 of 0.1 and
                        // angle π/2 give radius 0.2 and face2ToCenter 0.2 + 0.1 = 0.3.
                        elbowRadius = (this.parFace1toCenter - this.parTangentLength1) / Math.Tan(this.parAngle / 2);
                        face2ToCenter = elbowRadius * Math.Tan(this.parAngle / 2) + tangentLength2;                        
                        break;
                }

               
                // This reads each port's pipe diameter, flange thickness and flange diameter. The
                // physical body below uses only port 1's diameter.
                UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref portCptOffset, ref portDepth, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref portCptOffset, ref portDepth, true);
               
                // This is the distance from the origin to where the bend starts on the port 1
                // side, past the straight tangent.
                double newFace1ToCenter = face1ToCenter - tangentLength1;
                Circle3d geom3dObj = Graphics3D.CreateCircle(new Position(-newFace1ToCenter, 0, 0), new Vector(1, 0, 0),port1Diameter / 2);
                Position centerOfRevolve = new Position(-newFace1ToCenter, elbowRadius, 0);
                Vector axisOfRevolve = new Vector(0, 0, 1);
                // The circle sits in the plane normal to X at the bend start, and the centre of
                // revolution is offset by elbowRadius along +Y. Example: with 0.25, 0.05, 0.2 and
                // π/2, the circle centre (−0.2, 0, 0) revolves about (−0.2, 0.2, 0) to (0, 0.2,
                // 0). That point is port 2's bend start, (face2ToCenter − tangentLength2) along
                // the 90° direction.
                Revolution3d revolveSurface = Graphics3D.CreateRevolution(geom3dObj, axisOfRevolve, centerOfRevolve, this.parAngle, true);
                this.m_PhysicalAspect.Outputs.Add("Elbow", revolveSurface);

                /// Create Port 1
                double xPoint = face1ToCenter;
                
                // Port 1's face is at −face1ToCenter on X, and its normal points away from the
                // elbow along −X.
                Position pos = new Position(-xPoint, 0, 0);
                Vector normal = new Vector(-1, 0, 0);
                double length = tangentLength1;
                // The nozzle length is the tangent length, raised to the flange thickness when the
                // tangent is shorter. For example, a tangent of 0 still gives a nozzle as long as
                // the flange.
                if (UtilityFunctions.CompareDoubleLessThan(length, port1FlangeThickness))
                {
                    length = port1FlangeThickness;
                }

                PipeNozzle physicalPort = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, pos, normal, length, true, true);
                this.m_PhysicalAspect.Outputs.Add("PNoz1", physicalPort);

                /// Create Port 2
                xPoint = face2ToCenter;
                // Port 2 sits at face2ToCenter along the unit direction (cos parAngle, sin
                // parAngle). Example: at π/2 and 0.25 it is (0, 0.25, 0), with the normal pointing
                // outward along that same direction.
                pos.Set(xPoint * Math.Cos(this.parAngle), xPoint * Math.Sin(this.parAngle), 0);
                normal.Set(Math.Cos(this.parAngle), Math.Sin(this.parAngle), 0);
                length = tangentLength2;
                if (UtilityFunctions.CompareDoubleLessThan(length, port2FlangeThickness))
                {
                    length = port2FlangeThickness;
                }

                physicalPort = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, pos, normal, length, true, true);
                this.m_PhysicalAspect.Outputs.Add("PNoz2", physicalPort);
                // Port data is read again after the nozzles are created, and these values
                // overwrite the earlier ones before the insulation geometry is built.
                UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref portCptOffset, ref portDepth, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref portCptOffset, ref portDepth, true);

                // A zero flange thickness is replaced by 0.0001, so the tangent and flange
                // insulation cylinders below still have a length.
                if (UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0))
                {
                    port1FlangeThickness = 0.0001;
                }

                if (UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0))
                {
                    port2FlangeThickness = 0.0001;
                }

                // The tangent insulation runs from x = −face1ToCenter + flange thickness to x =
                // −face1ToCenter + tangentLength1. Equal values would give a zero-length cylinder,
                // so the tangent is nudged by 0.0001. This also shifts the recomputed bend start
                // used for the insulation body.
                if (UtilityFunctions.CompareDoubleEqualTo(tangentLength1, port1FlangeThickness))
                {
                    tangentLength1 = tangentLength1 + 0.0001;
                }

                newFace1ToCenter = face1ToCenter - tangentLength1;
                // The insulation radius is the pipe's outer radius plus parInsulationThickness.
                double insulationRadius = port1Diameter / 2 + this.parInsulationThickness;
                // The cylinder spans from the back of the flange to the start of the bend on the
                // port 1 side.
                Position insulatedPortmaxPos = new Position(-face1ToCenter + port1FlangeThickness, 0, 0); //Measured from the face of flange to the elbow radius
                Position insulatedPortminPos = new Position(-newFace1ToCenter, 0, 0);
                /// Create a cylinder insulator
                Projection3d insulatedPort1 = Graphics3D.CreateCylinder(insulatedPortmaxPos,insulatedPortminPos, 2 * insulationRadius, true);
                this.m_InsulationAspect.Outputs.Add("InsulatedTangent1", insulatedPort1);

                insulationRadius = port1Diameter / 2 + this.parInsulationThickness; //Insulation thickness + outer radius
                // The insulated section is revolved about an axis elbowRadius away from its
                // centre. A larger radius would reach past that axis, so it is capped at
                // elbowRadius.
                if (UtilityFunctions.CompareDoubleGreaterThan(insulationRadius, elbowRadius))
                {
                    insulationRadius = elbowRadius;
                }
                
                Circle3d helptToCreateTheElbowInsulation = Graphics3D.CreateCircle(new Position(-newFace1ToCenter, 0, 0), new Vector(1, 0, 0), insulationRadius);
                centerOfRevolve = new Position(-newFace1ToCenter, elbowRadius, 0);
                axisOfRevolve = new Vector(0, 0, 1);
                revolveSurface = Graphics3D.CreateRevolution(helptToCreateTheElbowInsulation, axisOfRevolve, centerOfRevolve, this.parAngle, true);
                this.m_InsulationAspect.Outputs.Add("InsulatedBody", revolveSurface);
                
                // Same nudge for port 2. Example for case 175: tangentLength2 is 0 and a zero
                // flange thickness becomes 0.0001, so the tangent becomes 0.0001 and then 0.0002.
                // The cylinder then runs from 0.0001 to 0.0002 short of face2ToCenter.
                if (UtilityFunctions.CompareDoubleEqualTo(tangentLength2, port2FlangeThickness))
                {
                    tangentLength2 = tangentLength2 + 0.0001;
                }

                newFace1ToCenter = face2ToCenter - tangentLength2;

                // Port 2's tangent insulation is set out along the parAngle direction, from the
                // back of the flange to the end of the bend. newFace1ToCenter is reused here to
                // hold the port 2 side bend end.
                insulatedPortmaxPos.Set((face2ToCenter - port2FlangeThickness) * Math.Cos(this.parAngle), (face2ToCenter - port2FlangeThickness) * Math.Sin(this.parAngle), 0);
                insulatedPortminPos.Set((newFace1ToCenter) * Math.Cos(this.parAngle), (newFace1ToCenter) * Math.Sin(this.parAngle), 0);
                insulationRadius = port2Diameter / 2 + this.parInsulationThickness;
                /// Create a cylinder insulator
                Projection3d insultedPort2 = Graphics3D.CreateCylinder(insulatedPortmaxPos, insulatedPortminPos, 2 * insulationRadius, true);
                this.m_InsulationAspect.Outputs.Add("InsulatedTangent2", insultedPort2);
                
               
                /// Include end preparation only if it exists
                if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDiameter, .000001))
                {
                    // The cylinder starts at port 1's face and reaches inward by the flange
                    // thickness plus the insulation thickness. It is added only when a flange
                    // diameter above 0.000001 is present.
                    insulatedPortmaxPos.Set(-face1ToCenter, 0, 0);
                    insulatedPortminPos.Set(-face1ToCenter + port1FlangeThickness + this.parInsulationThickness, 0, 0); // Measured from the face of flange to the elbow radius                  
                    // The diameter is whichever is larger, the pipe or the flange diameter, plus
                    // twice the insulation thickness on each side. Example: pipe 0.1, flange 0.2
                    // and insulation 0.025 give 0.25.
                    double diameter = port1Diameter + this.parInsulationThickness * 2;
                    if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDiameter, port1Diameter))
                    {
                        diameter = port1FlangeDiameter + 2 * this.parInsulationThickness;
                    }

                    /// Create a cylinder insulator
                    Projection3d insulatedPort4 = Graphics3D.CreateCylinder(insulatedPortmaxPos, insulatedPortminPos, diameter, true);
                    this.m_InsulationAspect.Outputs.Add("InsulatedPort1", insulatedPort4);
                }

                /// Include end preparation only if it exists
                if (UtilityFunctions.CompareDoubleGreaterThan(port2FlangeDiameter, .000001))
                {
                    // This mirrors port 1 along the parAngle direction: from port 2's face back
                    // toward the origin by flange thickness plus insulation thickness, with the
                    // same rule for the diameter.
                    insulatedPortmaxPos.Set((face2ToCenter) * Math.Cos(this.parAngle), (face2ToCenter) * Math.Sin(this.parAngle), 0);
                    insulatedPortminPos.Set((face2ToCenter - port2FlangeThickness - this.parInsulationThickness) * Math.Cos(this.parAngle), (face2ToCenter - port2FlangeThickness - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);//Measured from the face of flange to the elbow radius, inverted sign because measured against the angle
                    double diameter = port2Diameter + this.parInsulationThickness * 2;
                    if (UtilityFunctions.CompareDoubleGreaterThan(port2FlangeDiameter, port2Diameter))
                    {
                        diameter = port2FlangeDiameter + 2 * this.parInsulationThickness;
                    }

                    /// Create a cylinder insulator
                    Projection3d insulatedPort5 = Graphics3D.CreateCylinder(insulatedPortmaxPos, insulatedPortminPos, diameter, true);
                    this.m_InsulationAspect.Outputs.Add("InsulatedPort2", insulatedPort5);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Gets the pipe port defintion.
        /// </summary>
        /// <param name="pipePart">Pipe part is one of the PipeComponent</param>
        /// <param name="index">PortIndex Information</param>
        /// <returns>a PipePortDef</returns>
        private PipePortDef GetPipePortDefintion(PipeComponent pipePart, int index)
        {
            try
            {                
                // This returns the first port definition whose PortIndex equals index, or null if
                // none matches.
                PipePortDef pipePortDef=null;
                foreach (PipePortDef portDef in pipePart.PortDefinitions)
                {
                    if (portDef.PortIndex == index)
                    {
                        pipePortDef = portDef;
                        break;
                    }
                }

                return pipePortDef;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// This method creates the elbow surface by skinning the port
        /// cross sections along two elliptical arcs.
        /// </summary>
        /// <param name="pipeComponent">PipeComponent information</param>
        /// <param name="pipeRadius">Radius of Port1</param>
        /// <param name="pipeRadius2">Radius of Port2</param>
        /// <param name="aspectname">Aspect Name</param>
        /// <returns>Collection of business objects</returns>
        private ReadOnlyCollection<BusinessObject> CreateElbow(PipeComponent pipeComponent, double pipeRadius, double pipeRadius2, AspectID aspectname)
        {
            try
            {
                /// ** Create first arc on Port1
                EllipticalArc3d arc3dObj1 = Graphics3D.CreateEllipticalArc(new Position(-this.face1ToCenter + this.tangentLength1, 0, 0), new Vector(1, 0, 0), new Vector(0, 0, pipeRadius), 1, 0, System.Math.PI);
                EllipticalArc3d arc3dObj2 = Graphics3D.CreateEllipticalArc(new Position(-this.face1ToCenter + this.tangentLength1, 0, 0), new Vector(1, 0, 0), new Vector(0, 0, -pipeRadius), 1, 0, System.Math.PI);

                Collection<ICurve> arcs = new Collection<ICurve>();
                arcs.Add(arc3dObj1);
                arcs.Add(arc3dObj2);

                // The complex string starts at the top point (z = pipeRadius), which joins the two
                // half-arcs into one closed cross-section.
                ComplexString3d c3dcurves = Graphics3D.CreateComplexString(new Position(-this.face1ToCenter + this.tangentLength1, 0, pipeRadius), arcs);

                /// ** Create second arc on Port2
                EllipticalArc3d arc3dObj3 = Graphics3D.CreateEllipticalArc(new Position((this.face2ToCenter - this.tangentLength2) * System.Math.Cos(this.parAngle),
                                (this.face2ToCenter - this.tangentLength2) * System.Math.Sin(this.parAngle), 0),
                                new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), new Vector(0, 0, pipeRadius2), 1, 0, System.Math.PI);

                // The port 2 profile repeats the port 1 construction at the bend end, with the
                // tangent direction (cos parAngle, sin parAngle) as its normal and pipeRadius2 as
                // its radius.
                EllipticalArc3d arc3dObj4 = Graphics3D.CreateEllipticalArc(new Position((this.face2ToCenter - this.tangentLength2) * System.Math.Cos(this.parAngle),
                    (this.face2ToCenter - this.tangentLength2) * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), new Vector(0, 0, -pipeRadius2), 1, 0, System.Math.PI);

                arcs.Clear();
                arcs = new Collection<ICurve>();
                arcs.Add(arc3dObj3);
                arcs.Add(arc3dObj4);

                ComplexString3d c3dcurves2 = Graphics3D.CreateComplexString(new Position((this.face2ToCenter - this.tangentLength2) * System.Math.Cos(this.parAngle),
                    (this.face2ToCenter - this.tangentLength2) * System.Math.Sin(this.parAngle), pipeRadius2), arcs);

                /// Create a curve collection between c3dcurves and c3dcurves2
                Collection<BusinessObject> skinningCurves = new Collection<BusinessObject>();
                skinningCurves.Add(c3dcurves);
                skinningCurves.Add(c3dcurves2);

                // The names are crossed: f2 holds the port 1 side bend start distance and f1 holds
                // the port 2 side distance.
                double f2 = this.face1ToCenter - this.tangentLength1;
                double f1 = this.face2ToCenter - this.tangentLength2;
                double f2cosxSinAngle = pipeRadius2 * System.Math.Cos(this.parAngle);
                double f2sinxSinAngle = pipeRadius2 * System.Math.Sin(this.parAngle);

                EllipticalArc3d arc3dObj5 = null;
                
                // For the physical aspect, the arc's normal follows the sign of the ratio w, and
                // the absolute ratio is passed. The insulation aspect always uses +Z and the raw
                // ratio. Only these two aspects assign arc3dObj5; otherwise it stays null.
                if (aspectname == AspectID.Physical)
                {
                    // Example: angle π/2, f1 = f2 = 0.2 and both radii 0.05 give w = (0.2 + 0 −
                    // 0.05) / (0.2 + 0 − 0.05) = 1. That yields a circular rail of radius 0.15
                    // centred at (−0.2, 0.2, 0).
                    double w = (f2 + f1 * Math.Cos(this.parAngle) - f2sinxSinAngle) / (f1 * System.Math.Sin(this.parAngle) + f2cosxSinAngle - pipeRadius);
                    Vector mm = new Vector();
                    if (UtilityFunctions.CompareDoubleLessThan(w, 0.000001))
                        mm.Set(0, 0, -1);
                    else
                        mm.Set(0, 0, 1);

                    arc3dObj5 = Graphics3D.CreateEllipticalArc(new Position(-f2, f1 * Math.Sin(this.parAngle) + f2cosxSinAngle, 0), mm,
                            new Vector(0, -(f1 * System.Math.Sin(this.parAngle) + f2cosxSinAngle - pipeRadius), 0),
                            System.Math.Abs((f2 + f1 * System.Math.Cos(this.parAngle) - f2sinxSinAngle) / (f1 * System.Math.Sin(this.parAngle) + f2cosxSinAngle - pipeRadius)), 0, this.parAngle);
                }
                else
                {
                    if (aspectname == AspectID.Insulation)
                    {
                        arc3dObj5 = Graphics3D.CreateEllipticalArc(new Position(-f2, f1 * Math.Sin(this.parAngle) + f2cosxSinAngle, 0), new Vector(0, 0, 1),
                            new Vector(0, -(f1 * System.Math.Sin(this.parAngle) + f2cosxSinAngle - pipeRadius), 0),
                            (f2 + f1 * System.Math.Cos(this.parAngle) - f2sinxSinAngle) / (f1 * System.Math.Sin(this.parAngle) + f2cosxSinAngle - pipeRadius), 0, this.parAngle);
                    }
                }

                // Always show arc 2
                EllipticalArc3d arc3dObj6 = Graphics3D.CreateEllipticalArc(new Position(-f2, f1 * System.Math.Sin(this.parAngle) - f2cosxSinAngle, 0),
                        new Vector(0, 0, 1), new Vector(0, -(f1 * System.Math.Sin(this.parAngle) - f2cosxSinAngle + pipeRadius), 0),
                            (f2 + f1 * System.Math.Cos(this.parAngle) + f2sinxSinAngle) / (f1 * System.Math.Sin(this.parAngle) - f2cosxSinAngle + pipeRadius), 0, this.parAngle);

                /// Create the out collection object with the two arcs
                Collection<BusinessObject> outArcs = new Collection<BusinessObject>();
                // These two arcs are the rails along which the profiles are skinned. In the π/2
                // example above, arc3dObj6 has radius 0.2 + 0.05 = 0.25 with ratio 1. Together
                // with arc3dObj5's 0.15, the rails bound the pipe wall at bend radius 0.2 ± 0.05.
                outArcs.Add (arc3dObj5);
                outArcs.Add (arc3dObj6);

                /// Create the 3D object themselves
                ReadOnlyCollection<BusinessObject> skinnedElbow = Graphics3D.CreateBySkinning(outArcs, skinningCurves, true);
                return skinnedElbow;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Creates the elbow with revolution.
        /// </summary>
        /// <param name="pipeComponent">The pipe component.</param>
        /// <param name="Radius">The radius.</param>
        /// <returns>Revolution3d surface</returns>
        private Revolution3d CreateElbowWithRevolution(PipeComponent pipeComponent, double Radius)
        {
            try
            {
                // This builds the same revolution as the physical body in
                // RunPDB160_165_170_175_185, but from the instance members and the given radius
                // instead of that method's locals.
                Circle3d geom3dObj = Graphics3D.CreateCircle(new Position(-this.face1ToCenter + this.tangentLength1, 0, 0), new Vector(1, 0, 0), Radius);
                double newFace1ToCenter = this.face1ToCenter - this.tangentLength1;
                Revolution3d revolveSurface = Graphics3D.CreateRevolution(geom3dObj, new Vector(0, 0, 1), new Position(-newFace1ToCenter, this.elbowRadius, 0), this.parAngle, true);
                return revolveSurface;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
