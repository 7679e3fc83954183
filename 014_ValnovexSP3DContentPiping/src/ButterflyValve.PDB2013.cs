/*
 * Builds the 3D symbol for a butterfly valve from its catalog parameters and the pipe data on its
 * two ports, and fills the physical and insulation output collections. Each solid piece is added
 * twice: once to m_Physical and once to m_Insulation, where the insulation copy is grown by
 * parInsulationThickness. Pieces on one side of the valve are built once and then mirrored through
 * a transform, so each pair is a profile plus its reflection. The shared position, position2,
 * points, matrix2, diameter and curveComplexString variables are reset before each piece, so the
 * order of the steps matters. The method ends with the two pipe nozzles and an operator object,
 * onto which several symbol parameters are copied.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Class representation of Butterfly Valve geometry
    /// </summary>
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        /// <summary>
        /// This method implements the logic applicable to Pipe data from 2013 R1 onwards
        /// </summary>
        /// <param name="pipeComponent">Midengine Object reference of PipeComponent</param>
        /// <param name="connection">Managed Connection</param>
        private void RunPDB2013(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Filled by GetPipingPortData below. Of these, only the pipe and flange diameters feed
            // into the geometry.
            double pipeDiameter1 = 0;
            double flangeThickness1 = 0;
            double cptOffset1 = 0;
            double depth1 = 0;
            double flangeDiameter1 = 0;
            double pipeDiameter2 = 0;
            double flangeThickness2 = 0;
            double cptOffset2 = 0;
            double depth2 = 0;
            double flangeDiameter2 = 0;

            try
            {
                // FacetoFace is the only parameter checked here. Every X extent below divides or
                // scales it.
                string[] checkableParameters = new string[] { "FacetoFace" };
                UtilityFunctions.CheckParameterForZeroValues(this, checkableParameters);

                // Reads the pipe data of port 1 and port 2 into the ref locals. The valve body
                // diameter comes from port 1 alone, so a reducing valve is drawn at the port 1
                // size.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                // Both ends sit half of FacetoFace from the origin, so the body and the nozzles
                // are centred on the valve centre along X.
                double halfFaceToFace = parFacetoFace / 2;
                double centerCoordinate = parFacetoFace / 2;
                double offsetFrmValCen = parOffsetFrmValCen;
                double valvebodyfacetoholethickness = parFacetoFace;
                double thinnerWidth = 0.2 * valvebodyfacetoholethickness;
                double valCenLineToBot = parValCenLineToBot;

                double valvebodydiamtertoruleroutput = pipeDiameter1;
                // Half of parWidth sets how far the centre lobe reaches along negative Z.
                double valvebodydiameterradius = parWidth / 2;


                //Create output valve cylinder
                Position position = new Position(-halfFaceToFace, 0, 0);
                Position position2 = new Position(centerCoordinate, 0, 0);
                // The body is a cylinder along X from face to face, with the port 1 pipe diameter.
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(position, position2, valvebodydiamtertoruleroutput, true));

                // The insulation cylinder covers the larger of each port's pipe diameter and
                // flange diameter, plus twice the insulation thickness of the symbol.
                double diameter = Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2)) + 2 * this.parInsulationThickness;
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(position, position2, diameter, true));

                // y is the handle box depth along Z. z is half the chord of the body circle at
                // that depth, so the box starts just on the body surface. With a pipe diameter of
                // 0.2, y = 0.08 and z = 0.5 * sqrt(0.04 - 0.0064) ≈ 0.0917.
                double y = 0.4 * valvebodydiamtertoruleroutput;
                double z = 0.5 * Math.Sqrt(Math.Pow(valvebodydiamtertoruleroutput, 2) - Math.Pow(y, 2));

                // Holds back 20% of the gap between OffsetFrmValCen and the body radius for the
                // mounting pad. With an offset of 0.5 and a diameter of 0.2, diff = 0.2 * (0.5 -
                // 0.1) = 0.08, so the box top is at 0.42 and the pad spans 0.42 to 0.5.
                double diff = 0.2 * ((this.parOffsetFrmValCen - (0.5 * valvebodydiamtertoruleroutput)));

                //Creates Box for Handle.
                position.Set(-valvebodyfacetoholethickness / 2, z, -y / 2);
                position2.Set(valvebodyfacetoholethickness / 2, this.parOffsetFrmValCen - diff, y / 2);

                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(position, position2));

                // With a non-negative insulation thickness, the Min always gives parFacetoFace.
                // The insulation box therefore grows only in Y and Z, never beyond the valve
                // faces.
                diameter = Math.Min(valvebodyfacetoholethickness + 2 * this.parInsulationThickness, this.parFacetoFace);
                position.Set(-diameter / 2, z, -y / 2 - this.parInsulationThickness);
                position2.Set(diameter / 2, this.parOffsetFrmValCen - diff, y / 2 + this.parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(position, position2));

                // Creates Second Box for Valve.
                double y2 = 0.3 * valvebodydiamtertoruleroutput;
                double z1 = 0.5 * Math.Sqrt(Math.Pow(valvebodydiamtertoruleroutput, 2) - Math.Pow(y2, 2));
                // halfFaceToFace is already half of parFacetoFace, so the bottom box is 1.4 * half =
                // 0.7 of face to face wide.
                Double diff2 = 1.4 * Math.Min(halfFaceToFace, this.parFacetoFace);

                // The lower box hangs from the underside of the body, at -z1, down to
                // ValCenLineToBot below the centre line.
                position.Set(-diff2 / 2, -z1, -y2 / 2);
                position2.Set(diff2 / 2, -this.parValCenLineToBot, y2 / 2);
                m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(position, position2));

                diameter = Math.Min(diff2 + 2 * this.parInsulationThickness, this.parFacetoFace);
                position.Set(-diameter / 2, -z1, -y2 / 2 - this.parInsulationThickness);
                position2.Set(diameter / 2, -this.parValCenLineToBot - this.parInsulationThickness, y2 / 2 + this.parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(position, position2));

                // Mounting pad - begins.
                double padDiameter = UtilityFunctions.CompareDoubleEqualTo(this.parMountingPadWidth, 0) ? 1.1 * Math.Max(valvebodyfacetoholethickness, y) : this.parMountingPadWidth;
                // A positive PlateDiameter overrides both the mounting pad width and the derived
                // fallback. The fallback is 1.1 times the larger of FacetoFace and y; with
                // FacetoFace 0.1 and y 0.08 it gives 0.11. The resulting value is also copied onto
                // the operator below.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter,0))
                {
                    padDiameter = parPlateDiameter;
                }
                // The pad is a vertical cylinder filling the gap held back by diff, ending exactly
                // at OffsetFrmValCen.
                position.Set(0, this.parOffsetFrmValCen - diff, 0);
                position2.Set(0, this.parOffsetFrmValCen, 0);
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(position, position2, padDiameter, true));
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(position, position2, padDiameter + (2 * this.parInsulationThickness), true));
                // Mounting pad - ends.



                double y1 = 0.4 * valvebodydiamtertoruleroutput;
                double diff3 = 1.2 * z;
                // z3 = sqrt((d/2)^2 - (0.4d)^2) = 0.3d for any body diameter d, so the upper web
                // starts 0.3d above the axis.
                double z3 = Math.Sqrt(Math.Pow(valvebodydiamtertoruleroutput / 2, 2) - Math.Pow(y1, 2));

                // A 20% corner inset taken from the smaller of the web's Z span and its Y span.
                // With d = 0.2: y1 = 0.08, diff3 ≈ 0.11, z3 = 0.06, so the inset is 0.2 *
                // min(0.04, 0.05) = 0.008.
                double pointForCurveBodyArc1 = 0.2 * (Math.Min((y1 - (0.5 * y)), (diff3 - z3)));
                Collection<Position> points = new Collection<Position>();

                // The five points trace the web outline in the plane x = thinnerWidth/2.
                // Projecting it along -X by thinnerWidth gives a slab centred on x = 0.
                points.Add(new Position(thinnerWidth / 2, z3, y / 2));
                points.Add(new Position(thinnerWidth / 2, diff3, y / 2));
                points.Add(new Position(thinnerWidth / 2, diff3, y1 - pointForCurveBodyArc1));
                points.Add(new Position(thinnerWidth / 2, diff3 - pointForCurveBodyArc1, y1));
                points.Add(new Position(thinnerWidth / 2, z3, y1));

                // The extra position lies pointForCurveBodyArc1 away from both the third and
                // fourth points, at the corner where they are cut.
                ComplexString3d curveComplexString = GetOutline(points, new Position(thinnerWidth / 2, diff3 - pointForCurveBodyArc1, y1 - pointForCurveBodyArc1));

                m_Physical.Outputs.Add("Curve Body 1", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true));

                // The mirrored copy is a second projection, because the first one is already owned
                // by the Outputs collection. Setting matrix entry 10 to -1 on the identity negates
                // the diagonal Z term, which reflects the web to the other side of Z.
                Projection3d spehere2 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                Matrix4X4 matrix2 = new Matrix4X4();
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                spehere2.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body 2", spehere2);

                // diameter here is the width of the insulation web along X, capped at FacetoFace.
                diameter = Math.Min(thinnerWidth + 2 * this.parInsulationThickness, this.parFacetoFace);

                points.Clear();
                points.Add(new Position(diameter / 2, z3, y / 2));
                // The insulation outline keeps the body-side edge at z3 and y/2 unchanged and
                // pushes only the outer edges out by the insulation thickness.
                points.Add(new Position(diameter / 2, diff3 + this.parInsulationThickness, y / 2));
                points.Add(new Position(diameter / 2, diff3 + parInsulationThickness, y1 - pointForCurveBodyArc1));
                points.Add(new Position(diameter / 2, diff3 - pointForCurveBodyArc1, y1 + this.parInsulationThickness));
                points.Add(new Position(diameter / 2, z3, y1 + this.parInsulationThickness));

                curveComplexString = GetOutline(points, new Position(diameter / 2, diff3 - pointForCurveBodyArc1, y1 - pointForCurveBodyArc1));

                m_Insulation.Outputs.Add("InsCurve Body 1", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true));

                spehere2 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true);
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                spehere2.Transform(matrix2);
                m_Insulation.Outputs.Add("InsCurve Body 2", spehere2);

                // Second Points at the bottom.
                y1 = 0.4 * valvebodydiamtertoruleroutput;
                // z4 equals 0.3d by the same formula as z3. The lower webs therefore start at the
                // same distance below the axis as the upper ones start above it.
                double z4 = Math.Sqrt(Math.Pow(valvebodydiamtertoruleroutput / 2, 2) - Math.Pow(y1, 2));

                // The inset here uses ValCenLineToBot instead of diff3. If ValCenLineToBot is less
                // than z4, the second term of the Min is negative.
                pointForCurveBodyArc1 = 0.2 * (Math.Min((y1 - (0.5 * y2)), (valCenLineToBot - z4)));

                points.Clear();
                // The points run from the body surface at -z4 down to -ValCenLineToBot, with the
                // corner between the third and fourth points cut by the inset.
                points.Add(new Position(thinnerWidth / 2, -z4, y2 / 2));
                points.Add(new Position(thinnerWidth / 2, -z4, y1));
                points.Add(new Position(thinnerWidth / 2, -(valCenLineToBot - pointForCurveBodyArc1), y1));
                points.Add(new Position(thinnerWidth / 2, -valCenLineToBot, y1 - pointForCurveBodyArc1));
                points.Add(new Position(thinnerWidth / 2, -valCenLineToBot, y2 / 2));

                curveComplexString = GetOutline(points, new Position(thinnerWidth / 2, -valCenLineToBot + pointForCurveBodyArc1, y1 - pointForCurveBodyArc1));


                m_Physical.Outputs.Add("Curve Body 3", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true));

                Projection3d girthBox3b = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                girthBox3b.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body 4", girthBox3b);

                diameter = Math.Min(thinnerWidth + 2 * this.parInsulationThickness, this.parFacetoFace);

                points.Clear();
                points.Add(new Position(diameter / 2, -z4, y2 / 2));
                points.Add(new Position(diameter / 2, -z4, y1 + this.parInsulationThickness));
                points.Add(new Position(diameter / 2, -(valCenLineToBot - pointForCurveBodyArc1), y1 + this.parInsulationThickness));
                points.Add(new Position(diameter / 2, -valCenLineToBot - parInsulationThickness, y1 - pointForCurveBodyArc1));
                points.Add(new Position(diameter / 2, -valCenLineToBot - parInsulationThickness, y2 / 2));

                curveComplexString = GetOutline(points, new Position(diameter / 2, -valCenLineToBot + pointForCurveBodyArc1, y1 - pointForCurveBodyArc1));

                m_Insulation.Outputs.Add("InsCurve Body 3", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true));

                Projection3d girthBox3b2 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true);
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                girthBox3b2.Transform(matrix2);
                m_Insulation.Outputs.Add("InsCurve Body 4", girthBox3b2);

                // Third set of points at the center.
                y1 = 0.3 * valvebodydiamtertoruleroutput;
                // z5 = 0.5 * d * sqrt(0.91) ≈ 0.477d is where a strip 0.3d wide meets the body
                // circle.
                double z5 = 0.5 * Math.Sqrt(Math.Pow(valvebodydiamtertoruleroutput, 2) - Math.Pow(y1, 2));

                // The chamfer is 20% of the smaller of the lobe's reach beyond the body and half
                // its width.
                double diff4 = 0.2 * Math.Min(valvebodydiameterradius - z5, y1 / 2);
                double diff5 = thinnerWidth;

                points.Clear();
                // This outline lies in the Y-Z plane and extends along negative Z, from the body
                // surface at -z5 out to -parWidth/2. Its two outer corners are chamfered by diff4.
                points.Add(new Position(diff5 / 2, -y1 / 2, -z5));
                points.Add(new Position(diff5 / 2, -y1 / 2, -(valvebodydiameterradius - diff4)));
                points.Add(new Position(diff5 / 2, -(y1 / 2 - diff4), -valvebodydiameterradius));
                points.Add(new Position(diff5 / 2, y1 / 2 - diff4, -valvebodydiameterradius));
                points.Add(new Position(diff5 / 2, y1 / 2, -(valvebodydiameterradius - diff4)));
                points.Add(new Position(diff5 / 2, y1 / 2, -z5));

                // This overload takes no extra position, matching an outline whose corners are
                // straight chamfers.
                curveComplexString = GetOutline(points);

                m_Physical.Outputs.Add("Curve Body 5", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diff5, true));

                // diff5 equals thinnerWidth at this point, so both projections have the same
                // thickness. Mirroring Z places the copy on the positive Z side.
                Projection3d girthBox4b = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                girthBox4b.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body 6", girthBox4b);

                points.Clear();
                // Each outer edge is pushed out by the insulation thickness, and the chamfer
                // points keep their inner coordinate.
                points.Add(new Position(diameter / 2, -y1 / 2 - parInsulationThickness, -z5));
                points.Add(new Position(diameter / 2, -y1 / 2 - parInsulationThickness, -(valvebodydiameterradius - diff4)));
                points.Add(new Position(diameter / 2, -(y1 / 2 - diff4), -valvebodydiameterradius - parInsulationThickness));
                points.Add(new Position(diameter / 2, y1 / 2 - diff4, -valvebodydiameterradius - parInsulationThickness));
                points.Add(new Position(diameter / 2, y1 / 2 + parInsulationThickness, -(valvebodydiameterradius - diff4)));
                points.Add(new Position(diameter / 2, y1 / 2 + parInsulationThickness, -z5));

                curveComplexString = GetOutline(points);

                m_Insulation.Outputs.Add("InsCurve Body 5", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true));

                Projection3d girthBox4b2 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), diameter, true);
                matrix2.SetIdentity();
                matrix2.SetIndexValue(10, -1);
                girthBox4b2.Transform(matrix2);
                m_Insulation.Outputs.Add("InsCurve Body 6", girthBox4b2);

                // Creates Girth Part for the Symbol.
                double ribStartAngle = (Math.PI / 2) - Math.Atan((0.4 * valvebodydiamtertoruleroutput) / z3);
                // Both rib angles are independent of d: the start is pi/2 - atan(0.4/0.3) ≈ 0.6435
                // rad, and the end is 1.1 * atan(0.15/0.477) ≈ 0.335 rad.
                double ribEndAngle = 1.1 * Math.Atan(0.5 * y1 / z5);

                // newAngle ≈ 0.489 rad bisects the two chord ends and sets both the arc direction
                // and the spacing of the rib copies.
                double newAngle = (ribStartAngle + ribEndAngle) / 2;

                // Both chord ends lie on a circle of diameter valvebodydiamtertoruleroutput, at
                // angles ribStartAngle and ribEndAngle from the Z axis in the Y-Z plane; each end is offset
                // 0.05 * parFacetoFace along X.
                position.Set(0.05 * this.parFacetoFace, valvebodydiamtertoruleroutput * Math.Sin(ribStartAngle) / 2, valvebodydiamtertoruleroutput * Math.Cos(ribStartAngle) / 2);
                position2.Set(0.05 * this.parFacetoFace, valvebodydiamtertoruleroutput * Math.Sin(ribEndAngle) / 2, valvebodydiamtertoruleroutput * Math.Cos(ribEndAngle) / 2);

                Position middleCentre = new Position(position.X, (position.Y + position2.Y) / 2, (position.Z + position2.Z) / 2);
                // Radius is half of port 1's flange diameter minus the distance of the chord
                // midpoint from the pipe axis, so it shrinks as the chord moves outward. If the
                // two are equal the radius is zero, and correctionFactor on the next line divides
                // by it.
                double radius = (0.5 * flangeDiameter1) - Math.Sqrt(Math.Pow(middleCentre.Y, 2) + Math.Pow(middleCentre.Z, 2));
                // chordLength is half the chord, not the whole chord.
                double chordLength = position.DistanceToPoint(position2) / 2;

                // As the ratio of the half-chord to the radius, it scales the second arc axis to
                // the half-chord when applied to an axis of length radius.
                double correctionFactor = chordLength / radius;

                Collection<ICurve> curves = new Collection<ICurve>();
                // The rib profile is closed by this straight chord plus the arc built next, both
                // lying in the plane x = 0.05 * FacetoFace.
                curves.Add(Graphics3D.CreateLine(position, position2));

                // The arc is centred on the chord midpoint, with its major axis pointing outward
                // along the bisector angle newAngle.
                EllipticalArc3d startend1 = Graphics3D.CreateEllipticalArc(middleCentre, new Vector(-1, 0, 0), new Vector(0, radius * Math.Sin(newAngle), radius * Math.Cos(newAngle)), correctionFactor, -Math.PI / 2, Math.PI);

                curves.Add(startend1);
                curveComplexString = Graphics3D.CreateComplexString(curves);

                // Changing thinnerWidth here affects only the rib projections below; all earlier
                // webs were already built.
                thinnerWidth = 0.1 * valvebodyfacetoholethickness;

                m_Physical.Outputs.Add("Curve Body", Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true));

                matrix2.SetIdentity();
                // Rotating about X by 2 * newAngle (≈ 0.979 rad) places the second rib.
                matrix2.Rotate((2 * newAngle), new Vector(1, 0, 0));

                Projection3d girthBox5 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                girthBox5.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body_2", girthBox5);

                // The third rotation totals 2 * newAngle + (pi - 2 * newAngle) = pi, putting this
                // rib opposite the first.
                double angle = Math.PI - (2 * newAngle);
                matrix2.SetIdentity();
                matrix2.Rotate((2 * newAngle) + angle, new Vector(1, 0, 0));

                girthBox5 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                girthBox5.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body_3", girthBox5);

                matrix2.SetIdentity();
                // 4 * newAngle + pi - 2 * newAngle = pi + 2 * newAngle, opposite the second rib.
                // The four ribs sit at 0, 2 * newAngle, pi and pi + 2 * newAngle.
                matrix2.Rotate((4 * newAngle) + angle, new Vector(1, 0, 0));

                girthBox5 = Graphics3D.CreateProjection(curveComplexString, new Vector(-1, 0, 0), thinnerWidth, true);
                girthBox5.Transform(matrix2);
                m_Physical.Outputs.Add("Curve Body_4", girthBox5);

          


                // The ports sit on the two body faces and point outward along -X and +X, matching
                // the body cylinder ends.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-halfFaceToFace, 0, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(centerCoordinate, 0, 0), new Vector(1, 0, 0), true, true));

                // The operator sits at the valve centre with Y as its second axis. Its first axis
                // turns in the X-Z plane by parHandwheelAngle, so an angle of zero points it along
                // +X.
                BusinessObject busObject = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(this.parHandwheelAngle), 0, Math.Sin(this.parHandwheelAngle)), new Vector(0, 1, 0));

                // With no operator object, no operator output is added and no properties are
                // copied.
                if (busObject != null)
                {
                    // Each property is written only if the operator supports its interface, so an
                    // operator without one of them skips that value and keeps going.
                    if (busObject.SupportsInterface("IJUAOffsetFrmValCen"))
                        busObject.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if (busObject.SupportsInterface("IJUAValCenLineToBot"))
                        busObject.SetPropertyValue(this.parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if (busObject.SupportsInterface("IJUAPlateDiameter"))
                        busObject.SetPropertyValue(padDiameter, "IJUAPlateDiameter", "PlateDiameter");

                    if (busObject.SupportsInterface("IJUATrenchDepth"))
                        busObject.SetPropertyValue(this.parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                  // Width is copied only when it exceeds 0.0001, so an unset or near-zero width
                  // leaves the operator's own value untouched.
                  if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth,0.0001))
                  {
                    if (busObject.SupportsInterface("IJUAWidth"))
                      busObject.SetPropertyValue(parWidth, "IJUAWidth", "Width");
                  }

                    // The operator is added to m_Physical after its properties are set.
                    m_Physical.Outputs.Add("ValveOperator", busObject);
                }

            }
            catch (Exception e)
            {
                // Any failure, including one raised by the FacetoFace check, is passed back to the
                // caller.
                throw e;
            }
        }
      }
}
