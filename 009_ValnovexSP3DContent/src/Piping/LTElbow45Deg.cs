/*
 * Builds the physical and insulation graphics of a 45° long-tangent elbow symbol. The constructor
 * runs the shared-function loader. ConstructOutputs copies every input value into private fields,
 * reads the part data basis from the catalog part, and sends each supported basis to one routine.
 * That routine reads both ports' data and works out the tangent lengths, face-to-centre distances
 * and bend radius for the basis. It then adds the revolved body and two nozzles to the physical
 * aspect, and tangent, body and port-gap shapes to the insulation aspect. The elbow centre is the
 * origin, port 1 lies on −x and port 2 lies on the 45° line in the XY plane.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;

    /// <summary>
    /// Symbol Definition for 45 Deg Long Tangent Elbow
    /// </summary>
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public class LTElbow45Deg : CustomSymbolDefinition
    {

        #region Private variables
        
        /// <summary>
        /// These parameter fields are filled from the inputs in ConstructOutputs and read only by
        /// the run method, so ConstructOutputs must fill them before the geometry is built.
        /// </summary>
        double parFace1toCenter;
        double parTangentLength1; 
        double parFace2toCenter;  
        double parTangentLength2;  
        double parFacetoCenter;    
        double parTangentLength;  
        double parBendRadius; 
        double parInsulationThickness;
        /// <summary>
        /// Set from the catalog part in ConstructOutputs; the run method switches on this field
        /// again to pick the formulas for the basis.
        /// </summary>
        int partDataBasis = 0;

        #endregion
        
        #region Custom Input Definition

        /// <summary>
        /// RefData Part
        /// </summary>
     
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Double precision value indicating the Face1 to Center distance
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// Double precision value indicating the Tangent Length distance at Port 1
        /// </summary>
        [InputDouble(3, "TangentLength1", "TangentLength 1", 0.0, true)]
        public InputDouble m_TangentLength1;       

        /// <summary>
        ///  Double precision value indicating the Face2 to Center distance 
        /// </summary>
        [InputDouble(4, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        /// <summary>
        /// Double precision value indicating the Tangent Length distance at Port 2
        /// </summary>
        [InputDouble(5, "TangentLength2", "TangentLength 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        /// <summary>
        ///  Double precision value indicating the Face to Center distance 
        /// </summary>
        [InputDouble(6, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Double precision value indicating the Tangent Length distance at Port 1 & Port 2
        /// </summary>
        [InputDouble(7, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;
       
        /// <summary>
        /// Double precision value indicating the Bend Radius of the Elbow
        /// </summary>
        [InputDouble(8, "BendRadius", "Bend Radius", 0.0, true)]
        public InputDouble m_BendRadius;

        /// <summary>
        /// Double precision value indicating the INsulation Thickness of the Pipe
        /// </summary>
        [InputDouble(9, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        #endregion

        #region Custom Output Definition

        #region Physical Aspect Outputs

        /// <summary>
        /// Physical Aspect
        /// </summary>
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("Elbow", "Elbow")]
        public AspectDefinition m_Physical;

        #endregion

        #region Insulation Aspect Outputs

        /// <summary>
        /// Insulation Aspect
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedTangent2", "Insulated Tangent At Port2")]
        [SymbolOutput("InsulatedTangent1", "Insulated Tangent At Port1")]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        #endregion

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public LTElbow45Deg()
        {
            // The loader runs on every construction and does nothing when there is no active site
            // or active plant.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Evaulates the outputs of the symbol.
        /// </summary>
        protected override void ConstructOutputs()

        {
            // The catch only rethrows, so any failure from the casts, the utilities or the
            // geometry reaches the caller unchanged.
            try
            {
                parFace1toCenter = m_Face1toCenter.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parTangentLength2 = m_TangentLength2.Value;
                parFacetoCenter = m_FacetoCenter.Value;
                parTangentLength = m_TangentLength.Value;
                parBendRadius = m_BendRadius.Value;
                parInsulationThickness = m_InsulationThickness.Value;

                // The cast throws InvalidCastException if the catalog part is not a PipeComponent.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = (SP3DConnection)this.OccurrenceConnection;

                // This is stored in the field rather than a local because the run method reads it
                // again.
                partDataBasis = pipeComponent.PartDataBasis;
                switch (partDataBasis)
                {
                    // All eight supported bases share one routine, which branches on the basis
                    // itself.
                    case 1:
                    case 160:
                    case 165:
                    case 170:
                    case 175:
                    case 180:
                    case 181:
                    case 185:
                        RunPDB1_160_165_170_175_180_181_185(pipeComponent, connection);
                        break;
                    default:
                        // Any other basis is passed to the utility's not-implemented error and
                        // builds no outputs.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the port dimensions and derives the elbow geometry, using face = R·tan(22.5°) +
        /// tangent on each side, where tan(22.5°) ≈ 0.4142. It then places the body, the nozzles
        /// and the insulation. The outputs it adds are the only result.
        /// </summary>
        private void RunPDB1_160_165_170_175_180_181_185(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Initialize variables
                double flangeThickness1 = 0.0;//port 1
                double flangeThickness2 = 0.0;//port 2

                double portOffset1 = 0;
                double portOffset2 = 0;
                double portDepth1 = 0;
                double portDepth2 = 0;
                double boreDia1 = 0;
                double boreDia2 = 0;
                double flangeDiameter1 = 0.0;//port 1
                double flangeDiameter2 = 0.0;//port 2
                
                // Get Flange data 
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref boreDia1, ref flangeThickness1, ref flangeDiameter1, ref portOffset1, ref portDepth1, true);// Port 1 data
                // Each call fills the bore, flange thickness, flange diameter, offset and depth of
                // one port through its ref arguments. The flange thickness and diameter drive the
                // nozzle lengths and the insulation below.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref boreDia2, ref flangeThickness2, ref flangeDiameter2, ref portOffset2, ref portDepth2, true);// Port 2 data

                // Initialize variables
                double elbowAngle = Math.PI / 4;

                // The arc distances are measured from the elbow centre to the ends of the bent
                // section; arcEndToCenter is set only when the port 2 insulation is built.
                double arcEndToCenter=0;
                double arcStartToCenter=0;
                double bendRadius=0;
                
                //Calcuate tangent lengths and face-to-centre distances
                double tangentLength1 = 0;
                double face1ToCenter = 0;
                double tangentLength2 = 0;
                double face2ToCenter = 0;

                // Each basis takes a different pair of known values and derives the rest. Every
                // later step relies on this switch filling tangentLength1/2,
                // face1ToCenter/face2ToCenter and bendRadius.
                switch (partDataBasis)
                {
                    case 1:
                    case 180:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face2toCenter", "Face1toCenter");
                        tangentLength1 = parTangentLength1;
                        tangentLength2 = parTangentLength2;
                        // A single TangentLength above 1e-6 replaces the port 1 tangent only; port
                        // 2 still uses TangentLength2.
                        if (UtilityFunctions.CompareDoubleGreaterThan ( parTangentLength, 0.000001))
                        {
                            tangentLength1 = parTangentLength;
                        }
                        // When a bend radius is given, the face distances follow from it. For
                        // example, R = 0.5 and tangent 0.1 give 0.5·0.4142 + 0.1 = 0.3071.
                        if (!UtilityFunctions.CompareDoubleEqualTo(parBendRadius, 0.0))
                        {
                            bendRadius = parBendRadius;
                            face1ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2))) + tangentLength1;
                            face2ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2))) + parTangentLength2;
                        }
                        else
                        {
                            // With no bend radius, the face distances are taken as given. The
                            // radius comes from the arc-side distances (face minus tangent), and
                            // the port with the longer arc-side distance gets its tangent
                            // lengthened by the difference, so that both arc ends lie equally far
                            // from the centre.
                            face1ToCenter = parFace1toCenter;
                            face2ToCenter = parFace2toCenter;
                            double distFace1toLow = parFace1toCenter - tangentLength1;
                            double distFace2toLow = parFace2toCenter - tangentLength2;
                            double distF1toF2 = distFace1toLow - distFace2toLow;
                            bendRadius = distFace1toLow / System.Math.Tan(elbowAngle / 2);
                            // For example, faces 0.2 and 0.3 with tangents 0 give −0.1. Tangent 2
                            // grows to 0.1 and R stays 0.2/0.4142 = 0.4828.
                            if (UtilityFunctions.CompareDoubleLessThan(distF1toF2, -0.0001))
                            {
                                tangentLength2 = tangentLength2 + Math.Abs(distF1toF2);
                            }
                            else
                            {
                                // For example, faces 0.4 and 0.35 with tangents 0.1 give 0.3 −
                                // 0.25 = 0.05. Tangent 1 becomes 0.15 and R becomes 0.25/0.4142 =
                                // 0.6036, replacing the value set above.
                                tangentLength1 = tangentLength1 + Math.Abs(distF1toF2);
                                bendRadius = distFace2toLow / System.Math.Tan(elbowAngle / 2);
                            }
                        }
                        break;
                    case 160:
                        // This basis uses one tangent length for both ports and a symmetric bend,
                        // so both face-to-centre distances are equal.
                        UtilityFunctions.CheckParameterForZeroValues(this, "BendRadius");

                        tangentLength1 = parTangentLength;
                        tangentLength2 = parTangentLength;
                        // For example, R = 0.5 and tangent 0.1 place both faces at 0.3071 from the
                        // centre.
                        bendRadius = parBendRadius;
                        face1ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2))) + parTangentLength;
                        face2ToCenter = face1ToCenter;
                        break;
                    case 165:
                        UtilityFunctions.CheckParameterForZeroValues(this, "TangentLength", "FacetoCenter");

                        tangentLength1 = parTangentLength;
                        tangentLength2 = parTangentLength;
                        face1ToCenter = parFacetoCenter;
                        face2ToCenter = parFacetoCenter;
                        // The face distance minus the tangent is the arc-side length. For example,
                        // F = 0.3 and T = 0.1 give R = 0.2/0.4142 = 0.4828.
                        bendRadius = (parFacetoCenter - parTangentLength) / (Math.Tan(elbowAngle / 2));
                        break;
                    case 170:
                        UtilityFunctions.CheckParameterForZeroValues(this, "TangentLength1", "TangentLength2");
                        // Both tangents and the radius are given, so each face distance is
                        // R·tan(22.5°) plus its own tangent.
                        bendRadius = parBendRadius;
                        tangentLength1 = parTangentLength1;
                        tangentLength2 = parTangentLength2;
                        face1ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2))) + parTangentLength1;
                        face2ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2))) + parTangentLength2;
                        break;
                    case 175:
                        // Port 2 has no straight here (tangentLength2 = 0), so its face sits at the end of the
                        // arc, R·tan(22.5°) from the centre.
                        UtilityFunctions.CheckParameterForZeroValues(this, "TangentLength1", "BendRadius");
                        bendRadius = parBendRadius;
                        tangentLength1 = parTangentLength1;
                        face1ToCenter = parTangentLength1 + (parBendRadius * (Math.Tan(elbowAngle / 2)));
                        tangentLength2 = 0.0;
                        face2ToCenter = (parBendRadius * (Math.Tan(elbowAngle / 2)));
                        break;
                    case 181:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                        face1ToCenter = parFace1toCenter;
                        face2ToCenter = parFace2toCenter;
                        // With no straight at port 2, Face2toCenter is all arc, which gives R.
                        // Tangent 1 is what is left of Face1toCenter, which equals Face1toCenter −
                        // Face2toCenter. For example, 0.4 and 0.25 give R = 0.6036 and tangent 1 =
                        // 0.15.
                        bendRadius = (parFace2toCenter / Math.Tan(elbowAngle / 2));
                        tangentLength1 = parFace1toCenter - (bendRadius * Math.Tan(elbowAngle / 2));
                        tangentLength2 = 0.0;
                        break;
                    case 185:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "TangentLength2");
                        face1ToCenter = parFace1toCenter;
                        tangentLength1 = parTangentLength1;
                        tangentLength2 = parTangentLength2;
                        // The radius comes from port 1's arc-side length and sets the port 2 face.
                        // For example, face 1 = 0.3, tangent 1 = 0.1 and tangent 2 = 0.05 give R =
                        // 0.4828 and face 2 = 0.25.
                        bendRadius = (parFace1toCenter - parTangentLength1) / (Math.Tan(elbowAngle / 2));
                        face2ToCenter = bendRadius * (Math.Tan(elbowAngle / 2)) + parTangentLength2;
                        break;
                    // ConstructOutputs calls this method only for the listed bases, so this branch
                    // is not reached from there.
                    default:
                        break;
                }

                // This is where the straight at port 1 ends and the arc begins, on the −x axis.
                arcStartToCenter = face1ToCenter - tangentLength1;

                //Creat the elbow body
                Circle3d circularprofile = Graphics3D.CreateCircle(new Position(-arcStartToCenter, 0, 0), new Vector(1, 0, 0), boreDia1 / 2);
                // The port 1 bore circle is revolved 45° about a z-parallel axis through (−a, R,
                // 0), so the sweep bends toward +y. With R = 1 and a = 0.4142, it ends at (0.2929,
                // 0.2929, 0), which is on the 45° line at 0.4142 from the centre. Only the port 1
                // bore sizes the body.
                Revolution3d elbow = Graphics3D.CreateRevolution(circularprofile, new Vector(0, 0, 1), new Position(-arcStartToCenter, bendRadius, 0), elbowAngle, true);
                m_Physical.Outputs.Add("Elbow", elbow);

                //Create nozzle 1 at port1

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0.0))
                {
                    // A zero flange thickness becomes 0.0001 so that the nozzle length chosen
                    // below is never zero when the tangent is zero, as it is at port 2 for bases
                    // 175 and 181.
                    flangeThickness1 = 0.0001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0.0))
                {
                    flangeThickness2 = 0.0001;
                }

                // The nozzle length is the tangent length, but never less than the flange
                // thickness.
                double nozzleLength = tangentLength1;
                if ( UtilityFunctions.CompareDoubleLessThan(nozzleLength, flangeThickness1))
                {
                    nozzleLength = flangeThickness1;
                }
                // Port 1 lies on the −x axis at face1ToCenter and points away from the
                // centre.
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-face1ToCenter, 0.0, 0), new Vector(-1, 0, 0), nozzleLength, true, true);
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                //Create nozzle2 at port2
                nozzleLength = tangentLength2;
                if ( UtilityFunctions.CompareDoubleLessThan(nozzleLength , flangeThickness2))
                {
                    nozzleLength = flangeThickness2;
                }
                // Port 2 lies on the 45° line at face2ToCenter. For example, 0.3 places it at
                // (0.2121, 0.2121, 0) with a direction of (cos 45°, sin 45°, 0).
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position((face2ToCenter) * (Math.Cos(elbowAngle)), (face2ToCenter) * (Math.Sin(elbowAngle)), 0.0), new Vector(Math.Cos(elbowAngle), Math.Sin(elbowAngle), 0), nozzleLength, true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0.0))
                {
                    flangeThickness1 = 0.0001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0.0))
                {
                    flangeThickness2 = 0.0001;
                }
            
                //Create Insulated BODY on the Elbow part
                double insulationBodyRadius = boreDia1 / 2 + parInsulationThickness;
                // The insulated radius is capped at the bend radius so that the revolved profile
                // does not cross its revolution axis. For example, a bore of 0.2 with 0.025
                // thickness gives 0.125, which R = 0.1 cuts to 0.1.
                if (UtilityFunctions.CompareDoubleGreaterThan(insulationBodyRadius, bendRadius))
                {
                    insulationBodyRadius = bendRadius;
                }
                
                //Create Cylindrical insulation 1 model
                Projection3d insulatedTangent1 = Graphics3D.CreateCylinder(new Position(-face1ToCenter + (flangeThickness1), 0, 0), new Position(-arcStartToCenter, 0, 0), insulationBodyRadius * 2, true);

                // The cylinder runs along −x from the flange's inner side to the arc start. Its
                // diameter is twice the possibly capped radius.
                m_Insulation.Outputs.Add("InsulatedTangent1", insulatedTangent1);
                
                //Create cylindrical body insulation model
                Circle3d circularprofile1 = Graphics3D.CreateCircle(new Position(-arcStartToCenter, 0, 0), new Vector(1, 0, 0), insulationBodyRadius);
                // This uses the same axis and angle as the elbow body, with the insulated radius,
                // so it wraps the bend exactly.
                Revolution3d insulationPart = Graphics3D.CreateRevolution(circularprofile1, new Vector(0, 0, 1), new Position(-arcStartToCenter, bendRadius, 0), elbowAngle, true);
                m_Insulation.Outputs.Add("InsulatedBody", insulationPart);

                //Create cylindrical insulation 2 model
                arcEndToCenter = face2ToCenter - tangentLength2;
                // Port 2 insulation uses its own bore and is not capped by the bend radius.
                insulationBodyRadius = boreDia2 / 2 + parInsulationThickness;
                // The cylinder runs along the 45° line from the flange's inner side (face 2 minus
                // flange thickness) back to the arc end.
                Projection3d insulatedTangent2 = Graphics3D.CreateCylinder(new Position((face2ToCenter - flangeThickness2) * (Math.Cos(elbowAngle)), (face2ToCenter - flangeThickness2) * (Math.Sin(elbowAngle)), 0), new Position((arcEndToCenter) * Math.Cos(elbowAngle), arcEndToCenter * Math.Sin(elbowAngle), 0), insulationBodyRadius * 2, true);
                m_Insulation.Outputs.Add("InsulatedTangent2", insulatedTangent2);

                //Insulation to Avoid Gap At Port 1

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter1, 0.000001))
                {
                    // Port 1 gets this only when it has a flange diameter. The cylinder reaches
                    // from the face inward by the flange thickness plus the insulation thickness.
                    // For example, a 0.3 flange with 0.025 insulation gives a diameter of 0.35.
                    Projection3d insulatedPort1Cylinder = Graphics3D.CreateCylinder(new Position(-face1ToCenter, 0, 0), new Position(-face1ToCenter + (flangeThickness1 + parInsulationThickness), 0, 0), flangeDiameter1 + parInsulationThickness * 2, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1Cylinder);
                }

                //Insulation to Avoid Gap At Port 2

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter2, 0.000001))
                {
                    // This mirrors the port 1 gap cylinder along the 45° line, running from the
                    // port 2 face toward the centre.
                    Projection3d insulatedPort2Cylinder = Graphics3D.CreateCylinder(new Position((face2ToCenter) * (Math.Cos(elbowAngle)), (face2ToCenter) * (Math.Sin(elbowAngle)), 0), new Position((face2ToCenter - (flangeThickness2 + parInsulationThickness)) * (Math.Cos(elbowAngle)), (face2ToCenter - (flangeThickness2 + parInsulationThickness)) * (Math.Sin(elbowAngle)), 0), flangeDiameter2 + parInsulationThickness * 2, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2Cylinder);
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged; outputs already added before the failure
                // remain in the aspects.
                throw;
            }
        }
    }
}
