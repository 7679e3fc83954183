/*
 * Builds the 3D graphics for two ball valve variants, PDB2198 and PDB2199, as part of the
 * BallValve symbol. Each method first checks FacetoFace and Width, then reads both ports' sizes
 * into shared instance fields such as pipeDiam, flangeThick and flangeDiam. That port read must
 * come first, because every later size is a multiple of pipeDiam or depends on flange thickness.
 * Each method then adds body solids to m_Physical, places two nozzles at ±FacetoFace/2 along X,
 * tries to attach an operator occurrence, and ends by adding insulation solids to m_Insulation.
 * The pipe runs along X with the valve centre at the origin, and the bottom extends toward -Y.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
    using System;
    using System.Collections.ObjectModel;

    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Draws the PDB2198 shape: a single pipe-diameter cylinder runs between the two flanges,
        /// with a projected profile block, a bottom cylinder and a top box.
        /// </summary>
        private void RunPDB2198(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // The two parameter names are handed to the zero-value check before any geometry
                // is sized from them.
                string[] parameters = new string[] { "FacetoFace", "Width" };
                UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                // These port reads fill the shared fields by ref; the flange insulation at the end
                // uses flangeThick and flangeThick2 from here.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.sptOffset, ref this.depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiam2, ref this.flangeThick2, ref this.flangeDiam2, ref this.sptOffset2, ref this.depth2, true);
                // A zero OffsetFrmValCen falls back to 0.75 * pipeDiam, so pipeDiam 0.1 gives
                // 0.075; this value sets the top of the top box and is also pushed to the
                // operator.
                double offsetFrmValCen = UtilityFunctions.CompareDoubleEqualTo(this.parOffsetFrmValCen, 0.0) ? (0.75 * this.pipeDiam) : this.parOffsetFrmValCen;
                // Keeps the body cylinder clear of both flanges; FacetoFace 0.3 with flanges of
                // 0.02 each gives 0.26, so the cylinder runs from x = -0.13 to 0.13.
                double bodyLength = (this.parFacetoFace - this.flangeThick) - this.flangeThick2;
                Position startPoint = new Position(-bodyLength / 2.0, 0.0, 0.0);
                Position endPoint = new Position(bodyLength / 2.0, 0.0, 0.0);
                this.m_Physical.Outputs.Add("LeftCone", Graphics3D.CreateCylinder(startPoint, endPoint, this.pipeDiam, true));
                // Builds a closed profile in the plane x = -0.4 * Width: a line down at z = +0.5d,
                // an elliptical arc round the bottom, a line up at z = -0.5d, and a closing line
                // across the top.
                Collection<ICurve> geometries = new Collection<ICurve>();
                startPoint.Set(-0.4 * this.parWidth, 0.6 * this.pipeDiam, 0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, -0.4 * this.pipeDiam, 0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                Position arcCenter = new Position(-0.4 * this.parWidth, -0.4 * this.pipeDiam, 0.0);
                Vector majorAxis = new Vector(0.0, 0.0, 0.5 * this.pipeDiam);
                Vector arcNormal = new Vector(1.0, 0.0, 0.0);
                // Because majorAxis.Z is 0.5 * pipeDiam, this ratio is 0.4 for any nonzero pipe
                // size, giving a minor semi-axis of 0.2 * pipeDiam.
                double radiusRatio = (0.2 * this.pipeDiam) / majorAxis.Z;
                // The arc is centred at y = -0.4 * pipeDiam and sweeps from 0 to π, joining the
                // end of the first line to the start of the second.
                geometries.Add(Graphics3D.CreateEllipticalArc(arcCenter, arcNormal, majorAxis, radiusRatio, 0.0, Math.PI));
                startPoint.Set(-0.4 * this.parWidth, -0.4 * this.pipeDiam, -0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, 0.6 * this.pipeDiam, -0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                startPoint.Set(-0.4 * this.parWidth, 0.6 * this.pipeDiam, -0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, 0.6 * this.pipeDiam, 0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                ComplexString3d profile = Graphics3D.CreateComplexString(geometries);
                // Projecting 0.8 * Width along +X from x = -0.4 * Width makes the solid symmetric
                // about the valve centre.
                this.m_Physical.Outputs.Add("Projection", Graphics3D.CreateProjection(profile, new Vector(1.0, 0.0, 0.0), 0.8 * this.parWidth, true));
                startPoint.Set(0.0, -0.6 * this.pipeDiam, 0.0);
                // Here parValCenLineToBot is used as given, with no fallback, unlike RunPDB2199.
                endPoint.Set(0.0, -this.parValCenLineToBot, 0.0);
                this.m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(startPoint, endPoint, 0.4 * this.parWidth, true));
                // The box spans the full Width in X, ±0.5 * pipeDiam in Z, and from 0.6 * pipeDiam
                // up to offsetFrmValCen in Y; with the 0.75 default it is 0.15 * pipeDiam tall.
                startPoint.Set(-this.parWidth / 2.0, 0.6 * this.pipeDiam, -0.5 * this.pipeDiam);
                endPoint.Set(this.parWidth / 2.0, offsetFrmValCen, 0.5 * this.pipeDiam);
                this.m_Physical.Outputs.Add("RightCone", Graphics3D.CreateBox(startPoint, endPoint));
                // Port 1 sits on the left face pointing -X and port 2 on the right face pointing
                // +X, so each nozzle faces away from the body.
                this.m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-this.parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true));
                this.m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parFacetoFace / 2.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true));
                try
                {
                    // The operator sits at the origin with its direction (cos a, 0, sin a) in the
                    // XZ plane; angle 0 points along +X and π/2 along +Z, with +Y as the second
                    // vector.
                    ComponentOcc occ = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0.0, 0.0, 0.0), new Vector(Math.Cos(this.parHandwheelAngle), 0.0, Math.Sin(this.parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));
                    // The offset is written only when the occurrence supports that interface; any
                    // exception in this block leaves the symbol without a ValveOperator output
                    // while the insulation is still built.
                    if (occ.SupportsInterface("IJUAOffsetFrmValCen"))
                    {
                        occ.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    }
                    this.m_Physical.Outputs.Add("ValveOperator", occ);
                }
                catch
                {
                }
                // Reuses the body span, so this insulation stays between the flanges, with
                // diameter pipeDiam + 2t, where t is parInsulationThickness.
                startPoint.Set(-bodyLength / 2.0, 0.0, 0.0);
                endPoint.Set(bodyLength / 2.0, 0.0, 0.0);
                double diameter = this.pipeDiam + (2.0 * this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("BallInsulation", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                // This takes the smaller of 0.4 * Width + t and FacetoFace / 2; for Width 0.2 and
                // FacetoFace 0.3, t = 0.05 gives 0.13, while t = 0.1 caps the value at 0.15.
                double dist = UtilityFunctions.CompareDoubleGreaterThan((0.4 * this.parWidth) + this.parInsulationThickness, this.parFacetoFace / 2.0) ? (this.parFacetoFace / 2.0) : ((0.4 * this.parWidth) + this.parInsulationThickness);
                // The box grows past the profile by t in Y and Z, and runs from y = -0.6 *
                // pipeDiam - t to 0.6 * pipeDiam + t.
                startPoint.Set(-dist, (-0.6 * this.pipeDiam) - this.parInsulationThickness, (-0.5 * this.pipeDiam) - this.parInsulationThickness);
                endPoint.Set(dist, (0.6 * this.pipeDiam) + this.parInsulationThickness, (0.5 * this.pipeDiam) + this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsTopBox1", Graphics3D.CreateBox(startPoint, endPoint));
                startPoint.Set(0.0, -0.6 * this.pipeDiam, 0.0);
                // Only the lower end is extended by t; the upper end stays at -0.6 * pipeDiam,
                // inside the box above.
                endPoint.Set(0.0, (-this.parValCenLineToBot - this.parInsulationThickness), 0.0);
                diameter = (0.4 * this.parWidth) + (2.0 * this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBottomCylinder", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                // The cap applies before the second t is added, so the result can pass FacetoFace
                // / 2 by t; Width 0.2, t 0.05 and FacetoFace 0.3 give min(0.15, 0.15) + 0.05 =
                // 0.2.
                double topBoxHalfLength = Math.Min((0.5 * this.parWidth) + this.parInsulationThickness, this.parFacetoFace / 2.0) + this.parInsulationThickness;
                startPoint.Set(-topBoxHalfLength, (0.6 * this.pipeDiam) - this.parInsulationThickness, (-0.5 * this.pipeDiam) - this.parInsulationThickness);
                // Unlike RunPDB2199, the top gets t above offsetFrmValCen.
                endPoint.Set(topBoxHalfLength, offsetFrmValCen + this.parInsulationThickness, (0.5 * this.pipeDiam) + this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsTopBox", Graphics3D.CreateBox(startPoint, endPoint));
                // A zero flange thickness adds no port insulation; otherwise a cylinder of length
                // flangeThick + t runs inward from the left face, sized from the larger of flange
                // and pipe diameter.
                if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0.0))
                {
                    startPoint.Set(-this.parFacetoFace / 2.0, 0.0, 0.0);
                    endPoint.Set((-this.parFacetoFace / 2.0) + this.flangeThick + this.parInsulationThickness, 0.0, 0.0);
                    diameter = Math.Max(this.flangeDiam, this.pipeDiam) + (2.0 * this.parInsulationThickness);
                    this.m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                }
                // Mirrors port 1 from the right face, running toward -X by flangeThick2 + t and
                // using the port 2 sizes.
                if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick2, 0.0))
                {
                    startPoint.Set(this.parFacetoFace / 2.0, 0.0, 0.0);
                    endPoint.Set(((this.parFacetoFace / 2.0) - this.flangeThick2) - this.parInsulationThickness, 0.0, 0.0);
                    diameter = Math.Max(this.flangeDiam2, this.pipeDiam2) + (2.0 * this.parInsulationThickness);
                    this.m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Draws the PDB2199 shape: short pipe stubs at each end are joined by ruled surfaces to a
        /// raised circle at the centre, with a rounder profile, a wider top box and defaults for
        /// both vertical offsets.
        /// </summary>
        private void RunPDB2199(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                string[] parameters = new string[] { "FacetoFace", "Width" };
                UtilityFunctions.CheckParameterForZeroValues(this, parameters);
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.sptOffset, ref this.depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiam2, ref this.flangeThick2, ref this.flangeDiam2, ref this.sptOffset2, ref this.depth2, true);
                double offsetFrmValCen = UtilityFunctions.CompareDoubleEqualTo(this.parOffsetFrmValCen, 0.0) ? (0.75 * this.pipeDiam) : this.parOffsetFrmValCen;
                // A zero ValCenLineToBot falls back to 0.85 * pipeDiam, so pipeDiam 0.1 puts the
                // bottom at y = -0.085.
                double valCenLineToBot = UtilityFunctions.CompareDoubleEqualTo(this.parValCenLineToBot, 0.0) ? (0.85 * this.pipeDiam) : this.parValCenLineToBot;
                // Each end stub covers the outer tenth of FacetoFace; FacetoFace 0.3 gives x from
                // -0.15 to -0.12 here and from 0.15 to 0.12 for the next output.
                Position startPoint = new Position(-this.parFacetoFace / 2.0, 0.0, 0.0);
                Position endPoint = new Position(-0.4 * this.parFacetoFace, 0.0, 0.0);
                this.m_Physical.Outputs.Add("LeftCone", Graphics3D.CreateCylinder(startPoint, endPoint, this.pipeDiam, true));
                startPoint.Set(this.parFacetoFace / 2.0, 0.0, 0.0);
                endPoint.Set(0.4 * this.parFacetoFace, 0.0, 0.0);
                this.m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(startPoint, endPoint, this.pipeDiam, true));
                for (int side = 1; side <= 2; side++)
                {
                    // Math.Pow(-1, side) gives -1 for side 1 and +1 for side 2, so the end circles
                    // sit at -0.4F and +0.4F, matching the inner ends of the stubs.
                    Circle3d endCircle = Graphics3D.CreateCircle(new Position(Math.Pow(-1.0, side) * 0.4 * this.parFacetoFace, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), 0.5 * this.pipeDiam);
                    // Both ruled surfaces end on the same circle at x = 0, lifted 0.15 * pipeDiam
                    // and with radius 0.35 * pipeDiam, so the two halves meet at the centre.
                    Circle3d raisedCircle = Graphics3D.CreateCircle(new Position(0.0, 0.15 * this.pipeDiam, 0.0), new Vector(1.0, 0.0, 0.0), 0.35 * this.pipeDiam);
                    this.m_Physical.Outputs.Add("RuledSurface_" + side.ToString(), Graphics3D.CreateRuledSurface(endCircle, raisedCircle, true));
                }
                Collection<ICurve> geometries = new Collection<ICurve>();
                // This profile runs from y = 0.5 * pipeDiam down to -0.3 * pipeDiam, both shorter
                // than in RunPDB2198.
                startPoint.Set(-0.4 * this.parWidth, 0.5 * this.pipeDiam, 0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, -0.3 * this.pipeDiam, 0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                Position arcCenter = new Position(-0.4 * this.parWidth, -0.3 * this.pipeDiam, 0.0);
                Vector directionVector = new Vector(1.0, 0.0, 0.0);
                startPoint.Set(-0.4 * this.parWidth, -0.3 * this.pipeDiam, 0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, -0.3 * this.pipeDiam, -0.5 * this.pipeDiam);
                // A circular arc centred at y = -0.3 * pipeDiam from z = +0.5d to z = -0.5d forms
                // a half circle of radius 0.5 * pipeDiam, joining the two side lines.
                geometries.Add(Graphics3D.CreateArc(arcCenter, directionVector, startPoint, endPoint));
                startPoint.Set(-0.4 * this.parWidth, -0.3 * this.pipeDiam, -0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, 0.5 * this.pipeDiam, -0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                startPoint.Set(-0.4 * this.parWidth, 0.5 * this.pipeDiam, -0.5 * this.pipeDiam);
                endPoint.Set(-0.4 * this.parWidth, 0.5 * this.pipeDiam, 0.5 * this.pipeDiam);
                geometries.Add(Graphics3D.CreateLine(startPoint, endPoint));
                ComplexString3d profile = Graphics3D.CreateComplexString(geometries);
                this.m_Physical.Outputs.Add("Projection", Graphics3D.CreateProjection(profile, new Vector(1.0, 0.0, 0.0), 0.8 * this.parWidth, true));
                startPoint.Set(0.0, -0.6 * this.pipeDiam, 0.0);
                // Uses the defaulted valCenLineToBot rather than the raw parameter.
                endPoint.Set(0.0, -valCenLineToBot, 0.0);
                this.m_Physical.Outputs.Add("BottomCylinder", Graphics3D.CreateCylinder(startPoint, endPoint, 0.4 * this.parWidth, true));
                // The top box is wider in Z than in RunPDB2198, ±0.65 * pipeDiam, and starts
                // lower, at 0.5 * pipeDiam.
                startPoint.Set(-this.parWidth / 2.0, 0.5 * this.pipeDiam, -0.65 * this.pipeDiam);
                endPoint.Set(this.parWidth / 2.0, offsetFrmValCen, 0.65 * this.pipeDiam);
                this.m_Physical.Outputs.Add("RightCone", Graphics3D.CreateBox(startPoint, endPoint));
                this.m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-this.parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true));
                this.m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parFacetoFace / 2.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true));
                try
                {
                    ComponentOcc occ = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0.0, 0.0, 0.0), new Vector(Math.Cos(this.parHandwheelAngle), 0.0, Math.Sin(this.parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));
                    if (occ.SupportsInterface("IJUAOffsetFrmValCen"))
                    {
                        occ.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    }
                    this.m_Physical.Outputs.Add("ValveOperator", occ);
                }
                catch
                {
                }
                startPoint.Set(-this.parFacetoFace / 2.0, 0.0, 0.0);
                endPoint.Set(-0.4 * this.parFacetoFace, 0.0, 0.0);
                // The same diameter, pipeDiam + 2t, serves both end-stub insulation cylinders.
                double diameter = this.pipeDiam + (2.0 * this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("BallInsulation", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                startPoint.Set(this.parFacetoFace / 2.0, 0.0, 0.0);
                endPoint.Set(0.4 * this.parFacetoFace, 0.0, 0.0);
                this.m_Insulation.Outputs.Add("InsCylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                for (int side = 1; side <= 2; side++)
                {
                    // Both circle radii grow by t, so the insulation surface stays a uniform
                    // thickness t outside the body surface.
                    Circle3d endCircle = Graphics3D.CreateCircle(new Position(Math.Pow(-1.0, side) * 0.4 * this.parFacetoFace, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), (0.5 * this.pipeDiam) + this.parInsulationThickness);
                    Circle3d raisedCircle = Graphics3D.CreateCircle(new Position(0.0, 0.15 * this.pipeDiam, 0.0), new Vector(1.0, 0.0, 0.0), (0.35 * this.pipeDiam) + this.parInsulationThickness);
                    this.m_Insulation.Outputs.Add("RuledSurface_" + side.ToString(), Graphics3D.CreateRuledSurface(endCircle, raisedCircle, true));
                }
                // Same capped half-length as in RunPDB2198: the smaller of 0.4 * Width + t and
                // FacetoFace / 2.
                double dist = UtilityFunctions.CompareDoubleGreaterThan((0.4 * this.parWidth) + this.parInsulationThickness, this.parFacetoFace / 2.0) ? (this.parFacetoFace / 2.0) : ((0.4 * this.parWidth) + this.parInsulationThickness);
                // Only Z gets t here; Y runs from -0.8 * pipeDiam to 0.5 * pipeDiam with no
                // insulation added.
                startPoint.Set(-dist, -0.8 * this.pipeDiam, (-0.5 * this.pipeDiam) - this.parInsulationThickness);
                endPoint.Set(dist, 0.5 * this.pipeDiam, (0.5 * this.pipeDiam) + this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox", Graphics3D.CreateBox(startPoint, endPoint));
                startPoint.Set(0.0, -0.6 * this.pipeDiam, 0.0);
                // As in RunPDB2198, only the lower end grows by t, to -valCenLineToBot - t.
                endPoint.Set(0.0, (-valCenLineToBot - this.parInsulationThickness), 0.0);
                diameter = (0.4 * this.parWidth) + (2.0 * this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBottomCylinder", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                // Half-length is min(0.5 * Width + t, FacetoFace / 2) + t, which can pass the face
                // by t.
                double topBoxHalfLength = Math.Min((0.5 * this.parWidth) + this.parInsulationThickness, this.parFacetoFace / 2.0) + this.parInsulationThickness;
                // The bottom starts t below the physical box bottom, at 0.5 * pipeDiam - t, and Z
                // spans ±(0.65 * pipeDiam + t).
                startPoint.Set(-topBoxHalfLength, (0.5 * this.pipeDiam) - this.parInsulationThickness, (-0.65 * this.pipeDiam) - this.parInsulationThickness);
                // The top stays at the bare box top, offsetFrmValCen, with no insulation added above it.
                endPoint.Set(topBoxHalfLength, offsetFrmValCen, (0.65 * this.pipeDiam) + this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsTopBox", Graphics3D.CreateBox(startPoint, endPoint));
                // Port insulation is built only for a nonzero flange thickness, running inward by
                // flangeThick + t from the left face.
                if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0.0))
                {
                    startPoint.Set(-this.parFacetoFace / 2.0, 0.0, 0.0);
                    endPoint.Set((-this.parFacetoFace / 2.0) + this.flangeThick + this.parInsulationThickness, 0.0, 0.0);
                    diameter = Math.Max(this.flangeDiam, this.pipeDiam) + (2.0 * this.parInsulationThickness);
                    this.m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                }
                // Mirrors the left port from the right face, using the port 2 thickness and
                // diameters.
                if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick2, 0.0))
                {
                    startPoint.Set(this.parFacetoFace / 2.0, 0.0, 0.0);
                    endPoint.Set(((this.parFacetoFace / 2.0) - this.flangeThick2) - this.parInsulationThickness, 0.0, 0.0);
                    diameter = Math.Max(this.flangeDiam2, this.pipeDiam2) + (2.0 * this.parInsulationThickness);
                    this.m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(startPoint, endPoint, diameter, true));
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
