/*
 * Defines a check valve symbol. It declares a catalog part, 34 numeric inputs, and two aspects:
 * Physical, with two nozzles and a body, and Insulation, with an insulated body. When outputs are
 * built, ConstructOutputs copies every input value into a matching private field. It then reads
 * the part data basis from the catalog part and hands the part and the occurrence connection to
 * one routine per basis or group of bases. The copied values and the basis are instance fields, so
 * the routine the switch calls can read them without parameters. The copying must therefore finish
 * before the switch runs.
 */
using System;


using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.2")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public partial class CheckValve : CustomSymbolDefinition
    {
        
        //Variables used to store the resolved value of Inputs
    private double                  parFacetoFace;
    /// <summary>
    /// Each field holds one resolved input value. All of them are filled at the start of
    /// ConstructOutputs and keep their values on the instance after that call returns.
    /// </summary>
    private double                  parInsulationThickness;
    private double                  parHandwheelAngle;
    private double                  parBodyDiameter;
    private double                  parPortVOffset;
    /// <summary>
    /// The name differs from its input here: this field takes the value of the input declared as B,
    /// not one named MajorBodyDiameter.
    /// </summary>
    private double                  parMajorBodyDiameter;
    private double                  parOffsetFrmValCen;
    private double                  parLength2;
    private double                  parOffsetfromPort1;
    private double                  parEqualizerClearance;
    private double                  parDiameter;
    private double                  parHeightFrmValCen;
    private double                  parWidth;
    private double                  parHeight;
    private double                  parPlugDiameter;
    private double                  parFlushDiameter1;
    private double                  parFlushDiameter2;
    private double                  parFlushDiameter;
    private double                  parA;
    private double                  parC;
    private double                  parD;
    private double                  parE;
    private double                  parValveFacetoFace;
    private double                  parNippleLength;
    private double                  parEndtoEnd;
    private double                  parXOffJacketInlet;
    private double                  parYOffJacketOutlet;
    private double                  parZOffJacketInlet;
    private double                  parYOffJacketInlet;
    private double                  parValveHeight;
    private double                  parFace1toCenter;
    private double                  parFace2toCenter;
    private double                  parFacetoCenter;
    private double                  parBranchLength;
    /// <summary>
    /// Holds the part data basis read from the catalog part. Its value alone picks the routine that
    /// builds the outputs, and an unlisted value ends in the not-implemented error.
    /// </summary>
    private int                     partDataBasis;
        
        //Declaration of Input
        //Declaration of Input Part object and properties have to be with in Begin and End tag
        [InputCatalogPart(1)]
        public InputCatalogPart m_Part;
		
        //Inputs
		[InputDouble(2, "FacetoFace", "Face to Face", 0.0, true)]
        public InputDouble m_FacetoFace;
		
        /// <summary>
        /// This is the only input declared without the trailing true argument. Its default is the
        /// nonzero 0.025.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
		
        [InputDouble(4, "HandwheelAngle", "Rotation of Operator", 0.0, true)]
        public InputDouble m_HandwheelAngle;
		
        /// <summary>
        /// This and PortVOffset, at 0.192 and 0.092, are the other two inputs with nonzero
        /// defaults. Every remaining input defaults to 0.0.
        /// </summary>
        [InputDouble(5, "BodyDiameter", "Body Diameter", 0.192, true)]
        public InputDouble m_BodyDiameter;
		
        [InputDouble(6, "PortVOffset", "Vertical Port Offset", 0.092, true)]
        public InputDouble m_PortVOffset;
		
        /// <summary>
        /// The short name B is the key this input is declared under. Its description reads Major
        /// Body Diameter, and ConstructOutputs stores it in parMajorBodyDiameter.
        /// </summary>
        [InputDouble(7, "B", "Major Body Diameter", 0.0, true)]
        public InputDouble m_B;
		
        [InputDouble(8, "OffsetFrmValCen", "Offset from Valve Centerline", 0.0, true)]
        public InputDouble m_OffsetFrmValCen;
		
        [InputDouble(9, "Length2", "Length2", 0.0, true)]
        public InputDouble m_Length2;
		
        [InputDouble(10, "OffsetfromPort1", "Offset from Port 1", 0.0, true)]
        public InputDouble m_OffsetfromPort1;
		
        [InputDouble(11, "EqualizerClearance", "Equalizer Clearance", 0.0, true)]
        public InputDouble m_EqualizerClearance;
		
        [InputDouble(12, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;
		
        [InputDouble(13, "HeightFrmValCen", "Height from Valve Centerline", 0.0, true)]
        public InputDouble m_HeightFrmValCen;
		
        [InputDouble(14, "Width", "Width", 0.0, true)]
        public InputDouble m_Width;
		
        [InputDouble(15, "Height", "Height", 0.0, true)]
        public InputDouble m_Height;
		
        [InputDouble(16, "PlugDiameter", "Plug Diameter", 0.0, true)]
        public InputDouble m_PlugDiameter;
		
        [InputDouble(17, "FlushDiameter1", "Flush Diameter 1", 0.0, true)]
        public InputDouble m_FlushDiameter1;
		
        [InputDouble(18, "FlushDiameter2", "Flush Diameter 2", 0.0, true)]
        public InputDouble m_FlushDiameter2;
		
        [InputDouble(19, "FlushDiameter", "Flush Diameter", 0.0, true)]
        public InputDouble m_FlushDiameter;
		
        /// <summary>
        /// The single-letter inputs A, C, D and E are copied as they stand into parA, parC, parD
        /// and parE.
        /// </summary>
        [InputDouble(20, "A", "A", 0.0, true)]
        public InputDouble m_A;
		
        [InputDouble(21, "C", "C", 0.0, true)]
        public InputDouble m_C;
		
        [InputDouble(22, "D", "D", 0.0, true)]
        public InputDouble m_D;
		
        [InputDouble(23, "E", "E", 0.0, true)]
        public InputDouble m_E;
		
        [InputDouble(24, "ValveFacetoFace", "Valve Face to Face", 0.0, true)]
        public InputDouble m_ValveFacetoFace;
		
        [InputDouble(25, "NippleLength", "Nipple Length", 0.0, true)]
        public InputDouble m_NippleLength;
		
        [InputDouble(26, "EndtoEnd", "End to End", 0.0, true)]
        public InputDouble m_EndtoEnd;
		
        /// <summary>
        /// These four jacket offsets use their names as their descriptions. This method only copies
        /// them into the same-named fields.
        /// </summary>
        [InputDouble(27, "XOffJacketInlet", "XOffJacketInlet", 0.0, true)]
        public InputDouble m_XOffJacketInlet;
		
        [InputDouble(28, "YOffJacketOutlet", "YOffJacketOutlet", 0.0, true)]
        public InputDouble m_YOffJacketOutlet;
		
        [InputDouble(29, "ZOffJacketInlet", "ZOffJacketInlet", 0.0, true)]
        public InputDouble m_ZOffJacketInlet;
		
        [InputDouble(30, "YOffJacketInlet", "YOffJacketInlet", 0.0, true)]
        public InputDouble m_YOffJacketInlet;
		
        [InputDouble(31, "ValveHeight", "Valve height", 0.0, true)]
        public InputDouble m_ValveHeight;
		
        [InputDouble(32, "Face1toCenter", "Face to Center Port 1", 0.0, true)]
        public InputDouble m_Face1toCenter;
		
        [InputDouble(33, "Face2toCenter", "Face to Center Port 2", 0.0, true)]
        public InputDouble m_Face2toCenter;
		
        [InputDouble(34, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;
		
        /// <summary>
        /// This is the last input, at index 35. Input indices run without gaps from the catalog
        /// part at 1 through here.
        /// </summary>
        [InputDouble(35, "BranchLength", "Branch Length", 0.0, true)]
        public InputDouble m_BranchLength;
        //Declaration of aspect and its output
        //Aspect declaration along with its SmartPlantID i.e. AspectID--will be same throughout revisions even if name is renamed.
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("Body", "Check Valve Body")]
        [Aspect("Physical", "Physical", AspectID = Valnovex.SP3D.Common.Middle.AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;
        // Added output "InsulatedBody" which was not linked with any symbol properties
        [SymbolOutput("InsulatedBody", "Check Valve Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID = Valnovex.SP3D.Common.Middle.AspectID.SimplePhysical_Insulation)]
        public AspectDefinition m_Insulation;
		

  //----------------------------------------------------------------------------
        public CheckValve()
        {
   // Loads the shared symbol functions when the symbol object is created, so the load has already
   // run before ConstructOutputs is called.
   CommonSymbolFunctionLoader.Load();
        }
        /// <summary>
        /// Builds the declared outputs for one occurrence in two steps: first it resolves every
        /// input into a field, then it branches on the part data basis.
        /// </summary>
        protected override void ConstructOutputs()
        {
            // Any exception raised by the part cast, an input read or the chosen routine is caught
            // below and thrown again.
            try
            {
                // Cast the part object to PipeComponent
             PipeComponent oPipeComponent = (PipeComponent)m_Part.Value;
                // m_Part.Value must be a PipeComponent, or the cast above throws
                // InvalidCastException. The connection is fetched once and passed with the part to
                // whichever routine the switch picks.
                SP3DConnection con = OccurrenceConnection;
             // Every input is copied whatever the basis. Each routine therefore finds the full set
             // of values in fields, including those its basis may not use.
             parFacetoFace = m_FacetoFace.Value;
             parInsulationThickness = m_InsulationThickness.Value;
             parHandwheelAngle = m_HandwheelAngle.Value;
             parBodyDiameter = m_BodyDiameter.Value;
             parPortVOffset = m_PortVOffset.Value;
             parMajorBodyDiameter = m_B.Value;
             parOffsetFrmValCen = m_OffsetFrmValCen.Value;
             parLength2 = m_Length2.Value;
             parOffsetfromPort1 = m_OffsetfromPort1.Value;
             parEqualizerClearance = m_EqualizerClearance.Value;
             parDiameter = m_Diameter.Value;
             parHeightFrmValCen = m_HeightFrmValCen.Value;
             parWidth = m_Width.Value;
             parHeight = m_Height.Value;
             parPlugDiameter = m_PlugDiameter.Value;
             parFlushDiameter1 = m_FlushDiameter1.Value;
             parFlushDiameter2 = m_FlushDiameter2.Value;
             parFlushDiameter = m_FlushDiameter.Value;
             parA = m_A.Value;
             parC = m_C.Value;
             parD = m_D.Value;
             parE = m_E.Value;
             parValveFacetoFace = m_ValveFacetoFace.Value;
             parNippleLength = m_NippleLength.Value;
             parEndtoEnd = m_EndtoEnd.Value;
             parXOffJacketInlet = m_XOffJacketInlet.Value;
             parYOffJacketOutlet = m_YOffJacketOutlet.Value;
             parZOffJacketInlet = m_ZOffJacketInlet.Value;
             parYOffJacketInlet = m_YOffJacketInlet.Value;
             parValveHeight = m_ValveHeight.Value;
             parFace1toCenter = m_Face1toCenter.Value;
             parFace2toCenter = m_Face2toCenter.Value;
             parFacetoCenter = m_FacetoCenter.Value;
             parBranchLength = m_BranchLength.Value;
                
                // Get the Part Data Basis value
                partDataBasis = oPipeComponent.PartDataBasis;
                // Stacked cases share one routine. For example, bases 5 and 10 both reach
                // runPDB5_10. Cases match by value, so their order in the switch has no effect.
                switch(partDataBasis)
                {
                    // Two bases, 5 and 10, fall through to the same routine.
                    case 5: // PARTDC204
                    case 10: 
                        runPDB5_10( oPipeComponent, con );
                        break;
                        
                    case 13: // PARTDC209
                        runPDB13( oPipeComponent, con );
                        break;

                    // Three consecutive bases, 385 to 387, all fall through to one routine.
                    case 385:  // PARTDC693
                    case 386: // PARTDC694
                    case 387: // PARTDC695
                        runPDB385_386_387( oPipeComponent, con );
                        break;

                    // case 2021 added for body diameter, TR#100196
                    case 455: // PARTDC797
                    // Five bases reach this routine, including 2021, which lies well outside the
                    // 455 to 456 range.
                    case 456: // PARTDC798
                    case 2021: // PARTDC798
                    case 2046: // PARTDC799
                    case 2047: // PARTDC800
                        RunPDB455_456_2021_2046_2047( oPipeComponent, con );
                        break;

                    // From here on, most bases have a routine of their own that is named after the
                    // single basis number.
                    case 2142: // PARTDC1484
                        RunPDB2142( oPipeComponent, con );
                        break;
                        
                    case 2143: // PARTDC1485
                        RunPDB2143( oPipeComponent, con );
                        break;

                    case 2144: // PARTDC1486
                        RunPDB2144( oPipeComponent, con );
                        break;
                    case 2157: // PARTDC1499
                    // 2157 and 2199 share a routine, while 2198, which lies between them, has its
                    // own routine below.
                    case 2199: // PARTDC1541
                        RunPDB2157_2199( oPipeComponent, con );
                        break;
                    case 2198: // PARTDC1540
                        RunPDB2198( oPipeComponent, con );
                        break;
                    case 2200: // PARTDC1542
                        RunPDB2200( oPipeComponent, con );
                        break;
                    case 2232: // PARTDC1574
                        RunPDB2232( oPipeComponent, con );
                        break;
                        
                    case 2255: // PARTDC1597
                        RunPDB2255( oPipeComponent, con );
                        break;

                    case 2256: // PARTDC1598
                        RunPDB2256( oPipeComponent, con );
                        break;

                    case 2258: // PARTDC1600
                        RunPDB2258( oPipeComponent, con );
                        break;
                    // The bases 2267 to 2271 are consecutive but each calls a separate routine.
                    case 2267: // PARTDC1610nA
                        RunPDB2267( oPipeComponent, con );
                        break;
                        
                    case 2268: // PARTDC1610nB
                        RunPDB2268( oPipeComponent, con );
                        break;

                    case 2269: // PARTDC1610nC
                        RunPDB2269( oPipeComponent, con );
                        break;

                    case 2270: // PARTDC1610nD
                        RunPDB2270( oPipeComponent, con );
                        break;
                        
                    case 2271: // PARTDC1610nE
                        RunPDB2271( oPipeComponent, con );
                        break;

                    case 2381: // PARTDC1610fG
                        RunPDB2381( oPipeComponent, con );
                        break;

                    case 2459: // PARTDC1754
                        RunPDB2459( oPipeComponent, con );
                        break;
                    case 2469: // PARTDC1780(1)
                        RunPDB2469( oPipeComponent, con );
                        break;
                    case 2470: // PARTDC1780(2)
                        RunPDB2470( oPipeComponent, con );
                        break;
                    case 2856: // PARTDC2131
                    // 2856 falls through to 2857, so a catalog part carrying either number is
                    // handled by the same routine.
                    case 2857: // PARTDC2131s
	  	                // Check valve part data basis 2856 was changed from 2856 to 2857 in Catalog. 
	  		            // So added fix for TR# 170043.
                            RunPDB2856_2857( oPipeComponent,con);
                        break;
			
                    case 2858: // PARTDC2136
	  		        // Check valve part data basis 2858 was changed from 2858 to 2859 in Catalog. 
	  		        // So added fix for TR# 170043.
                    case 2859: // PARTDC2136s
			
                            // 2858 falls through past the comment lines to the 2859 label, so both
                            // values call this routine.
                            RunPDB2858_2859( oPipeComponent,con);
			
                        break;

                    case 2860: // PARTDC2137
	  		        // Check valve part data basis 2860 was changed from 2860 to 2861 in Catalog. 
	  		        // So added fix for TR# 170043.
                    case 2861: // PARTDC2137s 
			
                            // As with the pair above, 2860 falls through to 2861 and both call the
                            // same routine.
                            RunPDB2860_2861( oPipeComponent,con);
			
                        break;

                    // Check Valve, TR # 118003 
                    case 3124:   //parTDC475317c1
                        // These four cases appear out of numeric order, as 3124, 3146, 3125 and
                        // 3183. Matching is by value, so moving them changes nothing.
                        RunPDB3124(oPipeComponent, con );
                        break;
                   
                 
				    case 3146:   //parTDC475317c2
                        RunPDB3146(oPipeComponent, con );
                        break;
                   
				    case 3125:   //parTDC475317c3
                        RunPDB3125(oPipeComponent, con );
                        break;
											
                   
				    case 3183:  //parTDC480612
                        RunPDB3183(oPipeComponent, con );
                        break;
                         // Any basis not listed above reaches here, including 0 or a negative
                         // value. The shared error routine receives this symbol and the basis
                         // number.
                         default:                    
                        // No routine runs on this path, so no outputs are built for an unlisted
                        // basis.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;




                }
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception to the caller of ConstructOutputs, so a failed
                // build is never silently ignored here.
                throw ex;
            }
        }

    }
}
