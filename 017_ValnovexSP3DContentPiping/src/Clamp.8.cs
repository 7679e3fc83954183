/*
 * Builds a pipe clamp's solid geometry from its parameters: a ring body revolved about X, two
 * boxes on opposite sides of the ring, and two hexagonal nuts, two bolts and two domed bolt caps
 * on those sides. It then builds matching insulation solids. Physical shapes go into
 * m_Physical.Outputs and insulation shapes into m_Insulation.Outputs. One point collection and one
 * Matrix4X4 are reused throughout, so each reuse first clears the list or resets the matrix to
 * identity.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.Cacheable), VariableOutputs]

    public partial class Clamp: CustomSymbolDefinition
    {

        private void RunPDB2385(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            try
            {
                Clamp ClampDef = this;
            
                // The outside diameter is validated before any geometry is built, because the ring
                // and the insulation radii below are scaled from it.
                UtilityFunctions.CheckParameterForZeroValues(ClampDef, new string[] { "ClampOutsideDiameter" });

                // The bore diameter is a fixed fraction of the outside diameter; with OD = 100 the
                // bore is 63.5, so the ring's inner radius is 31.75.
                double ClampMidDiameter = 0.635 * parClampOutsideDiameter;

		        // Create a list of points to represent the clamp body's behaviorial curve
		        Collection <Position> BodyCurvePoints = new Collection <Position>();
		        // The profile is a closed polyline in the XY plane, spanning x from -W/2 to W/2
		        // and radius from bore/2 to OD/2. Its outer corners are chamfered: with W = 50 and
		        // OD = 100, each corner runs from radius 45 at x = ±25 to radius 50 at x = ±20.
		        // The last point repeats the first to close the shape.
		        BodyCurvePoints.Add (new Position ((- parClampWidth / 2), ClampMidDiameter / 2, 0));
		        BodyCurvePoints.Add (new Position ((- parClampWidth / 2), 0.9 * parClampOutsideDiameter / 2, 0));
		        BodyCurvePoints.Add (new Position ((- parClampWidth / 2 + 0.1 * parClampWidth), parClampOutsideDiameter / 2, 0));
		        BodyCurvePoints.Add (new Position ((parClampWidth / 2 - 0.1 * parClampWidth), parClampOutsideDiameter / 2, 0)); 
		        BodyCurvePoints.Add (new Position ((parClampWidth / 2), 0.9 * parClampOutsideDiameter / 2, 0));
                BodyCurvePoints.Add(new Position((parClampWidth / 2), ClampMidDiameter / 2, 0));
                BodyCurvePoints.Add (new Position ((- parClampWidth / 2), ClampMidDiameter / 2, 0));
                
		        // Create LineString and revolve along the X axis
		        LineString3d BodyCurve = Graphics3D.CreateLineString (BodyCurvePoints);
                // Revolving the profile a full 2π about the X axis through the origin turns it
                // into the solid ring.
                Revolution3d BodyRevolve = Graphics3D.CreateRevolution(BodyCurve, new Vector(1, 0, 0), new Position(0, 0, 0), (2 * Math.PI), true);
                m_Physical.Outputs.Add("ClampBody", BodyRevolve);

		        // Create the left and right box outputs.
		        BodyCurvePoints.Clear();
		        // This profile lies in the plane x = -W/2, using y and z coordinates. It runs from
		        // the bore radius out to z = L/2 and spans y = ±0.3·BoltLength. Its outer edge
		        // dips by half a bolt diameter at y = 0, forming a V notch.
		        BodyCurvePoints.Add (new Position ((- 0.5) * parClampWidth, (- 0.3) * parBoltLength, ClampMidDiameter / 2));
		        BodyCurvePoints.Add (new Position ((- 0.5) * parClampWidth, 0.3 * parBoltLength, ClampMidDiameter / 2 )); 
		        BodyCurvePoints.Add (new Position ((- 0.5) * parClampWidth, 0.3 * parBoltLength, 0.5 * parClampLength));
		        BodyCurvePoints.Add (new Position ((- 0.5) * parClampWidth, 0 , 0.5 * parClampLength - 0.5 * parBoltDiameter ));
		        BodyCurvePoints.Add (new Position ((- 0.5) * parClampWidth, (- 0.3) * parBoltLength, 0.5 * parClampLength));
                BodyCurvePoints.Add(new Position((- 0.5) * parClampWidth, (- 0.3) * parBoltLength, ClampMidDiameter / 2));

                BodyCurve = Graphics3D.CreateLineString(BodyCurvePoints);

                // Now project along the X axis.
                Projection3d BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), parClampWidth, true);
                // The projection length equals the clamp width along +X, so the box spans x from
                // -W/2 to W/2, the same as the ring.
                m_Physical.Outputs.Add("left Box ", BoxProjection);

                BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), parClampWidth, true);
                Matrix4X4 T = new Matrix4X4();
                // A π rotation about Y maps (x, y, z) to (-x, y, -z). The second box therefore
                // lands on the negative-z side, and it keeps the same x span because that span is
                // symmetric.
                T.Rotate(Math.PI, new Vector(0, 1, 0));
                BoxProjection.Transform(T);
                m_Physical.Outputs.Add("Right Box ", BoxProjection);

                // Create the Nuts at each side of the clamp.
                // Position Right Hand Side Nut.
                SymbolGeometryHelper geomHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position (0, 0, 0), new Vector(1, 0, 0), new Vector(0,1,0));
                Projection3d HexagonalNut1 = Graphics3D.CreatePolygon(ref geomHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                // T still holds the box rotation, so it must be reset before it is reused for the
                // nut.
                T.SetIdentity();
                Vector HeadNutRotation = new Vector (0, 0, 1);
                T.Rotate(Math.PI / 2, HeadNutRotation);
                HexagonalNut1.Transform(T);
                T.SetIdentity();
                // The rotation vector is reused as the translation offset. It places the nut at y
                // = 0.3·BoltLength, the top face of the box, and at z = L/2 - 1.25·BoltDiameter,
                // the same z as the right-hand bolt.
                HeadNutRotation.Set (0, 0.3 * parBoltLength, 0.5 * parClampLength - 1.25 * parBoltDiameter);
                T.Translate(HeadNutRotation);
                HexagonalNut1.Transform(T);
                T.SetIdentity();

                m_Physical.Outputs.Add("HexagonalNut1", HexagonalNut1);

                // Position Left Hand Side Nut.
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position (0, 0, 0), new Vector(1, 0, 0), new Vector (0,1,0));
                // The second nut follows the same steps as the first, mirrored to z = -L/2 +
                // 1.25·BoltDiameter.
                Projection3d HexagonalNut2 = Graphics3D.CreatePolygon(ref geomHelper, 6, parBoltDiameter, 0.1 * parBoltLength , true);
                T.SetIdentity();
                HeadNutRotation.Set (0, 0, 1);
                T.Rotate(Math.PI / 2, HeadNutRotation);
                HexagonalNut2.Transform(T);
                T.SetIdentity();

                HeadNutRotation.Set (0, 0.3 * parBoltLength, (- 0.5 * parClampLength) + 1.25 * parBoltDiameter);
                T.Translate(HeadNutRotation);
                HexagonalNut2.Transform(T);
            
                m_Physical.Outputs.Add("HexagonalNut2", HexagonalNut2);

                // Create the bolts along the clamp.
                // Create Right hand Bolt.
                Position Equipment = new Position (0, (- 0.3 * parBoltLength), 0.5 * parClampLength - 1.25 * parBoltDiameter);
                // The bolt starts at y = -0.3·BoltLength and ends 0.6·BoltDiameter short of a full
                // bolt length. With BoltLength = 100 and BoltDiameter = 10, it runs from y = -30
                // to y = 64.
                Position EquipmentCenter = new Position (Equipment.X, Equipment.Y + parBoltLength - (0.6 * parBoltDiameter),Equipment.Z);

                // Create the body of the bolt.
                Projection3d Bolt1 = Graphics3D.CreateCylinder(Equipment, EquipmentCenter, parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 1", Bolt1);

                // Create the bolt head/cap.
                Arc3d BoltHeadCurve1 = Graphics3D.CreateArc(Equipment, null, new Position (Equipment.X, Equipment.Y, Equipment.Z + 0.6 * parBoltDiameter), new Position (Equipment.X, Equipment.Y - 0.6 * parBoltDiameter, Equipment.Z));
                Revolution3d BoltHead1 = Graphics3D.CreateRevolution(BoltHeadCurve1, new Vector (0, 1, 0), Equipment, (2 * Math.PI), true);
                m_Physical.Outputs.Add("BoltCap1", BoltHead1);

                // Create Left hand Bolt.
                Equipment.Set( 0, (- 0.3 * parBoltLength), (- 0.5 * parClampLength) + 1.25 * parBoltDiameter);
                EquipmentCenter.Set (Equipment.X, Equipment.Y + parBoltLength - (0.6 * parBoltDiameter),Equipment.Z);

                // Create the body of the bolt.
                Projection3d Bolt2 = Graphics3D.CreateCylinder(Equipment, EquipmentCenter, parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 2", Bolt2);

                // Create the bolt head/cap.
                Arc3d BoltHeadCurve2 = Graphics3D.CreateArc(Equipment, null, new Position (Equipment.X, Equipment.Y, Equipment.Z + 0.6 * parBoltDiameter), new Position (Equipment.X, Equipment.Y - 0.6 * parBoltDiameter, Equipment.Z));
                Revolution3d BoltHead2 = Graphics3D.CreateRevolution(BoltHeadCurve2, new Vector (0, 1, 0), Equipment, (2 * Math.PI), true);
                m_Physical.Outputs.Add("BoltCap2", BoltHead2);        

                // Create the clamp body insulation.
                parClampInsideDiameter = (0.635 * parClampOutsideDiameter); 

                // Create a list of Points to revolve to create the body insulation.
		        BodyCurvePoints.Clear();
                // Thicknesses at or below 0.000001 skip the offset profile. A fixed tiny profile
                // near the origin is used instead, so ClampBodyInsulation is added in both cases.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
		            // Each outer point of the body profile is pushed out by the insulation
		            // thickness in x and in radius, while the inner radius stays at the bore. With
		            // W = 50, OD = 100 and t = 5, x spans ±30 and the outer radius reaches 55.
		            BodyCurvePoints.Add (new Position ((- parClampWidth / 2 - parInsulationThickness), parClampInsideDiameter / 2, 0));
		            BodyCurvePoints.Add (new Position ((- parClampWidth / 2 - parInsulationThickness), 0.9 * parClampOutsideDiameter / 2 + parInsulationThickness, 0));
		            BodyCurvePoints.Add (new Position ((- parClampWidth / 2 + 0.1 * parClampWidth - parInsulationThickness), parClampOutsideDiameter / 2 + parInsulationThickness, 0));
		            BodyCurvePoints.Add (new Position ((parClampWidth / 2 - 0.1 * parClampWidth + parInsulationThickness), parClampOutsideDiameter / 2 + parInsulationThickness, 0)); 
		            BodyCurvePoints.Add (new Position ((parClampWidth / 2 + parInsulationThickness), 0.9 * parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    BodyCurvePoints.Add(new Position((parClampWidth / 2 + parInsulationThickness), parClampInsideDiameter / 2, 0));
                    BodyCurvePoints.Add(new Position((-parClampWidth / 2 - parInsulationThickness), parClampInsideDiameter / 2, 0));
                }
                else
                {		
		            BodyCurvePoints.Add (new Position (-0.0001, 0.0001, 0));
		            BodyCurvePoints.Add (new Position ((-0.0001), 0.0015, 0));
		            BodyCurvePoints.Add (new Position ((-0.0001), 0.0002, 0)); 
		            BodyCurvePoints.Add (new Position ((0.0001), 0.0002, 0));
		            BodyCurvePoints.Add (new Position ((0.0001), 0.0015, 0));
                    BodyCurvePoints.Add(new Position((0.0001), 0.0001, 0));
                    BodyCurvePoints.Add(new Position((-0.0001), 0.0001, 0));
                }
                // Create Line String and revolve it about the X-axis.
		        BodyCurve = Graphics3D.CreateLineString (BodyCurvePoints);
                BodyRevolve = Graphics3D.CreateRevolution(BodyCurve, new Vector(1, 0, 0), new Position(0, 0, 0), (2 * Math.PI), true);
                // Insulation shapes use the m_Insulation collection, so their names can repeat
                // those in m_Physical.
                m_Insulation.Outputs.Add("ClampBodyInsulation", BodyRevolve);

                // Create Left Hand Side Insulation.
		        BodyCurvePoints.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
		            // This is a closed rectangle in the plane x = -W/2 - t. It spans y from
		            // -0.3·BoltLength - 0.5·BoltDiameter - t to 0.7·BoltLength + t, and z from the
		            // bore radius to L/2 + t. With BoltLength = 100, BoltDiameter = 10 and t = 5,
		            // y runs from -40 to 75, which covers the bolt up to its top at 64.
		            BodyCurvePoints.Add (new Position (( - 0.5) * parClampWidth - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
		            BodyCurvePoints.Add (new Position (( - 0.5) * parClampWidth - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness,  0.5 * parClampLength + parInsulationThickness));
		            BodyCurvePoints.Add (new Position (( - 0.5) * parClampWidth - parInsulationThickness, - 0.3 * parBoltLength - 0.5 * parBoltDiameter - parInsulationThickness,  0.5 * parClampLength + parInsulationThickness)); 
		            BodyCurvePoints.Add (new Position (( - 0.5) * parClampWidth - parInsulationThickness, - 0.3 * parBoltLength - 0.5 * parBoltDiameter - parInsulationThickness, parClampInsideDiameter / 2));
		            BodyCurvePoints.Add (new Position (( - 0.5) * parClampWidth - parInsulationThickness, 0.7 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
                }
                else
                {
		            // The same fixed small rectangle is used when there is no thickness, so the
		            // side insulation outputs are still created.
		            BodyCurvePoints.Add (new Position ((- 0.001), 0.001, 0.001));
		            BodyCurvePoints.Add (new Position (( - 0.001), 0.001,  0.0015));
		            BodyCurvePoints.Add (new Position (( - 0.001), - 0.0015,  0.0015)); 
		            BodyCurvePoints.Add (new Position (( - 0.001), - 0.0015, 0.001));
		            BodyCurvePoints.Add (new Position (( - 0.001), 0.001 , 0.001));
                }
                // Create Line String and project it along the X-axis.
		        BodyCurve = Graphics3D.CreateLineString (BodyCurvePoints);
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Projecting by W + 2t from x = -W/2 - t makes the box span x = ±(W/2 + t),
                    // matching the insulated ring.
                    BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);
                }
                else
                {
                    BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), 0.001, true);
                }
               
                m_Insulation.Outputs.Add("left Box ", BoxProjection);

                // Create Right Hand Side Insulation.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // The right-hand insulation box is built anew from the same curve, so the left
                    // box already added is not transformed.
                    BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);

                }
                else
                {
                    BoxProjection = Graphics3D.CreateProjection(BodyCurve, new Vector(1, 0, 0), 0.001, true);
                }
                // T last held the nut translation, so it is reset before applying the π rotation
                // about Y that moves this copy to the negative-z side.
                T.SetIdentity();
                T.Rotate(Math.PI, new Vector(0, 1, 0));
                BoxProjection.Transform(T);
                m_Insulation.Outputs.Add("Right Box ", BoxProjection);          
        }

            catch (System.Exception exc)
            {
                // Any exception raised while building geometry propagates to the caller, and
                // outputs added before the failure stay in the collections.
                throw exc;
            }

        }
    }
}
