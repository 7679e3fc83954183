/*
 * Builds the 3D graphics for a pipe clamp symbol. ConstructOutputs copies every symbol input into
 * a matching par field, reads the catalog part's PartDataBasis codelist value, and passes the
 * occurrence connection to the builder chosen for that basis. The builder for bases 1 and 430
 * reads only ClampDiameter and InsulationThickness. It adds a revolved ring body, two gusset
 * plates, a stem and a handle to the Physical aspect, and a cylinder plus a box to the Insulation
 * aspect. The par fields are the state shared between the two steps, so a builder must run after
 * they are filled.
 */
using System;
using System.Collections.ObjectModel;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Content.Support.Middle;
using Valnovex.SP3D.Support.Middle;   
using Valnovex.SP3D.Support.Middle.CrossSectionDefinitions;
using Valnovex.SP3D.ReferenceData.Piping.Middle;
using Valnovex.SP3D.SupportingProductEntities.Middle;
using Valnovex.SP3D.Graphics.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.NonCached)]
    [VariableOutputs]
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the symbol inputs. They are set at the start of each ConstructOutputs
        /// call and read by the basis builders, and they stay 0 until that call.
        /// </summary>
        private double parClampDiameter;
        private double parInsulationThickness;
        private double parClampLength;
        private double parClampWidth;
        private double parClampHeight;
        private double parBoltLength;
        private double parBoltDiameter;
        private double parClampInsideDiameter;
        private double parClampOutsideDiameter;
        private double parBoltCenterToCenter;
        private double parLugSeparation;
        private double parBoltPitch;
        private double parBoltLugWidth;
        private double parNumberofBoltEars;
        private double parFemaleNutHeight;
        private double parOffsetfromMechanicalJoint;
        private double parWidthAcrossFlats;
        private double parDiameter;

        //External inputs
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        //Symbol inputs
        [InputDouble(2, "ClampDiameter", "Clamp Diameter", 0.0, true)]
        public InputDouble m_ClampDiameter;

        /// <summary>
        /// A thickness of 1e-6 or less counts as no insulation, and both insulation outputs then
        /// become tiny bodies at the origin.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Body Insulation", 0.0)]
        public InputDouble m_InsulationThickness;

        [InputDouble(4, "ClampLength", "Clamp Length", 0.0, true)]
        public InputDouble m_ClampLength;

        [InputDouble(5, "ClampWidth", "Clamp Width", 0.0, true)]
        public InputDouble m_ClampWidth;

        [InputDouble(6, "ClampHeight", "Clamp Height", 0.0, true)]
        public InputDouble m_ClampHeight;

        [InputDouble(7, "BoltLength", "Bolt Length", 0.0, true)]
        public InputDouble m_BoltLength;

        [InputDouble(8, "BoltDiameter", "Bolt Diameter", 0.0, true)]
        public InputDouble m_BoltDiameter;

        [InputDouble(9, "ClampInsideDiameter", "Clamp Inside Diameter", 0.0, true)]
        public InputDouble m_ClampInsideDiameter;

        [InputDouble(10, "ClampOutsideDiameter", "Clamp Outside Diameter", 0.0, true)]
        public InputDouble m_ClampOutsideDiameter;

        [InputDouble(11, "BoltCenterToCenter", "Bolt Center To Center", 0.0, true)]
        public InputDouble m_BoltCenterToCenter;

        [InputDouble(12, "LugSeparation", "Lug Separation", 0.0, true)]
        public InputDouble m_LugSeparation;

        [InputDouble(13, "BoltPitch", "Bolt Pitch", 0.0, true)]
        public InputDouble m_BoltPitch;

        [InputDouble(14, "BoltLugWidth", "Bolt Lug Width", 0.0, true)]
        public InputDouble m_BoltLugWidth;

        [InputDouble(15, "NumberofBoltEars", "Number of Bolt Ears", 0.0, true)]
        public InputDouble m_NumberofBoltEars;

        [InputDouble(16, "FemaleNutHeight", "Female Nut Height", 0.0, true)]
        public InputDouble m_FemaleNutHeight;

        [InputDouble(17, "OffsetfromMechanicalJoint", "Offset from Mechanical Joint",0.0, true)]
        public InputDouble m_OffsetfromMechanicalJoint;

        [InputDouble(18, "WidthAcrossFlats", "Width Across Flats", 0.0, true)]
        public InputDouble m_WidthAcrossFlats;

		[InputDouble(19, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;

        //Symbol Outputs
		[SymbolOutput("ClampBody", "Clamp Body ")]
		[Aspect("Physical", "Physical", AspectID.SimplePhysical)]
		public AspectDefinition m_Physical;

  		/// <summary>
  		/// In the basis 1/430 builder, this aspect gets the body cylinder and the support box,
  		/// while the Physical aspect above gets the five clamp solids.
  		/// </summary>
  		[Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("ClampBodyInsulation", "Clamp Body Insulation")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Each new instance loads the common symbol functions before any outputs are built.
        /// </summary>
        public Clamp() : base()
        {
            //Load Common Symbol Functions
            CommonSymbolFunctionLoader.Load();

        }

        //-----------------------------------------------------------
        //Constructing outputs - Logic begins here.
        //-----------------------------------------------------------
        protected override void ConstructOutputs()
        {
            try
            {
            	//--------------------------------------------
                //Retrieve Parameters
                //--------------------------------------------
                parClampDiameter = m_ClampDiameter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parClampLength = m_ClampLength.Value;
                parClampWidth = m_ClampWidth.Value;
                parClampHeight = m_ClampHeight.Value;
				parBoltLength = m_BoltLength.Value;
				parBoltDiameter = m_BoltDiameter.Value;
				parClampInsideDiameter = m_ClampInsideDiameter.Value;
				parClampOutsideDiameter = m_ClampOutsideDiameter.Value;
				parBoltCenterToCenter = m_BoltCenterToCenter.Value;
				parLugSeparation = m_LugSeparation.Value;
				parBoltPitch = m_BoltPitch.Value;
				parBoltLugWidth = m_BoltLugWidth.Value;
				parNumberofBoltEars = m_NumberofBoltEars.Value;
				parFemaleNutHeight = m_FemaleNutHeight.Value;
				parOffsetfromMechanicalJoint = m_OffsetfromMechanicalJoint.Value;
				parWidthAcrossFlats = m_WidthAcrossFlats.Value;
                parDiameter = m_Diameter.Value;
                //--------------------------------------------
                //Symbol Logic
                //--------------------------------------------
                //Initialize connection
                SP3DConnection connection = this.OccurrenceConnection;

                //Retrieve part data basis
                PropertyValueCodelist PartDataBasis = (PropertyValueCodelist)this.partFclt.Value.GetPropertyValue("IJDPipeComponent", "PartDataBasis");
                // The explicit cast above throws InvalidCastException if the property value is not
                // a codelist. The integer code it holds picks the geometry.
                int basis = PartDataBasis.PropValue;
                
                // Each part data basis maps to exactly one builder, and 1 and 430 share the same
                // one. Any value not listed goes to the default branch.
                switch(basis)
                {
                    case 1:
                    case 430:
                        RunPDB1_430(connection);
                        break;
                    case 431:
                        RunPDB431(connection);
                        break;
                    case 432:
                        RunPDB432(connection);
                        break;
                    case 433:
                        RunPDB433(connection);
                        break;
                    case 434:
                        RunPDB434(connection);
                        break;
                    case 435:
                        RunPDB435(connection);
                        break;
                    case 436:
                        RunPDB436(connection);
                        break;
                    case 437:
                        RunPDB437(connection);
                        break;
                    case 438:
                        RunPDB438(connection);
                        break;
                    case 439:
                        RunPDB439(connection);
                        break;
                    case 440:
                        RunPDB440(connection);
                        break;
                    case 441:
                        RunPDB441(connection);
                        break;
                    case 2213:
                        RunPDB2213(connection);
                        break;
                    case 2071:
                        RunPDB2071(connection);
                        break;
                    case 2079:
                        RunPDB2079(connection);
                        break;
                    case 2382:
                        RunPDB2382(connection);
                        break;
                    case 2383:
                        RunPDB2383(connection);
                        break;
                    case 2384:
                        RunPDB2384(connection);
                        break;
                    case 2385:
                        RunPDB2385(connection);
                        break;
                    case 2386:
                        RunPDB2386(connection);
                        break;
                    case 3048:
                        RunPDB3048(connection);
                        break;
                    case 3049:
                        RunPDB3049(connection);
                        break;
                    default:
                        // No outputs are added for an unlisted basis; the helper receives this
                        // instance and the basis value.
                        UtilityFunctions.RaisePDBNotImplementedError(this, basis);
                        break;
                } 
            }
            catch(Exception exception)
            {
                throw (exception);
            }
        }

		/// <summary>
		/// Draws the clamp for bases 1 and 430. Every size is a fixed multiple of ClampDiameter D,
		/// except for the 0.004 floor on rib side height. The worked numbers below use D = 0.2 and
		/// InsulationThickness t = 0.025.
		/// </summary>
		private void RunPDB1_430(SP3DConnection connection)
        {
            try
            {
            	// D is checked before use. With D = 0, the floored ribsideheight of 0.004 would
            	// make the Sqrt argument below negative.
            	UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                // For D = 0.2, stemHalfHeight = handleHalfHeight = 0.015 and clampBodyHalfLength =
                // 2.02 × 0.015 + 0.03 = 0.0603. The profiles span x from −clampBodyHalfLength/2 to
                // +clampBodyHalfLength/2, so the body is 0.0603 long.
                double stemHalfHeight = 0.075 * parClampDiameter;
				double handleHalfHeight = stemHalfHeight;
				double clampBodyHalfLength = 2.02 * stemHalfHeight + handleHalfHeight + handleHalfHeight;
            
            	// The ring wall runs from 0.9 to 1.1 of the nominal radius. For D = 0.2 the inner
            	// radius is 0.09, the outer radius 0.11, and ribdepth (their difference) 0.02.
            	double clampInRadius = 0.90 * parClampDiameter/2.0;
            	double clampOutRadius = 1.10 * parClampDiameter/2.0;
				double ribdepth = (1.10 * parClampDiameter - 0.90 * parClampDiameter)/2.0;
             
            	// Rib side height is 2% of D with a floor of 0.004. D = 0.2 gives exactly 0.004,
            	// and D = 0.1 gives 0.002, which is raised to 0.004.
            	double ribsideheight =  parClampDiameter * 0.010 * 2.0; 
            	if( ribsideheight < 0.004 )
            	{
            		ribsideheight = 0.004;
            	}

            	// A chord of height ribsideheight meets the inner circle at distance √(rin² −
            	// (h/2)²), so sin(clampBodyAngularHalfExtent) = (h/2)/rin. For D = 0.2 this is
            	// √(0.0081 − 0.000004) ≈ 0.08998 and the angle is ≈ 0.0222 rad. It needs rin >
            	// h/2, which means D > about 0.0044 when the floor applies.
            	double topSideofRib_width = Math.Sqrt(clampInRadius * clampInRadius - ribsideheight * 0.5 * (ribsideheight * 0.5));
            	double clampBodyAngularHalfExtent = Math.Atan(ribsideheight * 0.5/topSideofRib_width); 
            	double clampSupportAngularHalfExtent = clampBodyAngularHalfExtent * 2.0;
            
            	// supportLength covers both plates, the gap between them and one stem height: 0.06
            	// + 0.04 + 0.004 = 0.104. supportWidth is the wall thickness along the plate plane
            	// plus 4·stemHalfHeight, ≈ 0.0800.
            	double supportLength = stemHalfHeight * 4.0 + ribdepth * 2.0 + ribsideheight;
            	double supportWidth = Math.Cos(clampBodyAngularHalfExtent) * (clampOutRadius - clampInRadius) + stemHalfHeight * 4.0;
            	double stemHeight = 	stemHalfHeight * 4.0;

            	// The sweep stops 2 × clampBodyAngularHalfExtent short of a full turn (≈ 2π −
            	// 0.0445 for D = 0.2). This leaves an opening in the ring where the gusset plates
            	// are placed.
            	double clampSupportEndAngle = 2.0 * Math.PI - clampSupportAngularHalfExtent;

            	//ClampSupport
            	System.Collections.ObjectModel.Collection<Position> arrayOfPoints = new Collection<Position>();
            	// The first point lies on the inner circle because rin·sin(angle) = h/2. The
            	// closed profile is a band from rin to rout along the full length, with the middle
            	// cut back to radius D/2 so that a lip of width handleHalfHeight remains at each
            	// end. The last point repeats the first.
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampOutRadius * Math.Cos(clampBodyAngularHalfExtent) ,  clampOutRadius * Math.Sin(clampBodyAngularHalfExtent) ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,  -clampOutRadius * Math.Cos(clampBodyAngularHalfExtent) ,  clampOutRadius * Math.Sin(clampBodyAngularHalfExtent) ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,   -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,   ribsideheight/2.0));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0 - handleHalfHeight,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0 - handleHalfHeight, -parClampDiameter/2.0 * Math.Cos(clampBodyAngularHalfExtent),  parClampDiameter/2.0 * Math.Sin(clampBodyAngularHalfExtent) ));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0 + handleHalfHeight, -parClampDiameter/2.0 * Math.Cos(clampBodyAngularHalfExtent),  parClampDiameter/2.0 * Math.Sin(clampBodyAngularHalfExtent) ));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0 + handleHalfHeight,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 ));
            	LineString3d physicalLine = Graphics3D.CreateLineString(arrayOfPoints);
            	// The profile is revolved about an axis along X through the origin by
            	// clampSupportEndAngle.
            	Revolution3d physicalClampBody = Graphics3D.CreateRevolution(physicalLine,  new Vector(-1.00, 0.00, 0.00),  new Position(0, 0, 0),  clampSupportEndAngle, true);
            	m_Physical.Outputs.Add("ClampBody", physicalClampBody);
                        
            	//UpperSupportGussetPlate
            	arrayOfPoints.Clear();
            	// The upper plate is a rectangle at y = −rin·cos(angle), spanning the body length
            	// and running from z = h/2 to h/2 + ribdepth (0.002 to 0.022). It is extruded
            	// along −Y by supportWidth.
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  ribsideheight/2.0 + ribdepth));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) , ribsideheight/2.0 + ribdepth));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) , ribsideheight/2.0 ));
            	physicalLine = Graphics3D.CreateLineString(arrayOfPoints);
            	Projection3d upperSupportGussetPlate = Graphics3D.CreateProjection(physicalLine,  new Vector(0.00, -1.00, 0.00),  supportWidth,  true);
            	m_Physical.Outputs.Add("UpperSup", upperSupportGussetPlate);

            	//LowerSupportGussetPlate
            	arrayOfPoints.Clear();
            	// The lower plate mirrors the upper one in z, so the opening between the two
            	// plates is exactly ribsideheight.
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  -ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) ,  -ribsideheight/2.0 ));
            	arrayOfPoints.Add(new Position(clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) , -ribsideheight/2.0 - ribdepth ));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) , -ribsideheight/2.0 - ribdepth));
            	arrayOfPoints.Add(new Position(-clampBodyHalfLength/2.0,  -clampInRadius * Math.Cos(clampBodyAngularHalfExtent) , -ribsideheight/2.0 ));
            	physicalLine = Graphics3D.CreateLineString(arrayOfPoints);
            	Projection3d lowerSupportGussetPlate = Graphics3D.CreateProjection(physicalLine,  new Vector(0.00, -1.00, 0.00),  supportWidth,  true);
            	m_Physical.Outputs.Add("LowSup", lowerSupportGussetPlate);

            	//TopStemforClampBody
            	Position Start = new Position( 0,  -clampOutRadius * Math.Cos(clampBodyAngularHalfExtent) - (supportWidth - ribdepth)*0.5,  -Math.Sin(clampBodyAngularHalfExtent) * clampInRadius - ribdepth ); 
            	Position End = new Position( Start.X ,  Start.Y ,  Start.Z + supportLength ); 
            	Projection3d topStem = Graphics3D.CreateCylinder(Start,End, stemHalfHeight, true);
            	m_Physical.Outputs.Add("Stem", topStem);

            	//HandleforClampyBody
            	Start.Set( -stemHeight/2.0,  -clampOutRadius * Math.Cos(clampBodyAngularHalfExtent) - (supportWidth - ribdepth)*0.5, -Math.Sin(clampBodyAngularHalfExtent) * clampInRadius - ribdepth + supportLength ); 
            	End.Set( stemHeight/2.0,  Start.Y ,  Start.Z ); 
            	Projection3d handle = Graphics3D.CreateCylinder(Start,End, stemHalfHeight, true);
            	m_Physical.Outputs.Add("Handle", handle);
                        
            	//Clamp Insulation
            	double clampInsulationOutsideDiameter = (2.0 * Math.Max(stemHalfHeight, 0.06 * parClampDiameter)) + 2.1 * clampOutRadius + 2.0 * parInsulationThickness;
            	// With insulation thicker than 1e-6, the cylinder runs along X and extends t past
            	// each body end (±0.05515 in the example). Otherwise a body 0.002 long with size
            	// 0.001 is added, so the ClampBodyInsulation output still exists.
            	if(UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
            	{
            		Start.Set(-clampBodyHalfLength/2.0 - parInsulationThickness, 0, 0);
            		End.Set(clampBodyHalfLength/2.0 + parInsulationThickness, 0, 0);
            	}
            	else
            	{
            		Start.Set(-0.001, 0, 0);
            		End.Set(0.001, 0, 0);
            		clampInsulationOutsideDiameter = 0.001;
            	}
            
            	Projection3d clampBodyInsulation = Graphics3D.CreateCylinder(Start,End, clampInsulationOutsideDiameter, true);
            	m_Insulation.Outputs.Add("ClampBodyInsulation", clampBodyInsulation);

            	//Clamp Support Insulation
				ribsideheight = parClampDiameter * 0.010 * 2.0;

            	// Box sizes for the example are length 0.0603 + 0.05 = 0.1103, width 0.06 + 0.025
            	// + 0.02 = 0.105 (t is added once here), and thickness 0.04 + 0.05 + 0.004 =
            	// 0.094.
            	double clampSupportInsulationLength = clampBodyHalfLength + 2.0 * parInsulationThickness;
            	double clampSupportInsulationWidth = 4.0 * stemHalfHeight + parInsulationThickness + (1.10 * parClampDiameter - 0.90 * parClampDiameter)/2.0;
            	double clampSupportInsulationthicness = 2.0 * ribdepth + 2.0 * parInsulationThickness + ribsideheight;
            
            	// In y, the box runs outward from the nominal pipe surface at −D/2 to −D/2 − width
            	// (−0.1 to −0.205). In z, it runs from −0.047 to 0.047 + 4.5·stemHalfHeight =
            	// 0.1145, which reaches above the stem.
            	Start.Set(-clampSupportInsulationLength/2.0, -parClampDiameter/2.0 , - clampSupportInsulationthicness/2.0);
            	End.Set(clampSupportInsulationLength/2.0, -parClampDiameter/2.0 - clampSupportInsulationWidth , clampSupportInsulationthicness/2.0 + 4.5 * stemHalfHeight);
            	// Without insulation, the box shrinks to a 0.002 cube at the origin, so the
            	// ClampSupportInsulation output is still added.
            	if(UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001) )
            	{
            		Start.Set(-0.001, -0.001, -0.001);
            		End.Set(0.001,0.001,0.001);
            	}
            
            	Projection3d clampSupportInsulation = Graphics3D.CreateBox(Start,End);
            	m_Insulation.Outputs.Add("ClampSupportInsulation", clampSupportInsulation);
            }
            catch (Exception e)
            {
                throw(e);
            }

        }
    }
}
