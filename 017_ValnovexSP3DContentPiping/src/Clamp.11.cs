/*
 * Builds 3D symbol geometry for two pipe-support parts from the class's parameter fields and adds
 * each solid by name to either the physical or the insulation output set. RunPDB3048 sweeps and
 * projects line profiles into a split clamp ring, a rounded bar, a bolt with a head and an
 * eight-sided nut, then adds a grown ring and two boxes as insulation. RunPDB3049 places a
 * six-sided nut and a short cylinder along the negative x axis, with matching insulation solids.
 * In both methods, when insulation thickness is not above 0.000001 a fixed tiny shape is still
 * emitted, so each insulation output name is added on every run. Neither method reads its
 * connection argument.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using System;
    using System.Collections.ObjectModel;

    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// This method constructs the symbol representation for the Clamp Conduit.
        /// </summary>
        /// <param name="connection">The Sp3d connection.</param> 
        private void RunPDB3048(SP3DConnection connection)
        {
            try
            {
                Clamp oSymbol = this;
                Collection<Position> positions;
                LineString3d lineStr;
                Revolution3d oRevolution;
                double radius2;
                Collection<ICurve> cps;
                Line3d line;
                Arc3d arc;
                ComplexString3d cs;
                Plane3d plane;
                ReadOnlyCollection<BusinessObject> boOutputColl;
                int count;
                // Only the outside and inside diameters go to the zero check; width, length and
                // insulation thickness are not part of it.
                string[] InputArray = new string[] { "ClampOutsideDiameter", "ClampInsideDiameter" };
                UtilityFunctions.CheckParameterForZeroValues(oSymbol, InputArray);
                
                // Construct Half contour for Clamp body revolution 1
                positions = new Collection<Position>();
                // The profile is a closed rectangle in the x-y plane, spanning the clamp width in
                // x and the band from inside to outside radius in y; the fifth point repeats the
                // first to close it. Example: width 0.04, inside diameter 0.1 and outside diameter
                // 0.12 give corners at x ±0.02 and y 0.05 to 0.06.
                positions.Add(new Position(-parClampWidth / 2, parClampInsideDiameter / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.5 * parClampWidth, parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.5 * parClampWidth, parClampInsideDiameter / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, parClampInsideDiameter / 2, 0));
                lineStr = Graphics3D.CreateLineString(positions);
                // Revolving about the x axis through the origin turns the band into a ring
                // segment. The same profile is swept once about +x and once about −x, so the two
                // segments extend to either side of the starting profile, each by the fixed sweep
                // angle.
                oRevolution = Graphics3D.CreateRevolution(lineStr, new Vector(1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("ClampBody", oRevolution);

                oRevolution = Graphics3D.CreateRevolution(lineStr, new Vector(-1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("LeftTop Clamp ", oRevolution);


                // Construct Half contour for Clamp body revolution 2
                positions.Clear();
                // Mirror of the first profile at negative y, swept the same two ways to form the
                // lower pair of segments.
                positions.Add(new Position(-parClampWidth / 2, -parClampInsideDiameter / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, -parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.5 * parClampWidth, -parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.5 * parClampWidth, -parClampInsideDiameter / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, -parClampInsideDiameter / 2, 0));
                lineStr = Graphics3D.CreateLineString(positions);
                oRevolution = Graphics3D.CreateRevolution(lineStr, new Vector(1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("RightBottom Clamp ", oRevolution);

                oRevolution = Graphics3D.CreateRevolution(lineStr, new Vector(-1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("LeftBottom Clamp ", oRevolution);


                // Construct the U shape bar protion
                radius2 = (0.5 * parClampLength - 0.5 * parClampInsideDiameter);

                cps = new Collection<ICurve>();
                // The bar outline lies in the plane x = −W/2 and runs in y-z. It goes from the
                // axis out to y = 0.3·ID − radius2/2, follows a half arc of radius radius2/2 up to
                // z = −L/2 + radius2, runs straight across to the mirrored negative y, takes a
                // second half arc back to z = −L/2, and closes with a line to the start. With the
                // numbers above, the straight edges reach y = ±0.005 and the bar spans z from −0.1
                // to −0.05.
                line = Graphics3D.CreateLine(new Position(-parClampWidth / 2, 0, -parClampLength / 2), new Position(-parClampWidth / 2, 0.3 * parClampInsideDiameter - radius2 / 2, -parClampLength / 2));
                cps.Add(line);
                arc = Graphics3D.CreateArc(
                    new Position(-parClampWidth / 2, 0.3 * parClampInsideDiameter - radius2 / 2, -parClampLength / 2 + radius2 / 2),
                    new Vector(1, 0, 0),
                    new Position(-parClampWidth / 2, 0.3 * parClampInsideDiameter - radius2 / 2, -parClampLength / 2),
                    new Position(-parClampWidth / 2, 0.3 * parClampInsideDiameter - radius2 / 2, -parClampLength / 2 + radius2));
                cps.Add(arc);


                line = Graphics3D.CreateLine(new Position(-parClampWidth / 2, 0.3 * parClampInsideDiameter - radius2 / 2, -parClampLength / 2 + radius2),
                                 new Position(-parClampWidth / 2, -0.3 * parClampInsideDiameter + radius2 / 2, -parClampLength / 2 + radius2));
                cps.Add(line);

                arc = Graphics3D.CreateArc(
                    new Position(-parClampWidth / 2, -0.3 * parClampInsideDiameter + radius2 / 2, -parClampLength / 2 + radius2 / 2),
                    new Vector(1, 0, 0), 
                    new Position(-parClampWidth / 2, -0.3 * parClampInsideDiameter + radius2 / 2, -parClampLength / 2 + radius2),
                    new Position(-parClampWidth / 2, -0.3 * parClampInsideDiameter + radius2 / 2, -parClampLength / 2));
                cps.Add(arc);

                line = Graphics3D.CreateLine(new Position(-parClampWidth / 2, -0.3 * parClampInsideDiameter + radius2 / 2, -parClampLength / 2),
                                     new Position(-parClampWidth / 2, 0, -parClampLength / 2));
                cps.Add(line);

                // Each of the five curves starts where the previous one ends, giving a closed loop
                // from which the plane is made.
                cs = Graphics3D.CreateComplexString(cps);
                plane = Graphics3D.CreatePlane(cs);
                // The plane is projected along +x by the clamp width, covering x from −W/2 to
                // +W/2. The call returns a collection, and each item is named Output4_1, Output4_2
                // and so on in enumeration order.
                boOutputColl = Graphics3D.CreateByProjection(plane, new Vector(1, 0, 0), parClampWidth, true);
                count = 1;
                foreach (BusinessObject boOutput in boOutputColl)
                {
                    m_Physical.Outputs.Add("Output4_" + count.ToString(), boOutput);
                    count++;
                }

                // Construct the bolt head
                cps.Clear();
                // Bolt size is 0.8 of radius2; with radius2 at 0.05 this is 0.04.
                double dBoltRadius = 0.8 * radius2;
                // The head profile sits in the plane x = 0 around the point y0 = 0.5·(0.3·ID −
                // d/2), z0 = L/2 − d/2, where d is dBoltRadius. It is a line from that centre down
                // in z by d/2, a line out in y to 0.3·ID − d/2, and a quarter arc of radius d/2 up
                // to y = 0.3·ID. With ID 0.1 and d 0.04, y0 = 0.005, z0 = 0.08 and the arc ends at
                // y = 0.03.
                line = Graphics3D.CreateLine(new Position(0, 0.5 * (0.3 * parClampInsideDiameter - dBoltRadius / 2), parClampLength / 2 - dBoltRadius / 2),
                                             new Position(0, 0.5 * (0.3 * parClampInsideDiameter - dBoltRadius / 2), parClampLength / 2 - dBoltRadius));
                cps.Add(line);
                
                line = Graphics3D.CreateLine(new Position(0, 0.5 * (0.3 * parClampInsideDiameter - dBoltRadius / 2), parClampLength / 2 - dBoltRadius),
                                             new Position(0, 0.3 * parClampInsideDiameter - dBoltRadius / 2, parClampLength / 2 - dBoltRadius));
                cps.Add(line);
                arc = Graphics3D.CreateArc(
                    new Position(0, 0.3 * parClampInsideDiameter - dBoltRadius / 2, parClampLength / 2 - dBoltRadius / 2),
                    new Vector(1, 0, 0),
                    new Position(0, 0.3 * parClampInsideDiameter - dBoltRadius / 2, parClampLength / 2 - dBoltRadius),
                    new Position(0, 0.3 * parClampInsideDiameter, parClampLength / 2 - dBoltRadius / 2));
                cps.Add(arc);

                cs = Graphics3D.CreateComplexString(cps);
                // A full turn about the y direction through the centre point turns the open
                // profile into a solid head whose axis runs along y.
                oRevolution = Graphics3D.CreateRevolution(cs, new Vector(0, 1, 0), new Position(0, 0.5 * (0.3 * parClampInsideDiameter - dBoltRadius / 2), parClampLength / 2 - dBoltRadius / 2), 2 * Math.PI, true);
                m_Physical.Outputs.Add("Bolt Head", oRevolution);

                Projection3d boCyl;
                // The shank shares the head's centre and runs along −y to y = −0.4·ID, past the
                // nut placed at −0.3·ID; its size argument is 0.5·dBoltRadius.
                boCyl = Graphics3D.CreateCylinder(new Position(0, 0.5 * (0.3 * parClampInsideDiameter - dBoltRadius / 2), parClampLength / 2 - dBoltRadius / 2),
                                                  new Position(0, -0.4 * parClampInsideDiameter, parClampLength / 2 - dBoltRadius / 2), 0.5 * dBoltRadius, true);
                m_Physical.Outputs.Add("Bolt 1", boCyl);

                SymbolGeometryHelper oSymHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref oSymHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // Evaluates to dBoltRadius·tan(22.5°), about 0.414·dBoltRadius. With dBoltRadius
                // at 0.04 this is about 0.0166, which is passed as the size of the eight-sided
                // polygon.
                double dHalfSafeWidth = 2 * dBoltRadius / 2 * Math.Tan(22.5 * (Math.PI / 180));

                Projection3d nut;
                // The octagon is built at the origin, aligned with the helper's x orientation,
                // with height 0.1·ID, and is only then moved into place.
                nut = Graphics3D.CreatePolygon(ref oSymHelper, 8, dHalfSafeWidth, 0.1 * parClampInsideDiameter, true);
                Matrix4X4 matrix = new Matrix4X4();
                matrix.SetIdentity();
                Vector rotVector = new Vector(0, 0, 1);
                // A quarter turn about z swings the octagon's axis from x to y, matching the
                // bolt's direction; doing this at the origin, before translating, keeps the turn
                // from shifting its position.
                matrix.Rotate(Math.PI / 2, rotVector);
                nut.Transform(matrix);
                // Resetting to identity keeps the rotation from being applied again. rotVector is
                // then reused as the translation to (0, −0.3·ID, L/2 − d/2) on the bolt line.
                matrix.SetIdentity();
                rotVector.Set(0, -0.3 * parClampInsideDiameter, parClampLength / 2 - dBoltRadius / 2);
                matrix.Translate(rotVector);
                nut.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut1", nut);

                positions.Clear();
                    // When thickness exceeds 0.000001, the clamp band is grown by the thickness in
                    // x on both sides and outward in y while keeping the inside radius. Otherwise
                    // a fixed small rectangle near the origin is revolved, so the output still
                    // exists.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                    {
                        positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness,  parClampInsideDiameter / 2, 0));
                        positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness,  parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                        positions.Add(new Position(0.5 * parClampWidth + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                        positions.Add(new Position(0.5 * parClampWidth + parInsulationThickness, parClampInsideDiameter / 2, 0));
                        positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness,  parClampInsideDiameter / 2, 0));
                    }
                    else
                    {
                        positions.Add(new Position(-0.001, 0.001, 0));
                        positions.Add(new Position(-0.001, 0.002, 0));
                        positions.Add(new Position(0.001, 0.002, 0));
                        positions.Add(new Position(0.001, 0.001, 0));
                        positions.Add(new Position(-0.001, 0.001, 0));
                    }
                lineStr = Graphics3D.CreateLineString(positions);
                // Unlike the physical segments, the insulation ring uses a full turn.
                oRevolution = Graphics3D.CreateRevolution(lineStr, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", oRevolution);

                positions.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Left box: a rectangle in the plane x = −W/2 − t spanning y ±(ID/2 + t) and z
                    // from ID/2 + 0.1·(OD − ID) to L/2 + t. With ID 0.1 and OD 0.12, z starts at
                    // 0.052.
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -0.5 * parClampInsideDiameter - parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -0.5 * parClampInsideDiameter - parInsulationThickness, parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                }
                else
                {

                    positions.Add(new Position(-0.001, 0.001, 0.002));
                    positions.Add(new Position(-0.001, 0.001, 0.001));
                    positions.Add(new Position(-0.001, -0.001, 0.001));
                    positions.Add(new Position(-0.001, -0.001, 0.002));
                    positions.Add(new Position(-0.001, 0.001, 0.002));
                }
                lineStr = Graphics3D.CreateLineString(positions);
                
                Projection3d oProjLeft;
                // Projecting along +x by W + 2t gives the box the same x extent as the insulation
                // ring.
                oProjLeft = Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);
                // With thickness at or below 0.000001, the projection above is discarded and
                // rebuilt from the fixed rectangle at depth 0.001.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    oProjLeft = Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), 0.001, true);
                }
                m_Insulation.Outputs.Add("left Box ", oProjLeft);

                positions.Clear();
                // Right box on the negative z side. Its inner face is at z = −ID/2, without the
                // 0.1·(OD − ID) offset used on the left, and it reaches z = −L/2 − t.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {

                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, -parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, -0.5 * parClampLength - parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -0.5 * parClampInsideDiameter - parInsulationThickness, -0.5 * parClampLength - parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -0.5 * parClampInsideDiameter - parInsulationThickness, -parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness,  0.5 * parClampInsideDiameter + parInsulationThickness, -parClampInsideDiameter / 2));
                }
                else
                {
                    positions.Add(new Position(-0.001, 0.0002, -0.0015));
                    positions.Add(new Position(-0.001, 0.0002, -0.0001));
                    positions.Add(new Position(-0.001, -0.0002, -0.0001));
                    positions.Add(new Position(-0.001, -0.0002, -0.0015));
                    positions.Add(new Position(-0.001, 0.0002, -0.0015));
                }
                lineStr = Graphics3D.CreateLineString(positions);

                Projection3d oProjRight;
                oProjRight = Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    oProjRight = Graphics3D.CreateProjection(lineStr, new Vector(1, 0, 0), 0.001, true);
                }
                m_Insulation.Outputs.Add("Right Box ", oProjRight);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        
        /// <summary>
        /// This method constructs the symbol representation for the Female Nut Conduit .
        /// </summary>
        /// <param name="connection">The Sp3d connection.</param> 
        private void RunPDB3049(SP3DConnection connection)
        {
            try
            {
                bool greaterTest;
                // greaterTest is true here when parDiameter is zero or negative. In that case the
                // diameter is derived as 0.8 of the width across flats (for example 0.05 gives
                // 0.04), and the new value is written back to the field.
                greaterTest = UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parDiameter, 0);
                if (greaterTest)
                {
                    this.parDiameter = 0.8 * this.parWidthAcrossFlats;
                }
                // Create Transient Geometry

                Position point1;
                point1 = new Position();
                // The nut is placed at x = parOffsetfromMechanicalJoint on the axis and oriented
                // along −x.
                point1.Set(this.parOffsetfromMechanicalJoint, 0, 0);

                Vector direction;
                direction = new Vector();
                direction.Set(-1, 0, 0);

                double polyRadiusToSides;
                // Both terms equal W/√3, so the sum is 2W/√3 for width across flats W, and half of
                // it, W/√3, is passed to the hexagon. With W at 0.03 the sum is about 0.0346 and
                // the passed value about 0.0173.
                polyRadiusToSides = (this.parWidthAcrossFlats / (2 * Math.Sin(Math.PI / 3)) + this.parWidthAcrossFlats / Math.Tan(Math.PI / 3));

                SymbolGeometryHelper oSymbolHelper;
                oSymbolHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref oSymbolHelper, point1, direction, new Vector(0, 1, 0));

                Projection3d polygon;
                Matrix4X4 matrix4X4;
                // The hexagon gets height 0.8·parFemaleNutHeight and is then turned by π/3 about
                // the −x direction.
                polygon = Graphics3D.CreatePolygon(ref oSymbolHelper, 6, (1) * polyRadiusToSides / 2, 0.8 * this.parFemaleNutHeight, true);
                matrix4X4 = new Matrix4X4();
                matrix4X4.Rotate(Math.PI / 3, direction);
                polygon.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("ClampBody", polygon);


                // With insulation, the hexagon size is half of polyRadiusToSides + 2t at the same
                // height; without it, a fixed 0.001 hexagon is made.
                greaterTest = UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001);

                if (greaterTest)
                {
                    polygon = Graphics3D.CreatePolygon(ref oSymbolHelper, 6, (polyRadiusToSides + 2 * this.parInsulationThickness) / 2, 0.8 * this.parFemaleNutHeight, true);
                }
                else
                {
                    polygon = Graphics3D.CreatePolygon(ref oSymbolHelper, 6, 0.001, 0.001, true);
                }

                // SetIdentity clears the earlier rotation, so the insulation hexagon gets one π/3
                // turn rather than a combined 2π/3.
                matrix4X4.SetIdentity();
                matrix4X4.Rotate(Math.PI / 3, direction);
                polygon.Transform(matrix4X4);
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", polygon);

                
                //create body
                Position startPoint = new Position(-(0.8 * this.parFemaleNutHeight - this.parOffsetfromMechanicalJoint), 0, 0);
                // The cylinder runs from x = offset − 0.8H to offset − H, a length of 0.2H, where
                // 0.8H matches the hexagon height. For example, H 0.05 and offset 0.01 give x from
                // −0.03 to −0.04.
                Position endPoint = new Position(-(this.parFemaleNutHeight - this.parOffsetfromMechanicalJoint), 0, 0);
                Projection3d cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, this.parDiameter, true);
                this.m_Physical.Outputs.Add("Cylinder", cylinder);

                // Here greaterTest is true when thickness is at or below 0.000001. The endpoints
                // then move to a fixed short span, and parDiameter itself is overwritten with
                // 0.001; that value stays in the field after the method returns.
                greaterTest = UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 0.000001);

                if (greaterTest)
                {
                    startPoint.Set(-0.001, 0, 0);
                    endPoint.Set(-0.0015, 0, 0);
                    this.parDiameter = 0.001;
                }

                // With insulation, this cylinder reuses the body's span and grows the diameter by
                // 2t.
                cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, this.parDiameter + 2 * this.parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsCylinder", cylinder);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
