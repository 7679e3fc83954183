// A stand-in for the CAD host's API: the business object with its property table and relations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Common.Middle
{
    public class ClassInformation
    {
        public ClassInformation(string name) { Name = name; }
        public string Name { get; }
    }

    public class BusinessObject : IMSRelation.IJDAssocRelation, IMSEntitySupport.IJDObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> interfaces = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, RelationCollection> relations = new Dictionary<string, RelationCollection>(StringComparer.OrdinalIgnoreCase);

        public virtual ClassInformation ClassInfo => new ClassInformation(GetType().Name);

        /// <summary>The value set under that interface and property, or null.</summary>
        public virtual object GetPropertyValue(string interfaceName, string propertyName)
        {
            object value;
            return properties.TryGetValue(interfaceName + "::" + propertyName, out value) ? value : null;
        }

        public virtual void SetPropertyValue(object value, string interfaceName, string propertyName)
        {
            interfaces.Add(interfaceName);
            properties[interfaceName + "::" + propertyName] = value;
        }

        public virtual bool SupportsInterface(string interfaceName) => interfaces.Contains(interfaceName);

        /// <summary>Makes the object support an interface before any property of it is set.</summary>
        public void AddInterface(string interfaceName) { interfaces.Add(interfaceName); }

        /// <summary>The properties set so far, as "Interface::Property" names.</summary>
        public IReadOnlyDictionary<string, object> Properties => properties;

        public RelationCollection GetRelationship(string relation, string role)
        {
            RelationCollection collection;
            return relations.TryGetValue(relation + "::" + role, out collection) ? collection : new RelationCollection(new List<BusinessObject>());
        }

        /// <summary>Relates the targets to this object, as the host's model would.</summary>
        public void SetRelationship(string relation, string role, params BusinessObject[] targets)
        {
            relations[relation + "::" + role] = new RelationCollection(new List<BusinessObject>(targets));
        }

        /// <summary>The COM view of the same relations: the collection named by interface and role.</summary>
        object IMSRelation.IJDAssocRelation.get_CollectionRelations(string interfaceName, string collectionName)
            => new RelationshipCollection(GetRelationship(interfaceName, collectionName).TargetObjects);

        /// <summary>The object's resource manager, kept as its IJDObject::ResourceManager property.</summary>
        object IMSEntitySupport.IJDObject.ResourceManager => GetPropertyValue("IJDObject", "ResourceManager");

        void IMSEntitySupport.IJDObject.Remove() { SetPropertyValue(true, "IJDObject", "Removed"); }

        private sealed class RelationshipCollection : IMSRelation.IJDRelationshipCol
        {
            private readonly IList<BusinessObject> targets;
            internal RelationshipCollection(IList<BusinessObject> relationTargets) { targets = relationTargets; }
            public int Count => targets.Count;
            public object this[int index] => new Relationship(targets[index - 1]);
        }

        private sealed class Relationship : IMSRelation.IJDRelationship
        {
            internal Relationship(object target) { Target = target; }
            public object Target { get; }
        }
    }

    public class RelationCollection
    {
        public RelationCollection(IList<BusinessObject> targets) { TargetObjects = new ReadOnlyCollection<BusinessObject>(targets); }
        public ReadOnlyCollection<BusinessObject> TargetObjects { get; }
    }

    /// <summary>A code-listed property value.</summary>
    public class PropertyValueCodelist
    {
        public PropertyValueCodelist(int value) { PropValue = value; }
        public int PropValue { get; set; }
        public override string ToString() => PropValue.ToString();
    }

    public class PrivateBusinessObject : BusinessObject { }
}

// Named by a using in the symbols, nothing in it is called; a namespace exists in an assembly only
// through a type, hence the empty one.
namespace Valnovex.SP3D.Common.Middle.ServerPersistent
{
    internal static class NamespaceAnchor { }
}
