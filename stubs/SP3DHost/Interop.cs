// A stand-in for the CAD host's API: the COM interop layer. Each conversion hands back the
// stand-in object itself; the factories are plain classes that keep what they are given.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;

namespace Valnovex.SP3D.Common.Middle
{
    public enum DistribPortStatus { dpfInternal = 0, dpfExternal = 1 }
}

namespace Valnovex.SP3D.Common.Middle.Services.Hidden
{
    /// <summary>A 1-based collection of objects, as the host's COM collections are.</summary>
    public interface IJElements
    {
        int Count { get; }
        object this[int index] { get; }
        void Clear();
        void Add(object item);
    }

    public class Elements : IJElements
    {
        private readonly List<object> items = new List<object>();
        public Elements() { }
        public Elements(IEnumerable<object> objects) { items.AddRange(objects); }
        public int Count => items.Count;
        public object this[int index] => items[index - 1];
        public void Clear() { items.Clear(); }
        public void Add(object item) { items.Add(item); }
    }

    public static class COMConverters
    {
        public static object ConvertBOToCOMBO(BusinessObject businessObject) => businessObject;
        public static BusinessObject ConvertCOMBOToBO(object comObject) => (BusinessObject)comObject;
    }

    public static class MiddleUtilities
    {
        public static object GetResourceManagerFromSP3DConnection(SP3DConnection connection) => connection;
    }

    public class BOToElementConverter
    {
        public BOToElementConverter(Collection<BusinessObject> businessObjects) { Elements = new Elements(businessObjects); }
        public object Elements { get; }
    }
}

namespace ValnovexGeom3D
{
    /// <summary>A curve's parameter range and evaluation; the stand-in's curves are
    /// parameterised by their length.</summary>
    public interface IJCurve
    {
        void ParamRange(ref double startParameter, ref double endParameter);
        void Evaluate(double parameter, out double x, out double y, out double z, out double tangentX, out double tangentY, out double tangentZ, out double normalX, out double normalY, out double normalZ);
    }

    public interface IJGeometryServices
    {
        IJElements CreateBySingleSweepWCapsOpts(object resourceManager, object trace, object crossSection, object cornerOption, object breakOption, object crossSectionStart, object crossSectionOrientation, ref Array startNormal, ref Array endNormal, bool isCapped, ref int numCaps);
        IJElements CreateBySkinning(object resourceManager, IJElements traces, IJElements crossSections, int isCapped);
        IJElements CreateByProjection(object resourceManager, object crossSection, double x, double y, double z, double length, int isCapped);
    }

    public interface GeometryFactory
    {
        IJGeometryServices GeometryServices { get; }
    }

    /// <summary>Sweeps and skins give one body holding their inputs; a projection is a real projection
    /// (of a plane: of its boundary).</summary>
    public class GeometryFactoryClass : GeometryFactory, IJGeometryServices
    {
        public IJGeometryServices GeometryServices => this;

        public IJElements CreateBySingleSweepWCapsOpts(object resourceManager, object trace, object crossSection, object cornerOption, object breakOption, object crossSectionStart, object crossSectionOrientation, ref Array startNormal, ref Array endNormal, bool isCapped, ref int numCaps)
        {
            numCaps = isCapped ? 2 : 0;
            string options = "sweep " + cornerOption + " " + breakOption + " " + crossSectionStart + " " + crossSectionOrientation;
            // Given end normals (position and direction, six values each) are kept in the description.
            if (startNormal != null && startNormal.Length > 0) options += " start [" + string.Join(", ", startNormal.Cast<double>().Select(Format.Number)) + "]";
            if (endNormal != null && endNormal.Length > 0) options += " end [" + string.Join(", ", endNormal.Cast<double>().Select(Format.Number)) + "]";
            return new Elements(new object[] { new SweptBody3d(options, trace as ICurve, new[] { crossSection }) });
        }

        public IJElements CreateBySkinning(object resourceManager, IJElements traces, IJElements crossSections, int isCapped)
        {
            var sections = Enumerable.Range(1, crossSections.Count).Select(i => crossSections[i]);
            return new Elements(new object[] { new SweptBody3d("skinning", traces.Count > 0 ? traces[1] as ICurve : null, sections) { OtherPaths = Enumerable.Range(2, Math.Max(traces.Count - 1, 0)).Select(i => traces[i] as ICurve).ToList() } });
        }

        public IJElements CreateByProjection(object resourceManager, object crossSection, double x, double y, double z, double length, int isCapped)
            => new Elements(new object[] { new Projection3d(crossSection is Plane3d plane ? plane.Boundary : (ICurve)crossSection, new Vector(x, y, z), length, isCapped != 0) });
    }
}

namespace SP3DPIA.Geom3d
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface IJGeometryNamespace { }
}

namespace SP3DPIA.GeneralBusinessObjects
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface IJGeneralBusinessObjectsNamespace { }
}

namespace SP3DPIA.NozzleEntities
{
    public enum DistribPortStatus { dpfInternal = 0, dpfExternal = 1 }

