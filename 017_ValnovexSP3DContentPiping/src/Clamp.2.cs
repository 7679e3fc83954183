/*
 * Builds the solid outputs of a split-ring clamp from parClampDiameter (D) and
 * parInsulationThickness, in two variants, RunPDB431 and RunPDB432, that do not call each other.
 * Each variant derives every dimension as a fixed fraction of D. It then adds to m_Physical a
 * revolved ring body with a slot on its −Y side, two flat lugs beside that slot, one or two hinge
 * cylinders, a stem through both lugs and a T-shaped handle above the upper lug. Two insulation
 * solids go to m_Insulation. X is the ring axis throughout. Within a method the point list and the
 * two Position objects are reused, so each shape's points are cleared or reset before the next
 * shape is built.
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
        // Old macro PDB431
        private void RunPDB431(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            // Variant with a single hinge on +Y opposite the slot and a handle outline made only
            // of straight lines; the worked numbers below assume D = 0.2 and an insulation
            // thickness of 0.05.
            try
            {
                Clamp thisPart = this;
                // Only ClampDiameter is checked. stemThicknessd never drops under 0.004, so once
                // 0.45·D falls below 0.002 (D under about 0.0045) the square root in l_ld gets a
                // negative argument and returns NaN.
                UtilityFunctions.CheckParameterForZeroValues(thisPart as CustomSymbolDefinition, new string[] { "ClampDiameter" });
                // clampDiameterd (cd) is the base unit for the hinge, lug overhang, stem and
                // handle sizes; D = 0.2 gives cd = 0.017, and clampHingeRd takes the same value.
                Double clampDiameterd = 0.085 * parClampDiameter;
                Double clampHingeRd = clampDiameterd;
                // Ring width along X is 4.02·cd: a 2.02·cd middle band plus one clampHingeRd end
                // strip on each side; D = 0.2 gives 0.06834.
                Double clampHingeLd = (clampDiameterd * 2.02) + (clampHingeRd) + (clampHingeRd);
                // Used as a radius, 0.45·D (0.09 for D = 0.2): the inner radius of the end strips
                // and the plane where the lugs start.
                Double stemDiameterd = (0.9 * parClampDiameter) / 2;
                // IPofClampd is the outer radius of the ring, 0.605·D here (0.121 for D = 0.2).
                Double IPofClampd = (1.1 * 1.1 * parClampDiameter) / 2;
                // tightnessWidthd, the lug thickness in Z, is 1.1 times the 0.1·D difference
                // between the 0.55·D and 0.45·D radii, so 0.11·D (0.022).
                Double tightnessWidthd = 1.1 * ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2;
                Double stemThicknessd = (parClampDiameter * 0.01) * 2;
                // stemThicknessd is the slot width, 0.02·D but never under 0.004; D = 0.2 lands
                // exactly on 0.004.
                if (stemThicknessd < 0.004) 
                    stemThicknessd = 0.004;
                // tan(l_angled) = (t/2)/sqrt(r² − (t/2)²) means r·sin(l_angled) = t/2, so a point
                // at radius r on the ray at l_angled lies exactly at z = t/2; for D = 0.2, l_ld ≈
                // 0.08998 and l_angled ≈ 0.0222 rad.
                Double l_ld = (Math.Sqrt((stemDiameterd * stemDiameterd) - ((stemThicknessd * 0.5) * (stemThicknessd * 0.5))));
                Double l_angled = Math.Atan((stemThicknessd * 0.5) / l_ld);
                Double l_doubleangled = l_angled * 2;
                // StemLengthd covers both lugs, the slot between them and 4·cd more: 0.068 + 0.044
                // + 0.004 = 0.116 for D = 0.2.
                Double StemLengthd = (clampDiameterd * 4) + (tightnessWidthd * 2) + stemThicknessd;
                // Outward reach of the lugs along −Y from radius stemDiameterd: the radial
                // distance to the outer face scaled by cos(l_angled), plus a 4·cd overhang; D =
                // 0.2 gives about 0.031 + 0.068 = 0.099.
                Double StemDistanced = (Math.Cos(l_angled) * (IPofClampd - stemDiameterd)) + (clampDiameterd * 4);
                // A full turn minus 2·l_angled (about 6.2387 rad for D = 0.2) leaves an unswept
                // wedge whose chord at radius stemDiameterd equals stemThicknessd.
                Double sweepAnglePDd2 = (2.0 * Math.PI) - l_doubleangled;

                #region ClampBody
                // The body profile is a closed nine-point polygon on the ray at angle l_angled
                // from −Y; each Y,Z pair is a radius times −cos and sin of that angle, so the
                // outline lies in one half-plane through the X axis.
                Collection<Position> collPoints = new Collection<Position>();

                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(-clampHingeLd / 2, -(IPofClampd) * Math.Cos(l_angled), (IPofClampd) * Math.Sin(l_angled)));
                collPoints.Add(new Position(clampHingeLd / 2, -(IPofClampd) * Math.Cos(l_angled), (IPofClampd) * Math.Sin(l_angled)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2 - clampHingeRd, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                // These four points pull the inner face out to radius D/2 across the middle
                // 2.02·cd, so only the two end strips, each clampHingeRd wide, reach in to
                // stemDiameterd; the ninth point repeats the first to close the outline.
                collPoints.Add(new Position(clampHingeLd / 2 - clampHingeRd, -(parClampDiameter / 2) * Math.Cos(l_angled), ((parClampDiameter / 2) * Math.Sin(l_angled))));
                collPoints.Add(new Position(-clampHingeLd / 2 + clampHingeRd, -(parClampDiameter / 2) * Math.Cos(l_angled), ((parClampDiameter / 2) * Math.Sin(l_angled))));
                collPoints.Add(new Position(-clampHingeLd / 2 + clampHingeRd, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));

                LineString3d lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                // Revolved about an X-direction axis through the origin by sweepAnglePDd2; the
                // profile's edge sits at z = t/2, the same plane where the upper lug below begins.
                Revolution3d clampBodyRevolution = Graphics3D.CreateRevolution(lineStringClampBody, new Vector(-1, 0, 0), new Position(0, 0, 0), sweepAnglePDd2, true);
                m_Physical.Outputs.Add("ClampBody", clampBodyRevolution);

                #endregion //ClampBody
                #region UpperSUP

                collPoints.Clear();

                // Upper lug: a rectangle in the plane y = −stemDiameterd·cos(l_angled), the full
                // ring width in X and tightnessWidthd thick in Z from z = t/2 upward; the fifth
                // point closes it.
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2) + (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2) + (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));

                lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                // Extruded along −Y by StemDistanced, so for D = 0.2 the lug spans y ≈ −0.090 to
                // −0.189, well past the outer face at about −0.121.
                Projection3d projectionUpperSup = Graphics3D.CreateProjection(lineStringClampBody, new Vector(0, -1, 0), StemDistanced, true);
                m_Physical.Outputs.Add("UpperSup", projectionUpperSup);

                #endregion //UpperSUP
                #region LowerSUP

                collPoints.Clear();

                // Lower lug mirrors the upper one in Z, from z = −t/2 down by tightnessWidthd, so
                // the two lugs keep a gap of stemThicknessd between them.
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2) - (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2) - (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));

                lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                Projection3d projectionLowerSup = Graphics3D.CreateProjection(lineStringClampBody, new Vector(0, -1, 0), StemDistanced, true);
                m_Physical.Outputs.Add("LowSup", projectionLowerSup);

                #endregion //LowerSUP

                #region Hinge_1
				
				// The single hinge is an X-axis cylinder the width of the ring, centred at y =
				// IPofClampd, z = 0, on the side opposite the slot.
				Position startPosition = new Position(-clampHingeLd / 2, IPofClampd, 0);
				Position endPosition = new Position(clampHingeLd / 2, IPofClampd, 0);
				
				Projection3d cylHinge1 = Graphics3D.CreateCylinder(startPosition, endPosition, clampHingeRd*2, true);
				m_Physical.Outputs.Add("Hinge_1", cylHinge1);
				
				#endregion //Hinge_1

                #region Stem

                // Stem base: x = 0, z = −t/2 − tightnessWidthd, the bottom face of the lower lug,
                // because stemDiameterd·sin(l_angled) = t/2; for D = 0.2, y ≈ −0.121 − (0.099 −
                // 0.022)/2 ≈ −0.1595, between the outer face and the lug tip.
                startPosition.Set(0, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5), -Math.Sin(l_angled) * stemDiameterd - tightnessWidthd);
                // Adding StemLengthd in Z puts the stem top at t/2 + tightnessWidthd + 4·cd, which
                // is 4·cd above the upper lug.
                endPosition.Set(startPosition.X, startPosition.Y, startPosition.Z + StemLengthd);

                Projection3d stemCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, clampHingeRd * 1.5, true);
                m_Physical.Outputs.Add("Stem", stemCylinder);

                #endregion //Stem

                #region Handle

                // The handle outline lies in the plane x = −clampHingeRd; every point is offset
                // from a base at the stem's y and at z = t/2 + tightnessWidthd, the top of the
                // upper lug, since −t/2 + tightnessWidthd + t reduces to that.
                Collection<ICurve> collCurves = new Collection<ICurve>();
                Line3d line3d = null;

                // In units of clampHingeRd the (y, z) offsets run (+1.5, −0.1), (+1.5, 3.6), (+3,
                // 5), (+3, 7.5), (−3, 7.5), (−3, 5), (−1.5, 3.6), (−1.5, −0.1) and back: a 3-wide
                // neck starting 0.1 below the lug top, flaring to a 6-wide head 7.5 up.
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)));
                collCurves.Add(line3d);
                // The eight lines are added in order, each starting where the previous one ended,
                // so together they form one closed chain.
                ComplexString3d handleStringCurve = Graphics3D.CreateComplexString(collCurves);

                // Extruding 2·clampHingeRd along +X from x = −clampHingeRd centres the handle on
                // the stem at x = 0; the stem top, 4·cd above the lug, ends inside the neck, which
                // spans −0.1 to 3.6 units.
                Projection3d handleProjection = Graphics3D.CreateProjection(handleStringCurve, new Vector(1, 0, 0), (clampHingeRd * 2), true);
                m_Physical.Outputs.Add("Handle", handleProjection);

                #endregion //Handle

                #region ClampBodyInsulation

                // 2·max(cd, 0.06·D) + 2.1·IPofClampd + 2·insulation; for positive D, cd = 0.085·D
                // exceeds 0.06·D, so Max returns cd, and D = 0.2 with insulation 0.05 gives 0.034
                // + 0.2541 + 0.1 = 0.3881.
                Double clampBodyInsulThicknessd = 2 * (Math.Max(clampDiameterd, 0.06 * parClampDiameter)) + (2.1 * IPofClampd) + (2 * parInsulationThickness);

                // Above the 0.000001 tolerance the cylinder spans the ring width plus the
                // insulation thickness at each end along X.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    startPosition.Set(-clampHingeLd / 2 - parInsulationThickness, 0, 0);
                    endPosition.Set(clampHingeLd / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // With no insulation the output is still added, shrunk to a cylinder 0.002
                    // long at the origin with size 0.001.
                    startPosition.Set(-0.001, 0, 0);
                    endPosition.Set(0.001, 0, 0);
                    clampBodyInsulThicknessd = 0.001;
                }

                Projection3d projectionClampBodyInsulation = Graphics3D.CreateCylinder(startPosition, endPosition, clampBodyInsulThicknessd, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", projectionClampBodyInsulation);

                #endregion //ClampBodyInsulation
                #region SupportInsulation

                // Box corners: X covers the ring width plus insulation; Y runs from −0.3·D to
                // −(D/2 + 4·cd + insulation + 0.1·D), where ((1.1·D) − (0.9·D))/2 is 0.1·D; Z uses
                // a fixed π/9 angle on the outer radius, with insulation added below and above.
                startPosition.Set(-clampHingeLd / 2 - parInsulationThickness, -0.3 * parClampDiameter, -(IPofClampd) * Math.Sin(Math.PI / 9) - parInsulationThickness);
                // The top Z adds lug thickness, slot width, 7.5·clampHingeRd and insulation; for D
                // = 0.2 and insulation 0.05 the corners are about (−0.0842, −0.06, −0.0914) and
                // (0.0842, −0.238, 0.1621).
                endPosition.Set(clampHingeLd / 2 + parInsulationThickness, -((parClampDiameter / 2) + (clampDiameterd * 4 + parInsulationThickness + ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2)), -Math.Sin(Math.PI / 9) * (IPofClampd) + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd) + parInsulationThickness);

                // The box is computed first, then replaced by a 0.002 cube centred on the origin
                // when insulation is at most 0.000001, so this output is added in every case.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPosition.Set(-0.001, -0.001, -0.001);
                    endPosition.Set(0.001, 0.001, 0.001);
                }
                Projection3d ClampSupInsulation = Graphics3D.CreateBox(startPosition, endPosition);
                m_Insulation.Outputs.Add("ClampSupportInsulation", ClampSupInsulation);

                #endregion //ClampSupportInsulation
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Old macro PDB432
        private void RunPDB432(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection)
        {
            // Same construction as RunPDB431 with smaller proportions (cd = 0.075·D, outer radius
            // 0.55·D, lug thickness 0.1·D), two hinges at ±45° instead of one, and a handle whose
            // flares are arcs.
            try
            {
                Clamp thisPart = this;
                UtilityFunctions.CheckParameterForZeroValues(thisPart as CustomSymbolDefinition, new string[] { "ClampDiameter" });
                // D = 0.2 gives cd = 0.015 and a ring width of 4.02·cd = 0.0603.
                Double clampDiameterd = 0.075 * parClampDiameter;
                Double clampHingeRd = clampDiameterd;
                Double clampHingeLd = (clampDiameterd * 2.02) + (clampHingeRd) + (clampHingeRd);
                Double stemDiameterd = (0.9 * parClampDiameter) / 2;
                // At 0.55·D the band between radius D/2 and the outer face is only 0.05·D thick
                // (0.01 for D = 0.2), against 0.105·D in RunPDB431.
                Double IPofClampd = (1.1 * parClampDiameter) / 2;
                // Lug thickness is exactly the 0.1·D difference between the 0.55·D and 0.45·D
                // radii (0.02 for D = 0.2).
                Double tightnessWidthd = 1 * ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2;
                Double stemThicknessd = (parClampDiameter * 0.01) * 2;
                if (stemThicknessd < 0.004) 
                    stemThicknessd = 0.004;
                Double l_ld = (Math.Sqrt((stemDiameterd * stemDiameterd) - ((stemThicknessd * 0.5) * (stemThicknessd * 0.5))));
                Double l_angled = Math.Atan((stemThicknessd * 0.5) / l_ld);
                Double l_doubleangled = l_angled * 2;
                Double StemLengthd = (clampDiameterd * 4) + (tightnessWidthd * 2) + stemThicknessd;
                // With IPofClampd − stemDiameterd = 0.1·D, D = 0.2 gives StemDistanced ≈ 0.02 +
                // 0.06 = 0.08.
                Double StemDistanced = (Math.Cos(l_angled) * (IPofClampd - stemDiameterd)) + (clampDiameterd * 4);
                Double sweepAnglePDd2 = (2.0 * Math.PI) - l_doubleangled;

                #region ClampBody
                Collection<Position> collPoints = new Collection<Position>();

                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(-clampHingeLd / 2, -(IPofClampd) * Math.Cos(l_angled), (IPofClampd) * Math.Sin(l_angled)));
                collPoints.Add(new Position(clampHingeLd / 2, -(IPofClampd) * Math.Cos(l_angled), (IPofClampd) * Math.Sin(l_angled)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2 - clampHingeRd, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2 - clampHingeRd, -(parClampDiameter / 2) * Math.Cos(l_angled), ((parClampDiameter / 2) * Math.Sin(l_angled))));
                collPoints.Add(new Position(-clampHingeLd / 2 + clampHingeRd, -(parClampDiameter / 2) * Math.Cos(l_angled), ((parClampDiameter / 2) * Math.Sin(l_angled))));
                collPoints.Add(new Position(-clampHingeLd / 2 + clampHingeRd, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));

                LineString3d lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                Revolution3d clampBodyRevolution = Graphics3D.CreateRevolution(lineStringClampBody, new Vector(-1, 0, 0), new Position(0, 0, 0), sweepAnglePDd2, true);
                m_Physical.Outputs.Add("ClampBody", clampBodyRevolution);

                #endregion //ClampBody
                #region UpperSUP

                collPoints.Clear();

                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2) + (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2) + (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), (stemThicknessd / 2)));

                lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                Projection3d projectionUpperSup = Graphics3D.CreateProjection(lineStringClampBody, new Vector(0, -1, 0), StemDistanced, true);
                m_Physical.Outputs.Add("UpperSup", projectionUpperSup);

                #endregion //UpperSUP
                #region LowerSUP

                collPoints.Clear();

                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));
                collPoints.Add(new Position(clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2) - (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2) - (tightnessWidthd)));
                collPoints.Add(new Position(-clampHingeLd / 2, -stemDiameterd * Math.Cos(l_angled), -(stemThicknessd / 2)));

                lineStringClampBody = Graphics3D.CreateLineString(collPoints);
                Projection3d projectionLowerSup = Graphics3D.CreateProjection(lineStringClampBody, new Vector(0, -1, 0), StemDistanced, true);
                m_Physical.Outputs.Add("LowSup", projectionLowerSup);

                #endregion //LowerSUP

                #region Hinge_1
				
				// Two hinges on the outer radius at +45° and −45° from +Y; each centre is
				// IPofClampd·(cos 45°, ±sin 45°), about (0.0778, ±0.0778) for D = 0.2.
				Position startPosition = new Position(-clampHingeLd / 2, (IPofClampd) * Math.Cos(Math.PI / 4), (IPofClampd) * Math.Sin(Math.PI / 4));
				Position endPosition = new Position(clampHingeLd / 2, (IPofClampd) * Math.Cos(Math.PI / 4), (IPofClampd) * Math.Sin(Math.PI / 4));
				
				Projection3d cylHinge1 = Graphics3D.CreateCylinder(startPosition, endPosition, clampHingeRd*2, true);
				m_Physical.Outputs.Add("Hinge_1", cylHinge1);
				
				#endregion //Hinge_1
				
				#region Hinge_2
				
				// Mirror of Hinge_1 in Z.
				startPosition.Set(-clampHingeLd / 2, (IPofClampd) * Math.Cos(Math.PI / 4), -(IPofClampd) * Math.Sin(Math.PI / 4));
				endPosition.Set(clampHingeLd / 2, (IPofClampd) * Math.Cos(Math.PI / 4), -(IPofClampd) * Math.Sin(Math.PI / 4));
				
				Projection3d cylHinge2 = Graphics3D.CreateCylinder(startPosition, endPosition, clampHingeRd*2, true);
				m_Physical.Outputs.Add("Hinge_2", cylHinge2);
				#endregion //Hinge_2

                #region Stem

                // For D = 0.2 the base is at y ≈ −0.10997 − (0.08 − 0.02)/2 ≈ −0.140 and z =
                // −0.002 − 0.02 = −0.022.
                startPosition.Set(0, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5), -Math.Sin(l_angled) * stemDiameterd - tightnessWidthd);
                endPosition.Set(startPosition.X, startPosition.Y, startPosition.Z + StemLengthd);

                Projection3d stemCylinder = Graphics3D.CreateCylinder(startPosition, endPosition, clampHingeRd * 1.5, true);
                m_Physical.Outputs.Add("Stem", stemCylinder);

                #endregion //Stem

                #region Handle

                Collection<ICurve> collCurves = new Collection<ICurve>();
                Line3d line3d = null;

                // Same offsets as the handle in RunPDB431, except the flares between (±1.5, 3.6)
                // and (±3, 5) are three-point arcs through (±2, 4.5), still eight curves in the
                // chain.
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)));
                collCurves.Add(line3d);

                // Start, intermediate point and end of the +Y flare; its end is the start of the
                // next line.
                Arc3d arc3d = Graphics3D.CreateArc(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (2 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (4.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)));
                collCurves.Add(arc3d);

                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)));
                collCurves.Add(line3d);

                // The −Y flare runs from (−3, 5) through (−2, 4.5) to (−1.5, 3.6), in the
                // direction the chain is travelling.
                arc3d = Graphics3D.CreateArc(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (3 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (2 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (4.5 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)));
                collCurves.Add(arc3d);

                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd + (3.6 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)));
                collCurves.Add(line3d);
                line3d = Graphics3D.CreateLine(new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) - (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)),
                    new Position(-clampHingeRd, -(IPofClampd) * Math.Cos(l_angled) - ((StemDistanced - tightnessWidthd) * 0.5) + (1.5 * clampHingeRd), -Math.Sin(l_angled) * stemDiameterd + tightnessWidthd + stemThicknessd - (0.1 * clampHingeRd)));
                collCurves.Add(line3d);
                ComplexString3d handleStringCurve = Graphics3D.CreateComplexString(collCurves);

                Projection3d handleProjection = Graphics3D.CreateProjection(handleStringCurve, new Vector(1, 0, 0), (clampHingeRd * 2), true);
                m_Physical.Outputs.Add("Handle", handleProjection);

                #endregion //Handle

                #region ClampBodyInsulation

                // cd = 0.075·D is still above 0.06·D, so Max again returns cd; D = 0.2 with
                // insulation 0.05 gives 0.03 + 0.231 + 0.1 = 0.361.
                Double clampBodyInsulThicknessd = 2 * (Math.Max(clampDiameterd, 0.06 * parClampDiameter)) + (2.1 * IPofClampd) + (2 * parInsulationThickness);

                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    startPosition.Set(-clampHingeLd / 2 - parInsulationThickness, 0, 0);
                    endPosition.Set(clampHingeLd / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    startPosition.Set(-0.001, 0, 0);
                    endPosition.Set(0.001, 0, 0);
                    clampBodyInsulThicknessd = 0.001;
                }

                Projection3d projectionClampBodyInsulation = Graphics3D.CreateCylinder(startPosition, endPosition, clampBodyInsulThicknessd, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", projectionClampBodyInsulation);

                #endregion //ClampBodyInsulation
                #region SupportInsulation

                // Same box rule as in RunPDB431; with D = 0.2 and insulation 0.05 the corners come
                // to about (−0.0802, −0.06, −0.0876) and (0.0802, −0.23, 0.1489).
                startPosition.Set(-clampHingeLd / 2 - parInsulationThickness, -0.3 * parClampDiameter, -(IPofClampd) * Math.Sin(Math.PI / 9) - parInsulationThickness);
                endPosition.Set(clampHingeLd / 2 + parInsulationThickness, -((parClampDiameter / 2) + (clampDiameterd * 4 + parInsulationThickness + ((1.1 * parClampDiameter) - (0.9 * parClampDiameter)) / 2)), -Math.Sin(Math.PI / 9) * (IPofClampd) + tightnessWidthd + stemThicknessd + (7.5 * clampHingeRd) + parInsulationThickness);

                // Same 0.000001 tolerance as the body insulation; at or below it a 0.002 cube at
                // the origin replaces the box.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    startPosition.Set(-0.001, -0.001, -0.001);
                    endPosition.Set(0.001, 0.001, 0.001);
                }
                Projection3d ClampSupInsulation = Graphics3D.CreateBox(startPosition, endPosition);
                m_Insulation.Outputs.Add("ClampSupportInsulation", ClampSupInsulation);

                #endregion //ClampSupportInsulation
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
