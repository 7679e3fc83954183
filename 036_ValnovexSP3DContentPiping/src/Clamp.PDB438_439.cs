/*
 * Builds the physical and insulation solids of a pipe clamp under two sizing rules, each in its
 * own private method that reads the clamp diameter and insulation thickness fields and adds named
 * shapes to m_Physical and m_Insulation. Each shape is sized by fixed fractions of the diameter: a
 * ring band revolved about the X axis, two cylinders along X outside the band, a stem joining
 * them, a revolved handle and two wing plates on the stem. The insulation outputs are a cylinder
 * over the band and a box over the saddle. When the thickness is at most 1E-06 these are replaced
 * by tiny shapes, so both outputs are added either way. RunPDB439 repeats the RunPDB438 geometry,
 * but it first divides the diameter field by 1.1 and uses a smaller width factor.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;


namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp : CustomSymbolDefinition
    {
        // Pipe Standard: PDB-433-438 pg 22
        private void RunPDB438(SP3DConnection connection)
        {
            try
            {
                // Validate the Clamp Diameter inputs are not zero
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                // Compute Local Variables
                double dClampDiameter = 0.085 * parClampDiameter;
                double dFlange = (1.1 * parClampDiameter - parClampDiameter) / 2;
                // Each clamp element is 0.085 of the clamp diameter wide: for D = 100 this gives
                // 8.5, and every lip, support, stem, handle and wing size below scales from it.
                double dWidth = dClampDiameter;
                // The overall axial length of the band is 4.02 widths, 34.17 for D = 100, and the
                // section below spans plus and minus half of it around the origin on X.
                double dTotalWidth = 2.02 * dWidth + dWidth + dWidth;
                // These values are used as radii, not diameters: 0.45D here and 0.55D for
                // dOuterDiameter, so 45 and 55 for D = 100.
                double dSealDiameter = 0.9 * parClampDiameter / 2;
                double dSealWidth = 1;
                double dOuterDiameter = dSealWidth * 1.1 * parClampDiameter / 2;
                // With dSealWidth fixed at 1, this is the radial band thickness 0.1D, the gap
                // between the two radii above.
                double dSealThickness = dSealWidth * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;              
                // Because dLength is zero, D6 equals dSealDiameter, D7 is atan(0) = 0, D8 is 0 and
                // dAngle is a full 2π. Every Cos(D7) and Sin(D7) factor in the section below
                // therefore reduces to 1 and 0.
                double dLength = 0;                
                double D6 = Math.Sqrt(dSealDiameter * dSealDiameter - dLength * 0.5 * (dLength * 0.5));
                double D7 = Math.Atan(dLength * 0.5 / D6);
                double D8 = D7 * 2;
                double D9 = dWidth * 4 + dSealThickness * 2 + dLength;
                double D10 = Math.Cos(D7) * (dOuterDiameter - dSealDiameter) + dWidth * 4;
                double D11 = dWidth;
                double D12 = dWidth * 4;
                // The revolution angle is one full turn less the opening 2·D7, and that opening is
                // nonzero only when dLength is.
                double dAngle = 2 * Math.PI - D8;
               
                
                // This is the closed nine-point half-section of the band, ending where it started,
                // lying at z = 0 on the -Y side. It runs the outer radius across the full width,
                // with an inner lip of radius 0.45D and width dWidth at each end, and between the
                // lips the bore steps out to D/2.
                Collection<Position> oLinePoints = new Collection<Position>();
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(D7), dOuterDiameter * Math.Sin(D7))); 
                oLinePoints.Add(new Position(dTotalWidth / 2, -dOuterDiameter * Math.Cos(D7), dOuterDiameter * Math.Sin(D7)));
                oLinePoints.Add(new Position(dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(dTotalWidth / 2 - dWidth, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(dTotalWidth / 2 - dWidth, -(parClampDiameter/2) * Math.Cos(D7), (parClampDiameter / 2) * Math.Sin(D7)));
                oLinePoints.Add(new Position(-dTotalWidth / 2 + dWidth, -(parClampDiameter/2) * Math.Cos(D7), (parClampDiameter / 2) * Math.Sin(D7)));
                oLinePoints.Add(new Position(-dTotalWidth / 2 + dWidth, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                // Revolving the section about the X axis through the origin by dAngle turns it
                // into the ring body.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oLinePoints), new Vector(-1, 0, 0), new Position(0, 0, 0), dAngle, true));

                // Each support cylinder is centred 0.75·dWidth further along -Y than the band's
                // outer surface point at the fixed angle constant from -Y toward +Z. With diameter
                // 1.5·dWidth, the cylinder surface passes through that point.
                Position oStartPosition = new Position(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth , dOuterDiameter * Math.Sin(0.3490658503988659));
                Position oEndPosition = new Position(dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, 1.5 * dWidth, true));

                // LowSup mirrors UpperSup across z = 0 by negating only Z. The two Position
                // objects are reused through Set, so their earlier values are gone after this.
                oStartPosition.Set(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                oEndPosition.Set(dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, 1.5 * dWidth, true));

                // The stem runs along Z at x = 0 and the supports' Y, from the lower support's
                // height to 4.2·dWidth above the upper one, with diameter 0.75·dWidth.
                double dDiameter = 0.75 * D11;
                oStartPosition.Set(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                oEndPosition.Set(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 4.2 * dWidth);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, dDiameter, true));

                // The handle section lies in the XZ plane at the stem's Y and starts and ends on
                // the stem axis at x = 0. Revolving it 2π about a Z-directed axis gives a stepped
                // solid: radius 0.7·dWidth for the first 1.5·dWidth, then a step out to dWidth, a
                // taper to 0.5·dWidth at 2.5·dWidth, and a neck up to 3·dWidth.
                oLinePoints.Clear();
                oLinePoints.Add(new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659)));
                oLinePoints.Add(new Position(-D11 * 0.7, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659)));
                oLinePoints.Add(new Position(-D11 * 0.7, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 1.5 * dWidth));
                oLinePoints.Add(new Position(-D11, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 1.5 * dWidth));
                oLinePoints.Add(new Position(-0.5 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth));
                oLinePoints.Add(new Position(-0.5 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                oLinePoints.Add(new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                // The axis point may be anywhere on the stem axis; the 3·dWidth height used here
                // is the top of the section.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oLinePoints), new Vector(0, 0, 1), new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth), 2 * Math.PI, true));

                // The wing outline has four curves that close: a vertical edge at x = 0.3·dWidth
                // from 2.5 to 3 widths above the upper support, a 1.5·dWidth line at π/6 from
                // vertical, a three-point arc, and a line back to the start. For D = 100 the
                // angled line ends at x = 1.05·8.5 ≈ 8.93.
                Collection<ICurve> oIcurveCol = new Collection<ICurve>();
                // The curves sit 0.5·dWidth along -Y from the band point, and the projection
                // extends 0.5·dWidth further along -Y. The plate therefore spans 0.5 to 1.0 widths
                // and is centred on the stem axis at 0.75·dWidth.
                Line3d oLine1 = Graphics3D.CreateLine(new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth), new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                oIcurveCol.Add(oLine1);
                Line3d oLine2 = Graphics3D.CreateLine(new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth), new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6)));
                oIcurveCol.Add(oLine2);
                Arc3d oArc = Graphics3D.CreateArc(new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6)), new Position(0.3 * dWidth + 0.25 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6) - 0.25 * dWidth), new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 4), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth + (1.5 * dWidth * Math.Cos(Math.PI / 4))));
                oIcurveCol.Add(oArc);
                Line3d oLine4 = Graphics3D.CreateLine(new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 4), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth + (1.5 * dWidth * Math.Cos(Math.PI / 4))), new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth));
                oIcurveCol.Add(oLine4);
                ComplexString3d oComplexstr = Graphics3D.CreateComplexString(oIcurveCol);
                m_Physical.Outputs.Add("Wings_1", Graphics3D.CreateProjection(oComplexstr, new Vector(0, -1, 0), 0.5 * dWidth, true));
                // A second, separate projection is built because Transform acts on oWing1 itself
                // (its result is not assigned). Transforming the instance already added as Wings_1
                // would move that output too.
                Projection3d oWing1 = Graphics3D.CreateProjection(oComplexstr, new Vector(0, -1, 0), 0.5 * dWidth, true);
                Matrix4X4 oMatrix1 = new Matrix4X4();
                // Only element 0 of the matrix is set to -1 before it is applied to the second
                // wing.
                oMatrix1.SetIndexValue(0, -1); 
                oWing1.Transform(oMatrix1);
                m_Physical.Outputs.Add("Wings_2", oWing1);

                // Compute Insulation
                double dClampDiaInsulation; 

                // With positive D, dClampDiameter (0.085D) is at least 0.06D, so the first branch
                // runs. For D = 100 and t = 5 this gives 17 + 115.5 + 10 = 142.5.
                if(UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(dClampDiameter, (0.06 * parClampDiameter))) 
                    dClampDiaInsulation = 2*dClampDiameter + 2.1 * dOuterDiameter + 2*parInsulationThickness;
                else
                    dClampDiaInsulation = 0.12*parClampDiameter + 2.1 * dOuterDiameter + 2*parInsulationThickness;

                // Insulation thicker than 1E-06 gives a cylinder along X covering the band width
                // plus t at each end, ±22.085 for D = 100 and t = 5.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1E-06))
                {
                    // Clamp Body Insulation
                    oStartPosition.Set(-dTotalWidth / 2 - parInsulationThickness, 0, 0);
                    oEndPosition.Set(dTotalWidth / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // At 1E-06 or below, the output is still added, but as a cylinder 0.002 long
                    // and 0.001 across at the origin, overwriting the diameter computed above.
                    oStartPosition.Set(-0.001, 0, 0);
                    oEndPosition.Set(0.001, 0, 0);
                    dClampDiaInsulation = 0.001;
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, dClampDiaInsulation, true));

                // The box spans X over the band width plus t. Y runs from -0.3D to -(D/2 +
                // 4·dWidth + t + 0.1D), where (1.1D - 0.9D)/2 is the 0.1D band thickness. For D =
                // 100 and t = 5, Y runs from -30 to -99.
                oStartPosition.Set(-dTotalWidth / 2 - parInsulationThickness,
                                   -0.3 * parClampDiameter,
                                   -dOuterDiameter * Math.Sin(0.3490658503988659) - parInsulationThickness);

                // Z runs from t below the lower support's height to 0.1D + dLength + 7.5·dWidth +
                // t above that same height.
                oEndPosition.Set(dTotalWidth / 2 + parInsulationThickness,
                                 -parClampDiameter / 2 - (dWidth * 4 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2),
                                 (-Math.Sin(0.3490658503988659)) * dOuterDiameter + dSealThickness + dLength + 7.5 * dWidth + parInsulationThickness);

                // This test is the complement of the one above: the box corners just computed are
                // replaced by a 0.002 cube at the origin, so ClampSupportInsulation is added
                // either way.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1E-06))
                {
                    oStartPosition.Set(-0.001, -0.001, -0.001);
                    oEndPosition.Set(0.001, 0.001, 0.001);
                }

                // Clamp Saddle Insulation

                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(oStartPosition, oEndPosition));                
            }
            catch (Exception e)
            {
                // Exceptions from validation or any geometry call reach the caller. Outputs added
                // before the failure stay in m_Physical and m_Insulation.
                throw e;
            }
        }


        /// <summary>
        /// Builds the same set of outputs as RunPDB438 with the same placement rules. The element
        /// width is 0.03 of the diameter as given, while everything else uses the diameter after
        /// dividing it by 1.1.
        /// </summary>
        private void RunPDB439(SP3DConnection connection)
        {
            try
            {
                // Validate the Clamp Diameter inputs are not zero
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                // Compute Local Variables
                double dClampDiameter = 0.03 * parClampDiameter; 
                // parClampDiameter is a field, so this overwrites it: every line below, and any
                // code reading the field after this method, sees the input divided by 1.1.
                // dClampDiameter above was taken before this. For example, an input of 110 becomes
                // 100 while dWidth stays 3.3.
                parClampDiameter = parClampDiameter / 1.1; // This line also differentiates code from 438
                double dFlange = (1.1 * parClampDiameter - parClampDiameter) / 2;
                double dWidth = dClampDiameter;
                // For an input of 110: dTotalWidth = 13.266, the radii are 45 and 55, and the band
                // thickness is 10. The ring radii follow the divided diameter while the element
                // widths follow the undivided one.
                double dTotalWidth = 2.02 * dWidth + dWidth + dWidth;
                double dSealDiameter = 0.9 * parClampDiameter / 2;
                double dSealWidth = 1;
                double dOuterDiameter = dSealWidth * 1.1 * parClampDiameter / 2;
                double dSealThickness = dSealWidth * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2; 
                double dLength = 0;                
                double D6 = Math.Sqrt(dSealDiameter * dSealDiameter - dLength * 0.5 * (dLength * 0.5));
                double D7 = Math.Atan(dLength * 0.5 / D6);
                double D8 = D7 * 2;
                // D9 = 4·dWidth + 2·band thickness + dLength, which is 13.2 + 20 = 33.2 for an
                // input of 110. Here it sets the stem height.
                double D9 = dWidth * 4 + dSealThickness * 2 + dLength;
                double D10 = Math.Cos(D7) * (dOuterDiameter - dSealDiameter) + dWidth * 4;
                double D11 = dWidth;
                double D12 = dWidth * 4;
                double dAngle = 2 * Math.PI - D8;
               
                
                // This is the same nine-point band section as in RunPDB438, sized from the divided
                // diameter.
                Collection<Position> oLinePoints = new Collection<Position>();
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(D7), dOuterDiameter * Math.Sin(D7))); 
                oLinePoints.Add(new Position(dTotalWidth / 2, -dOuterDiameter * Math.Cos(D7), dOuterDiameter * Math.Sin(D7)));
                oLinePoints.Add(new Position(dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(dTotalWidth / 2 - dWidth, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(dTotalWidth / 2 - dWidth, -(parClampDiameter/2) * Math.Cos(D7), (parClampDiameter / 2) * Math.Sin(D7)));
                oLinePoints.Add(new Position(-dTotalWidth / 2 + dWidth, -(parClampDiameter/2) * Math.Cos(D7), (parClampDiameter / 2) * Math.Sin(D7)));
                oLinePoints.Add(new Position(-dTotalWidth / 2 + dWidth, -dSealDiameter * Math.Cos(D7), dLength / 2));
                oLinePoints.Add(new Position(-dTotalWidth / 2, -dSealDiameter * Math.Cos(D7), dLength / 2));
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oLinePoints), new Vector(-1, 0, 0), new Position(0, 0, 0), dAngle, true));

                // The supports, handle and wings below use the same formulas as in RunPDB438, so
                // they shrink with the narrower dWidth.
                Position oStartPosition = new Position(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth , dOuterDiameter * Math.Sin(0.3490658503988659));
                Position oEndPosition = new Position(dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, 1.5 * dWidth, true));

                oStartPosition.Set(-dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                oEndPosition.Set(dTotalWidth / 2, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, 1.5 * dWidth, true));

                double dDiameter = 0.75 * D11;
                oStartPosition.Set(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, -dOuterDiameter * Math.Sin(0.3490658503988659));
                // The stem top is D9 above the upper support, 33.2 for an input of 110. The handle
                // and wings stay at their dWidth-based heights.
                oEndPosition.Set(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + D9); //This line differnetiates code from 438
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, dDiameter, true));

                oLinePoints.Clear();
                oLinePoints.Add(new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659)));
                oLinePoints.Add(new Position(-D11 * 0.7, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659)));
                oLinePoints.Add(new Position(-D11 * 0.7, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 1.5 * dWidth));
                oLinePoints.Add(new Position(-D11, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 1.5 * dWidth));
                oLinePoints.Add(new Position(-0.5 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth));
                oLinePoints.Add(new Position(-0.5 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                oLinePoints.Add(new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oLinePoints), new Vector(0, 0, 1), new Position(0, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.75 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth), 2 * Math.PI, true));

                Collection<ICurve> oIcurveCol = new Collection<ICurve>();
                Line3d oLine1 = Graphics3D.CreateLine(new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth), new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth));
                oIcurveCol.Add(oLine1);
                Line3d oLine2 = Graphics3D.CreateLine(new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth), new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6)));
                oIcurveCol.Add(oLine2);
                Arc3d oArc = Graphics3D.CreateArc(new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6)), new Position(0.3 * dWidth + 0.25 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 6), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 3.0 * dWidth + (1.5 * dWidth) * Math.Cos(Math.PI / 6) - 0.25 * dWidth), new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 4), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth + (1.5 * dWidth * Math.Cos(Math.PI / 4))));
                oIcurveCol.Add(oArc);
                Line3d oLine4 = Graphics3D.CreateLine(new Position(0.3 * dWidth + (1.5 * dWidth) * Math.Sin(Math.PI / 4), -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth + (1.5 * dWidth * Math.Cos(Math.PI / 4))), new Position(0.3 * dWidth, -dOuterDiameter * Math.Cos(0.3490658503988659) - 0.5 * dWidth, dOuterDiameter * Math.Sin(0.3490658503988659) + 2.5 * dWidth));
                oIcurveCol.Add(oLine4);
                ComplexString3d oComplexstr = Graphics3D.CreateComplexString(oIcurveCol);
                m_Physical.Outputs.Add("Wings_1", Graphics3D.CreateProjection(oComplexstr, new Vector(0, -1, 0), 0.5 * dWidth, true));
                // As above, this is a separate instance so that transforming it leaves Wings_1
                // unchanged.
                Projection3d oWing1 = Graphics3D.CreateProjection(oComplexstr, new Vector(0, -1, 0), 0.5 * dWidth, true);
                Matrix4X4 oMatrix1 = new Matrix4X4();
                // The matrix is reset to identity first, so after element 0 is set to -1, that
                // entry is the only one that differs from identity.
                oMatrix1.SetIdentity();
                oMatrix1.SetIndexValue(0, -1);
                oWing1.Transform(oMatrix1);
                m_Physical.Outputs.Add("Wings_2", oWing1);
                
                
                //Insulation Script
                
                //This part of code differentiates from 438
                double dClampDiameterCalc;
                // This width is taken from the divided diameter, so it is smaller than dWidth by
                // the factor 1.1: 3.0 against 3.3 for an input of 110.
                dClampDiameterCalc = 0.03 * parClampDiameter;
                // This is half of 4.02 times that width: 2.01·3.0 = 6.03 for an input of 110,
                // against dTotalWidth/2 = 6.633. Both insulation shapes use it for their X extent.
                double dHalfClampDiam = (2.02*dClampDiameterCalc + dClampDiameterCalc + dClampDiameterCalc)/2; 
               
                double dClampDiaInsulation;

                // With positive D', 0.03D' is below 0.06D', so the second branch runs: 0.12D' +
                // 1.155D' + 2t, which is 12 + 115.5 + 10 = 137.5 for D' = 100 and t = 5.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(dClampDiameterCalc, (0.06 * parClampDiameter)))
                    dClampDiaInsulation = 2 * dClampDiameterCalc + 2.1 * dOuterDiameter + 2 * parInsulationThickness;
                else
                    dClampDiaInsulation = 0.12 * parClampDiameter + 2.1 * dOuterDiameter + 2 * parInsulationThickness;

                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1E-06))
                {
                    // Clamp Body Insulation
                    oStartPosition.Set(-dHalfClampDiam - parInsulationThickness, 0, 0); 
                    // For D' = 100 and t = 5, the cylinder runs from -11.03 to 11.03 along X.
                    oEndPosition.Set(dHalfClampDiam + parInsulationThickness, 0, 0); //This line includes the dHalfClampDim value that is different in 438.
                }
                else 
                {
                    // Thin or zero insulation gives the same 0.002-long, 0.001-wide placeholder
                    // cylinder as in RunPDB438.
                    oStartPosition.Set(-0.001, 0, 0);
                    oEndPosition.Set(0.001, 0, 0);
                    dClampDiaInsulation = 0.001;
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, dClampDiaInsulation, true));

                oStartPosition.Set(-dHalfClampDiam - parInsulationThickness, //This line includes the dHalfClampDim value that it different in 438.
                                   -0.3 * parClampDiameter,
                                   -dOuterDiameter * Math.Sin(0.3490658503988659) - parInsulationThickness);

                // Y and Z use dClampDiameterCalc where RunPDB438 uses dWidth. For D' = 100 and t =
                // 5, the Y end is -50 - (12 + 5 + 10) = -77.
                oEndPosition.Set(dHalfClampDiam + parInsulationThickness, //This line includes the dHalfClampDim value that it different in 438.
                                 -parClampDiameter / 2 - (dClampDiameterCalc * 4 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2),
                                 (-Math.Sin(0.3490658503988659)) * dOuterDiameter + dSealThickness + dLength + 7.5 * dClampDiameterCalc + parInsulationThickness);

                // This is the complement of the thickness test above, so the placeholder cube
                // replaces the box only when the cylinder is also a placeholder.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 1E-06))
                {
                    oStartPosition.Set(-0.001, -0.001, -0.001);
                    oEndPosition.Set(0.001, 0.001, 0.001);
                }

                // Clamp Saddle Insulation

                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(oStartPosition, oEndPosition));
                
            }
            catch (Exception e)
            {
                // Failures reach the caller as in RunPDB438. By this point parClampDiameter may
                // already have been divided by 1.1.
                throw e;
            }
        }

    }
}
