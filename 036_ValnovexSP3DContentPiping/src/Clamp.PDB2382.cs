/*
 * Builds the 3D graphics of a clamp-shaped solid with bolted lugs as part of the partial Clamp
 * symbol definition. One private method reads the par* dimension fields and adds named solids to
 * the m_Physical and m_Insulation output collections. The physical aspect is built from several
 * pieces. Two ring profiles, one above and one below the X axis, are each revolved in both
 * directions about that axis. One box-lug profile and one triangular profile are each mirrored
 * into four copies with 180-degree rotations. Eight hexagonal nuts and four bolt cylinders
 * complete it. The insulation aspect adds an enlarged ring and two lug boxes, or tiny placeholder
 * solids when the insulation thickness is not above 1e-06. One point collection and one transform
 * matrix are shared by every shape, so each Clear and SetIdentity must stay ahead of the geometry
 * it prepares.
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
        /// <summary>
        /// Builds every output in a fixed sequence in the symbol's local frame, with the origin at
        /// the clamp centre and the X axis as the axis of every revolution. The worked numbers in
        /// these comments use the listed sample values: ClampLength 3, ClampWidth 5, BoltLength 8,
        /// BoltDiameter 1, inside and outside diameters 10 and 11, BoltCenterToCenter 7,
        /// LugSeparation 5, BoltPitch 3, BoltLugWidth 1.5.
        /// </summary>
        private void RunPDB2382(SP3DConnection connection)
        {
            // Everything is inside one try block, so a failure in any geometry call stops the
            // remaining outputs from being added. Outputs added before the failure are not removed
            // here.
            try
            {
                // Runs the zero check on ClampOutsideDiameter before any point is computed.
                // Whatever the utility does on a zero value happens before geometry exists.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampOutsideDiameter");

                //#### POINT GENERATION

                //NUMBER :         1,2,3,4,5
                //x,                 dy,                    dz
                //-(ClampWidth)/2     ClampInsideDiameter/2   0
                //-(ClampWidth)/2     ClampOutsideDiameter/2  0
                //0.5*ClampWidth      ClampOutsideDiameter/2  0
                //0.5*ClampWidth      ClampInsideDiameter/2   0
                //-(ClampWidth)/2     ClampInsideDiameter/2   0

                #region "First Clamp"
                Collection<Position> colPoints = new Collection<Position>();
                // Closed rectangular ring section in the XY plane. With the sample values it runs
                // from x = -2.5 to 2.5 and from y = 5 (inside radius) to 5.5 (outside radius).
                colPoints.Add(new Position((-(this.parClampWidth) / 2), (this.parClampInsideDiameter / 2), 0));
                colPoints.Add(new Position((-(this.parClampWidth) / 2), (this.parClampOutsideDiameter / 2), 0));
                colPoints.Add(new Position((0.5 * this.parClampWidth), (this.parClampOutsideDiameter / 2), 0));
                colPoints.Add(new Position((0.5 * this.parClampWidth), (this.parClampInsideDiameter / 2), 0));
                // Repeats the first point, so the line string closes on itself and can be revolved
                // into a solid band.
                colPoints.Add(new Position((-(this.parClampWidth) / 2), (this.parClampInsideDiameter / 2), 0));

                // Built from the current contents of colPoints. The same collection is cleared and
                // refilled for each later profile.
                LineString3d line1 = Graphics3D.CreateLineString(colPoints);

                //#### PHYSICAL ASPECT GENERATION

                //NUMBER         GEOM       FACE         MISSION        BOSSINESS     SURFACETYPE       CENTERLINE PTS
                //p_BplMulti     Revolution  Right       Trapezoidal      Positive     Active            -
                //p_BplMulti     Revolution  Left        Trapezoidal      Negative     Active            -

                //#### REPORT OUTPUTS
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(line1, new Vector(1, 0, 0), new Position(0, 0, 0), (1.562069680534925), true));
                // Same profile and same sweep value as ClampBody, but the axis vector is reversed.
                // Reversing the axis reverses the sweep direction, so the two solids lie on
                // opposite sides of the profile plane.
                m_Physical.Outputs.Add("LeftTop Clamp ", Graphics3D.CreateRevolution(line1, new Vector(-1, 0, 0), new Position(0, 0, 0), (1.562069680534925), true));

                #endregion


                #region "Second Clamp"
                // Clearing is required here. Without it the next five points would be appended to
                // the first ring's five, and line2 would trace both rectangles.
                colPoints.Clear();
                //POINT GENERATION

                //NUMBER         1,2,3,4,5
                //x,               dy,                     dz
                //-(ClampWidth/2)   ClampInsideDiameter/2    0
                //-(ClampWidth)/2    ClampOutsideDiameter/2  0
                //0.5*ClampWidth     ClampOutsideDiameter/2  0
                //0.5*ClampWidth     ClampInsideDiameter/2   0
                //-(ClampWidth)/2    ClampInsideDiameter/2   0

                colPoints.Add(new Position((-(this.parClampWidth / 2)), -(this.parClampInsideDiameter / 2), 0));
                // Mirror of the first ring section with every y negated. With the sample values y
                // runs from -5 to -5.5, so this band starts below the axis.
                colPoints.Add(new Position((-(this.parClampWidth) / 2), -(this.parClampOutsideDiameter / 2), 0));
                colPoints.Add(new Position((0.5 * this.parClampWidth), -(this.parClampOutsideDiameter / 2), 0));
                colPoints.Add(new Position((0.5 * this.parClampWidth), -(this.parClampInsideDiameter / 2), 0));
                colPoints.Add(new Position((-(this.parClampWidth) / 2), -(this.parClampInsideDiameter / 2), 0));
                // Closed like line1, since the fifth point repeats the first.
                LineString3d line2 = Graphics3D.CreateLineString(colPoints);

                //#### PHYSICAL ASPECT GENERATION

                //NUMBER         GEOM         FACE        MISSION        BOSSINESS     SURFACETYPE   CENTER LINE PTS
                //p_BplMulti     Revolution   Right       Trapezoidal    Positive      Active           -
                //p_BplMulti     Revolution   Left        Trapezoidal    Negative      Active           -

                //#### REPORT OUTPUTS

                m_Physical.Outputs.Add("RightBottom Clamp ", Graphics3D.CreateRevolution(line2, new Vector(1, 0, 0), new Position(0, 0, 0), (1.562069680534925), true));
                // Revolved both ways about X with the same sweep value, matching the pair made
                // from line1.
                m_Physical.Outputs.Add("LeftBottom Clamp ", Graphics3D.CreateRevolution(line2, new Vector(-1, 0, 0), new Position(0, 0, 0), (1.562069680534925), true));
                #endregion

                #region "Lugs"

                #region "leftTop Box , RightTop Box  , LeftBottom Box  , RightBottom Box"
                // Starts the single lug outline that is later copied into four lugs by rotation.
                colPoints.Clear();

                //#### POINT GENERATION

                //NUMBER       1,2,3,4,5,6,7,8,9
                //x,          dy,                                              dz
                //-(ClampBoltLugWidth/2)  ClampParam4*PI()*ClampInsideDiameter/720     ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)
                //-(ClampBoltLugWidth/2)  0.5*ClampParam3                              ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)
                //-(ClampBoltLugWidth/2)  0.5*ClampParam3                              0.5*ClampParam9
                //-(ClampBoltLugWidth/2)  0.3*ClampParam3                              0.5*ClampParam9
                //-(ClampBoltLugWidth/2)  0.3*ClampParam3                              0.5*(ClampParam1-ClampParam7)
                //-(ClampBoltLugWidth/2)  0.2*ClampParam3                              0.5*(ClampParam1-ClampParam7)
                //-(ClampBoltLugWidth/2)  ClampParam4*PI()*ClampInsideDiameter/720     ClampInsideDiameter/2+0.15*(ClampOutsideDiameter-ClampInsideDiameter)
                //-(ClampBoltLugWidth/2)  ClampParam4*PI()*ClampInsideDiameter/720     ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)

                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (Math.PI * this.parClampInsideDiameter) / 720, (this.parClampInsideDiameter / 2) + (.1 * (this.parClampOutsideDiameter - this.parClampInsideDiameter))));
                // Eight-point outline drawn in the plane x = -0.5*BoltLugWidth (x = -0.75 in the
                // sample). Tracing (y, z) with the sample values gives (0.0436, 5.1), (2.5, 5.1),
                // (2.5, 1.5), (1.5, 1.5), (1.5, 3), (1.0, 3), (0.0436, 5.15), (0.0436, 5.1). The
                // first y is PI*10/720 and the z of 5.1 is the inside radius plus a tenth of the
                // wall.
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (0.5 * this.parLugSeparation), (this.parClampInsideDiameter / 2) + (.1 * (this.parClampOutsideDiameter - this.parClampInsideDiameter))));
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (0.5 * this.parLugSeparation), 0.5 * this.parClampLength));
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (0.3 * this.parLugSeparation), 0.5 * this.parClampLength));
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (0.3 * this.parLugSeparation), 0.5 * (this.parBoltCenterToCenter - this.parBoltDiameter)));
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (0.2 * this.parLugSeparation), 0.5 * (this.parBoltCenterToCenter - this.parBoltDiameter)));
                // Same small y as the first point, but with z at 0.15 of the wall instead of 0.1
                // above the inside radius, giving 5.15 in the sample.
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (Math.PI * this.parClampInsideDiameter) / 720, (this.parClampInsideDiameter) / 2 + (0.15) * (this.parClampOutsideDiameter - this.parClampInsideDiameter)));
                // Equal to the first point, which closes the outline before it is projected.
                colPoints.Add(new Position(-0.5 * this.parBoltLugWidth, (Math.PI * this.parClampInsideDiameter) / 720, (this.parClampInsideDiameter) / 2 + (0.1) * (this.parClampOutsideDiameter - this.parClampInsideDiameter)));
                // Every point shares one x value, so the outline is planar and suitable for a
                // straight projection along X.
                LineString3d line3 = Graphics3D.CreateLineString(colPoints);

                //#### PHYSICAL ASPECT GENERATION

                //NUMBER   GEOM         FACE       MISSION      BOSSINESS     SURFACETYPE     CENTERLINE PTS
                //BplMulti Projection   Right      Rectangular   Positive      Active           -
                //BplMulti Projection   Right      Rectangular   Positive      Active           -
                //BplMulti Projection   MirrorRtTop Rectangular   Positive      Active           -
                //BplMulti Projection   MirrorRtBot Rectangular   Positive      Active           -

                //#### REPORT OUTPUTS

                m_Physical.Outputs.Add("leftTop Box ", Graphics3D.CreateProjection(line3, new Vector(1, 0, 0), this.parBoltLugWidth, true));

                // A separate projection is created for each mirrored copy because Transform
                // changes the object it is called on. Reusing the leftTop Box solid would move
                // that output instead.
                Projection3d body3 = Graphics3D.CreateProjection(line3, new Vector(1, 0, 0), this.parBoltLugWidth, true);
                // This one matrix is reused for all later rotations and translations, and each
                // reuse starts with SetIdentity. Without that, the new rotation would be composed
                // onto the previous one.
                Matrix4X4 transform = new Matrix4X4();
                // A half-turn about Y maps (x, y, z) to (-x, y, -z). The lug moves to negative z.
                // Because the projection starts at x = -0.75 and extends 1.5 along +x, it is
                // centred on x = 0, so the sign flip of x leaves its span unchanged.
                transform.Rotate(Math.PI, new Vector(0, 1, 0));
                body3.Transform(transform);
                m_Physical.Outputs.Add("RightTop Box ", body3);

                // Third copy of the same lug outline, to be placed by a half-turn about Z.
                Projection3d body4 = Graphics3D.CreateProjection(line3, new Vector(1, 0, 0), this.parBoltLugWidth, true);
                transform.SetIdentity();
                // A half-turn about Z maps (x, y, z) to (-x, -y, z), placing this copy at negative
                // y with the same z as the original.
                transform.Rotate(Math.PI, new Vector(0, 0, 1));
                body4.Transform(transform);
                m_Physical.Outputs.Add("LeftBottom Box ", body4);

                // The fourth copy needs both flips, so it gets two transforms in sequence.
                Projection3d body5 = Graphics3D.CreateProjection(line3, new Vector(1, 0, 0), this.parBoltLugWidth, true);
                transform.SetIdentity();
                // First step as for LeftBottom Box: (x, y, z) becomes (-x, -y, z).
                transform.Rotate(Math.PI, new Vector(0, 0, 1));
                body5.Transform(transform);
                transform.SetIdentity();
                // A half-turn about -Y acts the same as one about +Y, so the combined result is
                // (x, -y, -z). Together the four boxes cover every sign combination of y and z.
                transform.Rotate(Math.PI, new Vector(0, -1, 0));
                body5.Transform(transform);
                m_Physical.Outputs.Add("RightBottom Box ", body5);
                #endregion

                #region "leftTop Triangular   RightTop Triangular  LeftBottom Triangular RightBottom Triangular"
                // Starts the triangular outline, which is mirrored into four copies exactly like
                // the lug boxes.
                colPoints.Clear();
                //POINT GENERATION

                //NUMBER    1,2,3,4
                //  x,      dy,                              dz
                //0.5*ClampBoltPitch-ClampBoltDiameter   0.3*ClampParam3     0.5*(ClampParam1-1.5*ClampParam7)
                //0.5*ClampBoltPitch-ClampBoltDiameter   0.3*ClampParam3     0.5*ClampParam9
                //0.5*ClampBoltPitch-ClampBoltDiameter   0                   0.5*(ClampParam1-1.5*ClampParam7)
                //0.5*ClampBoltPitch-ClampBoltDiameter   0.3*ClampParam3     0.5*(ClampParam1-1.5*ClampParam7)

                colPoints.Add(new Position(0.5 * this.parBoltPitch - this.parBoltDiameter, 0.3 * this.parLugSeparation, 0.5 * (this.parBoltCenterToCenter - 1.5 * this.parBoltDiameter)));
                // Four-point closed triangle in the plane x = 0.5*BoltPitch - BoltDiameter (x =
                // 0.5 in the sample). Its (y, z) corners are (1.5, 2.75), (1.5, 1.5) and (0,
                // 2.75), and the fourth point repeats the first.
                colPoints.Add(new Position(0.5 * this.parBoltPitch - this.parBoltDiameter, 0.3 * this.parLugSeparation, 0.5 * this.parClampLength));
                colPoints.Add(new Position(0.5 * this.parBoltPitch - this.parBoltDiameter, 0.0, 0.5 * (this.parBoltCenterToCenter - 1.5 * this.parBoltDiameter)));
                colPoints.Add(new Position(0.5 * this.parBoltPitch - this.parBoltDiameter, 0.3 * this.parLugSeparation, 0.5 * (this.parBoltCenterToCenter - 1.5 * this.parBoltDiameter)));

                // The triangle is planar at one x value, as CreateProjection needs for a straight
                // extrusion.
                LineString3d line4 = Graphics3D.CreateLineString(colPoints);

                //#### PHYSICAL ASPECT GENERATION

                //NUMBER    GEOM       FACE    MISSION          BOSSINESS  SURFACETYPE  CENTER LINE
                //RootBolt3 Proejction Right   Trapezoidal       Positive       Active        9,10,11,12
                //RootBolt3 Proejction Right   Trapezoidal       Positive       Active        9,10,11,12
                //RootBolt3 Proejction Right   MirrorRtTop       Trapezoidal       Positive       Active        9,10,11,12
                //RootBolt3 Proejction Right   MirrorRtBot       Trapezoidal       Positive       Active        9,10,11,12

                //#### REPORT OUTPUTS
                m_Physical.Outputs.Add("leftTop Triangular ", Graphics3D.CreateProjection(line4, new Vector(-1, 0, 0), this.parBoltPitch - 2.0 * this.parBoltDiameter, true));

                // Projects toward -X by BoltPitch - 2*BoltDiameter, which is 1 in the sample, so
                // it runs from x = 0.5 to -0.5. Starting at half that length makes every triangle
                // centred on x = 0, so the mirrored copies share the same x span.
                Projection3d body7 = Graphics3D.CreateProjection(line4, new Vector(-1, 0, 0), this.parBoltPitch - 2.0 * this.parBoltDiameter, true);
                transform.SetIdentity();
                // Same half-turn about Y as for RightTop Box, sending this triangle to negative z.
                transform.Rotate(Math.PI, new Vector(0, 1, 0));
                body7.Transform(transform);
                m_Physical.Outputs.Add("RightTop Triangular ", body7);

                Projection3d body8 = Graphics3D.CreateProjection(line4, new Vector(-1, 0, 0), this.parBoltPitch - 2.0 * this.parBoltDiameter, true);
                transform.SetIdentity();
                // Same half-turn about Z as for LeftBottom Box, sending this triangle to negative
                // y.
                transform.Rotate(Math.PI, new Vector(0, 0, 1));
                body8.Transform(transform);
                m_Physical.Outputs.Add("LeftBottom Triangular ", body8);

                Projection3d body9 = Graphics3D.CreateProjection(line4, new Vector(-1, 0, 0), this.parBoltPitch - 2.0 * this.parBoltDiameter, true);
                transform.SetIdentity();
                transform.Rotate(Math.PI, new Vector(0, 0, 1));
                // Two half-turns, about Z and then -Y, give (x, -y, -z), matching RightBottom Box.
                body9.Transform(transform);
                transform.SetIdentity();
                transform.Rotate(Math.PI, new Vector(0, -1, 0));
                body9.Transform(transform);
                m_Physical.Outputs.Add("RightBottom Triangular ", body9);
                #endregion

                #endregion


                #region "Bolt , HexagonalNut1, HexagonalNut2,HexagonalNut3,HexagonalNut4,HexagonalNut5..HexagonalNut8"

                // Placement helper handed to CreatePolygon by ref. It is set to the same origin
                // and direction vectors before every nut.
                SymbolGeometryHelper shHeader;
                shHeader = new SymbolGeometryHelper();
                // Places the helper at the origin with the two given direction vectors. Each nut
                // is built there and then moved, rather than built at its final position.
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                // Six-sided prism sized by parBoltDiameter, with a height of 0.1*BoltLength (0.8
                // in the sample).
                Projection3d polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                Vector vec2 = new Vector(0, 0, 1);
                // Quarter-turn about Z applied while the nut is still at the origin, so it only
                // reorients the prism. Translating first would swing the nut around the origin
                // instead.
                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                // Cleared so the following Translate is not combined with the quarter-turn that
                // has already been applied.
                transform.SetIdentity();

                //NUMBER    X                Y                           Z
                //Nut 1   -(0.5*BoltPitch)  0.5*BoltLugSeparation  0.5*(BoltCenterToCenter)
                //TRANSLATION OF RIGHT TOP FACE OF NUT 1
                vec2.Set(-0.5 * parBoltPitch, 0.5 * parLugSeparation, 0.5 * parBoltCenterToCenter);
                // With the sample values nut 1 moves to (-1.5, 2.5, 3.5). That puts it at the -X
                // bolt position, on the +Y lug face and at +Z.
                transform.Translate(vec2);

                polygon.Transform(transform);
                // The reference to this nut is now held by the outputs. Assigning a new polygon to
                // the variable below replaces only the local reference and leaves this output in
                // place.
                m_Physical.Outputs.Add("HexagonalNut1", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                // A new prism is created for every nut, because each one is transformed in place
                // and added as its own output.
                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                vec2.Set(0, 0, 1);
                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                // No.    X                Y                          Z
                //Nut 2   (0.5*BoltPitch)   0.5*BoltLugSeparation   0.5*BoltCenterToCenter

                //TRANSLATION OF RIGHT TOP FACE OF NUT 2
                vec2.Set(0.5 * parBoltPitch, 0.5 * parLugSeparation, 0.5 * parBoltCenterToCenter);
                // Nut 2 differs from nut 1 only in the sign of x, giving (1.5, 2.5, 3.5) in the
                // sample.
                transform.Translate(vec2);

                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut2", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                vec2.Set(0, 0, 1);

                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                // No.   X               Y                         Z
                //Nut 3 -(0.5*BoltPitch)  0.5*BoltLugSeparation -(0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 3
                vec2.Set(-0.5 * parBoltPitch, 0.5 * parLugSeparation, -0.5 * parBoltCenterToCenter);

                // Nut 3 mirrors nut 1 in z, giving (-1.5, 2.5, -3.5).
                transform.Translate(vec2);

                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut3", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                vec2.Set(0, 0, 1);

                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                // No.    X                Y                          Z
                //Nut 4   (0.5*BoltPitch)   0.5*BoltLugSeparation  -(0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 4
                vec2.Set(0.5 * parBoltPitch, 0.5 * parLugSeparation, -0.5 * parBoltCenterToCenter);

                // Nut 4 mirrors nut 2 in z, giving (1.5, 2.5, -3.5).
                transform.Translate(vec2);

                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut4", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                vec2.Set(0, 0, 1);
                transform.Rotate((Math.PI / 2), vec2);

                polygon.Transform(transform);

                transform.SetIdentity();

                // No.   X             Y                           Z  
                //Nut 5  -(0.5*BoltPitch)  -(0.5*BoltLugSeparation+0.1*BoltLength)  (0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 5
                vec2.Set(-0.5 * parBoltPitch, -0.5 * parLugSeparation - (0.1 * parBoltLength), 0.5 * parBoltCenterToCenter);

                // The lower nuts are shifted by a further nut height beyond -0.5*LugSeparation.
                // For nut 5 that gives y = -2.5 - 0.8 = -3.3 in the sample, while x and z match
                // nut 1.
                transform.Translate(vec2);

                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut5", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                //AXIAL ROTATION BY 90

                transform.SetIdentity();
                vec2.Set(0, 0, 1);

                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                //  No.  X          Y                          Z
                //Nut 6   (0.5*BoltPitch)  -(0.5*BoltLugSeparation+0.1*BoltLength)  (0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 6
                vec2.Set(0.5 * parBoltPitch, -0.5 * parLugSeparation - (0.1 * parBoltLength), 0.5 * parBoltCenterToCenter);

                // Nut 6 is placed at (1.5, -3.3, 3.5) with the sample values.
                transform.Translate(vec2);
                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut6", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                //AXIAL ROTATION BY 90
                transform.SetIdentity();
                vec2.Set(0, 0, 1);

                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                //NUMBER     X              Y                          Z
                //Nut 7     -(0.5*BoltPitch)  -(0.5*BoltLugSeparation+0.1*BoltLength)  -(0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 7
                vec2.Set(-0.5 * parBoltPitch, -0.5 * parLugSeparation - (0.1 * parBoltLength), -0.5 * parBoltCenterToCenter);

                // Nut 7 is placed at (-1.5, -3.3, -3.5) with the sample values.
                transform.Translate(vec2);
                polygon.Transform(transform);

                m_Physical.Outputs.Add("HexagonalNut7", polygon);

                //POINT GENERATION
                UtilityFunctions.SetPosOrien(ref shHeader, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

                polygon = Graphics3D.CreatePolygon(ref shHeader, 6, parBoltDiameter, 0.1 * parBoltLength, true);

                // The identity reset here comes before vec2 is set rather than after. Setting vec2
                // only changes the vector data, so the resulting quarter-turn is the same as for
                // the other nuts.
                transform.SetIdentity();

                //AXIAL ROTATION BY 90
                vec2.Set(0, 0, 1);

                transform.Rotate((Math.PI / 2), vec2);
                polygon.Transform(transform);

                transform.SetIdentity();

                //NUMBER    X              Y                           Z
                //Nut 8   (0.5*BoltPitch)  -(0.5*BoltLugSeparation+0.1*BoltLength)  -(0.5*BoltCenterToCenter)

                //TRANSLATION OF RIGHT TOP FACE OF NUT 8
                vec2.Set(0.5 * parBoltPitch, -0.5 * parLugSeparation - (0.1 * parBoltLength), -0.5 * parBoltCenterToCenter);

                // Nut 8 is placed at (1.5, -3.3, -3.5) with the sample values, completing the
                // eight nuts at the four bolt positions.
                transform.Translate(vec2);
                polygon.Transform(transform);
                m_Physical.Outputs.Add("HexagonalNut8", polygon);

                //PHYSICAL ASPECT GENERATION

                //NUMBER   GEOM   FACE   MISSION   BOSSINESS  SURFACETYPE   CENTERLINE PTS
                //Bolt1   Cylind  Right      Cylinder    Positive     Active        1234(RIGHT)
                //Bolt2   Cylind  Right      Cylinder    Positive     Active        1234(LEFT)
                //Bolt3   Cylind  Right      Cylinder    Positive     Active        1234(TOP)
                //Bolt4   Cylind  Right      Cylinder    Positive     Active        1234(BOTTOM)

                m_Physical.Outputs.Add("Bolt 1", Graphics3D.CreateCylinder(new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength, 0.5 * parBoltCenterToCenter),
                                                                         new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, 0.5 * parBoltCenterToCenter),
                                                                         parBoltDiameter, true));

                // Each bolt runs along Y from -0.5*BoltLength to -0.5*BoltLength + BoltLength,
                // that is from -4 to 4 in the sample. Its x and z match the nuts at that bolt
                // position.
                m_Physical.Outputs.Add("Bolt 2", Graphics3D.CreateCylinder(new Position(0.5 * parBoltPitch, -0.5 * parBoltLength, 0.5 * parBoltCenterToCenter),
                                                                         new Position(0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, 0.5 * parBoltCenterToCenter),
                                                                         parBoltDiameter, true));

                // Bolt 3 shares the x of Bolt 1 but sits at z = -3.5 in the sample, under nuts 3
                // and 7.
                m_Physical.Outputs.Add("Bolt 3", Graphics3D.CreateCylinder(new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength, -0.5 * parBoltCenterToCenter),
                                                                         new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, -0.5 * parBoltCenterToCenter),
                                                                         parBoltDiameter, true));

                // Bolt 4 completes the four combinations of x = ±0.5*BoltPitch and z =
                // ±0.5*BoltCenterToCenter.
                m_Physical.Outputs.Add("Bolt 4", Graphics3D.CreateCylinder(new Position(0.5 * parBoltPitch, -0.5 * parBoltLength, -0.5 * parBoltCenterToCenter),
                                                                         new Position(0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, -0.5 * parBoltCenterToCenter),
                                                                         parBoltDiameter, true));
                #endregion


                //######################################################
                //#### Insulation ASPECT    ##############################
                //#######################################################

                //PARAMETERS LISTING

                //NUMBER, DESCRIPTION, TYPE, VALUE
                //2       ClampLength       Length          3.0
                //3       ClampWidth        Length          5.0
                //4       BoltLength        Length          8.0
                //5       BoltDiameter      Length          1.0
                //6       ClampInsideDiameter   OuterDiameter   10.0
                //7       ClampOutsideDiameter  OuterDiameter   11.0
                //8       BoltCenterToCenter     Length         7.0
                //9       LugSeparation          Length         5.0
                //10      BoltPitch              Length         3.0
                //11      BoltLugWidth           Length         1.5
                //12      InsulationThickness    Length         0

                //#### POINT GENERATION
                #region "Clamp Body Insulation"

                colPoints.Clear();

                // Insulation counts as present only when the thickness compares greater than
                // 1e-06. A zero or negative thickness takes the placeholder branch.
                bool hasInsulation = UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06);
                if (hasInsulation)
                {
                    //NUMBER          1,2,3,4,5
                    //      x,                      dy,                                         dz
                    //-(ClampWidth/2)-InsulationThickness    ClampInsideDiameter/2                       0
                    //-(ClampWidth/2)-InsulationThickness    ClampOutsideDiameter/2+InsulationThickness  0
                    //0.5*ClampWidth+InsulationThickness     ClampOutsideDiameter/2+InsulationThickness  0
                    //0.5*ClampWidth+InsulationThickness     ClampInsideDiameter/2                       0
                    //-(ClampWidth/2)-InsulationThickness    ClampInsideDiameter/2                       0

                    colPoints.Add(new Position((-(parClampWidth) / 2 - parInsulationThickness), parClampInsideDiameter / 2, 0));
                    // The ring section is widened by the thickness on both X ends and on the outer
                    // radius, but it still starts at the inside radius. With a thickness of 0.5, x
                    // spans -3 to 3 and y spans 5 to 6.
                    colPoints.Add(new Position((-(parClampWidth) / 2 - parInsulationThickness), parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    colPoints.Add(new Position((0.5 * parClampWidth + parInsulationThickness), parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    colPoints.Add(new Position((0.5 * parClampWidth + parInsulationThickness), parClampInsideDiameter / 2, 0));
                    colPoints.Add(new Position(-(parClampWidth) / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                }
                else
                {
                    //NUMBER          1,2,3,4,5
                    //      x,      dy,      dz
                    //      -0.001  0.001    0
                    //      -0.001  0.002    0
                    //      0.001   0.002    0
                    //      0.001   0.001    0
                    //      -0.001  0.001    0
                    colPoints.Add(new Position((-0.001), 0.001, 0));
                    // Placeholder square with sides of 0.001, held off the axis at y = 0.001. The
                    // insulation output is still added under the same name when there is no
                    // insulation.
                    colPoints.Add(new Position((-0.001), 0.002, 0));
                    colPoints.Add(new Position((0.001), 0.002, 0));
                    colPoints.Add(new Position((0.001), 0.001, 0));
                    colPoints.Add(new Position((-0.001), 0.001, 0));
                }

                // Unlike the physical bands, this profile is revolved through a full 2*PI about X,
                // so a single output wraps the whole ring.
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(colPoints), new Vector(1, 0, 0), new Position(0, 0, 0), (2 * Math.PI), true));

                #endregion
                #region "Lugs Insulation"
                colPoints.Clear();

                // Re-evaluated with the same threshold and the same field, so it always takes the
                // same branch as the body insulation.
                hasInsulation = UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06);
                if (hasInsulation)
                {
                    //NUMBER 1 2 3 4 5 6
                    //x,         dy,                                                           dz
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     0.5*ClampLength+InsulationThickness
                    //-(ClampBoltLugWidth/2)-InsulationThickness   -(0.5*BoltLength)-InsulationThickness  0.5*ClampLength+InsulationThickness
                    //-(ClampBoltLugWidth/2)-InsulationThickness   -(0.5*BoltLength)-InsulationThickness  ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter)

                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter))));
                    // Box outline in the plane x = -0.5*BoltLugWidth - thickness. With a thickness
                    // of 0.5, y spans ±4.5 and z runs from 5.1 up to 0.5*ClampLength + 0.5 = 2.0,
                    // closed by repeating the first point.
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (0.5 * parClampLength + parInsulationThickness)));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (-0.5 * parBoltLength - parInsulationThickness), (0.5 * parClampLength + parInsulationThickness)));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (-0.5 * parBoltLength - parInsulationThickness), (parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter))));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter))));
                }
                else
                {
                    //NUMBER 1 2 3 4 5
                    //x,    dy,        dz
                    //-0.001        0.001    0.002
                    //-0.001        0.001    0.001
                    //-0.001        -0.001   0.001
                    //-0.001        -0.001   0.002
                    //-0.001        0.001    0.002
                    colPoints.Add(new Position((-0.001), 0.001, 0.002));
                    // Placeholder square with sides of 0.001 at positive z. It keeps the left Box
                    // output present when there is no insulation.
                    colPoints.Add(new Position((-0.001), 0.001, 0.001));
                    colPoints.Add(new Position((-0.001), -0.001, 0.001));
                    colPoints.Add(new Position((-0.001), -0.001, 0.002));
                    colPoints.Add(new Position((-0.001), 0.001, 0.002));
                }
                // Built from whichever branch filled colPoints. The branch choice below must match
                // so the projection length fits the outline.
                LineString3d line5 = Graphics3D.CreateLineString(colPoints);

                //#### REPORT OUTPUTS

                hasInsulation = UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06);
                if (hasInsulation)
                {
                    // Projects along +X by BoltLugWidth + 2*thickness (2.5 for a thickness of
                    // 0.5). Starting from -0.5*BoltLugWidth - thickness, it covers x from -1.25 to
                    // 1.25 and so encloses the lug width plus the thickness on each side.
                    m_Insulation.Outputs.Add("left Box ", Graphics3D.CreateProjection(line5, new Vector(1, 0, 0), this.parBoltLugWidth + 2.0 * this.parInsulationThickness, true));
                }
                else
                {
                    // Projects the placeholder square by only 0.001 to give a tiny solid.
                    m_Insulation.Outputs.Add("left Box ", Graphics3D.CreateProjection(line5, new Vector(1, 0, 0), 0.001, true));
                }
                #endregion

                #region "Right Insulation"
                // Cleared so the negative-z outline does not append to the left box points.
                colPoints.Clear();
                //#### POINT GENERATION

                hasInsulation = UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06);
                // Uses the same threshold test again, so this branch agrees with the two
                // insulation outputs already added.
                if (hasInsulation)
                {
                    //NUMBER           1         2         3          4          5
                    //x,        dy,                                                         dz
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     -(ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter))
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     -0.5*ClampLength-InsulationThickness
                    //-(ClampBoltLugWidth/2)-InsulationThickness  -(0.5*BoltLength)-InsulationThickness   -0.5*ClampLength-InsulationThickness
                    //-(ClampBoltLugWidth/2)-InsulationThickness  -(0.5*BoltLength)-InsulationThickness   -(ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter))
                    //-(ClampBoltLugWidth/2)-InsulationThickness   0.5*BoltLength+InsulationThickness     -(ClampInsideDiameter/2+0.1*(ClampOutsideDiameter-ClampInsideDiameter))

                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (-(parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)))));
                    // Same outline as the left box with every z negated, placing it on the -Z
                    // side. For a thickness of 0.5 it spans z from -5.1 to -2.0.
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (-0.5 * parClampLength - parInsulationThickness)));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (-(0.5 * parBoltLength) - parInsulationThickness), (-0.5 * parClampLength - parInsulationThickness)));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (-(0.5 * parBoltLength) - parInsulationThickness), (-(parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)))));
                    colPoints.Add(new Position((-0.5 * parBoltLugWidth - parInsulationThickness), (0.5 * parBoltLength + parInsulationThickness), (-(parClampInsideDiameter / 2 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)))));
                }
                else
                {
                    //NUMBER 1 2 3 4 5
                    //x,  dy,         dz
                    //-0.001        0.001           -0.002
                    //-0.001        0.001           -0.001
                    //-0.001        -0.001          -0.001
                    //-0.001        -0.001          -0.002
                    //-0.001        0.001           -0.002
                    colPoints.Add(new Position((-0.001), 0.001, -0.002));
                    // Placeholder mirror of the left one, with z between -0.001 and -0.002.
                    colPoints.Add(new Position((-0.001), 0.001, -0.001));
                    colPoints.Add(new Position((-0.001), -0.001, -0.001));
                    colPoints.Add(new Position((-0.001), -0.001, -0.002));
                    colPoints.Add(new Position((-0.001), 0.001, -0.002));
                }


                // Closed outline taken from the branch just chosen, projected below with the
                // matching length.
                LineString3d line6 = Graphics3D.CreateLineString(colPoints);

                //#### REPORT OUTPUTS

                hasInsulation = UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06);
                if (hasInsulation)
                {
                    // Same length as the left insulation box, so both boxes cover the same x range
                    // of -1.25 to 1.25 in the example.
                    m_Insulation.Outputs.Add("Right Box ", Graphics3D.CreateProjection(line6, new Vector(1, 0, 0), this.parBoltLugWidth + 2.0 * this.parInsulationThickness, true));
                }
                else
                {
                    // Tiny placeholder solid that keeps the Right Box output present without
                    // insulation.
                    m_Insulation.Outputs.Add("Right Box ", Graphics3D.CreateProjection(line6, new Vector(1, 0, 0), 0.001, true));

                }
                #endregion               
            }
            catch (Exception e)
            {
                // Rethrows the caught exception, so any geometry or parameter error reaches the
                // caller of this method.
                throw e;
            }
        }
    }
}
