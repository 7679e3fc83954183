/*
 * Builds the PDB 2385 clamp geometry as named outputs on the symbol's physical and insulation
 * aspects, taking its sizes from the par… fields of the partial class. The physical aspect gets a
 * ring revolved around the X axis, two lug boxes on opposite Z sides of it, and a bolt, hexagonal
 * nut and rounded cap at each lug. The insulation aspect repeats the ring and lugs grown outward
 * by parInsulationThickness, or gets tiny fixed shapes when that thickness is not above 1e-6. One
 * point collection and one Matrix4X4 are reused throughout, so each is cleared or reset before its
 * next use.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    ///  Clamp Icon Symbol
    /// </summary>
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// This function runs pdb 2385 plus function
        /// </summary>
        /// <param name="connection">The database connection</param>
        private void RunPDB2385(SP3DConnection connection)
        {
            // Only ClampOutsideDiameter goes through the zero check; width, length, bolt sizes and
            // insulation thickness are used below without one.
            try
            {
                // Definition of inputs in terms of length
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampOutsideDiameter" });

                // Calculate the Inside Diameter of the clamp
                double parInsideD = 0.635 * parClampOutsideDiameter;

                // ********************************************************************************
                // ********************************************************************************
                // ******************************* Physical Aspect ********************************
                // ********************************************************************************
                // ********************************************************************************

                // Definition of a Collection of points as a Geometry (It is a Workbench object)
                Collection<Position> points = new Collection<Position>();

                // Closed half-profile of the ring in the XY plane, with the inner radius at
                // 0.635·OD/2, flat sides at x = ±W/2 and a 0.1·W chamfer up to the full outer
                // radius. With OD 100 and W 50 the points are (−25, 31.75), (−25, 45), (−20, 50),
                // (20, 50), (25, 45), (25, 31.75).
                points.Add(new Position(-parClampWidth / 2, parInsideD / 2, 0));
                points.Add(new Position(-parClampWidth / 2, 0.9 * parClampOutsideDiameter / 2, 0));
                points.Add(new Position((-parClampWidth / 2) + (0.1 * parClampWidth), parClampOutsideDiameter / 2, 0));
                points.Add(new Position((parClampWidth / 2) - (0.1 * parClampWidth), parClampOutsideDiameter / 2, 0));
                points.Add(new Position(parClampWidth / 2, 0.9 * parClampOutsideDiameter / 2, 0));
                points.Add(new Position(parClampWidth / 2, parInsideD / 2, 0));
                // Repeating the first point closes the outline before it is revolved into a solid
                // ring.
                points.Add(new Position(-parClampWidth / 2, parInsideD / 2, 0));

                // CreateLineString is a function that Creates a string in the Line3d coordinate system from a collection of points
                // CreateRevolution is a function that Creates a Surface Of Revolution From a curve or Line Str, an axis Vector, a center Position, and a revolution.
                this.m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(points),
                                                                                    new Vector(1, 0, 0),
                                                                                    new Position(0, 0, 0),
                                                                                    Math.PI * 2,
                                                                                    true));

                // Clear the collection of Points
                points.Clear();

                // Lug outline in the plane x = −W/2: Y spans ±0.3·BoltLength and Z runs from the
                // ring's inner radius out to half ClampLength, with a notch dipping by half
                // BoltDiameter at Y = 0. The last point repeats the first to close it.
                points.Add(new Position((-0.5 * parClampWidth), (-0.3 * parBoltLength), parInsideD / 2));
                points.Add(new Position((-0.5 * parClampWidth), (0.3 * parBoltLength), parInsideD / 2));
                points.Add(new Position((-0.5 * parClampWidth), (0.3 * parBoltLength), (0.5 * parClampLength)));
                points.Add(new Position((-0.5 * parClampWidth), 0, ((0.5 * parClampLength) - (0.5 * parBoltDiameter))));
                points.Add(new Position((-0.5 * parClampWidth), (-0.3 * parBoltLength), (0.5 * parClampLength)));
                points.Add(new Position((-0.5 * parClampWidth), (-0.3 * parBoltLength), parInsideD / 2));


                // CreateLineString is a function that Creates a string in the Line3d coordinate system from a collection of points
                LineString3d firstline = Graphics3D.CreateLineString(points);

                // CreateProjection is a function that Creates a Projection from a curve or Line Str, a direction Vector, and a projection distance.
                this.m_Physical.Outputs.Add("left Box ", Graphics3D.CreateProjection(firstline,
                                                                                    new Vector(1, 0, 0),
                                                                                    parClampWidth,
                                                                                    true));

                // Second projection of the same outline. The half turn about Y below maps (x, y,
                // z) to (−x, y, −z), so this copy keeps the same X span but sits on the negative-Z
                // side of the ring.
                Projection3d rightBox = Graphics3D.CreateProjection(firstline,
                                                                   new Vector(1, 0, 0),
                                                                   parClampWidth,
                                                                   true);

                // This matrix is reused for every later transform in the method, so it is reset
                // with SetIdentity before each new one.
                Matrix4X4 transM = new Matrix4X4();
                transM.Rotate(System.Math.PI, new Vector(0, 1, 0));
                rightBox.Transform(transM);

                // The rotation is applied before the box is added, so the output holds the
                // mirrored copy.
                this.m_Physical.Outputs.Add("Right Box ", rightBox);


                SymbolGeometryHelper geomHelper = new SymbolGeometryHelper();
                // The helper is placed at the origin with fixed X and Y directions, so the nut is
                // built there and moved into place afterwards.
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // Six-sided prism sized by parBoltDiameter with a height of 0.1·BoltLength.
                Projection3d hexaNut1 = Graphics3D.CreatePolygon(ref geomHelper, 6, parBoltDiameter, (0.1 * parBoltLength), true);

                // The reset drops the half turn left from the right box, so it is not combined
                // with this quarter turn.
                transM.SetIdentity();
                Vector vec = new Vector(0, 0, 1);
                // A quarter turn about Z carries the X direction onto Y.
                transM.Rotate(System.Math.PI / 2, vec);
                hexaNut1.Transform(transM);

                transM.SetIdentity();

                // Rotation comes before translation so the nut turns in place at the origin and is
                // then moved to (0, 0.3·L, CL/2 − 1.25·BD), at the same Z as Bolt 1. With L 100,
                // BD 10, CL 200 this is (0, 30, 87.5).
                vec.Set(0, 0.3 * parBoltLength, 0.5 * parClampLength - 1.25 * parBoltDiameter);
                transM.Translate(vec);
                hexaNut1.Transform(transM);

                transM.SetIdentity();

                this.m_Physical.Outputs.Add("HexagonalNut1", hexaNut1);


                // The same helper is set up again so the second nut starts from the same origin
                // and orientation as the first.
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d hexaNut2 = Graphics3D.CreatePolygon(ref geomHelper, 6, parBoltDiameter, (0.1 * parBoltLength), true);

                transM.SetIdentity();
                vec.Set(0, 0, 1);
                transM.Rotate(System.Math.PI / 2, vec);
                hexaNut2.Transform(transM);

                transM.SetIdentity();

                // Mirror of the first nut's offset in Z, giving (0, 30, −87.5) with the example
                // numbers, at the same Z as Bolt 2.
                vec.Set(0, 0.3 * parBoltLength, -0.5 * parClampLength + 1.25 * parBoltDiameter);
                transM.Translate(vec);
                hexaNut2.Transform(transM);

                this.m_Physical.Outputs.Add("HexagonalNut2", hexaNut2);

                // First Bolt and Cap
                Position p1 = new Position(0, -0.3 * parBoltLength, 0.5 * parClampLength - 1.25 * parBoltDiameter);
                // The bolt runs along +Y from p1 for BoltLength − 0.6·BoltDiameter. With the
                // example numbers p1 = (0, −30, 87.5) and p2 = (0, 64, 87.5).
                Position p2 = new Position(p1.X, p1.Y + parBoltLength - (0.6 * parBoltDiameter), p1.Z);

                // CreateCylinder is a function that Creates a Cylinder between two Positions of a given diameter.
                this.m_Physical.Outputs.Add("Bolt 1", Graphics3D.CreateCylinder(p1, p2, parBoltDiameter, true));
                // CreateArc is a function to create an Arc Curve from a start Position, an optional Position on the Arc, and an end position.
                this.m_Physical.Outputs.Add("BoltCap1", Graphics3D.CreateRevolution(Graphics3D.CreateArc(p1,
                                                                                                    (Vector)null,
                                                                                                    new Position(p1.X, p1.Y, (p1.Z + (0.6 * parBoltDiameter))),
                                                                                                    new Position(p1.X, p1.Y - (0.6 * parBoltDiameter), p1.Z)),
                                                                                new Vector(0, 1, 0),
                                                                                p1,
                                                                                Math.PI * 2,
                                                                                true));

                // Second Bolt and Cap 
                p1.Set(0, -0.3 * parBoltLength, -0.5 * parClampLength + 1.25 * parBoltDiameter);
                // p1 and p2 are changed in place with Set for the second bolt, which mirrors the
                // first in Z.
                p2.Set(p1.X, p1.Y + parBoltLength - (0.6 * parBoltDiameter), p1.Z);
                this.m_Physical.Outputs.Add("Bolt 2", Graphics3D.CreateCylinder(p1, p2, parBoltDiameter, true));
                // Both arc positions lie 0.6·BD from p1, one toward +Z and one toward −Y.
                // Revolving the arc about the Y direction through p1 makes a round cap that
                // reaches Y = p1.Y − 0.6·BD, which is −36 in the example, below the bolt's lower
                // end.
                this.m_Physical.Outputs.Add("BoltCap2", Graphics3D.CreateRevolution(Graphics3D.CreateArc(p1,
                                                                                                    (Vector)null,
                                                                                                    new Position(p1.X, p1.Y, (p1.Z + (0.6 * parBoltDiameter))),
                                                                                                    new Position(p1.X, p1.Y - (0.6 * parBoltDiameter), p1.Z)),
                                                                                new Vector(0, 1, 0),
                                                                                p1,
                                                                                Math.PI * 2,
                                                                                true));

                // ********************************************************************************
                // ********************************************************************************
                // ******************************* Insulation Aspect ******************************
                // ********************************************************************************
                // ********************************************************************************

                
                parClampInsideDiameter = 0.635 * parClampOutsideDiameter;

                // The collection still holds the lug outline and must be emptied before the
                // insulation ring outline is built.
                points.Clear();

                // If the parameter value is not greater than zero then create a very very small insulation
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 1e-06) == true)
                {
                    // The ring outline is pushed out by T on both flat sides and on the outer
                    // radius, while the inner radius stays at 0.635·OD/2. With OD 100, W 50 and T
                    // 5 the first chamfer corners become (−30, 50) and (−25, 55).
                    points.Add(new Position((-parClampWidth / 2) - parInsulationThickness, parClampInsideDiameter / 2 , 0));
                    points.Add(new Position((-parClampWidth / 2) - parInsulationThickness, 0.9 * parClampOutsideDiameter / 2 + parInsulationThickness , 0));
                    points.Add(new Position((-parClampWidth / 2) + (0.1 * parClampWidth) - parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    points.Add(new Position((parClampWidth / 2) - (0.1 * parClampWidth) + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    points.Add(new Position(parClampWidth / 2 + parInsulationThickness, 0.9 * parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    points.Add(new Position(parClampWidth / 2 + parInsulationThickness, parClampInsideDiameter / 2, 0));
                    points.Add(new Position((-parClampWidth / 2) - parInsulationThickness, parClampInsideDiameter / 2, 0));
                }
                else
                {
                    // Creates a very small insulation
                    points.Add(new Position(-0.0001, 0.0001, 0));
                    points.Add(new Position(-0.0001, 0.0015, 0));
                    points.Add(new Position(-0.0001, 0.0002, 0));
                    points.Add(new Position(0.0001, 0.0002, 0));
                    points.Add(new Position(0.0001, 0.0015, 0));
                    points.Add(new Position(0.0001, 0.0001, 0));
                    points.Add(new Position(-0.0001, 0.0001, 0));
                }

                // Revolved about the X axis like the physical body. The output is added in either
                // branch, so ClampBodyInsulation exists even when the thickness is zero.
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(points),
                                                                                                new Vector(1, 0, 0),
                                                                                                new Position(0, 0, 0),
                                                                                                Math.PI * 2,
                                                                                                true));

                // The collection is emptied again so the lug insulation outline does not carry
                // over the ring points.
                points.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 1e-06) == true)
                {
                    // Closed rectangle in the plane x = −W/2 − T that covers the lug and its bolt.
                    // Y runs from −0.3·L − 0.5·BD − T up to 0.7·L + T, above the bolt end at 0.7·L
                    // − 0.6·BD, and Z runs from the inner radius out to CL/2 + T.
                    points.Add(new Position((-0.5 * parClampWidth) - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
                    points.Add(new Position((-0.5 * parClampWidth) - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    points.Add(new Position((-0.5 * parClampWidth) - parInsulationThickness, -0.3 * parBoltLength - 0.5 * parBoltDiameter - parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    points.Add(new Position((-0.5 * parClampWidth) - parInsulationThickness, -0.3 * parBoltLength - 0.5 * parBoltDiameter - parInsulationThickness, parClampInsideDiameter / 2));
                    points.Add(new Position((-0.5 * parClampWidth) - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
                }
                else
                {
                    // Creates a very small insulation
                    points.Add(new Position(-0.001, 0.001, 0.001));
                    points.Add(new Position(-0.001, 0.001, 0.0015));
                    points.Add(new Position(-0.001, -0.0015, 0.0015));
                    points.Add(new Position(-0.001, -0.0015, 0.001));
                    points.Add(new Position(-0.001, 0.001, 0.001));
                }

                LineString3d leftBoxInsulation = Graphics3D.CreateLineString(points);
                // Projected W + 2·T along X so it spans past both lug faces, or only 0.001 for the
                // fallback outline. The same thickness test as above picks the case.
                this.m_Insulation.Outputs.Add("left Box ", (UtilityFunctions.CompareDoubleGreaterThan (this.parInsulationThickness, 1e-06) == false) ? Graphics3D.CreateProjection(leftBoxInsulation,
                                                                                                                                                                                new Vector(1, 0, 0),
                                                                                                                                                                                0.001,
                                                                                                                                                                                true) : Graphics3D.CreateProjection(leftBoxInsulation,
                                                                                                                                                                                                                    new Vector(1, 0, 0),
                                                                                                                                                                                                                    parClampWidth + 2 * parInsulationThickness,
                                                                                                                                                                                                                    true));

                // A separate projection of the same outline, to be mirrored onto the other lug.
                Projection3d rightBoxInsulation = (UtilityFunctions.CompareDoubleGreaterThan (this.parInsulationThickness, 1e-06) == false) ? Graphics3D.CreateProjection(leftBoxInsulation,
                                                                                                                                                                    new Vector(1, 0, 0),
                                                                                                                                                                    0.001,
                                                                                                                                                                    true) : Graphics3D.CreateProjection(leftBoxInsulation,
                                                                                                                                                                                                        new Vector(1, 0, 0),
                                                                                                                                                                                                        parClampWidth + 2 * parInsulationThickness,
                                                                                                                                                                                                        true);

                // The reset is needed because transM still holds the translation applied to
                // HexagonalNut2.
                transM.SetIdentity();
                // As with the physical Right Box, the half turn about Y moves this copy to the
                // negative-Z lug.
                transM.Rotate(System.Math.PI, new Vector(0, 1, 0));
                rightBoxInsulation.Transform(transM);

                this.m_Insulation.Outputs.Add("Right Box ", rightBoxInsulation);
            }

            catch (Exception e)
            {
                // Any exception from the check or the geometry calls goes to the caller. Outputs
                // added before the failure are not removed here.
                throw e;
            }
        }
    }
}
