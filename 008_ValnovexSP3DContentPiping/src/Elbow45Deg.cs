/*
 * Builds the 3D graphics of a 45-degree pipe elbow: a physical aspect with bend body, straight
 * pieces and two pipe nozzles, and an insulation aspect wrapping the same shapes. ConstructOutputs
 * copies every input into a par field, reads the part's data basis and hands off to one of seven
 * Run methods, each serving one or more bases. Each Run method reads port 1 and port 2 data,
 * derives center-to-port distances, tangent lengths and a bend radius, then adds named outputs.
 * They read the par fields and partDataBasis, so they work only after ConstructOutputs has set
 * them. Shapes lie in the XY plane, one port on the -X axis and the other on a leg angled from +X.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    [SymbolVersion("1.0.0.0")]
    [VariableOutputs]
	[CacheOption(CacheOptionType.NonCached)]
	public class Elbow45Deg : CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the inputs below, overwritten from the m_ fields at the start of every
        /// ConstructOutputs call; the Run methods read these rather than the inputs. parB is the
        /// one a Run method may overwrite (basis 3196 fills it when zero), and because
        /// ConstructOutputs reloads it first, that value lasts only for the current call.
        /// </summary>
        double parFacetoCenter;
        double parInsulationThickness;
        double parElbowRadius;
        double parSeattoCenter;
        double parSeat1toCenter;
        double parSeat2toCenter;
        double parFace1toCenter;
        double parFace2toCenter;
        double parTangentLength;
        double parTangentLength1;
        double parTangentLength2;
        double parAngle;
        double parLength;
        double parBodyOutsideDiameter;
        double parMassPerLength;
        double parA;
        double parB;
        double parLenExclusiveSpigot;
        double parSpigotLength;
        /// <summary>
        /// Data basis of the current part, set in ConstructOutputs before dispatch. The shared
        /// method for bases 1 to 2089 and RunPDB2109_2110_2111_2112 switch on it again internally,
        /// so it must still hold the value that chose them.
        /// </summary>
        int partDataBasis = 0;

        #region "Input_Definition"

        /// <summary>
        /// Catalog part input at index 1; ConstructOutputs casts its Value to PipeComponent, so a
        /// part of any other type fails before any geometry is built.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Each input gives its index, name, description and default. Zero defaults matter:
        /// CheckParameterForZeroValues is called on the dimensions each basis needs, and several
        /// methods treat a value not above 0.000001 as absent and fall back, for example
        /// Face2toCenter falling back to Face1toCenter.
        /// </summary>
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Insulated diameters are formed as the base diameter plus twice this value; a 0.2 pipe
        /// with the default 0.025 gives a 0.25 insulated cylinder.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Meaning varies by basis: used as the bend radius directly by bases such as 55, 161 or
        /// 176 and by 2109; increased by half the port 1 pipe diameter in 2110, and in 2111, 2112
        /// and 2141 when above 0.000001; reduced by half the port 2 diameter in 2296.
        /// </summary>
        [InputDouble(4, "ElbowRadius", "Elbow Radius", 0.0, true)]
        public InputDouble m_ElbowRadius;

        [InputDouble(5, "SeattoCenter", "Seat to Center", 0.0, true)]
        public InputDouble m_SeattoCenter;

        [InputDouble(6, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;

        [InputDouble(7, "Seat2toCenter", "Seat 2 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;

        [InputDouble(8, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(9, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;
        
        [InputDouble(10, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;

        /// <summary>
        /// Basis 182 uses this as the straight run at port 1 and adds it to Face2toCenter to get
        /// the port 1 distance.
        /// </summary>
        [InputDouble(11, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(12, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;
        
        /// <summary>
        /// Default equals π/4. Four of the seven Run methods sweep the bend through this angle and
        /// point port 2 along (cos Angle, sin Angle), while their distance formulas use a fixed
        /// π/4; RunPDB2296, RunPDB3196 and RunPDB3306 use π/4 throughout.
        /// </summary>
        [InputDouble(13, "Angle", "Trim Angle", 0.7853981633974483, true)]
        public InputDouble m_Angle;

        /// <summary>
        /// Read only by bases 2109 and 2110, where it sets how much straight length remains after
        /// the bend and splits it between the ports.
        /// </summary>
        [InputDouble(14, "Length", "Elbow Length", 0.0, true)]
        public InputDouble m_Length;

        /// <summary>
        /// Used by 2109, 2110, 2111 and 2113 as the body diameter when above 0.000001; otherwise
        /// those bases use 1.2 times the port 1 pipe diameter.
        /// </summary>
        [InputDouble(15, "BodyOutsideDiameter", "Body outside Dia", 0.0, true)]
        public InputDouble m_BodyOutsideDiameter;

        [InputDouble(16, "MassPerLength", "Mass per unit length", 1.0, true)]
        public InputDouble m_MassPerLength;

        /// <summary>
        /// A and B serve basis 3196: A is the length of the straight body run and of the projected
        /// angled leg, B a limiting length from which the port 2 distance z is derived; a zero B is
        /// replaced by a computed value.
        /// </summary>
        [InputDouble(17, "A", "A", 1.0, true)]
        public InputDouble m_A;

        [InputDouble(18, "B", "B", 0.0, true)]
        public InputDouble m_B;

        /// <summary>
        /// LenExclusiveSpigot plus SpigotLength give the port 1 leg length in basis 3306; when
        /// their sum is zero, Seat1toCenter is used instead.
        /// </summary>
        [InputDouble(19, "LenExclusiveSpigot", "length exclusive of Spigot", 0.0, true)]
        public InputDouble m_LenExclusiveSpigot;

        [InputDouble(20, "SpigotLength", "Spigot Length", 0.0, true)]
		public InputDouble m_SpigotLength;
        #endregion


        #region "Output_Definition"
        //Defining Symbol outputs

        // The graphic aspect for the symbol Geometry
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        // The insulation aspect for the symbol Geometry
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]        
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        #endregion

        //--------------------------------------
        #region Constructor
        //--------------------------------------
		
		public Elbow45Deg()
		{
			// Runs at construction, ahead of any ConstructOutputs call on this instance.
			CommonSymbolFunctionLoader.Load();
		}
		
		#endregion

        #region "Definition"
        /// <summary>
        /// Copies inputs into fields, resolves the part and its data basis, then calls exactly one
        /// Run method for a listed basis or raises the not-implemented error for any other.
        /// Everything after the input copy depends on partFclt holding a PipeComponent.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
				//Read the value for each parameter
				{
				// These copies must come first: the Run methods read only the fields, so skipping
				// one would leave the value from an earlier call in place.
				parFacetoCenter = m_FacetoCenter.Value;
				parInsulationThickness = m_InsulationThickness.Value;
				parElbowRadius = m_ElbowRadius.Value;
				parSeattoCenter = m_SeattoCenter.Value;
				parSeat1toCenter = m_Seat1toCenter.Value;
				parSeat2toCenter = m_Seat2toCenter.Value;
				parFace1toCenter = m_Face1toCenter.Value;
				parFace2toCenter = m_Face2toCenter.Value;
				parTangentLength = m_TangentLength.Value;
				parTangentLength1 = m_TangentLength1.Value;
				parTangentLength2 = m_TangentLength2.Value;
				parAngle = m_Angle.Value;
				parLength = m_Length.Value;
				parBodyOutsideDiameter = m_BodyOutsideDiameter.Value;
				parMassPerLength = m_MassPerLength.Value;
				parA = m_A.Value;
				parB = m_B.Value;
				parLenExclusiveSpigot = m_LenExclusiveSpigot.Value;
                parSpigotLength = m_SpigotLength.Value;
				}
                // The same pipeComponent and connection are passed on to the chosen Run method for
                // port data and nozzle creation.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;
                // Stored in the field, not a local, because the first two Run methods switch on it
                // again to pick their formulas.
                partDataBasis = pipeComponent.PartDataBasis;

				// The first group shares one method whose two internal switches cover every listed
				// case, including 675 and 677 which its name omits; each later group has its own
				// method.
				switch (partDataBasis)
                {
                    case 1: // Face to Center
                    case 10: // End to End
                    case 13: //Perpendicular Length
                    case 35: // Center to Face-TFS
                    case 36: // Center to Face-FST
                    case 55: // Working Point
					case 161: // Center to End - Spigot End on End1
                    case 162: // Center to End - Spigot End on End2
					case 163: // Face to End - Spigot End on End2
					case 164: // Perpendicular Length - Expansion Elbow
					case 176: // Seat 1 to Seat 2
                    case 177: // Face 1 to Face 2
                    case 179: // Seat 1 to Seat 2 - Spigot End on End2
                    case 180: // Face 1 to Face 2 - Spigot End on End2
					case 182: // Face 2 to Intersection.
					case 668: // Face 2 To Face 1 with 6LD Body - Spigot Ends - Dimension of face 2 to center
					case 669: // Face 2 To Face 1 with 6LD Body - Spigot Ends - Dimension of face 1 to center
					case 670: // Center To End - Square Body - Spigot Ends - Dimension of end 1 center to Lay Line
					case 671: // Center To End - Square Body - Spigot Ends - Dimension of end 2 center to Lay Line
					case 672: // Face To End(BF) - 6LD Body - Spigot Ends - Dimension of end(FF BF) 2 center to face
					case 673: // Seat to Seat with Square Body - Spigot Ends
					case 674: // Face 2 To Face 1 with Square Body - Spigot Ends
					case 675: // Face 1 To Face 2 with Square Body - Spigot Ends
					case 676: // Center to End with 6LD Body and both the Ends as Flange or Roll
					case 677: // Seat 2 to Seat 1 with 6LD Body - Spigot Ends - Dimension of seat 2 center to seat1
					case 678: // Face 2 to Face 1 with 6LD Body - Spigot Ends - Dimension of face 1 center to face2
					case 679: // Face 1 to Face 2 with 6LD Body - Spigot Ends - Dimension of face 2 center to face1
					case 2089: // Fixed Radius
						RunPDB1_10_13_35_36_55_161_162_163_164_176_177_179_180_182_668_669_670_671_672_673_674_676_678_679_2089(pipeComponent, connection);
						break;
					// Long-tangent and spigot bases with a separate body diameter; the method
					// tells 2109 and 2110 apart from 2111 and 2112 internally.
					case 2109: // LD,Long Tangents with Almost Square Body with Spigot ends
					case 2110: // LD,Long Tangents with 6LD Body with Spigot ends          
					case 2111: // Face 1 To Face 2 with End as Spigot
					case 2112: // Face 2 to Face 1 (Space across bends given by face 2 to center) with End Spigot
						RunPDB2109_2110_2111_2112(pipeComponent, connection);
						break;
					case 2113: // Face to Face with 6LD body and Spigot Ends
						RunPDB2113(pipeComponent, connection);
						break;
					case 2141: // Square Body - Both Ends - Bevel Weld - With Tangents
						RunPDB2141(pipeComponent, connection);
						break;
					case 2296: // Seat 1 to Seat 2- with 6LD Body, Spigot Ends
						RunPDB2296(pipeComponent, connection);
						break;
					case 3196: // Face to Intersection- with 6LD Body, Spigot Ends, pipeLength +Length exclusive of spigot= Face to Intstn
						RunPDB3196(pipeComponent, connection);
						break;
					case 3306: // Square Body, Socket Weld End, Bevel Weld End.
						RunPDB3306(pipeComponent, connection);
						break;
					default:
	                    // Any basis not listed reaches RaisePDBNotImplementedError with this
	                    // symbol and the basis number.
	                    UtilityFunctions.RaisePDBNotImplementedError(this,partDataBasis);
						break;
				}					
            }
            catch (Exception e)
            {
                // Rethrows to the caller any failure from the input reads, the cast or the Run
                // method.
                throw e;
            }
        }

        /// <summary>
        /// Get Wall thck for nozzle creation by passing the port index .
        /// </summary>
        /// <param name="index">Index of which port index port wall thickness needed.</param>
        /// <param name="pipeComponent">Pipe Compoenent.</param>
        /// <returns>wall thickness.</returns>
        private double RetrievePipeWallThick(int index, PipeComponent pipeComponent)
        {
            // Walks the part's port definitions and takes WallThicknessOrGrooveSetback from the
            // first whose PortIndex equals index; if none matches the result stays 0.0, which
            // gives the nozzle cones in 2112 and 2141 equal end radii.
            PipePortDef aPortDefinition = null;
            double wallThick = 0.0;
            foreach (PipePortDef currentPortDefinition in pipeComponent.PortDefinitions)
            {
                if (currentPortDefinition.PortIndex == index)
                {
                    aPortDefinition = currentPortDefinition;
                    wallThick = aPortDefinition.WallThicknessOrGrooveSetback;
                    break;
                }
            }
            return wallThick;
        }
        #endregion

        #region "Method definitions"
        /// <summary>
        /// Symbol definition for the below partdatabasis.
        /// 1 Face to Center
        /// 10 End to End
        /// 13 Perpendicular Length
        /// 35 Center to Face-TFS
        /// 36 Center to Face-FST
        /// 55 Working Point
        /// 161 Center to End - Spigot End on End1
        /// 162 Center to End - Spigot End on End2
        /// 163 Face to End - Spigot End on End2
        /// 164 Perpendicular Length - Expansion Elbow-TFS
        /// 176 Seat1 to Seat2
        /// 177 Face1 to Face2
        /// 179 Seat 1 to Seat 2 - Spigot End on End2
        /// 180 Face 1 to Face 2 - Spigot End on End2
        /// 182 Face 2 to Intersection
        /// 668 Face 2 To Face 1 with 6LD Body - Spigot Ends - Dimension of face 2 to center
        /// 669 Face 2 To Face 1 with 6LD Body - Spigot Ends - Dimension of face 1 to center
        /// 670 Center To End - Square Body - Spigot Ends - Dimension of end 1 center to Lay Line
        /// 671 Center To End - Square Body - Spigot Ends - Dimension of end 2 center to Lay Line
        /// 672 Face To End(BF) - 6LD Body - Spigot Ends - Dimension of end(FF BF) 2 center to face
        /// 673 Seat to Seat with Square Body - Spigot Ends
        /// 674 Face 2 To Face 1 with Square Body - Spigot Ends
        /// 675 Face 1 To Face 2 with Square Body - Spigot Ends
        /// 676 Center to End with 6LD Body and both the Ends as Flange or Roll
        /// 677 Seat 2 to Seat 1 with 6LD Body - Spigot Ends - Dimension of seat 2 center to seat1
        /// 678 Face 2 to Face 1 with 6LD Body - Spigot Ends - Dimension of face 1 center to face2
        /// 679 Face 1 to Face 2 with 6LD Body - Spigot Ends - Dimension of face 2 center to face1
        /// 2089 Fixed Radius
        /// </summary>
        private void RunPDB1_10_13_35_36_55_161_162_163_164_176_177_179_180_182_668_669_670_671_672_673_674_676_678_679_2089(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port data for each end, filled by GetPipingPortData; suffix 1 or 2 is the port
            // index.
            double pipeDiam1 = 0, pipeDiam2 = 0, flangeThick1 = 0, cptOffset1 = 0, flangeDiam1 = 0, flangeDiam2 = 0, depth1 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
            try
            {
                #region "Declaration"
                //'declare local variables here
                double D1 = 0, D2 = 0, T1 = 0, T2 = 0, Temp = 0;
                double dLength1 = 0.0;
                double dLength2 = 0.0;
                bool isMaxRadius = false;
                // Fixed 45 degrees used by the first switch to turn distances into a bend radius;
                // the build switch later uses parAngle, so with a non-default Angle the rebuilt
                // port distances move away from the inputs.
                double dangle = System.Math.PI / 4.0;
                // Each call fills, through ref, the pipe diameter, flange thickness, flange
                // diameter, cptOffset and depth of the given port; both ports are read before any
                // basis formula runs.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                #endregion

                // Computes per basis D1 and D2 (center to each port), T1 and T2 (straight length
                // at each end) and Temp (bend radius). In most branches they satisfy D =
                // Temp·tan(22.5°) + T, which the build switch relies on when it recomputes D from
                // Temp and T.
                switch (partDataBasis)
                {
                    #region Face to Center
                    case 1:
                    case 10:
                    case 668:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        D1 = parFacetoCenter;
                        D2 = parFacetoCenter;
                        // Bend radius that would leave each end a tangent equal to its flange
                        // thickness. Example: FacetoCenter 0.3 and flangeThick1 0.02 give 0.28 /
                        // 0.41421 ≈ 0.676.
                        dLength1 = (parFacetoCenter - flangeThick1) / System.Math.Tan(dangle / 2.0);
                        dLength2 = (parFacetoCenter - flangeThick2) / System.Math.Tan(dangle / 2.0);
                        // The smaller candidate radius is kept so neither end's tangent falls
                        // below its flange thickness; the other end gets the surplus as tangent.
                        // With equal flanges both candidates match and T1 = T2 = 0.02 in the
                        // example.
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dLength1, dLength2))
                        {
                            Temp = dLength1;
                        }
                        else
                        {
                            Temp = dLength2;
                        }
                        // Recalculate the tangents
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        // When the radius is no more than half the port 1 pipe diameter the bend
                        // is rebuilt with no tangents: Temp becomes FacetoCenter / tan(Angle/2)
                        // and isMaxRadius makes the build step zero both tangents. Example:
                        // FacetoCenter 0.05, flange 0.02, pipe 0.2: 0.03 / 0.41421 ≈ 0.072 ≤ 0.1,
                        // so Temp = 0.05 / 0.41421 ≈ 0.121 at the default Angle.
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Temp, pipeDiam1 / 2.0))
                        {
                            Temp = parFacetoCenter / System.Math.Tan(parAngle / 2.0);
                            isMaxRadius = true;
                        }
                        break;
                    #endregion

                    #region Face 1 to Face 2
                    case 13:
                    case 669:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                        D1 = parFace1toCenter;
                        D2 = parFace2toCenter;
                        // The shorter side sets the radius with a tangent equal to its flange
                        // thickness and the longer side takes the difference; equal sides take the
                        // first branch. Example: D1 0.25, D2 0.35, flangeThick1 0.02: Temp = 0.23
                        // / 0.41421 ≈ 0.555, T1 = 0.02, T2 = 0.35 − 0.23 = 0.12.
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(D1, D2))
                        {
                            Temp = (D1 - flangeThick1) / System.Math.Tan(dangle / 2.0);
                            T1 = flangeThick1;
                            T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        else
                        {
                            Temp = (D2 - flangeThick2) / System.Math.Tan(dangle / 2.0);
                            T2 = flangeThick2;
                            T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        break;
                    #endregion

                    #region Seat to Center
                    case 35:
                    case 670:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                        // Seat dimensions are shifted by each port's depth minus cptOffset before
                        // use, so D1 and D2 can differ even with a single SeattoCenter input; the
                        // rest follows the shorter-side rule above.
                        D1 = parSeattoCenter - cptOffset1 + depth1;
                        D2 = parSeattoCenter - cptOffset2 + depth2;
                        Temp = (D1 - flangeThick1) / System.Math.Tan(dangle / 2.0);
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(D1, D2))
                        {
                            Temp = (D1 - flangeThick1) / System.Math.Tan(dangle / 2.0);
                            T1 = flangeThick1;
                            T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        else
                        {
                            Temp = (D2 - flangeThick2) / System.Math.Tan(dangle / 2.0);
                            T2 = flangeThick2;
                            T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        break;
                    #endregion

                    #region Seat 1 to Seat 2
                    case 36:
                    case 671:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter");
                        // Same shorter-side rule, with a separate seat input for each end.
                        D1 = parSeat1toCenter - cptOffset1 + depth1;
                        D2 = parSeat2toCenter - cptOffset2 + depth2;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(D1, D2))
                        {
                            Temp = (D1 - flangeThick1) / System.Math.Tan(dangle / 2.0);
                            T1 = flangeThick1;
                            T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        else
                        {
                            Temp = (D2 - flangeThick2) / System.Math.Tan(dangle / 2.0);
                            T2 = flangeThick2;
                            T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        }
                        break;
                    #endregion

                    #region Working Point
                    case 55:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        D1 = parFacetoCenter;
                        D2 = parFacetoCenter;
                        // Basis 55 takes the bend radius from ElbowRadius and gives both ends the
                        // same leftover tangent.
                        T1 = T2 = D1 - parElbowRadius * System.Math.Tan(dangle / 2.0);
                        Temp = parElbowRadius;
                        break;
                    #endregion

                    #region Seat to Center with Elbow Radius
                    // These four groups take the bend radius straight from ElbowRadius and put
                    // whatever distance remains at each end into that end's tangent; they differ
                    // only in which distance inputs are required and whether the seat shift by
                    // depth and cptOffset applies.
                    case 161:
                    case 676:
                    case 163:
                    case 672:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                        Temp = parElbowRadius;
                        D1 = parSeattoCenter - cptOffset1 + depth1;
                        D2 = parSeattoCenter - cptOffset2 + depth2;
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        break;
                    #endregion

                    #region Face to Center with Elbow Radius
                    case 162:
                    case 678:
                    case 164:
                    case 674:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        // Face-to-center variant of the rule above, with no seat shift.
                        Temp = parElbowRadius;
                        D1 = parFacetoCenter;
                        D2 = parFacetoCenter;
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        break;
                    #endregion

                    #region Seat 1 to Seat 2 with Elbow Radius
                    case 176:
                    case 673:
                    case 179:
                    case 677:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter");
                        // Separate seat inputs per end, each shifted by its port's depth minus
                        // cptOffset.
                        Temp = parElbowRadius;
                        D1 = parSeat1toCenter - cptOffset1 + depth1;
                        D2 = parSeat2toCenter - cptOffset2 + depth2;
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        break;
                    #endregion

                    #region Face 1 to Face 2 with Elbow Radius
                    case 177:
                    case 675:
                    case 180:
                    case 679:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                        // Separate face inputs per end, used as given.
                        Temp = parElbowRadius;
                        D1 = parFace1toCenter;
                        D2 = parFace2toCenter;
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        break;
                    #endregion

                    #region 182
                    case 182:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face2toCenter");
                        // Port 2 sits at Face2toCenter with no tangent, the bend radius comes from
                        // Face2toCenter, and port 1 gets TangentLength1 as a straight run added to
                        // that distance. Example: Face2toCenter 0.2, TangentLength1 0.1: Temp ≈
                        // 0.483, D1 = 0.3, D2 = 0.2.
                        D1 = parFace2toCenter + parTangentLength1;
                        Temp = parFace2toCenter / System.Math.Tan(dangle / 2.0);
                        D2 = parFace2toCenter;
                        T1 = parTangentLength1;
                        T2 = 0.0;
                        break;
                    #endregion

                    #region 2089	Fixed Radius	
                    case 2089:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        D1 = parFacetoCenter;
                        D2 = parFacetoCenter;
                        // Bend radius is half the port 1 pipe diameter, so the revolved circle's
                        // inner side touches the revolution axis; the tangents take the rest of
                        // FacetoCenter.
                        Temp = pipeDiam1 / 2.0;
                        T1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        T2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                        break;
                    #endregion
                }

                #region Construction
                // dTrimDist is the distance from the center to the bend start on the port 1 leg;
                // the bend's revolution axis runs along Z through (−dTrimDist, Temp).
                double dTrimDist = 0.0;
                Position nozzlePos = new Position();
                Vector nozzleVec = new Vector();
                Position centerPos = new Position();
                Position startPos = new Position();

                switch (partDataBasis)
                {
                    case 1:
                    case 10:
                    case 13:
                    case 35:
                    case 36:
                    case 55:
					case 161:
                    case 162:
					case 163:
					case 164:
					case 176:
                    case 177:
                    case 179:
                    case 180:
					case 182:
					case 668:
					case 669:
					case 670:
					case 671:
					case 672:
					case 673:
					case 674:
					case 675:
					case 676:
					case 677:
					case 678:
					case 679:
					case 2089:
                        // In the max-radius case the whole distance is bend: D1 = D2 =
                        // Temp·tan(Angle/2), which equals FacetoCenter again, and the bend starts
                        // at the port itself.
                        if (isMaxRadius)
                        {
                            D1 = D2 = Temp * System.Math.Tan(parAngle / 2.0);
                            T1 = T2 = 0.0;
                            dTrimDist = D1;
                        }
                        else
                        {
                            // Otherwise port distances are rebuilt from bend and tangents. With
                            // the 0.3 example and default Angle, D1 = 0.676 × 0.41421 + 0.02 ≈ 0.3
                            // and dTrimDist ≈ 0.28.
                            D1 = Temp * System.Math.Tan(parAngle / 2.0) + T1;
                            D2 = Temp * System.Math.Tan(parAngle / 2.0) + T2;
                            dTrimDist = D1 - T1;
                        }

                        //-------------------------------------------------------------------------------
                        //	Create Body 
                        //-------------------------------------------------------------------------------
                        centerPos.Set(-dTrimDist, Temp, 0);
                        // A circle of pipe radius in the YZ plane at the bend start is revolved by
                        // Angle about Z through centerPos, giving a bend that leaves the port 1
                        // leg at x = −dTrimDist and ends tangent to the angled leg.
                        Circle3d bodyCircle = Graphics3D.CreateCircle(new Position(centerPos.X, 0, 0), new Vector(1, 0, 0), pipeDiam1 / 2.0);
                        Revolution3d body = Graphics3D.CreateRevolution(bodyCircle, new Vector(0, 0, 1), centerPos, parAngle, true);
                        m_Physical.Outputs.Add("Body", body);

                        //Nozzle 1
                        nozzlePos.Set(-D1, 0, 0);
                        // Port 1 faces −X at distance D1; its nozzle length is the larger of the
                        // tangent and the flange thickness, so it is never shorter than the
                        // flange.
                        nozzleVec.Set(-1, 0, 0);
                        m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, nozzlePos, nozzleVec, System.Math.Max(T1, flangeThick1), true, true));

                        //Nozzle 2
                        nozzlePos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                        // Port 2 lies D2 out along the Angle direction and faces outward along it.
                        nozzleVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                        m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, nozzlePos, nozzleVec, System.Math.Max(T2, flangeThick2), true, true));

                        //-------------------------------------------------------------------------------
                        //	Create Insulation 
                        //-------------------------------------------------------------------------------
                        double dMaxOffsetRadius = pipeDiam1 / 2.0 + parInsulationThickness;
                        // dMaxOffsetRadius is the insulated radius of the bend. If it fits within
                        // the bend radius a plain circle is revolved; otherwise the circle would
                        // cross the revolution axis, so a closed spline cut off at y = Temp is
                        // revolved instead.
                        Revolution3d insBody;

                        // Perform check on small and larger insulation diameter on the basis of elbow radius
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dMaxOffsetRadius, Temp))
                        {
                            Circle3d insCircle = Graphics3D.CreateCircle(new Position(-dTrimDist, 0, 0), new Vector(1, 0, 0), dMaxOffsetRadius);
                            insBody = Graphics3D.CreateRevolution(insCircle, new Vector(0, 0, 1), centerPos, parAngle, true);
                        }
                        else
                        {
                            // dChordLen is where the insulated circle, centered on the pipe axis,
                            // crosses y = Temp, the revolution axis in this plane. The points run
                            // from that axis around the far side, down to y = −dMaxOffsetRadius,
                            // and back, all in the plane x = −D1 + T1 = −dTrimDist. Example:
                            // radius 0.15 with Temp 0.1 gives dChordLen = √(0.0225 − 0.01) ≈
                            // 0.112.
                            double dChordLen = System.Math.Sqrt(dMaxOffsetRadius * dMaxOffsetRadius - Temp * Temp);
                            Collection<Position> positions = new Collection<Position>();
                            positions.Add(new Position(-D1 + T1, Temp, 0));
                            positions.Add(new Position(-D1 + T1, Temp, dChordLen));
                            positions.Add(new Position(-D1 + T1, Temp / 2, dMaxOffsetRadius));
                            positions.Add(new Position(-D1 + T1, 0, dMaxOffsetRadius));
                            positions.Add(new Position(-D1 + T1, -dMaxOffsetRadius / 2, dMaxOffsetRadius));
                            positions.Add(new Position(-D1 + T1, -dMaxOffsetRadius, dMaxOffsetRadius / 2));

                            positions.Add(new Position(-D1 + T1, -dMaxOffsetRadius, 0));
                            positions.Add(new Position(-D1 + T1, -dMaxOffsetRadius, -dMaxOffsetRadius / 2));
                            positions.Add(new Position(-D1 + T1, -dMaxOffsetRadius / 2, -dMaxOffsetRadius));
                            positions.Add(new Position(-D1 + T1, 0, -dMaxOffsetRadius));
                            positions.Add(new Position(-D1 + T1, Temp / 2, -dMaxOffsetRadius));

                            positions.Add(new Position(-D1 + T1, Temp, -dChordLen));

                            // The thirteenth point repeats the first so the profile is closed
                            // before it is revolved.
                            positions.Add(new Position(-D1 + T1, Temp, 0));

                            BSplineCurve3d insCrossSection = Graphics3D.CreateBSplineCurve(5, positions);
                            insBody = Graphics3D.CreateRevolution(insCrossSection, new Vector(0, 0, 1), centerPos, parAngle, true);
                        }
                        m_Insulation.Outputs.Add("InsulatedBody", insBody);

                        // Insulation for Tangents
                        if (UtilityFunctions.CompareDoubleEqualTo(T1, 0) == false)
                        {
                            // A tangent gets its own insulation cylinder only when it is nonzero
                            // and longer than the flange thickness, running from the port to the
                            // bend start; a shorter tangent already lies within the port
                            // insulation, which spans flange plus insulation thickness.
                            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(T1, flangeThick1) == false)
                            {
                                centerPos.Set(-D1, 0, 0);
                                startPos.Set(-D1 + T1, 0, 0);
                                m_Insulation.Outputs.Add("InsulatedTangent1",
                                    Graphics3D.CreateCylinder(centerPos, startPos, pipeDiam1 + parInsulationThickness * 2.0, true));
                            }
                        }
                        // Tangent 2
                        if (UtilityFunctions.CompareDoubleEqualTo(T2, 0.0) == false)
                        {
                            // Same test for port 2, measured back from the port along the angled
                            // leg.
                            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(T2, flangeThick2) == false)
                            {
                                centerPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                                startPos.Set((D2 - T2) * System.Math.Cos(parAngle), (D2 - T2) * System.Math.Sin(parAngle), 0);
                                m_Insulation.Outputs.Add("InsulatedTangent2",
                                   Graphics3D.CreateCylinder(centerPos, startPos, pipeDiam2 + parInsulationThickness * 2.0, true));
                            }
                        }

                        // Port 1 insulation is a cylinder from the port inward by flange thickness
                        // plus insulation thickness, sized to the larger of flange and pipe
                        // diameter.
                        centerPos.Set(-D1, 0, 0);
                        startPos.Set(-D1 + flangeThick1 + parInsulationThickness, 0, 0);
                        double portDiameter;
                        portDiameter = System.Math.Max(flangeDiam1, pipeDiam1) + parInsulationThickness * 2.0;

                        // With no flange the cylinder shrinks to a 0.0001-long disk at the port,
                        // so InsulatedPort1 is still added with almost no length.
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                        {
                            startPos.Set(-D1 + 0.0001, 0, 0);
                        }

                        m_Insulation.Outputs.Add("InsulatedPort1",
                            Graphics3D.CreateCylinder(centerPos, startPos, portDiameter, true));

                        // Port 2 insulation mirrors port 1 along the Angle direction, including
                        // the 0.0001 disk when flangeThick2 is zero.
                        centerPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                        startPos.Set((D2 - flangeThick2 - parInsulationThickness) * System.Math.Cos(parAngle), (D2 - flangeThick2 - parInsulationThickness) * System.Math.Sin(parAngle), 0);

                        double insPortDiameter;
                        insPortDiameter = System.Math.Max(flangeDiam2, pipeDiam2) + parInsulationThickness * 2.0;
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                        {
                            startPos.Set((D2 - 0.0001) * System.Math.Cos(parAngle), (D2 - 0.0001) * System.Math.Sin(parAngle), 0);
                        }

                        m_Insulation.Outputs.Add("InsulatedPort2",
                            Graphics3D.CreateCylinder(centerPos, startPos, insPortDiameter, true));
						break;
                }
                #endregion
            }
            catch (Exception e)
            {
                throw e;
            }
        }
		#endregion

		#region "PDB2109_2110_2111_2112"
		
		/// <summary>
		/// Serves bases 2109 to 2112, whose bodies may be wider than the pipe: a bend of diameter
		/// dRef, straight body pieces, and end pieces of length dWallThickness at each port. 2109
		/// and 2110 set the straight lengths from Length; 2111 and 2112 from the face distances
		/// with either ElbowRadius or a 20% rule.
		/// </summary>
		private void RunPDB2109_2110_2111_2112(PipeComponent pipeComponent, SP3DConnection connection)
		{
            double pipeDiam1 = 0, pipeDiam2 = 0, flangeThick1 = 0, cptOffset1 = 0, flangeDiam1 = 0, flangeDiam2 = 0, depth1 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
			try
			{
				#region "Declaration"
				//'declare local variables here
                double D1 = 0, D2 = 0, Temp = 0;
                double TrimPoint1 = 0, TrimPoint2 = 0;
				double dangle = System.Math.PI / 4.0;
				// Fixed length of the end pieces Nozzle1Body and Nozzle2Body; the straight body
				// pieces stop this far short of each port.
				double dWallThickness = 0.01270;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                #endregion

				// For Long/Commodity Elbows, make Temp as Elbow radius
                if ((partDataBasis == 2109) || (partDataBasis == 2110))
                {
                    if (partDataBasis == 2109)
                    {
                        Temp = parElbowRadius;
                    }
                    else if (partDataBasis == 2110)
                    {
                        Temp = parElbowRadius + pipeDiam1 / 2.0;
                    }
                    // Length minus the bend's run is the straight length left; port 1 gets 10% and
                    // port 2 gets 90% divided by sin 45°. Example: Length 1, Temp 0.5: 1 − 0.354 =
                    // 0.646, TrimPoint1 ≈ 0.065, TrimPoint2 ≈ 0.823, D1 ≈ 0.207 + 0.065 = 0.272.
                    TrimPoint1 = (0.1) * (parLength - Temp * System.Math.Sin(dangle));
                    TrimPoint2 = (0.9) * (parLength - Temp * System.Math.Sin(dangle)) / System.Math.Sin(dangle);
                    D1 = Temp * System.Math.Tan(dangle / 2.0) + TrimPoint1;
                    D2 = Temp * System.Math.Tan(dangle / 2.0) + TrimPoint2;
                }
                else if (partDataBasis == 2111)
                {
					// For Face1 to Face2 Elbows
                    UtilityFunctions.CheckParameterForZeroValues(this,"Face1toCenter", "Face2toCenter");
                    D1 = parFace1toCenter;
                    // Face2toCenter falls back to Face1toCenter when not above 0.000001, giving a
                    // symmetric elbow.
                    D2 = UtilityFunctions.CompareDoubleGreaterThan(parFace2toCenter, 0.000001) ? parFace2toCenter : parFace1toCenter;
                    if (UtilityFunctions.CompareDoubleGreaterThan(parElbowRadius, 0.000001))
                    {
                        // With an ElbowRadius, the bend radius is that value plus half the port 1
                        // pipe diameter and each trim point is what remains of its face distance.
                        Temp = parElbowRadius + pipeDiam1 / 2.0;
                        TrimPoint1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        TrimPoint2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                    }
                    else
                    {
                        // Without one, each end keeps 20% of its distance as straight length and
                        // the radius is set from the shorter end, net of its flange thickness.
                        // Example: D1 0.3, D2 0.4, flangeThick1 0.02: TrimPoint1 0.06, Temp = (0.3
                        // − 0.02 − 0.06) / 0.41421 ≈ 0.531.
                        TrimPoint1 = 0.2 * D1;
                        TrimPoint2 = 0.2 * D2;
                        if (UtilityFunctions.CompareDoubleLessThan(D1, D2))
                            Temp = (D1 - flangeThick1 - TrimPoint1) / System.Math.Tan(dangle / 2.0);
                        else
                            Temp = (D2 - flangeThick2 - TrimPoint2) / System.Math.Tan(dangle / 2.0);
                    }
                }
                else if (partDataBasis == 2112)
                {
                    // Same rules as 2111.
                    UtilityFunctions.CheckParameterForZeroValues(this,  "Face1toCenter", "Face2toCenter");
                    D1 = parFace1toCenter;
                    D2 = UtilityFunctions.CompareDoubleGreaterThan(parFace2toCenter, 0.000001) ? parFace2toCenter : parFace1toCenter;
                    if (UtilityFunctions.CompareDoubleGreaterThan(parElbowRadius, 0.000001))
                    {
                        Temp = parElbowRadius + pipeDiam1 / 2.0;
                        TrimPoint1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                        TrimPoint2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                    }
                    else
                    {
                        TrimPoint1 = 0.2 * D1;
                        TrimPoint2 = 0.2 * D2;
                        if (UtilityFunctions.CompareDoubleLessThan(D1, D2))
                            Temp = (D1 - flangeThick1 - TrimPoint1) / System.Math.Tan(dangle / 2.0);
                        else
                            Temp = (D2 - flangeThick2 - TrimPoint2) / System.Math.Tan(dangle / 2.0);
                    }
                }

                #region "Construction"

                double dRef = 0;

                //Check if Body Outside Diameter is input
                if ((partDataBasis == 2109) || (partDataBasis == 2110) || (partDataBasis == 2111))
                {
                    // Body diameter is the explicit BodyOutsideDiameter, else 1.2 × the port 1
                    // pipe diameter; 2112 always uses the pipe diameter.
                    dRef = UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDiameter, 0.000001) ? parBodyOutsideDiameter : 1.2 * pipeDiam1;
                }
                else if (partDataBasis == 2112)
                {
                    dRef = pipeDiam1;
                }

                // Port distances are rebuilt from Temp with the actual Angle; the body, nozzles
                // and end pieces below all use these D1 and D2.
                D1 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint1;
                D2 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint2;
                double dTrimDist = D1 - TrimPoint1;

                //Elbow Body
                Position centerPos = new Position(-dTrimDist, Temp, 0);
                Vector zVector = new Vector(0, 0, 1);
                // Body bend: a circle of diameter dRef at the bend start, revolved by Angle about
                // Z through centerPos.
                Circle3d displayCircle = Graphics3D.CreateCircle(new Position(centerPos.X, 0, 0), new Vector(1, 0, 0), dRef / 2.0);
                Revolution3d body = Graphics3D.CreateRevolution(displayCircle, zVector, centerPos, parAngle, true);
                m_Physical.Outputs.Add("Body", body);

                //Nozzle 1
                Position nozzleCenter = new Position(-D1, 0, 0);
                Vector nozzleVec = new Vector(-1, 0, 0);
                // Ports use CreatePipeNozzle at −D1 on −X and at D2 along the Angle direction.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, nozzleCenter, nozzleVec, true, true));

                //Nozzle 2
                nozzleCenter.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                nozzleVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, nozzleCenter, nozzleVec, true, true));

                //Elbow Body - 1
                Position startPos = new Position(-(D1 - TrimPoint1), 0, 0);
                // Straight body piece of diameter dRef from the bend start to dWallThickness short
                // of port 1; skipped when both ends share an X value, that is when TrimPoint1
                // equals dWallThickness.
                Position endPos = new Position(-(D1 - dWallThickness), 0, 0);
                if (UtilityFunctions.CompareDoubleEqualTo(startPos.X, endPos.X) == false)
                {
                    m_Physical.Outputs.Add("ElbowBody1", Graphics3D.CreateCylinder(startPos, endPos, dRef, true));
                }

                //Elbow Body - 2
                startPos.Set((D2 - TrimPoint2) * System.Math.Cos(parAngle), (D2 - TrimPoint2) * System.Math.Sin(parAngle), 0);
                endPos.Set((D2 - dWallThickness) * System.Math.Cos(parAngle), (D2 - dWallThickness) * System.Math.Sin(parAngle), 0);
                // Port 2's piece uses the same comparison on X only, applied along the angled leg.
                if (UtilityFunctions.CompareDoubleEqualTo(startPos.X, endPos.X) == false)
                {
                    m_Physical.Outputs.Add("ElbowBody2", Graphics3D.CreateCylinder(startPos, endPos, dRef, true));
                }

                //Nozzle1 Body
                double pipeWallThick = RetrievePipeWallThick(1, pipeComponent);
                Position tempPos = new Position();
                // End pieces fill the last dWallThickness to each port: for 2109 to 2111 a
                // cylinder of the port 1 pipe diameter at both ends, for 2112 a cone from the body
                // radius down to that radius less the port's wall thickness.
                if ((partDataBasis == 2109) || (partDataBasis == 2110) || (partDataBasis == 2111))
                {
                    startPos.Set(-(D1 - dWallThickness), 0, 0);
                    endPos.Set(-D1, 0, 0);
                    m_Physical.Outputs.Add("Nozzle1Body", Graphics3D.CreateCylinder(startPos, endPos, pipeDiam1, true));
                }
                else if (partDataBasis == 2112)
                {
                    centerPos.Set(-(D1 - dWallThickness), 0, 0);
                    tempPos.Set(-D1, 0, 0);
                    m_Physical.Outputs.Add("Nozzle1Body", Graphics3D.CreateCone(centerPos, tempPos, dRef / 2.0, (dRef - 2 * pipeWallThick) / 2.0, true));
                }

                //Nozzle2 Body
                pipeWallThick = RetrievePipeWallThick(2, pipeComponent);
                if ((partDataBasis == 2109) || (partDataBasis == 2110) || (partDataBasis == 2111))
                {
                    startPos.Set((D2 - dWallThickness) * System.Math.Cos(parAngle), (D2 - dWallThickness) * System.Math.Sin(parAngle), 0);
                    endPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                    m_Physical.Outputs.Add("Nozzle2Body", Graphics3D.CreateCylinder(startPos, endPos, pipeDiam1, true));
                }
                else if (partDataBasis == 2112)
                {
                    centerPos.Set((D2 - dWallThickness) * System.Math.Cos(parAngle), (D2 - dWallThickness) * System.Math.Sin(parAngle), 0);
                    tempPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                    m_Physical.Outputs.Add("Nozzle2Body", Graphics3D.CreateCone(centerPos, tempPos, dRef / 2.0, (dRef - 2 * pipeWallThick) / 2.0, true));
                }

                //-------------------------------------------------------------------------------
                //	Create Insulation
                //-------------------------------------------------------------------------------
                if ((partDataBasis == 2109) || (partDataBasis == 2110) || (partDataBasis == 2111))
                {
                    // dRef, D1, D2 and dTrimDist are recomputed from unchanged inputs, so they
                    // equal the values the body used.
                    dRef = UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDiameter, 0.000001) ? parBodyOutsideDiameter : 1.2 * pipeDiam1;
                }
                else if (partDataBasis == 2112)
                {
                    dRef = pipeDiam1;
                }

                //Elbow Insulation
                double dMaxOffsetRadius = dRef / 2.0 + parInsulationThickness;
                D1 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint1;
                D2 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint2;
                dTrimDist = D1 - TrimPoint1;
                centerPos.Set(-dTrimDist, Temp, 0);
                zVector.Set(0, 0, 1);

                Revolution3d insBody;
                // Same circle-or-spline choice as in the shared method, but the insulated radius
                // starts from dRef rather than the pipe diameter.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dMaxOffsetRadius, Temp))
                {
                    Circle3d displayCircleIns = Graphics3D.CreateCircle(new Position(-dTrimDist, 0, 0), new Vector(1, 0, 0), dMaxOffsetRadius);
                    insBody = Graphics3D.CreateRevolution(displayCircleIns, zVector, centerPos, parAngle, true);
                }
                else
                {
                    double dChordLen = System.Math.Sqrt(dMaxOffsetRadius * dMaxOffsetRadius - Temp * Temp);
                    Collection<Position> positions = new Collection<Position>();
                    positions.Add(new Position(-D1 + TrimPoint1, Temp, 0));
                    positions.Add(new Position(-D1 + TrimPoint1, Temp, dChordLen));
                    positions.Add(new Position(-D1 + TrimPoint1, Temp / 2, dMaxOffsetRadius));
                    positions.Add(new Position(-D1 + TrimPoint1, 0, dMaxOffsetRadius));
                    positions.Add(new Position(-D1 + TrimPoint1, -dMaxOffsetRadius / 2, dMaxOffsetRadius));
                    positions.Add(new Position(-D1 + TrimPoint1, -dMaxOffsetRadius, dMaxOffsetRadius / 2));

                    positions.Add(new Position(-D1 + TrimPoint1, -dMaxOffsetRadius, 0));
                    positions.Add(new Position(-D1 + TrimPoint1, -dMaxOffsetRadius, -dMaxOffsetRadius / 2));
                    positions.Add(new Position(-D1 + TrimPoint1, -dMaxOffsetRadius / 2, -dMaxOffsetRadius));
                    positions.Add(new Position(-D1 + TrimPoint1, 0, -dMaxOffsetRadius));
                    positions.Add(new Position(-D1 + TrimPoint1, Temp / 2, -dMaxOffsetRadius));

                    positions.Add(new Position(-D1 + TrimPoint1, Temp, -dChordLen));

                    positions.Add(new Position(-D1 + TrimPoint1, Temp, 0));

                    BSplineCurve3d insCrossSection = Graphics3D.CreateBSplineCurve(5, positions);
                    insBody = Graphics3D.CreateRevolution(insCrossSection, zVector, centerPos, parAngle, true);
                }
                m_Insulation.Outputs.Add("InsulatedBody", insBody);

                // Insulation for Tangents
                if (UtilityFunctions.CompareDoubleEqualTo(TrimPoint1, 0) == false)
                {
                    // Tangent insulation needs the trim point to exceed the flange thickness by
                    // more than 0.000001, and is sized from the body diameter dRef.
                    if (UtilityFunctions.CompareDoubleGreaterThan(TrimPoint1, flangeThick1 + 0.000001))
                    {
                        startPos.Set(-D1, 0, 0);
                        endPos.Set(-D1 + TrimPoint1, 0, 0);
                        m_Insulation.Outputs.Add("InsulatedTangent1",
                            Graphics3D.CreateCylinder(startPos, endPos, dRef + parInsulationThickness * 2.0, true));
                    }
                }
                // Tangent 2
                if (UtilityFunctions.CompareDoubleEqualTo(TrimPoint2, 0.0) == false)
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(TrimPoint2, flangeThick2 + 0.000001))
                    {
                        startPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                        endPos.Set((D2 - TrimPoint2) * System.Math.Cos(parAngle), (D2 - TrimPoint2) * System.Math.Sin(parAngle), 0);
                        m_Insulation.Outputs.Add("InsulatedTangent2",
                           Graphics3D.CreateCylinder(startPos, endPos, dRef + parInsulationThickness * 2.0, true));
                    }
                }

                #region "Port Insualtion"

                startPos.Set(-D1, 0, 0);
                endPos.Set(-D1 + flangeThick1 + parInsulationThickness, 0, 0);
                double portDiameter;
                // Port 1 insulation diameter starts from the pipe diameter and switches to the
                // flange diameter when that is larger; a zero flange thickness shrinks the
                // cylinder to a 0.0001 disk.
                portDiameter = pipeDiam1 + parInsulationThickness * 2.0;
                // If the endprep1 is flange set the flange diameter.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam1, pipeDiam1))
                {
                    portDiameter = flangeDiam1 + 2 * parInsulationThickness;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                {
                    endPos.Set(-D1 + 0.0001, 0, 0);
                }
                m_Insulation.Outputs.Add("InsulatedPort1",
                    Graphics3D.CreateCylinder(startPos, endPos, portDiameter, true));

                // Port 2 insulation repeats this on the angled leg.
                startPos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                endPos.Set((D2 - flangeThick2 - parInsulationThickness) * System.Math.Cos(parAngle), (D2 - flangeThick2 - parInsulationThickness) * System.Math.Sin(parAngle), 0);

                double insPortDiameter;
                insPortDiameter = pipeDiam2 + parInsulationThickness * 2.0;
                // If the endprep2 is flange set the flange diameter. 
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, pipeDiam2))
                {
                    insPortDiameter = flangeDiam2 + 2 * parInsulationThickness;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    endPos.Set((D2 - 0.0001) * System.Math.Cos(parAngle), (D2 - 0.0001) * System.Math.Sin(parAngle), 0);
                }
                m_Insulation.Outputs.Add("InsulatedPort2",
                    Graphics3D.CreateCylinder(startPos, endPos, insPortDiameter, true));

                #endregion

                #endregion
			}			
			catch (Exception e)
            {
                throw e;
            }
		}
		#endregion

		#region "PDB2113"

		/// <summary>
		/// Basis 2113: the body is a single miter-cornered sweep of a dRef circle along two
		/// straight segments meeting at the origin, stopped dWallThickness short of each port, with
		/// nozzles of that length covering the rest.
		/// </summary>
		private void RunPDB2113(PipeComponent pipeComponent, SP3DConnection connection)
		{
            double pipeDiam1 = 0, pipeDiam2 = 0, flangeThick1 = 0, cptOffset1 = 0, flangeDiam1 = 0, flangeDiam2 = 0, depth1 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
			try
			{
				#region "Declaration"
                double D1 = 0, D2 = 0;
				double dWallThickness = 0.01270;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                #endregion

                // Only Face1toCenter is checked; a zero Face2toCenter falls back to it below.
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter");
                D1 = parFace1toCenter;
                D2 = UtilityFunctions.CompareDoubleGreaterThan(parFace2toCenter, 0.000001) ? parFace2toCenter : parFace1toCenter;

                //Body
                double dRef = UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDiameter, 0.000001) ? parBodyOutsideDiameter : 1.2 * pipeDiam1;
                // Profile circle at the swept path's start, normal to X so it faces along the
                // first segment.
                Position originPos = new Position(-(D1 - dWallThickness), 0, 0);
                Circle3d circle = Graphics3D.CreateCircle(originPos, new Vector(1, 0, 0), dRef / 2.0);
                Collection<Position> bodyPositions1 = new Collection<Position>();
                bodyPositions1.Add(new Position(-(D1 - dWallThickness), 0, 0));
                bodyPositions1.Add(new Position(0, 0, 0));
                bodyPositions1.Add(new Position((D2 - dWallThickness) * System.Math.Cos(parAngle), (D2 - dWallThickness) * System.Math.Sin(parAngle), 0));
                LineString3d line = Graphics3D.CreateLineString(bodyPositions1);
                // Sweeps with mitered corners and caps; the result may hold several bodies, named
                // Body, Body1, Body2 and so on in return order.
                ReadOnlyCollection<BusinessObject> sweepBodies = Graphics3D.CreateBySingleSweepWCaps(line, circle, SkinningCornerOptions.Miter, SkinningBreakOptions.Intersect, SkinningCrossSectionStart.Transformed, false);

				int nIndex = 0;
                foreach(BusinessObject currentBody in sweepBodies)
                {
                    m_Physical.Outputs.Add("Body" + ((nIndex == 0) ? "" : nIndex.ToString()), currentBody);
                    ++nIndex;
                }

                //Nozzles
                Position nozzlePos = new Position(-D1, 0, 0);
                Vector nozzleVec = new Vector(-1, 0, 0);
                // Nozzles are given dWallThickness as length, matching the gap left between the
                // sweep ends and the ports.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, nozzlePos, nozzleVec, dWallThickness, true, true));

                nozzlePos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                nozzleVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, nozzlePos, nozzleVec, dWallThickness, true, true));

                //-------------------------------------------------------------------------------
                //	Create Insulation
                //-------------------------------------------------------------------------------
                dRef = (UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDiameter, 0.000001) ? parBodyOutsideDiameter : 1.2 * pipeDiam1) + 2 * parInsulationThickness;
                // Insulated diameter grows by twice the insulation, but its radius is held below
                // D1 / tan(Angle/2). Example: D1 0.2 at the default Angle gives a limit of 0.2 /
                // 0.41421 ≈ 0.483; an insulated radius of 0.5 reaches it, so dRef becomes 2 ×
                // 0.483 − 0.001 ≈ 0.965.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(dRef / 2.0, D1 / System.Math.Tan(parAngle / 2.0)))
                {
                    dRef = 2 * D1 / System.Math.Tan(parAngle / 2.0) - 0.001;
                }

                // Unlike the body, the insulation sweep runs the full distance to each port; its
                // pieces are named InsulatedBody, InsulatedBody1 and so on.
                originPos.Set(-D1, 0, 0);
                circle = Graphics3D.CreateCircle(originPos, new Vector(1, 0, 0), dRef / 2.0);
                bodyPositions1.Clear();
                bodyPositions1.Add(new Position(-D1, 0, 0));
                bodyPositions1.Add(new Position(0, 0, 0));
                bodyPositions1.Add(new Position(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0));
                line = Graphics3D.CreateLineString(bodyPositions1);
                sweepBodies = Graphics3D.CreateBySingleSweepWCaps(line, circle, SkinningCornerOptions.Miter, SkinningBreakOptions.Intersect, SkinningCrossSectionStart.Transformed, false);

                nIndex = 0;
                foreach (BusinessObject currentBody in sweepBodies)
                {
                    m_Insulation.Outputs.Add("InsulatedBody" + ((nIndex == 0) ? "" : nIndex.ToString()), currentBody);
                    ++nIndex;
                }
			}			
			catch (Exception e)
            {
                throw e;
            }
		}
		#endregion

		#region "PDB2141"
		/// <summary>
		/// Basis 2141: a body made by skinning two traces with circular end sections, ruled
		/// transitions from those sections to pipe-size circles at each end, then a pipe-diameter
		/// piece and a tapered piece, each one wall thickness long, before each port.
		/// </summary>
		private void RunPDB2141(PipeComponent pipeComponent, SP3DConnection connection)
		{
            double pipeDiam1 = 0, pipeDiam2 = 0, flangeThick1 = 0, cptOffset1 = 0, flangeDiam1 = 0, flangeDiam2 = 0, depth1 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
			try
			{
				#region "Declaration"
                double D1 = 0, D2 = 0, Temp = 0;
                double TrimPoint1 = 0.0, TrimPoint2 = 0.0;
				double dangle = System.Math.PI / 4.0;
                double dWallThickness = 0.01270;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                #endregion

                #region "Common"
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter");
                D1 = parFace1toCenter;
                D2 = UtilityFunctions.CompareDoubleGreaterThan(parFace2toCenter, 0.000001) ? parFace2toCenter : parFace1toCenter;
                Position nozzlePos = new Position();
                Vector nozzleVec = new Vector();
                Position startpos = new Position();
                Position endpos = new Position();
                Position centerPos = new Position();
                Vector tempVec = new Vector();

                //Subtracting the wall thickness value
                D1 -= 2 * dWallThickness;
                D2 -= 2 * dWallThickness;

                // D1 and D2 were shortened by two wall thicknesses to leave room for the end
                // pieces; radius and trim points then follow the same ElbowRadius or 20% rules as
                // 2111.
                if (UtilityFunctions.CompareDoubleGreaterThan(parElbowRadius, 0.000001))
                {
                    Temp = parElbowRadius + pipeDiam1 / 2.0;
                    TrimPoint1 = D1 - Temp * System.Math.Tan(dangle / 2.0);
                    TrimPoint2 = D2 - Temp * System.Math.Tan(dangle / 2.0);
                }
                else
                {
                    TrimPoint1 = 0.2 * D1;
                    TrimPoint2 = 0.2 * D2;
                    if (UtilityFunctions.CompareDoubleLessThan(D1, D2))
                        Temp = (D1 - flangeThick1 - TrimPoint1) / System.Math.Tan(dangle / 2.0);
                    else
                        Temp = (D2 - flangeThick2 - TrimPoint2) / System.Math.Tan(dangle / 2.0);
                }

                // Insulated radius is kept just under the bend radius so the inner insulation arc,
                // of radius Temp − insRadius, stays positive.
                double insRadius = pipeDiam1 / 2.0 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(insRadius, Temp))
                {
                    insRadius = Temp - 0.0001;
                }

                // portDist adds the two wall thicknesses back, so with an ElbowRadius and the
                // default Angle the ports land on the face distances, while D1 and D2 mark where
                // the skinned body ends.
                double portDist1 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint1 + 2 * dWallThickness;
                double portDist2 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint2 + 2 * dWallThickness;
                D1 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint1;
                D2 = Temp * System.Math.Tan(parAngle / 2.0) + TrimPoint2;
                // Tilt of π/36 (5 degrees) applied to the offset directions and end sections at
                // both ends of the outer trace.
                double miterAngle = System.Math.PI / 36.0;
                #endregion

                #region "Body"
                // Inner trace: straight along y = pipe radius to the bend start, an arc of radius
                // Temp − pipe radius about the bend center, then straight to the point offset by
                // the pipe radius from port 2's axis toward the bend center.
                Collection<ICurve> curves = new Collection<ICurve>();
                double arcRadius = Temp - pipeDiam1 / 2.0;

                //Inner trace
                startpos.Set(-D1, pipeDiam1 / 2.0, 0);
                endpos.Set(-(D1 - TrimPoint1), pipeDiam1 / 2.0, 0);
                Line3d line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);

                centerPos.Set(-(D1 - TrimPoint1), Temp, 0);
                startpos.Set(-(D1 - TrimPoint1), pipeDiam1 / 2.0, 0);
                endpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(0, 0, 1);
                Arc3d arc = Graphics3D.CreateArc(centerPos, tempVec, startpos, endpos);
                curves.Add(arc);

                startpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                endpos.Set(D2 * System.Math.Cos(parAngle) - pipeDiam1 / 2.0 * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + pipeDiam1 / 2.0 * System.Math.Cos(parAngle), 0);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);

                Position stringStart = new Position(-D1, pipeDiam1 / 2.0, 0);
                ComplexString3d complexString = Graphics3D.CreateComplexString(stringStart, curves);
                Collection<BusinessObject> traces = new Collection<BusinessObject>();
                traces.Add(complexString);
                curves.Clear();

                //Outer trace
                Position offsetStart = new Position();
                Position offsetEnd = new Position();
                // Outer trace: each inner-trace key point pushed 1.2 pipe diameters outward, along
                // directions tilted by the miter angle at the ends and radial at the arc midpoint;
                // the arc is made through start, mid and end points.
                startpos.Set(-(D1 - TrimPoint1), pipeDiam1 / 2.0, 0);
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1;
                offsetStart = startpos.Offset(tempVec);

                endpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1;
                offsetEnd = endpos.Offset(tempVec);

                centerPos.Set(arcRadius * System.Math.Sin(parAngle / 2.0) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle / 2.0), 0);
                tempVec.Set(System.Math.Sin(parAngle / 2.0), -System.Math.Cos(parAngle / 2.0), 0);
                tempVec.Length = 1.2 * pipeDiam1;
                centerPos = centerPos.Offset(tempVec);
                arc = Graphics3D.CreateArc(offsetStart, centerPos, offsetEnd);

                startpos.Set(-D1, pipeDiam1 / 2.0, 0);
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1;
                startpos = startpos.Offset(tempVec);
                endpos.Set(offsetStart.X, offsetStart.Y, offsetStart.Z);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);
                stringStart.Set(startpos.X, startpos.Y, startpos.Z);
                curves.Add(arc);

                startpos.Set(offsetEnd.X, offsetEnd.Y, offsetEnd.Z);
                endpos.Set(D2 * System.Math.Cos(parAngle) - pipeDiam1 / 2.0 * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + pipeDiam1 / 2.0 * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1;
                endpos = endpos.Offset(tempVec);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);
                ComplexString3d complexString2 = Graphics3D.CreateComplexString(stringStart, curves);
                traces.Add(complexString2);

                //Cross sections
                centerPos.Set(-D1, pipeDiam1 / 2.0, 0);
                // End sections are circles of radius 0.6 pipe diameter centered halfway between
                // the traces, normals tilted by the miter angle; they are kept for the ruled
                // tangents below.
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 / 2.0;
                centerPos = centerPos.Offset(tempVec);
                tempVec.Set(System.Math.Cos(miterAngle), System.Math.Sin(miterAngle), 0);
                Circle3d crossSection1 = Graphics3D.CreateCircle(centerPos, tempVec, 1.2 * pipeDiam1 / 2.0);
                Collection<BusinessObject> crossSections = new Collection<BusinessObject>();
                crossSections.Add(crossSection1);

                centerPos.Set(D2 * System.Math.Cos(parAngle) - pipeDiam1 / 2.0 * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + pipeDiam1 / 2.0 * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 / 2.0;
                centerPos = centerPos.Offset(tempVec);
                tempVec.Set(System.Math.Cos(parAngle - miterAngle), System.Math.Sin(parAngle - miterAngle), 0);
                Circle3d crossSection2 = Graphics3D.CreateCircle(centerPos, tempVec, 1.2 * pipeDiam1 / 2.0);
                crossSections.Add(crossSection2);

                // Skinning the two traces with the two sections gives the body; pieces are named
                // Body, Body1 and so on.
                ReadOnlyCollection<BusinessObject> bodies = Graphics3D.CreateBySkinning(traces, crossSections, false);
                int nIndex = 0;
                foreach (BusinessObject currentBody in bodies)
                {
                    m_Physical.Outputs.Add("Body" + ((nIndex == 0) ? "" : nIndex.ToString()), currentBody);
                    ++nIndex;
                }

                //Tangents
                centerPos.Set(-(D1 + 0.0001), 0, 0);
                // Ruled surfaces join a pipe-radius circle 0.0001 beyond each body end to the
                // matching end section, blending the body down to pipe size.
                tempVec.Set(-1, 0, 0);
                Circle3d endCircle = Graphics3D.CreateCircle(centerPos, tempVec, pipeDiam1 / 2.0);
                Ruled3d ruledSurface = Graphics3D.CreateRuledSurface(endCircle, crossSection1, true);
                m_Physical.Outputs.Add("Tangent1", ruledSurface);

                centerPos.Set((D2 + 0.0001) * System.Math.Cos(parAngle), (D2 + 0.0001) * System.Math.Sin(parAngle), 0);
                tempVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                endCircle = Graphics3D.CreateCircle(centerPos, tempVec, pipeDiam1 / 2.0);
                ruledSurface = Graphics3D.CreateRuledSurface(endCircle, crossSection2, true);
                m_Physical.Outputs.Add("Tangent2", ruledSurface);
                #endregion

                #region "Nozzle"
                // Ports sit at portDist, two wall thicknesses beyond the body ends.
                nozzlePos.Set(-portDist1, 0, 0);
                nozzleVec.Set(-1, 0, 0);
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, nozzlePos, nozzleVec, true, true));

                nozzlePos.Set(portDist2 * System.Math.Cos(parAngle), portDist2 * System.Math.Sin(parAngle), 0);
                nozzleVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, nozzlePos, nozzleVec, true, true));

                // Each gap is filled by a one-wall-thickness cylinder, then a one-wall-thickness
                // cone tapering to the inner radius from RetrievePipeWallThick; both ends are
                // sized from the port 1 pipe diameter.
                startpos.Set(-D1, 0, 0);
                endpos.Set(-(D1 + dWallThickness), 0, 0);
                m_Physical.Outputs.Add("ElbowBody1", Graphics3D.CreateCylinder(startpos, endpos, pipeDiam1, true));

                startpos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                endpos.Set((D2 + dWallThickness) * System.Math.Cos(parAngle), (D2 + dWallThickness) * System.Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("ElbowBody2", Graphics3D.CreateCylinder(startpos, endpos, pipeDiam1, true));

                double pipeWallThick = RetrievePipeWallThick(1, pipeComponent);
                centerPos.Set(-(D1 + dWallThickness), 0, 0);
                Position coneEnd = new Position(-(D1 + 2 * dWallThickness), 0, 0);
                m_Physical.Outputs.Add("Nozzle1Body", Graphics3D.CreateCone(centerPos, coneEnd, pipeDiam1 / 2.0, (pipeDiam1 - 2 * pipeWallThick) / 2.0, true));

                pipeWallThick = RetrievePipeWallThick(2, pipeComponent);
                centerPos.Set((D2 + dWallThickness) * System.Math.Cos(parAngle), (D2 + dWallThickness) * System.Math.Sin(parAngle), 0);
                coneEnd.Set((D2 + 2 * dWallThickness) * System.Math.Cos(parAngle), (D2 + 2 * dWallThickness) * System.Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("Nozzle2Body", Graphics3D.CreateCone(centerPos, coneEnd, pipeDiam1 / 2.0, (pipeDiam1 - 2 * pipeWallThick) / 2.0, true));
                #endregion

                #region "Insulation"
                // Insulation repeats the body construction with insRadius in place of the pipe
                // radius, offsets of 1.2 pipe diameters plus twice the insulation, and end
                // sections enlarged by the insulation thickness.
                arcRadius = Temp - insRadius;
                curves.Clear();

                //Inner trace
                startpos.Set(-D1, insRadius, 0);
                endpos.Set(-(D1 - TrimPoint1), insRadius, 0);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);

                centerPos.Set(-(D1 - TrimPoint1), Temp, 0);
                startpos.Set(-(D1 - TrimPoint1), insRadius, 0);
                endpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(0, 0, 1);
                arc = Graphics3D.CreateArc(centerPos, tempVec, startpos, endpos);
                curves.Add(arc);

                startpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                endpos.Set(D2 * System.Math.Cos(parAngle) - insRadius * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + insRadius * System.Math.Cos(parAngle), 0);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);

                stringStart = new Position(-D1, insRadius, 0);
                complexString = Graphics3D.CreateComplexString(stringStart, curves);
                traces.Clear();
                traces.Add(complexString);
                curves.Clear();

                //Outer trace
                startpos.Set(-(D1 - TrimPoint1), insRadius, 0);
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 + 2 * parInsulationThickness;
                offsetStart = startpos.Offset(tempVec);

                endpos.Set(arcRadius * System.Math.Sin(parAngle) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 + 2 * parInsulationThickness;
                offsetEnd = endpos.Offset(tempVec);

                centerPos.Set(arcRadius * System.Math.Sin(parAngle / 2.0) - (D1 - TrimPoint1), Temp - arcRadius * System.Math.Cos(parAngle / 2.0), 0);
                tempVec.Set(System.Math.Sin(parAngle / 2.0), -System.Math.Cos(parAngle / 2.0), 0);
                tempVec.Length = 1.2 * pipeDiam1 + 2 * parInsulationThickness;
                centerPos = centerPos.Offset(tempVec);
                // Start, mid, end, as for the body arc above.
                arc = Graphics3D.CreateArc(offsetStart, centerPos, offsetEnd);

                startpos.Set(-D1, insRadius, 0);
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 + 2 * parInsulationThickness;
                startpos = startpos.Offset(tempVec);
                endpos.Set(offsetStart.X, offsetStart.Y, offsetStart.Z);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);
                stringStart.Set(startpos.X, startpos.Y, startpos.Z);
                curves.Add(arc);

                startpos.Set(offsetEnd.X, offsetEnd.Y, offsetEnd.Z);
                endpos.Set(D2 * System.Math.Cos(parAngle) - insRadius * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + insRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 + 2 * parInsulationThickness;
                endpos = endpos.Offset(tempVec);
                line = Graphics3D.CreateLine(startpos, endpos);
                curves.Add(line);
                complexString2 = Graphics3D.CreateComplexString(stringStart, curves);
                traces.Add(complexString2);

                //Cross sections
                centerPos.Set(-D1, insRadius, 0);
                tempVec.Set(System.Math.Sin(miterAngle), -System.Math.Cos(miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 / 2.0 + parInsulationThickness;
                centerPos = centerPos.Offset(tempVec);
                tempVec.Set(System.Math.Cos(miterAngle), System.Math.Sin(miterAngle), 0);
                crossSection1 = Graphics3D.CreateCircle(centerPos, tempVec, 1.2 * pipeDiam1 / 2.0 + parInsulationThickness);
                crossSections.Clear();
                crossSections.Add(crossSection1);

                centerPos.Set(D2 * System.Math.Cos(parAngle) - insRadius * System.Math.Sin(parAngle), D2 * System.Math.Sin(parAngle) + insRadius * System.Math.Cos(parAngle), 0);
                tempVec.Set(System.Math.Sin(parAngle - miterAngle), -System.Math.Cos(parAngle - miterAngle), 0);
                tempVec.Length = 1.2 * pipeDiam1 / 2.0 + parInsulationThickness;
                centerPos = centerPos.Offset(tempVec);
                tempVec.Set(System.Math.Cos(parAngle - miterAngle), System.Math.Sin(parAngle - miterAngle), 0);
                crossSection2 = Graphics3D.CreateCircle(centerPos, tempVec, 1.2 * pipeDiam1 / 2.0 + parInsulationThickness);
                crossSections.Add(crossSection2);

                bodies = Graphics3D.CreateBySkinning(traces, crossSections, false);
                nIndex = 0;
                foreach (BusinessObject currentBody in bodies)
                {
                    m_Insulation.Outputs.Add("InsulatedBody" + ((nIndex == 0) ? "" : nIndex.ToString()), currentBody);
                    ++nIndex;
                }

                //Ports
                centerPos.Set(-(D1 + 0.0001), 0, 0);
                // InsulatedPort outputs here are ruled surfaces from an insulated pipe circle to
                // the insulated end sections; InsElbowBody cylinders then cover both
                // wall-thickness pieces at each end.
                tempVec.Set(-1, 0, 0);
                endCircle = Graphics3D.CreateCircle(centerPos, tempVec, pipeDiam1 / 2.0 + parInsulationThickness);
                ruledSurface = Graphics3D.CreateRuledSurface(endCircle, crossSection1, true);
                m_Insulation.Outputs.Add("InsulatedPort1", ruledSurface);

                centerPos.Set((D2 + 0.0001) * System.Math.Cos(parAngle), (D2 + 0.0001) * System.Math.Sin(parAngle), 0);
                tempVec.Set(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0);
                endCircle = Graphics3D.CreateCircle(centerPos, tempVec, pipeDiam1 / 2.0 + parInsulationThickness);
                ruledSurface = Graphics3D.CreateRuledSurface(endCircle, crossSection2, true);
                m_Insulation.Outputs.Add("InsulatedPort2", ruledSurface);

                startpos.Set(-D1, 0, 0);
                endpos.Set(-(D1 + 2 * dWallThickness), 0, 0);
                m_Insulation.Outputs.Add("InsElbowBody1", Graphics3D.CreateCylinder(startpos, endpos, pipeDiam1 + 2 * parInsulationThickness, true));

                startpos.Set(D2 * System.Math.Cos(parAngle), D2 * System.Math.Sin(parAngle), 0);
                endpos.Set((D2 + 2 * dWallThickness) * System.Math.Cos(parAngle), (D2 + 2 * dWallThickness) * System.Math.Sin(parAngle), 0);
                m_Insulation.Outputs.Add("InsElbowBody2", Graphics3D.CreateCylinder(startpos, endpos, pipeDiam1 + 2 * parInsulationThickness, true));
                #endregion
			}
			catch (Exception e)
            {
                throw e;
            }
		}
		#endregion
		
		#region "PDB2296"
		/// <summary>
		/// Basis 2296: port 2 leg along −X, a fixed 45-degree bend, and port 1 on the angled leg;
		/// body sizes use port 2's outside diameter throughout.
		/// </summary>
		private void RunPDB2296(PipeComponent pipeComponent, SP3DConnection connection)
		{
			double od1 = 0, flangeThick1 = 0, cptOffset1 = 0, flangeDiam1 = 0, depth1 = 0, od2 = 0, flangeThick2 = 0, cptOffset2 = 0, flangeDiam2 = 0, depth2 = 0;
			try
			{
				 // Both seat distances are required; they place the ports directly, with no
				 // recomputation from the bend.
				 UtilityFunctions.CheckParameterForZeroValues(this,"Seat1toCenter", "Seat2toCenter");
				double dAngle = Math.PI / 4;
				UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref od1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
				UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref od2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

				// Distance from the center to each bend end for a bend radius of ElbowRadius −
				// od2/2. Example: ElbowRadius 0.3, od2 0.1: 0.25 × 0.41421 ≈ 0.104.
				double RefDist = (parElbowRadius - od2 / 2) * Math.Tan(dAngle / 2);
				Position endPos, centerPos, startPos;
				endPos = new Position(-parSeat2toCenter, 0, 0);
				startPos = new Position(-RefDist, 0, 0);

				// Straight run from port 2 to the bend start; its insulation adds twice the
				// thickness to the diameter.
				m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(endPos, startPos, od2, true));

				m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(endPos, startPos, od2 + parInsulationThickness * 2, true));
				Circle3d bendDisplay = Graphics3D.CreateCircle(new Position(startPos.X, 0, 0), new Vector(1, 0, 0), od2 / 2.0);

				// Bend center sits above the bend start by the bend radius, and the od2 circle is
				// revolved 45 degrees about Z there; the insulated bend uses a circle larger by
				// the insulation thickness.
				centerPos = new Position(startPos.X, parElbowRadius - od2 / 2.0, 0);
				Vector axis = new Vector(0, 0, 1);
				m_Physical.Outputs.Add("Elbow", Graphics3D.CreateRevolution(bendDisplay, axis, centerPos, dAngle, true));
				Circle3d insulation = Graphics3D.CreateCircle(new Position(startPos.X, 0, 0), new Vector(1, 0, 0), od2 / 2.0 + parInsulationThickness );
				m_Insulation.Outputs.Add("InsElbow", Graphics3D.CreateRevolution(insulation, axis, centerPos, dAngle, true));

				// Cylinder      
				endPos.Set(RefDist * Math.Cos(dAngle), RefDist * Math.Sin(dAngle), 0);
				// Angled run from the bend end to flangeThick1 short of the port 1 seat shifted by
				// depth and cptOffset.
				startPos.Set((parSeat1toCenter + depth1 - cptOffset1 - flangeThick1) * Math.Cos(dAngle), (parSeat1toCenter + depth1 - cptOffset1 - flangeThick1) * Math.Sin(dAngle), 0);
				m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(endPos, startPos, od2, true));
				m_Insulation.Outputs.Add("InsCylinder", Graphics3D.CreateCylinder(endPos, startPos, od2 + parInsulationThickness * 2, true));

				// Ports are placed at the seat distances as given: port 1 along 45 degrees, port 2
				// on −X.
				Position bodyNozzle1 = new Position(parSeat1toCenter * Math.Cos(dAngle), parSeat1toCenter * Math.Sin(dAngle), 0);
				Vector vec1Nozzle1 = new Vector(Math.Cos(dAngle), Math.Sin(dAngle), 0);
				m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, bodyNozzle1, vec1Nozzle1, false, true));
				bodyNozzle1.Set(-parSeat2toCenter, 0, 0);
				vec1Nozzle1.Set(-1, 0, 0);
				m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, bodyNozzle1, vec1Nozzle1, false, true));

				//Insulation 
				endPos.Set((parSeat1toCenter + depth1 - cptOffset1 - flangeThick1 - parInsulationThickness) * Math.Cos(dAngle), (parSeat1toCenter + depth1 - cptOffset1 - flangeThick1 - parInsulationThickness) * Math.Sin(dAngle), 0);
				double pipeDiameter;
				// Port 1 insulation starts flange plus insulation thickness inward; without a
				// flange diameter it ends at 99% of Seat1toCenter at pipe size, otherwise at the
				// shifted seat at flange size. A zero flange thickness then overrides both to a
				// 0.0001 piece at pipe size.
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam1, 0))
				{
					pipeDiameter = od1 + parInsulationThickness * 2.0;
					startPos.Set(parSeat1toCenter * .99 * Math.Cos(dAngle), parSeat1toCenter * .99 * Math.Sin(dAngle), 0);
				}
				else
				{
					pipeDiameter = flangeDiam1 + parInsulationThickness * 2.0;
					startPos.Set((parSeat1toCenter + depth1 - cptOffset1) * Math.Cos(dAngle), (parSeat1toCenter + depth1 - cptOffset1) * Math.Sin(dAngle), 0);
				}
                //Note: cut back is computed only when the end prep is butt weld
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
				{
					startPos.Set((parSeat1toCenter - 0.0001) * Math.Cos(dAngle), (parSeat1toCenter - 0.0001) * Math.Sin(dAngle), 0);
					pipeDiameter = od1 + 2 * parInsulationThickness;
				}
				m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(endPos, startPos, pipeDiameter, true));
				//End 2 Insulation
				endPos.Set(-parSeat2toCenter, 0, 0);
				// Port 2 insulation runs inward from −Seat2toCenter; without a flange diameter it
				// stops at 99% of the distance, with one it spans flange plus insulation
				// thickness, and a zero flange thickness overrides this to a 0.0001 piece at pipe
				// size.
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam2, 0))
				{
					pipeDiameter = od2 + parInsulationThickness * 2.0;
					startPos.Set(-parSeat2toCenter * .99, 0, 0);
				}
				else
				{
					pipeDiameter = flangeDiam2 + parInsulationThickness * 2.0;
					startPos.Set(-(parSeat2toCenter - flangeThick2 - parInsulationThickness), 0, 0);
				}
                //Note: cut back is computed only when the end prep is butt weld
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
				{
					startPos.Set(-(parSeat2toCenter - 0.0001), 0, 0);
					pipeDiameter = od2 + 2 * parInsulationThickness;
				}
				m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(endPos, startPos, pipeDiameter, true));
			}
			catch (Exception e)
            {
                throw e;
            }
		}
		#endregion

		#region "PDB3196 "
		/// <summary>
		/// Basis 3196: a straight body of length A from port 1, a projected leg of length A ending
		/// at port 2, and a swept piece of radius 0.55 × port 1 diameter joining them, with ports
		/// at −FacetoCenter and at z along 45 degrees.
		/// </summary>
		private void RunPDB3196(PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{

				 UtilityFunctions.CheckParameterForZeroValues(this,"FacetoCenter");

				// Port 1 data goes to index 0 and port 2 data to index 1.
				double[] od = new double[2];
				double[] flangeDiam = new double[2];
				double[] flangeThick = new double[2];
				double[] cptOffset = new double[2];
				double[] depth = new double[2];
				// In this method the port data go into arrays: pipe diameter, flange thickness,
				// flange diameter, and two more unused here.
				UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref od[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0], true);
				UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref od[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1], true);

                //Check if Limiting Length value is correct.
                if (UtilityFunctions.CompareDoubleEqualTo(parB, 0))
                    parB = parFacetoCenter + parFacetoCenter * Math.Cos(Math.PI/4.0) + 0.5 * od[1] * Math.Sin(Math.PI/4.0);

				// Port 2 distance z from the limiting length B. When B was zero it was set so that
				// z equals FacetoCenter: with FacetoCenter 0.2 and od[1] 0.1, B ≈ 0.2 + 0.141 +
				// 0.035 = 0.377 and z = (0.377 − 0.2 − 0.035) / 0.7071 ≈ 0.2.
				double z = (parB - parFacetoCenter - 0.5 *
				od[1] * Math.Sin(Math.PI/4.0)) / Math.Cos(Math.PI/4.0);
				// Body runs from port 1 at −FacetoCenter for length A toward the center, at port 1
				// diameter.
				Position bodyPlace = new Position(-parFacetoCenter, 0, 0);

				Position endPlace = new Position(-parFacetoCenter + parA, 0, 0);
				m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(bodyPlace, endPlace, od[0], true));
				m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(bodyPlace, endPlace, od[0] + 2 * parInsulationThickness, true));

                // Circle of port 2 radius at z on the 45-degree leg, projected back toward the
                // center by A to form the angled leg; the copy with the insulation added to its
                // radius gives that leg's insulation.
                Circle3d circle = Graphics3D.CreateCircle(new Position(z * Math.Cos(Math.PI/4.0), z * Math.Sin(Math.PI/4.0), 0), new Vector(Math.Cos(Math.PI/4.0), Math.Sin(Math.PI/4.0), 0), od[1] / 2.0);
				Vector projVector = new Vector(-Math.Cos(Math.PI/4.0), -Math.Sin(Math.PI/4.0), 0);
				m_Physical.Outputs.Add("Output2", Graphics3D.CreateProjection(circle, projVector, parA, true));

                circle = Graphics3D.CreateCircle(new Position(z * Math.Cos(Math.PI/4.0), z * Math.Sin(Math.PI/4.0), 0), new Vector(Math.Cos(Math.PI/4.0), Math.Sin(Math.PI/4.0), 0), od[1] / 2.0 + parInsulationThickness);
				m_Insulation.Outputs.Add("InsOutput2", Graphics3D.CreateProjection(circle, projVector, parA, true));

				//Nozzle 2 and ring Outputs
				Position endpos;
				// Two construction lines, each 3 long: one along +X at height 0.55·od[0] from the
				// body's inner end, one down the 45-degree direction from a point set back by A
				// from port 2.
				Line3d line1 = Graphics3D.CreateLine(new Position(-parFacetoCenter + parA,
					0.55 * od[0], 0), new Vector(1, 0, 0), 3);

				Line3d nozzle = Graphics3D.CreateLine(new Position
					((z - parA - 0.55 * od[0]) * Math.Cos(Math.PI/4.0),
					(z - parA + 0.55 * od[0]) * Math.Sin(Math.PI/4.0), 0), new Vector(-Math.Cos(Math.PI/4.0), -Math.Sin(Math.PI/4.0), 0), 3);

				Collection<Position> intPnts3 = new Collection<Position>();
				Collection<Position> intPnts4 = new Collection<Position>();
				GeometryIntersectionType res;
				line1.Intersect(nozzle, out intPnts3, out intPnts4, out res);

				endpos = new Position();
				// Their first intersection, endpos, is the sweep's corner; if none is found it
				// stays at the origin.
				if (intPnts3.Count > 0)
				{
					endpos = intPnts3[0];
				}
				// Two more lines through points 0.0001 either side of endpos give a second
				// intersection, tattoo, which CreateArc uses with those two points to round the
				// corner.
				line1 = Graphics3D.CreateLine(new Position(endpos.X - 0.0001, endpos.Y, endpos.Z), new Vector(0, 1, 0), 3);
				nozzle = Graphics3D.CreateLine(new Position(endpos.X + 0.0001 * Math.Cos(Math.PI/4.0), endpos.Y + 0.0001 * Math.Sin(Math.PI/4.0), endpos.Z), new Vector(-Math.Cos(Math.PI/4.0), Math.Sin(Math.PI/4.0), 0), 3);

				line1.Intersect(nozzle, out  intPnts3, out intPnts4, out res);
				Position tattoo = new Position();
				if (intPnts3.Count > 0)
				{
					tattoo = intPnts3[0];
				}

				// Sweep profile: a circle of radius 0.55·od[0] at the body's inner end, normal −X.
				circle = Graphics3D.CreateCircle(new Position(-parFacetoCenter + parA, 0, 0), new Vector(-1, 0, 0), 0.55 * od[0]);

				line1 = Graphics3D.CreateLine(new Position(-parFacetoCenter + parA, 0.55 * od[0], 0), new Position(endpos.X - 0.0001, endpos.Y, endpos.Z));
				nozzle = Graphics3D.CreateLine(new Position(endpos.X + 0.0001 * Math.Cos(Math.PI/4.0), endpos.Y + 0.0001 * Math.Sin(Math.PI/4.0), endpos.Z), 
					new Position((z - parA - 0.55 * od[0]) * Math.Cos(Math.PI/4.0), (z - parA + 0.55 * od[0]) * Math.Sin(Math.PI/4.0), 0));
				Arc3d arc = Graphics3D.CreateArc(tattoo, null, new Position(endpos.X - 0.0001, endpos.Y, endpos.Z), new Position(endpos.X + 0.0001 * Math.Cos(Math.PI/4.0), endpos.Y + 0.0001 * Math.Sin(Math.PI/4.0), endpos.Z));

				//Port 1 and Ring Outputs
				Collection<ICurve> composite = new Collection<ICurve>();
				// The path is the first segment up to just before endpos, the small arc, and the
				// second segment from just after endpos to the start point of the angled
				// construction line.
				composite.Add(line1);
				composite.Add(arc);
				composite.Add(nozzle);
				bodyPlace.Set(-parFacetoCenter + parA, 0.55 * od[0], 0);
				ComplexString3d completeString = Graphics3D.CreateComplexString(bodyPlace, composite);

				// Sweep with caps; bodies are named Output3_1, Output3_2 and so on, counting from
				// 1 unlike the other indexed names.
				ReadOnlyCollection<BusinessObject> ThirdBodies = Graphics3D.CreateBySingleSweepWCaps(completeString, circle, SkinningCornerOptions.Miter, SkinningBreakOptions.Intersect, SkinningCrossSectionStart.Transformed, true);
				int i = 1;

				foreach (BusinessObject iff in ThirdBodies)
				{
					m_Physical.Outputs.Add("Output3_" + i, iff);
					i++;
				}

				//Third insulation Output
				bodyPlace.Set(-parFacetoCenter + parA - parInsulationThickness, (z - parA) * Math.Cos(Math.PI/4.0) + 0.55 * od[0] * Math.Cos(Math.PI/4.0) + parInsulationThickness, 0.55 * od[0] + parInsulationThickness);
				// Insulation for the swept piece is a single box between two corners built from A,
				// z, 0.55·od[0] and the insulation thickness, symmetric in Z.
				endPlace.Set((z - parA) * Math.Cos(Math.PI/4.0) + 0.55 * od[0] * Math.Cos(Math.PI/4.0) + parInsulationThickness, -(0.55 * od[0] + parInsulationThickness), -bodyPlace.Z);
				m_Insulation.Outputs.Add("InsOutput3", Graphics3D.CreateBox(bodyPlace, endPlace));

                //Ports
				Position pos1 = new Position(-parFacetoCenter, 0, 0);
				Vector vec1 = new Vector(-1, 0, 0);
                Position pos2 = new Position(z * Math.Cos(Math.PI/4.0), z * Math.Sin(Math.PI/4.0), 0);
				Vector vec2 = new Vector(Math.Cos(Math.PI/4.0), Math.Sin(Math.PI/4.0), 0);
				// Port 1 at −FacetoCenter facing −X, port 2 at z facing out along 45 degrees.
				m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos1, vec1, true, true));
				m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos2, vec2, true, true));

                //Insulation for Ports
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[0], 0) == false)
				{
					// Port insulation here is added only for a nonzero flange thickness; each
					// spans flange plus insulation thickness at flange diameter plus twice the
					// insulation.
					Position bar1 = new Position(-parFacetoCenter + flangeThick[0] + parInsulationThickness, 0, 0);
					Position bar2 = new Position(-parFacetoCenter, 0, 0);
					m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(bar1, bar2, flangeDiam[0] + parInsulationThickness * 2, true));
				}
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[1], 0) == false)
				{
					Position bar1 = new Position(z * Math.Cos(Math.PI/4.0), z * Math.Sin(Math.PI/4.0), 0);
					Position bar2 = new Position((z - flangeThick[1] - parInsulationThickness) * Math.Cos(Math.PI/4.0), (z - flangeThick[1] - parInsulationThickness) * Math.Sin(Math.PI/4.0), 0);
					m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(bar1, bar2, flangeDiam[1] + parInsulationThickness * 2, true));
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		#endregion
        
		// CR-222253- Added new partdatabasis-3306 for expansion joint/ bend
		#region "PDB3306 "
		private void RunPDB3306(PipeComponent pipeComponent, SP3DConnection connection)
		{
			// Basis 3306: port 1 on −X with a straight od1 leg, a 45-degree bend of radius od1/2,
			// a short cone from od1 to od2, and a straight od2 run to port 2 on the 45-degree leg.
			double od1 = 0, cptOffset1 = 0, flangeDiam1 = 0, depth1 = 0, flangeThick1 = 0, od2 = 0, cptOffset2 = 0, flangeDiam2 = 0, depth2 = 0, flangeThick2 = 0;
			try
			{	
				 UtilityFunctions.CheckParameterForZeroValues(this,"Seat1toCenter", "Seat2toCenter");
				double dAngle = Math.PI / 4;
				UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref od1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
				UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref od2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

				// Bend radius is od1/2, so RefDist = od1/2 · tan(22.5°); with od1 0.2 it is about
				// 0.041.
				double RefDist = (od1 / 2.0) * Math.Tan(dAngle / 2);
				// Port 1 leg length: spigot plus remaining length, or Seat1toCenter when their sum
				// is zero.
				double coneLength = parSpigotLength + parLenExclusiveSpigot;
				if (UtilityFunctions.CompareDoubleEqualTo (coneLength, 0))
				{
					coneLength = parSeat1toCenter;
				}
                Position endCone, centerCone, startCone, endPos, startPos;
                endCone = new Position(-coneLength, 0, 0);
                startCone = new Position(-RefDist, 0, 0);
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(endCone, startCone, od1, true));
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(endCone, startCone, od1 + parInsulationThickness * 2.0, true));

                Circle3d bend = Graphics3D.CreateCircle(new Position(startCone.X, 0, 0), new Vector(1, 0, 0), od1 / 2.0);
                // Bend center is od1/2 above the bend start, so the revolved od1/2 circle touches
                // the revolution axis.
                centerCone = new Position(startCone.X, od1 / 2.0, 0);
                Vector axis = new Vector(0, 0, 1);
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateRevolution(bend, axis, centerCone, dAngle, true));
                m_Insulation.Outputs.Add("InsulatedBody2", Graphics3D.CreateRevolution(Graphics3D.CreateCircle(new Position(startCone.X, 0, 0), new Vector(1, 0, 0), od1 / 2.0 + parInsulationThickness), axis, centerCone, dAngle, true));

                //Cone 

                double coneExt = 0.1 * od1;
                // startCone.X is −RefDist, so the cone starts RefDist out along 45 degrees, where
                // the bend ends, and runs a further 0.1·od1 along that leg.
                startPos = new Position(startCone.X + RefDist + RefDist * Math.Cos(dAngle), RefDist * Math.Sin(dAngle), 0);
                endPos = new Position(startCone.X + RefDist + (RefDist + coneExt) * Math.Cos(dAngle), (RefDist + coneExt) * Math.Sin(dAngle), 0);

                m_Physical.Outputs.Add("Cone", Graphics3D.CreateCone(startPos, endPos, od1 / 2, od2 / 2, true));
                m_Insulation.Outputs.Add("InsCone", Graphics3D.CreateCone(startPos, endPos, od1 / 2.0 + parInsulationThickness, od2 / 2.0 + parInsulationThickness, true));


                //Cylinder      
                startPos.Set(endPos.X, endPos.Y, 0);
                // Straight od2 run from the cone end to flangeThick2 short of the port 2 seat
                // shifted by depth and cptOffset.
                endPos.Set((parSeat2toCenter + depth2 - cptOffset2 - flangeThick2) * Math.Cos(dAngle), (parSeat2toCenter + depth2 - cptOffset2 - flangeThick2) * Math.Sin(dAngle), 0);

                m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(startPos, endPos, od2, true));
                m_Insulation.Outputs.Add("InsCylinder", Graphics3D.CreateCylinder(startPos, endPos, od2 + parInsulationThickness * 2.0, true));


                // Ports at −coneLength on −X and at Seat2toCenter on the 45-degree leg.
                Position bodyCone = new Position(-coneLength, 0, 0);
                Vector coneVector = new Vector(-1, 0, 0);
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, bodyCone, coneVector, false, true));

                bodyCone.Set(parSeat2toCenter * Math.Cos(dAngle), parSeat2toCenter * Math.Sin(dAngle), 0);
                coneVector.Set(Math.Cos(dAngle), Math.Sin(dAngle), 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, bodyCone, coneVector, false, true));

                //Insulation 
                startCone.Set(-coneLength, 0, 0);
                // Port 1 insulation spans flange plus insulation thickness inward from the port at
                // the larger of od1 and flange diameter, shrinking to a 0.0001 piece when flange
                // thickness is zero.
                endCone.Set(-coneLength + flangeThick1 + parInsulationThickness, 0, 0);
                double pipeDiameter = Math.Max(od1, flangeDiam1) + parInsulationThickness * 2.0;
                //Note: cut back is computed only when the end prep is butt weld
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                {
                    endCone.Set(-coneLength + 0.0001, 0, 0);
                }
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(startCone, endCone, pipeDiameter, true));

                // Port 2 insulation ends at the shifted seat position and starts flange plus
                // insulation thickness before it; a zero flange thickness moves its end to 0.0001
                // short of Seat2toCenter instead.
                startPos.Set((parSeat2toCenter + depth2 - cptOffset2 - flangeThick2 - parInsulationThickness) * Math.Cos(dAngle), (parSeat2toCenter + depth2 - cptOffset2 - flangeThick2 - parInsulationThickness) * Math.Sin(dAngle), 0);
                endPos.Set((parSeat2toCenter + depth2 - cptOffset2) * Math.Cos(dAngle), (parSeat2toCenter + depth2 - cptOffset2) * Math.Sin(dAngle), 0);
                pipeDiameter = od2 + parInsulationThickness * 2.0;
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, od2))
                    pipeDiameter = flangeDiam2 + 2 * parInsulationThickness;
                //Note: cut back is computed only when the end prep is butt weld
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    endPos.Set((parSeat2toCenter - 0.0001) * Math.Cos(dAngle), (parSeat2toCenter - 0.0001) * Math.Sin(dAngle), 0);
                }
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(startPos, endPos, pipeDiameter, true));
            }
			catch (Exception e)
            {
                throw e;
            }
		}
		#endregion
    }
}
