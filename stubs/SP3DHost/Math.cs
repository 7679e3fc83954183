// A stand-in for the CAD host's API: points, vectors and 4x4 transformation matrices, with real math.
using System;
using System.Globalization;

namespace Valnovex.SP3D.Common.Middle
{
    public class Position
    {
        public Position() { }
        public Position(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Position(Position other) { X = other.X; Y = other.Y; Z = other.Z; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public void Set(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Position Offset(Vector vector) => new Position(X + vector.X, Y + vector.Y, Z + vector.Z);
        public Vector Subtract(Position other) => new Vector(X - other.X, Y - other.Y, Z - other.Z);
        public double DistanceToPoint(Position other) => Subtract(other).Length;

        public override string ToString() => Format.Triple(X, Y, Z);
    }

    public class Vector
    {
        public Vector() { }
        public Vector(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector(Vector other) { X = other.X; Y = other.Y; Z = other.Z; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        /// <summary>Setting the length keeps the direction; a negative length reverses it, zero zeroes it.</summary>
        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
            set
            {
                double length = Length;
                if (length == 0) return;
                Scale(value / length);
            }
        }

        public void Set(double x, double y, double z) { X = x; Y = y; Z = z; }
        public void Scale(double factor) { X *= factor; Y *= factor; Z *= factor; }
        public double Dot(Vector other) => X * other.X + Y * other.Y + Z * other.Z;
        public Vector Cross(Vector other) => new Vector(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        public Vector Add(Vector other) => new Vector(X + other.X, Y + other.Y, Z + other.Z);

        /// <summary>The angle from this vector to the other, signed by the reference axis (0 to 2 pi).</summary>
        public double Angle(Vector other, Vector referenceAxis)
        {
            Vector cross = Cross(other);
            double angle = Math.Atan2(cross.Length, Dot(other));
            if (referenceAxis != null && cross.Dot(referenceAxis) < 0) angle = 2 * Math.PI - angle;
            return angle;
        }

        public override string ToString() => Format.Triple(X, Y, Z);
    }

    /// <summary>A 4x4 affine matrix; element (row, column) is stored at index column * 4 + row, so
    /// the translation stands at indices 12, 13 and 14.</summary>
    public class Matrix4X4
    {
        private double[] m = new double[16];

        public Matrix4X4() { SetIdentity(); }
        public Matrix4X4(Matrix4X4 other) { m = (double[])other.m.Clone(); }

        public void SetIdentity() { m = new double[16]; m[0] = m[5] = m[10] = m[15] = 1; }
        public double GetIndexValue(int index) => m[index];
        public void SetIndexValue(int index, double value) { m[index] = value; }
        private double this[int row, int col] { get { return m[col * 4 + row]; } set { m[col * 4 + row] = value; } }

        /// <summary>Columns: primary (X), secondary (Y), their cross product (Z), origin.</summary>
        public void Set(Position origin, Vector primary, Vector secondary)
        {
            Vector x = Unit(primary), y = Unit(secondary), z = Unit(x.Cross(y));
            SetIdentity();
            SetColumn(0, x.X, x.Y, x.Z); SetColumn(1, y.X, y.Y, y.Z); SetColumn(2, z.X, z.Y, z.Z);
            SetColumn(3, origin.X, origin.Y, origin.Z);
        }

        public Vector XAxis => new Vector(this[0, 0], this[1, 0], this[2, 0]);
        public Vector YAxis => new Vector(this[0, 1], this[1, 1], this[2, 1]);
        public Vector ZAxis => new Vector(this[0, 2], this[1, 2], this[2, 2]);
        public Position Origin => new Position(this[0, 3], this[1, 3], this[2, 3]);

        /// <summary>Rotates by angle (radians, right hand) about an axis through the origin, after this matrix.</summary>
        public void Rotate(double angle, Vector axis) => Rotate(angle, axis, new Position(0, 0, 0));

        public void Rotate(double angle, Vector axis, Position point)
        {
            Vector u = Unit(axis);
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix4X4();
            r[0, 0] = t * u.X * u.X + c; r[0, 1] = t * u.X * u.Y - s * u.Z; r[0, 2] = t * u.X * u.Z + s * u.Y;
            r[1, 0] = t * u.X * u.Y + s * u.Z; r[1, 1] = t * u.Y * u.Y + c; r[1, 2] = t * u.Y * u.Z - s * u.X;
            r[2, 0] = t * u.X * u.Z - s * u.Y; r[2, 1] = t * u.Y * u.Z + s * u.X; r[2, 2] = t * u.Z * u.Z + c;
            Position moved = r.Transform(point);
            r[0, 3] = point.X - moved.X; r[1, 3] = point.Y - moved.Y; r[2, 3] = point.Z - moved.Z;
            PreMultiply(r);
        }

        public void Translate(Vector vector)
        {
            var t = new Matrix4X4();
            t[0, 3] = vector.X; t[1, 3] = vector.Y; t[2, 3] = vector.Z;
            PreMultiply(t);
        }

        public void Scale(double factor)
        {
            var s = new Matrix4X4();
            s[0, 0] = s[1, 1] = s[2, 2] = factor;
            PreMultiply(s);
        }

        /// <summary>This matrix becomes other * this: the other is applied after it.</summary>
        public void MultiplyMatrix(Matrix4X4 other) => PreMultiply(other);

        public Position Transform(Position p) => new Position(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);

        public Vector Transform(Vector v) => new Vector(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);

        /// <summary>How much the matrix scales a length (the cube root of its determinant's size).</summary>
        public double ScaleFactor
        {
            get
            {
                double det = XAxis.Dot(YAxis.Cross(ZAxis));
                return Math.Pow(Math.Abs(det), 1.0 / 3.0);
            }
        }

        private void SetColumn(int col, double a, double b, double c) { this[0, col] = a; this[1, col] = b; this[2, col] = c; }

        private void PreMultiply(Matrix4X4 left)
        {
            var result = new double[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += left[row, k] * this[k, col];
                    result[col * 4 + row] = sum;
                }
            m = result;
        }

        private static Vector Unit(Vector v)
        {
            double length = v.Length;
            return length == 0 ? new Vector(v) : new Vector(v.X / length, v.Y / length, v.Z / length);
        }

        public override string ToString() => "Matrix4X4(origin " + Origin + ", x " + XAxis + ", y " + YAxis + ", z " + ZAxis + ")";
    }

    internal static class Format
    {
        internal static string Number(double value) => Math.Round(value, 6).ToString("0.######", CultureInfo.InvariantCulture);
        internal static string Triple(double x, double y, double z) => "(" + Number(x) + ", " + Number(y) + ", " + Number(z) + ")";
    }
}
