// A stand-in for the CAD host's API: the middle-tier services (site, plant and catalog, units,
// the symbol geometry helper, the geometry and cross-section services).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Valnovex.SP3D.Common.Middle.Services
{
    /// <summary>A connection to a model or catalog database; only passed around.</summary>
    public class SP3DConnection
    {
        public override string ToString() => "SP3DConnection";
    }

    public class Catalog : SP3DConnection
    {
        /// <summary>The folder named by SP3D_SYMBOL_SHARE, else SymbolShare beside the running program.</summary>
        public string SymbolShare
        {
            get
            {
                string share = Environment.GetEnvironmentVariable("SP3D_SYMBOL_SHARE");
                return string.IsNullOrEmpty(share) ? Path.Combine(AppContext.BaseDirectory, "SymbolShare") : share;
            }
        }
    }

    public class Plant
    {
        public Catalog PlantCatalog { get; } = new Catalog();
    }

    public class Site
    {
        public Plant ActivePlant { get; set; } = new Plant();
    }

    public class SiteManager
    {
        public Site ActiveSite { get; set; } = new Site();
    }

    public enum UnitType { Distance, Angle }

    public class UOMManager
    {
        private static readonly Dictionary<string, double> metres = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "", 1 }, { "m", 1 }, { "mm", 0.001 }, { "cm", 0.01 }, { "in", 0.0254 }, { "\"", 0.0254 }, { "ft", 0.3048 }, { "'", 0.3048 },
        };

        /// <summary>Parses a distance such as "4.5in" or "100 mm" into metres, an angle ("90deg") into radians.</summary>
        public double ParseUnit(UnitType unitType, string text)
        {
            Match match = Regex.Match(text.Trim(), @"^([-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)\s*(.*)$");
            if (!match.Success) throw new FormatException("Not a quantity: " + text);
            double value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            string unit = match.Groups[2].Value.Trim();
            if (unitType == UnitType.Angle)
                return unit.StartsWith("deg", StringComparison.OrdinalIgnoreCase) ? value * Math.PI / 180 : value;
            double factor;
            if (!metres.TryGetValue(unit, out factor)) throw new FormatException("Unknown unit: " + unit);
            return value * factor;
        }
    }

    public static class MiddleServiceProvider
    {
        public static SiteManager SiteMgr { get; } = new SiteManager();
        public static UOMManager UOMMgr { get; } = new UOMManager();
    }

    /// <summary>Creates simple solids in its active frame: X along the primary, Y along the
    /// secondary vector, Z their cross product, the origin at the active position.</summary>
    public class SymbolGeometryHelper
    {
        public enum AxisDirection { X, Y, Z }

        private Matrix4X4 active = new Matrix4X4();

        public Position ActivePosition
        {
            get { return active.Origin; }
            set { active.Set(value, ActivePrimary, ActiveSecondary); }
        }

        public Vector ActivePrimary => active.XAxis;
        public Vector ActiveSecondary => active.YAxis;

        public void SetOrientation(Vector primary, Vector secondary) { active.Set(ActivePosition, primary, secondary); }
        public void SetActiveMatrix(Matrix4X4 matrix) { active = new Matrix4X4(matrix); }
        public Matrix4X4 GetActiveMatrix() => new Matrix4X4(active);

        public void MoveAlongAxis(double distance, AxisDirection axis)
        {
            Vector direction = axis == AxisDirection.X ? active.XAxis : axis == AxisDirection.Y ? active.YAxis : active.ZAxis;
            direction.Length = distance;
            ActivePosition = distance == 0 ? ActivePosition : ActivePosition.Offset(direction);
        }

        /// <summary>A cylinder from the active position along the primary axis.</summary>
        public Projection3d CreateCylinder(SP3DConnection connection, double radius, double length)
            => new Projection3d(new Circle3d(ActivePosition, ActivePrimary, radius), ActivePrimary, length, true);

        /// <summary>A torus whose path starts at the active position along the primary axis and
        /// turns towards the secondary axis, about the local Z axis.</summary>
        public Torus3d CreateCircularTorus(SP3DConnection connection, double majorRadius, double minorRadius, double sweepAngle)
        {
            Vector toCenter = ActiveSecondary;
            toCenter.Length = majorRadius;
            Position center = ActivePosition.Offset(toCenter);
            toCenter.Scale(-1);
            return new Torus3d(center, active.ZAxis, toCenter, majorRadius, minorRadius, sweepAngle, true);
        }

        /// <summary>A polygon section (its X along the secondary axis, its Y along Z, centred at
        /// the active position) revolved like CreateCircularTorus.</summary>
        public Revolution3d CreateNEdgePrismaticTorus(SP3DConnection connection, List<Position> sectionPoints, double radius, double sweepAngle)
        {
            var frame = new Matrix4X4();
            frame.Set(ActivePosition, ActiveSecondary, active.ZAxis);
            var points = new Collection<Position>(sectionPoints.Select(frame.Transform).ToList());
            points.Add(new Position(points[0]));
            Vector toCenter = ActiveSecondary;
            toCenter.Length = radius;
            return new Revolution3d(new LineString3d(points), active.ZAxis, ActivePosition.Offset(toCenter), sweepAngle, true);
        }

        /// <summary>A box from the active position along the primary axis, centred on it.</summary>
        public Projection3d CreateBox(SP3DConnection connection, double length, double width, double height)
        {
            var corners = new Collection<Position> { new Position(0, -width / 2, -height / 2), new Position(0, width / 2, -height / 2), new Position(0, width / 2, height / 2), new Position(0, -width / 2, height / 2), new Position(0, -width / 2, -height / 2) };
            var box = new Projection3d(new LineString3d(corners), new Vector(1, 0, 0), length, true);
            box.Transform(active);
            return box;
        }

        /// <summary>A regular polygon of the given side in the local YZ plane, projected along X by the height.</summary>
        public Projection3d CreatePolygon(SP3DConnection connection, int numberOfSides, double sideLength, double height, bool isCapped)
        {
            double slice = 2 * Math.PI / numberOfSides;
            double apothem = sideLength / (2 * Math.Tan(slice / 2));
            var rotation = new Matrix4X4();
            rotation.Rotate(slice, new Vector(1, 0, 0));
            var points = new Collection<Position>();
            Position point = new Position(0, apothem, sideLength / 2);
            for (int i = 0; i <= numberOfSides; i++) { points.Add(point); point = rotation.Transform(point); }
            var polygon = new Projection3d(new LineString3d(points), new Vector(1, 0, 0), height, isCapped);
            polygon.Transform(active);
            return polygon;
        }
    }

    /// <summary>A body swept or skinned by the host's geometry service: it keeps its inputs.</summary>
    public class SweptBody3d : Surface3d
    {
        private string operation;
        private ICurve path;
        private List<object> sections;

        public SweptBody3d(string operationName, ICurve pathCurve, IEnumerable<object> sectionCurves)
        {
            operation = operationName; path = pathCurve; sections = sectionCurves.ToList();
        }

        public string Operation => operation;
        public ICurve Path => path;
        public IReadOnlyList<object> Sections => sections;

        /// <summary>A skin over several traces: the traces after the first (Path).</summary>
        private List<ICurve> otherPaths = new List<ICurve>();
        public IReadOnlyList<ICurve> OtherPaths { get => otherPaths; internal set => otherPaths = value.ToList(); }
    }

    public class GeometryServices
    {
        /// <summary>The circle swept along the path, as one body.</summary>
        public Collection<BusinessObject> GetProjectionSurfacesFromCircle(SP3DConnection connection, ICurve path, Circle3d circle, SweepOptions options)
            => new Collection<BusinessObject> { new SweptBody3d("sweep " + options, path, new object[] { circle }) };
    }
}

namespace Valnovex.SP3D.Structure.Middle.Services
{
    public class CrossSectionServices { }
}
