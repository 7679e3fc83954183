// A stand-in for the CAD host's API: curves, surfaces and solids. Each keeps the data it was made
// from; Transform really transforms that data; nothing is rendered, meshed or solid-modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Common.Middle
{
    public enum CurveScopeType { Planar, NonPlanar }
    public enum CurveFormType { Open, Closed }
    public enum GeometryIntersectionType { None = 0, Intersecting, Overlapping }
    public enum CatenaryCurveOptions { Default }
    public enum SweepOptions { None = 0, SweepArcs = 1 }
    public enum SweepOrientation { AlongPath, Fixed }

    /// <summary>Marks a number field that is a length, so a scaling transform scales it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class LengthAttribute : Attribute { }

    public interface ICurve
    {
        void EndPoints(out Position startPoint, out Position endPoint);
        CurveScopeType Scope { get; }
        CurveFormType Form { get; }
    }

    public interface ISurface { }

    public abstract class Geometry3d : BusinessObject
    {
        protected Geometry3d() { }

        /// <summary>Copies every defining field of the other geometry.</summary>
        protected Geometry3d(Geometry3d other)
        {
            foreach (FieldInfo field in Fields(GetType()))
                field.SetValue(this, Copy(field.GetValue(other)));
        }

        /// <summary>Transforms every defining point, direction, length and part.</summary>
        public virtual void Transform(Matrix4X4 matrix)
        {
            foreach (FieldInfo field in Fields(GetType()))
            {
                object value = field.GetValue(this);
                if (field.FieldType == typeof(double) && field.IsDefined(typeof(LengthAttribute)))
                    field.SetValue(this, (double)value * matrix.ScaleFactor);
                else
                    field.SetValue(this, Transformed(value, matrix));
            }
        }

        public override string ToString()
        {
            var parts = Fields(GetType()).Select(f => f.Name + " " + Describe(f.GetValue(this)));
            return GetType().Name + "(" + string.Join(", ", parts) + ")";
        }

        private static object Transformed(object value, Matrix4X4 matrix)
        {
            if (value is Position p) return matrix.Transform(p);
            if (value is Vector v) return matrix.Transform(v);
            if (value is Geometry3d g) { g.Transform(matrix); return g; }
            if (value is IList list && !(value is Array))
                for (int i = 0; i < list.Count; i++) list[i] = Transformed(list[i], matrix);
            return value;
        }

        private static object Copy(object value)
        {
            if (value is Position p) return new Position(p);
            if (value is Vector v) return new Vector(v);
            if (value is Geometry3d g) return g.Clone();
            if (value is Collection<Position> ps) return new Collection<Position>(ps.Select(x => new Position(x)).ToList());
            if (value is Collection<ICurve> cs) return new Collection<ICurve>(cs.Select(x => (ICurve)((Geometry3d)x).Clone()).ToList());
            return value;
        }

        internal Geometry3d Clone()
        {
            var clone = (Geometry3d)MemberwiseClone();
            foreach (FieldInfo field in Fields(GetType()))
                field.SetValue(clone, Copy(field.GetValue(this)));
            return clone;
        }

        internal static string Describe(object value)
        {
            if (value is double d) return Format.Number(d);
            if (value is string s) return s;
            if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
            return value == null ? "null" : value.ToString();
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(BusinessObject); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly));
        }

        internal static Position At(Position p) => p == null ? null : new Position(p);
        internal static Vector Along(Vector v) => v == null ? null : new Vector(v);
        internal static Vector Unit(Vector v) { var u = new Vector(v); if (u.Length > 0) u.Length = 1; return u; }
        internal static Position Point(Position origin, Vector direction, double distance) { var d = Unit(direction); d.Length = distance; return distance == 0 ? new Position(origin) : origin.Offset(d); }

        /// <summary>A unit vector perpendicular to the given one.</summary>
        internal static Vector Perpendicular(Vector v)
        {
            Vector u = Unit(v);
            Vector other = Math.Abs(u.X) < 0.9 ? new Vector(1, 0, 0) : new Vector(0, 1, 0);
            return Unit(u.Cross(other).Cross(u));
        }
    }

    public abstract class Curve3d : Geometry3d, ICurve, ValnovexGeom3D.IJCurve
    {
        protected Curve3d() { }
        protected Curve3d(Curve3d other) : base(other) { }

        /// <summary>The curve's length; the stand-in parameterises curves by it.</summary>
        public virtual double CurveLength { get { Position s, e; EndPoints(out s, out e); return s.DistanceToPoint(e); } }

        /// <summary>The point and unit tangent at a distance along the curve (straight from start to end unless overridden).</summary>
        public virtual void PointAt(double distance, out Position point, out Vector tangent)
        {
            Position s, e; EndPoints(out s, out e);
            tangent = Unit(e.Subtract(s));
            point = Point(s, tangent, distance);
        }

        void ValnovexGeom3D.IJCurve.ParamRange(ref double startParameter, ref double endParameter) { startParameter = 0; endParameter = CurveLength; }

        void ValnovexGeom3D.IJCurve.Evaluate(double parameter, out double x, out double y, out double z, out double tangentX, out double tangentY, out double tangentZ, out double normalX, out double normalY, out double normalZ)
        {
            Position p; Vector t;
            PointAt(parameter, out p, out t);
            Vector n = Perpendicular(t);
            x = p.X; y = p.Y; z = p.Z; tangentX = t.X; tangentY = t.Y; tangentZ = t.Z; normalX = n.X; normalY = n.Y; normalZ = n.Z;
        }
        public Position StartPoint { get { Position s, e; EndPoints(out s, out e); return s; } }
        public Position EndPoint { get { Position s, e; EndPoints(out s, out e); return e; } }
        public abstract void EndPoints(out Position startPoint, out Position endPoint);
        public virtual CurveScopeType Scope => CurveScopeType.Planar;
        public virtual CurveFormType Form
        {
            get { Position s, e; EndPoints(out s, out e); return s.DistanceToPoint(e) < 1e-9 ? CurveFormType.Closed : CurveFormType.Open; }
        }
    }

    public class Line3d : Curve3d
    {
        private Position start;
        private Position end;
        private bool infinite;

        public Line3d(Line3d line) : base(line) { }
        public Line3d(PrivateBusinessObject privateBusinessObject) { start = new Position(); end = new Position(); }
        public Line3d(Position startPoint, Position endPoint) { start = At(startPoint); end = At(endPoint); }
        public Line3d(Position startPoint, Vector direction) { start = At(startPoint); end = startPoint.Offset(direction); }
        public Line3d(Position startPoint, Vector direction, double length) { start = At(startPoint); end = Point(startPoint, direction, length); }

        public bool Infinite { get { return infinite; } set { infinite = value; } }
        public double Length => start.DistanceToPoint(end);
        public Vector Direction => end.Subtract(start);
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = new Position(start); endPoint = new Position(end); }

        /// <summary>Where this line meets a line or a circle in its plane: the points on this
        /// curve, the same points on the other, and whether there were any.</summary>
        public void Intersect(ICurve curve, out Collection<Position> pointsOnThis, out Collection<Position> pointsOnOther, out GeometryIntersectionType type)
        {
            pointsOnThis = new Collection<Position>();
            if (curve is Line3d line)
            {
                Vector d1 = Direction, d2 = line.Direction, w = start.Subtract(line.start);
                double a = d1.Dot(d1), b = d1.Dot(d2), c = d2.Dot(d2), d = d1.Dot(w), e = d2.Dot(w);
                double denominator = a * c - b * b;
                // Both lines are solved as unbounded, so a crossing beyond either segment's ends
                // is still reported. Parallel lines fall through with no point and None, collinear
                // overlapping ones included, although such segments do share points.
                if (Math.Abs(denominator) > 1e-12)
                {
                    double s = (b * e - c * d) / denominator, t = (a * e - b * d) / denominator;
                    Position p = start.Offset(Scaled(d1, s)), q = line.start.Offset(Scaled(d2, t));
                    if (p.DistanceToPoint(q) < 1e-6) pointsOnThis.Add(p);
                }
            }
            else if (curve is Circle3d circle)
            {
                // The quadratic meets the unbounded line with the sphere of the circle's radius
                // about its centre. Nothing tests that the points lie in the circle's plane or
                // between the line's end points. A line that crosses that sphere out of the
                // circle's plane therefore gets points that are not on the circle, where a true
                // intersection has none. A tangent line gives one point, because Distinct merges
                // the equal roots.
                Vector d = Direction, f = start.Subtract(circle.Center);
                double a = d.Dot(d), b = 2 * f.Dot(d), c = f.Dot(f) - circle.Radius * circle.Radius;
                double discriminant = b * b - 4 * a * c;
                if (discriminant >= 0 && a > 0)
                    foreach (double t in new[] { (-b - Math.Sqrt(discriminant)) / (2 * a), (-b + Math.Sqrt(discriminant)) / (2 * a) }.Distinct())
                        pointsOnThis.Add(start.Offset(Scaled(d, t)));
            }
            else
                throw new NotSupportedException("The stand-in intersects a line with a line or a circle only.");
            pointsOnOther = new Collection<Position>(pointsOnThis.Select(p => new Position(p)).ToList());
            type = pointsOnThis.Count > 0 ? GeometryIntersectionType.Intersecting : GeometryIntersectionType.None;
        }

        private static Vector Scaled(Vector v, double factor) { var r = new Vector(v); r.Scale(factor); return r; }
    }

    public class Arc3d : Curve3d
    {
        private Position center;
        private Vector normal;
        private Position start;
        private Position end;

        public Arc3d(Arc3d arc) : base(arc) { }
        public Arc3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); normal = new Vector(0, 0, 1); start = new Position(); end = new Position(); }
        /// <summary>The arc from start through the middle point to end.</summary>
        public Arc3d(Position startPoint, Position midPoint, Position endPoint)
        {
            center = Circle3d.CenterOf(startPoint, midPoint, endPoint);
            normal = Unit(midPoint.Subtract(startPoint).Cross(endPoint.Subtract(midPoint)));
            start = At(startPoint); end = At(endPoint);
        }
        public Arc3d(Position centerPoint, Vector normalVector, Position startPoint, Position endPoint) { center = At(centerPoint); normal = Along(normalVector); start = At(startPoint); end = At(endPoint); }

        public Position Center => new Position(center);
        public Vector Normal => new Vector(normal);
        public double Radius => center.DistanceToPoint(start);
        public double SweepAngle { get { double a = start.Subtract(center).Angle(end.Subtract(center), normal); return a == 0 ? 2 * Math.PI : a; } }
        public override double CurveLength => Radius * SweepAngle;
        public override void PointAt(double distance, out Position point, out Vector tangent) => Circle3d.OnCircle(center, normal, start.Subtract(center), distance / Radius, out point, out tangent);
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = new Position(start); endPoint = new Position(end); }
    }

    public class Circle3d : Curve3d
    {
        private Position center;
        private Vector normal;
        [Length] private double radius;

        public Circle3d(Circle3d circle) : base(circle) { }
        public Circle3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); normal = new Vector(0, 0, 1); }
        /// <summary>The circle through three points.</summary>
        public Circle3d(Position first, Position second, Position third)
        {
            center = CenterOf(first, second, third);
            normal = Unit(second.Subtract(first).Cross(third.Subtract(second)));
            radius = center.DistanceToPoint(first);
        }
        public Circle3d(Position centerPoint, Vector normalVector, double circleRadius) { center = At(centerPoint); normal = Along(normalVector); radius = circleRadius; }

        public Position Center => new Position(center);
        public Vector Normal => new Vector(normal);
        public double Radius => radius;
        public override CurveFormType Form => CurveFormType.Closed;
        public override double CurveLength => 2 * Math.PI * radius;
        public override void PointAt(double distance, out Position point, out Vector tangent)
        {
            Vector radial = Perpendicular(normal); radial.Length = radius;
            OnCircle(center, normal, radial, distance / radius, out point, out tangent);
        }
        public override void EndPoints(out Position startPoint, out Position endPoint)
        {
            startPoint = Point(center, Perpendicular(normal), radius);
            endPoint = new Position(startPoint);
        }

        /// <summary>The point turned by the angle about the normal from centre + radial, with its tangent.</summary>
        internal static void OnCircle(Position center, Vector normal, Vector radial, double angle, out Position point, out Vector tangent)
        {
            var rotation = new Matrix4X4();
            rotation.Rotate(angle, normal);
            Vector turned = rotation.Transform(radial);
            point = center.Offset(turned);
            tangent = Unit(Unit(normal).Cross(turned));
        }

        internal static Position CenterOf(Position a, Position b, Position c)
        {
            Vector ab = b.Subtract(a), ac = c.Subtract(a), n = ab.Cross(ac);
            double n2 = n.Dot(n);
            if (n2 == 0) throw new ArgumentException("The three points are on one line.");
            Vector term1 = ac.Cross(n), term2 = n.Cross(ab);
            term1.Scale(ab.Dot(ab) / (2 * n2)); term2.Scale(ac.Dot(ac) / (2 * n2));
            return a.Offset(term1.Add(term2));
        }
    }

    public class Ellipse3d : Curve3d
    {
        private Position center;
        private Vector normal;
        private Vector majorAxis;
        private double minorToMajorRatio;

        public Ellipse3d(Ellipse3d ellipse) : base(ellipse) { }
        public Ellipse3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); normal = new Vector(0, 0, 1); majorAxis = new Vector(1, 0, 0); }
        public Ellipse3d(Position centerPoint, Vector normalVector, Vector majorAxisVector, double ratio) { center = At(centerPoint); normal = Along(normalVector); majorAxis = Along(majorAxisVector); minorToMajorRatio = ratio; }

        public Position Center => new Position(center);
        public override CurveFormType Form => CurveFormType.Closed;
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = center.Offset(majorAxis); endPoint = center.Offset(majorAxis); }
    }

    public class EllipticalArc3d : Curve3d
    {
        private Position center;
        private Vector normal;
        private Vector majorAxis;
        private double minorToMajorRatio;
        private double startAngle;
        private double sweepAngle;

        public EllipticalArc3d(EllipticalArc3d arc) : base(arc) { }
        public EllipticalArc3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); normal = new Vector(0, 0, 1); majorAxis = new Vector(1, 0, 0); }
        public EllipticalArc3d(Position centerPoint, Vector normalVector, Vector majorAxisVector, double ratio, double start, double sweep)
        {
            center = At(centerPoint); normal = Along(normalVector); majorAxis = Along(majorAxisVector);
            minorToMajorRatio = ratio; startAngle = start; sweepAngle = sweep;
        }

        public Position Center => new Position(center);
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = PointAt(startAngle); endPoint = PointAt(startAngle + sweepAngle); }

        private Position PointAt(double angle)
        {
            Vector major = new Vector(majorAxis);
            Vector minor = Unit(normal).Cross(majorAxis);
            minor.Scale(minorToMajorRatio);
            major.Scale(Math.Cos(angle)); minor.Scale(Math.Sin(angle));
            return center.Offset(major.Add(minor));
        }
    }

    public class LineString3d : Curve3d
    {
        private Collection<Position> points;

        public LineString3d(Collection<Position> positions) { points = new Collection<Position>(positions.Select(At).ToList()); }
        public LineString3d(SP3DConnection connection, Collection<Position> positions) : this(positions) { }
        public LineString3d(LineString3d lineString) : base(lineString) { }
        public LineString3d(PrivateBusinessObject privateBusinessObject) { points = new Collection<Position>(); }

        public void GetPoints(ref Collection<Position> positions) { positions = new Collection<Position>(points.Select(At).ToList()); }
        public override double CurveLength => Enumerable.Range(1, points.Count - 1).Sum(i => points[i - 1].DistanceToPoint(points[i]));
        public override void PointAt(double distance, out Position point, out Vector tangent)
        {
            int i = 1;
            while (i < points.Count - 1 && distance > points[i - 1].DistanceToPoint(points[i])) { distance -= points[i - 1].DistanceToPoint(points[i]); i++; }
            tangent = Unit(points[i].Subtract(points[i - 1]));
            point = Point(points[i - 1], tangent, distance);
        }
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = At(points[0]); endPoint = At(points[points.Count - 1]); }
    }

    public class ComplexString3d : Curve3d
    {
        private Collection<ICurve> curves;

        /// <summary>The string holds copies of the curves, as a host object made from them would.</summary>
        public ComplexString3d(Collection<ICurve> curveCollection) { curves = new Collection<ICurve>(curveCollection.Select(c => (ICurve)((Geometry3d)c).Clone()).ToList()); }
        public ComplexString3d(Collection<ICurve> curveCollection, bool checkContinuity) : this(curveCollection) { }
        public ComplexString3d(SP3DConnection connection, Collection<ICurve> curveCollection) : this(curveCollection) { }
        public ComplexString3d(BSplineCurve3d curve, double tolerance) { curves = new Collection<ICurve> { curve }; }
        public ComplexString3d(ComplexString3d complexString) : base(complexString) { }
        public ComplexString3d(PrivateBusinessObject privateBusinessObject) { curves = new Collection<ICurve>(); }

        public ReadOnlyCollection<ICurve> Curves => new ReadOnlyCollection<ICurve>(curves);
        public void AddCurve(ICurve curve) { curves.Add(curve); }
        public override CurveScopeType Scope => curves.Any(c => c.Scope == CurveScopeType.NonPlanar) ? CurveScopeType.NonPlanar : CurveScopeType.Planar;
        public override double CurveLength => curves.OfType<Curve3d>().Sum(c => c.CurveLength);
        public override void PointAt(double distance, out Position point, out Vector tangent)
        {
            var parts = curves.OfType<Curve3d>().ToList();
            int i = 0;
            while (i < parts.Count - 1 && distance > parts[i].CurveLength) { distance -= parts[i].CurveLength; i++; }
            parts[i].PointAt(distance, out point, out tangent);
        }
        public override void EndPoints(out Position startPoint, out Position endPoint)
        {
            Position ignored;
            curves[0].EndPoints(out startPoint, out ignored);
            curves[curves.Count - 1].EndPoints(out ignored, out endPoint);
        }
    }

    public class BSplineCurve3d : Curve3d
    {
        private int order;
        private Collection<Position> poles;
        private Collection<double> weights;
        private Collection<double> knots;
        private Vector startTangent;
        private Vector endTangent;
        private bool periodic;

        public BSplineCurve3d(BSplineCurve3d curve) : base(curve) { }
        public BSplineCurve3d(PrivateBusinessObject privateBusinessObject) { poles = new Collection<Position>(); }
        public BSplineCurve3d(int curveOrder, Collection<Position> points, Collection<double> knotValues, bool isPeriodic) { order = curveOrder; poles = Copy(points); knots = knotValues; periodic = isPeriodic; }
        public BSplineCurve3d(int curveOrder, Collection<Position> points, Collection<double> weightValues, Collection<double> knotValues, bool isPeriodic) : this(curveOrder, points, knotValues, isPeriodic) { weights = weightValues; }
        /// <summary>A catenary from start to end, sagging along the direction by the value.</summary>
        public BSplineCurve3d(Position start, Position end, Vector direction, CatenaryCurveOptions option, double value)
        {
            // The option is ignored and only three poles are kept, the middle one offset from the
            // chord's midpoint by the value. No knots or weights are set, and the curve is
            // evaluated along its chord like the other splines here, whereas a catenary follows a
            // hyperbolic cosine.
            order = 3;
            Position middle = new Position((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
            poles = new Collection<Position> { At(start), Point(middle, direction, value), At(end) };
        }
        public BSplineCurve3d(int curveOrder, Collection<Position> points, Vector startTangentVector, Vector endTangentVector, bool closed, bool periodicFit)
        { order = curveOrder; poles = Copy(points); startTangent = Along(startTangentVector); endTangent = Along(endTangentVector); periodic = periodicFit; }
        public BSplineCurve3d(int curveOrder, Collection<Position> points, Vector startTangentVector, Vector endTangentVector, bool closed, bool periodicFit, bool useTangents, int fitType, double tolerance)
            : this(curveOrder, points, startTangentVector, endTangentVector, closed, periodicFit) { }

        public override CurveScopeType Scope => CurveScopeType.NonPlanar;
        public override void EndPoints(out Position startPoint, out Position endPoint) { startPoint = At(poles[0]); endPoint = At(poles[poles.Count - 1]); }
        private static Collection<Position> Copy(Collection<Position> points) => new Collection<Position>(points.Select(At).ToList());
    }

    public class Point3d : Geometry3d
    {
        private Position position;
        public Point3d(double x, double y, double z) { position = new Position(x, y, z); }
        public Point3d(Position point) { position = At(point); }
        public double X => position.X;
        public double Y => position.Y;
        public double Z => position.Z;
    }

    public abstract class Surface3d : Geometry3d, ISurface
    {
        protected Surface3d() { }
        protected Surface3d(Surface3d other) : base(other) { }
    }

    public class Plane3d : Surface3d
    {
        private Position rootPoint;
        private Vector normal;
        private ComplexString3d boundary;
        private Collection<ICurve> holes = new Collection<ICurve>();

        public Plane3d(ComplexString3d boundaryCurve)
        {
            boundary = boundaryCurve;
            Collection<Position> points = new Collection<Position>();
            foreach (ICurve curve in boundaryCurve.Curves) { Position s, e; curve.EndPoints(out s, out e); points.Add(s); points.Add(e); }
            SetFromPoints(points);
            // A boundary of a single curve adds only that curve's two end points, too few for
            // SetFromPoints to find a normal. Only a lone circle is then corrected here from its
            // own centre and normal. A lone arc, ellipse or line string keeps the normal (0, 0, 1)
            // and its start point as root, whatever plane the curve lies in.
            if (boundaryCurve.Curves.Count == 1 && boundaryCurve.Curves[0] is Circle3d circle) { rootPoint = circle.Center; normal = Unit(circle.Normal); }
        }
        public Plane3d(Plane3d plane) : base(plane) { }
        public Plane3d(PrivateBusinessObject privateBusinessObject) { rootPoint = new Position(); normal = new Vector(0, 0, 1); }
        public Plane3d(Collection<Position> points) { SetFromPoints(points); boundary = new ComplexString3d(new Collection<ICurve> { new LineString3d(points) }); }
        public Plane3d(Position root, Vector normalVector) { rootPoint = At(root); normal = Unit(normalVector); }

        public Position RootPoint => new Position(rootPoint);
        public Vector Normal => new Vector(normal);
        public void AddHole(ComplexString3d hole) { holes.Add(hole); }
        public void AddBoundary(ComplexString3d boundaryCurve) { boundary = boundaryCurve; }
        internal ComplexString3d Boundary => boundary;

        /// <summary>Where the (infinite) line meets the plane, as one Point3d; none when parallel.</summary>
        public void Intersect(Line3d line, out Collection<BusinessObject> intersections, out GeometryIntersectionType type)
        {
            intersections = new Collection<BusinessObject>();
            Position s, e; line.EndPoints(out s, out e);
            Vector d = e.Subtract(s);
            double denominator = normal.Dot(d);
            if (Math.Abs(denominator) > 1e-12)
            {
                double t = normal.Dot(rootPoint.Subtract(s)) / denominator;
                if (line.Infinite || (t >= -1e-9 && t <= 1 + 1e-9))
                {
                    d.Scale(t);
                    intersections.Add(new Point3d(s.Offset(d)));
                }
            }
            type = intersections.Count > 0 ? GeometryIntersectionType.Intersecting : GeometryIntersectionType.None;
        }

        private void SetFromPoints(Collection<Position> points)
        {
            rootPoint = At(points[0]);
            normal = new Vector(0, 0, 1);
            for (int i = 1; i < points.Count; i++)
                for (int j = i + 1; j < points.Count; j++)
                {
                    Vector n = points[i].Subtract(points[0]).Cross(points[j].Subtract(points[0]));
                    if (n.Length > 1e-12) { normal = Unit(n); return; }
                }
        }
    }

    public class Cone3d : Surface3d
    {
        private Position baseCenter;
        private Position topCenter;
        private Position baseStart;
        private Position topStart;
        private bool capped;
        private bool solid;

        public Cone3d(Cone3d cone) : base(cone) { }
        public Cone3d(PrivateBusinessObject privateBusinessObject) { baseCenter = new Position(); topCenter = new Position(); baseStart = new Position(); topStart = new Position(); }
        public Cone3d(Position baseCenterPoint, Position topCenterPoint, Position baseStartPoint, Position topStartPoint, bool isCapped)
        { baseCenter = At(baseCenterPoint); topCenter = At(topCenterPoint); baseStart = At(baseStartPoint); topStart = At(topStartPoint); capped = isCapped; }
        /// <summary>A cone on the base circle (centre, one diameter from start to end), its top
        /// circle of the given radius at the axis vector's end.</summary>
        public Cone3d(Position baseCenterPoint, Vector axis, double topRadius, Position baseStartPoint, Position baseEndPoint, bool isCapped)
        {
            baseCenter = At(baseCenterPoint); topCenter = baseCenterPoint.Offset(axis); baseStart = At(baseStartPoint);
            topStart = Point(topCenter, baseStartPoint.Subtract(baseCenterPoint), topRadius); capped = isCapped;
        }

        public bool Solid { get { return solid; } set { solid = value; } }
        public Position BaseCenter => new Position(baseCenter);
        public Position TopCenter => new Position(topCenter);
        public double BaseRadius => baseCenter.DistanceToPoint(baseStart);
        public double TopRadius => topCenter.DistanceToPoint(topStart);
    }

    public class Sphere3d : Surface3d
    {
        private Position center;
        [Length] private double radius;
        private bool solid;

        public Sphere3d(Sphere3d sphere) : base(sphere) { }
        public Sphere3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); }
        public Sphere3d(Position centerPoint, double sphereRadius, bool isSolid) { center = At(centerPoint); radius = sphereRadius; solid = isSolid; }

        public Position Center => new Position(center);
        public double Radius => radius;
    }

    public class Projection3d : Surface3d
    {
        private ICurve curve;
        private Vector direction;
        [Length] private double length;
        private bool capped;

        public Projection3d(Projection3d projection) : base(projection) { }
        public Projection3d(PrivateBusinessObject privateBusinessObject) { direction = new Vector(0, 0, 1); }
        public Projection3d(ICurve crossSection, Vector projectionDirection, double projectionLength, bool isCapped)
        { curve = (ICurve)((Geometry3d)crossSection).Clone(); direction = Unit(projectionDirection); length = projectionLength; capped = isCapped; }

        public ICurve Curve => curve;
        public Vector Direction => new Vector(direction);
        public double Length => length;
        public bool Capped => capped;
    }

    public class Ruled3d : Surface3d
    {
        private ICurve first;
        private ICurve second;
        private bool capped;

        public Ruled3d(Ruled3d ruled) : base(ruled) { }
        public Ruled3d(PrivateBusinessObject privateBusinessObject) { }
        public Ruled3d(ICurve firstCurve, ICurve secondCurve, bool isCapped)
        { first = (ICurve)((Geometry3d)firstCurve).Clone(); second = (ICurve)((Geometry3d)secondCurve).Clone(); capped = isCapped; }

        public ICurve FirstCurve => first;
        public ICurve SecondCurve => second;
    }

    public class Revolution3d : Surface3d
    {
        private ICurve curve;
        private Vector axis;
        private Position center;
        private double sweepAngle;
        private bool capped;

        public Revolution3d(Revolution3d revolution) : base(revolution) { }
        public Revolution3d(PrivateBusinessObject privateBusinessObject) { axis = new Vector(0, 0, 1); center = new Position(); }
        public Revolution3d(ICurve profile, Vector axisVector, Position centerPoint, double sweep, bool isCapped)
        { curve = (ICurve)((Geometry3d)profile).Clone(); axis = Unit(axisVector); center = At(centerPoint); sweepAngle = sweep; capped = isCapped; }
        public Revolution3d(SP3DConnection connection, ICurve profile, Vector axisVector, Position centerPoint, double sweep, bool isCapped)
            : this(profile, axisVector, centerPoint, sweep, isCapped) { }

        public ICurve Curve => curve;
        public Vector Axis => new Vector(axis);
        public Position Center => new Position(center);
        public double SweepAngle => sweepAngle;
    }

    public class Torus3d : Surface3d
    {
        private Position center;
        private Vector axis;
        private Vector origin;
        [Length] private double majorRadius;
        [Length] private double minorRadius;
        private double sweepAngle = 2 * Math.PI;
        private bool solid;

        public Torus3d(Torus3d torus) : base(torus) { }
        public Torus3d(PrivateBusinessObject privateBusinessObject) { center = new Position(); axis = new Vector(0, 0, 1); origin = new Vector(1, 0, 0); }
        public Torus3d(Position centerPoint, Vector axisVector, Vector originVector, double major, double minor, bool isSolid)
        { center = At(centerPoint); axis = Unit(axisVector); origin = Unit(originVector); majorRadius = major; minorRadius = minor; solid = isSolid; }
        public Torus3d(Position centerPoint, Vector axisVector, Vector originVector, double major, double minor, double sweep, bool isSolid)
            : this(centerPoint, axisVector, originVector, major, minor, isSolid) { sweepAngle = sweep; }

        public Position Center => new Position(center);
        public Vector Axis => new Vector(axis);
        public double MajorRadius => majorRadius;
        public double MinorRadius => minorRadius;
        public double SweepAngle => sweepAngle;
    }

    public class BSplineSurface3d : Surface3d
    {
        private Collection<Position> poles;
        private string form;

        public BSplineSurface3d(BSplineSurface3d surface) : base(surface) { }
        /// <summary>
        /// This conversion keeps no poles, only a text naming the source surface, so Poles is
        /// empty. A surface converted to a B-spline has its own poles.
        /// </summary>
        public BSplineSurface3d(ISurface surface) { poles = new Collection<Position>(); form = "from " + surface; }
        public BSplineSurface3d(PrivateBusinessObject privateBusinessObject) { poles = new Collection<Position>(); }
        public BSplineSurface3d(int vNumPoints, Collection<int> uPoints, Collection<Position> points, int uOrder, int vOrder, int uPeriodic, int vPeriodic)
        { poles = Copy(points); form = "fit u " + uOrder + " v " + vOrder; }
        public BSplineSurface3d(int vNumPoints, Collection<int> uPoints, Collection<Position> points, int uOrder, int vOrder, bool uPeriodic, bool vPeriodic, int uMaximum, int vMaximum)
        { poles = Copy(points); form = "fit u " + uOrder + " v " + vOrder; }
        public BSplineSurface3d(int uNumPoles, int vNumPoles, int uOrder, int vOrder, Collection<Position> points, Collection<double> uKnots, Collection<double> vKnots, bool uPeriodic, bool vPeriodic, bool closed)
        { poles = Copy(points); form = "poles " + uNumPoles + " x " + vNumPoles; }
        public BSplineSurface3d(int uNumPoles, int vNumPoles, int uOrder, int vOrder, Collection<Position> points, Collection<double> weights, Collection<double> uKnots, Collection<double> vKnots, bool uPeriodic, bool vPeriodic, bool closed)
        { poles = Copy(points); form = "weighted poles " + uNumPoles + " x " + vNumPoles; }

        public ReadOnlyCollection<Position> Poles => new ReadOnlyCollection<Position>(poles);
        private static Collection<Position> Copy(Collection<Position> points) => new Collection<Position>(points.Select(At).ToList());
    }
}
