/*
 * Builds the 3D graphics of a mitered pipe elbow symbol: a body, insulation and two pipe nozzles,
 * placed between a port facing -X at distance FacetoCenter from the origin and a second port
 * rotated by Angle in the XY plane. ConstructOutputs copies the input values into fields and, for
 * part data basis 1 or 881, calls RunPDB1_881. That method builds each segment as a ruled surface
 * between a port circle and miter-cut ellipses: first the end at port 1, then the end at port 2,
 * then any middle segments, walking back from port 2. The insulation thickness field may be
 * lowered during a run, and the lowered value feeds every later insulation output.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [CacheOption(CacheOptionType.Cached)]
    [SymbolVersion("1.0.0.0")]
    [VariableOutputs]
    public class Elbow11Deg : CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the inputs, set at the start of ConstructOutputs; RunPDB1_881 may
        /// lower parInsulationThickness.
        /// </summary>
        private double parFacetoCenter;
        private double parInsulationThickness;
        private double parNoOfMiterCuts;
        private double parAngle;

        /// <summary>
        /// Each construction loads the CommonSymbolFunctions assembly from the active plant's
        /// symbol share; nothing is loaded when no site or plant is active.
        /// </summary>
        public Elbow11Deg()
        {
            //Load the CommonSymbolFunctions assembly
            CommonSymbolFunctionLoader.Load();
        }

        #region "Definitions"

        /// <summary>
        /// The catalog part, which ConstructOutputs casts to PipeComponent to read its part data
        /// basis and port data.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        [InputDouble(2, "FacetoCenter", "Face to Center", 0.1524)]
        public InputDouble m_FacetoCenter;

        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// A value of 0 (the default) is treated as one miter cut, giving a single cut at the
        /// middle of the bend.
        /// </summary>
        [InputDouble(4, "NoOfMiterCuts", "Number of Miter Cuts", 0, true)]
        public InputDouble m_NoOfMiterCuts;

        /// <summary>
        /// Bend angle in radians, as it is passed straight to Math.Tan, Math.Cos and Math.Sin.
        /// </summary>
        [InputDouble(5, "Angle", "Angle", 0.19634954084936207300, true)]
        public InputDouble m_Angle;

        /// <summary>
        /// Besides these named outputs, RunPDB1_881 adds ObjTangentAtPort2 and one MiddleSegment_i
        /// per extra miter cut to this aspect at run time.
        /// </summary>
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// RunPDB1_881 also adds InsObjTangentatPort2 and MiddleSegment_i outputs to this aspect.
        /// </summary>
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        #endregion

        #region "Protected/Public Methods"

        /// <summary>
        /// Construct the symbol outputs.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get the Symbol Parameter values.
                this.parFacetoCenter = m_FacetoCenter.Value;
                this.parInsulationThickness = m_InsulationThickness.Value;
                this.parNoOfMiterCuts = m_NoOfMiterCuts.Value;
                this.parAngle = m_Angle.Value;

                PipeComponent pipeComponent = (PipeComponent)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;
                int partDataBasis = pipeComponent.PartDataBasis;

                // Bases 1 and 881 share one geometry; any other basis goes to
                // RaisePDBNotImplementedError and no outputs are built.
                switch (partDataBasis)
                {
                    case 1:
                    case 881:
                        RunPDB1_881(connection, pipeComponent);
                        break;
                    default:
                        // Assert if dimension basis is not valid for this symbol.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        private void RunPDB1_881(SP3DConnection connection, PipeComponent pipeComponent)
        {
            // Port 1 and port 2 data are filled by GetPipingPortData; dBodyID is reused throughout
            // as an angle, not an identifier.
            double pipeDiam = default(double), flangeThick = default(double), cptOffset = default(double), flangeDiam = default(double), depth = default(double),
                   pipeDiam2 = default(double), flangeThick2 = default(double), flangeDiam2 = default(double), cptOffset2 = default(double), depth2 = default(double), dBodyID = default(double);

            try
            {
                //Check Symbol parameters for zero values.
                UtilityFunctions.CheckParameterForZeroValues(this, "Angle", "FacetoCenter");

                // Insert your code for output 1(Body) 
                double numberOfMiterCuts = (UtilityFunctions.CompareDoubleEqualTo(parNoOfMiterCuts, 0)) ? 1 : parNoOfMiterCuts;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, true);
                // Bend radius from face-to-center and angle, r = F / tan(A/2). Example: F = 0.15,
                // A = 0.4 gives r = 0.15 / tan(0.2) ≈ 0.740.
                double r = parFacetoCenter / Math.Tan(parAngle / 2);
                Circle3d circlePort1 = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0), new Vector(1, 0, 0), pipeDiam / 2);
                // Half the angle of each miter segment. Example: A = 0.4 with one cut gives 0.2,
                // so the single cut plane is tilted 0.2 from the port 1 face.
                double deltaAngle = parAngle / (2 * numberOfMiterCuts);
                Vector v1 = new Vector(Math.Cos(deltaAngle), Math.Sin(deltaAngle), 0);
                // The cut centre lies on the X axis at r·tan(deltaAngle) past port 1, where the
                // first straight segment meets the miter plane.
                Position position = new Position(-parFacetoCenter + r * Math.Tan(deltaAngle), 0, 0);
                // This vector has length pipeDiam / (2·cos(deltaAngle)); with the ratio
                // cos(deltaAngle) the ellipse's other axis is pipeDiam/2, which is the pipe
                // section cut by the tilted plane.
                Vector v2 = new Vector((-1) * Math.Tan(deltaAngle) * pipeDiam / 2, pipeDiam / 2, 0);
                Ellipse3d centerEllipse = Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle));

                this.m_Physical.Outputs["Body"] = Graphics3D.CreateRuledSurface(circlePort1, centerEllipse, true);

                // Insert your code for output 4(InsulatedBody)
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, r - pipeDiam / 2))
                {
                    // Keeps the insulated outer radius inside the bend radius. Example: r = 0.740,
                    // pipeDiam = 0.1 caps the thickness at 0.6899.
                    parInsulationThickness = r - pipeDiam / 2.0 - 0.0001;
                }
                circlePort1 = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0), new Vector(1, 0, 0), pipeDiam / 2 + parInsulationThickness);
                v2.Set((-1) * Math.Tan(deltaAngle) * (pipeDiam / 2 + parInsulationThickness), pipeDiam / 2 + parInsulationThickness, 0);
                this.m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateRuledSurface(circlePort1, Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle)), true);

                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiam2, out flangeThick2, out flangeDiam2, out cptOffset2, out depth2, true);

                // Insert your code for output 3(ObjTangentAtPort2)
                circlePort1 = Graphics3D.CreateCircle(new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), pipeDiam2 / 2);
                // The port 2 cut centre is set back from the port 2 face by r·tan(deltaAngle)
                // along the port 2 direction.
                position.Set(parFacetoCenter * Math.Cos(parAngle) - r * Math.Tan(deltaAngle) * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle) - r * Math.Tan(deltaAngle) * Math.Sin(parAngle), 0);

                // The port 2 cut plane is turned deltaAngle back from the port 2 direction.
                dBodyID = parAngle - deltaAngle;
                v1.Set(Math.Cos(dBodyID), Math.Sin(dBodyID), 0);
                v2.Set((0.5 * pipeDiam / Math.Cos(deltaAngle)) * Math.Sin(dBodyID), -((0.5 * pipeDiam / Math.Cos(deltaAngle)) * Math.Cos(dBodyID)), 0);
                centerEllipse = Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle));
                this.m_Physical.Outputs["ObjTangentAtPort2"] = Graphics3D.CreateRuledSurface(circlePort1, centerEllipse, true);

                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, r - pipeDiam2 / 2.0))
                {
                    parInsulationThickness = r - pipeDiam2 / 2.0 - 0.0001;
                }
                // The radius uses the port 1 diameter, not pipeDiam2, so the two ends match
                // in size.
                circlePort1 = Graphics3D.CreateCircle(new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), pipeDiam / 2 + parInsulationThickness);
                v2.Set(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaAngle)) * Math.Sin(dBodyID), -(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaAngle)) * Math.Cos(dBodyID)), 0);
                Ellipse3d circle = Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle));

                this.m_Insulation.Outputs["InsObjTangentatPort2"] = Graphics3D.CreateRuledSurface(circlePort1, circle, true);

                // With N cuts, N-1 middle segments fill the remaining arc. Example: A = 0.6, N = 3
                // gives deltaAngle = 0.1 and deltaPhi = (0.6 - 0.2) / 2 = 0.2; the loop runs
                // twice, with dBodyID at 0.3 and then 0.1, and phi at 0.4 and then 0.2.
                if (numberOfMiterCuts > 1)
                {
                    double deltaPhi = (parAngle - 2 * deltaAngle) / (int)((numberOfMiterCuts - 1));
                    dBodyID = parAngle - deltaAngle - deltaPhi;
                    double phi = dBodyID + deltaPhi / 2;
                    for (int i = 1; i <= (int)(numberOfMiterCuts - 1); i++)
                    {
                        // This is the point at angle phi on the arc of radius r centred at (-F,
                        // r), moved back along the tangent by r·tan(deltaPhi/2) to the next cut.
                        position.X = -parFacetoCenter + r * Math.Sin(phi) - r * Math.Tan(deltaPhi / 2) * Math.Cos(phi);
                        position.Y = r * (1 - Math.Cos(phi)) - r * Math.Tan(deltaPhi / 2) * Math.Sin(phi);
                        position.Z = 0;

                        // The cut normal is negated because the segments are built from the port 2
                        // side back toward port 1.
                        v1.Set((-1) * Math.Cos(dBodyID), (-1) * Math.Sin(dBodyID), 0);
                        v2.Set((0.5 * pipeDiam / Math.Cos(deltaPhi / 2)) * Math.Sin(dBodyID), -((0.5 * pipeDiam / Math.Cos(deltaPhi / 2)) * Math.Cos(dBodyID)), 0);
                        // Each middle segment joins the previous cut ellipse, which on the first
                        // pass is the port 2 end ellipse, to this new cut.
                        this.m_Physical.Outputs["MiddleSegment_" + i.ToString()] = Graphics3D.CreateRuledSurface(centerEllipse, Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle)), true);

                        v2.Set(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaPhi / 2)) * Math.Sin(dBodyID), -(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaPhi / 2)) * Math.Cos(dBodyID)), 0);
                        this.m_Insulation.Outputs["MiddleSegment_" + i.ToString()] = Graphics3D.CreateRuledSurface(circle, Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle)), true);
                        // The far ellipses are rebuilt for the next pass at the same position and
                        // angle, so the next segment starts on this cut; then the angle is lowered.
                        v2.Set((0.5 * pipeDiam / Math.Cos(deltaPhi / 2)) * Math.Sin(dBodyID), -((0.5 * pipeDiam / Math.Cos(deltaPhi / 2)) * Math.Cos(dBodyID)), 0);
                        centerEllipse = Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle));
                        v2.Set(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaPhi / 2)) * Math.Sin(dBodyID), -(((0.5 * pipeDiam + parInsulationThickness) / Math.Cos(deltaPhi / 2)) * Math.Cos(dBodyID)), 0);
                        circle = Graphics3D.CreateEllipse(position, v1, v2, Math.Cos(deltaAngle));
                        dBodyID = dBodyID - deltaPhi;
                        phi = dBodyID + deltaPhi / 2;
                    }
                }

                // Nozzle
                this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true);

                // Insulation - port 1
                Position pos1 = new Position();
                Position pos2 = new Position();
                pos1.Set(-parFacetoCenter, 0, 0);
                // The cylinder runs inward from the port 1 face by flange thickness plus
                // insulation, but never past the origin, because the X coordinate is capped at 0.
                pos2.Set(System.Math.Min(-parFacetoCenter + flangeThick + parInsulationThickness, 0), 0, 0);
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // A zero flange thickness is replaced by a 0.0001 stub, so the cylinder still
                    // has length.
                    pos2.Set(-parFacetoCenter + 0.0001, 0, 0);
                }
                // The larger of the flange and pipe diameters is used, so insulation covers a
                // flange wider than the pipe.
                this.m_Insulation.Outputs["InsulatedPort1"] = Graphics3D.CreateCylinder(pos1, pos2, (System.Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness), true);

                // Nozzle 2
                this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);

                // Insulation - port 2
                pos1.Set(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0);
                // When the shortened length projected on X is zero or negative, the cylinder ends
                // at the origin. Example: F = 0.15, flangeThick2 = 0.05 and insulation 0.12 give
                // -0.02, so pos2 is (0, 0, 0).
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((parFacetoCenter - (flangeThick2 + parInsulationThickness)) * Math.Cos(parAngle), 0))
                    pos2.Set(0, 0, 0);
                else
                    pos2.Set((parFacetoCenter - (flangeThick2 + parInsulationThickness)) * Math.Cos(parAngle), (parFacetoCenter - (flangeThick2 + parInsulationThickness)) * Math.Sin(parAngle), 0);
                // A zero flange length is replaced by a 0.0001 stub along the port 2
                // direction.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    pos2.Set((parFacetoCenter - 0.0001) * Math.Cos(parAngle), (parFacetoCenter - 0.0001) * Math.Sin(parAngle), 0);
                }
                this.m_Insulation.Outputs["InsulatedPort2"] = Graphics3D.CreateCylinder(pos1, pos2, (System.Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness), true);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
