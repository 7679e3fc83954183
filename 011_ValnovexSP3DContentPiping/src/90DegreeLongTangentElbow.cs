/*
 * Builds a 90-degree long-tangent pipe elbow symbol from a catalog part and its dimension inputs.
 * ConstructOutputs copies each input value into a private field, reads the part data basis from
 * the catalog part, and passes the eight supported bases to one build routine; any other basis
 * raises a not-implemented error. The routine first works out two tangent lengths, two
 * face-to-center distances and the arc radius (AxisEccent) for the basis. It then draws the elbow
 * arc and two nozzles into the physical aspect, and insulation cylinders and an insulated arc into
 * the insulation aspect. Port 1 lies on the negative X axis facing -X and port 2 on the positive Y
 * axis facing +Y, with the elbow center at the origin.
 */
using System;
using System.Linq;
 
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;


using Valnovex.SP3D.Content.Piping;

using Valnovex.SP3D.ReferenceData.Middle;

using Valnovex.SP3D.CommonSymbolFunctions;

using Valnovex.SP3D.Equipment.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The symbol's results may be cached, and its output set may vary, which lets the flange
    /// insulation outputs be added only when a port has a flange diameter.
    /// </summary>
    [CacheOption(CacheOptionType.Cacheable)]
    [VariableOutputs]
    [SymbolVersion("1.0.0.0")]
    public class LTElbow90Deg : CustomSymbolDefinition
    {

        #region "Definitions"
        /// <summary>
        /// Working copies of the inputs, filled at the start of ConstructOutputs; the build routine
        /// reads only these copies, so the copying must happen before it is called.
        /// </summary>
        private double parFace1toCenter;
        private double parTangentLength1;
        private double parFace2toCenter;
        private double parTangentLength2;
        private double parFacetoCenter;
        private double parTangentLength;
        private double parBendRadius;
        private double parInsulationThickness;
        private double parAngle;
        /// <summary>
        /// Part data basis read from the catalog part; both ConstructOutputs and the build routine
        /// switch on it.
        /// </summary>
        private Int32 partDataBasis;
        #endregion

        public LTElbow90Deg()
        {
           // Runs on every instance creation, before any outputs are constructed.
           CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Input 1 must be a PipeComponent, since ConstructOutputs casts it directly.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// The dimension inputs default to 0; each basis reads only some of them and checks the
        /// ones it needs with CheckParameterForZeroValues.
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(3, "TangentLength1", "TangentLength 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(4, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        [InputDouble(5, "TangentLength2", "TangentLength 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        [InputDouble(6, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        [InputDouble(7, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;

        [InputDouble(8, "BendRadius", "Bend Radius", 0.0, true)]
        public InputDouble m_BendRadius;

        /// <summary>
        /// Defaults to 0.025 and widens the radius of every insulation output.
        /// </summary>
        [InputDouble(9, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Defaults to pi/2 and is read only to orient the tangent-2 insulation cylinder.
        /// </summary>
        [InputDouble(10, "Angle", "Angle", Math.PI / 2, true)]
        public InputDouble m_Angle;

        /// <summary>
        /// Physical aspect: the swept elbow body and the two pipe nozzles.
        /// </summary>
        [Aspect("SimplePhysical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("Elbow", "Elbow")]
        public AspectDefinition m_SimplePhysical;

        /// <summary>
        /// Insulation aspect; InsulatedPort1 and InsulatedPort2 may be added beyond these when
        /// flange diameters are present.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedTangent2", "Insulated Tangent at Port 2")]
        [SymbolOutput("InsulatedTangent1", "Insulated Tangent at Port 1")]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        protected override void ConstructOutputs()
        {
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
                parAngle = m_Angle.Value;

                // A catalog part that is not a PipeComponent makes this cast throw
                // InvalidCastException.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;

                partDataBasis = pipeComponent.PartDataBasis;
                // The eight bases share one build routine, which switches on the same field again
                // to choose its dimension rules.
                switch (partDataBasis)
                {

                    case 1:  //values are case number 1, 180, 160, 165, 170, 175, 181, 185
                    case 180:
                    case 160:
                    case 165:
                    case 170:
                    case 175:
                    case 181:
                    case 185:
                        {
                            RunPDB1_180_160_165_170_175_181_185(connection, pipeComponent);
                            break;
                        }
                    default:
                        {
                            UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void RunPDB1_180_160_165_170_175_181_185(SP3DConnection connection, PipeComponent pipeComponent)
        {
            string[] parameters;
           
            try
            {
                double TangentLength1, TangentLength2, AxisEccent, Face1toCenter, Face2toCenter, DeltaPara;
                double PipeDiam1, FlangeThick1, Depth1, PipeDiam2, FlangeThick2, Depth2;
                double FlangeDiam1, CptOffset1, FlangeDiam2, CptOffset2;
                // The locals are zero-initialised because the switch below has no default branch,
                // and C# requires them to be definitely assigned before the geometry code reads
                // them.
                TangentLength1 = TangentLength2 = 0;
                AxisEccent = 0;
                Face1toCenter = Face2toCenter = 0;
                PipeDiam1 = PipeDiam2 = 0;
                FlangeThick1 = FlangeThick2 = 0;
                Depth1 = Depth2 = 0;
                FlangeDiam1 = FlangeDiam2 = 0;
                CptOffset1 = CptOffset2 = 0;

                switch (partDataBasis)
                {
                    case 1:  //values are case number 1
                    case 180:  //values are case number 180
                        // Bases 1 and 180 require both face-to-center distances to be non-zero.
                        parameters = new string[] { "Face1toCenter", "Face2toCenter" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        TangentLength1 = parTangentLength1;
                        TangentLength2 = parTangentLength2;
                        // A general tangent length above 1e-6 overrides only the port-1 tangent;
                        // TangentLength2 keeps the port-2 input.
                        if (UtilityFunctions.CompareDoubleGreaterThan(parTangentLength, 0.000001))
                            TangentLength1 = parTangentLength;
                        Face1toCenter = parFace1toCenter;
                        Face2toCenter = parFace2toCenter;
                        AxisEccent = 0;
                        // With a bend radius, that radius is the arc radius, and each tangent is
                        // what remains of its face-to-center distance. For example, faces 0.3 and
                        // 0.25 with radius 0.1 give tangents 0.2 and 0.15.
                        if (!UtilityFunctions.CompareDoubleEqualTo(parBendRadius, 0))
                        {
                            AxisEccent = parBendRadius;
                            TangentLength1 = parFace1toCenter - parBendRadius;
                            TangentLength2 = parFace2toCenter - parBendRadius;
                        }
                        else
                        {
                            // Without a bend radius, each side's distance from center to its
                            // tangent end is computed. The smaller one becomes AxisEccent, and the
                            // other side's tangent grows by the difference, so both tangents end
                            // at the same distance from center.
                            double D_Face1toCenter, D_Face2toCenter;
                            D_Face1toCenter = parFace1toCenter - TangentLength1;
                            D_Face2toCenter = parFace2toCenter - TangentLength2;
                            DeltaPara = D_Face1toCenter - D_Face2toCenter;
                            AxisEccent = D_Face1toCenter;
                            // Example: faces 0.3 and 0.25 with tangents of 0.1 give 0.2 and 0.15,
                            // so DeltaPara is 0.05. The else branch then sets TangentLength1 to
                            // 0.15 and AxisEccent to 0.15. Differences between -0.0001 and 0 also
                            // take the else branch.
                            if (UtilityFunctions.CompareDoubleLessThan(DeltaPara, -0.0001))
                                TangentLength2 = TangentLength2 + System.Math.Abs(DeltaPara);
                            else
                            {
                                TangentLength1 = TangentLength1 + System.Math.Abs(DeltaPara);
                                AxisEccent = D_Face2toCenter;
                            }
                        }
                        break;

                    case 160:  //values are case number 160
                        // Basis 160 requires BendRadius and uses one tangent length at both ends.
                        parameters = new string[] { "BendRadius" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        TangentLength1 = parTangentLength;
                        TangentLength2 = parTangentLength;
                        AxisEccent = parBendRadius;
                        // Tan(pi/4) is 1, so each face-to-center is bend radius plus tangent; a
                        // radius of 0.1 and a tangent of 0.05 give 0.15 on both sides.
                        Face1toCenter = parBendRadius * System.Math.Tan(Math.PI / 4) + parTangentLength;
                        Face2toCenter = Face1toCenter;
                        break;

                    case 165:  //values are case number 165
                        parameters = new string[] { "FacetoCenter" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        TangentLength1 = parTangentLength;
                        TangentLength2 = parTangentLength;
                        Face1toCenter = parFacetoCenter;
                        Face2toCenter = parFacetoCenter;
                        // The radius is the face-to-center less the shared tangent; a face of 0.2
                        // with a tangent of 0.05 gives 0.15.
                        AxisEccent = (parFacetoCenter - parTangentLength) / System.Math.Tan(Math.PI / 4);
                        break;

                    case 170:  //values are case number 170
                        parameters = new string[] { "BendRadius" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        AxisEccent = parBendRadius;
                        TangentLength1 = parTangentLength1;
                        TangentLength2 = parTangentLength2;
                        // Same as 160 but with separate tangents, so the two face-to-center
                        // distances can differ.
                        Face1toCenter = parBendRadius * System.Math.Tan(Math.PI / 4) + parTangentLength1;
                        Face2toCenter = parBendRadius * System.Math.Tan(Math.PI / 4) + parTangentLength2;
                        break;

                    case 175:  //values are case number 175
                        parameters = new string[] { "BendRadius" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        AxisEccent = parBendRadius;
                        TangentLength1 = parTangentLength1;
                        Face1toCenter = parTangentLength1 + parBendRadius * System.Math.Tan(Math.PI / 4);
                        // Basis 175 has no tangent at port 2, so port 2 sits at the arc end, one
                        // radius from center.
                        TangentLength2 = 0;
                        Face2toCenter = parBendRadius * System.Math.Tan(Math.PI / 4);
                        break;

                    case 181:  //values are case number 181
                        parameters = new string[] { "Face2toCenter" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        Face1toCenter = parFace1toCenter;
                        Face2toCenter = parFace2toCenter;
                        // Basis 181 takes the radius from Face2toCenter and gives port 1 the
                        // remaining length as tangent; faces of 0.3 and 0.2 give a radius of 0.2
                        // and TangentLength1 0.1.
                        AxisEccent = parFace2toCenter / System.Math.Tan(Math.PI / 4);
                        TangentLength1 = Face1toCenter - AxisEccent;
                        TangentLength2 = 0;
                        break;

                    case 185:  //values are case number 185
                        parameters = new string[] { "Face1toCenter" };
                        UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                        Face1toCenter = parFace1toCenter;
                        TangentLength1 = parTangentLength1;
                        TangentLength2 = parTangentLength2;
                        // Basis 185 derives the radius from port 1 and builds Face2toCenter from
                        // it, without reading the Face2toCenter input. A face of 0.3 with tangents
                        // of 0.1 and 0.05 gives a radius of 0.2 and Face2toCenter 0.25.
                        AxisEccent = (parFace1toCenter - parTangentLength1) / System.Math.Tan(Math.PI / 4);
                        Face2toCenter = AxisEccent * System.Math.Tan(Math.PI / 4) + parTangentLength2;
                        break;
                }

                // Port 1 data supplies the pipe diameter for the elbow body and tangent-1
                // insulation, and the flange thickness and diameter used further down.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref PipeDiam1, ref FlangeThick1, ref FlangeDiam1, ref CptOffset1, ref Depth1, true);

                // DeltaPara is the distance from the elbow center to the end of tangent 1, where
                // the arc begins.
                DeltaPara = Face1toCenter - TangentLength1;
                Circle3d ModelCircle = Graphics3D.CreateCircle(new Position(-DeltaPara, 0, 0), new Vector(1, 0, 0), PipeDiam1 / 2);
                // The pipe section circle at that point, normal to X, is swept a quarter turn
                // about a Z-parallel axis offset AxisEccent along Y, which makes an arc of radius
                // AxisEccent.
                Revolution3d ModelRev = Graphics3D.CreateRevolution(ModelCircle, new Vector(0, 0, 1), new Position(-DeltaPara, AxisEccent, 0), Math.PI / 2, true);
                m_SimplePhysical.Outputs.Add("Elbow", ModelRev);

                // The nozzle is at least as long as the port's hub thickness, even when the tangent
                // is shorter.
                double MaxLength = System.Math.Max(TangentLength1, FlangeThick1);
                PipeNozzle oPipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-Face1toCenter, 0, 0), new Vector(-1, 0, 0), MaxLength, true, true);
                m_SimplePhysical.Outputs.Add("PNoz1", oPipeNozzle);

                // Port 2 data is read only after the port-1 nozzle is built, and it feeds the
                // port-2 nozzle and insulation.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref PipeDiam2, ref FlangeThick2, ref FlangeDiam2, ref CptOffset2, ref Depth2, true);

                MaxLength = System.Math.Max(TangentLength2, FlangeThick2);
                // Port 2 faces +Y at Face2toCenter on the Y axis.
                oPipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0, Face2toCenter, 0), new Vector(0, 1, 0), MaxLength, true, true);
                m_SimplePhysical.Outputs.Add("PNoz2", oPipeNozzle);

                // A zero hub thickness is replaced by a tiny value. This matches the 0.0001 nudge
                // used below when TangentLength2 equals FlangeThick2.
                if (UtilityFunctions.CompareDoubleEqualTo(FlangeThick1, 0))
                    FlangeThick1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(FlangeThick2, 0))
                    FlangeThick2 = 0.0001;

                DeltaPara = Face1toCenter - TangentLength1;
                double OuterDia = 0.5 * PipeDiam1 + parInsulationThickness;
                // Tangent-1 insulation runs from the back of the port-1 flange to the start of the
                // arc. Its diameter is the pipe diameter plus twice the insulation thickness.
                Projection3d InsulatedCylinder = Graphics3D.CreateCylinder(new Position(-Face1toCenter + FlangeThick1, 0, 0), new Position(-DeltaPara, 0, 0), 2 * OuterDia, true);
                m_Insulation.Outputs.Add("InsulatedTangent1", InsulatedCylinder);

                // The insulated section radius is capped at the arc radius, so the swept circle
                // never crosses its axis of revolution. For example, a 0.1 pipe with 0.025
                // insulation gives 0.075, which is cut to 0.05 when AxisEccent is 0.05.
                OuterDia = System.Math.Min(PipeDiam1 / 2 + parInsulationThickness, AxisEccent);
                Circle3d InsulatedCircle = Graphics3D.CreateCircle(new Position(-DeltaPara, 0, 0), new Vector(1, 0, 0), OuterDia);
                Revolution3d InsulatedRev = Graphics3D.CreateRevolution(InsulatedCircle, new Vector(0, 0, 1), new Position(-DeltaPara, AxisEccent, 0), Math.PI / 2, true);
                m_Insulation.Outputs.Add("InsulatedBody", InsulatedRev);

                // When the tangent equals the flange thickness, both cylinder ends below would
                // meet at Face2toCenter minus that value. The nudge gives the cylinder a length of
                // 0.0001.
                if (UtilityFunctions.CompareDoubleEqualTo(TangentLength2, FlangeThick2))
                {
                    TangentLength2 = TangentLength2 + 0.0001;
                }
                DeltaPara = Face2toCenter - TangentLength2;
                OuterDia = PipeDiam2 / 2 + parInsulationThickness;
                // The cylinder lies along the direction parAngle from +X in the XY plane; at the
                // default of pi/2, cos is 0 and sin is 1, so it runs along +Y, the line of port 2.
                InsulatedCylinder = Graphics3D.CreateCylinder(new Position((Face2toCenter - FlangeThick2) * System.Math.Cos(parAngle),
                    (Face2toCenter - FlangeThick2) * System.Math.Sin(parAngle), 0), new Position(DeltaPara * System.Math.Cos(parAngle), DeltaPara * System.Math.Sin(parAngle), 0),
                    2 * OuterDia, true);
                m_Insulation.Outputs.Add("InsulatedTangent2", InsulatedCylinder);

                // Flange insulation is added only when the port reports a flange diameter. These
                // outputs are not listed among the declared symbol outputs, which is possible
                // because the class uses VariableOutputs.
                if (UtilityFunctions.CompareDoubleGreaterThan(FlangeDiam1, 0.000001))
                {
                    // The flange diameter plus twice the thickness is passed directly as the
                    // cylinder diameter.
                    OuterDia = FlangeDiam1 + parInsulationThickness * 2;
                    // Port-1 flange insulation reaches from the port face toward the center by the
                    // flange thickness plus the insulation thickness.
                    Projection3d oInsPort = Graphics3D.CreateCylinder(new Position(-Face1toCenter, 0, 0),
                        new Position(-Face1toCenter + FlangeThick1 + parInsulationThickness, 0, 0), OuterDia, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", oInsPort);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(FlangeDiam2, 0.000001))
                {
                    OuterDia = FlangeDiam2 + parInsulationThickness * 2;
                    // Mirrors port 1 on the Y axis, running from the port-2 face back toward the
                    // center.
                    Projection3d oInsPort = Graphics3D.CreateCylinder(new Position(0, Face2toCenter, 0),
                        new Position(0, Face2toCenter - FlangeThick2 - parInsulationThickness, 0), OuterDia, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", oInsPort);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
    }
}
