/*
 * Builds the clamp's 3D graphics along the X axis, centred on the origin. A ring body is made by
 * revolving a rectangular profile about X. Ears stick out in +Z and -Z, one for each equal share
 * of the clamp length. When a bolt size is given, each ear also gets a bolt, a rounded bolt end
 * and a hexagonal nut. An insulation envelope is written last. The code shares state and depends
 * on order: the ear profiles oSide/oSide1 are reused by the copy loops, and oPosition1/oPosition2
 * and the arcs are reused too. The +Z loop must run before those positions are reassigned for the
 * -Z side.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp : CustomSymbolDefinition
    {
        private void RunPDB50001(SP3DConnection connection)
        {
            try
            {
                // Only ClampOutsideDiameter is checked for zero here; length, ear count and bolt
                // sizes are used as given.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampOutsideDiameter");

                // The ring's inner diameter is 80% of its outer diameter. For example, an outside
                // diameter of 0.1 gives 0.08, so the radial wall is 0.01 thick.
                double InsulationOutsideDiameter = 0.8 * parClampOutsideDiameter;

                // The first collection holds the body profile and then the +Z ear profile. The
                // second holds the mirrored -Z ear profile.
                Collection<Position> oPositionCol1 = new Collection<Position>();
                Collection<Position> oPositionCol2 = new Collection<Position>();


                // Both positions are reassigned to bolt axis endpoints when a bolt is drawn, so
                // these defaults are only used if no bolt is built.
                Position oPosition1 = new Position();
                Position oPosition2 = new Position();
                //Clamp Body

                oPositionCol1.Add(new Position(-parClampLength / 2, (InsulationOutsideDiameter) / 2, 0));
                // The closed rectangle lies in the XY plane and spans X from -L/2 to L/2, with Y
                // running between the inner and outer radius. The fifth point repeats the first to
                // close the loop.
                oPositionCol1.Add(new Position(-parClampLength / 2, (parClampOutsideDiameter) / 2, 0));
                oPositionCol1.Add(new Position(0.5 * parClampLength, (parClampOutsideDiameter) / 2, 0));
                oPositionCol1.Add(new Position(0.5 * parClampLength, InsulationOutsideDiameter / 2, 0));
                oPositionCol1.Add(new Position(-parClampLength / 2, (InsulationOutsideDiameter) / 2, 0));
                // Revolving the rectangle a full turn about the X axis through the origin turns it
                // into a hollow cylindrical ring.
                m_Physical.Outputs["ClampBody"] = Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oPositionCol1), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * System.Math.PI, true);

                //Box

                Matrix4X4 translationMatrix = new Matrix4X4();
                SymbolGeometryHelper symbolGeomHelper = new SymbolGeometryHelper();

                // The collection is emptied so the ear profile does not pick up the body's five
                // points.
                oPositionCol1.Clear();
                // Space is the length of clamp given to each ear. For example, length 0.3 with 3
                // ears gives 0.1, and the first ear is centred at -0.15 + 0.05 = -0.1.
                double Space = parClampLength / parNumberofBoltEars;
                LineString3d oSide;
                LineString3d oSide1;
                // With both bolt sizes zero, a plain ear is drawn. Its rectangle spans 0.25 to
                // 0.75 Space in X and plus or minus 20% of the outer radius in Y, sitting at Z
                // equal to the inner radius.
                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                {
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (0.2) * (parClampOutsideDiameter / 2), InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.25 * Space, (0.2) * (parClampOutsideDiameter / 2), InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.25 * Space, (-0.2) * (parClampOutsideDiameter / 2), InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (-0.2) * (parClampOutsideDiameter / 2), InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (0.2) * (parClampOutsideDiameter / 2), InsulationOutsideDiameter / 2));

                    oSide = Graphics3D.CreateLineString(oPositionCol1);
                    // The extrusion distance is half a Space plus the wall thickness. Example:
                    // 0.05 + 0.05 - 0.04 = 0.06, so the ear runs from z = 0.04 to z = 0.10.
                    Projection3d oBox = Graphics3D.CreateProjection(oSide, new Vector(0, 0, 1), 0.5 * Space + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);

                    // The second profile mirrors the first at negative Z and is extruded in -Z,
                    // giving the ear on the opposite side of the pipe.
                    oPositionCol2.Clear();
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (0.2) * (parClampOutsideDiameter / 2), -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.25 * Space, (0.2) * (parClampOutsideDiameter / 2), -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.25 * Space, (-0.2) * (parClampOutsideDiameter / 2), -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (-0.2) * (parClampOutsideDiameter / 2), -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.75 * Space, (0.2) * (parClampOutsideDiameter / 2), -InsulationOutsideDiameter / 2));

                    oSide1 = Graphics3D.CreateLineString(oPositionCol2);
                    Projection3d oBox1 = Graphics3D.CreateProjection(oSide1, new Vector(0, 0, -1), 0.5 * Space + parClampOutsideDiameter / 2  - InsulationOutsideDiameter / 2, true);

                    // The same two output keys are assigned in both branches, so the first pair of
                    // ears exists whichever branch runs.
                    m_Physical.Outputs["Box"] = oBox;
                    m_Physical.Outputs["Box222"] = oBox1;
                }
                else
                {
                    // The bolted ear is 1.6 bolt diameters wide in X around the ear centre. In Y
                    // it runs from (-BL+BD)/2 + 0.1BL up to BL/2 - 0.6BD. Example with BD 0.01 and
                    // BL 0.1: Y goes from -0.035 to 0.044.
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space - 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space - 0.8 * parBoltDiameter, (-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength, InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, (-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength, InsulationOutsideDiameter / 2));
                    oPositionCol1.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, InsulationOutsideDiameter / 2));

                    oSide = Graphics3D.CreateLineString(oPositionCol1);
                    // The ear reaches z = OD/2 + 1.6BD, so the bolt axis placed later at OD/2 +
                    // 0.8BD sits halfway up the part of the ear outside the ring.
                    Projection3d oBox = Graphics3D.CreateProjection(oSide, new Vector(0, 0, 1), 1.6 * parBoltDiameter + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);

                    oPositionCol2.Clear();
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space - 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space - 0.8 * parBoltDiameter, (-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength, -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, (-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength, -InsulationOutsideDiameter / 2));
                    oPositionCol2.Add(new Position(-(0.5 * parClampLength) + 0.5 * Space + 0.8 * parBoltDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, -InsulationOutsideDiameter / 2));

                    oSide1 = Graphics3D.CreateLineString(oPositionCol2);
                    Projection3d oBox1 = Graphics3D.CreateProjection(oSide1, new Vector(0, 0, -1), 1.6 * parBoltDiameter + parClampOutsideDiameter / 2  - InsulationOutsideDiameter / 2, true);

                    m_Physical.Outputs["Box"] = oBox;
                    m_Physical.Outputs["Box222"] = oBox1;
                }
                // Semi Sphere
                Arc3d newArc = null;
                Projection3d oHexagnol;
                Vector oVector;
                // This test is the exact negation of the plain-ear test, so bolt parts are drawn
                // whenever either bolt size is non-zero.
                if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) || !UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                {
                    // The helper is placed at the origin with X and Y axes before the six-sided
                    // prism is made. The prism's size is 0.8BD and its depth is 0.1 bolt length.
                    UtilityFunctions.SetPosOrien(ref symbolGeomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                    oHexagnol = Graphics3D.CreatePolygon(ref symbolGeomHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                    translationMatrix.SetIdentity();
                    oVector = new Vector(0, 0, 1);
                    // The nut is rotated about Z at the origin first, then moved by a separate
                    // translation after the matrix is reset. Combining the two in the other order
                    // would swing the nut around the origin.
                    translationMatrix.Rotate(System.Math.PI / 2, oVector);
                    oHexagnol.Transform(translationMatrix);

                    translationMatrix.SetIdentity();
                    // The nut sits at the bolt's lower end, Y = -(BL - BD)/2, on the first ear's
                    // centre line and at the bolt axis height. Example: -(0.1 - 0.01)/2 = -0.045.
                    oVector.Set(-(0.5 * parClampLength) + 0.5 * Space, -(parBoltLength - parBoltDiameter) / 2, 0.5 * parClampOutsideDiameter  + 0.8 * parBoltDiameter);
                    translationMatrix.Translate(oVector);
                    oHexagnol.Transform(translationMatrix);
                    m_Physical.Outputs["HexagonalNut"] = oHexagnol;

                    oPosition1 = new Position(-(0.5 * parClampLength) + 0.5 * Space, parBoltLength / 2 - 0.6 * parBoltDiameter, 0.5 * parClampOutsideDiameter  + 0.8 * parBoltDiameter);
                    // The bolt axis runs down by BL - 0.6BD from its top point. Example: from y =
                    // 0.044 to y = -0.05, a length of 0.094.
                    oPosition2 = new Position(oPosition1.X, oPosition1.Y - parBoltLength + 0.6 * parBoltDiameter, oPosition1.Z);
                    m_Physical.Outputs["Bolt"] = Graphics3D.CreateCylinder(oPosition1, oPosition2, parBoltDiameter, true);

                    // The arc is centred on the bolt's top point and runs from 0.6BD along +Z to
                    // 0.6BD along +Y. Revolving it about the Y axis through that point gives a
                    // dome of radius 0.6BD capping the bolt.
                    newArc = Graphics3D.CreateArc(oPosition1, null, new Position(oPosition1.X, oPosition1.Y, oPosition1.Z + 0.6 * parBoltDiameter), new Position(oPosition1.X, oPosition1.Y + 0.6 * parBoltDiameter, oPosition1.Z));
                    m_Physical.Outputs["semi sphere boltend1"] = Graphics3D.CreateRevolution(newArc, new Vector(0, 1, 0), oPosition1, 2 * System.Math.PI, true);
                }
                // BOLT ON TOP
                int m = 1;
                // Ear 1 is already drawn, so copies start at i = 2, with ear i shifted by (i-1)
                // Space. The counter m numbers the outputs from 1. With 3 ears this writes box1_1
                // and box1_2; with 1 ear the loop body never runs.
                for (int i = 2; i <= parNumberofBoltEars; i++)
                {
                    Projection3d oBox;
                    // The same oSide profile as the first +Z ear is projected again with the
                    // matching distance, so every copy equals ear 1 before it is moved.
                    if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                        oBox = Graphics3D.CreateProjection(oSide, new Vector(0, 0, 1), 0.5 * Space + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);
                    else
                        oBox = Graphics3D.CreateProjection(oSide, new Vector(0, 0, 1), 1.6 * parBoltDiameter + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);

                    translationMatrix.SetIdentity();
                    translationMatrix.Translate(new Vector((i - 1) * Space, 0, 0));
                    oBox.Transform(translationMatrix);
                    m_Physical.Outputs["box1_" + m.ToString()] = oBox;

                    if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) || !UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                    {
                        // The bolt and cap are rebuilt from the first ear's oPosition1/oPosition2
                        // and newArc, then moved with the ear's translation. This relies on those
                        // values still describing the +Z side, since they are reassigned further
                        // down.
                        Projection3d bolt = Graphics3D.CreateCylinder(oPosition1, oPosition2, parBoltDiameter, true);
                        bolt.Transform(translationMatrix);
                        m_Physical.Outputs["bolt2_" + m.ToString()] = bolt;

                        Revolution3d oActualRevolution1 = Graphics3D.CreateRevolution(newArc, new Vector(0, 1, 0), oPosition1, 2 * System.Math.PI, true);
                        oActualRevolution1.Transform(translationMatrix);
                        m_Physical.Outputs["BoltCap_" + m.ToString()] = oActualRevolution1;

                        UtilityFunctions.SetPosOrien(ref symbolGeomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                        oHexagnol = Graphics3D.CreatePolygon(ref symbolGeomHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);

                        // The matrix is reset, so the nut does not use the ear translation. Its
                        // final X is computed outright in the following Set call.
                        translationMatrix.SetIdentity();
                        oVector = new Vector(0, 0, 1);
                        translationMatrix.Rotate(System.Math.PI / 2, oVector);
                        oHexagnol.Transform(translationMatrix);

                        translationMatrix.SetIdentity();

                        // The nut centre for ear i is at -L/2 + (i - 0.5) Space. Example: L 0.3,
                        // Space 0.1, i = 3 gives x = 0.1.
                        oVector.Set(-(0.5 * parClampLength) + (i - 1 + 0.5) * Space, -(parBoltLength - parBoltDiameter) / 2, 0.5 * parClampOutsideDiameter + 0.8 * parBoltDiameter);
                        translationMatrix.Translate(oVector);
                        oHexagnol.Transform(translationMatrix);
                        m_Physical.Outputs["Hexagonalnut1_" + m.ToString()] = oHexagnol;
                    }
                    m = m + 1;
                }
                // For the second boltend
                Arc3d newArc1 = null;
                // These are the -Z counterparts of the first ear's bolt parts. They overwrite
                // oPosition1 and oPosition2, which the -Z copy loop then reuses.
                if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) || !UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                {
                    UtilityFunctions.SetPosOrien(ref symbolGeomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                    oHexagnol = Graphics3D.CreatePolygon(ref symbolGeomHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                    translationMatrix.SetIdentity();
                    oVector = new Vector(0, 0, 1);
                    translationMatrix.Rotate(System.Math.PI / 2, oVector);
                    oHexagnol.Transform(translationMatrix);

                    translationMatrix.SetIdentity();
                    // The Z offset is the negative of the +Z nut's, placing the nut on the
                    // opposite side of the ring.
                    oVector.Set(-(0.5 * parClampLength) + 0.5 * Space, -(parBoltLength - parBoltDiameter) / 2, -0.5 * parClampOutsideDiameter - 0.8 * parBoltDiameter);
                    translationMatrix.Translate(oVector);
                    oHexagnol.Transform(translationMatrix);
                    m_Physical.Outputs["HexagonalNut2"] = oHexagnol;

                    oPosition1 = new Position(-(0.5 * parClampLength) + 0.5 * Space, parBoltLength / 2 - 0.6 * parBoltDiameter, -0.5 * parClampOutsideDiameter - 0.8 * parBoltDiameter);
                    oPosition2 = new Position(oPosition1.X, oPosition1.Y - parBoltLength + 0.6 * parBoltDiameter, oPosition1.Z);
                    m_Physical.Outputs["Bolt2"] = Graphics3D.CreateCylinder(oPosition1, oPosition2, parBoltDiameter, true);

                    // The arc still bends from the axis towards +Z, but revolving it a full turn
                    // about Y gives the same dome.
                    newArc1 = Graphics3D.CreateArc(oPosition1, null, new Position(oPosition1.X, oPosition1.Y, oPosition1.Z + 0.6 * parBoltDiameter), new Position(oPosition1.X, oPosition1.Y + 0.6 * parBoltDiameter, oPosition1.Z));
                    m_Physical.Outputs["semi sphere boltend2"] = Graphics3D.CreateRevolution(newArc1, new Vector(0, 1, 0), oPosition1, 2 * System.Math.PI, true);
                }
                // BOLT ON BOTTOM
                int n = 1;
                // This loop mirrors the +Z loop using oSide1 and the -Z direction. Its output
                // names use box2_, bolt3_, BoltCap2_ and Hexagonalnut2_ with counter n.
                for (int i = 2; i <= parNumberofBoltEars; i++)
                {
                    Projection3d oBox;
                    if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                        oBox = Graphics3D.CreateProjection(oSide1, new Vector(0, 0, -1), 0.5 * Space + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);
                    else
                        oBox = Graphics3D.CreateProjection(oSide1, new Vector(0, 0, -1), 1.6 * parBoltDiameter + parClampOutsideDiameter / 2 - InsulationOutsideDiameter / 2, true);

                    translationMatrix.SetIdentity();
                    translationMatrix.Translate(new Vector((i - 1) * Space, 0, 0));
                    oBox.Transform(translationMatrix);
                    m_Physical.Outputs["box2_" + n.ToString()] = oBox;

                    if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) || !UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                    {
                        // Because oPosition1 and oPosition2 were reassigned for the -Z side, these
                        // bolt copies land below the ring.
                        Projection3d bolt = Graphics3D.CreateCylinder(oPosition1, oPosition2, parBoltDiameter, true);
                        bolt.Transform(translationMatrix);
                        m_Physical.Outputs["bolt3_" + n.ToString()] = bolt;

                        Revolution3d oActualRevolution1 = Graphics3D.CreateRevolution(newArc1, new Vector(0, 1, 0), oPosition1, 2 * System.Math.PI, true);
                        oActualRevolution1.Transform(translationMatrix);
                        m_Physical.Outputs["BoltCap2_" + n.ToString()] = oActualRevolution1;

                        UtilityFunctions.SetPosOrien(ref symbolGeomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                        oHexagnol = Graphics3D.CreatePolygon(ref symbolGeomHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);

                        translationMatrix.SetIdentity();
                        oVector = new Vector(0, 0, 1);
                        translationMatrix.Rotate(System.Math.PI / 2, oVector);
                        oHexagnol.Transform(translationMatrix);

                        translationMatrix.SetIdentity();
                        oVector.Set(-(0.5 * parClampLength) + (i - 1 + 0.5) * Space, -(parBoltLength - parBoltDiameter) / 2, -0.5 * parClampOutsideDiameter - 0.8 * parBoltDiameter);
                        translationMatrix.Translate(oVector);
                        oHexagnol.Transform(translationMatrix);
                        m_Physical.Outputs["Hexagonalnut2_" + n.ToString()] = oHexagnol;
                    }
                    n = n + 1;

                }
                // The value is the same as Space and is used only for the insulation height.
                double space = parClampLength / parNumberofBoltEars;
                // The class member is set to 80% of the outer diameter, the same ratio as the
                // ring's inner diameter above.
                parClampInsideDiameter = 0.8 * parClampOutsideDiameter;
                oPositionCol1.Clear();
                // With insulation thicker than 1e-6, the profile extends the clamp by the
                // thickness at each end. Its outer radius is OD/2 + t + 0.5 space. Example with OD
                // 0.1, t 0.025 and space 0.1: 0.05 + 0.025 + 0.05 = 0.125.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    oPositionCol1.Add(new Position(-parClampLength / 2 - parInsulationThickness, (parClampInsideDiameter) / 2, 0));
                    oPositionCol1.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + 0.5 * space, 0));
                    oPositionCol1.Add(new Position(0.5 * parClampLength + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + 0.5 * space, 0));
                    oPositionCol1.Add(new Position(0.5 * parClampLength + parInsulationThickness, (parClampInsideDiameter) / 2, 0));
                    oPositionCol1.Add(new Position(-parClampLength / 2 - parInsulationThickness, (parClampInsideDiameter) / 2, 0));
                }
                else
                {
                    // Without insulation, a tiny 0.002 by 0.001 rectangle near the origin is
                    // revolved instead, so the insulation output is still assigned.
                    oPositionCol1.Add(new Position(-0.001, 0.001, 0));
                    oPositionCol1.Add(new Position(-0.001, 0.002, 0));
                    oPositionCol1.Add(new Position(0.001, 0.002, 0));
                    oPositionCol1.Add(new Position(0.001, 0.001, 0));
                    oPositionCol1.Add(new Position(-0.001, 0.001, 0));
                }
                // The insulation profile is revolved about the X axis like the body, and the
                // result goes to the insulation outputs rather than the physical ones.
                m_Insulation.Outputs["ClampBodyInsulation"] = Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oPositionCol1), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * System.Math.PI, true);
            }
            catch (Exception e)
            {
                // Any exception from the parameter check or a geometry call is passed back to the
                // caller.
                throw e;
            }
        }
    }
}