    public interface IJEqpFoundationPort
    {
        void GetHoles(out Array holes);
        int NumberOfHoles { get; }
    }

    public interface NozzleFactory
    {
        object CreateCableNozzle(string terminal, string portType, string subType, double diameter, double area, int tightness, DistribPortStatus portStatus, string portId, object resourceManager);
    }

    public class NozzleFactoryClass : NozzleFactory
    {
        public object CreateCableNozzle(string terminal, string portType, string subType, double diameter, double area, int tightness, DistribPortStatus portStatus, string portId, object resourceManager)
            => new Valnovex.SP3D.Equipment.Middle.CablePort(portId, terminal, portType, subType, diameter, area, tightness);
    }
}

namespace IMSAttributes
{
    public interface IJDAttribute
    {
        object Value { get; set; }
    }

    public interface IJDAttributesCol
    {
        IJDAttribute this[string name] { get; }
    }

    public interface IJDAttributes
    {
        IJDAttributesCol get_CollectionOfAttributes(string interfaceName);
    }
}

namespace SP3DGeneralBusinessObjects
{
    /// <summary>A property holder whose attributes are kept by interface and name.</summary>
    public class PropertyHolder : IMSAttributes.IJDAttributes
    {
        private readonly Dictionary<string, AttributeCollection> collections = new Dictionary<string, AttributeCollection>();

        public IMSAttributes.IJDAttributesCol get_CollectionOfAttributes(string interfaceName)
        {
            AttributeCollection collection;
            if (!collections.TryGetValue(interfaceName, out collection)) collections[interfaceName] = collection = new AttributeCollection();
            return collection;
        }

        public class AttributeCollection : IMSAttributes.IJDAttributesCol
        {
            private readonly Dictionary<string, Attribute> attributes = new Dictionary<string, Attribute>();
            public IMSAttributes.IJDAttribute this[string name]
            {
                get { Attribute attribute; if (!attributes.TryGetValue(name, out attribute)) attributes[name] = attribute = new Attribute(); return attribute; }
            }
        }

        public class Attribute : IMSAttributes.IJDAttribute
        {
            public object Value { get; set; }
        }
    }

    public class GeneralBusinessObjectsFactoryClass
    {
        public object CreateWCGPropHolder(object resourceManager) => new PropertyHolder();
    }
}

namespace IMSRelation
{
    public interface IJDAssocRelation
    {
        object get_CollectionRelations(string interfaceName, string collectionName);
    }

    public interface IJDRelationshipCol
    {
        int Count { get; }
        object this[int index] { get; }
    }

    public interface IJDRelationship
    {
        object Target { get; }
    }
}

namespace IMSEntitySupport
{
    public interface IJDObject
    {
        object ResourceManager { get; }
        void Remove();
    }

    public interface IJControlFlags
    {
        void set_ControlFlags(int mask, int value);
    }
}

namespace IMSCoreCollections
{
    public class JObjectCollectionClass : Elements { }
}

namespace Valnovex.SP3D.Interop.StructGenericTools
{
    public interface IJConnectable { }
}

namespace Valnovex.SP3D.Interop.SPSSlabs
{
    public interface ISPSSlabEntity { }
}

namespace Valnovex.SP3D.Interop.StructGeneric
{
    public interface IJStructOperationPattern
    {
        void GetOperationPattern(string operationProgId, out IJElements operators, out object operation);
        void SetOperationPattern(string operationProgId, IJElements operators, ref object operation);
    }

    public interface StructCutoutContour { }
    public interface StructCutoutContourFactory { }

    public interface IJDStructCutoutContourFactory
    {
        object CreateStructCutoutContour(object resourceManager, object inputContour);
    }

    public interface IJDStructCutoutTool
    {
        object InputContour { get; set; }
        double MaxCutOutDistance { get; set; }
        double MinCutOutDistance { get; set; }
    }

    public interface IJStructCompactGraph { }
    public interface IJStructGeometryToEntity { }

    /// <summary>A cutout contour: it keeps its input curve, distances and flags.</summary>
    public class CutoutContour : BusinessObject, StructCutoutContour, IJDStructCutoutTool, IMSEntitySupport.IJControlFlags, IMSEntitySupport.IJDObject
    {
        public object InputContour { get; set; }
        public double MaxCutOutDistance { get; set; }
        public double MinCutOutDistance { get; set; }
        public int ControlFlags { get; private set; }
        public bool Removed { get; private set; }
        public object ResourceManager { get; set; }
        public void set_ControlFlags(int mask, int value) { ControlFlags = (ControlFlags & ~mask) | (value & mask); }
        public void Remove() { Removed = true; }
    }

    /// <summary>The geometry of a structural entity (a wall's or slab's compact graph).</summary>
    public class StructEntityGeometry : BusinessObject, IJStructCompactGraph, IJStructGeometryToEntity { }

    public class StructCutoutContourFactoryClass : StructCutoutContourFactory, IJDStructCutoutContourFactory
    {
        public object CreateStructCutoutContour(object resourceManager, object inputContour) => new CutoutContour { InputContour = inputContour, ResourceManager = resourceManager };
    }
}
