/*
 * Builds the physical and insulation graphics for two clamp symbols. Each method reads the class's
 * par fields and adds named solids to the m_Physical and m_Insulation output collections.
 * RunPDB3048 sweeps rectangular ring profiles into four near-quarter sectors, then projects a lug,
 * builds a bolt head, shank and octagonal prism, and adds insulation shapes. RunPDB3049 builds a
 * hexagonal prism with a cylinder behind it, plus their insulation counterparts. Where the
 * insulation thickness is not above 1e-6, both methods add millimetre-scale placeholder shapes to
 * the insulation outputs, so every named output is always present.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// Clamp symbol for Pipeline
    /// </summary>
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Creates the outputs of symbol PDB3048.
        /// </summary>
        /// <param name="connection">The connection used to create the database objects.</param>
        private void RunPDB3048(SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampOutsideDiameter", "ClampInsideDiameter" });
                Collection<Position> pos = new Collection<Position>();
                // Closed rectangle in the XY plane spanning X from -W/2 to W/2 and Y from the
                // inner to the outer radius; the fifth point repeats the first to close it. For
                // example, W=0.1, ID=0.2 and OD=0.3 give corners (-0.05, 0.1) and (0.05, 0.15).
                pos.Add(new Position(-this.parClampWidth / 2, this.parClampInsideDiameter / 2, 0));
                pos.Add(new Position(-this.parClampWidth / 2, this.parClampOutsideDiameter / 2, 0));
                pos.Add(new Position(.5 * this.parClampWidth, this.parClampOutsideDiameter / 2, 0));
                pos.Add(new Position(.5 * this.parClampWidth, this.parClampInsideDiameter / 2, 0));
                pos.Add(new Position(-this.parClampWidth / 2, this.parClampInsideDiameter / 2, 0));
                LineString3d stg1 = Graphics3D.CreateLineString(pos);
                #region "Output -1"
                // Sweeps the profile 89.5 degrees about +X through the origin, turning it from +Y
                // toward +Z, which gives just under a quarter ring.
                this.m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(stg1, new Vector(1, 0, 0), new Position(0, 0, 0), 89.5 * Math.PI / 180, true));
                #endregion
                // Reversing the axis sweeps the same profile the other way, from +Y toward -Z. The
                // output names keep their trailing spaces, so any lookup must match them exactly.
                this.m_Physical.Outputs.Add("LeftTop Clamp ", Graphics3D.CreateRevolution(stg1, new Vector(-1, 0, 0), new Position(0, 0, 0), 89.5 * Math.PI / 180, true));
                // The list is reused, so it must be emptied before the mirrored profile with
                // negative Y is added.
                pos.Clear();

                pos.Add(new Position(-this.parClampWidth / 2, -this.parClampInsideDiameter / 2, 0));
                pos.Add(new Position(-this.parClampWidth / 2, -this.parClampOutsideDiameter / 2, 0));
                pos.Add(new Position(.5 * this.parClampWidth, -this.parClampOutsideDiameter / 2, 0));
                pos.Add(new Position(.5 * this.parClampWidth, -this.parClampInsideDiameter / 2, 0));
                pos.Add(new Position(-this.parClampWidth / 2, -this.parClampInsideDiameter / 2, 0));
                LineString3d stg2 = Graphics3D.CreateLineString(pos);
                #region "Output -2"
                this.m_Physical.Outputs.Add("RightBottom Clamp ", Graphics3D.CreateRevolution(stg2, new Vector(1, 0, 0), new Position(0, 0, 0), 89.5 * Math.PI / 180, true));
                #endregion
                // With the two lower sectors, four 89.5-degree sectors surround the X axis and
                // leave a 1-degree gap near +Z and another near -Z, where the lug and bolt are
                // placed.
                this.m_Physical.Outputs.Add("LeftBottom Clamp ", Graphics3D.CreateRevolution(stg2, new Vector(-1, 0, 0), new Position(0, 0, 0), 89.5 * Math.PI / 180, true));
                // Half of how much ClampLength exceeds the inside diameter. For example, L=0.4 and
                // ID=0.2 give 0.1; a length below the diameter makes it negative.
                double chamfer = .5 * this.parClampLength - .5 * this.parClampInsideDiameter;
                Collection<ICurve> curves = new Collection<ICurve>();
                // Slot-shaped loop in the plane x = -W/2 near z = -L/2: a line up from y=0, a
                // half-circle of radius chamfer/2 across Z, a line down, a second half-circle
                // back, and a line to the start. With ID=0.2 and chamfer=0.1, the straight edges
                // sit at y = ±0.01.
                Line3d line2 = Graphics3D.CreateLine(new Position(-this.parClampWidth / 2, 0, -this.parClampLength / 2), new Position(-this.parClampWidth / 2, .3 * this.parClampInsideDiameter - chamfer / 2, -this.parClampLength / 2));
                curves.Add(line2);
                Arc3d arc = Graphics3D.CreateArc(new Position(-this.parClampWidth / 2, .3 * this.parClampInsideDiameter - chamfer / 2, -this.parClampLength / 2 + chamfer / 2), new Vector(1, 0, 0), new Position(-this.parClampWidth / 2, .3 * this.parClampInsideDiameter - chamfer / 2, -this.parClampLength / 2), new Position(-this.parClampWidth / 2, .3 * this.parClampInsideDiameter - chamfer / 2, -this.parClampLength / 2 + chamfer));
                curves.Add(arc);
                Line3d lin = Graphics3D.CreateLine(new Position(-this.parClampWidth / 2, .3 * this.parClampInsideDiameter - chamfer / 2, -this.parClampLength / 2 + chamfer), new Position(-this.parClampWidth / 2, -.3 * this.parClampInsideDiameter + chamfer / 2, -this.parClampLength / 2 + chamfer));
                curves.Add(lin);
                Arc3d arc1 = Graphics3D.CreateArc(new Position(-this.parClampWidth / 2, -.3 * this.parClampInsideDiameter + chamfer / 2, -this.parClampLength / 2 + chamfer / 2), new Vector(1, 0, 0), new Position(-this.parClampWidth / 2, -.3 * this.parClampInsideDiameter + chamfer / 2, -this.parClampLength / 2 + chamfer), new Position(-this.parClampWidth / 2, -.3 * this.parClampInsideDiameter + chamfer / 2, -this.parClampLength / 2));
                curves.Add(arc1);
                Line3d line3 = Graphics3D.CreateLine(new Position(-this.parClampWidth / 2, -.3 * this.parClampInsideDiameter + chamfer / 2, -this.parClampLength / 2), new Position(-this.parClampWidth / 2, 0, -this.parClampLength / 2));
                curves.Add(line3);
                // The loop is filled into a plane and projected W along +X. Each returned solid is
                // named Output4_1, Output4_2 and so on, so the count follows what
                // CreateByProjection returns.
                ReadOnlyCollection<BusinessObject> solids = Graphics3D.CreateByProjection(Graphics3D.CreatePlane(Graphics3D.CreateComplexString(curves)), new Vector(1, 0, 0), this.parClampWidth, true);
                int i = 1;
                foreach (BusinessObject solid in solids)
                {
                    this.m_Physical.Outputs.Add("Output4_" + i.ToString(), solid);
                    i++;
                }
                curves.Clear();
                #region "Output -3"
                // For example, chamfer=0.1 gives chamfer1=0.08. The head profile then runs at
                // y=0.01, steps out to y=0.02, and ends in a quarter arc of radius 0.04 that
                // reaches y=0.06.
                double chamfer1 = .8 * chamfer;
                Line3d line4 = Graphics3D.CreateLine(new Position(0, .5 * (.3 * this.parClampInsideDiameter - chamfer1 / 2), this.parClampLength / 2 - chamfer1 / 2), new Position(0, .5 * (.3 * this.parClampInsideDiameter - chamfer1 / 2), this.parClampLength / 2 - chamfer1));
                curves.Add(line4);
                Line3d line5 = Graphics3D.CreateLine(new Position(0, .5 * (.3 * this.parClampInsideDiameter - chamfer1 / 2), this.parClampLength / 2 - chamfer1), new Position(0, .3 * this.parClampInsideDiameter - chamfer1 / 2, this.parClampLength / 2 - chamfer1));
                curves.Add(line5);
                Arc3d arc2 = Graphics3D.CreateArc(new Position(0, .3 * this.parClampInsideDiameter - chamfer1 / 2, this.parClampLength / 2 - chamfer1 / 2), new Vector(1, 0, 0), new Position(0, .3 * this.parClampInsideDiameter - chamfer1 / 2, this.parClampLength / 2 - chamfer1), new Position(0, .3 * this.parClampInsideDiameter, this.parClampLength / 2 - chamfer1 / 2));
                curves.Add(arc2);
                ComplexString3d negChamfer = Graphics3D.CreateComplexString(curves);
                // A full turn about a Y-parallel axis through (0, 0.5*(0.3*ID - chamfer1/2), L/2 -
                // chamfer1/2) turns the open profile into a round head centred on the bolt axis.
                this.m_Physical.Outputs.Add("Bolt Head", Graphics3D.CreateRevolution(negChamfer, new Vector(0, 1, 0), new Position(0, .5 * (.3 * this.parClampInsideDiameter - chamfer1 / 2), this.parClampLength / 2 - chamfer1 / 2), 2 * Math.PI, true));
                #endregion

                #region "ExtrudedCylinder"
                // Shank along that same axis, from the head's base at y = 0.5*(0.3*ID -
                // chamfer1/2) down to y = -0.4*ID, with size argument 0.5*chamfer1.
                this.m_Physical.Outputs.Add("Bolt 1", Graphics3D.CreateCylinder(new Position(0, .5 * (.3 * this.parClampInsideDiameter - chamfer1 / 2), this.parClampLength / 2 - chamfer1 / 2), new Position(0, -.4 * this.parClampInsideDiameter, this.parClampLength / 2 - chamfer1 / 2), .5 * chamfer1, true));

                SymbolGeometryHelper sg_Helper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref sg_Helper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // Eight sides with height 0.1*ID. The side value chamfer1*tan(22.5°) is the side
                // of a regular octagon whose inscribed radius is chamfer1/2; for chamfer1=0.08
                // that is about 0.033.
                Projection3d proj1 = Graphics3D.CreatePolygon(ref sg_Helper, 8, 2 * chamfer1 / 2 * Math.Tan(22.5 * Math.PI / 180), .1 * parClampInsideDiameter, true);
                Matrix4X4 matrix = new Matrix4X4();
                matrix.SetIdentity();
                Vector axis = new Vector(0, 0, 1);
                // The 90-degree turn about Z carries the X direction passed to SetPosOrien onto Y,
                // the bolt's direction. It is applied at the origin before the translation, so the
                // prism turns in place rather than swinging.
                matrix.Rotate(90.0 * Math.PI / 180, axis);
                proj1.Transform(matrix);
                // Reset so that the translation does not compound with the earlier rotation.
                matrix.SetIdentity();
                // Moves the prism onto the bolt axis at y = -0.3*ID, the same Z as the head and
                // shank.
                Vector translPt = new Vector(0, -.3 * parClampInsideDiameter, parClampLength / 2 - chamfer1 / 2);
                matrix.Translate(translPt);
                proj1.Transform(matrix);
                #endregion
                this.m_Physical.Outputs.Add("HexagonalNut1", proj1);
                pos.Clear();
                // The insulated ring adds the thickness T to both X ends and to the outer radius
                // only, keeping the inner radius of the clamp.
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    pos.Add(new Position(-this.parClampWidth / 2 - this.parInsulationThickness, this.parClampInsideDiameter / 2, 0));
                    pos.Add(new Position(-this.parClampWidth / 2 - this.parInsulationThickness, this.parClampOutsideDiameter / 2 + this.parInsulationThickness, 0));
                    pos.Add(new Position(.5 * this.parClampWidth + this.parInsulationThickness, this.parClampOutsideDiameter / 2 + this.parInsulationThickness, 0));
                    pos.Add(new Position(.5 * this.parClampWidth + this.parInsulationThickness, this.parClampInsideDiameter / 2, 0));
                    pos.Add(new Position(-this.parClampWidth / 2 - this.parInsulationThickness, this.parClampInsideDiameter / 2, 0));
                }
                else
                {
                    // Placeholder rectangle a few millimetres across, which keeps a valid
                    // ClampBodyInsulation output when there is no insulation.
                    pos.Add(new Position(-0.001, 0.001, 0));
                    pos.Add(new Position(-0.001, 0.002, 0));
                    pos.Add(new Position(0.001, 0.002, 0));
                    pos.Add(new Position(0.001, 0.001, 0));
                    pos.Add(new Position(-0.001, 0.001, 0));
                }
                LineString3d stg3 = Graphics3D.CreateLineString(pos);
                #region "OutputInsulation"
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(stg3, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));
                #endregion
                pos.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    // Box face in the plane x = -W/2 - T, with Y spanning ±(ID/2 + T) and Z from
                    // ID/2 + 0.1*(OD - ID) out to L/2 + T. For example, ID=0.2, OD=0.3, L=0.4 and
                    // T=0.02 give Z from 0.11 to 0.22, covering the bolt side.
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, this.parClampInsideDiameter / 2 + 0.1 * (this.parClampOutsideDiameter - this.parClampInsideDiameter)));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, 0.5 * this.parClampLength + this.parInsulationThickness));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, -0.5 * this.parClampInsideDiameter - this.parInsulationThickness, 0.5 * this.parClampLength + this.parInsulationThickness));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, -0.5 * this.parClampInsideDiameter - this.parInsulationThickness, this.parClampInsideDiameter / 2 + 0.1 * (this.parClampOutsideDiameter - this.parClampInsideDiameter)));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, this.parClampInsideDiameter / 2 + 0.1 * (this.parClampOutsideDiameter - this.parClampInsideDiameter)));
                }
                else
                {
                    pos.Add(new Position(-0.001, 0.001, 0.002));
                    pos.Add(new Position(-0.001, 0.001, 0.001));
                    pos.Add(new Position(-0.001, -0.001, 0.001));
                    pos.Add(new Position(-0.001, -0.001, 0.002));
                    pos.Add(new Position(-0.001, 0.001, 0.002));
                }
                // The depth W + 2T spans the clamp width plus insulation on both sides.
                Projection3d proj_insulationPos = Graphics3D.CreateProjection(Graphics3D.CreateLineString(pos), new Vector(1, 0, 0), this.parClampWidth + 2 * this.parInsulationThickness, true);

                // When the thickness is not above 1e-6, the projection is rebuilt around the
                // placeholder points with a 0.001 depth, replacing the one made above.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 0.000001))
                    proj_insulationPos = Graphics3D.CreateProjection(Graphics3D.CreateLineString(pos), new Vector(1, 0, 0), 0.001, true);
                #region "OutputInsulation"
                this.m_Insulation.Outputs.Add("left Box ", proj_insulationPos);
                #endregion
                pos.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    // The matching box on the lug side covers Z from -ID/2 to -L/2 - T. Its inner
                    // face is at -ID/2, without the 0.1*(OD - ID) offset used on the +Z side.
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, -this.parClampInsideDiameter / 2));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, -0.5 * this.parClampLength - this.parInsulationThickness));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, -0.5 * this.parClampInsideDiameter - this.parInsulationThickness, -0.5 * this.parClampLength - this.parInsulationThickness));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, -0.5 * this.parClampInsideDiameter - this.parInsulationThickness, -this.parClampInsideDiameter / 2));
                    pos.Add(new Position(-0.5 * this.parClampWidth - this.parInsulationThickness, 0.5 * this.parClampInsideDiameter + this.parInsulationThickness, -this.parClampInsideDiameter / 2));
                }
                else
                {
                    pos.Add(new Position(-0.001, 0.0002, -0.0015));
                    pos.Add(new Position(-0.001, 0.0002, -0.0001));
                    pos.Add(new Position(-0.001, -0.0002, -0.0001));
                    pos.Add(new Position(-0.001, -0.0002, -0.0015));
                    pos.Add(new Position(-0.001, 0.0002, -0.0015));
                }
                LineString3d stg4 = Graphics3D.CreateLineString(pos);
                // The same rule applies here: the depth is W + 2T, replaced below by 0.001 when
                // there is no insulation.
                Projection3d proj_insulationPos1 = Graphics3D.CreateProjection(stg4, new Vector(1, 0, 0), this.parClampWidth + 2 * this.parInsulationThickness, true);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 0.000001))
                    proj_insulationPos1 = Graphics3D.CreateProjection(stg4, new Vector(1, 0, 0), 0.001, true);
                #region "OutputInsulation"
                this.m_Insulation.Outputs.Add("Right Box ", proj_insulationPos1);
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the outputs of symbol PDB3049.
        /// </summary>
        /// <param name="connection">The connection used to create the database objects.</param>
        private void RunPDB3049(SP3DConnection connection)
        {
            try
            {
                // A diameter of zero or less defaults to 0.8 of the width across flats. This
                // writes the field itself.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parDiameter, 0))
                    this.parDiameter = .8 * this.parWidthAcrossFlats;
                Position pos = new Position(this.parOffsetfromMechanicalJoint, 0, 0);
                Vector vect = new Vector(-1, 0, 0);
                // WAF/(2 sin 60°) + WAF/tan 60° equals 2*WAF/√3, the across-corners distance of a
                // regular hexagon, so diagonal/2 is its corner radius. For example, WAF=0.05 gives
                // a diagonal of about 0.0577.
                double diagonal = this.parWidthAcrossFlats / (2 * Math.Sin(60 * Math.PI / 180)) + this.parWidthAcrossFlats / Math.Tan(60 * Math.PI / 180);
                SymbolGeometryHelper mySgHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref mySgHelper, pos, vect, new Vector(0, 1, 0));
                // Six-sided prism of height 0.8*FemaleNutHeight, anchored at (offset, 0, 0) and
                // oriented along -X.
                Projection3d proj = Graphics3D.CreatePolygon(ref mySgHelper, 6, diagonal / 2, .8 * parFemaleNutHeight, true);
                Matrix4X4 matrix = new Matrix4X4();
                // The rotation axis runs along X through the origin and passes through the prism's
                // anchor, so the prism turns in place.
                matrix.Rotate(60 * Math.PI / 180, vect);
                proj.Transform(matrix);

                #region "Output -1"

                this.m_Physical.Outputs.Add("ClampBody", proj);
                #endregion
                Projection3d proj1;
                // The insulation hexagon's corner radius is the nut's corner radius plus T.
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                    proj1 = Graphics3D.CreatePolygon(ref mySgHelper, 6, (diagonal + 2 * parInsulationThickness) / 2, .8 * parFemaleNutHeight, true);
                else
                    proj1 = Graphics3D.CreatePolygon(ref mySgHelper, 6, 0.001, 0.001, true);
                // Reset before repeating the same 60-degree turn, so that it does not compound
                // with the earlier one.
                matrix.SetIdentity();
                matrix.Rotate(60 * Math.PI / 180, vect);
                proj1.Transform(matrix);
                #region "OutputInsulation"
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", proj1);
                #endregion
                // The cylinder runs from offset - 0.8*FNH, where the prism ends, to offset - FNH.
                // For example, FNH=0.05 and offset=0.01 give x from -0.03 to -0.04.
                pos.Set(-(.8 * parFemaleNutHeight - parOffsetfromMechanicalJoint), 0, 0);
                Position pos1 = new Position(-(parFemaleNutHeight - parOffsetfromMechanicalJoint), 0, 0);

                #region "OutputRevolution"
                this.m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(pos, pos1, parDiameter, true));
                #endregion
                // The placeholder case moves the endpoints near the origin and overwrites
                // parDiameter with 0.001, so the field keeps that value after this method returns.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 0.000001))
                {
                    pos.Set(-.001, 0, 0);
                    pos1.Set(-.0015, 0, 0);
                    this.parDiameter = .001;
                }

                #region "OutputInsulation"
                // The insulation cylinder's size argument is the diameter plus 2T.
                this.m_Insulation.Outputs.Add("InsCylinder", Graphics3D.CreateCylinder(pos, pos1, this.parDiameter + 2 * this.parInsulationThickness, true));
                #endregion

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
