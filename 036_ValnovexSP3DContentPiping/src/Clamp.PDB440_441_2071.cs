/*
 * Builds the 3D geometry for three pipe clamp variants. Each method scales its dimensions from the
 * member parameters for clamp diameter, length, width, height and insulation thickness, then adds
 * named solids to m_Physical.Outputs and m_Insulation.Outputs. The clamp ring comes from a closed
 * profile revolved about the X axis through the origin, and the flat plates and handles come from
 * closed profiles projected along an axis. Within each method one point collection and one pair of
 * Position objects are cleared or re-Set between solids, so every Set must happen before the
 * Create call that reads it. RunPDB440 overwrites parClampDiameter, and RunPDB2071 overwrites
 * parClampDiameter and may overwrite parClampWidth, so anything that reads those members
 * afterwards sees the changed values.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The Clamp symbol.
    /// </summary>
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds a split ring whose channel section is revolved short of a full turn, leaving a
        /// gap. It adds two plates along the gap's edges, a hinge cylinder on the opposite side, a
        /// stem and a looped handle below, then a cylinder and a box for insulation.
        /// </summary>
        void RunPDB440(SP3DConnection connection)
        {
            try
            {                                      	
                // Runs before any value is derived from ClampDiameter.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
				
				// ******************************************
				// Design calculations
				// ******************************************

				double handleThickness = 0.05 * parClampDiameter;
				// handleThickness above still used the entered diameter. From here on the member
				// holds the diameter divided by 1.1, and every later formula reads that value,
				// including the insulation formulas. Example: 0.11 gives a handleThickness of
				// 0.0055 and a parClampDiameter of 0.1.
				parClampDiameter = parClampDiameter / 1.1;
				// Also serves as the axial width of the two inner flanges in the body profile.
				double clampThickness = handleThickness;
				double clampWidth = parClampWidth;
				// Outside and inside diameters
				double extDiameter = parClampDiameter * 1.1 / 2;
				// Both values are used as radii from the X axis. With a scaled diameter of 0.1,
				// extDiameter is 0.055 and intDiameter is 0.04, which places the inner flange edge
				// inside the 0.05 radius used for the web.
				double intDiameter = parClampDiameter / 2.5;
				// Height of the semi-cylidrical part of the back of the clamp 
				double semiCylindricalPartOddsToBack = (parClampLength - parClampDiameter*1.1)*0.5;
				// Diameter of the split of the clamp (diameter of the hole)
				double splitHoleDiameter = parClampDiameter * 0.05;
				// Clamp split opening angle
				double cylinderCoordinate = Math.Sqrt(intDiameter * intDiameter - splitHoleDiameter * 0.5 * (splitHoleDiameter*0.5));
				// cylinderCoordinate is the leg of a right triangle with hypotenuse intDiameter
				// and opposite side half the split, so turningAngle is the angle at which a point
				// on the inner radius sits half a split above the Y axis. Example: intDiameter
				// 0.04 and splitHoleDiameter 0.005 give cylinderCoordinate ≈ 0.03992 and
				// turningAngle ≈ 0.0626 rad.
				double turningAngle = Math.Atan(splitHoleDiameter * 0.5 / cylinderCoordinate);
				// The angular width of the gap, about 0.125 rad in the example, centred on the
				// negative Y axis.
				double theta = turningAngle * 2;
				// Total length of the clamp at the very back
				double backLength = handleThickness*4 + 2*semiCylindricalPartOddsToBack + splitHoleDiameter;
				// The distance the support plates are projected along negative Y. It combines the
				// radial ring thickness at turningAngle with 0.7 times the length beyond 1.1 times
				// the scaled diameter. Example: ClampLength 0.15 gives 0.998·0.015 + 0.7·0.04 ≈
				// 0.043.
				double coordHelper = Math.Cos(turningAngle) * (extDiameter - intDiameter) + 0.7 * (parClampLength - parClampDiameter * 1.1);
				double bottomPlateThickness = handleThickness;         // Assume equal with the handle thickness as a rule

				// Revolving by 2π − θ (≈ 6.158 rad in the example) stops the ring one gap width
				// short, so the gap lines up with the support plates.
				double clampBodyRotAngle = 2*Math.PI - theta;          // Angle of rotation for the body rotation
				// Computed before the insulation check and replaced by 0.001 when there is no
				// insulation. Example: 0.6·0.04 + 0.11 + 2·thickness.
				double insulationDiam = 0.6 * (parClampLength - parClampDiameter * 1.1) + 2*extDiameter + 2*parInsulationThickness;
		      
				// ******************************************
				//  Create Clamp Body
				// ******************************************
				Collection<Position> objCPOC = new Collection<Position>(); 
				// Each profile point is (x, −r·cos a, r·sin a) for a radius r, so the whole
				// profile lies in the half-plane at turningAngle from the negative Y axis. The
				// first point's Z equals intDiameter·sin(turningAngle), which is half the split.
				// The nine points trace a channel: outer edges reach from intDiameter to
				// extDiameter, and the middle web between the flanges reaches only from
				// parClampDiameter/2 to extDiameter.
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-clampWidth / 2), -(extDiameter * Math.Cos(turningAngle)), (extDiameter * Math.Sin(turningAngle))));
				objCPOC.Add(new Position((clampWidth / 2), -(extDiameter * Math.Cos(turningAngle)), (extDiameter * Math.Sin(turningAngle))));
				objCPOC.Add(new Position((clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((clampWidth / 2 - clampThickness), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((clampWidth / 2 - clampThickness), -((parClampDiameter / 2) * Math.Cos(turningAngle)), (parClampDiameter / 2) * Math.Sin(turningAngle)));
				objCPOC.Add(new Position((-clampWidth / 2 + clampThickness), -((parClampDiameter / 2) * Math.Cos(turningAngle)), (parClampDiameter / 2) * Math.Sin(turningAngle)));
				objCPOC.Add(new Position((-clampWidth / 2 + clampThickness), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				// Repeats the first point so the line string is closed before it is revolved.
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
                // The axis points along negative X, so the sweep starts at the profile's
                // half-plane and turns away from the gap for 2π − θ.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(objCPOC), new Vector(-1.0, 0, 0), new Position(0, 0, 0), clampBodyRotAngle, true));
                // The collection is reused for each plate profile, so it must be emptied before
                // new points are added.
                objCPOC.Clear();
        
				// ******************************************
				//  Create Upper Support Plate
				// ******************************************
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				// The rectangle lies in the plane y = −intDiameter·cos(turningAngle), where the
				// ring's gap face meets the inner radius. It spans the clamp width in X and runs
				// from half the split upward by semiCylindricalPartOddsToBack in Z.
				objCPOC.Add(new Position((clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), ((splitHoleDiameter / 2) + semiCylindricalPartOddsToBack)));
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), ((splitHoleDiameter / 2) + semiCylindricalPartOddsToBack)));
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (splitHoleDiameter / 2)));
                // Projected along negative Y by coordHelper, so the plate starts at the ring and
                // extends outward past the split.
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(0, -1.0, 0), coordHelper, true));                
				// Clear the collection for reuse in Bottom Support Plate
				objCPOC.Clear();
                                                                                
				// ******************************************
				//  Create Lower Support Plate
				// ******************************************
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (-splitHoleDiameter / 2)));
				// Mirror of the upper plate in Z. Together the two plates leave a slot of height
				// splitHoleDiameter between them.
				objCPOC.Add(new Position((clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (-splitHoleDiameter / 2)));
				objCPOC.Add(new Position((clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), ((-splitHoleDiameter / 2) - semiCylindricalPartOddsToBack)));
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), ((-splitHoleDiameter / 2) - semiCylindricalPartOddsToBack)));
				objCPOC.Add(new Position((-clampWidth / 2), -(intDiameter * Math.Cos(turningAngle)), (-splitHoleDiameter / 2)));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(0, -1.0, 0), coordHelper, true));                        

				// c ******************************************
				// c  Create Stem
				// c ******************************************  
				// c  Create Hinge cylinder
				Position oRotatePosition1 = new Position(-clampWidth / 2, extDiameter, 0.0);
				// The hinge axis runs along X across the full clamp width at y = extDiameter, on
				// the side of the ring opposite the plates.
				Position oRotatePosition2 = new Position(clampWidth / 2, extDiameter, 0.0);   
                // The diameter is 0.6 times the length beyond 1.1 times the scaled diameter, 0.024
                // in the example.
                m_Physical.Outputs.Add("Hinge_1", Graphics3D.CreateCylinder(oRotatePosition1, oRotatePosition2, (0.6 * (parClampLength - parClampDiameter * 1.1)), true));                                                                            

				//  Use 1.5 diameter of handle to indicate
				//  size of dimple
				double dimpleDiameter = 1.5*bottomPlateThickness;

				//  Move stem up to provide support at the base             
				oRotatePosition1.Set(0, (-extDiameter - 0.35 * (parClampLength - parClampDiameter * 1.1)), (-Math.Sin(turningAngle) * (intDiameter) - (0.25 * (parClampLength - parClampDiameter * 1.1))));
				// The stem runs parallel to Z at the same X and Y, starting below the lower plate
				// and rising by backLength, which spans the handles, both plate heights and the
				// split.
				oRotatePosition2.Set(oRotatePosition1.X, oRotatePosition1.Y, (oRotatePosition1.Z + (backLength)));
                // These Position objects are reused later for the insulation, so the stem must be
                // created before they are Set again.
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(oRotatePosition1, oRotatePosition2, dimpleDiameter, true));   
				
				// c  *************************************************
				// c  Create handle along the stem
				// c  *************************************************
				double handleY = -extDiameter - 0.35 * (parClampLength - parClampDiameter * 1.1);
				// handleY matches the stem's Y, and handleZ sits one plate height plus one split
				// above the stem's reference Z, placing the handle loop near the upper plate.
				double handleZ = -Math.Sin(turningAngle) * intDiameter + semiCylindricalPartOddsToBack + splitHoleDiameter;
				Collection<ICurve> colHandle = new Collection<ICurve>();
				// The eight curves below all lie in the plane x = −handleThickness, and each one
				// starts where the previous one ended. Reordering them or changing any shared
				// endpoint would break the chain that forms one closed outline.
				ICurve objHandle;

				// c  First line up from the stem
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY + 1.5 * handleThickness, handleZ - 0.1 * handleThickness),
				                                  new Position(-handleThickness, handleY + 1.5 * handleThickness, handleZ + 3.6 * handleThickness));
				// From 0.1·h below handleZ to 3.6·h above it, at 1.5·h on the positive Y side of
				// the stem.
				colHandle.Add(objHandle);       

				// c  First curved corner
				objHandle = Graphics3D.CreateArc(new Position(-handleThickness, handleY + 1.5 * handleThickness, handleZ + 3.6 * handleThickness),
				                                 new Position(-handleThickness, handleY + 2 * handleThickness, handleZ + 4.5 * handleThickness),
				                                 new Position(-handleThickness, handleY + 3 * handleThickness, handleZ + 5 * handleThickness));
				// The arc passes through its middle point and widens the loop from 1.5·h to 3·h in
				// Y.
				colHandle.Add(objHandle);       

				// c  Second line up
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY + 3 * handleThickness, handleZ + 5 * handleThickness),
				                                  new Position(-handleThickness, handleY + 3 * handleThickness, handleZ + 7.5 * handleThickness));
				colHandle.Add(objHandle);       

				// c  Top of the handle - flat part         
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY + 3 * handleThickness, handleZ + 7.5 * handleThickness),
				                                  new Position(-handleThickness, handleY - 3 * handleThickness, handleZ + 7.5 * handleThickness));
				// The top runs across the full 6·h width of the loop at 7.5·h above handleZ.
				colHandle.Add(objHandle);       

				// c  First line down
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY - 3 * handleThickness, handleZ + 7.5 * handleThickness),
				                                  new Position(-handleThickness, handleY - 3 * handleThickness, handleZ + 5 * handleThickness));
				colHandle.Add(objHandle);       

				// c  Second curved corner
				objHandle = Graphics3D.CreateArc(new Position(-handleThickness, handleY - 3 * handleThickness, handleZ + 5 * handleThickness),
				                                 new Position(-handleThickness, handleY - 2 * handleThickness, handleZ + 4.5 * handleThickness),
				                                 new Position(-handleThickness, handleY - 1.5 * handleThickness, handleZ + 3.6 * handleThickness));
				// Mirror of the first corner on the negative Y side, narrowing back to 1.5·h.
				colHandle.Add(objHandle);       

				// c  Second line down to the stem
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY - 1.5 * handleThickness, handleZ + 3.6 * handleThickness),
				                                  new Position(-handleThickness, handleY - 1.5 * handleThickness, handleZ - 0.1 * handleThickness));
				colHandle.Add(objHandle);       

				// c  Bottom of the handle - closing line
				objHandle = Graphics3D.CreateLine(new Position(-handleThickness, handleY - 1.5 * handleThickness, handleZ - 0.1 * handleThickness),
				                                  new Position(-handleThickness, handleY + 1.5 * handleThickness, handleZ - 0.1 * handleThickness));
				// Returns to the first line's start point, closing the outline.
				colHandle.Add(objHandle);       

				// c  Set the construction line for the handle
				double extWidth = 2*handleThickness;

                // The outline starts at x = −handleThickness and is projected by 2·handleThickness
                // along positive X, so the handle solid is centred on x = 0.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(colHandle), new Vector(1.0, 0.0, 0.0), extWidth, true));


				// c  ******************************************
				// c  Create Insulation
				// c  ******************************************
                bool parInsulationThicknessBoolean = !UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001);
                // The flag is true when the thickness is at most 0.000001, so this branch, with
                // its double negation, runs only for a thickness above that tolerance. The
                // insulation cylinder then lies along X, extending one insulation thickness past
                // each side of the clamp width.
                if (!parInsulationThicknessBoolean)
				{
					// 'Create insulation around the clamp
					// Add three faces, top, side, and bottom for largest face of the clamp body
					oRotatePosition1.Set((-clampWidth / 2 - parInsulationThickness), 0, 0);
					oRotatePosition2.Set((clampWidth / 2 + parInsulationThickness), 0, 0);
				}
				else
				{
					// With no real insulation, a 0.002-long, 0.001-diameter cylinder is still
					// added, so the ClampBodyInsulation output is created in both branches.
					oRotatePosition1.Set(-0.001, 0, 0);
					oRotatePosition2.Set(0.001, 0, 0); 
					insulationDiam = 0.001;
				}
				m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(oRotatePosition1, oRotatePosition2, insulationDiam, true));

				// Add three faces of insulationthickness, top, side, and bottom to the support plates
				double supportAngle = 0.3490658503988659;     // 20 degrees
                // The box spans the clamp width plus the insulation thickness on each side in X.
                // In Y it runs from the pipe radius out past the plates. In Z it runs from below
                // the ring to the top of the handle (7.5·handleThickness) plus the insulation
                // thickness.
                oRotatePosition1.Set((-clampWidth / 2 - parInsulationThickness), (-parClampDiameter / 2), (-extDiameter * Math.Sin(supportAngle) - parInsulationThickness));
                oRotatePosition2.Set((clampWidth / 2 + parInsulationThickness), (-extDiameter * Math.Cos(supportAngle) - 0.7 * (parClampLength - parClampDiameter * 1.1) - parInsulationThickness), (-Math.Sin(supportAngle) * extDiameter + semiCylindricalPartOddsToBack + splitHoleDiameter + 7.5 * handleThickness + parInsulationThickness));
          
				// This test is the reverse of the one above: the flag is true for a thickness
				// above 0.000001, so the branch below runs only when there is no insulation.
				bool parInsulationBoolean = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001); 
				if(!parInsulationBoolean)
				{
					// Shrinks the box to a 0.002 cube at the origin, so ClampSupportInsulation is
					// still added.
					oRotatePosition1.Set(-0.001, -0.001, -0.001);
					oRotatePosition2.Set(0.001, 0.001, 0.001);
				}
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(oRotatePosition1, oRotatePosition2));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Builds a full, ungapped ring with a notched channel profile, two support plates, a
        /// vertical stem topped by a straight cylindrical handle, and insulation. Unlike RunPDB440,
        /// it leaves parClampDiameter unchanged.
        /// </summary>
        void RunPDB441(SP3DConnection connection)
        {
            try
            {
                // Checked before any value is derived from ClampDiameter.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
                                                                               
				// ******************************************
				// Design calculations
				// ******************************************
				double handleThickness = 0.095*parClampDiameter;                    // Yx
				// Equals 0.05 × ClampDiameter.
				double clampThickness = (1.1*parClampDiameter - parClampDiameter) / 2;
				// In this variant the clamp width equals the handle thickness. For D = 0.1,
				// handleThickness and clampWidth are both 0.0095.
				double clampWidth = handleThickness;
                //'Thickness of the clamp at the very back           
				double backLength = 2.02*handleThickness + clampWidth + clampWidth;     // Xx                 
                                                                 
                // Outside and inside diameters
				double extDiameter = 0.9*parClampDiameter / 2;         
                // Used below only as a multiplier of 1, so outDiameter is 0.55·D and filletPratio
                // is 0.1·D.
                double intDiameter = 1;
				double outDiameter = intDiameter*1.1*parClampDiameter / 2;           // DO                
				// This is the radial wall thickness between 0.45·D and 0.55·D, and it is also used
				// as each support plate's height. For D = 0.1 it is 0.01.
				double filletPratio = intDiameter*(1.1*parClampDiameter - 0.9*parClampDiameter) / 2;           
				// Diameter of the split of the clamp (diameter of the hole)
				double splitHoleDiameter = parClampDiameter*0.01*2;                   
				// The 0.02·D split is raised to a floor of 0.004. For D = 0.1 the computed 0.002
				// becomes 0.004, while D = 0.3 keeps 0.006.
				if (splitHoleDiameter < 0.004)
				{
					splitHoleDiameter = 0.004;              //Set a minimum value                    
				}
				// Clamp split opening angle                         
				double cylinderCoordinate = Math.Sqrt(extDiameter * extDiameter - splitHoleDiameter * 0.5 * (splitHoleDiameter * 0.5));            
                // Half-angle of the split seen at radius extDiameter. For D = 0.1: sqrt(0.045² −
                // 0.002²) ≈ 0.04496 and atan(0.002 / 0.04496) ≈ 0.0444 rad.
                double turningAngle = Math.Atan(splitHoleDiameter * 0.5 / cylinderCoordinate);
				double theta = turningAngle * 2;

				// Total length of the clamp at the very back
				// This is hypothetical since the handles should be flat with the back of the pipe   
                double backLengthHypothetical = handleThickness * 4 + filletPratio * 2 + splitHoleDiameter;                                     

				// The plate projection depth: the wall thickness at turningAngle plus four handle
				// thicknesses, ≈ 0.048 for D = 0.1.
				double coordHelper = Math.Cos(turningAngle) * (outDiameter - extDiameter) + handleThickness*4;
				double handleLength = handleThickness * 4;
				// With a full turn the body has no gap, although its profile starts at the split's
				// edge.
				double clampBodyRotAngle = 2*Math.PI;                       // full circle
                        
                
                // ******************************************
				//  Build Clamp Body
				// ******************************************            
				Collection<Position> objCPOC = new Collection<Position>(); 
				// The profile lies at angle turningAngle from the negative Y axis. The outer
				// corners run from 0.45·D to 0.55·D. The inner edge steps in to 0.405·D and then
				// to 0.47·D in the middle, with the step positions set as multiples of clampWidth
				// from each end.
				objCPOC.Add(new Position((-backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-backLength / 2), -outDiameter*Math.Cos(turningAngle), (outDiameter*Math.Sin(turningAngle))));
				objCPOC.Add(new Position((backLength / 2), -outDiameter*Math.Cos(turningAngle), (outDiameter*Math.Sin(turningAngle))));
				objCPOC.Add(new Position((backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((backLength / 2 - 0.7*clampWidth), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((backLength / 2 - 0.7*clampWidth), -0.9*extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((backLength / 2 - 1.2*clampWidth), -0.9*extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((backLength / 2 - 1.4*clampWidth), -(0.47*parClampDiameter)*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-backLength / 2 + 1.4*clampWidth), -(0.47*parClampDiameter)*Math.Cos(turningAngle), (splitHoleDiameter / 2)));// pipe width
				objCPOC.Add(new Position((-backLength / 2 + 1.2*clampWidth), -0.9*extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-backLength / 2 + 0.7*clampWidth), -0.9*extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-backLength / 2 + 0.7*clampWidth), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((-backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
                // Revolved about negative X through the origin by the full turn set above.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(objCPOC), new Vector(-1.0, 0.0, 0.0), new Position(0, 0, 0), clampBodyRotAngle, true));
            				
				// ******************************************
				//  Create Upper Support Plate
				// ******************************************
				objCPOC.Clear();
				objCPOC.Add(new Position((-backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				objCPOC.Add(new Position((backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
				// The plate is filletPratio tall, starting half a split above the Y axis.
				objCPOC.Add(new Position((backLength / 2), -extDiameter*Math.Cos(turningAngle), ((splitHoleDiameter / 2) + filletPratio)));
				objCPOC.Add(new Position((-backLength / 2), -extDiameter*Math.Cos(turningAngle), ((splitHoleDiameter / 2) + filletPratio)));
				objCPOC.Add(new Position((-backLength / 2), -extDiameter*Math.Cos(turningAngle), (splitHoleDiameter / 2)));
                // Projected coordHelper along negative Y, outward from the ring.
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(0, -1.0, 0), coordHelper, true));

				// ******************************************
				//  Create Lower Support Plate
				// ******************************************
				objCPOC.Clear();
                // Mirror of the upper plate below the split, so the two plates leave a gap of
                // splitHoleDiameter.
                objCPOC.Add(new Position((-backLength / 2), -extDiameter * Math.Cos(turningAngle), (-splitHoleDiameter / 2)));                                                  // 3
				objCPOC.Add(new Position((backLength / 2),  -extDiameter * Math.Cos(turningAngle), (-splitHoleDiameter / 2)));                                                  // 4
				objCPOC.Add(new Position((backLength / 2),  -extDiameter * Math.Cos(turningAngle), ((-splitHoleDiameter / 2) - filletPratio)));			                    // 5
				objCPOC.Add(new Position((-backLength / 2), -extDiameter * Math.Cos(turningAngle), ((-splitHoleDiameter / 2) - filletPratio)));			                    // 6
				objCPOC.Add(new Position((-backLength / 2), -extDiameter * Math.Cos(turningAngle), (-splitHoleDiameter / 2)));                                                   // 3
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(0, -1.0, 0), coordHelper, true));

				// ******************************************
				//  Create Stem
				// ******************************************
				// Vertical Stem linking and supporting plates
				Position origin;
				Position end;
				// Stem cylinder coords (base)
                origin = new Position(0, (-outDiameter*Math.Cos(turningAngle)) - ((coordHelper - filletPratio) * 0.5), (-Math.Sin(turningAngle) * extDiameter - filletPratio));

				// Stem cylinder coords (top)
				end = new Position(origin.X, origin.Y, (origin.Z + backLengthHypothetical));

				// Make a stem support cylinder
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(origin, end, handleThickness, true));

				// ******************************************
				//  Create Handle
				// ******************************************
				// Handle start
                origin.Set (-handleLength / 2, (-(outDiameter)*Math.Cos(turningAngle) - ((coordHelper - filletPratio)*0.5)),(-Math.Sin(turningAngle) * (extDiameter) - filletPratio  + backLengthHypothetical));
				// Handle end
                end.Set(handleLength / 2, origin.Y, origin.Z);

				// Make the handle cylinder
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(origin, end, handleThickness, true));


				// ******************************************
				//  Create Insulation
				// ******************************************            
				double parClampInsulationDiameter = !UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(handleThickness, 0.06 * parClampDiameter)
				                                    ? 0.12 * parClampDiameter + 2.1 * outDiameter + 2 * parInsulationThickness
				                                    : 2 * handleThickness + 2.1 * outDiameter + 2 * parInsulationThickness;
                // As in the other variants, true means the thickness is at most 0.000001, so the
                // first branch runs only when there is real insulation.
                bool parInsulationThicknessBoolean = !UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001);
                if (!parInsulationThicknessBoolean)
				{
					// 'Create insulation around the clamp
					// Add three faces, top, side, and bottom for largest face of the clamp body
					origin.Set((-backLength / 2 - parInsulationThickness), 0, 0);
					// The insulation cylinder lies on the X axis and spans backLength plus one
					// insulation thickness on each side.
					end.Set((backLength / 2 + parInsulationThickness), 0, 0);
				}
				else
				{
					origin.Set(-0.001, 0, 0);
					end.Set(0.001, 0, 0);
					// The placeholder keeps ClampBodyInsulation present when there is no
					// insulation.
					parClampInsulationDiameter = 0.001;
				}
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(origin, end, parClampInsulationDiameter, true));


				// Add 3 faces to the support plates
				double supportPlateThickness = parClampDiameter * 0.01 * 2;
				double parClampSupportInsulateBoxWidth = backLength + 2 * parInsulationThickness;
                // Four handle thicknesses, one insulation thickness and the 0.1·D wall, measured
                // outward from the pipe radius along negative Y.
                double parClampSupportInsulateBoxLength = handleThickness * 4 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;

                // Covers both plate heights, the plate thickness and insulation above and below.
                double parClampSupportInsulateBoxHeight = 2 * filletPratio + 2 * parInsulationThickness + supportPlateThickness;

				origin.Set (-parClampSupportInsulateBoxWidth / 2, -parClampDiameter / 2, -parClampSupportInsulateBoxHeight / 2);
				// The box's top is raised by 4.5·handleThickness above the plates, to cover the
				// stem and handle region.
				end.Set(parClampSupportInsulateBoxWidth / 2, -parClampDiameter / 2 - parClampSupportInsulateBoxLength, parClampSupportInsulateBoxHeight / 2 + handleThickness*4.5);

				// This flag is true only for a thickness above 0.000001, so the branch below runs
				// when there is no insulation.
				bool parInsulationBoolean = !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001); 
				if(!parInsulationBoolean)
				{
					// Collapses the box to a 0.002 cube at the origin, so ClampSupportInsulation
					// is still added.
					origin.Set(-0.001, -0.001, -0.001);
					end.Set(0.001, 0.001, 0.001);
				}
				m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(origin, end));
                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Builds a ring with a V-shaped inner notch, two wedge-shaped upper plates, an elliptical
        /// lower support, a stem and a trapezoidal handle. It adds only body insulation. All sizes
        /// derive from ClampHeight, and parClampWidth when nonzero.
        /// </summary>
        void RunPDB2071(SP3DConnection connection)
        {
            try
            {
				// ******************************************
				// Design calculations
				// ******************************************
                parClampDiameter = 0.8 * parClampHeight;
                double handleThickness = 0.05 * parClampDiameter;
                // A quarter of a handle thickness, 0.002 for a height of 0.2; it sets the width of
                // the body's inner shoulders.
                double clampThickness = handleThickness * 0.25;                                                                       

                // A zero width is replaced in the member itself by 0.15·ClampHeight, 0.03 for a
                // height of 0.2, and every later use reads that value.
                if (UtilityFunctions.CompareDoubleEqualTo(parClampWidth, 0.0)) parClampWidth = 0.15 * parClampHeight;
				double backLength = 0.75 * parClampWidth;
				// ≈ 0.045 for a diameter of 0.16, well inside the 0.08 pipe radius, so the body
				// profile spans from 0.045 to 0.08 in radius.
				double extDiameter =  0.5 * 0.5632 * parClampDiameter;      
				double pipeRadius = parClampDiameter / 2;
				double clampOffset = 0.5 * (parClampHeight - parClampDiameter);
				double stemRadius = 0.5 * backLength;
				// With a height of 0.2: 0.032 + 0.04 + 0.01125 = 0.08325. The stem is centred on z
				// = 0 with this length, and the handle sits at its top.
				double backLengthHypothetical = handleThickness*4 + clampOffset*2 + stemRadius;       // Hypothetical Thickness of the clamp at the very back

				// ******************************************
				//  Create Clamp Body
				// ******************************************
				Collection<Position> objCPOC = new Collection<Position>(); 

				// Every profile point has z = 0, so the profile lies in the X–Y plane below the
				// axis. The inner edge dips to a V at −0.36·height (−0.072 for a height of 0.2)
				// between x = ±handleThickness.
				objCPOC.Add(new Position(-backLength / 2, -extDiameter, 0));
				objCPOC.Add(new Position(-backLength / 2, -pipeRadius, 0));
				objCPOC.Add(new Position(backLength / 2, -pipeRadius, 0));
				objCPOC.Add(new Position(backLength / 2, -extDiameter, 0));
				objCPOC.Add(new Position(backLength / 2 - clampThickness, -extDiameter, 0));
				objCPOC.Add(new Position(handleThickness, -0.36 * parClampHeight, 0));		// center
				objCPOC.Add(new Position(-handleThickness, -0.36 * parClampHeight, 0));
				objCPOC.Add(new Position(-backLength / 2 + clampThickness, -extDiameter, 0));
				objCPOC.Add(new Position(-backLength / 2, -extDiameter, 0));
				double bodyRotationAngleInRadians = 2*Math.PI;

                // A full turn about the negative X axis, so the body has no gap.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(objCPOC), new Vector(-1.0, 0.0, 0.0), new Position(0, 0, 0), bodyRotationAngleInRadians, true));          
                
				// ******************************************
				//  Create Upper Support Plate
				// ******************************************

				// First parallel to X-Z plane                              
				objCPOC.Clear();  
				// The wedge profile lies in the plane x = −width/2 and is projected +X by the full
				// width, which centres it on x = 0. It sits on the negative Z side, from
				// −stemRadius/2 out to −backLength.
				objCPOC.Add(new Position((-parClampWidth / 2), extDiameter, (-stemRadius / 2)));
				objCPOC.Add(new Position((-parClampWidth / 2), (parClampHeight * 0.5), (-stemRadius / 2)));
				objCPOC.Add(new Position((-parClampWidth / 2), (parClampHeight * 0.5), -backLength));
				objCPOC.Add(new Position((-parClampWidth / 2), (0.7 * pipeRadius), -backLength));
				objCPOC.Add(new Position((-parClampWidth / 2), extDiameter, (-stemRadius / 2)));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(1.0, 0.0, 0.0), parClampWidth, true));


				// ******************************************
				//  Create Second Upper Support Plate
				// ******************************************
				  
				// First parallel to X-Z plane                      
				objCPOC.Clear();               
				// Mirror of the first plate on the positive Z side; the two plates leave a gap of
				// stemRadius around the stem.
				objCPOC.Add(new Position((-parClampWidth / 2), extDiameter, (stemRadius / 2)));
				objCPOC.Add(new Position((-parClampWidth / 2), (parClampHeight * 0.5), (stemRadius / 2)));
				objCPOC.Add(new Position((-parClampWidth / 2), (parClampHeight * 0.5), backLength));
				objCPOC.Add(new Position((-parClampWidth / 2), (0.7 * pipeRadius), backLength));
				objCPOC.Add(new Position((-parClampWidth / 2), extDiameter, (stemRadius / 2)));
                m_Physical.Outputs.Add("UpperSup2", Graphics3D.CreateProjection(Graphics3D.CreateLineString(objCPOC), new Vector(1.0, 0.0, 0.0), parClampWidth, true));      

				// ******************************************
				//  Create Lower Support: Ellipse
				// ******************************************
                double origX = parClampWidth / 2;
                // The ellipse is centred at y = −pipeRadius, on the side opposite the plates.
                double origY = pipeRadius;
                double dRadius1 = 0.25 * parClampDiameter;
                double dXPos = -origX;
                // dRadius1 is 0.2·height, and (0.5·height − 0.4·height) / dRadius1 works out to
                // 0.5 for any nonzero height. The ellipse is projected +X across the clamp width
                // from x = −width/2.
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateEllipse(new Position(dXPos, -origY, 0),
                                    new Vector(1, 0, 0), new Vector(0, 0, dRadius1), (parClampHeight* 0.5 - origY) / dRadius1), 
                                    new Vector(1.0, 0.0, 0.0), parClampWidth, true));   
                
				// ******************************************
				//  Create Stem
				// ******************************************
				// Vertical Stem linking and supporting plates
				// Stem cylinder coords (base)
                Position origin = new Position(0, (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)), (-backLengthHypothetical*0.5));
				// The stem runs along Z, centred on z = 0, at y = pipeRadius + 0.35·(height −
				// diameter), which is 0.094 for a height of 0.2.
				Position end = new Position(origin.X, origin.Y, (origin.Z + backLengthHypothetical));

				// Make a stem support cylinder
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(origin, end, handleThickness, true));

				// ******************************************
				//  Create Handle
				// ******************************************
                Collection<Position> handle = new Collection<Position>();


                // The five points form a closed trapezoid at x = −0.2·backLength. Its narrow side,
                // 1.2·handleThickness wide, sits at the stem's top, and it widens to
                // 4·handleThickness one handleThickness higher. The last point repeats the first.
                handle.Add(new Position(-0.2 * backLength, 
                            (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)) - 0.6 * handleThickness, 
                            backLengthHypothetical / 2));


                handle.Add(new Position(-0.2 * backLength, 
                            (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)) + 0.6 * handleThickness, 
                            backLengthHypothetical / 2));
               
                handle.Add(new Position(-0.2 * backLength, 
                            (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)) + 2 * handleThickness, 
                            backLengthHypothetical / 2 + handleThickness));
               
                handle.Add(new Position(-0.2 * backLength, 
                            (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)) - 2 * handleThickness, 
                            backLengthHypothetical / 2 + handleThickness));

                handle.Add(new Position(-0.2 * backLength, 
                            (pipeRadius + 0.35 * (parClampHeight - parClampDiameter)) - 0.6 * handleThickness, 
                            backLengthHypothetical / 2));

				// Make the handle
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateLineString(handle), new Vector(1.0, 0.0, 0.0), 
                                                                            0.4 * backLength, true));


				// ******************************************
				//  Create Insulation
				// ******************************************
				double parClampInsulationDiameter = !UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(handleThickness, 0.06 * parClampDiameter)
				                                    ? 0.12 * parClampDiameter + 2.1 * pipeRadius + 2 * parInsulationThickness
				                                    : 2 * handleThickness + 2.1 * pipeRadius + 2 * parInsulationThickness;
                // True when the thickness is at most 0.000001, so real insulation is built only in
                // the first branch.
                bool parInsulationThicknessBoolean = !UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001);
                if (!parInsulationThicknessBoolean)
				{
					// 'Create insulation around the clamp
					// Add three faces, top, side, and bottom for largest face of the clamp body
					origin.Set((-backLength / 2 - parInsulationThickness), 0, 0);
					// Spans backLength plus one insulation thickness on each side along X, using
					// pipeRadius in the diameter formula.
					end.Set((backLength / 2 + parInsulationThickness), 0, 0);
				}
				else
				{
					origin.Set(-0.001, 0, 0);
					end.Set(0.001, 0, 0);
					// The placeholder keeps ClampBodyInsulation present; this variant adds no
					// support-box insulation.
					parClampInsulationDiameter = 0.001;
				}
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(origin, end, parClampInsulationDiameter, true));

                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }      
    }
}
