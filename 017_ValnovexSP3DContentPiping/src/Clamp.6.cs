/*
 * Builds the 3D graphics for four clamp variants. Each private routine derives its dimensions from
 * the clamp parameters, traces closed outlines as Position lists, and turns them into solids with
 * Graphics3D by revolving or projecting them, or creates cylinders and boxes directly. Every solid
 * is added under a fixed name to the physical outputs, or to the insulation outputs. When the
 * insulation thickness is 1e-6 or less, a 0.001-sized solid is still added to the insulation
 * outputs. RunPDB2071 writes back to the shared parClampDiameter and parClampWidth members, so
 * later reads of those members see the derived values.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp : CustomSymbolDefinition
    {
        #region "Private Methods"

        /// <summary>
        /// Symbol Definition for PDB-441
        /// </summary>
        private void RunPDB441(SP3DConnection connection)
        {
            try
            {
                // The diameter check runs before any geometry is derived, because every size below
                // scales with parClampDiameter.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
                //====================================================
                // Construction of Symbols
                //====================================================
                //----------------------------------------------------
                double rod_Diameter = 0.095 * parClampDiameter; //fixed value
                double clamp_Thickness = (1.1 * parClampDiameter - parClampDiameter) / 2;
                double clamp_Width = rod_Diameter;
                // For parClampDiameter = 0.1, rod_Diameter is 0.0095 and clamp_Length is
                // 2.02*0.0095 + 2*0.0095 = 0.03819.
                double clamp_Length = 2.02 * rod_Diameter + clamp_Width + clamp_Width;
                //----------------------------------------------------
                double pipe_Dia = 0.9 * parClampDiameter / 2;       //Pipe
                double clamp_Factor = 1;
                double clamp_Dia = clamp_Factor * 1.1 * parClampDiameter / 2;  //Pipe+Thickness/2
                double clamp_Hight = clamp_Factor * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;

                double shoulder = (2 * parClampDiameter) * 1 / 100;
                // The shoulder is the gap between the upper and lower supports, set to 2% of the
                // diameter with a 0.004 minimum. For diameter 0.1 the raw 0.002 is raised to
                // 0.004.
                if (shoulder < 0.004) { shoulder = 0.004; }
                // This is the half-chord where a gap of width shoulder cuts the pipe circle. If
                // pipe_Dia is below shoulder/2, the square root yields NaN. With the 0.004
                // minimum, that happens for any diameter under about 0.00444. For diameter 0.1:
                // sqrt(0.045² − 0.002²) ≈ 0.044956.
                double x_length = Math.Sqrt(pipe_Dia * pipe_Dia - shoulder * 0.5 * (shoulder * 0.5));
                // y_angle is the half-angle the shoulder gap subtends at the pipe axis. It is
                // about 0.0445 rad for diameter 0.1, and the profile and stem coordinates use its
                // cosine and sine.
                double y_angle = Math.Atan(shoulder * 0.5 / x_length);
                double x_Angle = y_angle * 2;
                //-----------------------------------------------------------------

                double stem_length = 4 * rod_Diameter + clamp_Hight + clamp_Hight + shoulder;
                // The supports reach the band's radial depth plus four rod diameters: about 0.01 +
                // 0.038 = 0.048 for diameter 0.1. Stem length is 0.038 + 2*0.01 + 0.004 = 0.062.
                double length_Clamp_Base = Math.Cos(y_angle) * (clamp_Dia - pipe_Dia) + (4 * rod_Diameter);
                double stem_Dia = rod_Diameter;
                double support_Dia = rod_Diameter;
                double support_Depth = rod_Diameter * 4;
                double revAngle = 2 * Math.PI;
                //----------------------------------------------------
                //Since symbol is held from top, create the symbol with negative Y offset;
                Collection<Position> pos = new Collection<Position>();
                // The closed profile, whose first and last points coincide, lies in the plane Z =
                // shoulder/2 apart from the two outer-band corners. It runs from the pipe radius
                // out to clamp_Dia across the full clamp length, then back with two inward steps
                // near each end. These steps reach down to 0.47 times the diameter in the middle.
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(-clamp_Length / 2.0, -clamp_Dia * Math.Cos(y_angle), clamp_Dia * Math.Sin(y_angle)));
                pos.Add(new Position(clamp_Length / 2.0, -clamp_Dia * Math.Cos(y_angle), clamp_Dia * Math.Sin(y_angle)));                 //Upper vertex
                pos.Add(new Position(clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0 - 0.7 * rod_Diameter, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0 - 0.7 * rod_Diameter, -pipe_Dia * 0.9 * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0 - 1.2 * rod_Diameter, -pipe_Dia * 0.9 * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0 - 1.4 * rod_Diameter, -(0.47 * parClampDiameter) * Math.Cos(y_angle), shoulder / 2.0));  //  Inner Edge
                pos.Add(new Position(-clamp_Length / 2.0 + 1.4 * rod_Diameter, -(0.47 * parClampDiameter) * Math.Cos(y_angle), shoulder / 2.0)); //  Inner Edge
                pos.Add(new Position(-clamp_Length / 2.0 + 1.2 * rod_Diameter, -pipe_Dia * 0.9 * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(-clamp_Length / 2.0 + 0.7 * rod_Diameter, -pipe_Dia * 0.9 * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(-clamp_Length / 2.0 + 0.7 * rod_Diameter, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));       //Upper  vertex

                LineString3d lineStr = Graphics3D.CreateLineString(pos);
                // Revolving the profile a full 2π about the X axis through the origin turns it
                // into a ring around the pipe axis.
                Revolution3d body = Graphics3D.CreateRevolution(lineStr, new Vector(-1, 0, 0), new Position(0, 0, 0), revAngle, true);
                m_Physical.Outputs.Add("ClampBody", body);

                //Create the upper and lower supports
                pos.Clear();
                // The upper support starts as a rectangle in the plane Y = −pipe_Dia·cos(y_angle).
                // It spans the clamp length in X and runs from shoulder/2 up by clamp_Hight in Z.
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0 + clamp_Hight));
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0 + clamp_Hight));
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), shoulder / 2.0));

                lineStr = Graphics3D.CreateLineString(pos);
                // Projecting along −Y by length_Clamp_Base pushes the rectangle outward from the
                // pipe into a block.
                Projection3d upperSup = (Graphics3D.CreateProjection(lineStr, new Vector(0, -1, 0), length_Clamp_Base, true));
                m_Physical.Outputs.Add("UpperSup", upperSup);

                pos.Clear();
                // The lower support mirrors the upper one below Z = 0, leaving a gap equal to
                // shoulder between the two blocks.
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), -shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), -shoulder / 2.0));
                pos.Add(new Position(clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), -shoulder / 2.0 - clamp_Hight));
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), -shoulder / 2.0 - clamp_Hight));
                pos.Add(new Position(-clamp_Length / 2.0, -pipe_Dia * Math.Cos(y_angle), -shoulder / 2.0));

                lineStr = Graphics3D.CreateLineString(pos);
                Projection3d lowSup = (Graphics3D.CreateProjection(lineStr, new Vector(0, -1, 0), length_Clamp_Base, true));
                m_Physical.Outputs.Add("LowSup", lowSup);

                //Create the stem
                Position bottomPoint, topPoint;
                // The stem is centred in X. It sits radially halfway along the support blocks,
                // measured from the outer band, and starts clamp_Hight below the lower shoulder
                // edge. It rises along +Z by stem_length, so it passes through both supports.
                bottomPoint = new Position(0, -clamp_Dia * Math.Cos(y_angle) - ((length_Clamp_Base - clamp_Hight) * 0.5), (-Math.Sin(y_angle) * pipe_Dia) - clamp_Hight);
                topPoint = new Position(bottomPoint.X, bottomPoint.Y, bottomPoint.Z + stem_length);
                Projection3d stem = Graphics3D.CreateCylinder(bottomPoint, topPoint, stem_Dia, true);
                m_Physical.Outputs.Add("Stem", stem);

                //Create the RoundWasher
                bottomPoint.Set(-support_Depth / 2.0, -clamp_Dia * Math.Cos(y_angle) - ((length_Clamp_Base - clamp_Hight) * 0.5), (-Math.Sin(y_angle) * pipe_Dia) - clamp_Hight + stem_length);
                // The washer reuses the stem's end points. It is a cylinder along X, four rod
                // diameters long and one rod diameter wide, placed at the top end of the stem.
                topPoint.Set(support_Depth / 2.0, bottomPoint.Y, bottomPoint.Z);
                Projection3d support = Graphics3D.CreateCylinder(bottomPoint, topPoint, support_Dia, true);
                m_Physical.Outputs.Add("Handle", support);

                //====================================================
                // Construction of Insulation aspect
                //====================================================
                double thickness;
                // Because rod_Diameter is 0.095 times the diameter, the first branch applies for a
                // positive diameter. For diameter 0.1 it gives 0.019 + 0.1155 + 2 × insulation
                // thickness.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(rod_Diameter, 0.06 * parClampDiameter))
                    thickness = 2 * rod_Diameter + 2.1 * clamp_Dia + 2 * parInsulationThickness;
                else
                    thickness = 0.12 * parClampDiameter + 2.1 * clamp_Dia + 2 * parInsulationThickness;

                // With real insulation, the cylinder extends the clamp length by the insulation
                // thickness at each end. Otherwise, a cylinder 0.002 long and 0.001 across is
                // used.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    bottomPoint.Set((-clamp_Length / 2.0) - parInsulationThickness, 0, 0);
                    topPoint.Set((clamp_Length / 2.0) + parInsulationThickness, 0, 0);
                }
                else
                {
                    bottomPoint.Set(-0.001, 0, 0);
                    topPoint.Set(0.001, 0, 0);
                    thickness = 0.001;
                }
                Projection3d insulation = Graphics3D.CreateCylinder(bottomPoint, topPoint, thickness, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", insulation);

                //## Shoulder is 1% of 2 *Dia
                double insulation_Thick_Duct, ductLength;
                // The shoulder is recomputed here without the 0.004 minimum, so the duct depth
                // uses the raw 2% value. For diameter 0.1 that is 0.002, not 0.004.
                shoulder = (2 * parClampDiameter) * 1 / 100;
                insulation_Thick_Duct = clamp_Length + 2 * parInsulationThickness;
                // The box's radial extent is four rods, plus the insulation thickness, plus the
                // band height written out from the diameter factors.
                ductLength = 4 * rod_Diameter + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                double ductDepth = (2 * clamp_Hight) + 2 * parInsulationThickness + shoulder;
                // The box starts at the pipe surface (Y = −D/2) and runs outward by ductLength. In
                // Z it covers both supports and the shoulder gap, and extends an extra 4.5 rod
                // diameters upward to enclose the stem and washer.
                bottomPoint.Set(-insulation_Thick_Duct / 2.0, -parClampDiameter / 2.0, -ductDepth / 2.0);
                topPoint.Set(insulation_Thick_Duct / 2.0, -parClampDiameter / 2.0 - ductLength, ductDepth / 2.0 + rod_Diameter * 4.5);
                // Without insulation, the box collapses to a 0.002 cube at the origin instead of
                // the computed extents.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    bottomPoint.Set(-0.001, -0.001, -0.001);
                    topPoint.Set(0.001, 0.001, 0.001);
                }
                Projection3d supportInsulation = Graphics3D.CreateBox(bottomPoint, topPoint);
                m_Insulation.Outputs.Add("ClampSupportInsulation", supportInsulation);
                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Symbol Definition for PDB-2071
        /// </summary>
        private void RunPDB2071(SP3DConnection connection)
        {
            try
            {
                // The diameter is derived from the clamp height and written back to the shared
                // parClampDiameter member. Any later use of that member sees 0.8 × height.
                parClampDiameter = 0.8 * parClampHeight;
                double rod_Diameter = 0.05 * parClampDiameter; //fixed value
                double parClampClipThickness = rod_Diameter * 0.25;
                // A zero width defaults to 15% of the height and is stored in the shared member.
                // For height 0.5 this gives 0.075.
                if (UtilityFunctions.CompareDoubleEqualTo(parClampWidth, 0))
                    parClampWidth = 0.15 * parClampHeight;

                double clamp_Thickness = 0.75 * parClampWidth;
                double clamp_Width = rod_Diameter;
                // For height 0.5: diameter 0.4, rod 0.02, clip 0.005, clamp_Thickness 0.05625,
                // pipeDia 0.11264, clamp_Dia 0.2, clamp_Height 0.05, clamp_length 0.028125,
                // stem_height 0.208125.
                double pipeDia = 0.2816 * parClampDiameter;
                double clamp_Dia = parClampDiameter / 2;
                double clamp_Height = 0.5 * (parClampHeight - parClampDiameter);
                double clamp_length = clamp_Thickness * 0.5;
                double stem_height = (rod_Diameter * 4) + (clamp_Height * 2) + clamp_length;
                double stem_Dia = clamp_Width;
                double support_Depth = clamp_Width;
                double angle = 2 * Math.PI;

                //Create Feature BODY
                //Since symbol is held from top, create the symbol with negative Y offset;
                Collection<Position> pos = new Collection<Position>();
                // This profile lies in the Z = 0 plane and is closed, since its first and last
                // points coincide. It spans clamp_Thickness in X, between radii pipeDia and
                // clamp_Dia. Its inner side dips in a V to 0.36 × height, two rod diameters wide
                // at the tip, before being revolved about X.
                pos.Add(new Position(-clamp_Thickness / 2.0, -pipeDia, 0));
                pos.Add(new Position(-clamp_Thickness / 2.0, -clamp_Dia, 0));
                pos.Add(new Position(clamp_Thickness / 2.0, -clamp_Dia, 0));                 //Upper vertex
                pos.Add(new Position(clamp_Thickness / 2.0, -pipeDia, 0));
                pos.Add(new Position(clamp_Thickness / 2.0 - parClampClipThickness, -pipeDia, 0));
                pos.Add(new Position(rod_Diameter, -(0.36 * parClampHeight), 0));
                pos.Add(new Position(-rod_Diameter, -(0.36 * parClampHeight), 0));
                pos.Add(new Position(-clamp_Thickness / 2.0 + parClampClipThickness, -pipeDia, 0));
                pos.Add(new Position(-clamp_Thickness / 2.0, -pipeDia, 0));       //Upper  vertex

                LineString3d lineStr = Graphics3D.CreateLineString(pos);
                Revolution3d body = Graphics3D.CreateRevolution(lineStr, new Vector(-1, 0, 0), new Position(0, 0, 0), angle, true);
                m_Physical.Outputs.Add("ClampBody", body);

                //Create the upper supports
                pos.Clear();
                // The first upper lug is a four-sided outline in the X = −width/2 plane, on the −Z
                // side. It runs from the pipe radius up to half the height, then back in to 0.7 ×
                // clamp_Dia.
                pos.Add(new Position(-parClampWidth / 2.0, pipeDia, -clamp_length / 2.0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampHeight / 2.0, -clamp_length / 2.0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampHeight / 2.0, -clamp_Thickness));
                pos.Add(new Position(-parClampWidth / 2.0, clamp_Dia * 0.7, -clamp_Thickness));
                pos.Add(new Position(-parClampWidth / 2.0, pipeDia, -clamp_length / 2.0));

                lineStr = Graphics3D.CreateLineString(pos);
                // Projecting along +X by parClampWidth gives the lug the full clamp width, centred
                // on X = 0.
                Projection3d upperSup = (Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), parClampWidth, true));
                m_Physical.Outputs.Add("UpperSup", upperSup);

                pos.Clear();
                // The second lug mirrors the first across Z = 0. The two lugs are spaced
                // clamp_length apart at their inner faces.
                pos.Add(new Position(-parClampWidth / 2.0, pipeDia, clamp_length / 2.0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampHeight / 2.0, clamp_length / 2.0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampHeight / 2.0, clamp_Thickness));
                pos.Add(new Position(-parClampWidth / 2.0, clamp_Dia * 0.7, clamp_Thickness));
                pos.Add(new Position(-parClampWidth / 2.0, pipeDia, clamp_length / 2.0));

                lineStr = Graphics3D.CreateLineString(pos);
                upperSup = (Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), parClampWidth, true));
                m_Physical.Outputs.Add("UpperSup2", upperSup);

                //Create the lower support
                Ellipse3d lowArc = Graphics3D.CreateEllipse(new Position(-parClampWidth / 2.0, -clamp_Dia, 0), new Vector(1, 0, 0), new Vector(0, 0, 0.25 * parClampDiameter), (parClampHeight / 2.0 - clamp_Dia) / (0.25 * parClampDiameter));
                Projection3d lowSup = (Graphics3D.CreateProjection(lowArc, new Vector(1, 0, 0), parClampWidth, true));
                m_Physical.Outputs.Add("LowSup", lowSup);

                // Create the stem
                Position bottomPoint, topPoint;
                // The stem sits at Y = clamp_Dia + 0.35 × (height − diameter), 0.235 for height
                // 0.5. It runs along Z, centred on Z = 0, so it passes through both upper lugs.
                bottomPoint = new Position(0, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter), -stem_height / 2.0);
                topPoint = new Position(bottomPoint.X, bottomPoint.Y, bottomPoint.Z + stem_height);
                Projection3d stem = Graphics3D.CreateCylinder(bottomPoint, topPoint, stem_Dia, true);
                m_Physical.Outputs.Add("Stem", stem);

                //Create the RoundWasher
                pos.Clear();
                // The washer outline is a trapezoid at the stem's +Z end. It is 1.2 stem diameters
                // wide at the stem and 4 wide one stem diameter beyond it.
                pos.Add(new Position(-0.2 * clamp_Thickness, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter) - stem_Dia * 0.6, stem_height / 2.0));
                pos.Add(new Position(-0.2 * clamp_Thickness, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter) + stem_Dia * 0.6, stem_height / 2.0));
                pos.Add(new Position(-0.2 * clamp_Thickness, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter) + stem_Dia * 2, stem_height / 2.0 + stem_Dia));
                pos.Add(new Position(-0.2 * clamp_Thickness, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter) - stem_Dia * 2, stem_height / 2.0 + stem_Dia));
                pos.Add(new Position(-0.2 * clamp_Thickness, clamp_Dia + 0.35 * (parClampHeight - parClampDiameter) - stem_Dia * 0.6, stem_height / 2.0));

                lineStr = Graphics3D.CreateLineString(pos);
                // The washer is projected along +X from −0.2 × clamp_Thickness by 0.4 ×
                // clamp_Thickness, so it is centred on the stem.
                Projection3d support = (Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), 0.4 * clamp_Thickness, true));
                m_Physical.Outputs.Add("Handle", support);

                //Create the Insulation aspect
                double thickness = parClampDiameter + 2 * parInsulationThickness;
                // Here rod_Diameter is 0.05 times the diameter, so for a positive diameter the
                // else branch applies. The value set just above is always replaced. For height 0.5
                // the result is 0.048 + 0.42 + 2 × insulation.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(rod_Diameter, 0.06 * parClampDiameter))
                    thickness = 2 * rod_Diameter + 2.1 * clamp_Dia + 2 * parInsulationThickness;
                else
                    thickness = 0.12 * parClampDiameter + 2.1 * clamp_Dia + 2 * parInsulationThickness;

                // The insulation cylinder spans clamp_Thickness plus the insulation at each end.
                // Without insulation, it shrinks to 0.002 long and 0.001 across.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    bottomPoint.Set((-clamp_Thickness / 2.0) - parInsulationThickness, 0, 0);
                    topPoint.Set((clamp_Thickness / 2.0) + parInsulationThickness, 0, 0);
                }
                else
                {
                    bottomPoint.Set(-0.001, 0, 0);
                    topPoint.Set(0.001, 0, 0);
                    thickness = 0.001;
                }
                Projection3d insulation = Graphics3D.CreateCylinder(bottomPoint, topPoint, thickness, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", insulation);
                return;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Symbol Definition for PDB-2079
        /// </summary>
        private void RunPDB2079(SP3DConnection connection)
        {
            try
            {
                // Steps of π/3 place six vertices around the axis for a hexagonal bar.
                double angle = (2 * Math.PI / 6);  // When the support has 6 rods 
                Position pos1 = new Position(-parClampLength / 2.0, 0, 0);
                Position pos2 = new Position();
                Collection<Position> pos = new Collection<Position>();

                // The loop runs i = 1 to 7, producing seven points. The angle for i = 7 is π/6 +
                // 7π/3, which lands on the same vertex as i = 1, so the hexagon closes.
                for (int i = 1; i < 8; i++)
                {
                    // The circumradius is (width/2)/cos(π/6), so the distance across flats equals
                    // parClampWidth. For width 0.1, the radius is about 0.05774. The vertices are
                    // placed in Y and Z around the point X = −length/2.
                    pos.Add(new Position(pos1.X, (pos1.Y + ((parClampWidth / 2.0) / Math.Cos(Math.PI / 6)) * Math.Sin((Math.PI / 6) + (i * angle))), pos1.Z + ((parClampWidth / 2.0) / Math.Cos(Math.PI / 6)) * Math.Cos((Math.PI / 6) + (i * angle))));
                }
                LineString3d lineStr = Graphics3D.CreateLineString(pos);
                // Projecting along +X by parClampLength centres the bar on X = 0.
                Projection3d body = Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), parClampLength, true);
                m_Physical.Outputs.Add("ClampBody", body);

                double insThickness, insWidth;
                insThickness = parClampLength;
                // width/cos(π/6) is the across-corners diameter, so the insulation cylinder
                // encloses the hexagon's corners. For width 0.1 this is about 0.11547 + 2 ×
                // insulation.
                insWidth = parClampWidth / Math.Cos(Math.PI / 6) + 2 * parInsulationThickness;

                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    pos1.Set((-insThickness / 2.0) - parInsulationThickness, 0, 0);
                    pos2.Set((insThickness / 2.0) + parInsulationThickness, 0, 0);
                }
                else
                {
                    // pos1 was the hexagon's start point and is overwritten here. The cylinder
                    // without insulation is 0.002 long and 0.001 across.
                    pos1.Set(-0.001, 0, 0);
                    pos2.Set(0.001, 0, 0);
                    insWidth = 0.001;
                }
                Projection3d insulation = Graphics3D.CreateCylinder(pos1, pos2, insWidth, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", insulation);
                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Symbol Definition for PDB-2213
        /// </summary>
        private void RunPDB2213(SP3DConnection connection)
        {
            try
            {

                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
                Collection<Position> pos = new Collection<Position>();
                // The closed rectangle spans the clamp width in X and runs from diameter/10 to
                // diameter/2 in Y. Revolved about X, it gives a ring with outer diameter D and
                // bore D/5.
                pos.Add(new Position((parClampWidth / 2.0), parClampDiameter / 2.0, 0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampDiameter / 2.0, 0));
                pos.Add(new Position(-parClampWidth / 2.0, parClampDiameter / 10.0, 0));                 //Upper vertex
                pos.Add(new Position(parClampWidth / 2.0, parClampDiameter / 10.0, 0));
                pos.Add(new Position(parClampWidth / 2.0, parClampDiameter / 2.0, 0));
                LineString3d lineStr = Graphics3D.CreateLineString(pos);
                Revolution3d body = Graphics3D.CreateRevolution(lineStr, new Vector(1, 0, 0), new Position(0, 0, 0), (2 * Math.PI), true);
                m_Physical.Outputs.Add("ClampBody", body);

                Position pos1 = new Position(), pos2 = new Position();
                double insThick = 0.0;
                // The insulation diameter is the clamp diameter plus the thickness on both sides.
                // For D = 0.1 and insulation 0.025, that is 0.15. It is extended past each face by
                // the insulation thickness.
                insThick = parClampDiameter + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    pos1.Set((-parClampWidth / 2.0) - parInsulationThickness, 0, 0);
                    pos2.Set((parClampWidth / 2.0) + parInsulationThickness, 0, 0);
                }
                else
                {
                    // Without insulation, a cylinder 0.002 long and 0.001 across is added under
                    // the same output name.
                    pos1.Set(-0.001, 0, 0);
                    pos2.Set(0.001, 0, 0);
                    insThick = 0.001;
                }
                Projection3d insulation = Graphics3D.CreateCylinder(pos1, pos2, insThick, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", insulation);
                return;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
