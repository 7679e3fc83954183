namespace Valnovex.SP3D.CommonSymbolFunctions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Valnovex.SP3D.Common.Exceptions;
    using Valnovex.SP3D.Common.Middle;
    using SMT = Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Common.Middle.Services.Hidden;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Structure.Middle.Services;
    using ValnovexGeom3D;

    /// <summary>
    /// This will provide basic Symbol Geometry features.
    /// </summary>
    public static class Graphics3D
    {
        /// <summary>
        /// Create a line
        /// </summary>
        /// <param name="line">line to clone</param>
        ///<returns>Line cloned</returns>
        public static SMT.Line3d CreateLine(SMT.Line3d line)
        {
            return new SMT.Line3d(line);
        }

        /// <summary>
        /// Clone a line
        /// </summary>
        /// <param name="privateBusinessObject">line private BO to read</param>
        ///<returns>Line from private BO</returns>
        public static SMT.Line3d CreateLine(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Line3d(privateBusinessObject);
        }

        /// <summary>
        /// Create a line
        /// </summary>
        /// <param name="start">start point</param>
        /// <param name="end">end point</param>
        ///<returns>Line Between the two positions</returns>
        public static SMT.Line3d CreateLine(SMT.Position start, SMT.Position end)
        {
            return new SMT.Line3d(start, end);
        }

        /// <summary>
        /// method to CreateLine
        /// </summary>
        /// <param name="root">Input root</param>
        /// <param name="dir">Input dir</param>
        /// <returns>An instance of Line3d</returns>
        public static SMT.Line3d CreateLine(SMT.Position root, SMT.Vector dir)
        {
            return new SMT.Line3d(root, dir);
        }

        /// <summary>
        /// method to CreateLine
        /// </summary>
        /// <param name="start">Start point </param>
        /// <param name="dir">Direction vector</param>
        /// <param name="length">Length of line</param>
        /// <returns>Line segment created</returns>
        public static SMT.Line3d CreateLine(SMT.Position start, SMT.Vector dir, double length)
        {
            return new SMT.Line3d(start, dir, length);
        }

        /// <summary>
        /// Creates a new arc by cloning an existing arc.
        /// </summary>
        /// <param name="arc">reference to a arc</param>
        /// <returns> cloned arc</returns>
        public static SMT.Arc3d CreateArc(SMT.Arc3d arc)
        {
            return new SMT.Arc3d(arc);
        }

        /// <summary>
        /// Creates a new arc by cloning an existing arc.
        /// </summary>
        /// <param name="privateBusinessObject">business object</param>
        /// <returns> cloned arc</returns>
        public static SMT.Arc3d CreateArc(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Arc3d(privateBusinessObject);
        }

        /// <summary>
        /// create an arc by 3 given points.
        /// </summary>
        ///
        /// <param name="start">The start position.</param>
        /// <param name="midPosition">The mid position.</param>
        /// <param name="end">The end.</param>
        ///
        /// <returns> cloned arc</returns>
        public static SMT.Arc3d CreateArc(SMT.Position start, SMT.Position midPosition, SMT.Position end)
        {
            return new SMT.Arc3d(start, midPosition, end);
        }

        /// <summary>
        /// create an arc by the given center point, normal vector, and start and end point
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="normal">The normal vector.</param>
        /// <param name="start">The start position.</param>
        /// <param name="end">The end position.</param>
        ///
        /// <returns> cloned arc</returns>
        public static SMT.Arc3d CreateArc(SMT.Position center, SMT.Vector normal, SMT.Position start, SMT.Position end)
        {
            return new SMT.Arc3d(center, normal, start, end);
        }

        /// <summary>
        /// Creates a new bspline curve by cloning an existing bspline
        /// curve.
        /// </summary>
        ///
        /// <param name="bSplineCurve">The bspline curve.</param>
        ///
        /// <returns> cloned bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(SMT.BSplineCurve3d bSplineCurve)
        {
            return new BSplineCurve3d(bSplineCurve);
        }

        /// <summary>
        /// Creates a new bspline curve by cloning an existing bspline
        /// curve.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.BSplineCurve3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new bspline curve by the given parameters.
        /// </summary>
        ///
        /// <param name="order">The order.</param>
        /// <param name="poles">The poles.</param>
        /// <param name="knots">The knots.</param>
        /// <param name="isPeriodic">true if this object is periodic.</param>
        ///
        /// <returns> cloned bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(int order, Collection<Position> poles,
            Collection<double> knots, bool isPeriodic)
        {
            return new SMT.BSplineCurve3d(order, poles, knots, isPeriodic);
        }

        /// <summary>
        /// creates a new bspline curve by the given parameters.
        /// </summary>
        ///
        /// <param name="order">The order.</param>
        /// <param name="poles">The poles.</param>
        /// <param name="weights">The weights.</param>
        /// <param name="knots">The knots.</param>
        /// <param name="isPeriodic">true if this object is periodic.</param>
        ///
        /// <returns> cloned bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(int order, Collection<Position> poles,
            Collection<double> weights, Collection<double> knots, bool isPeriodic)
        {
            return new SMT.BSplineCurve3d(order, poles, weights, knots, isPeriodic);
        }

        /// <summary>
        /// creates a new catenary bspline curve by the given parameters.
        /// </summary>
        ///
        /// <param name="start">The start of the catenary curve.</param>
        /// <param name="end">The end of the catenary curve.</param>
        /// <param name="vec">The general direction of the catenary curve,
        /// where the catenary shape is pointing.. needs to be
        /// perpendicular with the straight line from start to
        /// end.</param>
        /// <param name="catenaryCurveOption">options for how the catenary
        /// curve should be created.</param>
        /// <param name="value">the distance (catenary curve option 1).
        /// OR, how far from the mid point should one should move before
        /// making the catenary curve (catenary curve option
        /// 2).</param>
        ///
        /// <returns> cloned bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(Position start, Position end,
            SMT.Vector vec, CatenaryCurveOptions catenaryCurveOption,
            double value)
        {
            return new SMT.BSplineCurve3d(start, end, vec, catenaryCurveOption, value);
        }

        /// <summary>
        /// creates a new bspline curve by the given parameters.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="points">The points the curve will go through.</param>
        /// <param name="startTangent">The curve's start tangent. the
        /// system will automatically construct this tangent if null is
        /// given. don't construct with this method, instead use the
        /// overload with explicit
        /// constructs</param>
        /// <param name="endTangent">The curve's end tangent. the
        /// system will automatically construct this tangent if null is
        /// given. don't construct with this method, instead use the
        /// overload with explicit
        /// constructs</param>
        /// <param name="isClosed">true if the curve is closed.</param>
        /// <param name="isPeriodic">true if this object is periodic.</param>
        public static SMT.BSplineCurve3d CreateBSplineCurve(
            int order, Collection<Position> points,
            SMT.Vector startTangent, SMT.Vector endTangent,
            bool isClosed, bool isPeriodic)
        {
            return new SMT.BSplineCurve3d(order, points, startTangent,
                endTangent, isClosed, isPeriodic);
        }

        /// <summary>
        /// creates a new bspline curve by the given parameters.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="points">The points the curve will go through.</param>
        /// <param name="startTangent">The curve's start tangent. the
        /// system will automatically construct this tangent if null is
        /// given.</param>
        /// <param name="endTangent">The curve's end tangent. the
        /// system will automatically construct this tangent if null is
        /// given.</param>
        /// <param name="isClosed">true if the curve is closed.</param>
        /// <param name="isPeriodic">true if this object is periodic.</param>
        /// <param name="fittingOption">true if user specifies an approximation,
        /// false if user specifies an interpolation</param>
        /// <param name="segments">how many segments the user would like the
        /// BSC to have (approximation case only)</param>
        /// <param name="tolerance">user's tolerance specification for a
        /// particular BSC</param>
        public static SMT.BSplineCurve3d CreateBSplineCurve(
            int order, Collection<Position> points,
            SMT.Vector startTangent, SMT.Vector endTangent,
            bool isClosed, bool isPeriodic, bool fittingOption, int segments, double tolerance)
        {
            return new SMT.BSplineCurve3d(order, points, startTangent,
                endTangent, isClosed, isPeriodic, fittingOption, segments, tolerance);
        }

        /// <summary>
        /// Creates a new circle by cloning an existing circle.
        /// </summary>
        ///
        /// <param name="circle">The circle.</param>
        ///
        /// <returns> cloned circle</returns>
        public static SMT.Circle3d CreateCircle(SMT.Circle3d circle)
        {
            return new SMT.Circle3d(circle);
        }

        /// <summary>
        /// Creates a new circle by cloning an existing circle.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned circle</returns>
        public static SMT.Circle3d CreateCircle(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Circle3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new circle by the given parameters.
        /// </summary>
        ///
        /// <param name="start">The start position.</param>
        /// <param name="mid">The mid position.</param>
        /// <param name="end">The end position.</param>
        ///
        /// <returns> cloned circle</returns>
        public static SMT.Circle3d CreateCircle(SMT.Position start, SMT.Position
            mid, SMT.Position end)
        {
            return new SMT.Circle3d(start, mid, end);
        }

        /// <summary>
        /// creates a new circle by the given parameters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="normal">The normal vector.</param>
        /// <param name="radius">The radius of the circle.</param>
        ///
        /// <returns> cloned circle</returns>
        public static SMT.Circle3d CreateCircle(SMT.Position center,
            SMT.Vector normal, double radius)
        {
            return new SMT.Circle3d(center, normal, radius);
        }

        /// <summary>
        /// creates a new ellipse by cloning an existing ellipse.
        /// </summary>
        ///
        /// <param name="ellipse">The ellipse.</param>
        ///
        /// <returns> cloned ellipse</returns>
        public static SMT.Ellipse3d CreateEllipse(SMT.Ellipse3d ellipse)
        {
            return new SMT.Ellipse3d(ellipse);
        }

        /// <summary>
        /// creates a new ellipse by cloning an existing ellipse.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned ellipse</returns>
        public static SMT.Ellipse3d CreateEllipse(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.Ellipse3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new ellipse by the given paramters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="normal">The normal vector.</param>
        /// <param name="majorAxis">The major axis vector.</param>
        /// <param name="minorMajorRatio">The ratio of the minor axis to
        /// the major axis (decimal value).</param>
        ///
        /// <returns> cloned ellipse</returns>
        public static SMT.Ellipse3d CreateEllipse(SMT.Position center,
            SMT.Vector normal, SMT.Vector majorAxis, double minorMajorRatio)
        {
            return new SMT.Ellipse3d(center, normal, majorAxis, minorMajorRatio);
        }

        /// <summary>
        /// Creates a new elliptical arc by cloning an existing
        /// elliptical arc.
        /// </summary>
        ///
        /// <param name="ellipticalArc">The elliptical arc.</param>
        ///
        /// <returns> cloned elliptical arc</returns>
        public static SMT.EllipticalArc3d CreateEllipticalArc(SMT.EllipticalArc3d
            ellipticalArc)
        {
            return new SMT.EllipticalArc3d(ellipticalArc);
        }

        /// <summary>
        /// Creates a new elliptical arc by cloning an existing
        /// elliptical arc.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned elliptical arc</returns>
        public static SMT.EllipticalArc3d CreateEllipticalArc(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.EllipticalArc3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new elliptical arc by the given parameters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="normal">The normal vector.</param>
        /// <param name="majorAxis">The major axis vector.</param>
        /// <param name="minorMajorAxisRatio">The ratio of the minor axis
        /// to the major axis (decimal value).</param>
        /// <param name="startAngle">The start angle.</param>
        /// <param name="sweepAngle">The sweep angle.</param>
        ///
        /// <returns> cloned elliptical arc</returns>
        public static SMT.EllipticalArc3d CreateEllipticalArc(SMT.Position center,
            SMT.Vector normal, SMT.Vector majorAxis, double minorMajorAxisRatio,
            double startAngle, double sweepAngle)
        {
            return new SMT.EllipticalArc3d(center, normal, majorAxis,
                minorMajorAxisRatio, startAngle, sweepAngle);
        }

        /// <summary>
        /// Creates a new line string by cloning an existing line
        /// string.
        /// </summary>
        ///
        /// <param name="positions">The positions.</param>
        ///
        /// <returns> cloned line string</returns>
        public static SMT.LineString3d CreateLineString(Collection<Position> positions)
        {
            return new SMT.LineString3d(positions);
        }

        /// <summary>
        /// Creates a new line string by cloning an existing line
        /// string.
        /// </summary>
        ///
        /// <param name="lineString"> The lineString.</param>
        ///
        /// <returns> cloned line string</returns>
        public static SMT.LineString3d CreateLineString(SMT.LineString3d lineString)
        {
            return new SMT.LineString3d(lineString);
        }

        /// <summary>
        /// Creates a new line string by cloning an existing line
        /// string.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned line string</returns>
        public static SMT.LineString3d CreateLineString(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.LineString3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new complex string by cloning an existing complex
        /// string.
        /// </summary>
        ///
        /// <param name="complexString">The lineString.</param>
        ///
        /// <returns> cloned complex string</returns>
        public static SMT.ComplexString3d CreateComplexString(SMT.ComplexString3d
            complexString)
        {
            return new SMT.ComplexString3d(complexString);
        }

        /// <summary>
        /// Creates a new complex string by cloning an existing complex
        /// string.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned complex string</returns>
        public static SMT.ComplexString3d CreateComplexString(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.ComplexString3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new complex string by the given parameters.
        /// </summary>
        ///
        /// <param name="curves">The curves.</param>
        ///
        /// <returns> cloned complex string</returns>
        public static SMT.ComplexString3d CreateComplexString(Collection<ICurve> curves)
        {
            return new SMT.ComplexString3d(curves);
        }

        /// <summary>
        /// creates a new complex string by the given parameters. it
        /// approximates a bspline curve as much as possible within a
        /// given tolerance
        /// </summary>
        ///
        /// <param name="bSplineCureve">The b spline cureve.</param>
        /// <param name="tolerance">The tolerance.</param>
        ///
        /// <returns> cloned complex string</returns>
        public static SMT.ComplexString3d CreateComplexString(BSplineCurve3d bSplineCureve,
            double tolerance)
        {
            return new SMT.ComplexString3d(bSplineCureve, tolerance);
        }

        /// <summary>
        /// creates a new complex string by the given parameters.
        /// </summary>
        ///
        /// <param name="curves">The curves.</param>
        /// <param name="isOrdered">true if is ordered.</param>
        ///
        /// <returns> cloned complex string</returns>
        public static SMT.ComplexString3d ComplexString3d(Collection<ICurve> curves,
            bool isOrdered)
        {
            return new SMT.ComplexString3d(curves, isOrdered);
        }

        /// <summary>
        /// Creates a new plane by cloning an existing plane.
        /// </summary>
        ///
        /// <param name="complexString">The complex string.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(SMT.ComplexString3d complexString)
        {
            return new SMT.Plane3d(complexString);
        }

        /// <summary>
        /// Creates a new plane by cloning an existing plane.
        /// </summary>
        ///
        /// <param name="plane">The plane.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(SMT.Plane3d plane)
        {
            return new SMT.Plane3d(plane);
        }

        /// <summary>
        /// Creates a new plane by cloning an existing plane.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Plane3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new plane by the given parameters.
        /// </summary>
        ///
        /// <param name="positions">The positions.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(Collection<Position> positions)
        {
            return new SMT.Plane3d(positions);
        }

        /// <summary>
        /// creates a new plane by the given parameters.
        /// </summary>
        ///
        /// <param name="position">The position.</param>
        /// <param name="normal">The normal vector.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(Position position, Vector normal)
        {
            return new SMT.Plane3d(position, normal);
        }

        /// <summary>
        /// Creates a new bspline surface by cloning an existing
        /// bspline surface.
        /// </summary>
        ///
        /// <param name="bSplineSurface">The bspline surface.</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(SMT.BSplineSurface3d
            bSplineSurface)
        {
            return new SMT.BSplineSurface3d(bSplineSurface);
        }

        /// <summary>
        /// Creates a new bspline surface by cloning an existing
        /// bspline surface.
        /// </summary>
        ///
        /// <param name="surface">The surface.</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(SMT.ISurface surface)
        {
            return new SMT.BSplineSurface3d(surface);
        }

        /// <summary>
        /// Creates a new bspline surface by cloning an existing
        /// bspline surface.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.BSplineSurface3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new bspline surface by the given parameters.
        /// </summary>
        ///
        /// <param name="vNumPoints">The v number points.</param>
        /// <param name="uPoints">The u points.</param>
        /// <param name="points">The points.</param>
        /// <param name="uOrder">The u order.</param>
        /// <param name="vOrder">The v order.</param>
        /// <param name="uClosedForm">The u closed form.</param>
        /// <param name="vClosedForm">The v closed form (1 is closed,
        /// else is not).</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(int vNumPoints,
            Collection<int> uPoints, Collection<Position> points,
            int uOrder, int vOrder, int uClosedForm, int vClosedForm)
        {
            return new SMT.BSplineSurface3d(vNumPoints, uPoints, points, uOrder,
                vOrder, uClosedForm, vClosedForm);
        }

        /// <summary>
        /// creates a new bspline surface by the given parameters.
        /// </summary>
        ///
        /// <param name="vNumPoints">The v number points.</param>
        /// <param name="uPoints">The u points.</param>
        /// <param name="points">The points.</param>
        /// <param name="uOrder">The u order.</param>
        /// <param name="vOrder">The v order.</param>
        /// <param name="isUPeriodic">true if this object is u periodic.</param>
        /// <param name="isVPeriodic">true if this object is v periodic.</param>
        /// <param name="uNumSeg">The number of u segments</param>
        /// <param name="vNumSeg">The number of v segments</param>
        /// <returns> cloned bspline sur</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(
            int vNumPoints, Collection<int> uPoints,
            Collection<Position> points, int uOrder, int vOrder,
            bool isUPeriodic, bool isVPeriodic, int uNumSeg, int vNumSeg)
        {
            return new SMT.BSplineSurface3d(vNumPoints, uPoints, points, uOrder,
                vOrder, isUPeriodic, isVPeriodic, uNumSeg, vNumSeg);
        }

        /// <summary>
        /// creates a new bspline surface by the given parameters.
        /// </summary>
        ///
        /// <param name="uNumPoles">The u number poles.</param>
        /// <param name="vNumPoles">The v number poles.</param>
        /// <param name="uOrder">The u order.</param>
        /// <param name="vOrder">The v order.</param>
        /// <param name="poles">The poles.</param>
        /// <param name="uKnots">The u knots.</param>
        /// <param name="vKnots">The v knots.</param>
        /// <param name="isUPeriodic">true if this object is u periodic.</param>
        /// <param name="isVPeriodic">true if this object is v periodic.</param>
        /// <param name="isReverseNormal">true to reverse normal.</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(
            int uNumPoles, int vNumPoles, int uOrder, int vOrder,
            Collection<Position> poles,
            Collection<double> uKnots, Collection<double> vKnots,
            bool isUPeriodic, bool isVPeriodic, bool isReverseNormal)
        {
            return new SMT.BSplineSurface3d(uNumPoles, vNumPoles, uOrder, vOrder,
                poles, uKnots, vKnots, isUPeriodic, isVPeriodic, isReverseNormal);
        }

        /// <summary>
        /// creates a new bspline surface by the given parameters.
        /// </summary>
        ///
        /// <param name="uNumPoles">The u number poles.</param>
        /// <param name="vNumPoles">The VNumPoles.</param>
        /// <param name="vOrder">The VOrder.</param>
        /// <param name="uOrder">The UOrder.</param>
        /// <param name="poles">The Poles.</param>
        /// <param name="weights">The Weights.</param>
        /// <param name="uKnots">The UKnots.</param>
        /// <param name="vKnots">The VKnots.</param>
        /// <param name="isUPeriodic">true if this object is u periodic.</param>
        /// <param name="isVPeriodic">true if this object is v periodic.</param>
        /// <param name="isReverseNormal">true to reverse normal.</param>
        ///
        /// <returns> cloned bspline surface</returns>
        public static SMT.BSplineSurface3d CreateBSplineSurface(
            int uNumPoles, int vNumPoles, int vOrder, int uOrder,
            Collection<Position> poles,
            Collection<double> weights, Collection<double> uKnots,
            Collection<double> vKnots,
            bool isUPeriodic, bool isVPeriodic, bool isReverseNormal)
        {
            return new SMT.BSplineSurface3d(uNumPoles, vNumPoles, vOrder, uOrder,
                poles, weights, uKnots, vKnots, isUPeriodic, isVPeriodic,
                isReverseNormal);
        }

        /// <summary>
        /// Creates a new cone by cloning an existing cone.
        /// </summary>
        ///
        /// <param name="cone">The cone.</param>
        ///
        /// <returns> cloned cone</returns>
        public static SMT.Cone3d CreateCone(SMT.Cone3d cone)
        {
            return new SMT.Cone3d(cone);
        }

        /// <summary>
        /// Creates a new cone by cloning an existing cone.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned cone</returns>
        public static SMT.Cone3d CreateCone(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Cone3d(privateBusinessObject);
        }

        /// <summary>
        /// creates a new cone by the given parameters.
        /// </summary>
        ///
        /// <param name="baseCenter">The center base position.</param>
        /// <param name="topCenter">The center top position.</param>
        /// <param name="baseStart">The base start position (one
        /// endpoint of a diameter).</param>
        /// <param name="topStart">The top start position (one endpoint
        /// of a diameter).</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned cone</returns>
        public static SMT.Cone3d CreateCone(SMT.Position baseCenter, SMT.Position
            topCenter, Position baseStart, SMT.Position topStart, bool isCapped)
        {
            return new SMT.Cone3d(baseCenter, topCenter, baseStart, topStart, isCapped) { Solid = true };
        }

        /// <summary>
        /// creates a new cone by the given parameters.
        /// </summary>
        ///
        /// <param name="baseCenter">Base of the center position.</param>
        /// <param name="axis">The axis vector.</param>
        /// <param name="topRadius">The top radius.</param>
        /// <param name="baseStart">Base of the start position (one endpoint of a diameter).</param>
        /// <param name="baseEnd">End position of base (one endpoint of a diameter).</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned cone</returns>
        public static SMT.Cone3d CreateCone(SMT.Position baseCenter, SMT.Vector axis,
            double topRadius, SMT.Position baseStart, SMT.Position baseEnd, bool isCapped)
        {
            return new SMT.Cone3d(baseCenter, axis, topRadius, baseStart, baseEnd, isCapped) { Solid = true };
        }

        /// <summary>
        /// Creates a new Sphere by cloning an existing Sphere.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned Sphere</returns>
        public static SMT.Sphere3d CreateSphere(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Sphere3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new Sphere by cloning an existing Sphere.
        /// </summary>
        ///
        /// <param name="sphere">The Sphere.</param>
        ///
        /// <returns> cloned Sphere</returns>
        public static SMT.Sphere3d CreateSphere(SMT.Sphere3d sphere)
        {
            return new SMT.Sphere3d(sphere);
        }

        /// <summary>
        /// creates a new Sphere by the given parameters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="isSolid">true if this object is solid.</param>
        ///
        /// <returns> cloned Sphere</returns>
        public static SMT.Sphere3d CreateSphere(SMT.Position center, double radius, bool isSolid)
        {
            return new SMT.Sphere3d(center, radius, isSolid);
        }

        /// <summary>
        /// A solid sphere.
        /// </summary>
        public static SMT.Sphere3d CreateSphere(SMT.Position center, double radius)
        {
            return CreateSphere(center, radius, true);
        }

        /// <summary>
        /// Creates a new projection by cloning an existing projection.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned projection</returns>
        public static SMT.Projection3d CreateProjection(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Projection3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new projection by cloning an existing projection.
        /// </summary>
        ///
        /// <param name="projection">The projection.</param>
        ///
        /// <returns> cloned projection</returns>
        public static SMT.Projection3d CreateProjection(SMT.Projection3d projection)
        {
            return new SMT.Projection3d(projection);
        }

        /// <summary>
        /// creates a new projection by the given parameters.
        /// </summary>
        ///
        /// <param name="curve">The i curve.</param>
        /// <param name="direction">The direction vector.</param>
        /// <param name="length">The length of projection.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned projection</returns>
        public static SMT.Projection3d CreateProjection(SMT.ICurve curve,
            SMT.Vector direction, double length, bool isCapped)
        {
            return new SMT.Projection3d(curve, direction, length, isCapped);
        }

        /// <summary>
        /// A capped projection of the curve.
        /// </summary>
        public static SMT.Projection3d CreateProjection(SMT.ICurve curve, SMT.Vector direction, double length)
        {
            return CreateProjection(curve, direction, length, true);
        }

        /// <summary>
        /// Creates a new ruled surface by cloning an existing ruled
        /// surface.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned ruled surface</returns>
        public static SMT.Ruled3d CreateRuledSurface(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.Ruled3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new ruled surface by cloning an existing ruled
        /// surface.
        /// </summary>
        ///
        /// <param name="ruled">The ruled.</param>
        ///
        /// <returns> cloned ruled surface</returns>
        public static SMT.Ruled3d CreateRuledSurface(SMT.Ruled3d ruled)
        {
            return new SMT.Ruled3d(ruled);
        }

        /// <summary>
        /// creates a new ruled surface by the given parameters.
        /// </summary>
        ///
        /// <param name="baseCurve">The base curve.</param>
        /// <param name="topCurve">The top curve.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned ruled surface</returns>
        public static SMT.Ruled3d CreateRuledSurface(SMT.ICurve baseCurve,
            SMT.ICurve topCurve, bool isCapped)
        {
            return new SMT.Ruled3d(baseCurve, topCurve, isCapped);
        }

        /// <summary>
        /// A capped ruled surface between the two curves.
        /// </summary>
        public static SMT.Ruled3d CreateRuledSurface(SMT.ICurve baseCurve, SMT.ICurve topCurve)
        {
            return CreateRuledSurface(baseCurve, topCurve, true);
        }

        /// <summary>
        /// Creates a new revolution by cloning an existing revolution.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned revolution</returns>
        public static SMT.Revolution3d CreateRevolution(SMT.PrivateBusinessObject
            privateBusinessObject)
        {
            return new SMT.Revolution3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new revolution by cloning an existing revolution.
        /// </summary>
        ///
        /// <param name="revolution">The revolution.</param>
        ///
        /// <returns> cloned revolution</returns>
        public static SMT.Revolution3d CreateRevolution(SMT.Revolution3d revolution)
        {
            return new SMT.Revolution3d(revolution);
        }

        /// <summary>
        /// creates a new revolution by the given parameters.
        /// </summary>
        ///
        /// <param name="curve">The curve.</param>
        /// <param name="axis">The axis vector.</param>
        /// <param name="center">The center position.</param>
        /// <param name="sweepAngle">The sweep angle.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned revolution</returns>
        public static SMT.Revolution3d CreateRevolution(SMT.ICurve curve,
            SMT.Vector axis, SMT.Position center, double sweepAngle, bool isCapped)
        {
            return new SMT.Revolution3d(curve, axis, center, sweepAngle, isCapped);
        }

        /// <summary>
        /// A capped revolution of the curve.
        /// </summary>
        public static SMT.Revolution3d CreateRevolution(SMT.ICurve curve, SMT.Vector axis, SMT.Position center, double sweepAngle)
        {
            return CreateRevolution(curve, axis, center, sweepAngle, true);
        }

        /// <summary>
        /// Creates a new torus by cloning an existing torus.
        /// </summary>
        ///
        /// <param name="privateBusinessObject">The private business
        /// object.</param>
        ///
        /// <returns> cloned torus</returns>
        public static SMT.Torus3d CreateTorus(SMT.PrivateBusinessObject privateBusinessObject)
        {
            return new SMT.Torus3d(privateBusinessObject);
        }

        /// <summary>
        /// Creates a new torus by cloning an existing torus.
        /// </summary>
        ///
        /// <param name="torus">The torus.</param>
        ///
        /// <returns> cloned torus</returns>
        public static SMT.Torus3d CreateTorus(SMT.Torus3d torus)
        {
            return new SMT.Torus3d(torus);
        }

        /// <summary>
        /// creates a new torus by the given parameters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="axis">The axis vector.</param>
        /// <param name="vecOrig">The origin vector.</param>
        /// <param name="majorRadius">The major radius of the torus.</param>
        /// <param name="minorRadius">The minor radius of the torus.</param>
        /// <param name="isSolid">true if this object is solid.</param>
        ///
        /// <returns> cloned torus</returns>
        public static SMT.Torus3d CreateTorus(SMT.Position center, SMT.Vector axis,
            SMT.Vector vecOrig, double majorRadius, double minorRadius, bool isSolid)
        {
            return new SMT.Torus3d(center, axis, vecOrig, majorRadius, minorRadius, isSolid);
        }

        /// <summary>
        /// A solid torus.
        /// </summary>
        public static SMT.Torus3d CreateTorus(SMT.Position center, SMT.Vector axis, SMT.Vector vecOrig, double majorRadius, double minorRadius)
        {
            return CreateTorus(center, axis, vecOrig, majorRadius, minorRadius, true);
        }

        /// <summary>
        /// creates a new torus by the given parameters.
        /// </summary>
        ///
        /// <param name="center">The center position.</param>
        /// <param name="axis">The axis vector.</param>
        /// <param name="origin">The origin position.</param>
        /// <param name="majorRadius">The major radius of the torus.</param>
        /// <param name="minorRadius">The minor radius of the torus.</param>
        /// <param name="sweepAngle">The sweep angle.</param>
        /// <param name="isSolid">true if this object is solid.</param>
        ///
        /// <returns> cloned torus</returns>
        public static SMT.Torus3d CreateTorus(SMT.Position center, SMT.Vector axis,
            SMT.Vector origin, double majorRadius, double minorRadius,
            double sweepAngle, bool isSolid)
        {
            return new SMT.Torus3d(center, axis, origin, majorRadius, minorRadius,
                sweepAngle, isSolid);
        }

        /// <summary>
        /// Creates a new projection.
        /// </summary>
        ///
        /// <param name="symbolGeomHlpr">The symbol geom hlpr.</param>
        /// <param name="curve">The curve.</param>
        /// <param name="length">The length.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateProjection(ref SymbolGeometryHelper symbolGeomHlpr, SMT.ICurve curve, double length, bool isCapped)
        {
            // The same call that builds the projection also moves the helper's ActivePosition
            // forward by length along ActivePrimary, so later shapes start at the far end of this
            // one.
            SMT.Vector direction = new SMT.Vector(symbolGeomHlpr.ActivePrimary);
            direction.Length = length;
            symbolGeomHlpr.ActivePosition = symbolGeomHlpr.ActivePosition.Offset(direction);
            return CreateProjection(curve, direction, length, isCapped);
        }

        /// <summary>
        /// Creates a new revolution.
        /// </summary>
        ///
        /// <param name="symbolGeomHlpr">The symbol geom hlpr.</param>
        /// <param name="curve">The curve.</param>
        /// <param name="sweep">The sweep.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns>A Revolution3d.</returns>
        public static SMT.Revolution3d CreateRevolution(ref SymbolGeometryHelper symbolGeomHlpr, SMT.ICurve curve, double sweep, bool isCapped)
        {
            // The curve is revolved about the helper's current primary axis, through its current
            // position.
            return CreateRevolution(curve, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActivePosition, sweep, isCapped);
        }

        /// <summary>
        /// create a new bspline surface with a given bspline curve that is not necesspilly a plane and that bspline curve is translated along primary axis to create the projected surface
        /// </summary>
        /// <param name="lineString"> Line String defining the projection</param>
        /// <param name="planeNormal">Normal vector of the plane on which the linestring is to be projected</param>
        /// <param name="planeRootPoint">Root point of the plane</param>
        /// <param name="projVector"> Projection Vector to project the linestring on to the plane</param>
        /// <returns>A projected linestring</returns>
        public static SMT.LineString3d GetProjectedLineStr(SMT.LineString3d lineString, SMT.Vector planeNormal, SMT.Position planeRootPoint, SMT.Vector projVector)
        {
            if (planeRootPoint == null)
            {
                planeRootPoint = new Position(0, 0, 0);
            }

            Collection<Position> pos = new Collection<Position>();
            lineString.GetPoints(ref pos);
            // With no projection vector, the lines run along the normal of the first three points,
            // so the string is projected perpendicular to its own plane. This reads pos[0], pos[1]
            // and pos[2], so the string then needs at least three points that are not collinear.
            if (projVector == null)
            {
                Vector planeMinus = new Vector(pos[0].X - pos[1].X, pos[0].Y - pos[1].Y, pos[0].Z - pos[1].Z);
                Vector plusminus = new Vector(pos[1].X - pos[2].X, pos[1].Y - pos[2].Y, pos[1].Z - pos[2].Z);
                projVector = planeMinus.Cross(plusminus);
                projVector.Length = 1.0;
            }

            Collection<BusinessObject> boCollection = new Collection<BusinessObject>();
            GeometryIntersectionType interType = 0;
            Collection<Position> linePointsCol = new Collection<Position>();

            Plane3d plane3d = new Plane3d(planeRootPoint, planeNormal);
            for (int iCount = 0; iCount <= pos.Count - 1; iCount++)
            {
                // The line is made infinite so the intersection is found on either side of each
                // point, not only along the first unit of projVector.
                Line3d lineBO = new Line3d(pos[iCount], projVector, 1.0);
                lineBO.Infinite = true;
                plane3d.Intersect(lineBO, out boCollection, out interType);
                // A point whose line is parallel to the plane gives no intersection and is left
                // out, so the result can have fewer points than the input.
                if (boCollection != null)
                {
                    if (boCollection.Count > 0)
                    {
                        Point3d endPoint = (Point3d)boCollection[0];
                        Position linePosition = new Position(endPoint.X, endPoint.Y, endPoint.Z);
                        linePointsCol.Add(linePosition);
                    }
                    // The collection is reused for every point, so it is cleared before the next
                    // intersection fills it.
                    boCollection.Clear();
                }
            }
            LineString3d oLineString = new LineString3d(linePointsCol);
            return oLineString;
        }

        /// <summary>
        /// Creates the truncated cylinder
        /// Original code from Eccentric Cone
        /// </summary>
        /// <param name="startPosition">The start position.</param>
        /// <param name="shortHeight">Height of the short.</param>
        /// <param name="longHeight">Height of the long.</param>
        /// <param name="diameter">The diameter.</param>
        /// <param name="primaryVector">The primary vector.</param>
        /// <param name="rotation">The rotation.</param>
        /// <param name="isCapped">if set to <c>true</c> [is capped].</param>
        /// <returns>Ruled3d.</returns>
        public static SMT.Ruled3d CreateTruncatedCylinder(SMT.Position startPosition, double shortHeight, double longHeight,
      double diameter, SMT.Vector primaryVector, double rotation, bool isCapped)
        {
            //// Get the sacrificial angle to generate the eccentric cone asperities
            double theta = System.Math.Atan((longHeight - shortHeight) / diameter);
            //// Generate circle on suitable position on XY plane
            //// This is at the cone base
            SMT.Position circleCenterPoint = new SMT.Position(0, 0, 0);
            // The base circle lies in the YZ plane with its normal along -X, so the cylinder axis
            // starts along +X before any rotation.
            SMT.Vector circleNormVec = new SMT.Vector(-1, 0, 0);
            Circle3d baseCircle = CreateCircle(circleCenterPoint, circleNormVec, diameter / 2);
            ////Generate elliptical arc on suitable locations on XY plane
            ////This is at the cone top
            double halfLength = (shortHeight + longHeight) / 2;
            SMT.Position ellipseCenterPoint = new SMT.Position(circleCenterPoint.X + halfLength, circleCenterPoint.Y, circleCenterPoint.Z);
            SMT.Vector ellipseNormVec = new SMT.Vector(Math.Cos(theta), Math.Sin(theta), 0);
            // A plane tilted by theta cuts a round cylinder in an ellipse. The major semi-axis is
            // r / cos(theta) and the minor semi-axis is r. Writing the major axis as (-tan(theta)
            // r, r) gives that length, and the ratio cos(theta) gives back r.
            SMT.Vector majorAxis = new SMT.Vector(-Math.Tan(theta) * diameter / 2, diameter / 2, 0);
            double minorMajorRatio = Math.Cos(theta);
            Ellipse3d topEllipse = CreateEllipse(ellipseCenterPoint, ellipseNormVec, majorAxis, minorMajorRatio);
            SMT.Ruled3d truncatedCylinder = CreateRuledSurface(baseCircle, topEllipse, isCapped);
            SMT.Matrix4X4 transformationMatrix = new SMT.Matrix4X4();
            ////Generate the matrix for required transformation
            ////First do the rotation about X axis possibly by 90 degrees
            SMT.Vector primaryAxis = new SMT.Vector(1, 0, 0);
            // Rotations smaller than 0.0001 rad are skipped, so tiny inputs leave the roll
            // unchanged.
            if (System.Math.Abs(rotation) > 0.0001)
            {
                transformationMatrix.Rotate(rotation, primaryAxis);
                truncatedCylinder.Transform(transformationMatrix);
            }
            ////Secondly, transform along to the required orientation
            SMT.Vector zAxis = new SMT.Vector(0, 0, 1);
            double angle = primaryAxis.Angle(primaryVector, zAxis);
            SMT.Vector axis = null;
            transformationMatrix.SetIdentity();
            if (System.Math.Abs(angle) > 0.0001)
            {
                // When primaryVector points exactly opposite +X, their cross product is zero, so Z
                // is used as the turning axis for the 180 degree flip.
                if (System.Math.Abs(angle - System.Math.PI) < 0.0001)
                {
                    axis = new SMT.Vector(zAxis);
                }
                else
                {
                    axis = new SMT.Vector(primaryAxis.Cross(primaryVector));
                    // The angle is measured again about the cross-product axis so that its sign
                    // matches the axis used to rotate.
                    angle = primaryAxis.Angle(primaryVector, axis);
                }
                transformationMatrix.Rotate(angle,
                  axis);
                truncatedCylinder.Transform(transformationMatrix);
            }
            ////Finally , translate it to the start position
            transformationMatrix.SetIdentity();
            // The translation is skipped only when the start position is exactly the origin.
            if (System.Math.Abs(startPosition.X) > 0 || System.Math.Abs(startPosition.Y) > 0 || System.Math.Abs(startPosition.Z) > 0)
            {
                transformationMatrix.Translate(new SMT.Vector(startPosition.X, startPosition.Y, startPosition.Z));
                truncatedCylinder.Transform(transformationMatrix);
            }
            return truncatedCylinder;
        }

        /// <summary>
        /// method to CreateEccentricCone.
        /// </summary>
        /// <param name="symbolGeomHlpr">Input symbol geometry Helper</param>
        /// <param name="baseRadius">Input baseRadius</param>
        /// <param name="topRadius">Input topRadius</param>
        /// <param name="height">Input height</param>
        /// <param name="offset">Input offset</param>
        /// <param name="isCapped">Input isCapped</param>
        /// <returns>An instance of ruled surface.</returns>
        public static SMT.Ruled3d CreateEccentricCone(ref SymbolGeometryHelper symbolGeomHlpr, double baseRadius, double topRadius, double height, double offset, bool isCapped)
        {
            //// create the base circle
            Circle3d circleOnX0 = CreateCircle(new Position(0, 0, 0), new Vector(1, 0, 0), baseRadius);
            Circle3d circleOnOffset = CreateCircle(new Position(height, -offset, 0), new Vector(1, 0, 0), topRadius);

            // Each circle is wrapped in a complex string before it is passed to the ruled surface.
            ComplexString3d curveCilinX0 = CreateComplexString(new Collection<ICurve> { circleOnX0 });
            ComplexString3d curveCilinOff = CreateComplexString(new Collection<ICurve> { circleOnOffset });

            Ruled3d ruled = CreateRuledSurface(curveCilinX0, curveCilinOff, isCapped);
            // Points are built in local coordinates and only placed in the active frame by this
            // final transform.
            ruled.Transform(symbolGeomHlpr.GetActiveMatrix());

            return ruled;
        }

        /// <summary>
        /// Creates a Revolution3d Cylinder with rectangular cross-section.
        /// </summary>
        /// <param name="symbolGeomHlpr">The symbol geom HLPR.</param>
        /// <param name="radius">The diameter.</param>
        /// <param name="sweepAngle">sweep angle.</param>
        /// <param name="rectangularWidth">The height.</param>
        /// <param name="rectangularLength">The Height.</param>
        /// <returns>Revolution3d.</returns>
        public static SMT.Revolution3d CreateRectangularTorus(ref SymbolGeometryHelper symbolGeomHlpr, double radius, double sweepAngle, double rectangularWidth, double rectangularLength)
        {
            // The four corners are given in order around the section, centred on the path, with
            // length along X and width along Y.
            List<Position> positions = new List<Position>();
            positions.Add(new Position(-rectangularLength / 2, rectangularWidth / 2, 0));
            positions.Add(new Position(rectangularLength / 2, rectangularWidth / 2, 0));
            positions.Add(new Position(rectangularLength / 2, -rectangularWidth / 2, 0));
            positions.Add(new Position(-rectangularLength / 2, -rectangularWidth / 2, 0));
            // The rectangle is swept about the helper's active frame. A null connection is passed
            // through to the helper.
            Revolution3d prismaticTorus = symbolGeomHlpr.CreateNEdgePrismaticTorus(null, positions, radius, sweepAngle);
            return prismaticTorus;
        }

        /// <summary>
        /// Method to create a hand wheel with spoke
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="gripDiameter">grip diameter parameter.</param>
        /// <param name="spokeDiameter">spoke diameter parameter.</param>
        /// <param name="numberofSpokes">Number of Spokes parameter.</param>
        /// <returns>Collection of BO's</returns>
        public static Collection<BusinessObject> CreateHandWheelWithSpokes(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double height, double gripDiameter, double spokeDiameter, int numberofSpokes)
        {
            //// Backup the original matrix values, set a new matrix and save it    
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<BusinessObject> outputColl = new Collection<BusinessObject>();

            // The hub size comes from the wheel size. For example, a diameter of 0.3 gives a hub
            // diameter of 0.03, and a height of 0.1 gives a hub height of 0.02.
            double hubDiameter = 0.1 * diameter;
            double hubHeight = 0.2 * height;
            ////cap the minimum and maximum grip dia
            if (UtilityFunctions.CompareDoubleLessThan(gripDiameter, 0.015))
            {
                gripDiameter = 0.015;
            }
            if (UtilityFunctions.CompareDoubleGreaterThan(gripDiameter, 0.05))
            {
                gripDiameter = 0.05;
            }
            // Each spoke rises from the hub's half height to the centre of the grip ring. With
            // diameter 0.3, height 0.1, grip 0.02 and hub height 0.02, this is atan(0.08 / 0.14),
            // about 0.519 rad, and the spoke length is 0.14 / cos(0.519), about 0.161.
            double spokeAngle = Math.Atan((height - gripDiameter / 2 - hubHeight / 2) / ((diameter / 2) - gripDiameter / 2));
            double spokeLength = ((diameter / 2) - gripDiameter / 2) / Math.Cos(spokeAngle);

            // The parts are built about the origin in local coordinates. originalMatrix places
            // them afterwards, so the helper's own frame is not used here.
            symbolGeomHlpr.ActivePosition = new Position(0, 0, 0);
            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            //// Create the hub
            var hubBoCylinder = symbolGeomHlpr.CreateCylinder(null, hubDiameter / 2, hubHeight);
            outputColl.Add(hubBoCylinder);

            //// Create the Grip
            symbolGeomHlpr.ActivePosition = new Position(0, height - gripDiameter / 2, -(diameter - gripDiameter) / 2);
            symbolGeomHlpr.SetOrientation(new Vector(1, 0, 0), new Vector(0, 0, 1));
            var torusBO = symbolGeomHlpr.CreateCircularTorus(null, (diameter - gripDiameter) / 2, gripDiameter / 2, 2 * Math.PI);
            outputColl.Add(torusBO);

            //// Create the spokes
            symbolGeomHlpr.SetOrientation(new Vector(Math.Cos(spokeAngle), Math.Sin(spokeAngle), 0), new Vector(Math.Cos(Math.PI / 2 + spokeAngle), Math.Sin(Math.PI / 2 + spokeAngle), 0));
            for (int i = 0; i < numberofSpokes; i++)
            {
                // The start position is set again on every pass, in case CreateCylinder moved it.
                symbolGeomHlpr.ActivePosition = new Position(0, hubHeight / 2, 0);
                var spokeBoCylinder = symbolGeomHlpr.CreateCylinder(null, spokeDiameter / 2, spokeLength);
                var matrixVar = new Matrix4X4();
                matrixVar.SetIdentity();
                // Spokes are spread evenly about the local Y axis. For example, 4 spokes are
                // placed at 0, 90, 180 and 270 degrees.
                matrixVar.Rotate(2 * i * Math.PI / numberofSpokes, new Vector(0, 1, 0), new Position(0, 0, 0));
                spokeBoCylinder.Transform(matrixVar);
                outputColl.Add(spokeBoCylinder);
            }

            // This last position and orientation is overwritten by SetActiveMatrix below.
            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            symbolGeomHlpr.ActivePosition = new Position((diameter - gripDiameter) / 2, height - gripDiameter / 2, 0);

            // Every part is moved from local coordinates into the caller's frame in one pass after
            // all of them are built.
            foreach (BusinessObject outputBo in outputColl)
            {
                ((Geometry3d)outputBo).Transform(originalMatrix);
            }

            //// Reset the matrix back to the original matrix
            symbolGeomHlpr.SetActiveMatrix(originalMatrix);

            return outputColl;
        }

        /// <summary>
        /// Method to Create Mitered Circular Torus.
        /// </summary>
        /// <param name="symbolGeomHlpr">The symbol geom HLPR.</param>
        /// <param name="numMiterCuts">The number miter cuts.</param>
        /// <param name="bendRadius">The bend radius.</param>
        /// <param name="bendAngle">The bend angle.</param>
        /// <param name="cylinderDia">The cylinder dia.</param>
        /// <returns>Collection.</returns>
        public static Collection<BusinessObject> CreateMiteredCircularTorus(ref SymbolGeometryHelper symbolGeomHlpr, long numMiterCuts, double bendRadius, double bendAngle, double cylinderDia)
        {
            ////Hard point of position and orientation for input
            Position startPosition = new Position(symbolGeomHlpr.ActivePosition);
            Vector dirVec = new Vector(symbolGeomHlpr.ActivePrimary);
            Vector bendDir = new Vector(symbolGeomHlpr.ActiveSecondary);

            Collection<BusinessObject> returnValues = new Collection<BusinessObject>();
            Circle3d startCircle = new Circle3d(startPosition, dirVec, cylinderDia / 2.0);

            // The loop runs from 3 to numMiterCuts + 1, so it adds numMiterCuts - 1 middle
            // segments. With the first and last segments, the path has numMiterCuts + 1 lines.
            long highBoundForMiterCuts = numMiterCuts + 2;

            Collection<ICurve> curveCol = new Collection<ICurve>();
            // Each of the numMiterCuts cuts turns the path by bendAngle / numMiterCuts, and a
            // segment ends halfway through a turn. For example, 2 cuts on a 90 degree bend give
            // incAngle = 22.5 degrees. numMiterCuts must not be zero.
            double incAngle = (bendAngle / (2 * numMiterCuts));
            // The first straight segment runs bendRadius * tan(incAngle) along the start axis.
            // This is the tangent length up to the first cut.
            dirVec.Length = bendRadius * Math.Tan(incAngle);
            curveCol.Add(new Line3d(startPosition, startPosition.Offset(dirVec)));
            double lastSegmentAngle = incAngle;
            double midBoundaryRatio = Math.Abs(incAngle);
            // midBoundary is the distance from the bend centre to a mitre corner. With bendRadius
            // 1 and incAngle 22.5 degrees it is 1 / cos(22.5 degrees), about 1.082.
            double midBoundary = bendRadius / Math.Cos(midBoundaryRatio);
            Position endPos = new Position(startPosition.X + dirVec.X, startPosition.Y + dirVec.Y, startPosition.Z + dirVec.Z);
            Position newEndPos = new Position(startPosition.X + dirVec.X, startPosition.Y + dirVec.Y, startPosition.Z + dirVec.Z);
            for (long i = 3; i <= highBoundForMiterCuts - 1; i++)
            {
                if (i != 3)
                {
                    endPos = new Position(newEndPos.X, newEndPos.Y, newEndPos.Z);
                }
                // Each corner is 2 * incAngle further round the bend than the one before. The
                // coordinates are then measured from the start point along the primary and
                // secondary axes.
                lastSegmentAngle = lastSegmentAngle + incAngle * 2;
                dirVec.Length = midBoundary * Math.Sin(lastSegmentAngle);
                bendDir.Length = bendRadius - midBoundary * Math.Cos(lastSegmentAngle);
                newEndPos = new Position(startPosition.Offset(dirVec).Offset(bendDir));
                curveCol.Add(new Line3d(endPos, newEndPos));
            }
            // The last segment ends at the true bend end point, at bendAngle round an arc of
            // radius bendRadius.
            dirVec.Length = bendRadius * Math.Sin(bendAngle);
            bendDir.Length = bendRadius - bendRadius * Math.Cos(bendAngle);
            curveCol.Add(new Line3d(newEndPos, new Position(startPosition.Offset(dirVec).Offset(bendDir))));

            ComplexString3d endComplexString = new ComplexString3d(curveCol);

            //// create an elbow bo containing a list of projection boBO containing pipe segments creating an elbow
            GeometryServices geometryServices = new GeometryServices();
            Collection<BusinessObject> boEdgeList = new Collection<BusinessObject>();
            // The start circle is swept along the mitred path. The service returns one piece per
            // straight segment, and these are passed back as they are.
            boEdgeList = geometryServices.GetProjectionSurfacesFromCircle(null, endComplexString, startCircle, SweepOptions.SweepArcs);

            foreach (BusinessObject boBO in boEdgeList)
            {
                returnValues.Add(boBO);
            }
            return returnValues;
        }

        /// <summary>
        /// Method to Create rectangular mitered bend.
        /// </summary>
        /// <param name="symbolGeomHlpr">The symbol geom HLPR.</param>
        /// <param name="numMiterCuts">The number miter cuts.</param>
        /// <param name="bendRadius">The bend radius.</param>
        /// <param name="bendAngle">The bend angle.</param>
        /// <param name="rectangularWidth">The height.</param>
        /// <param name="rectangularLength">The Height.</param>
        /// <returns>Collection.</returns>
        public static Collection<object> CreateMiteredRectangularTorus(ref SymbolGeometryHelper symbolGeomHlpr, long numMiterCuts, double bendRadius, double bendAngle, double rectangularWidth, double rectangularLength)
        {
            //// Hard point of position and orientation for input
            Position startPositionPlus = new Position(symbolGeomHlpr.ActivePosition);
            Vector dirVecPlus = new Vector(symbolGeomHlpr.ActivePrimary);
            Vector bendDirPlus = new Vector(symbolGeomHlpr.ActiveSecondary);
            // Width runs along the cross product of the bend direction and the primary axis.
            // Length runs along the opposite cross product.
            Vector widthDirVecPlus = new Vector(bendDirPlus.Cross(dirVecPlus));
            Vector lengthDirVecPlus = new Vector(dirVecPlus.Cross(bendDirPlus));
            Position startPositionMinus = new Position(symbolGeomHlpr.ActivePosition);
            Vector dirVecMinus = new Vector(symbolGeomHlpr.ActivePrimary);
            Vector widthDirVecMinus = new Vector(widthDirVecPlus.Cross(dirVecMinus));

            Position newEndPosPlus = new Position();
            Position newEndPosMinus = new Position();

            Collection<object> returnValues = new Collection<object>();

            ////Find the maximum number of mitered cuts
            long highBoundForMiterCuts = numMiterCuts + 2;

            double actualBendRadius = bendRadius;

            Collection<ICurve> endComplexCurveCollPlus = new Collection<ICurve>();
            Collection<ICurve> endComplexCurveCollMinus = new Collection<ICurve>();

            ////Calculate for Plus Complex String
            bendRadius = bendRadius - rectangularLength / 2.0;
            double incAnglePlus = (bendAngle / (2 * numMiterCuts));
            dirVecPlus.Length = bendRadius * Math.Tan(incAnglePlus);

            //// There are as many line segments as the user has created extra line segments representation
            bendDirPlus.Length = rectangularLength / 2;
            widthDirVecPlus.Length = rectangularWidth / 2;
            // The start of the plus path is moved by half the length towards the bend and half the
            // width sideways.
            startPositionPlus = startPositionPlus.Offset(bendDirPlus).Offset(widthDirVecPlus);

            endComplexCurveCollPlus.Add(new Line3d(startPositionPlus, startPositionPlus.Offset(dirVecPlus)));


            double lastSegmentAnglePlus = incAnglePlus;
            double midBoundaryRatioPlus = incAnglePlus;
            double midBoundaryPlus = bendRadius / Math.Cos(midBoundaryRatioPlus);

            Position endPosPlus = new Position(startPositionPlus.X + dirVecPlus.X, startPositionPlus.Y + dirVecPlus.Y, startPositionPlus.Z + dirVecPlus.Z);
            Position newStartPosPlus = new Position(startPositionPlus.X + dirVecPlus.X, startPositionPlus.Y + dirVecPlus.Y, startPositionPlus.Z + dirVecPlus.Z);

            for (long iNumber = 3; iNumber <= highBoundForMiterCuts - 1; iNumber++)
            {
                if (iNumber != 3)
                {
                    endPosPlus = new Position(newStartPosPlus.X, newStartPosPlus.Y, newStartPosPlus.Z);
                }

                lastSegmentAnglePlus = lastSegmentAnglePlus + (incAnglePlus * 2);
                dirVecPlus.Length = midBoundaryPlus * Math.Sin(lastSegmentAnglePlus);
                bendDirPlus.Length = bendRadius - ((midBoundaryPlus) * Math.Cos(lastSegmentAnglePlus));
                newStartPosPlus = startPositionPlus.Offset(bendDirPlus).Offset(dirVecPlus);
                endComplexCurveCollPlus.Add(new Line3d(endPosPlus, newStartPosPlus));
            }
            dirVecPlus.Length = bendRadius * Math.Sin(bendAngle);
            bendDirPlus.Length = bendRadius - (bendRadius * Math.Cos(bendAngle));
            newEndPosPlus = startPositionPlus.Offset(dirVecPlus).Offset(bendDirPlus);

            endComplexCurveCollPlus.Add(new Line3d(newStartPosPlus, newEndPosPlus));

            ComplexString3d endComplexStringPlus = new ComplexString3d(endComplexCurveCollPlus);
            // A second copy of each path is kept. It is moved by the full width later to form the
            // opposite face.
            ComplexString3d backupEndComplexStringPlus = new ComplexString3d(endComplexCurveCollPlus);

            //// Calculate for minus Complex String */
            bendRadius = actualBendRadius + rectangularLength / 2.0;
            incAnglePlus = (bendAngle / (2 * numMiterCuts));
            dirVecMinus.Length = bendRadius * Math.Tan(incAnglePlus);

            //// There are as many line segments as the user has created extra line segments representation
            widthDirVecMinus.Length = rectangularLength / 2;
            startPositionMinus = startPositionMinus.Offset(widthDirVecMinus).Offset(widthDirVecPlus);

            endComplexCurveCollMinus.Add(new Line3d(startPositionMinus, startPositionMinus.Offset(dirVecMinus)));
            lastSegmentAnglePlus = incAnglePlus;
            midBoundaryRatioPlus = incAnglePlus;
            midBoundaryPlus = bendRadius / Math.Cos(midBoundaryRatioPlus);
            endPosPlus = startPositionMinus.Offset(dirVecMinus);
            newStartPosPlus = startPositionMinus.Offset(dirVecMinus);


            for (long iNumber = 3; iNumber <= highBoundForMiterCuts - 1; iNumber++)
            {
                if (iNumber != 3)
                {
                    endPosPlus = new Position(newStartPosPlus.X, newStartPosPlus.Y, newStartPosPlus.Z);
                }

                lastSegmentAnglePlus = lastSegmentAnglePlus + (incAnglePlus * 2);
                dirVecMinus.Length = midBoundaryPlus * Math.Sin(lastSegmentAnglePlus);
                bendDirPlus.Length = bendRadius - ((midBoundaryPlus) * Math.Cos(lastSegmentAnglePlus));
                newStartPosPlus = startPositionMinus.Offset(dirVecMinus).Offset(bendDirPlus);
                endComplexCurveCollMinus.Add(new Line3d(endPosPlus, newStartPosPlus));
            }
            dirVecMinus.Length = bendRadius * Math.Sin(bendAngle);
            bendDirPlus.Length = bendRadius - bendRadius * Math.Cos(bendAngle);
            newEndPosMinus = startPositionMinus.Offset(dirVecMinus).Offset(bendDirPlus);
            endComplexCurveCollMinus.Add(new Line3d(newStartPosPlus, newEndPosMinus));
            ComplexString3d endComplexStringMinus = new ComplexString3d(endComplexCurveCollMinus);
            ComplexString3d backupEndComplexStringMinus = new ComplexString3d(endComplexCurveCollMinus);

            Line3d startLinePlus = new Line3d(startPositionPlus, startPositionMinus);
            Line3d endLinePlus = new Line3d(newEndPosPlus, newEndPosMinus);

            //// Create Bounding Box
            returnValues.Add(CreateProjection(startLinePlus, lengthDirVecPlus, rectangularWidth, true));
            returnValues.Add(CreateProjection(endLinePlus, lengthDirVecPlus, rectangularWidth, true));

            var toTranform = new Matrix4X4();
            // The copies are shifted by rectangularWidth along the length direction, so the
            // original and copy bound the section on both sides.
            lengthDirVecPlus.Length = rectangularWidth;
            toTranform.SetIdentity();
            toTranform.Translate(lengthDirVecPlus);
            backupEndComplexStringMinus.Transform(toTranform);
            toTranform.SetIdentity();
            toTranform.Translate(lengthDirVecPlus);
            backupEndComplexStringPlus.Transform(toTranform);

            //// end face
            returnValues.Add(CreateRuledSurface(endComplexStringPlus, backupEndComplexStringPlus, true));
            //// start face
            returnValues.Add(CreateRuledSurface(backupEndComplexStringMinus, endComplexStringMinus, true));
            //// side face1
            returnValues.Add(CreateRuledSurface(backupEndComplexStringPlus, backupEndComplexStringMinus, true));
            //// side face2
            returnValues.Add(CreateRuledSurface(endComplexStringMinus, endComplexStringPlus, true));

            return returnValues;
        }

        /// <summary>
        /// Method to create a Maintenance Volume Box for Valve.
        /// </summary>
        /// <param name="pipeComponent">The pipe component.</param>
        /// <param name="valveMaintenanceLength1">The direct property valveMaintenanceLength1.</param>
        /// <param name="valveMaintenanceLength2">The direct property valveMaintenanceLength2.</param>
        /// <param name="valveMaintenanceHeight1">The direct property valveMaintenanceHeight1.</param>
        /// <param name="valveMaintenanceHeight2">The direct property valveMaintenanceHeight2.</param>
        /// <param name="valveMaintenanceWidth1">The direct property valveMaintenanceWidth1.</param>
        /// <param name="valveMaintenanceWidth2">The direct property valveMaintenanceWidth2.</param>
        /// <param name="offfsetFrmValCen">This property gets the offset from the valve center.</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateMaintenanceVolumeForValve(PipeComponent pipeComponent, double valveMaintenanceLength1,
            double valveMaintenanceLength2,
            double valveMaintenanceHeight1,
            double valveMaintenanceHeight2,
            double valveMaintenanceWidth1,
            double valveMaintenanceWidth2,
            double offfsetFrmValCen)
        {
            // When the component has an operator, the top of the box is set by offfsetFrmValCen
            // instead of valveMaintenanceHeight2.
            double height2 = UtilityFunctions.CheckOperatorExists(pipeComponent) ? offfsetFrmValCen : valveMaintenanceHeight2;
            Position stPoint = new Position(-valveMaintenanceLength1, -valveMaintenanceHeight1, -valveMaintenanceWidth1);
            Position enPoint = new Position(valveMaintenanceLength2, height2, valveMaintenanceWidth2);
            // A box with zero size on any axis would be flat, so a coordinate that matches its
            // partner is moved by 0.0001 to keep the box solid.
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.X, enPoint.X)) //// This is to fix a bug to avoid intersection.
            {
                stPoint.X = enPoint.X + 0.0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Y, enPoint.Y))
            {
                stPoint.Y = enPoint.Y + 0.0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Z, enPoint.Z))
            {
                stPoint.Z = enPoint.Z + 0.0001;
            }
            SMT.Projection3d maintenanceVolume = CreateBox(stPoint, enPoint);
            return maintenanceVolume;
        }

        /// <summary>
        /// Method to create a Maintenance Volume Box for Instrument.
        /// </summary>
        /// <param name="instrumentMaintenanceLength1">The direct property instrumentMaintenanceLength1.</param>
        /// <param name="instrumentMaintenanceLength2">The direct property instrumentMaintenanceLength2.</param>
        /// <param name="instrumentMaintenanceHeight1">The direct property instrumentMaintenanceHeight1.</param>
        /// <param name="instrumentMaintenanceHeight2">The direct property instrumentMaintenanceHeight2.</param>
        /// <param name="instrumentMaintenanceWidth1">The direct property instrumentMaintenanceWidth1.</param>
        /// <param name="instrumentMaintenanceWidth2">The direct property instrumentMaintenanceWidth2.</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateMaintenanceVolumeForInstrument(double instrumentMaintenanceLength1,
            double instrumentMaintenanceLength2,
            double instrumentMaintenanceHeight1,
            double instrumentMaintenanceHeight2,
            double instrumentMaintenanceWidth1,
            double instrumentMaintenanceWidth2)
        {
            // For instruments, the Y values are mirrored compared with the valve box: Height1 is
            // positive at the start and Height2 is negative at the end.
            Position stPoint = new Position(-instrumentMaintenanceLength1, instrumentMaintenanceHeight1, -instrumentMaintenanceWidth1);
            Position enPoint = new Position(instrumentMaintenanceLength2, -instrumentMaintenanceHeight2, instrumentMaintenanceWidth2);
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.X, enPoint.X)) //// This is to fix a bug to avoid intersection.
            {
                stPoint.X = enPoint.X + 0.0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Y, enPoint.Y)) //// This is to avoid divide by 0 exception while connecting to positioning plate.
            {
                stPoint.Y = enPoint.Y + 0.0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Z, enPoint.Z))
            {
                stPoint.Z = enPoint.Z + 0.0001;
            }
            SMT.Projection3d maintenanceVolume = CreateBox(stPoint, enPoint);
            return maintenanceVolume;
        }

        /// <summary>
        /// Method to create a Maintenance Volume Box for Actuator.
        /// </summary>
        /// <param name="actuatorMaintenanceLength1">The direct property actuatorMaintenanceLength1.</param>
        /// <param name="actuatorMaintenanceLength2">The direct property actuatorMaintenanceLength2.</param>
        /// <param name="actuatorMaintenanceHeight">The direct property actuatorMaintenanceHeight.</param>
        /// <param name="actuatorMaintenanceWidth1">The direct property actuatorMaintenanceWidth1.</param>
        /// <param name="actuatorMaintenanceWidth2">The direct property actuatorMaintenanceWidth2.</param>
        /// <param name="offsetFrmValCen">This property gets the offsetFrmValCen.</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateMaintenanceVolumeForActuator(double actuatorMaintenanceLength1,
            double actuatorMaintenanceLength2,
            double actuatorMaintenanceHeight,
            double actuatorMaintenanceWidth1,
            double actuatorMaintenanceWidth2,
            double offsetFrmValCen)
        {
            // For actuators, the box runs in Y from actuatorMaintenanceHeight down to
            // offsetFrmValCen.
            Position stPoint = new Position(-actuatorMaintenanceLength1, actuatorMaintenanceHeight, -actuatorMaintenanceWidth1);
            Position enPoint = new Position(actuatorMaintenanceLength2, offsetFrmValCen, actuatorMaintenanceWidth2);
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.X, enPoint.X)) //// This is to fix a bug to avoid intersection.
            {
                stPoint.X = enPoint.X + 0.0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Y, enPoint.Y)) //// This is to avoid divide by 0 exception while connecting to positioning plate.
            {
                stPoint.Y = enPoint.Y + .0001;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(stPoint.Z, enPoint.Z))
            {
                stPoint.Z = enPoint.Z + 0.0001;
            }
            SMT.Projection3d maintenanceVolume = CreateBox(stPoint, enPoint);
            return maintenanceVolume;
        }

        /// <summary>
        /// Method to create a Projected Ellipse.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="majorAxisLength">Major Axis parameter.</param>
        /// <param name="semiMinorAxisHeight">Semi-Minor Axis parameter.</param>
        /// <param name="depth">depth of the body.</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateProjectedEllipse(ref SymbolGeometryHelper symbolGeomHlpr, double majorAxisLength, double semiMinorAxisHeight, double depth)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);
            Collection<ICurve> curvesCol = new Collection<ICurve>();

            //// Define position for base of line string.
            Position pos1 = new Position(-majorAxisLength / 2, 0, -depth / 2);
            Position pos2 = new Position(majorAxisLength / 2, 0, -depth / 2);

            //// Create Line string.
            Line3d bottomLine = new Line3d(pos1, pos2);
            curvesCol.Add(bottomLine);

            //// define required vectors for elliptical arc.
            Vector normvec = new Vector(0, 0, 1);
            Vector dirvec = new Vector(majorAxisLength / 2, 0, 0);
            Position centerPos = new Position(0, 0, -depth / 2);
            // The ratio is the semi-minor axis over the semi-major axis. For example, a length of
            // 0.4 and a height of 0.1 give 2 * 0.1 / 0.4 = 0.5.
            double ratio = 2 * semiMinorAxisHeight / majorAxisLength;

            //// Define required positions
            EllipticalArc3d testEllArc = CreateEllipticalArc(centerPos, normvec,
                                        dirvec, ratio, 0, System.Math.PI);
            curvesCol.Add(testEllArc);

            //// Create complexstring after multiple Ellipse
            ComplexString3d curves = new ComplexString3d(curvesCol);

            //// Create the projection.
            SMT.Projection3d ellipticalCyl = CreateProjection(curves, normvec, depth, true);

            ellipticalCyl.Transform(originalMatrix);
            return ellipticalCyl;
        }

        /// <summary>
        /// Method to create a Hemisphere Revolution.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="radius">Radius of the body.</param>
        /// <returns>A Revolution3d.</returns>
        public static SMT.Revolution3d CreateHemisphere(ref SymbolGeometryHelper symbolGeomHlpr, double radius)
        {
            //// Backup the original matrix values, set a new matrix and save it
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<ICurve> curvesCol = new Collection<ICurve>();

            //// define start and end positions
            Position sPosition = new Position(0, 0, 0);
            Position ePosition = new Position(radius, 0, 0);
            Line3d profileLine = new Line3d(sPosition, ePosition);
            curvesCol.Add(profileLine);

            //// define start and end positions
            sPosition = new Position(ePosition);
            Position center = new Position(0, 0, 0);
            ePosition.Set(0, radius, 0);
            Vector normvec = new Vector(0, 0, 1);
            Arc3d profileArc = new Arc3d(center, normvec, sPosition, ePosition);
            curvesCol.Add(profileArc);

            //// Create complexstring after multiple Arcs
            ComplexString3d curves = new ComplexString3d(curvesCol);
            Vector revAxis = new Vector(0, 1, 0);

            ////create the revolution
            Revolution3d profileRevolution = CreateRevolution(curves, revAxis, center, 2 * Math.PI, true);
            profileRevolution.Transform(originalMatrix);
            return profileRevolution;
        }
        /// <summary>
        /// Method to Create Projected Shape-Type 1 Quarter Valve.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">Length of the body.</param>
        /// <param name="height1">Height1 of the left inner face.</param>
        /// <param name="height2">Height2 of the right inner face.</param>
        /// <param name="depth">depth of the body.</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreateProjectedShapeType1(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height1, double height2, double depth)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<Position> posCol = new Collection<Position>();

            //// Define position for base of line string.
            posCol.Add(new Position(length / 2, 0, -depth / 2));
            posCol.Add(new Position(-length / 2, 0, -depth / 2));
            posCol.Add(new Position(-length / 2, height1, -depth / 2));
            posCol.Add(new Position(length / 2, height2, -depth / 2));
            posCol.Add(new Position(length / 2, 0, -depth / 2));

            //// Define position for base of line string.
            LineString3d bodyCollLineString = new LineString3d(posCol);
            Vector normvec = new Vector(0, 0, 1);
            //// Create the projection.
            SMT.Projection3d projectionCenterPos= CreateProjection(bodyCollLineString, normvec, depth, true);
     
            projectionCenterPos.Transform(originalMatrix);
            return projectionCenterPos;
        }
        /// <summary>
        /// Method to Create a Projected Ring, for lugs, etc.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="outsideDiameter">Outside diameter parameter.</param>
        /// <param name="insideDiameter">inside Diameter parameter.</param>
        /// <param name="depth">depth of the body.</param>
        /// <returns>Revolution3d.</returns>
        public static SMT.Revolution3d CreateProjectedRing(ref SymbolGeometryHelper symbolGeomHlpr, double outsideDiameter, double insideDiameter, double depth)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<Position> posCol = new Collection<Position>();

            //// Define position for base of line string.
            posCol.Add(new Position(insideDiameter / 2, 0, -depth / 2));
            posCol.Add(new Position(outsideDiameter / 2, 0, -depth / 2));
            posCol.Add(new Position(outsideDiameter / 2, 0, depth / 2));
            posCol.Add(new Position(insideDiameter / 2, 0, depth / 2));
            posCol.Add(new Position(insideDiameter / 2, 0, -depth / 2));
            Position center = new Position(0, 0, 0);
            Vector normvec = new Vector(0, 0, 1);
            LineString3d bodyCollLineString = new LineString3d(posCol);

            //// Create the revolution.
            Revolution3d ringRevolution = CreateRevolution(bodyCollLineString, normvec, center, 2 * System.Math.PI, true);

            ringRevolution.Transform(originalMatrix);
            return ringRevolution;
        }

        /// <summary>
        /// Method to create a Cylinder with Elliptical Heads.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="totalHeight">total Height parameter.</param>
        /// <param name="cylinderHeight">Height of the cylinder parameter.</param>
        /// <param name="headHeight">Height of the head parameter.</param>
        /// <returns>A Revolution3d.</returns>
        public static SMT.Revolution3d CreateCylinderwithElliipticalHead(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double? totalHeight, double cylinderHeight, double? headHeight)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Set the coordinate system to be used and create all the position and vectors required
            Vector xAxisVector = new Vector(1, 0, 0);
            Vector yAxisVector = new Vector(0, 1, 0);
            Vector zAxisVector = new Vector(0, 0, 1);
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();

            // When totalHeight is given, it overrides headHeight with totalHeight -
            // cylinderHeight. One of the two must be set, because headHeight.Value is read below.
            if (totalHeight != null)
            {
                headHeight = totalHeight - cylinderHeight;
            }

            //// create curves that will be revolved around the x axis
            //// create long horizontal line that will be the center of
            //// revolution
            startPosition = new Position(0, 0, 0);
            endPosition = new Position(diameter / 2, 0, 0);
            Line3d line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);

            //// create short vertical line
            startPosition = new Position(endPosition);
            endPosition.Set(diameter / 2, cylinderHeight, 0);
            Line3d line2 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line2);

            //// create quarter elliptical arc
            //// create vectors to work with (need to be perpendicular)
            xAxisVector = new Vector(diameter / 2, 0, 0);
            zAxisVector = new Vector(0, 0, 1);

            //// create the elliptical arc
            double ratio = 2 * headHeight.Value / diameter; //// ratio of the minor to major axis
            centerPosition = new Position(0, cylinderHeight, 0);
            EllipticalArc3d arcTop = new EllipticalArc3d(centerPosition, zAxisVector,
                                                           xAxisVector, ratio,
                                                           0, (System.Math.PI / 2));
            curveCollection.Add(arcTop);

            //// create the revolution
            ComplexString3d cornersString = new ComplexString3d(curveCollection);
            // The revolution axis passes through centerPosition. That point lies on Y, so the body
            // is still turned about the Y axis.
            Revolution3d plainCylinder = CreateRevolution(cornersString, yAxisVector, centerPosition, 2 * System.Math.PI, true);

            //// Apply the matrix and return the body
            plainCylinder.Transform(originalMatrix);
            return plainCylinder;
        }

        /// <summary>
        /// Method to create a Chamfered Cylinder.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="cornerRadius">cornerRadius parameter.</param>
        /// <returns>A Revolution3d.</returns>
        public static SMT.Revolution3d CreateChamferedCylinder(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double height, double cornerRadius)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Set the coordinate system to be used and create all the position and vectors required
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();

            //// create curves that will be revolved around the y axis
            //// create long horizontal line that will be the center of
            //// revolution
            startPosition = new Position(0, 0, 0);
            endPosition = new Position(diameter / 2, 0, 0);
            Line3d line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);

            //// create long vertical line
            startPosition = new Position(endPosition);
            // The side wall stops cornerRadius below the top, where the rounded corner begins.
            endPosition.Set(diameter / 2, height - cornerRadius, 0);
            Line3d line2 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line2);

            //// create eighth-circle
            centerPosition = new Position((diameter / 2) - cornerRadius, height - cornerRadius, 0);
            startPosition = new Position(endPosition);
            endPosition.Set((diameter / 2) - cornerRadius, height, 0);
            Vector normvec = new Vector(0, 0, 1);
            Arc3d circArc = new Arc3d(centerPosition, normvec, startPosition, endPosition);
            curveCollection.Add(circArc);

            //// create short horizontal line
            startPosition = new Position(endPosition);
            endPosition.Set(0, height, 0);
            Line3d line3 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line3);

            //// create the revolution
            centerPosition.Set(0, 0, 0);
            Vector revAxis = new Vector(0, 1, 0);
            ComplexString3d cornersString = new ComplexString3d(curveCollection);
            Revolution3d chamferedCylinder = CreateRevolution(cornersString, revAxis, centerPosition, 2 * System.Math.PI, true);

            //// Apply the matrix and return the body
            chamferedCylinder.Transform(originalMatrix);
            return chamferedCylinder;
        }

        /// <summary>
        /// Method to create a Chamfered Cylinder.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <returns>A Revolution3d.</returns>
        public static SMT.Revolution3d CreateChamferedCylinder(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double height)
        {
            // The default corner radius is 10 percent of the smaller dimension. For example, a
            // diameter of 0.5 and a height of 0.2 give 0.02.
            double cornerRadius = 0.1 * (Math.Min(diameter, height));

            return CreateChamferedCylinder(ref symbolGeomHlpr, diameter, height, cornerRadius);
        }

        /// <summary>
        /// Method to create a Chamfered Box.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <param name="cornerRadius">corner Radius parameter.</param>
        /// <returns>Projection3d.</returns>
        public static SMT.Projection3d CreateChamferedBox(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double depth, double cornerRadius)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Set the coordinate system to be used and create all the position and vectors required
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();
            Vector normVec = new Vector(0, 0, 1);
            // The profile goes anticlockwise from the bottom edge, with a quarter arc at each
            // corner, and lies at z = -depth / 2 so the box is centred in depth.
            startPosition.Set(-length / 2 + cornerRadius, 0, -depth / 2);
            endPosition.Set(length / 2 - cornerRadius, 0, -depth / 2);
            Line3d line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);

            startPosition = new Position(endPosition);
            centerPosition.Set(length / 2 - cornerRadius, cornerRadius, -depth / 2);
            endPosition.Set(length / 2, cornerRadius, -depth / 2);
            Arc3d profileArc = new Arc3d(centerPosition, normVec, startPosition, endPosition);
            curveCollection.Add(profileArc);

            startPosition = new Position(endPosition);
            endPosition.Set(length / 2, height - cornerRadius, -depth / 2);//// y
            Line3d line2 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line2);

            startPosition = new Position(endPosition);
            centerPosition.Set(length / 2 - cornerRadius, height - cornerRadius, -depth / 2);
            endPosition.Set(length / 2 - cornerRadius, height, -depth / 2);
            profileArc = new Arc3d(centerPosition, normVec, startPosition, endPosition);
            curveCollection.Add(profileArc);

            startPosition = new Position(endPosition);
            endPosition.Set(-length / 2 + cornerRadius, height, -depth / 2);
            line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);

            startPosition = new Position(endPosition);
            centerPosition.Set(-length / 2 + cornerRadius, height - cornerRadius, -depth / 2);
            endPosition.Set(-length / 2, height - cornerRadius, -depth / 2);
            profileArc = new Arc3d(centerPosition, normVec, startPosition, endPosition);
            curveCollection.Add(profileArc);

            startPosition = new Position(endPosition);
            endPosition.Set(-length / 2, cornerRadius, -depth / 2);
            line2 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line2);

            startPosition = new Position(endPosition);
            centerPosition.Set(-length / 2 + cornerRadius, cornerRadius, -depth / 2);
            endPosition.Set(-length / 2 + cornerRadius, 0, -depth / 2);
            profileArc = new Arc3d(centerPosition, normVec, startPosition, endPosition);
            curveCollection.Add(profileArc);

            ComplexString3d chamferedBoxComplexString = new ComplexString3d(curveCollection);

            //// Create Chamfered Box.
            SMT.Projection3d chamferedBox = CreateProjection(chamferedBoxComplexString, normVec, depth, true);

            chamferedBox.Transform(originalMatrix);
            return chamferedBox;
        }

        /// <summary>
        /// Method to create a Chamfered Box.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <returns>Projection3d.</returns>
        public static SMT.Projection3d CreateChamferedBox(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double depth)
        {
            // The default corner radius is 10 percent of the smaller of height and length.
            double cornerRadius = 0.1 * (Math.Min(height, length));

            return CreateChamferedBox(ref symbolGeomHlpr, length, height, depth, cornerRadius);
        }

        /// <summary>
        /// Method to create a Saddle Revolution.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="outsideRadius">outside Radius parameter.</param>
        /// <param name="insideRadius">inside Radius parameter.</param>
        /// <param name="thickness">thickness parameter.</param>
        /// <param name="depth">depth of the body.</param>
        /// <param name="startAngle">start angle of the body.</param>
        /// <param name="sweepAngle">sweep angle of the body.</param>
        /// <returns>Projection3d.</returns>
        public static Projection3d CreateSaddle(ref SymbolGeometryHelper symbolGeomHlpr, System.Nullable<double> outsideRadius, System.Nullable<double> insideRadius, System.Nullable<double> thickness, double depth, double startAngle, double sweepAngle)
        {
            //// User centered values.
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            double innerRadius = 0.0;
            double outerRadius = 0.0;
            // Two of the three values fix the third. If only insideRadius and thickness are given,
            // outerRadius is inside + thickness. If both radii are given, thickness is ignored.
            if (!outsideRadius.HasValue)
            {
                innerRadius = insideRadius.Value;
                outerRadius = innerRadius + thickness.Value;
            }
            else if (!insideRadius.HasValue)
            {
                outerRadius = outsideRadius.Value;
                innerRadius = outerRadius - thickness.Value;
            }
            else
            {
                innerRadius = insideRadius.Value;
                outerRadius = outsideRadius.Value;
            }

            // The normal is flipped before each arc. The outer arc runs with +Z from startAngle to
            // startAngle + sweepAngle, and the inner arc runs back with -Z. A final flip leaves +Z
            // as the projection direction.
            Vector normVec = new Vector(0, 0, -1);

            Collection<ICurve> curves = new Collection<ICurve>();
            //// Back End
            Position stPosition = new Position(innerRadius * Math.Cos(startAngle), innerRadius * Math.Sin(startAngle), -depth / 2);
            Position enPosition = new Position(outerRadius * Math.Cos(startAngle), outerRadius * Math.Sin(startAngle), -depth / 2);

            Line3d line1 = new Line3d(stPosition, enPosition);
            curves.Add(line1);

            Position centerPosList = new Position(0, 0, -depth / 2);

            stPosition = new Position(enPosition);
            enPosition.Set(outerRadius * Math.Cos(startAngle + sweepAngle), outerRadius * Math.Sin(startAngle + sweepAngle), -depth / 2);
            normVec.Scale(-1);
            Arc3d arc1 = new Arc3d(centerPosList, normVec, stPosition, enPosition);
            curves.Add(arc1);

            stPosition = new Position(enPosition);
            enPosition.Set(innerRadius * Math.Cos(startAngle + sweepAngle), innerRadius * Math.Sin(startAngle + sweepAngle), -depth / 2);

            line1 = new Line3d(stPosition, enPosition);
            curves.Add(line1);

            stPosition = new Position(enPosition);
            enPosition.Set(innerRadius * Math.Cos(startAngle), innerRadius * Math.Sin(startAngle), -depth / 2);
            normVec.Scale(-1);
            Arc3d arc2 = new Arc3d(centerPosList, normVec, stPosition, enPosition);
            curves.Add(arc2);

            normVec.Scale(-1);
            ComplexString3d endCap = new ComplexString3d(curves);

            //// create saddle.
            SMT.Projection3d saddleBody = CreateProjection(endCap, normVec, depth, true);
            saddleBody.Transform(originalMatrix);
            return saddleBody;
        }

        /// <summary>
        /// Method to create a Reducing Symmetric Elbow.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="facetoCenter">Face to Center parameter.</param>
        /// <param name="tangentLength">Tangent Length parameter.</param>
        /// <param name="diameter1">diameter1 parameter.</param>
        /// <param name="diameter2">diameter2 parameter.</param>
        /// <param name="bendRadius">Bend Radius parameter.</param>
        /// <param name="bendAngle">Bend Angle parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static Collection<BusinessObject> CreateReducingSymmetricElbow(ref SymbolGeometryHelper symbolGeomHlpr, double? facetoCenter, double? tangentLength, double diameter1, double diameter2, double? bendRadius, double bendAngle)
        {
            // The symmetric elbow uses the same face-to-centre and tangent values on both ends.
            return CreateReducingAsymmetricElbow(ref symbolGeomHlpr, facetoCenter, facetoCenter, tangentLength, tangentLength, diameter1, diameter2, bendRadius, bendAngle);
        }

        /// <summary>
        /// Method to create a Reducing Asymmetric Elbow.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="face1toCenter">Face 1 to Center parameter.</param>
        /// <param name="face2toCenter">Face 2 to Center parameter.</param>
        /// <param name="tangentLength1">Tangent Length1 parameter.</param>
        /// <param name="tangentLength2">Tangent Length2 parameter.</param>
        /// <param name="diameter1">Diameter1 parameter.</param>
        /// <param name="diameter2">Diameter2 parameter.</param>
        /// <param name="bendRadius">Bend Radius parameter.</param>
        /// <param name="bendAngle">Bend Angle parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static Collection<BusinessObject> CreateReducingAsymmetricElbow(ref SymbolGeometryHelper symbolGeomHlpr, double? face1toCenter, double? face2toCenter, double? tangentLength1, double? tangentLength2, double diameter1, double diameter2, double? bendRadius, double bendAngle)
        {
            //// user centered values
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            double dShortTangentLength = 0.0;
            double dLongTangentLength = 0.0;
            double dShortTangentHeight = 0.0;
            double dLongTangentHeight = 0.0;
            double dFinalBendRadius = 0.0;

            // Each branch covers one pattern of which inputs are given and works out the bend
            // radius and the straight lengths from them. If no pattern matches, every value stays
            // 0. A face-to-centre length equals the tangent height plus R * tan(bendAngle / 2).
            // For example, R 1 and 90 degrees give a bend part of 1, so a face length of 1.5
            // leaves a tangent of 0.5.
            if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dLongTangentHeight = 0.0;
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius != null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dShortTangentHeight = 0.0;
            }
            else if (face1toCenter == null && face2toCenter == null && tangentLength1 != null && tangentLength2 != null && bendRadius != null)
            {
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                // When there are no face lengths, the bend radius is raised to at least half of
                // diameter1 so that the inner wall does not fold back on itself.
                if (dFinalBendRadius < (diameter1 / 2))
                {
                    dFinalBendRadius = (diameter1 / 2);
                }
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                if (dFinalBendRadius < (diameter1 / 2))
                {
                    dFinalBendRadius = (diameter1 / 2);
                }
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                // With only face lengths given, R is chosen so that the shorter face has no
                // tangent, and the longer one keeps the difference.
                dFinalBendRadius = Math.Min(dShortTangentLength, dLongTangentLength) / Math.Tan(bendAngle / 2);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = 0.0;
                dFinalBendRadius = dLongTangentLength / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = 0.0;
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dShortTangentHeight = 0.0;
                dFinalBendRadius = dShortTangentLength / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dShortTangentHeight = 0.0;
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter == null && face2toCenter == null && tangentLength1 == null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentHeight = 0.0;
                dLongTangentHeight = 0.0;
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                if (dFinalBendRadius < (diameter1 / 2))
                {
                    dFinalBendRadius = (diameter1 / 2);
                }
            }

            //// Create BusiBO
            Collection<BusinessObject> boOutputBodyColl = new Collection<BusinessObject>();

            // A straight part is only added when its length is greater than zero. It ends at the
            // bend start, which is at x = -R * tan(bendAngle / 2).
            if (UtilityFunctions.CompareDoubleGreaterThan(dShortTangentHeight, 0))
            {
                UtilityFunctions.SetPosOrien(ref symbolGeomHlpr,
                                             new Position(-(dShortTangentHeight + (dFinalBendRadius * Math.Tan(bendAngle / 2))), 0.0, 0.0),
                                             new Vector(1.0, 0.0, 0.0),
                                             new Vector(0.0, 1.0, 0.0));

                //// create the first cylinder
                SMT.Projection3d cylinderBounding = symbolGeomHlpr.CreateCylinder(null, diameter1 / 2, dShortTangentHeight);
                cylinderBounding.Transform(originalMatrix);
                boOutputBodyColl.Add(cylinderBounding);
            }

            //// create an eccentric bend
            Collection<BusinessObject> boTemplate = new Collection<BusinessObject>();
            // The bend centre is R above the bend start. The bend is drawn in the XY plane,
            // turning towards +Y.
            Position tubeCenP = new Position(-dFinalBendRadius * Math.Tan(bendAngle / 2), dFinalBendRadius, 0.0);
            Position tubeP = new Position(-dFinalBendRadius * Math.Tan(bendAngle / 2), 0.0, 0.0);

            Circle3d inCircle = new Circle3d(tubeP, new Vector(1.0, 0.0, 0.0), diameter1 / 2);
            boTemplate.Add(inCircle);

            tubeP = new Position(dFinalBendRadius * Math.Tan(bendAngle / 2) * Math.Cos(bendAngle), dFinalBendRadius * Math.Tan(bendAngle / 2) * Math.Sin(bendAngle), 0.0);
            Circle3d outCircle = new Circle3d(tubeP, new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0.0), diameter2 / 2);
            boTemplate.Add(outCircle);

            Collection<BusinessObject> boPath = new Collection<BusinessObject>();

            double eLength = dFinalBendRadius - diameter1 / 2;
            double minorAxis = 0.0;

            // The inner wall follows an elliptical arc that joins the two tube sizes. When the
            // ratio is 1 or more, the square root would fail, so a straight line between the two
            // centres is used.
            if (((dFinalBendRadius - diameter2 / 2) * Math.Cos(bendAngle) / (dFinalBendRadius - diameter1 / 2)) < 1)
            {
                minorAxis = ((dFinalBendRadius - diameter2 / 2) * Math.Sin(bendAngle)) / Math.Sqrt(1 - Math.Pow(((dFinalBendRadius - diameter2 / 2) * Math.Cos(bendAngle)) / (dFinalBendRadius - diameter1 / 2), 2));
                // The major axis vector is given as the minor length along X, and the ratio
                // eLength / minorAxis makes the other semi-axis eLength along Y.
                EllipticalArc3d ellipseInner = new EllipticalArc3d(tubeCenP, new Vector(0, 0, 1), new Vector(minorAxis, 0, 0), eLength / minorAxis, -Math.PI / 2, bendAngle);
                boPath.Add(ellipseInner);
            }
            else
            {
                Line3d innerLine = new Line3d(inCircle.Center, outCircle.Center);
                boPath.Add(innerLine);
            }

            eLength = dFinalBendRadius + diameter1 / 2;
            minorAxis = ((dFinalBendRadius + diameter2 / 2) * Math.Sin(bendAngle)) / Math.Sqrt(1 - Math.Pow(((dFinalBendRadius + diameter2 / 2) * Math.Cos(bendAngle)) / (dFinalBendRadius + diameter1 / 2), 2));
            EllipticalArc3d ellipseOuter = new EllipticalArc3d(tubeCenP, new Vector(0, 0, 1), new Vector(minorAxis, 0, 0), eLength / minorAxis, -Math.PI / 2, bendAngle);
            boPath.Add(ellipseOuter);

            // The two circles are skinned along the inner and outer paths. This lets the section
            // change from diameter1 to diameter2 through the bend.
            ReadOnlyCollection<BusinessObject> coll = CreateBySkinning(null, boPath, boTemplate, true);

            foreach (var item in coll)
            {
                Geometry3d boTransformed = (Geometry3d)item;
                boTransformed.Transform(originalMatrix);
                boOutputBodyColl.Add(boTransformed);
            }

            if (UtilityFunctions.CompareDoubleGreaterThan(dLongTangentHeight, 0))
            {
                // The second straight part starts at the bend end and is turned by bendAngle, so
                // it follows on from the bend.
                UtilityFunctions.SetPosOrien(ref symbolGeomHlpr,
                                             new Position((dFinalBendRadius * Math.Tan(bendAngle / 2)) * Math.Cos(bendAngle), (dFinalBendRadius * Math.Tan(bendAngle / 2)) * Math.Sin(bendAngle), 0.0),
                                             new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0.0),
                                             new Vector(-Math.Sin(bendAngle), Math.Cos(bendAngle), 0.0));

                SMT.Projection3d cylinderBounding = symbolGeomHlpr.CreateCylinder(null, diameter2 / 2, dLongTangentHeight);
                cylinderBounding.Transform(originalMatrix);
                boOutputBodyColl.Add(cylinderBounding);
            }

            // SetPosOrien moved the helper, so the caller's frame is put back.
            symbolGeomHlpr.SetActiveMatrix(originalMatrix);
            return boOutputBodyColl;
        }

        /// <summary>
        /// Method to Create Handle.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static ReadOnlyCollection<BusinessObject> CreateHandle(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double diameter)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Create the end-cap for sweeping
            Collection<Position> handleCornerPosCol = new Collection<Position>();
            // The path is an open U in the XY plane whose corners are inset by half the diameter,
            // so the swept tube fits within length and height.
            handleCornerPosCol.Add(new Position(-(length - diameter) / 2, 0, 0));
            handleCornerPosCol.Add(new Position(-(length - diameter) / 2, height - diameter / 2, 0));
            handleCornerPosCol.Add(new Position((length - diameter) / 2, height - diameter / 2, 0));
            handleCornerPosCol.Add(new Position((length - diameter) / 2, 0, 0));
            Vector Normvec = new Vector(0, 1, 0);
            LineString3d handleRad = new LineString3d(handleCornerPosCol);
            Position handleCircCenter = new Position(-(length - diameter) / 2, 0, 0);
            Circle3d handleCirc = new Circle3d(handleCircCenter, Normvec, diameter / 2);

            // The circle lies at the first corner, facing along +Y, so the sweep starts by rising
            // up the first leg.
            ReadOnlyCollection<BusinessObject> boHandle = CreateBySingleSweepWCaps(null, handleRad, handleCirc, SkinningCornerOptions.CircularCorner, SkinningBreakOptions.DoNotBreak, SkinningCrossSectionStart.StartAtTraceBeg, true);

            // The transformed items are the ones in the returned collection, so the caller gets
            // them already placed.
            foreach (var item in boHandle)
            {
                Geometry3d boHandleTransformed = (Geometry3d)item;
                boHandleTransformed.Transform(originalMatrix);
            }

            return boHandle;
        }

        /// <summary>
        /// Method to create a Lug.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <param name="holeDiameter">hole Diameter parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static Collection<BusinessObject> CreateLug(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double depth, double holeDiameter)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<ICurve> arcPosCol = new Collection<ICurve>();
            Collection<ICurve> holePosCol = new Collection<ICurve>();
            Collection<BusinessObject> boArchBox = new Collection<BusinessObject>();

            Position bCP1 = new Position(-length / 2, 0, -depth / 2);
            Position bCP2 = new Position(length / 2, 0, -depth / 2);
            Line3d bLine = new Line3d(bCP1, bCP2);
            arcPosCol.Add(bLine);

            Position arcCenP = new Position(0, 0, -depth / 2);
            Vector axisMaj = new Vector(length / 2, 0, 0);
            Vector normVec = new Vector(0, 0, 1);

            //// create the elliptical arc
            double ratio = 2 * height / length; //// ratio of the minor to major axis
            EllipticalArc3d aEllipse1 = new EllipticalArc3d(arcCenP, normVec, axisMaj, ratio, 0, Math.PI);

            arcPosCol.Add(aEllipse1);

            // The hole is centred at half the height of the arch.
            arcCenP.Set(0, height / 2, -depth / 2);
            Circle3d hCircle = new Circle3d(arcCenP, normVec, holeDiameter / 2);
            holePosCol.Add(hCircle);

            ComplexString3d archComplexString = new ComplexString3d(arcPosCol);
            ComplexString3d holeComplexString = new ComplexString3d(holePosCol);

            Plane3d archPlane = CreatePlane(archComplexString);
            archPlane.AddHole(holeComplexString);
            boArchBox.Add(archPlane);

            var toTranform = new Matrix4X4();
            toTranform.SetIdentity();
            normVec.Length = depth;
            toTranform.Translate(normVec);
            // The far face is built from copies of the curves moved by depth along +Z, so the near
            // face keeps its own curves.
            ComplexString3d archComplexString2 = new ComplexString3d(arcPosCol);
            ComplexString3d holeComplexString2 = new ComplexString3d(holePosCol);
            archComplexString2.Transform(toTranform);
            holeComplexString2.Transform(toTranform);

            Plane3d archPlane2 = CreatePlane(archComplexString2);
            archPlane2.AddHole(holeComplexString2);
            boArchBox.Add(archPlane2);

            //// Create Side Surface of the Body.
            SMT.Projection3d archBoxSide1 = CreateProjection(archComplexString, normVec, depth, false);
            SMT.Projection3d archBoxSide2 = CreateProjection(holeComplexString, normVec, depth, false);

            boArchBox.Add(archBoxSide1);
            boArchBox.Add(archBoxSide2);

            foreach (var item in boArchBox)
            {
                Geometry3d boTransformed = (Geometry3d)item;
                boTransformed.Transform(originalMatrix);
            }

            return boArchBox;
        }

        /// <summary>
        /// Method to create a Circular to Flat Oval Transition.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <returns>A Ruled3d.</returns>
        public static Ruled3d CreateCirculartoFlatOvalTransition(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double depth, double diameter)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<ICurve> arcPosCol = new Collection<ICurve>();
            Collection<ICurve> endArcPosCol = new Collection<ICurve>();

            ////Center of the arc.
            Position centerPoint = new Position(0, 0, 0);
            double arcAngle;

            // arcAngle splits the round end into four arcs. When height equals depth it is 45
            // degrees.
            if (height > depth)
            {
                arcAngle = Math.Atan((height - depth) / (depth));
            }
            else if (height < depth)
            {
                arcAngle = Math.Atan(height / (depth - height));
            }
            else
            {
                arcAngle = Math.PI / 4;
            }

            Vector tVector = new Vector(1, 0, 0);
            // All arcs share the -X normal. The same vector is used for the oval end, so both
            // outlines run in the same direction for the ruled surface.
            tVector.Scale(-1);
            Position stPoint = new Position(0, (diameter * Math.Sin(-arcAngle)) / 2, (diameter * Math.Cos(-arcAngle)) / 2);
            Position enPoint = new Position(0, (diameter * Math.Sin(arcAngle)) / 2, (diameter * Math.Cos(arcAngle)) / 2);
            Arc3d arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
            arcPosCol.Add(arc1);

            stPoint = new Position(enPoint);
            enPoint.Set(0, (diameter * Math.Sin(Math.PI - arcAngle)) / 2, (diameter * Math.Cos(Math.PI - arcAngle)) / 2);
            arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
            arcPosCol.Add(arc1);

            stPoint = new Position(enPoint);
            enPoint.Set(0, (diameter * Math.Sin(Math.PI + arcAngle)) / 2, (diameter * Math.Cos(Math.PI + arcAngle)) / 2);
            arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
            arcPosCol.Add(arc1);

            stPoint = new Position(enPoint);
            enPoint.Set(0, (diameter * Math.Sin(-arcAngle)) / 2, (diameter * Math.Cos(-arcAngle)) / 2);
            arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
            arcPosCol.Add(arc1);

            ////Creating End Plate
            ComplexString3d startPosCol = new ComplexString3d(arcPosCol);

            ////Moving one Face Distance
            symbolGeomHlpr.MoveAlongAxis(length, SymbolGeometryHelper.AxisDirection.X);
            centerPoint = new Position(length, 0, 0);
            // If height is greater than depth, the oval's straight sides run along Y. If height is
            // less than depth, they run along Z. If they are equal, the end is an ellipse drawn
            // with the same four arcs.
            if (height > depth)
            {
                stPoint = new Position(); enPoint = new Position();
                stPoint.Set(length, -((height - depth) / 2), depth / 2);
                enPoint.Set(length, (height - depth) / 2, depth / 2);
                Line3d line1 = new Line3d(stPoint, enPoint);
                endArcPosCol.Add(line1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, (height - depth) / 2, -(depth / 2));
                centerPoint = new Position(length, (height - depth) / 2, 0);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, -((height - depth) / 2), -(depth / 2));
                Line3d line2 = new Line3d(stPoint, enPoint);
                endArcPosCol.Add(line2);

                stPoint = new Position(enPoint);
                enPoint.Set(length, -((height - depth) / 2), (depth / 2));
                centerPoint = new Position(length, -((height - depth) / 2), 0);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);
            }
            else if (height < depth)
            {
                stPoint = new Position(); enPoint = new Position();
                stPoint.Set(length, -((height) / 2), (depth - height) / 2);
                enPoint.Set(length, ((height) / 2), (depth - height) / 2);
                centerPoint = new Position(length, 0, (depth - height) / 2);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, (height) / 2, -((depth - height) / 2));
                Line3d line1 = new Line3d(stPoint, enPoint);
                endArcPosCol.Add(line1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, -((height) / 2), -((depth - height) / 2));
                centerPoint = new Position(length, 0, -((depth - height) / 2));
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, -((height) / 2), (depth - height) / 2);
                Line3d line2 = new Line3d(stPoint, enPoint);
                endArcPosCol.Add(line2);
            }
            else
            {
                stPoint = new Position(); enPoint = new Position();
                stPoint.Set(length, (height * Math.Sin(-arcAngle)) / 2, (depth * Math.Cos(-arcAngle)) / 2);
                enPoint.Set(length, (height * Math.Sin(arcAngle)) / 2, (depth * Math.Cos(arcAngle)) / 2);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, (height * Math.Sin(Math.PI - arcAngle)) / 2, (depth * Math.Cos(Math.PI - arcAngle)) / 2);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, (height * Math.Sin(Math.PI + arcAngle)) / 2, (depth * Math.Cos(Math.PI + arcAngle)) / 2);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);

                stPoint = new Position(enPoint);
                enPoint.Set(length, (height * Math.Sin(-arcAngle)) / 2, (depth * Math.Cos(-arcAngle)) / 2);
                arc1 = new Arc3d(centerPoint, tVector, stPoint, enPoint);
                endArcPosCol.Add(arc1);
            }

            ComplexString3d endPosCol = new ComplexString3d(endArcPosCol);

            ////Creating Body Of The Transition
            Ruled3d circFlatFlangedTrans = CreateRuledSurface(startPosCol, endPosCol, true);
            circFlatFlangedTrans.Transform(originalMatrix);

            symbolGeomHlpr.ActivePosition.Set(length, 0, 0);
            return circFlatFlangedTrans;
        }

        /// <summary>
        /// Method to create a Hexagon.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="widthAcrossFlats">width Across Flats parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <returns>Projection3d.</returns>
        public static Projection3d CreateHexagon(ref SymbolGeometryHelper symbolGeomHlpr, double widthAcrossFlats, double depth)
        {
            return CreatePolygon(ref symbolGeomHlpr, widthAcrossFlats, depth, 6);
        }

        /// <summary>
        /// Method to create an Octagon.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="widthAcrossFlats">width Across Flats parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <returns>Projection3d.</returns>
        public static Projection3d CreateOctagon(ref SymbolGeometryHelper symbolGeomHlpr, double widthAcrossFlats, double depth)
        {
            return CreatePolygon(ref symbolGeomHlpr, widthAcrossFlats, depth, 8);
        }

        /// <summary>
        /// Method to create a Decagon.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="widthAcrossFlats">width Across Flats parameter.</param>
        /// <param name="depth">depth parameter.</param>
        /// <returns>Projection3d.</returns>
        public static Projection3d CreateDecagon(ref SymbolGeometryHelper symbolGeomHlpr, double widthAcrossFlats, double depth)
        {
            return CreatePolygon(ref symbolGeomHlpr, widthAcrossFlats, depth, 10);
        }

        /// <summary>
        /// Method to Create a Circular Lugged Ring.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="outsideDiameter">Outside diameter parameter.</param>
        /// <param name="insideDiameter">inside Diameter parameter.</param>
        /// <returns>Revolution3d.</returns>
        public static SMT.Revolution3d CreateCircularLugRing(ref SymbolGeometryHelper symbolGeomHlpr, double outsideDiameter, double insideDiameter)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Inputs
            double centerDiameter = (outsideDiameter + insideDiameter) / 4;
            double radiusCrossSection = (outsideDiameter - insideDiameter) / 4;
            Position centerPos = new Position(centerDiameter, 0, 0);
            Vector dirVec = new Vector(0, 1, 0);

            //// Define the profile to revolve: circle
            Circle3d profileToRevolve = new Circle3d(centerPos, dirVec, radiusCrossSection);

            //// Revolve the profile
            dirVec = new Vector(0, 0, 1);
            centerPos = new Position(0, 0, 0);
            SMT.Revolution3d outputRevBody = CreateRevolution(profileToRevolve, dirVec, centerPos, 2 * System.Math.PI, true);

            outputRevBody.Transform(originalMatrix);
            return outputRevBody;
        }

        /// <summary>
        /// Method to Create Handwheel with Handle.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="handleHeight">handle Height parameter.</param>
        /// <param name="numberofSpokes">Number of Spokes parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static Collection<BusinessObject> CreateHandwheelWithHandle(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double height, double handleHeight, int numberofSpokes)
        {
            //// Backup the original matrix values, set a new matrix and save it
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<BusinessObject> outputColl = new Collection<BusinessObject>();

            // Every part size is 10 percent of the wheel diameter, limited to the same range as
            // the grip.
            double hubDiameter = 0.1 * diameter;
            double hubHeight = 0.1 * diameter;
            double gripDiameter = 0.1 * diameter;
            double spokeDiameter = 0.1 * diameter;
            ////cap the minimum and maximum grip dia
            if (UtilityFunctions.CompareDoubleLessThan(gripDiameter, 0.015))
            {
                gripDiameter = 0.015;
                spokeDiameter = 0.015;
            }
            if (UtilityFunctions.CompareDoubleGreaterThan(gripDiameter, 0.05))
            {
                gripDiameter = 0.05;
                spokeDiameter = 0.05;
            }
            double spokeAngle = Math.Atan((height - gripDiameter / 2 - hubHeight / 2) / ((diameter / 2) - gripDiameter / 2));
            double spokeLength = ((diameter / 2) - gripDiameter / 2) / Math.Cos(spokeAngle);

            symbolGeomHlpr.ActivePosition = new Position(0, 0, 0);
            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            //// Create the hub
            var hubBoCylinder = symbolGeomHlpr.CreateCylinder(null, hubDiameter / 2, hubHeight);
            outputColl.Add(hubBoCylinder);

            //// Create the Grip
            symbolGeomHlpr.ActivePosition = new Position(0, height - gripDiameter / 2, -(diameter - gripDiameter) / 2);
            symbolGeomHlpr.SetOrientation(new Vector(1, 0, 0), new Vector(0, 0, 1));
            var torusBO = symbolGeomHlpr.CreateCircularTorus(null, (diameter - gripDiameter) / 2, gripDiameter / 2, 2 * Math.PI);
            outputColl.Add(torusBO);

            //// Create the spokes
            symbolGeomHlpr.SetOrientation(new Vector(Math.Cos(spokeAngle), Math.Sin(spokeAngle), 0), new Vector(Math.Cos(Math.PI / 2 + spokeAngle), Math.Sin(Math.PI / 2 + spokeAngle), 0));
            for (int i = 0; i < numberofSpokes; i++)
            {
                symbolGeomHlpr.ActivePosition = new Position(0, hubHeight / 2, 0);
                var spokeBoCylinder = symbolGeomHlpr.CreateCylinder(null, spokeDiameter / 2, spokeLength);
                var matrixVar = new Matrix4X4();
                matrixVar.SetIdentity();
                matrixVar.Rotate(2 * i * Math.PI / numberofSpokes, new Vector(0, 1, 0), new Position(0, 0, 0));
                spokeBoCylinder.Transform(matrixVar);
                outputColl.Add(spokeBoCylinder);
            }

            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            symbolGeomHlpr.ActivePosition = new Position((diameter - gripDiameter) / 2, height - gripDiameter / 2, 0);

            // The handle stands on the grip ring at +X and reaches handleHeight above it.
            var cylinderHandleGrip = symbolGeomHlpr.CreateCylinder(null, gripDiameter / 2, handleHeight + gripDiameter / 2);
            outputColl.Add(cylinderHandleGrip);

            foreach (BusinessObject outputBo in outputColl)
            {
                ((Geometry3d)outputBo).Transform(originalMatrix);
            }

            //// Reset the matrix back to the original matrix
            symbolGeomHlpr.SetActiveMatrix(originalMatrix);

            return outputColl;
        }

        /// <summary>
        /// Method to Create T-Handle Operator.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="baseCylDia">Base Cylinder Diameter parameter.</param>
        /// <param name="handleLength">length of the handle parameter.</param>
        /// <param name="totalHeight">total Height parameter.</param>
        /// <param name="baseCylHeight">Base Cylinder Height parameter.</param>
        /// <param name="handleDia">Handle Diameter parameter.</param>
        /// <returns>Collection of BusinessObjects.</returns>
        public static Collection<BusinessObject> CreateTHandleOperator(ref SymbolGeometryHelper symbolGeomHlpr, double baseCylDia, double handleLength, double totalHeight, double baseCylHeight, double handleDia)
        {
            //// Backup the original matrix values, set a new matrix and save it
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<BusinessObject> outputColl = new Collection<BusinessObject>();

            symbolGeomHlpr.ActivePosition = new Position(0, 0, 0);
            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            SMT.Projection3d baseCylinderBo = symbolGeomHlpr.CreateCylinder(null, baseCylDia / 2, baseCylHeight);

            symbolGeomHlpr.ActivePosition = new Position(0, baseCylHeight, 0);
            // The stem stops half the handle diameter below totalHeight, so the cross bar at
            // totalHeight - handleDia / 2 keeps the overall height.
            SMT.Projection3d handleCylinderBo = symbolGeomHlpr.CreateCylinder(null, handleDia / 2, totalHeight - baseCylHeight - handleDia / 2);

            symbolGeomHlpr.SetOrientation(new Vector(1, 0, 0), new Vector(0, 1, 0));
            symbolGeomHlpr.ActivePosition = new Position(-handleLength / 2, totalHeight - handleDia / 2, 0);

            SMT.Projection3d landleCylinderBo = symbolGeomHlpr.CreateCylinder(null, handleDia / 2, handleLength);
            baseCylinderBo.Transform(originalMatrix);
            handleCylinderBo.Transform(originalMatrix);
            landleCylinderBo.Transform(originalMatrix);
            outputColl.Add(baseCylinderBo);
            outputColl.Add(handleCylinderBo);
            outputColl.Add(landleCylinderBo);

            //// Reset the matrix back to the original matrix
            symbolGeomHlpr.SetActiveMatrix(originalMatrix);

            return outputColl;
        }

        /// <summary>
        /// Method to create a Cylinder with Elliptical Heads.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="headHeight">headHeight parameter.</param>
        /// <returns>Revolution3d.</returns>
        public static SMT.Revolution3d CreateCylinderwithElliipticalHeads(ref SymbolGeometryHelper symbolGeomHlpr, double diameter, double height, double headHeight)
        {
            Matrix4X4 originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            //// Set the coordinate system to be used and create all the position and vectors required
            Vector xAxisVector = new Vector(1, 0, 0);
            Vector yAxisVector = new Vector(0, 1, 0);
            Vector zAxisVector = new Vector(0, 0, 1);
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();

            //// build a quarter elliptical arc on X-Y plane, on +ve X axis located below and tangent to the X axis
            //// build a vertical line from the end of this arc, parallel to Y axis
            //// build a quarter elliptical arc, that joins top end of this vertical line tangent to Y axis
            //// revolve this curve about Y axis with a full turn to get a body

            //// we need diameter/Head-height elements to build these curves
            xAxisVector.Length = diameter / 2;

            ////step1: create an arc
            ////First create an elliptical arc from -90 to 0 deg on the X-Y plane
            centerPosition = new Position(0, -height / 2 + headHeight, 0);
            // The lower head arc goes from -90 to 0 degrees and the upper head arc goes from 0 to
            // 90 degrees. The profile runs from the bottom axis up to the top axis, and the body
            // is centred on the origin.
            EllipticalArc3d arc1 = new EllipticalArc3d(centerPosition, zAxisVector, xAxisVector, (2 * headHeight) / diameter, (-System.Math.PI / 2), System.Math.PI / 2);
            curveCollection.Add(arc1);

            ////step2: create a line
            startPosition.Set(diameter / 2, -(height / 2 - headHeight), 0);
            endPosition.Set(diameter / 2, (height / 2 - headHeight), 0);
            Line3d profileLine = new Line3d(startPosition, endPosition);
            curveCollection.Add(profileLine);

            ////step3: create an arc
            centerPosition = new Position(0, height / 2 - headHeight, 0);
            EllipticalArc3d arc2 = new EllipticalArc3d(centerPosition, zAxisVector, xAxisVector, (2 * headHeight) / diameter, 0, System.Math.PI / 2);
            curveCollection.Add(arc2);

            ////Create the curve-string and revolve about Y axis
            ComplexString3d elliptheadedCylinder = new ComplexString3d(curveCollection);
            Revolution3d cylinderwithElliipticalHead = CreateRevolution(elliptheadedCylinder, yAxisVector, centerPosition, 2 * System.Math.PI, true);
            cylinderwithElliipticalHead.Transform(originalMatrix);
            return cylinderwithElliipticalHead;
        }

        /// <summary>
        /// Method to Create Bolt with Nut.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="boltDiameter">bolt Diameter parameter.</param>
        /// <param name="boltLength">bolt Length parameter.</param>
        /// <param name="nutHeight">nut Height parameter.</param>
        /// <param name="distBwBolts">distBwBolts parameter.</param>
        /// <returns>Collection of Business Objects.</returns>
        public static Collection<object> CreateBoltwithNut(ref SymbolGeometryHelper symbolGeomHlpr, double boltDiameter, double boltLength, double nutHeight, double distBwBolts)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            // The nut width across flats is 1.5 times the bolt diameter.
            double nutWidthAcrossFlats = 1.5 * boltDiameter;
            Collection<object> Back1Col = new Collection<object>();
            symbolGeomHlpr.SetOrientation(new Vector(0, 1, 0), new Vector(0, 0, 1));
            symbolGeomHlpr.ActivePosition = new Position(0, -boltLength / 2, 0);
            SMT.Projection3d boltCylinder = symbolGeomHlpr.CreateCylinder(null, boltDiameter / 2, boltLength);
            // The nuts are centred half of (distBwBolts + nutHeight) either side of the origin, so
            // the inner faces of the nuts are distBwBolts apart.
            symbolGeomHlpr.ActivePosition = new Position(0, (distBwBolts + nutHeight) / 2, 0);
            symbolGeomHlpr.SetOrientation(new Vector(1, 0, 0), new Vector(0, 0, 1));
            SMT.Projection3d hexBolt1 = CreateHexagon(ref symbolGeomHlpr, nutWidthAcrossFlats, nutHeight);
            symbolGeomHlpr.ActivePosition = new Position(0, -(distBwBolts + nutHeight) / 2, 0);
            SMT.Projection3d hexBolt2 = CreateHexagon(ref symbolGeomHlpr, nutWidthAcrossFlats, nutHeight);
            boltCylinder.Transform(originalMatrix);
            hexBolt1.Transform(originalMatrix);
            hexBolt2.Transform(originalMatrix);
            Back1Col.Add(boltCylinder);
            Back1Col.Add(hexBolt1);
            Back1Col.Add(hexBolt2);

            //// Reset the matrix back to the original matrix
            symbolGeomHlpr.SetActiveMatrix(originalMatrix);

            return Back1Col;
        }

        /// <summary>
        /// method to CreateSymmetricElbow Graphics3D.
        /// </summary>
        /// <param name="symbolGeomHlpr">SymbolGeomHlpr for creating Symboldefinition.</param>
        /// <param name="facetoCenter">Face to center value.</param>
        /// <param name="tangentLength">Tangent end length for up to half of the elbow angle.</param>
        /// <param name="diameter">Ncv pipe diameter.</param>
        /// <param name="bendRadius">Bend Radius.</param>
        /// <param name="bendAngle">Bend Angle</param>
        /// <returns>Collection of all the curves in complex string.</returns>
        public static Collection<BusinessObject> CreateSymmetricElbow(ref SymbolGeometryHelper symbolGeomHlpr, double? facetoCenter, double? tangentLength, double diameter, double? bendRadius, double bendAngle)
        {
            return CreateAsymmetricElbow(ref symbolGeomHlpr, facetoCenter, facetoCenter, tangentLength, tangentLength, diameter, bendRadius, bendAngle);
        }

        /// <summary>
        /// method to CreateAsymmetricElbow Graphics3D.
        /// </summary>
        /// <param name="symbolGeomHlpr">SymbolGeomHlpr for creating Symboldefinition.</param>
        /// <param name="face1toCenter">Face to center value of NozzlePort1.</param>
        /// <param name="face2toCenter">Face to center value of NozzlePort2.</param>
        /// <param name="tangentLength1">Tangent end length of 90 Elbow.</param>
        /// <param name="tangentLength2">Tangent end length of 90 Elbow.</param>
        /// <param name="diameter">Ncv pipe diameter.</param>
        /// <param name="bendRadius">Bend Radius.</param>
        /// <param name="bendAngle">Bend Angle.</param>
        /// <returns>Collection of all the curves in complex string.</returns>
        public static Collection<BusinessObject> CreateAsymmetricElbow(ref SymbolGeometryHelper symbolGeomHlpr, double? face1toCenter, double? face2toCenter, double? tangentLength1, double? tangentLength2, double diameter, double? bendRadius, double bendAngle)
        {
            //// user centered values
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            double dShortTangentLength = 0.0;
            double dLongTangentLength = 0.0;
            double dShortTangentHeight = 0.0;
            double dLongTangentHeight = 0.0;
            double dFinalBendRadius = 0.0;

            if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dLongTangentHeight = 0.0;
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius != null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                dShortTangentHeight = 0.0;
            }
            else if (face1toCenter == null && face2toCenter == null && tangentLength1 != null && tangentLength2 != null && bendRadius != null)
            {
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                if (dFinalBendRadius < (diameter / 2))
                {
                    dFinalBendRadius = (diameter / 2);
                }
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                if (dFinalBendRadius < (diameter / 2))
                {
                    dFinalBendRadius = (diameter / 2);
                }
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dFinalBendRadius = Math.Min(dShortTangentLength, dLongTangentLength) / Math.Tan(bendAngle / 2);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = 0.0;
                dFinalBendRadius = dLongTangentLength / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = 0.0;
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dShortTangentHeight = 0.0;
                dFinalBendRadius = dShortTangentLength / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dShortTangentHeight = 0.0;
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter == null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter == null && face2toCenter != null && tangentLength1 != null && tangentLength2 != null && bendRadius == null)
            {
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 == null && tangentLength2 != null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dLongTangentHeight = Convert.ToDouble(tangentLength2);
                dFinalBendRadius = (dLongTangentLength - dLongTangentHeight) / Math.Tan(bendAngle / 2);
                dShortTangentHeight = dShortTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter != null && face2toCenter != null && tangentLength1 != null && tangentLength2 == null && bendRadius == null)
            {
                dShortTangentLength = Convert.ToDouble(face1toCenter);
                dLongTangentLength = Convert.ToDouble(face2toCenter);
                dShortTangentHeight = Convert.ToDouble(tangentLength1);
                dFinalBendRadius = (dShortTangentLength - dShortTangentHeight) / Math.Tan(bendAngle / 2);
                dLongTangentHeight = dLongTangentLength - (dFinalBendRadius * Math.Tan(bendAngle / 2));
            }
            else if (face1toCenter == null && face2toCenter == null && tangentLength1 == null && tangentLength2 == null && bendRadius != null)
            {
                dShortTangentHeight = 0.0;
                dLongTangentHeight = 0.0;
                dFinalBendRadius = Convert.ToDouble(bendRadius);
                if (dFinalBendRadius < (diameter / 2))
                {
                    dFinalBendRadius = (diameter / 2);
                }
            }

            //// Create BusiBO
            Collection<BusinessObject> boOutputBodyColl = new Collection<BusinessObject>();

            if (UtilityFunctions.CompareDoubleGreaterThan(dShortTangentHeight, 0))
            {
                UtilityFunctions.SetPosOrien(ref symbolGeomHlpr,
                                             new Position(-(dShortTangentHeight + (dFinalBendRadius * Math.Tan(bendAngle / 2))), 0.0, 0.0),
                                             new Vector(1.0, 0.0, 0.0),
                                             new Vector(0.0, 1.0, 0.0));

                //// create the first cylinder
                SMT.Projection3d cylinderBounding = symbolGeomHlpr.CreateCylinder(null, diameter / 2, dShortTangentHeight);
                cylinderBounding.Transform(originalMatrix);
                boOutputBodyColl.Add(cylinderBounding);
            }

            //// create an eccentric bend
            Position centerposition = new Position(-dFinalBendRadius * Math.Tan(bendAngle / 2), dFinalBendRadius, 0.0);
            Circle3d tubeCirc = new Circle3d(new Position(-dFinalBendRadius * Math.Tan(bendAngle / 2), 0.0, 0.0), new Vector(1.0, 0.0, 0.0), diameter / 2);
            Revolution3d eccBend = new Revolution3d(null, tubeCirc, new Vector(0, 0, 1), centerposition, bendAngle, true);
            eccBend.Transform(originalMatrix);
            boOutputBodyColl.Add(eccBend);

            if (UtilityFunctions.CompareDoubleGreaterThan(dLongTangentHeight, 0))
            {
                UtilityFunctions.SetPosOrien(ref symbolGeomHlpr,
                                             new Position(dFinalBendRadius * Math.Tan(bendAngle / 2) * Math.Cos(bendAngle), dFinalBendRadius * Math.Tan(bendAngle / 2) * Math.Sin(bendAngle), 0.0),
                                             new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0.0),
                                             new Vector(-Math.Sin(bendAngle), Math.Cos(bendAngle), 0.0));

                SMT.Projection3d cylinderBounding = symbolGeomHlpr.CreateCylinder(null, diameter / 2, dLongTangentHeight);
                cylinderBounding.Transform(originalMatrix);
                boOutputBodyColl.Add(cylinderBounding);
            }

            symbolGeomHlpr.SetActiveMatrix(originalMatrix);
            return boOutputBodyColl;
        }

        /// <summary>
        /// method to CreateProjectedEquilateralTriangle Graphics3D.
        /// </summary>
        /// <param name="symbolGeomHlpr">Instance of symbol geometry helper.</param>
        /// <param name="sideLength">side length of an equilateral triangle</param>
        /// <param name="depth">depth of an equilateral triangle</param>
        /// <returns>A projected triangle body</returns>
        public static Projection3d CreateProjectedEquilateralTriangle(ref SymbolGeometryHelper symbolGeomHlpr, double sideLength, double depth)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<Position> triangleLinestringColl = new Collection<Position>();
            triangleLinestringColl.Add(new Position(sideLength / 2, 0, -depth / 2));
            triangleLinestringColl.Add(new Position(-sideLength / 2, 0, -depth / 2));
            // The apex height is side * cos(30 degrees), which is the height of the triangle. For
            // example, a side of 1 gives about 0.866.
            triangleLinestringColl.Add(new Position(0, sideLength * Math.Cos(Math.PI / 6), -depth / 2));
            triangleLinestringColl.Add(new Position(sideLength / 2, 0, -depth / 2));

            Vector triNormvec = new Vector(0, 0, 1);

            LineString3d triangleLinestring = new LineString3d(triangleLinestringColl);
            //// Create the triangular projecttion
            SMT.Projection3d equilateralTriangle = CreateProjection(triangleLinestring, triNormvec, depth, true);

            equilateralTriangle.Transform(originalMatrix);

            return equilateralTriangle;
        }

        /// <summary>
        /// Method to Create Valve Body Type 1.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="height">height parameter.</param>
        /// <param name="diameter">diameter parameter.</param>
        /// <returns>Revolution3d.</returns>
        public static Revolution3d CreateValveBodyType1(ref SymbolGeometryHelper symbolGeomHlpr, double length, double height, double diameter)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);
            Vector dirVec = new Vector(1, 0, 0);
            Vector normVec = new Vector(0, 0, 1);
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();

            //// Create all the curves needed
            //// create the first line
            startPosition.Set(-length / 2, 0, 0);
            endPosition.Set(-length / 2, -diameter / 2, 0);
            Line3d line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);
            //// create the arc
            dirVec.Length = length / 2;
            centerPosition = new Position(0, -diameter / 2, 0);
            // The ratio is (height - diameter) / length, the height of the bulge above the pipe
            // over half the length.
            double ratio = (height - diameter) / length;
            EllipticalArc3d arcOneHalfTop = new EllipticalArc3d(centerPosition, normVec, dirVec, ratio, Math.PI, Math.PI);
            curveCollection.Add(arcOneHalfTop);

            //// create the third line
            startPosition.Set(length / 2, -diameter / 2, 0);
            endPosition.Set(length / 2, 0, 0);
            Line3d line3 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line3);

            //// Create the revolution
            ComplexString3d body = new ComplexString3d(curveCollection);
            // endPosition is (length / 2, 0, 0) and dirVec is along X, so the body turns about the
            // X axis.
            Revolution3d valveBodyType1 = CreateRevolution(body, dirVec, endPosition, 2 * System.Math.PI, true);

            valveBodyType1.Transform(originalMatrix);
            return valveBodyType1;
        }

        /// <summary>
        /// Method to Create Flat Ellipsoid.
        /// </summary>
        /// <param name="symbolGeomHlpr">Symbol geometry Helper parameter.</param>
        /// <param name="length">length parameter.</param>
        /// <param name="diameter1">Diameter1 parameter.</param>
        /// <param name="diameter2">Diameter2 parameter.</param>
        /// <returns>Revolution3d.</returns>
        public static Revolution3d CreateFlatEllipsoid(ref SymbolGeometryHelper symbolGeomHlpr, double length, double diameter1, double diameter2)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);
            Vector dirVec = new Vector(1, 0, 0);
            Vector normVec = new Vector(0, 0, 1);
            Position startPosition = new Position();
            Position endPosition = new Position();
            Position centerPosition = new Position();
            Collection<ICurve> curveCollection = new Collection<ICurve>();

            //// Create all the curves needed
            //// create the first line
            startPosition.Set(0, 0, 0);
            endPosition.Set(0, diameter1 / 2, 0);
            Line3d line1 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line1);
            //// create the arc
            dirVec.Length = length;
            centerPosition.Set(0, diameter2 / 2, 0);
            // The half-height change (d1 - d2) / 2 is divided by length, so the arc falls from
            // diameter1 / 2 to diameter2 / 2 across the length. It runs about -Z from -pi/2 to 0,
            // so it starts where the first line ends.
            double ratio = (diameter1 - diameter2) / (2 * length);
            EllipticalArc3d quarterArcTop = new EllipticalArc3d(centerPosition, new Vector(0, 0, -1), dirVec, ratio, -Math.PI / 2, Math.PI / 2);
            curveCollection.Add(quarterArcTop);

            //// create the third line
            startPosition.Set(length, diameter2 / 2, 0);
            endPosition.Set(length, 0, 0);
            Line3d line3 = new Line3d(startPosition, endPosition);
            curveCollection.Add(line3);

            //// Create the revolution
            ComplexString3d body = new ComplexString3d(curveCollection);
            Revolution3d ellipsoidCylinder = CreateRevolution(body, dirVec, endPosition, 2 * System.Math.PI, true);

            ellipsoidCylinder.Transform(originalMatrix);
            return ellipsoidCylinder;
        }

        /// <summary>
        /// method to CreatePolygon Graphics3D.
        /// </summary>
        /// <param name="symbolGeomHlpr">Instance of symbol geometry helper.</param>
        /// <param name="widthAcrossFlats">width across flats of the polygon</param>
        /// <param name="depth">depth of one face</param>
        /// <param name="noofSides">number of sides</param>
        /// <returns>A projected polygon BO</returns>
        public static Projection3d CreatePolygon(ref SymbolGeometryHelper symbolGeomHlpr, double widthAcrossFlats, double depth, int noofSides)
        {
            var originalMatrix = new Matrix4X4();
            originalMatrix.Set(symbolGeomHlpr.ActivePosition, symbolGeomHlpr.ActivePrimary, symbolGeomHlpr.ActiveSecondary);

            Collection<Position> polygonLinestringColl = new Collection<Position>();
            // The corner radius is chosen so that the flats are widthAcrossFlats apart. For a
            // hexagon with 0.1 across flats it is 0.1 / (2 * cos(30 degrees)), about 0.0577.
            double adjustedWidth = widthAcrossFlats / (2 * Math.Cos(Math.PI / noofSides));
            // The loop runs noofSides + 1 times, so the last point repeats the first and closes
            // the string. Starting at angle -pi/n puts a flat across the +X side.
            for (int iCount = 0; iCount <= noofSides; iCount++)
            {
                polygonLinestringColl.Add(new Position(adjustedWidth * Math.Cos((Math.PI / noofSides) * (2 * iCount - 1)), adjustedWidth * Math.Sin((Math.PI / noofSides) * (2 * iCount - 1)), -depth / 2));
            }

            LineString3d hexagonLinestring = CreateLineString(polygonLinestringColl);

            ////Create the polygonal projection
            SMT.Projection3d polygon = CreateProjection(hexagonLinestring, new Vector(0, 0, 1), depth, true);

            polygon.Transform(originalMatrix);

            return polygon;
        }

        /// <summary>
        /// Creates a new projection.
        /// </summary>
        ///
        /// <param name="symbolGeomHlpr">Instance of symbol geometry helper.</param>
        /// <param name="numberOfSides">number of sides</param>
        /// <param name="sideLength">lenth of single side</param>
        /// <param name="height">height parameter</param>
        /// <param name="isCapped">Projection is capped</param>
        /// <returns>A Projection3d.</returns>
        public static SMT.Projection3d CreatePolygon(ref SymbolGeometryHelper symbolGeomHlpr, long numberOfSides, double sideLength, double height, bool isCapped)
        {
            double anglePerSlice = (2 * System.Math.PI) / numberOfSides;
            // The apothem is the distance from the centre to a flat. For a hexagon with side 1 it
            // is 1 / (2 * tan(30 degrees)), about 0.866.
            double sliceApothem = sideLength / (2 * System.Math.Tan(anglePerSlice / 2)); //// tan(theta/2) = opp/adj, and the opp is 1/2 of hex side
            Collection<Position> positions = new Collection<Position>();
            //// create bounding points for the regular polygon
            Position position = new Position(0, sliceApothem, sideLength / 2);
            Matrix4X4 matrix = new Matrix4X4();
            matrix.Rotate(anglePerSlice, new Vector(1, 0, 0));
            // Each point is the one before turned about X by 2 * pi / n. The polygon lies in the
            // YZ plane and is projected along +X.
            for (int iii = 0; iii <= numberOfSides; iii++)
            {
                positions.Add(new Position(position));
                position = matrix.Transform(position);
            }

            LineString3d polygonLineString = CreateLineString(positions);

            SMT.Projection3d regularPolygon = CreateProjection(polygonLineString, new Vector(1, 0, 0), height, isCapped);
            regularPolygon.Transform(symbolGeomHlpr.GetActiveMatrix());
            return regularPolygon;
        }

        /// <summary>
        /// A capped regular polygon; the number of sides may be given as a double.
        /// </summary>
        public static SMT.Projection3d CreatePolygon(ref SymbolGeometryHelper symbolGeomHlpr, double numberOfSides, double sideLength, double height)
        {
            return CreatePolygon(ref symbolGeomHlpr, (long)numberOfSides, sideLength, height, true);
        }

        /// <summary>
        /// Creates a new projection by the given parameters.
        /// </summary>
        ///
        /// <param name="startPos">The start position.</param>
        /// <param name="endPos">The end position.</param>
        /// <param name="diameter">The diameter.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        ///
        /// <returns> cloned projection</returns>
        public static SMT.Projection3d CreateCylinder(SMT.Position startPos, SMT.Position
            endPos, double diameter, bool isCapped)
        {
            SMT.Vector vec = endPos.Subtract(startPos);
            // The circle's normal is the axis, so its length is also the projection length.
            SMT.Circle3d circle = CreateCircle(startPos, vec, diameter / 2);
            SMT.Projection3d cylinder = CreateProjection(circle, vec, vec.Length, isCapped);
            return cylinder;
        }

        /// <summary>
        /// A capped cylinder between the two positions.
        /// </summary>
        public static SMT.Projection3d CreateCylinder(SMT.Position startPos, SMT.Position endPos, double diameter)
        {
            return CreateCylinder(startPos, endPos, diameter, true);
        }

        /// <summary>
        /// Creates a Box (not symbol) with the given start and end position.
        /// </summary>
        /// <param name="startPos">The start position.</param>
        /// <param name="endPos">The end position.</param>
        /// <returns>A projection.</returns>
        public static SMT.Projection3d CreateBox(Position startPos, Position endPos)
        {
            try
            {
                //// Create Box and defined at design origin.
                SMT.LineString3d lineString = CreateLineString(new Collection<Position>() { startPos, 
                                                                                        new Position(startPos.X, startPos.Y, endPos.Z), 
                                                                                        new Position(startPos.X, endPos.Y, endPos.Z), 
                                                                                        new Position(startPos.X,endPos.Y,startPos.Z), 
                                                                                        startPos });

                SMT.Projection3d box;
                double xDifference = endPos.X - startPos.X;
                // The projection runs towards endPos.X whichever sign the difference has, and
                // always uses its absolute length.
                if (UtilityFunctions.CompareDoubleLessThan(xDifference, 0))
                    box = CreateProjection(lineString, new SMT.Vector(-1, 0, 0), Math.Abs(endPos.X - startPos.X), true);
                else
                    box = CreateProjection(lineString, new Vector(1, 0, 0), Math.Abs(endPos.X - startPos.X), true); //// comes from center positions.

                return box;
            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Creates a cone from a centre position on the x - y plane (base), the centre of the top and a radius.
        /// </summary>
        /// <param name="centerBase">The center base position.</param>
        /// <param name="centerTop">The center top position.</param>
        /// <param name="radius1">The radius 1.</param>
        /// <param name="radius2">The radius 2.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>A Cone3d.</returns>
        public static SMT.Cone3d CreateCone(SMT.Position centerBase, SMT.Position centerTop, double radius1, double radius2, bool isCapped)
        {
            try
            {
                //// create base and top diameter
                SMT.Vector vec = centerTop.Subtract(centerBase);
                // An orthonormal vector from the axis marks the rim point. The same direction is
                // used for both radii, so the rim points of the base and top line up.
                SMT.Vector diameter1 = UtilityFunctions.GetOrthonormalVector(vec);
                diameter1.Length = radius1;
                SMT.Position end1 = centerBase.Offset(diameter1);
                diameter1.Length = radius2;
                SMT.Position end2 = centerTop.Offset(diameter1);
                return new SMT.Cone3d(centerBase, centerTop, end1, end2, isCapped) { Solid = true };
            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// A capped cone between the two centres.
        /// </summary>
        public static SMT.Cone3d CreateCone(SMT.Position centerBase, SMT.Position centerTop, double radius1, double radius2)
        {
            return CreateCone(centerBase, centerTop, radius1, radius2, true);
        }

        /// <summary>
        /// creates a new plane by the given parameters.
        /// </summary>
        ///
        /// <param name="curve">The curve.</param>
        ///
        /// <returns> cloned plane</returns>
        public static SMT.Plane3d CreatePlane(SMT.ICurve curve)
        {
            try
            {
                // Only closed planar curves can bound a plane, so other curves are refused before
                // anything is built.
                if (curve.Scope == SMT.CurveScopeType.NonPlanar || curve.Form == SMT.CurveFormType.Open)
                    throw new ArgumentException("Input curve should should be planar and closed.");

                Collection<SMT.ICurve> curveCol = new Collection<SMT.ICurve>();
                curveCol.Add(curve);
                SMT.ComplexString3d complexcurve = CreateComplexString(curveCol);
                SMT.Plane3d plane = CreatePlane(complexcurve);
                return plane;
            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Creates a trapezoid given the top and bottom plane collections.
        /// </summary>
        /// <param name="collTop">The Collection of top.</param>
        /// <param name="collBottom">The Collection of bottom.</param>
        /// <returns> cloned Collection of Plane3d</returns>
        public static Collection<SMT.Plane3d> CreateTrapezoidWithPlanes(Collection<Position> collTop, Collection<Position> collBottom)
        {
            Collection<SMT.Plane3d> oCol = new Collection<SMT.Plane3d>();
            oCol.Add(CreatePlane(collTop));
            Collection<SMT.Position> sides = new Collection<SMT.Position>();
            // The bottom is listed in reverse order so that its normal points opposite the top's.
            // The four sides then pair edge i of the bottom with edge i of the top. Both
            // collections need at least four points.
            for (int index = collBottom.Count - 1; index >= 0; index--)
                sides.Add(collBottom[index]);
            oCol.Add(CreatePlane(sides));
            sides.Clear();
            sides.Add(collBottom[0]);
            sides.Add(collBottom[1]);
            sides.Add(collTop[1]);
            sides.Add(collTop[0]);
            oCol.Add(CreatePlane(sides));
            sides.Clear();
            sides.Add(collBottom[1]);
            sides.Add(collBottom[2]);
            sides.Add(collTop[2]);
            sides.Add(collTop[1]);
            oCol.Add(CreatePlane(sides));
            sides.Clear();
            sides.Add(collBottom[2]);
            sides.Add(collBottom[3]);
            sides.Add(collTop[3]);
            sides.Add(collTop[2]);
            oCol.Add(CreatePlane(sides));
            sides.Clear();
            sides.Add(collBottom[3]);
            sides.Add(collBottom[0]);
            sides.Add(collTop[0]);
            sides.Add(collTop[3]);
            oCol.Add(CreatePlane(sides));
            return oCol;
        }

        /// <summary>
        /// Creates a trapazoid.
        /// </summary>
        /// <param name="symbolGeometryHelper">The symbol geom helper.</param>
        /// <param name="baseSideLength">Length of the base side.</param>
        /// <param name="baseSideWidth">Width of the base side.</param>
        /// <param name="topSideLength">Length of the top side.</param>
        /// <param name="topSideWidth">Width of the top side.</param>
        /// <param name="height">The height.</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns> projection</returns>
        public static SMT.Ruled3d CreateTrapezoid(SMT.Services.SymbolGeometryHelper symbolGeometryHelper,
          double baseSideLength, double baseSideWidth, double topSideLength, double topSideWidth, double height, bool isCapped)
        {
            try
            {
                Collection<SMT.Position> bottomplane = new Collection<SMT.Position>();
                bottomplane.Add(new Position(-baseSideLength / 2, -baseSideWidth / 2, 0));
                bottomplane.Add(new Position(baseSideLength / 2, -baseSideWidth / 2, 0));
                bottomplane.Add(new Position(baseSideLength / 2, baseSideWidth / 2, 0));
                bottomplane.Add(new Position(-baseSideLength / 2, baseSideWidth / 2, 0));
                /**
                 * Bounded Recatngular Box consists of 1) 2 End planes, namely bottom and top planes of the box 2) 4 side surfaces
                 * each being the projection of four edges of bottom plane with height
                 */
                Collection<SMT.Position> topplane = new Collection<SMT.Position>();
                // This line repeats the first corner so the bottom string is closed. It belongs to
                // bottomplane, not topplane.
                bottomplane.Add(new Position(-baseSideLength / 2, -baseSideWidth / 2, 0));
                SMT.LineString3d bplane = CreateLineString(bottomplane);
                topplane.Clear();
                topplane.Add(new Position(-topSideLength / 2, -topSideWidth / 2, height));
                topplane.Add(new Position(topSideLength / 2, -topSideWidth / 2, height));
                topplane.Add(new Position(topSideLength / 2, topSideWidth / 2, height));
                topplane.Add(new Position(-topSideLength / 2, topSideWidth / 2, height));

                //// for bounding boxes at design origin, create in this manner, in the align compute at end points offset
                topplane.Add(new Position(-topSideLength / 2, -topSideWidth / 2, height));
                SMT.LineString3d tplane = CreateLineString(topplane);

                SMT.Ruled3d sideSurfaces = CreateRuledSurface(tplane, bplane, isCapped);
                sideSurfaces.Transform(symbolGeometryHelper.GetActiveMatrix());
                return sideSurfaces;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Creates the complex string from the start position.
        /// </summary>
        /// <param name="startPos">The start position.</param>
        /// <param name="collCurves">The collection of curves.</param>
        /// <returns>A complex string</returns>
        public static SMT.ComplexString3d CreateComplexString(Position startPos, Collection<SMT.ICurve> collCurves)
        {
            try
            {
                Position prevStartPos;
                Position prevEndPos;
                Position currStartPos;
                
                Position currEndPos;
                //// Make each of the curves in the collection to be continuous curve. this is specifically for catenaries. 
                collCurves[0].EndPoints(out currStartPos, out currEndPos);
                Matrix4X4 oMatrix = new Matrix4X4();
                oMatrix.SetIdentity();
                SMT.Vector vec = startPos.Subtract(currStartPos);
                oMatrix.Translate(vec);
                ((SMT.Curve3d)collCurves[0]).Transform(oMatrix);
                //// get pairs of end points from curve collection to annotate which end points are closer. 
                for (int iiii = 1; iiii < collCurves.Count; iiii++)
                {
                    collCurves[iiii - 1].EndPoints(out prevStartPos, out prevEndPos);
                    collCurves[iiii].EndPoints(out currStartPos, out currEndPos);
                    oMatrix.SetIdentity();
                    vec = prevEndPos.Subtract(currStartPos);
                    oMatrix.Translate(vec);
                    ((SMT.Curve3d)collCurves[iiii]).Transform(oMatrix);
                }
                return CreateComplexString(collCurves);
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Create A Rectanguler Box with face planes based on start and end position.
        /// </summary>
        /// <param name="stPos">The start position</param>
        /// <param name="enPos">The end position</param>
        /// <returns> projection</returns>
        public static Collection<Plane3d> CreateBoxWithPlanes(Position stPos, Position enPos)
        {
            try
            {
                Collection<Plane3d> oCol = new Collection<Plane3d>();
                Collection<Position> points = new Collection<Position>();
                points.Add(stPos);
                points.Add(new Position(stPos.X, stPos.Y, enPos.Z));
                points.Add(new Position(stPos.X, enPos.Y, enPos.Z));
                points.Add(new Position(stPos.X, enPos.Y, stPos.Z));
                Plane3d plane = CreatePlane(points);
                oCol.Add(plane);
                // Each face lists its four corners in order around the edge. There are six faces:
                // the -X side, the +X side, the low Y side, the high Y side, the low Z side and
                // the high Z side.
                points[0] = new Position(enPos.X, stPos.Y, stPos.Z);
                points[1] = new Position(enPos.X, enPos.Y, stPos.Z);
                points[2] = enPos;
                points[3] = new Position(enPos.X, stPos.Y, enPos.Z);
                plane = CreatePlane(points);
                oCol.Add(plane);
                points[0] = stPos;
                points[1] = new Position(enPos.X, stPos.Y, stPos.Z);
                points[2] = new Position(enPos.X, stPos.Y, enPos.Z);
                points[3] = new Position(stPos.X, stPos.Y, enPos.Z);
                plane = CreatePlane(points);
                oCol.Add(plane);
                points[0] = new Position(stPos.X, enPos.Y, stPos.Z);
                points[1] = new Position(stPos.X, enPos.Y, enPos.Z);
                points[2] = enPos;
                points[3] = new Position(enPos.X, enPos.Y, stPos.Z);
                plane = CreatePlane(points);
                oCol.Add(plane);
                points[0] = stPos;
                points[1] = new Position(stPos.X, enPos.Y, stPos.Z);
                points[2] = new Position(enPos.X, enPos.Y, stPos.Z);
                points[3] = new Position(enPos.X, stPos.Y, stPos.Z);
                plane = CreatePlane(points);
                oCol.Add(plane);
                points[0] = new Position(stPos.X, stPos.Y, enPos.Z);
                points[1] = new Position(enPos.X, stPos.Y, enPos.Z);
                points[2] = enPos;
                points[3] = new Position(stPos.X, enPos.Y, enPos.Z);
                plane = CreatePlane(points);
                oCol.Add(plane);
                return oCol;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Method will create a Bspline curve given the collection of points.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="postions">The collection of points</param>
        /// <returns> Bspline curve</returns>
        public static SMT.BSplineCurve3d CreateBSplineCurve(int order, Collection<Position> postions)
        {
            try
            {
                ////*
                //// * Set up basic knots within a Bspline curve   *,
                //// * there should be total of 8 knots for a Bspline curve of an order 4 and has 4 edges.   *,
                //// * 5 knots are repeated in the front and 5 knots are repeated in the end.over all, there are 8 knots.
                //// * for remaining inner, there would be points-ord+1 to accomodate.   *,
                //// * weights are given as 1 as segments are needed.   *,
                //// * 4 dims for each one of 4 points.   *,
                ////* */
                Collection<double> knots = new Collection<double>();
                Collection<double> segmentWeights = new Collection<double>();
                Collection<Position> orgPos = new Collection<Position>();
                int numpoints = postions.Count; //// // number of points present in the collection(currently 4 for 4 sides)
                int length;
                // Fewer than four points return null and throw nothing.
                if (numpoints < 4) //// invalid points, return null
                {
                    return null;
                }
                // An order outside 2 to 32, or greater than the number of points, is replaced by
                // 4.
                if (order < 2 || order > numpoints || (order > 32)) //// +invalid order, enforce it to be 4
                {
                    order = 4;
                }
                // The knot count is points + order. The first order knots are 0 and the last order
                // knots are 1, so the curve passes through its end poles. For example, 6 points of
                // order 4 give 10 knots: 0,0,0,0,1/3,2/3,1,1,1,1.
                length = numpoints + order; //// total number of knots present.
                for (int ii = 0; ii < numpoints; ii++) //// Setting the segment weights.
                {
                    segmentWeights.Add(1); //// currently default to 1
                }
                for (int ii = 0; ii < length; ii++) //// Setting of the basic knots before actual dims.
                {
                    knots.Add(0);
                }
                for (int ii = 0; ii < order; ii++) //// repeating of the knots at front and end, ord knots at front (0) and ord - front knots at end( this arr to the length-order-1: m_length-1)
                {
                    knots[ii] = 0;
                    knots[length - ii - 1] = 1; //// repeating for the length - ord - 1 will be 1s.
                }
                for (int ii = order; ii < numpoints; ii++) //// ranging upto numpts+order or upto the good inner knots present or len-ord.
                {
                    // The inner knots are spaced evenly between 0 and 1.
                    knots[ii] = (double)(ii - order + 1) / (double)(numpoints + 1 - order); //// making the change in index by 1, between each knot.
                }
                ////knots created.
                Collection<double> dims = knots;
                SMT.BSplineCurve3d bSplineCurve = CreateBSplineCurve(order, postions, segmentWeights, dims, false);
                return bSplineCurve;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Creates the box edges.
        /// </summary>
        /// <param name="boxTopCorner">The box top corner.</param>
        /// <param name="boxBotCorner">The box bot corner.</param>
        /// <returns>A collection of curve.</returns>
        public static Collection<SMT.ICurve> CreateBoxEdges(Position boxTopCorner, Position boxBotCorner)
        {
            try
            {
                int jj = 0;
                double[] dVals = new double[24];
                double xlength = boxTopCorner.X - boxBotCorner.X;
                double ylength = boxTopCorner.Y - boxBotCorner.Y;
                double zlength = boxTopCorner.Z - boxBotCorner.Z;
                Position boxPos = new Position((boxTopCorner.X + boxBotCorner.X) / 2, (boxTopCorner.Y + boxBotCorner.Y) / 2, (boxTopCorner.Z + boxBotCorner.Z) / 2);
                // boxPos.X starts on the low X face. The loop then fills the four corners of that
                // face in dVals[0..11] and the four corners of the high X face in dVals[12..23].
                boxPos.X = boxPos.X - xlength / 2;
                for (jj = 0; jj <= 12; jj += 12)
                {
                    dVals[jj] = boxPos.X;
                    dVals[1 + jj] = boxPos.Y + ylength / 2;
                    dVals[2 + jj] = boxPos.Z + zlength / 2;
                    dVals[3 + jj] = boxPos.X;
                    dVals[4 + jj] = boxPos.Y + ylength / 2;
                    dVals[5 + jj] = boxPos.Z - zlength / 2;
                    dVals[6 + jj] = boxPos.X;
                    dVals[7 + jj] = boxPos.Y - ylength / 2;
                    dVals[8 + jj] = boxPos.Z + zlength / 2;
                    dVals[9 + jj] = boxPos.X;
                    dVals[10 + jj] = boxPos.Y - ylength / 2;
                    dVals[11 + jj] = boxPos.Z - zlength / 2;
                    boxPos.X = boxPos.X + xlength;
                }
                // The twelve lines are the four edges of each X face and the four edges that join
                // matching corners of the two faces.
                Collection<SMT.ICurve> retArr = new Collection<SMT.ICurve>() { CreateLine(new Position(dVals[0], dVals[1], dVals[2]),new Position(dVals[3], dVals[4], dVals[5])), 
               CreateLine(new Position(dVals[0], dVals[1], dVals[2]),new Position(dVals[6], dVals[7], dVals[8])), 
               CreateLine(new Position(dVals[0], dVals[1], dVals[2]),new Position(dVals[12], dVals[13], dVals[14])), 
               CreateLine(new Position(dVals[9], dVals[10], dVals[11]),new Position(dVals[3], dVals[4], dVals[5])), 
               CreateLine(new Position(dVals[9], dVals[10], dVals[11]),new Position(dVals[6], dVals[7], dVals[8])), 
               CreateLine(new Position(dVals[9], dVals[10], dVals[11]),new Position(dVals[21], dVals[22], dVals[23])), 
               CreateLine(new Position(dVals[15], dVals[16], dVals[17]),new Position(dVals[3], dVals[4], dVals[5])), 
               CreateLine(new Position(dVals[15], dVals[16], dVals[17]),new Position(dVals[12], dVals[13], dVals[14])), 
               CreateLine(new Position(dVals[15], dVals[16], dVals[17]),new Position(dVals[21], dVals[22], dVals[23])), 
               CreateLine(new Position(dVals[18], dVals[19], dVals[20]),new Position(dVals[6], dVals[7], dVals[8])), 
               CreateLine(new Position(dVals[18], dVals[19], dVals[20]),new Position(dVals[12], dVals[13], dVals[14])), 
               CreateLine(new Position(dVals[18], dVals[19], dVals[20]), new Position(dVals[21], dVals[22], dVals[23])) };
                return retArr;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Creates the points on box faces.
        /// </summary>
        /// <param name="boxTopCorner">The box top corner.</param>
        /// <param name="boxBotCorner">The box bot corner.</param>
        /// <returns>A collection of point graphs.</returns>
        public static Collection<SMT.Point3d> CreatePointsOnBoxFaces(Position boxTopCorner, Position boxBotCorner)
        {
            try
            {
                Collection<SMT.Point3d> retCol = new Collection<SMT.Point3d>();
                double xlength = boxTopCorner.X - boxBotCorner.X;
                double ylength = boxTopCorner.Y - boxBotCorner.Y;
                double zlength = boxTopCorner.Z - boxBotCorner.Z;
                Position boxPos = new Position((boxTopCorner.X + boxBotCorner.X) / 2, (boxTopCorner.Y + boxBotCorner.Y) / 2, (boxTopCorner.Z + boxBotCorner.Z) / 2);
                // There is one point at the centre of each of the six faces.
                retCol.Add(new Point3d(boxPos.X + xlength / 2, boxPos.Y, boxPos.Z));
                retCol.Add(new Point3d(boxPos.X - xlength / 2, boxPos.Y, boxPos.Z));
                retCol.Add(new Point3d(boxPos.X, boxPos.Y - ylength / 2, boxPos.Z));
                retCol.Add(new Point3d(boxPos.X, boxPos.Y + ylength / 2, boxPos.Z));
                retCol.Add(new Point3d(boxPos.X, boxPos.Y, boxPos.Z + zlength / 2));
                retCol.Add(new Point3d(boxPos.X, boxPos.Y, boxPos.Z - zlength / 2));
                return retCol;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="traceBO">path to follow while extruding</param>
        /// <param name="crossSectionBO">Cross section to extrude</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="csStart">Location of loop start in feature cross-section to place at start of range curve</param>
        /// <param name="csOrientation">Begin cross section plane orientation normal vector</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySingleSweepWCaps(SP3DConnection connection, SMT.BusinessObject traceBO, SMT.BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         SkinningCrossSectionOrientation csOrientation, bool isCapped, out int numCaps)
        {
            // Empty arrays stand for "no normal given", leaving the start and end normals to the
            // geometry service.
            var pArrStartNormal = new double[0];
            var pArrEndNormal = new double[0];
            System.Array startNormal = pArrStartNormal;
            System.Array endNormal = pArrEndNormal;

            return CreateBySingleSweepWCaps(connection, traceBO, crossSectionBO, cornerOption, breakOption, csStart, csOrientation,
                ref startNormal, ref endNormal, isCapped, out numCaps);
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap
        /// </summary>
        /// <param name="traceBO">Path of revolution</param>
        /// <param name="crossSectionBO">Cross Section of revopultion</param>
        /// <param name="cornerOption">corner option</param>
        /// <param name="breakOption">break option </param>
        /// <param name="csStart">cross section start location</param>
        /// <param name="csOrientation">cross section orientation</param>
        /// <param name="isCapped">isCapped</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of Business objects.</returns>
        public static ReadOnlyCollection<BusinessObject> CreateBySingleSweepWCaps(BusinessObject traceBO, BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         SkinningCrossSectionOrientation csOrientation, bool isCapped, out int numCaps)
        {
            var pArrStartNormal = new double[0];
            var pArrEndNormal = new double[0];
            System.Array startNormal = pArrStartNormal;
            System.Array endNormal = pArrEndNormal;

            return CreateBySingleSweepWCaps(null, traceBO, crossSectionBO, cornerOption, breakOption, csStart, csOrientation,
                ref startNormal, ref endNormal, isCapped, out numCaps);
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="traceBO">path of extruding</param>
        /// <param name="crossSectionBO">Cross section of extrusion</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="csStart">Location of loop start in feature cross-section to place at start of range curve</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySingleSweepWCaps(SP3DConnection connection, SMT.BusinessObject traceBO, SMT.BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         bool isCapped)
        {
            var pArrStartNormal = new double[0];
            var pArrEndNormal = new double[0];
            System.Array startNormal = pArrStartNormal;
            System.Array endNormal = pArrEndNormal;
            int numCaps;
            return CreateBySingleSweepWCaps(connection, traceBO, crossSectionBO, cornerOption, breakOption, csStart, SkinningCrossSectionOrientation.TraditionalOrientation,
                ref startNormal, ref endNormal, isCapped, out numCaps);
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap
        /// </summary>
        /// <param name="traceBO">path of extrusion</param>
        /// <param name="crossSectionBO">cross section of extrusion</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="csStart">Location of loop start in feature cross-section to place at start of range curve</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>A collection of business objects.</returns>
        public static ReadOnlyCollection<BusinessObject> CreateBySingleSweepWCaps(BusinessObject traceBO, BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         bool isCapped)
        {
            var pArrStartNormal = new double[0];
            var pArrEndNormal = new double[0];
            System.Array startNormal = pArrStartNormal;
            System.Array endNormal = pArrEndNormal;
            int numCaps;
            return CreateBySingleSweepWCaps(null, traceBO, crossSectionBO, cornerOption, breakOption, csStart, SkinningCrossSectionOrientation.TraditionalOrientation,
                ref startNormal, ref endNormal, isCapped, out numCaps);
        }

        /// <summary>
        /// The same, capped.
        /// </summary>
        public static ReadOnlyCollection<BusinessObject> CreateBySingleSweepWCaps(BusinessObject traceBO, BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart)
        {
            return CreateBySingleSweepWCaps(traceBO, crossSectionBO, cornerOption, breakOption, csStart, true);
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap with starting and end normals
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="traceBO">path of extrusion</param>
        /// <param name="crossSectionBO">Cross section of extrusion</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="startNormal">normal vector of perpendicular plane at start of extruding</param>
        /// <param name="endNormal">normal vector of perpendicular plane at end of extruding</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySingleSweepWCaps(SP3DConnection connection, SMT.BusinessObject traceBO, SMT.BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption,
                                         ref Normal startNormal, ref Normal endNormal, bool isCapped, out int numCaps)
        {
            // The Normal values are copied into arrays for the COM call. Whatever the service
            // writes back is loaded into the callers' Normal objects.
            System.Array pArrStartNormal = startNormal.ToArray();
            System.Array pArrEndNormal = endNormal.ToArray();

            var returnValue = CreateBySingleSweepWCaps(connection, traceBO, crossSectionBO, cornerOption, breakOption, SkinningCrossSectionStart.StartAtTraceBeg,
                SkinningCrossSectionOrientation.TraditionalOrientation, ref pArrStartNormal, ref pArrEndNormal, isCapped, out numCaps);

            startNormal.LoadFromArray(pArrStartNormal);
            endNormal.LoadFromArray(pArrEndNormal);

            return returnValue;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap starting and end normals
        /// </summary>
        /// <param name="traceBO">path of extrusion</param>
        /// <param name="crossSectionBO">cross section of extrusion</param>
        /// <param name="cornerOption">corner option </param>
        /// <param name="breakOption">break option</param>
        /// <param name="startNormal">normal vector of perpendicular plane at start of extruding</param>
        /// <param name="endNormal">normal vector of perpendicular plane at end of extruding</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        public static ReadOnlyCollection<BusinessObject> CreateBySingleSweepWCaps(BusinessObject traceBO, BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption,
                                         ref Normal startNormal, ref Normal endNormal, bool isCapped, out int numCaps)
        {
            System.Array pArrStartNormal = startNormal.ToArray();
            System.Array pArrEndNormal = endNormal.ToArray();

            var returnValue = CreateBySingleSweepWCaps(null, traceBO, crossSectionBO, cornerOption, breakOption, SkinningCrossSectionStart.StartAtTraceBeg,
                SkinningCrossSectionOrientation.TraditionalOrientation, ref pArrStartNormal, ref pArrEndNormal, isCapped, out numCaps);

            startNormal.LoadFromArray(pArrStartNormal);
            endNormal.LoadFromArray(pArrEndNormal);

            return returnValue;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap,
        /// with starting and end normals as well as cross section start and cross section orientation
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="traceBO">path of extruding</param>
        /// <param name="crossSectionBO">Cross Section of exttruding</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="csStart">Location of loop start in feature cross-section to place at start of range curve</param>
        /// <param name="csOrientation">Begin cross section plane orientation normal vector</param>
        /// <param name="startNormal">normal vector of perpendicular plane at start of extruding</param>
        /// <param name="endNormal">normal vector of perpendicular plane at end of extruding</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySingleSweepWCaps(SP3DConnection connection, SMT.BusinessObject traceBO, SMT.BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         SkinningCrossSectionOrientation csOrientation, ref Normal startNormal, ref Normal endNormal, bool isCapped, out int numCaps)
        {
            System.Array pArrStartNormal = startNormal.ToArray();
            System.Array pArrEndNormal = endNormal.ToArray();

            var returnValue = CreateBySingleSweepWCaps(connection, traceBO, crossSectionBO, cornerOption, breakOption, csStart, csOrientation,
                ref pArrStartNormal, ref pArrEndNormal, isCapped, out numCaps);

            startNormal.LoadFromArray(pArrStartNormal);
            endNormal.LoadFromArray(pArrEndNormal);

            return returnValue;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap,
        /// with starting and end normals as well as cross section start and cross section orientation
        /// </summary>
        /// <param name="traceBO">path of extrusion</param>
        /// <param name="crossSectionBO">cross section of extrusion</param>
        /// <param name="cornerOption">corner option</param>
        /// <param name="breakOption">break option</param>
        /// <param name="csStart">cross section start</param>
        /// <param name="csOrientation">cross section orientation</param>
        /// <param name="startNormal">normal vector of perpendicular plane at start of extruding</param>
        /// <param name="endNormal">normal vector of perpendicular plane at end of extruding</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        public static ReadOnlyCollection<BusinessObject> CreateBySingleSweepWCaps(BusinessObject traceBO, BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         SkinningCrossSectionOrientation csOrientation, ref Normal startNormal, ref Normal endNormal, bool isCapped, out int numCaps)
        {
            System.Array pArrStartNormal = startNormal.ToArray();
            System.Array pArrEndNormal = endNormal.ToArray();

            var returnValue = CreateBySingleSweepWCaps(null, traceBO, crossSectionBO, cornerOption, breakOption, csStart, csOrientation,
                ref pArrStartNormal, ref pArrEndNormal, isCapped, out numCaps);

            startNormal.LoadFromArray(pArrStartNormal);
            endNormal.LoadFromArray(pArrEndNormal);

            return returnValue;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude a closed cross section omitted Cap
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="traceBO">path of extrusion</param>
        /// <param name="crossSectionBO">cross section of extrusion</param>
        /// <param name="cornerOption">CornerRadius for the edge of the cross section</param>
        /// <param name="breakOption">indicates whether or Not to break the starting and ending profiles</param>
        /// <param name="csStart">cross section start</param>
        /// <param name="csOrientation">cross section orientation</param>
        /// <param name="startNormal">normal vector of perpendicular plane at start of extruding</param>
        /// <param name="endNormal">normal vector of perpendicular plane at end of extruding</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <param name="numCaps">number of caps along the cross-section : traditional orientation 1 or 2 caps, for cardinal axes orientation, 3 start and 2 end</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySingleSweepWCaps(SP3DConnection connection, SMT.BusinessObject traceBO, SMT.BusinessObject crossSectionBO,
                                         SkinningCornerOptions cornerOption, SkinningBreakOptions breakOption, SkinningCrossSectionStart csStart,
                                         SkinningCrossSectionOrientation csOrientation, ref System.Array startNormal, ref System.Array endNormal, bool isCapped, out int numCaps)
        {
            GeometryFactory oGeomFactory = null;

            object oTraceBO = COMConverters.ConvertBOToCOMBO(traceBO);
            object oCSObj = COMConverters.ConvertBOToCOMBO(crossSectionBO);

            IJElements oElems;
            ReadOnlyCollection<SMT.BusinessObject> returnCollection;

            object oResourceMgr = null;
            // When connection is null the resource manager stays null, and that null is passed to
            // the service.
            if (connection != null)
                oResourceMgr = MiddleUtilities.GetResourceManagerFromSP3DConnection(connection);

            Collection<object> comCollBOs = new Collection<object>();
            try
            {
                try
                {
                    oGeomFactory = new GeometryFactoryClass();
                }
                catch (COMException comExcep)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory", comExcep);
                }

                if (oGeomFactory == null)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory");
                }

                try
                {
                    // numCaps is set before the call because it is passed by ref.
                    numCaps = 0;
                    oElems = oGeomFactory.GeometryServices.CreateBySingleSweepWCapsOpts(oResourceMgr, oTraceBO, oCSObj, cornerOption, breakOption, csStart,
                        csOrientation, ref startNormal, ref endNormal, isCapped, ref numCaps);
                }
                catch (COMException comEx)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateBySingleSweep", comEx);
                }

                if (oElems == null)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateBySingleSweep");
                }

                Collection<SMT.BusinessObject> boArray = new Collection<SMT.BusinessObject>();
                // IJElements is indexed from 1.
                for (int ii = 1; ii <= oElems.Count; ii++)
                {
                    boArray.Add(COMConverters.ConvertCOMBOToBO(oElems[ii]));
                }

                returnCollection = new System.Collections.ObjectModel.ReadOnlyCollection<Valnovex.SP3D.Common.Middle.BusinessObject>(boArray);
                // The returned elements are already converted, so the COM list is emptied.
                oElems.Clear();
                oElems = null;
            }
            finally
            {
                // The factory is released in every case, including when creation or conversion
                // fails.
                if (oGeomFactory != null && Marshal.IsComObject(oGeomFactory))
                {
                    Marshal.ReleaseComObject(oGeomFactory);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude closed cross section using omitted caps
        /// </summary>
        /// <param name="connection">SP3D Connection. Null is permissible</param>
        /// <param name="trObjects">The business objects list of path along which a cross-section should be extruded</param>
        /// <param name="csObjects">The business objects list of closed vertices that define a cross section to be extruided</param>
        /// <param name="isCapped">TRUE ( 1) indicates that the cross-section is extruded with capped ends   , FALSE (default and 0) indicates that the cross-section extrusion ends are labeled</param>
        /// <returns>A collection of business objects.</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateBySkinning(SP3DConnection connection, System.Collections.ObjectModel.Collection<SMT.BusinessObject> trObjects,
           System.Collections.ObjectModel.Collection<SMT.BusinessObject> csObjects, bool isCapped)
        {
            GeometryFactory oGeomFactory = null;
            IJElements oElems;
            ReadOnlyCollection<SMT.BusinessObject> returnCollection;
            object oResourceMgr = null;
            if (connection != null)
                oResourceMgr = MiddleUtilities.GetResourceManagerFromSP3DConnection(connection);

            Collection<object> comCollBOs = new Collection<object>();

            try
            {
                try
                {
                    oGeomFactory = new GeometryFactoryClass();
                }
                catch (COMException comExcep)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory", comExcep);
                }

                if (oGeomFactory == null)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory");
                }

                try
                {
                    BOToElementConverter boPath = new BOToElementConverter(trObjects);
                    BOToElementConverter boCSObj = new BOToElementConverter(csObjects);
                    // The service takes its capped flag as an integer, 1 or 0.
                    oElems = oGeomFactory.GeometryServices.CreateBySkinning(oResourceMgr, (IJElements)boPath.Elements, (IJElements)boCSObj.Elements, isCapped ? 1 : 0);
                }
                catch (COMException comEx)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateBySingleSweep", comEx);
                }

                if (oElems == null)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateBySingleSweep");
                }

                Collection<SMT.BusinessObject> boArray = new Collection<SMT.BusinessObject>();
                for (int ii = 1; ii <= oElems.Count; ii++)
                {
                    boArray.Add(COMConverters.ConvertCOMBOToBO(oElems[ii]));
                }

                returnCollection = new ReadOnlyCollection<BusinessObject>(boArray);
                oElems.Clear();
                oElems = null;
            }
            finally
            {
                if (oGeomFactory != null && Marshal.IsComObject(oGeomFactory))
                {
                    Marshal.ReleaseComObject(oGeomFactory);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// use the Skin Geometry service to extrude closed cross section using omitted caps
        /// </summary>
        /// <param name="trObjects">The business objects list of path along which a cross-section should be extruded</param>
        /// <param name="csObjects">The business objects list of closed vertices that define a cross section to be extruided</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>a collection of business objects</returns>
        public static ReadOnlyCollection<SMT.BusinessObject> CreateBySkinning(System.Collections.ObjectModel.Collection<SMT.BusinessObject> trObjects,
           System.Collections.ObjectModel.Collection<SMT.BusinessObject> csObjects, bool isCapped)
        {
            return CreateBySkinning(null, trObjects, csObjects, isCapped);
        }

        /// <summary>
        /// Return a buisness object projection from a business object cross secedtion.
        /// </summary>
        /// <param name="connection">connection instance</param>
        /// <param name="csObj">BO object cross section </param>
        /// <param name="direction">projection direction</param>
        /// <param name="length">length of projection</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>a collection of business objects</returns>
        private static ReadOnlyCollection<SMT.BusinessObject> CreateByProjection(SP3DConnection connection, BusinessObject csObj, SMT.Vector direction, double length, bool isCapped)
        {
            GeometryFactory oGeomFactory = null;
            IJElements oElems;
            ReadOnlyCollection<SMT.BusinessObject> returnCollection;
            object oResourceMgr = null;
            if (connection != null)
                oResourceMgr = MiddleUtilities.GetResourceManagerFromSP3DConnection(connection);
            try
            {
                try
                {
                    oGeomFactory = new GeometryFactoryClass();
                }
                catch (COMException comExcep)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory", comExcep);
                }

                if (oGeomFactory == null)
                {
                    throw new MathGeometryFactoryException(429, "Failed to create COM Geometry Factory");
                }
                object oCSObj;
                try
                {
                    oCSObj = COMConverters.ConvertBOToCOMBO(csObj);
                    // The direction is passed as three separate numbers, and capping as 1 or 0.
                    oElems = oGeomFactory.GeometryServices.CreateByProjection(oResourceMgr, oCSObj, direction.X, direction.Y, direction.Z, length, isCapped ? 1 : 0);
                }
                catch (COMException comEx)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateByProjection", comEx);
                }

                if (oElems == null)
                {
                    throw new MathCannotCreateGeometryException(427, "Failed to create COM IJElements - CreateByProjection");
                }

                Collection<BusinessObject> boArray = new Collection<BusinessObject>();
                for (int ii = 1; ii <= oElems.Count; ii++)
                {
                    boArray.Add(COMConverters.ConvertCOMBOToBO(oElems[ii]));
                }

                returnCollection = new ReadOnlyCollection<BusinessObject>(boArray);
                oElems.Clear();
                oElems = null;
            }
            finally
            {
                if (oGeomFactory != null && Marshal.IsComObject(oGeomFactory))
                {
                    Marshal.ReleaseComObject(oGeomFactory);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// Return a buisness object projection from a business object cross secedtion.
        /// </summary>
        /// <param name="csObj">BO object cross section </param>
        /// <param name="direction">projection direction</param>
        /// <param name="length">length of projection</param>
        /// <param name="isCapped">true if this object is capped.</param>
        /// <returns>a collection of business objects</returns>
        public static ReadOnlyCollection<SMT.BusinessObject> CreateByProjection(BusinessObject csObj, SMT.Vector direction, double length, bool isCapped)
        {
            return CreateByProjection(null, csObj, direction, length, isCapped);
        }
        /// <summary>
        /// Returns complex string given the collection of positions.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="positionsCollection">The positions collection.</param>
        /// <returns>A complex string.</returns>
        public static SMT.ComplexString3d CreateComplexString(SP3DConnection connection, Collection<Position> positionsCollection)
        {
            return ComplexString(connection, positionsCollection);
        }
        /// <summary>
        /// Returns complex string given the collection of positions.
        /// </summary>
        /// <param name="positionsCollection">The positions collection.</param>
        /// <returns>A complex string.</returns>
        public static SMT.ComplexString3d CreateComplexString(Collection<Position> positionsCollection)
        {
            return ComplexString(null, positionsCollection);
        }
        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width">width of rectangular line string</param>
        /// <param name="length">length of rectangular line string</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Line String BO</returns>
        public static SMT.LineString3d CreateRectangularLineString(SP3DConnection connection, double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {

            return RectangularLineString(connection, width, length, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="width">width of rectangular line string</param>
        /// <param name="length">length of rectangular line string</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Line String BO</returns>
        public static SMT.LineString3d CreateRectangularLineString(double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            return RectangularLineString(null, width, length, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width">width of rectangular line string</param>
        /// <param name="length">length of rectangular line string</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Line String BO</returns>
        private static SMT.LineString3d RectangularLineString(SP3DConnection connection, double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            try
            {
                Collection<Position> outputPoints = new Collection<Position>();

                //// Lets set the length and width
                widthVector.Length = width / 2;
                lengthVector.Length = length / 2;
                // myWidth and myLength refer to the same vectors, so setting their length here is
                // seen through both names.
                Vector myWidth = widthVector;
                Vector myLength = lengthVector;
                //// Get new position offset by 1/2 width and 1/2 length
                Position newPos = rectangleCenter.Offset(myWidth);
                newPos = newPos.Offset(myLength);
                //// Add first position
                outputPoints.Add(newPos);
                widthVector.Length = width;
                lengthVector.Length = length;
                //// Make it Reverse Width for adding the points in the required order
                myWidth = widthVector.Reverse();
                //// Add next position width along negative width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set Reverse length vector to newLength
                myLength = lengthVector.Reverse();
                //// Add next position length along negative length direction at the required length
                newPos = newPos.Offset(myLength);
                outputPoints.Add(newPos);
                //// set  widthVector to widthVector
                myWidth = widthVector;
                //// Add next position length along positive width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set back to original position
                outputPoints.Add(new Position(outputPoints[0]));
                if (connection != null)
                {
                    return new LineString3d(connection, outputPoints);
                }
                return new LineString3d(outputPoints);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// creates a Rectangular Complex String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width">width of rectangular Complex String</param>
        /// <param name="length">length of rectangular Complex String</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Complex String BO</returns>
        public static SMT.ComplexString3d CreateRectangularComplexString(SP3DConnection connection, double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {

            return RectangularComplexString(connection, width, length, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="width">width of rectangular line string</param>
        /// <param name="length">length of rectangular line string</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Line String BO</returns>
        public static SMT.ComplexString3d CreateRectangularComplexString(double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            return RectangularComplexString(null, width, length, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Complex String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width">width of rectangular Complex String</param>
        /// <param name="length">length of rectangular Complex String</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Complex String BO</returns>
        private static SMT.ComplexString3d RectangularComplexString(SP3DConnection connection, double width, double length,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            try
            {
                Collection<Position> outputPoints = new Collection<Position>();

                //// Lets set the length and width
                widthVector.Length = width / 2;
                lengthVector.Length = length / 2;
                Vector myWidth = widthVector;
                Vector myLength = lengthVector;
                //// Get new position offset by 1/2 width and 1/2 length
                Position newPos = rectangleCenter.Offset(myWidth);
                newPos = newPos.Offset(myLength);
                //// Add first position
                outputPoints.Add(newPos);
                widthVector.Length = width;
                lengthVector.Length = length;
                //// Make it Reverse Width for adding the points in the required order
                myWidth = widthVector.Reverse();

                //// Add next position width along negative width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set Reverse length vector to newLength
                myLength = lengthVector.Reverse();

                //// Add next position length along negative length direction at the required length
                newPos = newPos.Offset(myLength);
                outputPoints.Add(newPos);
                //// set  widthVector to widthVector
                myWidth = widthVector;

                //// Add next position length along positive width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set back to original position
                outputPoints.Add(new Position(outputPoints[0]));
                return ComplexString(connection, outputPoints);
            }
            catch (System.Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// This function allows us to specify eccentricity, upstream section
        /// parameters (width1, length1) and downstream section parameters (width2, length2)
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width1">width of rectangular line string, upstream section</param>
        /// <param name="length1">length of rectangular line string, upstream section</param>
        /// <param name="width2">width of rectangular line string, downstream section</param>
        /// <param name="length2">length of rectangular line string, downstream section</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Linestring BO</returns>
        public static SMT.LineString3d CreateRectangularEccentricLineString(SP3DConnection connection, double width1, double length1, double width2, double length2,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {

            return RectangularEccentricLineString(connection, width1, length1, width2, length2, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// This function allows us to specify eccentricity, upstream section
        /// parameters (width1, length1) and downstream section parameters (width2, length2)
        /// </summary>
        /// <param name="width1">width of rectangular line string, upstream section</param>
        /// <param name="length1">length of rectangular line string, upstream section</param>
        /// <param name="width2">width of rectangular line string, downstream section</param>
        /// <param name="length2">length of rectangular line string, downstream section</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Linestring BO</returns>
        public static SMT.LineString3d CreateRectangularEccentricLineString(double width1, double length1, double width2, double length2,
                                                     Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            return RectangularEccentricLineString(null, width1, length1, width2, length2, rectangleCenter, widthVector, lengthVector);
        }

        /// <summary>
        /// creates a Rectangular Line String BO with the ability to select which directions
        /// (width and length) we wish to take the parameters
        /// Don't have to have the directions orthogonal
        /// Reason for a separate function is allow backward compatibility
        /// This function allows us to specify eccentricity, upstream section
        /// parameters (width1, length1) and downstream section parameters (width2, length2)
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="width1">width of rectangular line string, upstream section</param>
        /// <param name="length1">length of rectangular line string, upstream section</param>
        /// <param name="width2">width of rectangular line string, downstream section</param>
        /// <param name="length2">length of rectangular line string, downstream section</param>
        /// <param name="rectangleCenter">position of rectangle center</param>
        /// <param name="widthVector">vector along the width that you want to build the rectangle around</param>
        /// <param name="lengthVector">vector along the length you want to build the rectangle around</param>
        /// <returns>Rectangular Linestring BO</returns>
        private static SMT.LineString3d RectangularEccentricLineString(SP3DConnection connection, double width1, double length1, double width2, double length2,
                                                 Position rectangleCenter, Vector widthVector, Vector lengthVector)
        {
            try
            {
                Collection<Position> outputPoints = new Collection<Position>();

                //// Lets set the length and width
                widthVector.Length = width1;
                lengthVector.Length = length1;
                Vector myWidth = widthVector;
                Vector myLength = lengthVector;
                //// Get new position offset by width1 and length1
                Position newPos = rectangleCenter.Offset(myWidth);
                newPos = newPos.Offset(myLength);
                //// Add first position
                outputPoints.Add(newPos);
                widthVector.Length = width1 + width2;
                lengthVector.Length = length1;
                //// Make it Reverse Width for adding the points in the required order
                myWidth = widthVector.Reverse();
                //// Add next position width along negative width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set reverse length vector to newLength
                lengthVector.Length = length1 + length2;
                myLength = lengthVector.Reverse();
                //// Add next position length along negative length direction at the required length
                newPos = newPos.Offset(myLength);
                outputPoints.Add(newPos);
                //// set  widthVector to widthVector
                myWidth = widthVector;
                //// Add next position length along positive width direction at the required width
                newPos = newPos.Offset(myWidth);
                outputPoints.Add(newPos);
                //// set back to original position
                outputPoints.Add(new Position(outputPoints[0]));
                if (connection != null)
                {
                    return new LineString3d(connection, outputPoints);
                }
                else
                {
                    return new LineString3d(outputPoints);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the Complex String with the collection of positions passed.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="positionsCollection">The positions collection.</param>
        /// <returns>A complex string</returns>
        private static SMT.ComplexString3d ComplexString(SP3DConnection connection, Collection<Position> positionsCollection)
        {
            try
            {
                Position startPoint;
                Position endPoint;
                Collection<SMT.ICurve> curveCol = new Collection<SMT.ICurve>();
                // One line is made for each pair of neighbouring points. A list with fewer than
                // two points gives an empty complex string.
                for (int ii = 0; ii < positionsCollection.Count - 1; ii++)
                {
                    startPoint = new Position(positionsCollection[ii]);
                    endPoint = new Position(positionsCollection[ii + 1]);
                    curveCol.Add(new SMT.Line3d(startPoint, endPoint));
                }
                if (connection == null)
                    return new SMT.ComplexString3d(curveCol);
                else
                    return new SMT.ComplexString3d(connection, curveCol);
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
