/*
 * Builds the 3D graphics for a segmented miter elbow: a nozzle at each end, ruled surfaces for the
 * two end pieces and any middle segments, and matching insulation surfaces and nozzle cylinders.
 * The constructor loads a shared function library. ConstructOutputs then copies the InputDouble
 * values into private fields and dispatches on the part's Part Data Basis, and only value 1 is
 * handled, by RunPDB1. RunPDB1 works in the XY plane with the two port tangents meeting at the
 * origin: port 1 sits at x = -FacetoCenter, and port 2 sits FacetoCenter along the Angle
 * direction. Each result is stored by name in the Physical or Insulation aspect output dictionary.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

//  The symbol is used to represent a 22.50 degree Segmented Miter Elbow.

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The MiddleSegment_n outputs written in RunPDB1 are not listed in any SymbolOutput attribute;
    /// their names are built at run time from the segment count.
    /// </summary>
    [Valnovex.SP3D.Common.Middle.VariableOutputs]
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Override)]    
    public class MiterElbow225Deg : CustomSymbolDefinition
    {
        #region Variable Declaration
        // Input parameters - Part Family        
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;        

        // Input parameters - Symbol        
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.2032)]
        public InputDouble m_FacetoCenter;
        /// <summary>
        /// This is held as a double but truncated to an int when the middle segments are counted,
        /// so 2.7 cuts behave as 2 there, while the untruncated value still divides the angle.
        /// </summary>
        [InputDouble(3, "NoOfMiterCuts", "Number of Miter Cuts", 2.0)]
        public InputDouble m_NoOfMiterCuts;
        /// <summary>
        /// RunPDB1 may lower this thickness so that the insulation surface does not reach past the
        /// bend geometry.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", 0.010)]
        public InputDouble m_InsulationThickness;        
        /// <summary>
        /// The default is 22.5 degrees expressed in radians (about 0.3927), and every trigonometric
        /// call in RunPDB1 treats the value as radians.
        /// </summary>
        [InputDouble(5, "Angle", "Angle", 22.50 * System.Math.PI / 180, true)]
        public InputDouble m_Angle;
        

        // Symbol Definition Outputs - Aspects and Graphical Outputs        
        [Aspect("Physical", "Physical", Valnovex.SP3D.Common.Middle.AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("TangentAtPort1", "Tangent at Port 1")]
        [SymbolOutput("TangentAtPort2", "Tangent at Port 2")]
       
        public AspectDefinition m_Physical;
        [Aspect("Insulation", "Insulation", Valnovex.SP3D.Common.Middle.AspectID.Insulation)]
        [SymbolOutput("InsTangentAtPort1", "Insulated Body  Tangent at Port 1")]
        [SymbolOutput("InsTangentAtPort2", "Insulated Body  Tangent at Port 2")]
        public AspectDefinition m_Insulation;
              
        // Other Variables
        private double parFacetoCenter;
        /// <summary>
        /// These fields hold working copies of the inputs, and RunPDB1 reads them instead of the
        /// InputDouble members.
        /// </summary>
        private double parNoOfMiterCuts;
        /// <summary>
        /// RunPDB1 can overwrite this copy with a clamped value, and the clamped value is then used
        /// by every later insulation output in the same run.
        /// </summary>
        private double parInsulationThickness;
        private double parAngle;
          #endregion

        /// <summary>
        /// The library load must happen before any symbol code needs the shared functions; it is
        /// skipped when there is no active site or no active plant.
        /// </summary>
        public MiterElbow225Deg()
        {
            // Used to bring the CommonSymbolFunctions.DLL into the current
            // context which contains things like BuildPipingPort.
            CommonSymbolFunctionLoader.Load();
        }


        /// <summary>
        /// The parameter copies must be made before RunPDB1 runs, because RunPDB1 reads only the
        /// private fields.
        /// </summary>
        protected override void ConstructOutputs()
        {

            try
            {
                // Get the values of all the Input Parameters
                parFacetoCenter = this.m_FacetoCenter.Value;
                parNoOfMiterCuts = this.m_NoOfMiterCuts.Value;
                parInsulationThickness = this.m_InsulationThickness.Value;
                parAngle = this.m_Angle.Value;

                // The cast assumes the catalog part is a PipeComponent, and an
                // InvalidCastException is thrown if it is not.
                PipeComponent pipeComponent = (PipeComponent)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                // Get Part Data Basis value for this smart occurrence. This value tells you which of
                //		the many Part Data Basis values is applicable for this run-time occurrence.
                int arrangementType = pipeComponent.PartDataBasis;

                // Use this value to drive a switch statement that selects a piping
                //      symbol for you to finish building
                switch (arrangementType)
                {
                    // Part Data Basis 1 builds the full elbow, with nozzles, body segments and
                    // insulation.
                    case 1:
                        RunPDB1(connection, pipeComponent);
                        break;
                    // Any other Part Data Basis value produces no geometry, and the
                    // not-implemented error is raised instead.
                    default:

                        // Error message when no PDB builder has been written.
                        UtilityFunctions.RaisePDBNotImplementedError(this, arrangementType);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Re-throw the caught exception.
                throw ex;
            }
       }

        /// <summary>
        /// Builds the outputs in this order: the port 1 end piece, the port 2 end piece, the middle
        /// segments, and then the nozzles with their insulation. The middle segment loop needs the
        /// port 2 end piece to run first, because its first segment starts from the port 2 miter
        /// ellipse still held in ellipse1 and ellipse2.
        /// </summary>
        void RunPDB1(SP3DConnection connection, PipeComponent pipeComponent)
        {
            // These locals are filled by GetPipingPortData for port 1 and port 2; the middle
            // segments use only the port 1 diameter.
            double Port1PipeDiameter;
            double Port2FlangeThickness;
            double Port1FlangeThickness;
            double Port1FlangeDiameter;
            double Port1CptOffset;
            double Port1Depth;
            double Port2PipeDiameter;
            double Port2FlangeDiameter;
            double Port2CptOffset;
            double Port2Depth;
            try
            {
                // Validating Parmeters for Zero Value
                UtilityFunctions.CheckParameterForZeroValues(this, "Angle", "FacetoCenter");

                // Ports
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out Port1PipeDiameter, out Port1FlangeThickness, out Port1FlangeDiameter, out Port1CptOffset, out Port1Depth);


                //          O
                //         /                        /\\
                //   O------|--------O             |   \
                //   O      T  /     O             |-f()/ O
                //          | /
                //          O/

                double localFaceToCenter = parFacetoCenter / System.Math.Tan(parAngle / 2);
                // The port 1 face circle. Its radius is half the port 1 pipe diameter.
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0), new Vector(1, 0, 0), Port1PipeDiameter / 2);

                // Each end piece turns through half of one miter step. With the defaults this is
                // 22.5 degrees / (2 x 2) = 5.625 degrees. localFaceToCenter above works out to
                // 0.2032 / tan(11.25 degrees), which is about 1.0216.
                double parHalfMiterAngle = (parAngle / (2 * parNoOfMiterCuts));
                Vector majorAxis = new Vector(System.Math.Cos(parHalfMiterAngle), System.Math.Sin(parHalfMiterAngle), 0.0);
                // The port 1 miter ellipse lies on the X axis. With the defaults its center is at
                // -0.2032 + 1.0216 x tan(5.625 degrees), which is about -0.1026.
                Position centerPos = new Position(-parFacetoCenter + localFaceToCenter * System.Math.Tan(parHalfMiterAngle), 0, 0);
                // The minor axis is tilted by the half miter angle, so the ellipse lies in the
                // oblique miter plane and not square to the pipe.
                Vector minorAxis = new Vector(-System.Math.Tan(parHalfMiterAngle) * Port1PipeDiameter / 2, Port1PipeDiameter / 2, 0);

                // The ruled surface joins the port 1 face circle to this ellipse. ellipse1 is
                // later replaced by the port 2 ellipse, which the middle segments then start from.
                Ellipse3d ellipse1 = Graphics3D.CreateEllipse(centerPos, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                m_Physical.Outputs["TangentAtPort1"] = Graphics3D.CreateRuledSurface(circle1, ellipse1, true);

 
                // insulation between center of port 1 to the center of miter bend
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, localFaceToCenter - Port1PipeDiameter / 2))
                    parInsulationThickness = localFaceToCenter - Port1PipeDiameter / 2 - 0.0001;

                // The insulation circle and ellipse reuse the port 1 geometry, with the radius
                // increased by the insulation thickness that was clamped just above.
                circle1 = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0), new Vector(1, 0, 0), Port1PipeDiameter / 2 + parInsulationThickness);
                minorAxis = new Vector(-System.Math.Tan(parHalfMiterAngle) * (Port1PipeDiameter / 2 + parInsulationThickness), Port1PipeDiameter / 2 + parInsulationThickness, 0);
                
                Ellipse3d ellipse2 = Graphics3D.CreateEllipse(centerPos, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                m_Insulation.Outputs["InsTangentAtPort1"] = Graphics3D.CreateRuledSurface(circle1, ellipse2, true);


                // Port2FlangeThickness holds port 2's value; nozzle 1's insulation reads
                // Port1FlangeThickness.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out Port2PipeDiameter, out Port2FlangeThickness, out Port2FlangeDiameter, out Port2CptOffset, out Port2Depth);


                //   O
                //          /               //\\
                // O------\---------O       |   \
                //        T  \      O       |-f()/ O 
                //         \ |              O
                //           O

                circle1 = Graphics3D.CreateCircle(new Position(parFacetoCenter * System.Math.Cos(parAngle),
                                                               parFacetoCenter * System.Math.Sin(parAngle), 0),
                                                  new Vector(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0), Port2PipeDiameter / 2);

                // The port 2 miter center lies on the port 2 axis, stepped back from the face by
                // the same distance as on the port 1 side. With the defaults it is about 0.1026 x
                // (cos 22.5, sin 22.5), which is roughly (0.0948, 0.0393).
                centerPos = new Position(parFacetoCenter * System.Math.Cos(parAngle) - localFaceToCenter * System.Math.Tan(parHalfMiterAngle) * System.Math.Cos(parAngle),
                                                  parFacetoCenter * System.Math.Sin(parAngle) - localFaceToCenter * System.Math.Tan(parHalfMiterAngle) * System.Math.Sin(parAngle), 0);
                
                // Measured from +X, the port 2 miter plane's major axis is turned back from the
                // port 2 direction by the half miter angle.
                double miterAngle = parAngle - parHalfMiterAngle;
                majorAxis = new Vector(System.Math.Cos(miterAngle), System.Math.Sin(miterAngle), 0.0);
                minorAxis = new Vector(0.5 * Port2PipeDiameter / System.Math.Cos(parHalfMiterAngle) * System.Math.Sin(miterAngle), -(0.5 * Port2PipeDiameter / System.Math.Cos(parHalfMiterAngle) * System.Math.Cos(
                                                       miterAngle)), 0.00);

                ellipse1 = Graphics3D.CreateEllipse(centerPos, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                m_Physical.Outputs["TangentAtPort2"] = Graphics3D.CreateRuledSurface(circle1, ellipse1, true);


                //insulation between miter bend to port2
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, localFaceToCenter - Port2PipeDiameter / 2))
                    parInsulationThickness = localFaceToCenter - Port2PipeDiameter / 2 - 0.0001;

                circle1 = Graphics3D.CreateCircle(new Position(parFacetoCenter * System.Math.Cos(parAngle),
                                                               parFacetoCenter * System.Math.Sin(parAngle), 0),
                                                  new Vector(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0), Port2PipeDiameter / 2 + parInsulationThickness);

                // The clamp above may have lowered the thickness again, this time against the port
                // 2 radius, and the insulation ellipse uses that result.
                minorAxis.Set((0.5 * Port2PipeDiameter + parInsulationThickness) / System.Math.Cos(parHalfMiterAngle) * System.Math.Sin(miterAngle), -((0.5 * Port2PipeDiameter + parInsulationThickness) / System.Math.Cos(
                                                       parHalfMiterAngle) * System.Math.Cos(miterAngle)), 0.00);

                ellipse2 = Graphics3D.CreateEllipse(centerPos, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                m_Insulation.Outputs["InsTangentAtPort2"] = Graphics3D.CreateRuledSurface(circle1, ellipse2, true);


                //Creating middle segments of the elbow (if any)
                if (parNoOfMiterCuts > 1)
                {
                    //      O  
                    //     / \                      /\
                    //    T   O      O             |  \ 
                    //     \ |                      | f/ 
                    //      O        O             \/
                                        
                    
                    int noSegments = (int)(parNoOfMiterCuts - 1);
                    // Whatever angle the two end half-steps leave is shared evenly among the
                    // middle segments. With the defaults there is (int)(2 - 1) = 1 segment and
                    // gamma = 22.5 - 11.25 = 11.25 degrees, so the first miterAngle is 16.875 -
                    // 11.25 = 5.625 degrees and the normal output angle is 11.25 degrees.
                    double gamma = (parAngle - 2 * parHalfMiterAngle) / noSegments;
                    miterAngle = (parAngle - parHalfMiterAngle) - gamma;
                    double parNormalOutputAngle = miterAngle + gamma / 2;
                    for (int i = 1; i <= noSegments; i++)
                    {
                        // The segment end point is placed on the bend geometry. With the defaults
                        // this traces to about (-0.2032 + 0.1993 - 0.0987, 0.0196 - 0.0196), which
                        // is close to (-0.1026, 0, 0). That is the port 1 miter ellipse center, so
                        // the segments close the gap between the two end pieces.
                        Position normalOutputPosition = new Position(-parFacetoCenter + localFaceToCenter * System.Math.Sin(parNormalOutputAngle) -
                                                          localFaceToCenter * System.Math.Tan(gamma / 2) * System.Math.Cos(parNormalOutputAngle),
                                                          localFaceToCenter * (1 - System.Math.Cos(parNormalOutputAngle)) -
                                                          localFaceToCenter * System.Math.Tan(gamma / 2) * System.Math.Sin(parNormalOutputAngle), 0.0);
                        majorAxis.Set(-System.Math.Cos(miterAngle), -System.Math.Sin(miterAngle), 0);
                        minorAxis.Set(0.5 * Port1PipeDiameter / System.Math.Cos(gamma / 2) * System.Math.Sin(miterAngle), -(0.5 * Port1PipeDiameter / System.Math.Cos(gamma / 2) * System.Math.Cos(miterAngle)), 0);

                        //Physical Aspect
                        Ellipse3d curve2 = Graphics3D.CreateEllipse(normalOutputPosition, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                        // Each segment joins the previous end ellipse, which for i = 1 is the port
                        // 2 miter ellipse, to the new ellipse. The output name carries the 1-based
                        // segment index.
                        m_Physical.Outputs["MiddleSegment_" + i.ToString()] = Graphics3D.CreateRuledSurface(ellipse1, curve2, true);


                        //Insulation Aspect
                        minorAxis.Set((0.5 * Port1PipeDiameter + parInsulationThickness) / System.Math.Cos(gamma / 2) * System.Math.Sin(miterAngle), -((0.5 * Port1PipeDiameter + parInsulationThickness) / System.Math.Cos(
                                                      gamma / 2) * System.Math.Cos(miterAngle)), 0.00);
                        Ellipse3d insulationCurve2 = Graphics3D.CreateEllipse(normalOutputPosition, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));
                        m_Insulation.Outputs["MiddleSegment_" + i.ToString()] = Graphics3D.CreateRuledSurface(ellipse2, insulationCurve2, true);


                        //Physical Aspect
                        minorAxis.Set(0.5 * Port1PipeDiameter / System.Math.Cos(gamma / 2) * System.Math.Sin(miterAngle), -((0.5 * Port1PipeDiameter) / System.Math.Cos(gamma / 2) * System.Math.Cos(miterAngle)), 0);
                        // The end ellipses are rebuilt at the same position, so the next iteration
                        // starts where this segment stopped.
                        ellipse1 = Graphics3D.CreateEllipse(normalOutputPosition, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));

                        //Insulation Aspect
                        minorAxis.Set((0.5 * Port1PipeDiameter + parInsulationThickness) / System.Math.Cos(gamma / 2) * System.Math.Sin(miterAngle), -((0.5 * Port1PipeDiameter + parInsulationThickness) / System.Math.Cos(
                                                      gamma / 2) * System.Math.Cos(miterAngle)), 0.00);
                        ellipse2 = Graphics3D.CreateEllipse(normalOutputPosition, majorAxis, minorAxis, System.Math.Cos(parHalfMiterAngle));

                        // The angles step by gamma, moving the cut planes back toward port 1.
                        miterAngle = miterAngle - gamma;
                        parNormalOutputAngle = miterAngle + gamma / 2;
                    }

                }
                // custom symbol outputs for physical aspect
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                                          new Position(-parFacetoCenter, 0, 0),
                                          new Vector(-1, 0, 0), true, true);

                // Nozzle 2 points along the Angle direction at distance FacetoCenter from the
                // origin, which is where the port 2 face circle was drawn.
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                                          new Position(parFacetoCenter * System.Math.Cos(parAngle),
                                                       parFacetoCenter * System.Math.Sin(parAngle), 0), new Vector(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0), true, true);
                // custom symbol outputs for Insulation aspect
                Position pos1 = new Position();
                // pos1 and pos2 are reused for both nozzle cylinders, so each nozzle section sets
                // both positions again.
                Position pos2 = new Position();

                // Nozzle 1 Insulation
                pos1.Set(-parFacetoCenter, 0, 0);
                // The nozzle 1 insulation runs from the face inward over the flange thickness plus
                // the insulation thickness, but never past the bend center at x = 0.
                pos2.Set(System.Math.Min(-parFacetoCenter + Port1FlangeThickness + parInsulationThickness, 0), 0, 0);
                // A zero Port1FlangeThickness would give an insulation cylinder of zero length, so
                // a 0.0001 length is used instead.
                if (UtilityFunctions.CompareDoubleEqualTo(Port1FlangeThickness, 0))
                    pos2.Set(-parFacetoCenter + 0.0001, 0, 0);

                // The insulation diameter is the larger of flange and pipe diameter, plus
                // insulation on both sides.
                m_Insulation.Outputs["InsulatedNozzle1"] = Graphics3D.CreateCylinder(pos1, pos2, System.Math.Max(Port1FlangeDiameter, Port1PipeDiameter) + 2 * parInsulationThickness, true);


                // Nozzle 2 Insulated Symbol
                pos1.Set(parFacetoCenter * System.Math.Cos(parAngle), parFacetoCenter * System.Math.Sin(parAngle), 0);


                // When the insulation length would reach the origin or past it, the cylinder end
                // is pinned to the origin. Zero flange thickness is checked afterward, so that
                // case overrides this choice.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((parFacetoCenter - Port2FlangeThickness - parInsulationThickness) * System.Math.Cos(parAngle), 0))
                    pos2.Set(0, 0, 0);
                else
                {
                    // Otherwise the cylinder ends at flange thickness plus insulation thickness in
                    // from the port 2 face, measured along the port 2 direction. For example, 0.02
                    // + 0.01 with the defaults gives a distance of 0.1732.
                    pos2.Set((parFacetoCenter - (Port2FlangeThickness + parInsulationThickness)) * System.Math.Cos(parAngle),
                                     (parFacetoCenter - (Port2FlangeThickness + parInsulationThickness)) * System.Math.Sin(parAngle), 0);
                }

                // This applies the same 0.0001 minimum length as nozzle 1 when the flange thickness
                // is zero.
                if (UtilityFunctions.CompareDoubleEqualTo(Port2FlangeThickness, 0))
                {
                    // The zero-thickness fallback still ends the cylinder along the port 2
                    // direction, 0.0001 in from the face.
                    pos2.Set((parFacetoCenter - 0.0001) * System.Math.Cos(parAngle),
                                     (parFacetoCenter - 0.0001) * System.Math.Sin(parAngle), 0);

                }
                // The diameter rule matches nozzle 1: the larger of the flange and pipe diameters,
                // plus the insulation on both sides.
                m_Insulation.Outputs["InsulatedNozzle2"] = Graphics3D.CreateCylinder(pos1, pos2, System.Math.Max(Port2FlangeDiameter, Port2PipeDiameter) + 2 * parInsulationThickness, true);

                // Every output has been added to its aspect dictionary by this point.
                return;
            }
            catch (Exception ex)
            {
                // Re-throw the caught exception.
                throw ex;
            }
        }


    }
}
