/*
 * Turns catalog dimensions into the geometry of a bent pipe part with two ends, then builds its
 * outputs. The two port reads come first. One rule, picked by partDataBasis, then derives the bend
 * radius, the two straight lengths and the two face-to-center distances, and all of them are kept
 * in instance fields. Bases below 550 and those from 723 to 730 rescale the face distances to
 * parAngle. Bases 550 to 583 and 2375 to 2380 keep the 90-degree values. The body, the two
 * nozzles, side-outlet geometry for the 550 and 2375 ranges, and insulation follow in that order,
 * and each step reads the values left by the steps before it. A basis that matches no branch
 * leaves the radius, lengths and face distances as they were on entry, and the outputs are still
 * built from them.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;

    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        /// <summary>
        /// Works out bend radius, straight lengths and face-to-center distances for each supported
        /// part data basis, then adds the elbow body, both nozzles, any side-outlet geometry and
        /// insulation. Port data must be read first because several branches build on depth and
        /// flange thickness.
        /// </summary>
        private void RunPDB10_13_35_36_161_162_163_164_176_177_179_181_538To583_723To730_2375To2380(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Everything runs inside one try block, so a failure in a port read, a zero check or a
            // geometry call stops every step after it. Outputs added before the failure are not
            // removed here.
            try
            {
                // Port 1 data fills pipeDiameter, flangeThickness, flangeDiameter, cptOffset and
                // depth. The branches below use these, so this call must stay ahead of them.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiameter, ref this.flangeThickness, ref this.flangeDiameter, ref this.cptOffset, ref this.depth, true);
                // Port 2 data goes into the "2" fields, so the two ends can have different sizes
                // and end preparations.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiameter2, ref this.flangeThickness2, ref this.flangeDiameter2, ref this.cptOffset2, ref this.depth2, true);

                // Uses one face-to-center value for both ends. Each end gets its own radius, and
                // the smaller one is kept so neither straight length goes negative.
                if (partDataBasis == 10 || partDataBasis == 547 || partDataBasis == 726)
                {
                    // Bases 10, 547 and 726. The zero check covers only FacetoCenter. The flange
                    // thicknesses from the port reads go into the formula as read, so a flange as
                    // thick as the face distance gives a radius of zero: F = 150 and t = 150 give
                    // R = 0.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    // Both ends start from the same face distance. Only the two flange thicknesses
                    // can make the two candidate radii differ.
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;

                    // Radius that leaves exactly the port 1 flange thickness as straight length: R
                    // = (F - t) / tan(bend/2). With F = 150, t = 20 and a tangent factor of 1, R =
                    // 130.
                    this.elbowRadius1 = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    // Same formula for port 2, using its own flange thickness. With F = 150, t2 =
                    // 30 and a tangent factor of 1, R2 = 120.
                    this.elbowRadius2 = (this.parFacetoCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                    // Keeps the smaller radius. With the larger one, the end with the thicker
                    // flange would get a straight length shorter than its flange.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.elbowRadius1, this.elbowRadius2))
                    {
                        this.elbowRadius = this.elbowRadius1;
                    }
                    else
                    {
                        // The port 2 radius wins when it is strictly smaller, which happens
                        // exactly when port 2 has the thicker flange.
                        this.elbowRadius = this.elbowRadius2;
                    }
                    // Straight run between face 1 and the start of the arc, measured at the
                    // nominal 90-degree bend.
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    // Both ends share F and R, so the two straight lengths come out equal. With F
                    // = 150, t1 = 20, t2 = 30 and a factor of 1: R1 = 130, R2 = 120, R = 120, so
                    // both lengths are 30, the thicker flange.
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    // Rebuilds face-to-center for the actual parAngle. The straight lengths stay
                    // fixed, and only the arc share R * tan(parAngle/2) follows the angle. With R
                    // = 130, a tangent length of 20 and parAngle 90 degrees, this gives 150 again.
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    // At parAngle of 45 degrees, with R = 130 and a straight length of 20,
                    // tan(22.5 degrees) is about 0.414. That gives 130 * 0.414 + 20, about 73.9,
                    // and the port 2 position below is built from this value.
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 13 || partDataBasis == 549 || partDataBasis == 725 || partDataBasis == 181)
                {
                    // For unequal faces, the shorter face sets the radius. That end keeps only its
                    // flange thickness as straight length, and the longer end takes up the
                    // difference.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });
                    // Bases 13, 549, 725 and 181 take the two face distances straight from the
                    // catalog, and both are zero-checked.
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;

                    // Ties go to face 1, so with equal values the port 1 flange thickness sets the
                    // radius.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        // Here tangentLength1 equals the flange thickness by construction, because
                        // F1 - R * tan(bend/2) = t1.
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        // Traced with F1 = 150, F2 = 180, t1 = 20 and a factor of 1: R = 130,
                        // tangentLength1 = 20 and tangentLength2 = 180 - 130 = 50.
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        // Mirror case: face 2 is shorter, so port 2 sets the radius and end 1
                        // takes the extra straight length.
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        // Traced with F1 = 200, F2 = 160, t2 = 25 and a factor of 1: R = 135,
                        // tangentLength2 = 25 and tangentLength1 = 200 - 135 = 65.
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    // Scales both ends to parAngle as in the equal-face case. The tangent lengths
                    // are kept unchanged.
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    // The same arc share is added to both ends, so after rescaling F2 - F1 still
                    // equals tangentLength2 - tangentLength1 for any parAngle.
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 35 || partDataBasis == 546 || partDataBasis == 724)
                {
                    // Seat-to-center is measured to the socket seat. Adding the port depth turns
                    // it into a face-to-center value, so the same radius rule applies as for faced
                    // ends.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "SeattoCenter" });
                    // With a seat of 100 and a depth of 15, the face lies 115 from the center.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    // Bases 35, 546 and 724 share a single seat value, but port 2 adds depth2.
                    // Ends with the same seat can therefore get different face distances: depths
                    // of 15 and 10 give 115 and 110.
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    // The smaller face distance after adding depth sets the radius. The two depths
                    // can differ, so this can differ from comparing the seat values.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        // End 1 sets the radius only when its seat plus depth is no larger than
                        // end 2's.
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        // With faces of 115 and 110, end 2 is shorter. With t2 = 10 and a factor
                        // of 1, R = 100, tangentLength2 = 10 and tangentLength1 = 115 - 100 = 15.
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    // Rescaled to parAngle with the straight lengths unchanged, as in the earlier
                    // branches.
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 36 || partDataBasis == 548 || partDataBasis == 723)
                {
                    // Separate seat values per end. Depth is added per port before the shorter end
                    // is chosen.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Seat1toCenter", "Seat2toCenter" });
                    // Bases 36, 548 and 723. Each seat value gets its own port depth before the
                    // two ends are compared.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    // The comparison uses seat plus depth. Seat 1 = 100 with depth 15 gives 115,
                    // and seat 2 = 105 with depth 5 gives 110. End 2 sets the radius even though
                    // its seat value is larger.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    // Same rescaling to parAngle. The difference between the two straight lengths
                    // carries into the face distances.
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 161 || partDataBasis == 540 || partDataBasis == 728)
                {
                    // The catalog supplies the radius directly. The straight lengths are whatever
                    // remains of each face distance after the arc portion.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "SeattoCenter" });
                    // parElbowRadius is not checked for zero here. A zero radius makes the whole
                    // face distance straight length.
                    this.elbowRadius = this.parElbowRadius;
                    // Bases 161, 540 and 728 use the single seat value plus each port depth, as in
                    // the seat branches above, but the radius comes from the catalog instead of
                    // from the flange.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    // The result can be negative if the radius is larger than the face distance
                    // allows. The nozzle step below raises a short length back to the flange
                    // thickness.
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    // With seat 100, depth 15, R = 150 and a factor of 1, tangentLength1 = 115 -
                    // 150 = -35. At parAngle of 90 degrees the rescaled face is 150 - 35 = 115
                    // again, so the port stays at 115 while the nozzle step lifts its length to
                    // the flange thickness.
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 162 || partDataBasis == 541 || partDataBasis == 729)
                {
                    // Given radius with a single face-to-center value, so both ends get equal
                    // straight lengths when the flanges match.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    // Bases 162, 541 and 729. Flange thickness plays no part in the radius or the
                    // straight lengths here. It enters only through the lower bound at the
                    // nozzles.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;

                    // With F = 150, R = 100 and a factor of 1, both straight lengths are 50.
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    // At parAngle of 60 degrees, tan(30 degrees) is about 0.577, so each face
                    // distance becomes 100 * 0.577 + 50, about 107.7.
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 163 || partDataBasis == 542)
                {
                    // Bases 163 and 542 run the same steps as bases 161 and 540: single seat plus
                    // depths, catalog radius, then rescaling to parAngle.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "SeattoCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 164 || partDataBasis == 543)
                {
                    // Given radius with a single face-to-center value. This branch also keeps
                    // arc-position values for later geometry.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    // Bases 164 and 543 follow the steps of bases 162 and 541 and also fill the
                    // two arc-position fields.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    // Distance from the arc start to the center, taken at the 90-degree geometry
                    // before the face values are rescaled to parAngle.
                    this.arcStPointToCenter = face1ToCenter - tangentLength1;
                    // The arc center lies one radius off the run axis.
                    this.yPosition = this.elbowRadius;
                    // arcStPointToCenter equals R * tan(bend/2) and is not rescaled, so it keeps
                    // the 90-degree value when parAngle differs. With R = 100 and a factor of 1 it
                    // is 100.
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 176 || partDataBasis == 544)
                {
                    // Given radius. The seat values become face values by adding each port's
                    // depth.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Seat1toCenter", "Seat2toCenter" });
                    // Bases 176 and 544. Both ends share the catalog radius but can get different
                    // straight lengths. With seats 100 and 120, depths of 15 and R = 100, the
                    // lengths are 15 and 35.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 177 || partDataBasis == 545)
                {
                    // Given radius with separate face values per end.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });
                    // Bases 177 and 545 take the face pair directly, so the catalog difference F2
                    // - F1 becomes the difference between the two straight lengths.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 179 || partDataBasis == 538 || partDataBasis == 727)
                {
                    // Bases 179, 538 and 727 run the same steps as bases 176 and 544: seat pair
                    // plus depths, catalog radius, rescaling to parAngle.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Seat1toCenter", "Seat2toCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 180 || partDataBasis == 539 || partDataBasis == 730)
                {
                    // Given radius with separate face values per end. A non-positive radius falls
                    // back to the next rule.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });
                    // Bases 180, 539 and 730. The zero check covers the two faces but not the
                    // radius, which the fallback below handles.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;

                    // When no usable radius is supplied, the radius is taken as face 1 minus the
                    // given tangent length. For example, 150 - 50 = 100.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.elbowRadius, 0))
                        this.elbowRadius = face1ToCenter - this.parTangentLength1;
                    // After the fallback R = 150 - 50 = 100, and with a factor of 1 tangentLength1
                    // = 150 - 100 = 50, the given tangent length. End 2 then gets F2 - 100.
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    face1ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength1;
                    // Rescaled to parAngle like the other catalog-radius branches.
                    face2ToCenter = (this.elbowRadius * System.Math.Tan(parAngle / 2)) + tangentLength2;
                }
                else if (partDataBasis == 550)
                {
                    // The branches from 550 on do not rescale face distances to parAngle. The
                    // 90-degree values are used as they are.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "SeattoCenter" });

                    // Basis 550 uses the single seat plus each depth with the shorter-end radius
                    // rule. Port 2 is still placed along parAngle, but at this 90-degree face
                    // distance.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        // Traced with faces of 110 and 115, t1 = 10 and a factor of 1: R = 100,
                        // tangentLength1 = 10 and tangentLength2 = 15.
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 551)
                {
                    // Single face value: the radius comes from the port 1 flange. End 2 straight
                    // length is simply its own flange thickness, so both tangents are the flange
                    // thicknesses.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });

                    // Basis 551. Both ends share one face distance and no comparison is made.
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    // Only port 1 flange thickness sets the radius. A thicker port 2 flange does
                    // not shrink it.
                    this.elbowRadius = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    tangentLength1 = this.flangeThickness;
                    // Face 2 and its straight length are set on their own, so R * tan(bend/2) +
                    // tangentLength2 equals face2ToCenter only when the flanges match. With F =
                    // 150, t1 = 20, t2 = 30 and a factor of 1, R = 130, and that sum is 160 while
                    // the face stays 150.
                    tangentLength2 = this.flangeThickness2;
                }
                else if (partDataBasis == 552)
                {
                    // Basis 552 uses the seat pair plus depths, the shorter-end rule and no
                    // rescaling. It does not store the seat values, unlike bases 556, 566 and 572.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Seat1toCenter", "Seat2toCenter" });

                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 553)
                {
                    // Basis 553 uses the face pair with the shorter-end rule and no rescaling.
                    // Bases 557, 567 and 573 run the same steps.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 554)
                {
                    // Same radius rule as the other seat branches. The raw seat values are also
                    // kept for the side-outlet geometry built later.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "SeattoCenter" });

                    // Basis 554. A single seat value plus each depth, so the ends differ only when
                    // the port depths differ.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // seat1ToCenter and seat2ToCenter keep the values before depth is added, for
                    // use after this selection.
                    this.seat1ToCenter = this.parSeattoCenter;
                    // Both stored seats get the single catalog seat value, without depth.
                    this.seat2ToCenter = this.parSeattoCenter;
                }
                else if (partDataBasis == 555)
                {
                    // Basis 555 runs the same steps as bases 551, 569 and 571: the radius comes
                    // from the port 1 flange and each straight length is its own flange thickness.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });

                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    this.elbowRadius = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    tangentLength1 = this.flangeThickness;
                    tangentLength2 = this.flangeThickness2;
                }
                else if (partDataBasis == 556)
                {
                    // No zero check in this branch. Zero seat values leave only the port depths as
                    // face distances.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    // Ties go to end 1, so with equal faces the port 1 flange thickness sets the
                    // radius.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // Each end keeps its own seat value without depth.
                    this.seat1ToCenter = this.parSeat1toCenter;
                    this.seat2ToCenter = this.parSeat2toCenter;
                }
                else if (partDataBasis == 557)
                {
                    // Basis 557. Face pair with the shorter-end rule and no rescaling.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 558)
                {
                    // Given radius with no zero check on the seat values. The seats are kept for
                    // later geometry.
                    this.elbowRadius = this.parElbowRadius;
                    // Basis 558 uses the seat pair plus depths with the catalog radius, no
                    // rescaling, and stores the raw seats. Basis 562 runs the same steps.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    this.seat1ToCenter = this.parSeat1toCenter;
                    this.seat2ToCenter = this.parSeat2toCenter;
                }
                else if (partDataBasis == 559)
                {
                    // Basis 559 uses the face pair with the catalog radius and no rescaling. Basis
                    // 563 is the same, and basis 583 differs only by having no zero check.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 560)
                {
                    // Basis 560 uses the single seat plus depths with the catalog radius and no
                    // zero check, and stores the seat for both ends. Basis 564 is the same, and
                    // basis 580 does not store the seats.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    this.seat1ToCenter = this.parSeattoCenter;
                    this.seat2ToCenter = this.parSeattoCenter;
                }
                else if (partDataBasis == 561)
                {
                    // Basis 561 uses the single face distance with the catalog radius. Bases 565
                    // and 581 run the same steps.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 562)
                {
                    // Basis 562. Seat pair with the catalog radius, no zero check, raw seats
                    // stored.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    this.seat1ToCenter = this.parSeat1toCenter;
                    this.seat2ToCenter = this.parSeat2toCenter;
                }
                else if (partDataBasis == 563)
                {
                    // Basis 563. Face pair with the catalog radius, both faces zero-checked.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 564)
                {
                    // Basis 564. Single seat plus depths, catalog radius, seat stored for both
                    // ends.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    this.seat1ToCenter = this.parSeattoCenter;
                    this.seat2ToCenter = this.parSeattoCenter;
                }
                else if (partDataBasis == 565)
                {
                    // Basis 565. Single face with the catalog radius, so the two straight lengths
                    // are equal before the nozzle lower bound.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 566)
                {
                    // Basis 566 uses the seat pair plus depths with the shorter-end rule, no zero
                    // check, and stores the seats. Bases 556 and 572 run the same steps.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    this.seat1ToCenter = this.parSeat1toCenter;
                    this.seat2ToCenter = this.parSeat2toCenter;
                }
                else if (partDataBasis == 567)
                {
                    // Basis 567. Face pair with the shorter-end rule.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 568)
                {
                    // Basis 568 uses the single seat plus depths with the shorter-end rule and no
                    // zero check, and stores the seat for both ends. Basis 570 runs the same
                    // steps.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    this.seat1ToCenter = this.parSeattoCenter;
                    this.seat2ToCenter = this.parSeattoCenter;
                }
                else if (partDataBasis == 569)
                {
                    // Basis 569. Radius from the port 1 flange, and each straight length is its
                    // own flange thickness.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });

                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    this.elbowRadius = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    tangentLength1 = this.flangeThickness;
                    tangentLength2 = this.flangeThickness2;
                }
                else if (partDataBasis == 570)
                {
                    // Basis 570. Single seat plus depths, shorter-end rule, no zero check.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    this.seat1ToCenter = this.parSeattoCenter;
                    this.seat2ToCenter = this.parSeattoCenter;
                }
                else if (partDataBasis == 571)
                {
                    // Basis 571. Same radius rule as basis 569.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });

                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    this.elbowRadius = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    tangentLength1 = this.flangeThickness;
                    tangentLength2 = this.flangeThickness2;
                }
                else if (partDataBasis == 572)
                {
                    // Basis 572. Seat pair plus depths, shorter-end rule, no zero check, raw seats
                    // stored.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    this.seat1ToCenter = this.parSeat1toCenter;
                    this.seat2ToCenter = this.parSeat2toCenter;
                }
                else if (partDataBasis == 573)
                {
                    // Basis 573. Face pair with the shorter-end rule, both faces zero-checked.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                }
                else if (partDataBasis == 574 || partDataBasis == 2375)
                {
                    // Bases 574 and 2375 run the steps of basis 551 and then default the
                    // side-outlet face distance.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });

                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    this.elbowRadius = (this.parFacetoCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                    tangentLength1 = this.flangeThickness;
                    tangentLength2 = this.flangeThickness2;

                    // A zero side-outlet distance defaults to the main face-to-center, placing the
                    // outlet at the same reach as the run ends.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parFaceSideOutlettoCenter, 0))
                    {
                        // With a zero outlet distance and parFacetoCenter of 150, the outlet
                        // distance becomes 150. The parameter field itself is overwritten, so any
                        // later read in this object sees 150. Only an exact zero is replaced, and
                        // a negative value passes through.
                        this.parFaceSideOutlettoCenter = this.parFacetoCenter;
                    }
                }
                else if (partDataBasis == 575 || partDataBasis == 2376)
                {
                    // Bases 575 and 2376 use the single seat plus depths with the shorter-end rule
                    // and no zero check.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // A zero seat-side outlet distance defaults to the main seat-to-center value.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parSeatSideOutlettoCenter, 0))
                    {
                        // The default is the raw seat value, not seat plus depth.
                        this.parSeatSideOutlettoCenter = this.parSeattoCenter;
                    }
                }
                else if (partDataBasis == 576 || partDataBasis == 2377)
                {
                    // Bases 576 and 2377 use the face pair with the shorter-end rule.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // The default outlet distance follows face 1 here.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parFaceSideOutlettoCenter, 0))
                    {
                        // The radius comes from the shorter end, but this default always follows
                        // face 1. With F1 = 180 and F2 = 150, end 2 sets the radius and the outlet
                        // distance becomes 180.
                        this.parFaceSideOutlettoCenter = this.parFace1toCenter;
                    }
                }
                else if (partDataBasis == 577 || partDataBasis == 2378)
                {
                    // Bases 577 and 2378 use the seat pair plus depths with no zero check.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // The default outlet distance follows seat 1 here.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parSeatSideOutlettoCenter, 0))
                    {
                        // The raw seat 1 value is used, without depth.
                        this.parSeatSideOutlettoCenter = this.parSeat1toCenter;
                    }
                }
                else if (partDataBasis == 578 || partDataBasis == 2379)
                {
                    // Bases 578 and 2379 use the face pair with the shorter-end rule.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "Face1toCenter", "Face2toCenter" });

                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // The default outlet distance follows face 2 here, unlike the face 1 default
                    // of the neighboring basis.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parFaceSideOutlettoCenter, 0))
                    {
                        // With F1 = 180 and F2 = 150, the outlet distance becomes 150.
                        this.parFaceSideOutlettoCenter = this.parFace2toCenter;
                    }
                }
                else if (partDataBasis == 579 || partDataBasis == 2380)
                {
                    // Bases 579 and 2380 use the seat pair plus depths with no zero check.
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter, face2ToCenter))
                    {
                        this.elbowRadius = (face1ToCenter - this.flangeThickness) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength1 = this.flangeThickness;
                        tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }
                    else
                    {
                        this.elbowRadius = (face2ToCenter - this.flangeThickness2) / System.Math.Tan(this.bendAngle90Deg / 2);
                        tangentLength2 = this.flangeThickness2;
                        tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    }

                    // The default outlet distance follows seat 2 here.
                    if (UtilityFunctions.CompareDoubleEqualTo(this.parSeatSideOutlettoCenter, 0))
                    {
                        // The raw seat 2 value is used, without depth.
                        this.parSeatSideOutlettoCenter = this.parSeat2toCenter;
                    }
                }
                else if (partDataBasis == 580)
                {
                    // Given radius with no parameter zero check. The straight lengths are derived
                    // as usual.
                    this.elbowRadius = this.parElbowRadius;
                    // Basis 580 runs the steps of bases 560 and 564 but does not store the seat
                    // values.
                    face1ToCenter = this.parSeattoCenter + this.depth;
                    face2ToCenter = this.parSeattoCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 581)
                {
                    // Basis 581. Single face with the catalog radius. The zero check runs before
                    // the faces are read.
                    UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoCenter" });
                    face1ToCenter = this.parFacetoCenter;
                    face2ToCenter = this.parFacetoCenter;
                    this.elbowRadius = this.parElbowRadius;
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 582)
                {
                    // Basis 582 uses the seat pair plus depths with the catalog radius and no zero
                    // check. Unlike bases 558 and 562, it does not store the seats.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parSeat1toCenter + this.depth;
                    face2ToCenter = this.parSeat2toCenter + this.depth2;

                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }
                else if (partDataBasis == 583)
                {
                    // Basis 583. Face pair with the catalog radius and no zero check.
                    this.elbowRadius = this.parElbowRadius;
                    face1ToCenter = this.parFace1toCenter;
                    face2ToCenter = this.parFace2toCenter;
                    tangentLength1 = face1ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                    tangentLength2 = face2ToCenter - (this.elbowRadius * System.Math.Tan(this.bendAngle90Deg / 2));
                }

                // Equal run sizes use a single revolved body. Unequal sizes need a body whose
                // radius changes between the ends, which can come back as several objects.
                if (UtilityFunctions.CompareDoubleEqualTo(this.pipeDiameter, this.pipeDiameter2))
                {
                    // Create Revolution
                    Geometry3d elbowRevolution = this.CreateElbowWithRevolution(pipeComponent, this.pipeDiameter / 2);
                    // The output name "Elbow" matches the name given to the first piece in the
                    // unequal-size path.
                    this.m_PhysicalAspect.Outputs.Add("Elbow", elbowRevolution);
                }
                else
                {
                    // Half of each port diameter gives the start and end radii of the body.
                    ReadOnlyCollection<BusinessObject> elbows = CreateElbow(pipeComponent, this.pipeDiameter / 2, this.pipeDiameter2 / 2, AspectID.Physical);
                    // Counts the pieces in the order the collection yields them, and that order
                    // decides which piece gets the plain name.
                    int elbowIndex = 0;
                    // An empty collection adds no body output, but the nozzles are still created
                    // below.
                    foreach (BusinessObject elbow in elbows)
                    {
                        // The first piece keeps the name "Elbow" so outputs match the equal-size
                        // case. Further pieces are named Elbow0, Elbow1 and so on.
                        if (elbowIndex == 0)
                            this.m_PhysicalAspect.Outputs.Add("Elbow", elbow);
                        else
                            this.m_PhysicalAspect.Outputs.Add("Elbow" + (elbowIndex - 1), elbow);
                        // The counter rises after naming, so the piece at index 1 is named with
                        // index minus one, "Elbow0".
                        elbowIndex++;
                    }
                }

                // A nozzle is never shorter than its flange. Zero or negative straight lengths
                // from the radius formulas become the flange thickness here.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength1, this.flangeThickness))
                    tangentLength1 = this.flangeThickness;

                // Port 1 sits on the negative X axis at face1ToCenter and points away from the
                // center along -X.
                this.m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-face1ToCenter, 0, 0), new Vector(-1, 0, 0), tangentLength1, true, true));

                // Same lower bound for port 2, using its own flange thickness.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, this.flangeThickness2))
                    tangentLength2 = this.flangeThickness2;

                // Port 2 lies at face2ToCenter along the direction parAngle in the XY plane. Its
                // direction vector matches, so the bend is always in that plane.
                this.m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(face2ToCenter * System.Math.Cos(this.parAngle), face2ToCenter * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), tangentLength2, true, true));

                // Only these bases carry side-outlet geometry. This runs after the nozzles, with
                // the radius and seat values set above.
                if ((partDataBasis >= 550 && partDataBasis <= 583) || (partDataBasis >= 2375 && partDataBasis <= 2380))
                    this.PDB550To583_2375To2380(pipeComponent, connection);

                // Run Insulation code for this part
                this.RunPDB10_13_35_36_161_162_163_164_176_177_179_181_538To583_723To730_2375To2380Insulation(pipeComponent, connection);
            }
            catch (Exception e)
            {
                // Any failure from geometry or parameter checks reaches the caller.
                throw e;
            }
        }
    }
}
