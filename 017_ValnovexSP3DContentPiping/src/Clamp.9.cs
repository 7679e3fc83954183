/*
 * Builds the 3D graphics of a pipe clamp from its parameters: a ring-shaped clamp body revolved
 * about the X axis and a rectangular ear box projected along X. When a bolt diameter is set, it
 * also adds a bolt cylinder, a domed bolt end and a hexagonal nut beyond the body. The ear box and
 * bolt set are then copied and rotated about the X axis to the other positions, spaced evenly by
 * the number of bolt ears. One position list and one line-string variable are reused for every
 * profile, so the ear box profile must still be in the line string when the loop copies it, before
 * the insulation profile replaces it. Physical shapes go to m_Physical outputs and the insulation
 * ring to m_Insulation.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Support.Middle;
using Valnovex.SP3D.Route.Middle;
using Valnovex.SP3D.Content.Support.Symbols;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp : CustomSymbolDefinition
    {
        //*************************************************************************************
        private void RunPDB2384(SP3DConnection connection) // For calling from RUN
        {//Start RunPDB2384

            try//Start  TRY
            {
                // Only the clamp outside diameter is passed to the zero-value check, before any
                // geometry is built from it.
                string[] codeList = { "ClampOutsideDiameter" };
                UtilityFunctions.CheckParameterForZeroValues(this, codeList);
                #region var_temp

                // The clamp body's inner diameter is a fixed 82.5% of the outside diameter, e.g.
                // an outside diameter of 0.2 gives 0.165, an inner radius of 0.0825.
                double centerDiameter = 0.825 * parClampOutsideDiameter;

                // This single list is cleared and refilled for each closed profile below, so every
                // profile starts empty.
                Collection<Position> liinePositions = new Collection<Position>();
                // The helper is reused for both nut polygons, and its position and orientation are
                // set again before each use.
                SymbolGeometryHelper oHelper = new SymbolGeometryHelper();
                Matrix4X4 oTransMatrix = new Matrix4X4();

                #endregion

                #region var for 1st Clamp body
                // Closed rectangle in the XY plane from x = -width/2 to +width/2 and from the
                // inner radius to the outer radius; the fifth point repeats the first to close it.
                // Revolving it a full turn about the X axis through the origin gives a ring of the
                // clamp width.
                liinePositions.Clear();
                liinePositions.Add(new Position(-parClampWidth / 2, centerDiameter / 2, 0));
                liinePositions.Add(new Position(-parClampWidth / 2, parClampOutsideDiameter / 2, 0));
                liinePositions.Add(new Position(.5 * parClampWidth, parClampOutsideDiameter / 2, 0));
                liinePositions.Add(new Position(.5 * parClampWidth, centerDiameter / 2, 0));
                liinePositions.Add(new Position(-parClampWidth / 2, centerDiameter / 2, 0));

                LineString3d lineStringAlongX = Graphics3D.CreateLineString(liinePositions);

                // Create Revolve along X axis
                Revolution3d RevolveClampBody = Graphics3D.CreateRevolution(lineStringAlongX, new Vector(1, 0, 0), new Position(0, 0, 0), Math.PI * 2, true);

                m_Physical.Outputs.Add("ClampBody", RevolveClampBody);
                #endregion

                #region var for box1

                liinePositions.Clear();
                // With no bolt, the box height along Y is ±0.3 × outside diameter / ear count (0.2
                // and 2 ears give ±0.03). Otherwise it follows the bolt: length 0.1 and diameter
                // 0.01 give y from -0.039 to 0.041. In both cases z runs from the inner radius to
                // half the clamp length.
                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) || UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0))
                {
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.3 * (parClampOutsideDiameter / parNumberofBoltEars), (centerDiameter / 2)));
                    liinePositions.Add(new Position(-.5 * parClampWidth, .3 * (parClampOutsideDiameter / parNumberofBoltEars), (centerDiameter / 2)));
                    liinePositions.Add(new Position(-.5 * parClampWidth, .3 * (parClampOutsideDiameter / parNumberofBoltEars), .5 * parClampLength));
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.3 * (parClampOutsideDiameter / parNumberofBoltEars), .5 * parClampLength));
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.3 * (parClampOutsideDiameter / parNumberofBoltEars), (centerDiameter / 2)));
                }
                else
                {
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, (centerDiameter / 2)));
                    liinePositions.Add(new Position(-.5 * parClampWidth, .9 * parBoltLength / 2 - .4 * parBoltDiameter, (centerDiameter / 2)));
                    liinePositions.Add(new Position(-.5 * parClampWidth, .9 * parBoltLength / 2 - .4 * parBoltDiameter, .5 * parClampLength));
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampLength));
                    liinePositions.Add(new Position(-.5 * parClampWidth, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, (centerDiameter / 2)));
                }

                // The profile lies in the plane x = -width/2, so projecting it by the clamp width
                // along +X gives a box spanning the full clamp width. This line string is reused
                // by the ear loop below.
                lineStringAlongX = Graphics3D.CreateLineString(liinePositions);

                // Create Projection along X axis

                Projection3d RectangularBox = Graphics3D.CreateProjection(lineStringAlongX, new Vector(1, 0, 0), parClampWidth, true);
                m_Physical.Outputs.Add("Box", RectangularBox);
                #endregion

                #region var for Hexagonalnut
                // Nut, bolt and domed end are only built when a bolt diameter is given.
                if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter,0.0) &&!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter , 0.0))
                {
                    
                    // A six-sided prism is made with 0.8 × bolt diameter as its size and 0.1 ×
                    // bolt length as its depth. It is turned a quarter turn about Z, then moved to
                    // the bolt height.
                    UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                    Projection3d Hexagonalnut = (Projection3d)Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                    oTransMatrix = new Matrix4X4();

                    Vector parAxis = new Vector(0, 0, 1);
                    oTransMatrix.Rotate((Math.PI / 2), parAxis);
                    Hexagonalnut.Transform(oTransMatrix);
                    // Resetting the matrix drops the rotation already applied, so the next
                    // transform is the translation alone.
                    oTransMatrix.SetIdentity();
                    // The z value 0.5 × OD + 0.25 × (clamp length − OD) is midway between the
                    // body's outer radius and half the clamp length. For example, OD 0.2 and
                    // length 0.4 give 0.15, midway between 0.1 and 0.2.
                    parAxis.Set(0, (0.9 * parBoltLength - parBoltDiameter) / 2, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter));
                    oTransMatrix.Translate(parAxis);
                    Hexagonalnut.Transform(oTransMatrix);

                    m_Physical.Outputs.Add("HexagonalNut", Hexagonalnut);

                    #endregion

                    #region var for Bolt

                    // The bolt runs along Y from y = -0.45 × length + 0.6 × diameter, over a
                    // length of bolt length − 0.6 × diameter. For length 0.1 and diameter 0.01, it
                    // runs from -0.039 to 0.055.
                    Projection3d Bolt = Graphics3D.CreateCylinder(new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), new Position(0, (-.9 * parBoltLength / 2) + .6 * parBoltDiameter + parBoltLength - (.6 * parBoltDiameter), .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), parBoltDiameter, true);

                    m_Physical.Outputs.Add("Bolt", Bolt);
                    #endregion

                    #region var for semi sphere boltend1

                    // A quarter arc of radius 0.6 × bolt diameter, centred on the bolt's start
                    // point, runs from +Z of that point to −Y of it. Revolving it a full turn
                    // about a Y-direction axis through that point gives a dome over the bolt's
                    // start end.
                    Arc3d arcforBoltend = Graphics3D.CreateArc(new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), null,
                     new Position(0, (-.9 * parBoltLength / 2 + .6 * parBoltDiameter), .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter) + .6 * parBoltDiameter),
                     new Position(0, (-.9 * parBoltLength / 2) + .6 * parBoltDiameter - .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)));

                    // Reassigning this variable leaves the already added ClampBody output
                    // unchanged, since the collection keeps its own reference.
                    RevolveClampBody = Graphics3D.CreateRevolution(arcforBoltend, new Vector(0, 1, 0), new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), Math.PI * 2, true);

                    m_Physical.Outputs.Add("semi sphere boltend1", RevolveClampBody);
                    #endregion
                }


                #region var  Run
                Double Angle;
                // Ear positions are spaced 2π / ear count apart. The first ear, at angle zero, is
                // the one already added above.
                Angle = (Math.PI * 2) / parNumberofBoltEars;
                var ear = 1;
                var d = 2;
                // d runs from 2 up to the ear count and ear = d − 1 names the copies. Four ears
                // give rotations of π/2, π and 3π/2, named _1 to _3. With fewer than two ears the
                // loop body never runs.
                for (; d <= parNumberofBoltEars; ear++, d++)
                {
                    #region var for box1_ear

                    // This reprojects the ear box profile still held in lineStringAlongX, so the
                    // insulation profile must not be assigned before this loop.
                    RectangularBox = Graphics3D.CreateProjection(lineStringAlongX, new Vector(1, 0, 0), parClampWidth, true);
                    // Resetting before each rotation stops earlier rotations or the nut
                    // translation from building up in the shared matrix.
                    oTransMatrix.SetIdentity();

                    oTransMatrix.Rotate((Angle * (d - 1)), new Vector(1, 0, 0));
                    RectangularBox.Transform(oTransMatrix);

                    m_Physical.Outputs.Add("box1_" + ear, RectangularBox);
                    #endregion

                    #region var for bolt

                    if (!UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && !UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0))
                    {

                        // The bolt and dome are rebuilt at the same base positions as the first
                        // ear, then swung into place by this iteration's rotation.
                        Projection3d Bolt = Graphics3D.CreateCylinder(new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), new Position(0, (-.9 * parBoltLength / 2) + .6 * parBoltDiameter + parBoltLength - (.6 * parBoltDiameter), .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), parBoltDiameter, true);
                        Arc3d arcforBoltend = Graphics3D.CreateArc(new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), null, new Position(0, (-.9 * parBoltLength / 2 + .6 * parBoltDiameter), .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter) + .6 * parBoltDiameter),
                          new Position(0, (-.9 * parBoltLength / 2) + .6 * parBoltDiameter - .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)));

                        RevolveClampBody = Graphics3D.CreateRevolution(arcforBoltend, new Vector(0, 1, 0), new Position(0, -.9 * parBoltLength / 2 + .6 * parBoltDiameter, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter)), Math.PI * 2, true);

                        Bolt.Transform(oTransMatrix);
                        m_Physical.Outputs.Add("bolt2_" + ear, Bolt);

                        RevolveClampBody.Transform(oTransMatrix);
                        m_Physical.Outputs.Add("BoltCap_" + ear, RevolveClampBody);

                        #endregion



                        #region var for hexagonalnut1
                        UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                        Projection3d Hexagonalnut1 = (Projection3d)Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);


                        // A separate matrix places the nut locally, so oTransMatrix keeps this
                        // ear's rotation for the final step.
                        Matrix4X4 oTransMatrix1 = new Matrix4X4();
                        Vector parAxis = new Vector(0, 0, 1);
                        oTransMatrix1.Rotate((Math.PI / 2), parAxis);
                        Hexagonalnut1.Transform(oTransMatrix1);
                        oTransMatrix1.SetIdentity();
                        parAxis.Set(0, (0.9 * parBoltLength - parBoltDiameter) / 2, .5 * parClampOutsideDiameter + .25 * (parClampLength - parClampOutsideDiameter));
                        oTransMatrix1.Translate(parAxis);
                        Hexagonalnut1.Transform(oTransMatrix1);
                        // The ear rotation is applied last so that the nut turns about the X axis
                        // together with its bolt.
                        Hexagonalnut1.Transform(oTransMatrix);
                        m_Physical.Outputs.Add("Hexagonalnut1_" + ear, Hexagonalnut1);
                        #endregion

                    }
                }

                #endregion

                #region ////////////////////////var for Insulation

                // This stores the same 0.825 ratio as centerDiameter in the member field.
                parClampInsideDiameter = 0.825 * parClampOutsideDiameter;

                liinePositions.Clear();
                // Above a thickness of 0.000001, the insulation ring spans from the clamp's outer
                // radius to half the clamp length plus the thickness, across the clamp width.
                // Otherwise a small 0.002 by 0.001 ring is used instead, so the insulation output
                // is added in both cases.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    liinePositions.Add(new Position((-parClampWidth / 2), parClampOutsideDiameter / 2, 0));
                    liinePositions.Add(new Position(-parClampWidth / 2, parClampLength / 2 + parInsulationThickness, 0));
                    liinePositions.Add(new Position(.5 * parClampWidth, parClampLength / 2 + parInsulationThickness, 0));
                    liinePositions.Add(new Position(.5 * parClampWidth, parClampOutsideDiameter / 2, 0));
                    liinePositions.Add(new Position(-parClampWidth / 2, parClampOutsideDiameter / 2, 0));
                }
                else
                {
                    liinePositions.Add(new Position(-.001, 0.002, 0));
                    liinePositions.Add(new Position(-.001, 0.001, 0));
                    liinePositions.Add(new Position(.001, 0.001, 0));
                    liinePositions.Add(new Position(.001, 0.002, 0));
                    liinePositions.Add(new Position(-.001, 0.002, 0));
                }


                lineStringAlongX = Graphics3D.CreateLineString(liinePositions);

                // Create Revolve along X axis

                RevolveClampBody = Graphics3D.CreateRevolution(lineStringAlongX, new Vector(1, 0, 0), new Position(0, 0, 0), Math.PI * 2, true);

                // Insulation goes to its own output collection, not to the physical shapes.
                m_Insulation.Outputs.Add("ClampBodyInsulation", RevolveClampBody);
                #endregion




            }
            //***************************************
            //*                                     *
            //*        END       RUN    Object      *
            //*                                     *
            //***************************************

            catch (Exception e)//*****ERROR_HANDLER*****
            {
                // Any exception from the checks or geometry calls is passed on to the caller.
                throw e;

            }//END     CATCH
        }//END   RunPDB2384
    }
}
