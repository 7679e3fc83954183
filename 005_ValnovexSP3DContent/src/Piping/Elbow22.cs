/*
 * Builds the 3D graphics of a pipe elbow: a swept body, two pipe nozzles and insulation shapes,
 * each added by name to the physical or insulation aspect. The constructor loads the shared symbol
 * function assembly. ConstructOutputs then copies every input value into the par fields, reads the
 * part data basis from the catalog part, and sends every supported value to a single geometry
 * routine. That routine first turns the basis-specific dimensions and port data into a bend
 * radius, two straight lengths and two center-to-port distances. It then places port 1 on the
 * negative X axis and port 2 along the Angle direction in the XY plane, with the elbow center at
 * the origin. The par fields and partDataBasis are shared state, so ConstructOutputs must set them
 * before that routine runs.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    #region Class Declarations

    [SymbolVersion("1.0.0.1" )]
    [CacheOption(CacheOptionType.Mixed)]
    [VariableOutputs]
    public class Elbow22 : CustomSymbolDefinition
    {
        #region Input Declaration
        /// <summary>
        /// Input 1 is the catalog part. ConstructOutputs casts its value to PipeComponent, which
        /// supplies the part data basis, the catalog bend radius and both ports' data.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Each dimension input matters only to the part data bases whose branch reads its par
        /// copy. FacetoCenter, for example, is read by bases 1, 10, 690, 162, 699, 164, 696 and
        /// 165.
        /// </summary>
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Added to the pipe radius for the swept insulation, and to each side of the pipe or
        /// flange diameter for the straight and port insulation cylinders.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Read by bases 35, 693, 161, 698, 163 and 694. Each port's depth is added to it to give
        /// the center-to-end distance on that leg.
        /// </summary>
        [InputDouble(4, "SeattoCenter", "Seat to Center", 0.0, true)]
        public InputDouble m_SeattoCenter;

        /// <summary>
        /// Read by bases 36, 692, 176, 695, 179 and 700, always plus port 1's depth. Seat2toCenter
        /// is used the same way with port 2's depth.
        /// </summary>
        [InputDouble(5, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;

        [InputDouble(6, "Seat2toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;

        /// <summary>
        /// Read by bases 13, 181, 691, 177, 697, 180 and 701, and Face1toCenter also by base 185.
        /// Face2toCenter is its port 2 counterpart.
        /// </summary>
        [InputDouble(7, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(8, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        /// <summary>
        /// Read by bases 160 and 165 as the straight on both legs. TangentLength1 and
        /// TangentLength2 serve bases 170, 175 and 185 separately per leg.
        /// </summary>
        [InputDouble(9, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;

        [InputDouble(10, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(11, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        //22.5 degrees in radians
        [InputDouble(12, "Angle", "Angle", 0.39269908169872414, true)]
        public InputDouble m_Angle;
        #endregion

        #region Aspect Declaration
        //==========
        // Physical
        //==========

        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        public AspectDefinition m_Physical;

        //==========
        // Insulation
        //==========
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        public AspectDefinition m_Insulation;
        #endregion

        #region Private Data Members
        /// <summary>
        /// Copies of the inputs, refreshed at the start of every ConstructOutputs, so the geometry
        /// routine can read plain doubles.
        /// </summary>
        private double parFacetoCenter;
        private double parInsulationThickness;
        private double parSeattoCenter;
        private double parSeat1toCenter;
        private double parSeat2toCenter;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parTangentLength;
        private double parTangentLength1;
        private double parTangentLength2;
        /// <summary>
        /// The body's sweep angle and port 2's direction. In the geometry routine it is used only
        /// in the final HTL/VTL step and in the drawing. The intermediate radius and straight
        /// lengths use the fixed 22.5 degree angle.
        /// </summary>
        private double parAngle;
        /// <summary>
        /// Assigned from the part in ConstructOutputs and tested again inside the geometry routine
        /// to pick its branch, so it must be set before that routine is called.
        /// </summary>
        private int partDataBasis = 0;
        #endregion

        public Elbow22()
        {
            // Loads the shared function assembly before any outputs are built; when no active site
            // or plant exists, nothing is loaded.
            CommonSymbolFunctionLoader.Load();
        }
     
        /// <summary>
        /// Reads all inputs, then hands the part and its occurrence connection to the one routine
        /// that covers every supported part data basis.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Initialize parameters
                parFacetoCenter = this.m_FacetoCenter.Value;
                parInsulationThickness = this.m_InsulationThickness.Value;
                parSeattoCenter = this.m_SeattoCenter.Value;
                parSeat1toCenter = this.m_Seat1toCenter.Value;
                parSeat2toCenter = this.m_Seat2toCenter.Value;
                parFace1toCenter = this.m_Face1toCenter.Value;
                parFace2toCenter = this.m_Face2toCenter.Value;
                parTangentLength = this.m_TangentLength.Value;
                parTangentLength1 = this.m_TangentLength1.Value;
                parTangentLength2 = this.m_TangentLength2.Value;
                parAngle = this.m_Angle.Value;

                // Get the part occurrence
                PipeComponent pipecomponent = (PipeComponent)this.partFclt.Value;

                // Get the connection
                SP3DConnection occConnection = this.OccurrenceConnection;

                // The part data basis comes from the catalog part, so the same symbol class draws
                // its geometry from different dimensions depending on the part.
                this.partDataBasis = pipecomponent.PartDataBasis;

                // Every value listed in the first region goes to the same routine, which re-tests
                // partDataBasis to choose its formulas. Any other value reaches the default
                // branch, and this method adds no outputs.
                switch (this.partDataBasis)
                {
                    #region Preferred Part Data Basis Value - 1 10 13 35 36 160 161 162 163 164 165 170 175 176 177 179 180 181 185 690 691 692 693 694 695 696 697 698 699 700 701
                    case 1:
                    case 10:
                    case 13:
                    case 35:
                    case 36:
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
                    case 165:
                    case 170:
                    case 175:
                    case 176:
                    case 177:
                    case 179:
                    case 180:
                    case 181:
                    case 185:
                    case 690:
                    case 691:
                    case 692:
                    case 693:
                    case 694:
                    case 695:
                    case 696:
                    case 697:
                    case 698:
                    case 699:
                    case 700:
                    case 701:
                        // Only the part and connection are passed. The basis and all dimensions
                        // travel through the fields set above.
                        RunPDB1_10_13_35_36_160_161_162_163_164_165_170_175_176_177_179_180_181_185_690_691_692_693_694_695_696_697_698_699_700_701(pipecomponent, occConnection);
                        break;
                    #endregion

                    #region Default
                    default:
                        //Symbol is not designed to be used with this ppdb
                        UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                        // The offending basis value is passed to
                        // UtilityFunctions.RaisePDBNotImplementedError.
                        break;
                    #endregion
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region PartDataBasis = 1 And 10 And 13 And 35 And 36 And 160 And 161 And 162 And 163 And 164 And 165 And 170 And 175 And 176 And 177 And 179 And 180 And 181 And 185 And 690 And 691 And 692 And 693 And 694 And 695 And 696 And 697 And 698 And 699 And 700 And 701
        /// <summary>
        /// Derives the bend radius (osalTMP), the straight on the port 1 leg (osalTangentLength1),
        /// the straight on the port 2 leg (osalShift) and the center-to-port distances (osalHTL,
        /// osalVTL). It then draws the body, nozzles and insulation from them. Each basis value it
        /// can be called with matches exactly one branch of the if chain.
        /// </summary>
        private void RunPDB1_10_13_35_36_160_161_162_163_164_165_170_175_176_177_179_180_181_185_690_691_692_693_694_695_696_697_698_699_700_701(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Get the Port data
                double pipeDiameter, flangeThickness1, flangeDiameter1, sptOffset1, depth1;
                double pipeDiameter2, flangeThickness2, flangeDiameter2, sptOffset2, depth2;
                // The body and port 1 use port 1's pipe diameter; port 2's straight and insulation
                // use port 2's.
                pipeDiameter = flangeThickness1 = flangeDiameter1 = sptOffset1 = depth1 = 0.0;
                // A ref argument must be definitely assigned in C#, so all ten port values start
                // at zero before the two GetPipingPortData calls fill them.
                pipeDiameter2 = flangeThickness2 = flangeDiameter2 = sptOffset2 = depth2 = 0.0;

                // Fills port 1's values. Later code adds depth to seat dimensions, uses flange
                // thickness as the lower bound for straights and nozzles, and sizes port
                // insulation from the flange diameter.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness1, ref flangeDiameter1, ref sptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref sptOffset2, ref depth2, true);

                // 22.5 degrees in radians
                double angle = Math.PI / 8;
                // Every branch below assigns all five of these values, and the drawing code after
                // the chain reads each one.
                double osalShift, osalTangentLength1;
                double osalHTL, osalVTL, osalTMP;
                osalShift = osalTangentLength1 = osalHTL = osalVTL = osalTMP = 0.0;

                // Both legs share FacetoCenter. Each flange gives a candidate radius, (face -
                // flange)/tan(11.25°), and the smaller one is kept so neither straight is shorter
                // than its flange. Example: face 0.1, flanges 0.02 and 0.03, tan ≈ 0.1989 gives
                // radii 0.402 and 0.352. The 0.352 radius leaves 0.03 straight on both legs.
                if (partDataBasis == 1 || partDataBasis == 10 || partDataBasis == 690)
                {
                    osalHTL = parFacetoCenter;
                    osalVTL = parFacetoCenter;
                    double bendRadius1 = (parFacetoCenter - flangeThickness1) / Math.Tan(angle / 2);
                    double bendRadius2 = (parFacetoCenter - flangeThickness2) / Math.Tan(angle / 2);

                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(bendRadius1, bendRadius2))
                        osalTMP = bendRadius1;
                    else
                        osalTMP = bendRadius2;

                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    // Rebuilding the distances with the Angle input keeps each arc tangent point
                    // R·tan(Angle/2) from the center. With Angle at 22.5°, the example gives HTL
                    // and VTL back as 0.1.
                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 13 || partDataBasis == 181 || partDataBasis == 691)
                {
                    // The named input goes to the zero check before the face dimensions are used.
                    UtilityFunctions.CheckParameterForZeroValues(this, "Face2toCenter");

                    bool hLgreater;
                    // The shorter face sets the radius, making its own straight equal to its
                    // flange thickness. The other leg keeps what remains. Example: Face1 0.08,
                    // Face2 0.12, flange1 0.02 give R ≈ 0.302, TL1 0.02 and shift 0.06. Equal
                    // faces take the first branch.
                    hLgreater = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, parFace2toCenter);
                    if (hLgreater == false)
                    {
                        osalTMP = (parFace1toCenter - flangeThickness1) / Math.Tan(angle / 2);
                        osalTangentLength1 = flangeThickness1;
                        osalShift = parFace2toCenter - osalTMP * Math.Tan(angle / 2);
                    }
                    else
                    {
                        osalTMP = (parFace2toCenter - flangeThickness2) / Math.Tan(angle / 2);
                        osalShift = flangeThickness2;
                        osalTangentLength1 = parFace1toCenter - osalTMP * Math.Tan(angle / 2);
                    }

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 35 || partDataBasis == 693)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                    // Seat dimensions become center-to-end distances by adding each port's depth.
                    // The shorter-leg rule of bases 13, 181 and 691 then follows.
                    osalHTL = parSeattoCenter + depth1;
                    osalVTL = parSeattoCenter + depth2;

                    bool hLgreater;
                    hLgreater = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(osalHTL, osalVTL);

                    if (hLgreater == false)
                    {
                        osalTMP = (osalHTL - flangeThickness1) / Math.Tan(angle / 2);
                        osalTangentLength1 = flangeThickness1;
                        osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);
                    }
                    else
                    {
                        osalTMP = (osalVTL - flangeThickness2) / Math.Tan(angle / 2);
                        osalShift = flangeThickness2;
                        osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    }

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 36 || partDataBasis == 692)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "Seat2toCenter");
                    // Same as bases 35 and 693, except that each leg has its own seat dimension.
                    osalHTL = parSeat1toCenter + depth1;
                    osalVTL = parSeat2toCenter + depth2;

                    bool hLgreater;
                    hLgreater = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(osalHTL, osalVTL);
                    if (hLgreater == false)
                    {
                        osalTMP = (osalHTL - flangeThickness1) / Math.Tan(angle / 2);
                        osalTangentLength1 = flangeThickness1;
                        osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);
                    }
                    else
                    {
                        osalTMP = (osalVTL - flangeThickness2) / Math.Tan(angle / 2);
                        osalShift = flangeThickness2;
                        osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    }

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 160)
                {
                    // The radius is the catalog part's BendRadius, and both legs get TangentLength
                    // as their straight, so HTL always equals VTL here.
                    osalTMP = pipeComponent.BendRadius;
                    osalTangentLength1 = parTangentLength;
                    osalShift = parTangentLength;
                    osalHTL = osalVTL = osalTMP * Math.Tan(this.parAngle / 2) + osalTangentLength1;
                }
                else if (partDataBasis == 161 || partDataBasis == 698)
                {
                    parTangentLength = 0;
                    UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                    // The catalog radius is fixed, so each straight is whatever remains of the
                    // seat-plus-depth distance after R·tan(11.25°). If that product is larger than
                    // the distance, the straight goes negative. The nozzle then falls back to
                    // flange thickness, and no tangent insulation is drawn.
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parSeattoCenter + depth1;
                    osalVTL = parSeattoCenter + depth2;

                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 162 || partDataBasis == 699)
                {
                    // Bases 162, 699, 164 and 696 share this formula. Only this pair passes
                    // FacetoCenter to the zero check first.
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parFacetoCenter;
                    osalVTL = parFacetoCenter;
                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 163 || partDataBasis == 694)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parSeattoCenter + depth1;
                    osalVTL = parSeattoCenter + depth2;

                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 164 || partDataBasis == 696)
                {
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parFacetoCenter;
                    osalVTL = parFacetoCenter;
                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 165)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                    osalTangentLength1 = parTangentLength;
                    osalShift = parTangentLength;

                    // The radius is derived rather than read from the catalog. Example: face 0.15
                    // and tangent 0.05 give R = 0.1/0.1989 ≈ 0.503, and at 22.5° HTL = VTL = 0.15.
                    osalTMP = (parFacetoCenter - parTangentLength) / Math.Tan(angle / 2);
                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 170)
                {
                    // The catalog radius is used with an independent straight on each leg, so HTL
                    // and VTL differ whenever TangentLength1 and TangentLength2 differ.
                    osalTMP = pipeComponent.BendRadius;
                    osalTangentLength1 = parTangentLength1;
                    osalShift = parTangentLength2;
                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + parTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + parTangentLength2;
                }
                else if (partDataBasis == 175)
                {
                    osalTMP = pipeComponent.BendRadius;
                    osalTangentLength1 = parTangentLength1;
                    // Port 2's straight is exactly its flange thickness, so that leg's nozzle
                    // length equals the flange thickness and no port 2 tangent insulation is
                    // drawn.
                    osalShift = flangeThickness2;
                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 176 || partDataBasis == 695)
                {
                    // The same formulas as bases 179 and 700: the catalog radius plus separate
                    // seat-plus-depth distances per leg.
                    UtilityFunctions.CheckParameterForZeroValues(this, "Seat2toCenter");
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parSeat1toCenter + depth1;
                    osalVTL = parSeat2toCenter + depth2;

                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 177 || partDataBasis == 697)
                {
                    // The same formulas as bases 180 and 701: the catalog radius with
                    // Face1toCenter and Face2toCenter as the leg distances.
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parFace1toCenter;
                    osalVTL = parFace2toCenter;
                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 179 || partDataBasis == 700)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "Seat2toCenter");
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parSeat1toCenter + depth1;
                    osalVTL = parSeat2toCenter + depth2;

                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 180 || partDataBasis == 701)
                {
                    osalTMP = pipeComponent.BendRadius;
                    osalHTL = parFace1toCenter;
                    osalVTL = parFace2toCenter;
                    osalTangentLength1 = osalHTL - osalTMP * Math.Tan(angle / 2);
                    osalShift = osalVTL - osalTMP * Math.Tan(angle / 2);

                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }
                else if (partDataBasis == 185)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter");
                    osalTangentLength1 = parTangentLength1;
                    osalShift = parTangentLength2;

                    // The radius comes from port 1's dimensions alone. Port 2 then takes
                    // TangentLength2 as its straight, so Face2toCenter is not read by this basis.
                    osalTMP = (parFace1toCenter - parTangentLength1) / Math.Tan(angle / 2);
                    osalHTL = osalTMP * Math.Tan(parAngle / 2) + osalTangentLength1;
                    osalVTL = osalTMP * Math.Tan(parAngle / 2) + osalShift;
                }

                // Position of the arc center
                Position arcCenter = new Position(-osalHTL + osalTangentLength1, osalTMP, 0);

                // Create the curve and body
                Vector normalVector = new Vector(0, 0, 1);
                // The pipe cross-section lies in the plane x = -HTL + TL1, where the port 1
                // straight ends, and is centred on the X axis. It is revolved through Angle about
                // a Z-parallel axis through the arc center, R above that point.
                Circle3d curve = Graphics3D.CreateCircle(new Position(-osalHTL + osalTangentLength1, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2);
                Revolution3d revolution = Graphics3D.CreateRevolution(curve, normalVector, arcCenter, parAngle, true);

                // The name matches the "Body" output declared on m_Physical.
                this.m_Physical.Outputs.Add("Body", revolution);

                // The nozzle is the longer of the port 1 straight and the flange thickness.
                // Example: a straight of 0.01 with a flange of 0.02 gives a 0.02 nozzle.
                double nozzleLength = UtilityFunctions.CompareDoubleLessThan(osalTangentLength1, flangeThickness1) ? flangeThickness1 : osalTangentLength1;

                // Create the ports
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-osalHTL, 0, 0), new Vector(-1, 0, 0), nozzleLength, true, true);

                this.m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Port 2 sits VTL from the origin along the Angle direction and faces outward
                // along it. For Angle 22.5° and VTL 0.1, it is at about (0.0924, 0.0383, 0).
                Position end2 = new Position(osalVTL * Math.Cos(parAngle), osalVTL * Math.Sin(parAngle), 0);
                Vector port2Vector = new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0);

                // The same longer-of rule as port 1, using port 2's straight and flange thickness.
                nozzleLength = UtilityFunctions.CompareDoubleLessThan(osalShift, flangeThickness2) ? flangeThickness2 : osalShift;

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, end2, port2Vector, nozzleLength, true, true);

                this.m_Physical.Outputs.Add("PNoz2", nozzle2);

                // Create the insulation
                double insulationRadius = pipeDiameter / 2 + parInsulationThickness;

                // Case 1: The insulation radius does not exceed the bend radius
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(insulationRadius, osalTMP))
                {
                    // Create the curve and body
                    Circle3d circle1 = Graphics3D.CreateCircle(new Position(-osalHTL + osalTangentLength1, 0, 0), new Vector(1, 0, 0), insulationRadius);
                    // The same sweep as the body with the insulation radius. This branch is taken
                    // only while that radius stays within R, so the profile stays on one side of
                    // the revolve axis.
                    Revolution3d insulatedBody = Graphics3D.CreateRevolution(circle1, normalVector, arcCenter, parAngle, true);

                    this.m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);
                }
                // Case 2: The insulation radius exceeds the bend radius
                else
                {
                    // A larger insulation circle would cross the revolve axis, so the profile is
                    // cut along the line y = R. The value shift is the height where the circle
                    // meets that line. Example: insulation radius 0.05 and R 0.03 give shift 0.04.
                    double shift = Math.Sqrt(insulationRadius * insulationRadius - osalTMP * osalTMP);

                    // A closed outline that starts and ends on the axis line, runs through both
                    // cut points, and goes around the far side at about the insulation radius. The
                    // interior points are approximations, not exact points on the circle.
                    Collection<Position> positionsOnArc = new Collection<Position>();
                    // Begin position
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP, 0));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP, shift));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP / 2, insulationRadius));

                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, 0, insulationRadius));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, -insulationRadius / 2, insulationRadius));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, -insulationRadius, insulationRadius / 2));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, -insulationRadius, 0));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, -insulationRadius, -insulationRadius / 2));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, -insulationRadius / 2, -insulationRadius));

                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, 0, -insulationRadius));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP / 2, -insulationRadius));
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP, -shift));
                    // End position
                    positionsOnArc.Add(new Position(-osalHTL + osalTangentLength1, osalTMP, 0));
                    
                    // The B-spline built from the 13 positions is revolved exactly like the body,
                    // about the same axis and through the same angle.
                    BSplineCurve3d curve1 = Graphics3D.CreateBSplineCurve(5, positionsOnArc);
                    Revolution3d insulatedBody = Graphics3D.CreateRevolution(curve1, normalVector, arcCenter, parAngle, true);

                    this.m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);
                }

                // Both positions are reused for every cylinder below, and each use sets both ends
                // again first.
                Position begin = new Position();
                Position end = new Position();

                // Tangent insulation is drawn only when the port 1 straight is longer than the
                // flange. It runs from the port face to the arc start; otherwise the port cylinder
                // covers that length.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(osalTangentLength1, flangeThickness1) == false)
                {
                    begin.Set(-osalHTL, 0, 0);
                    end.Set(-osalHTL + osalTangentLength1, 0, 0);

                    // The diameter is port 1's pipe diameter plus the insulation thickness on both
                    // sides.
                    Projection3d insulatedTangent1 = Graphics3D.CreateCylinder(begin, end, pipeDiameter + parInsulationThickness * 2, true);
                    this.m_Insulation.Outputs.Add("InsulatedTangent1", insulatedTangent1);
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(osalShift, flangeThickness2) == false)
                {
                    // Insulation Tangent 2
                    begin.Set(osalVTL * Math.Cos(parAngle), osalVTL * Math.Sin(parAngle), 0);
                    // Runs from port 2's face back toward the origin by the port 2 straight along
                    // the Angle direction, sized from port 2's pipe diameter.
                    end.Set((osalVTL - osalShift) * Math.Cos(parAngle), (osalVTL - osalShift) * Math.Sin(parAngle), 0);

                    Projection3d insulatedTangent2 = Graphics3D.CreateCylinder(begin, end, pipeDiameter2 + parInsulationThickness * 2, true);

                    this.m_Insulation.Outputs.Add("InsulatedTangent2", insulatedTangent2);
                }

                begin.Set(-osalHTL, 0, 0);
                // Port insulation reaches one flange thickness plus one insulation thickness
                // inward from the port face.
                end.Set(-osalHTL + flangeThickness1 + parInsulationThickness, 0, 0);

                // Covers whichever is wider, the flange or the pipe. Example: flange 0.15, pipe
                // 0.1 and thickness 0.025 give 0.2.
                double diameter = Math.Max(flangeDiameter1, pipeDiameter) + parInsulationThickness * 2;

                // With no flange, the end is pulled back to 0.0001 from the face, so the cylinder
                // becomes a thin disc instead of running one insulation thickness long.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0))
                    end.Set(-osalHTL + 0.0001, 0, 0);

                Projection3d insulatedPort1 = Graphics3D.CreateCylinder(begin, end, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);

                begin.Set(osalVTL * Math.Cos(parAngle), osalVTL * Math.Sin(parAngle), 0);
                // Mirrors port 1, measured back from port 2's face along the Angle direction.
                end.Set((osalVTL - flangeThickness2 - parInsulationThickness) * Math.Cos(parAngle), (osalVTL - flangeThickness2 - parInsulationThickness) * Math.Sin(parAngle), 0);

                diameter = Math.Max(flangeDiameter2, pipeDiameter2) + parInsulationThickness * 2;

                // The same zero-flange rule as port 1, applied along the Angle direction.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                    end.Set((osalVTL - 0.0001) * Math.Cos(parAngle), (osalVTL - 0.0001) * Math.Sin(parAngle), 0);

                Projection3d insulatedPort2 = Graphics3D.CreateCylinder(begin, end, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
    #endregion

}
