// Stand-in for the XAML designer's extensibility API (Microsoft.Windows.Design.*): the host that
// loads this assembly, which cannot be had here. It holds only what src/, the example and the tests
// call, and does the designer's work over plain objects: a ModelItem really sets the property of the
// object it wraps. DesignerHost holds the designer's own moves around the plug-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policies;
using Microsoft.Windows.Design.PropertyEditing;

namespace Microsoft.Windows.Design
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ProvideMetadataAttribute : Attribute
    {
        public ProvideMetadataAttribute(Type metadataProviderType)
        {
            MetadataProviderType = metadataProviderType;
        }

        public Type MetadataProviderType { get; }
    }

    public sealed class ToolboxCategoryAttribute : Attribute
    {
        public ToolboxCategoryAttribute(string categoryPath)
        {
            CategoryPath = categoryPath;
        }

        public string CategoryPath { get; }
    }

    public sealed class ToolboxBrowsableAttribute : Attribute
    {
        public ToolboxBrowsableAttribute(bool browsable)
        {
            Browsable = browsable;
        }

        public bool Browsable { get; }
    }

    /// <summary>
    /// One design surface: its attribute table and the one ModelItem each object has in it.
    /// </summary>
    public class EditingContext
    {
        private readonly Dictionary<object, ModelItem> modelItems = new Dictionary<object, ModelItem>(ReferenceEqualityComparer.Instance);

        public EditingContext(AttributeTable attributeTable)
        {
            AttributeTable = attributeTable;
        }

        public AttributeTable AttributeTable { get; }

        public Selection Selection { get; internal set; } = new Selection();

        internal ModelItem GetModelItem(object value)
        {
            if (!modelItems.TryGetValue(value, out ModelItem item))
            {
                item = new ModelItem(this, value);
                modelItems.Add(value, item);
            }
            return item;
        }
    }

    /// <summary>
    /// The designer's own moves around the plug-in.
    /// </summary>
    public static class DesignerHost
    {
        /// <summary>
        /// Creates the metadata provider that the assembly names in its ProvideMetadata attribute.
        /// </summary>
        public static IProvideAttributeTable LoadMetadata(Assembly assembly)
        {
            ProvideMetadataAttribute provide = assembly.GetCustomAttribute<ProvideMetadataAttribute>();
            return (IProvideAttributeTable)Activator.CreateInstance(provide.MetadataProviderType);
        }

        /// <summary>
        /// The feature providers that the table attaches to a type, in the order they were added.
        /// </summary>
        public static IEnumerable<Type> GetFeatureProviderTypes(AttributeTable table, Type type)
        {
            return table.GetCustomAttributes(type).OfType<FeatureAttribute>().Select(feature => feature.FeatureProviderType);
        }

        /// <summary>
        /// Creates each feature provider of the kind T that the table attaches to a type.
        /// </summary>
        public static IEnumerable<T> CreateFeatures<T>(AttributeTable table, Type type)
        {
            return GetFeatureProviderTypes(table, type).Where(typeof(T).IsAssignableFrom).Select(Activator.CreateInstance).Cast<T>();
        }

        /// <summary>
        /// A drop from the toolbox: makes the item and runs each DefaultInitializer of its type.
        /// </summary>
        public static ModelItem Drop(EditingContext context, Type type)
        {
            ModelItem item = ModelFactory.CreateItem(context, type);
            foreach (DefaultInitializer initializer in CreateFeatures<DefaultInitializer>(context.AttributeTable, type))
            {
                initializer.InitializeDefaults(item);
            }
            return item;
        }

        /// <summary>
        /// The collection editor's "Add": the property's NewItemTypes factory makes the new item,
        /// which is added to the collection.
        /// </summary>
        public static ModelItem AddNewItem(ModelItem owner, string propertyName)
        {
            NewItemTypesAttribute newItemTypes = owner.Context.AttributeTable.GetCustomAttributes(owner.ItemType, propertyName).OfType<NewItemTypesAttribute>().First();
            NewItemFactory factory = (NewItemFactory)Activator.CreateInstance(newItemTypes.FactoryType);
            return owner.Properties[propertyName].Collection.Add(factory.CreateInstance(newItemTypes.Types[0]));
        }

        /// <summary>
        /// The context menu of the primary selection: the actions of each context-menu provider
        /// that the table attaches to its type.
        /// </summary>
        public static IEnumerable<MenuAction> GetMenuActions(EditingContext context)
        {
            return CreateFeatures<PrimarySelectionContextMenuProvider>(context.AttributeTable, context.Selection.PrimarySelection.ItemType).SelectMany(provider => provider.Items);
        }

        /// <summary>
        /// The value that the design surface shows for a property: the one that is set, passed
        /// through each DesignModeValueProvider of the item's type that names the property.
        /// </summary>
        public static object GetDesignModeValue(ModelItem item, PropertyIdentifier identifier)
        {
            object value = item.ItemType.GetProperty(identifier.Name).GetValue(item.View.PlatformObject);
            foreach (DesignModeValueProvider provider in CreateFeatures<DesignModeValueProvider>(item.Context.AttributeTable, item.ItemType))
            {
                if (provider.Properties.Contains(identifier))
                {
                    value = provider.TranslatePropertyValue(item, identifier, value);
                }
            }
            return value;
        }
    }
}

namespace Microsoft.Windows.Design.Metadata
{
    public interface IProvideAttributeTable
    {
        AttributeTable AttributeTable { get; }
    }

    /// <summary>
    /// The attributes of types and of their named members; a null member name stands for the type.
    /// </summary>
    public sealed class AttributeTable
    {
        private readonly Dictionary<(Type, string), Attribute[]> attributes;

        internal AttributeTable(Dictionary<(Type, string), Attribute[]> attributes)
        {
            this.attributes = attributes;
        }

        public IEnumerable<Type> AttributedTypes
        {
            get { return attributes.Keys.Select(key => key.Item1).Distinct(); }
        }

        public IEnumerable<string> GetMemberNames(Type type)
        {
            return attributes.Keys.Where(key => key.Item1 == type && null != key.Item2).Select(key => key.Item2);
        }

        public IEnumerable<Attribute> GetCustomAttributes(Type type)
        {
            return GetCustomAttributes(type, null);
        }

        public IEnumerable<Attribute> GetCustomAttributes(Type type, string memberName)
        {
            return attributes.TryGetValue((type, memberName), out Attribute[] found) ? found : Array.Empty<Attribute>();
        }
    }

    public sealed class AttributeTableBuilder
    {
        private readonly Dictionary<(Type, string), List<Attribute>> attributes = new Dictionary<(Type, string), List<Attribute>>();

        public void AddCustomAttributes(Type type, params Attribute[] attributes)
        {
            AddCustomAttributes(type, null, attributes);
        }

        public void AddCustomAttributes(Type ownerType, string memberName, params Attribute[] attributes)
        {
            if (!this.attributes.TryGetValue((ownerType, memberName), out List<Attribute> list))
            {
                list = new List<Attribute>();
                this.attributes.Add((ownerType, memberName), list);
            }
            list.AddRange(attributes);
        }

        /// <summary>
        /// A table of what has been added so far; later additions do not change it.
        /// </summary>
        public AttributeTable CreateTable()
        {
            return new AttributeTable(attributes.ToDictionary(pair => pair.Key, pair => pair.Value.ToArray()));
        }
    }

    /// <summary>
    /// Names a property by its declaring type and name; two identifiers with both equal are equal.
    /// </summary>
    public sealed record PropertyIdentifier(Type DeclaringType, string Name);
}

namespace Microsoft.Windows.Design.Features
{
    public sealed class FeatureAttribute : Attribute
    {
        public FeatureAttribute(Type featureProviderType)
        {
            FeatureProviderType = featureProviderType;
        }

        public Type FeatureProviderType { get; }
    }
}

namespace Microsoft.Windows.Design.PropertyEditing
{
    public sealed class NewItemTypesAttribute : Attribute
    {
        public NewItemTypesAttribute(params Type[] types)
        {
            Types = types;
        }

        public Type[] Types { get; }

        public Type FactoryType { get; set; }
    }

    public class NewItemFactory
    {
        public virtual object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }

    public sealed class AlternateContentPropertyAttribute : Attribute
    {
    }
}

namespace Microsoft.Windows.Design.Model
{
    public class DefaultInitializer
    {
        public virtual void InitializeDefaults(ModelItem item)
        {
        }
    }

    public class ViewItem
    {
        internal ViewItem(object platformObject)
        {
            PlatformObject = platformObject;
        }

        public object PlatformObject { get; }
    }

    /// <summary>
    /// Wraps one object of a design surface; its Parent is the item whose property or collection
    /// it was last given to or read from.
    /// </summary>
    public class ModelItem
    {
        internal ModelItem(EditingContext context, object value)
        {
            Context = context;
            View = new ViewItem(value);
            Properties = new ModelPropertyCollection(this);
        }

        public EditingContext Context { get; }

        public Type ItemType
        {
            get { return View.PlatformObject.GetType(); }
        }

        public ModelItem Parent { get; internal set; }

        public ModelPropertyCollection Properties { get; }

        public ViewItem View { get; }

        /// <summary>
        /// The object's ModelItem, made this item's child: a ModelItem is taken as it is.
        /// </summary>
        internal ModelItem Adopt(object value)
        {
            ModelItem child = value as ModelItem ?? Context.GetModelItem(value);
            child.Parent = this;
            return child;
        }
    }

    public class ModelPropertyCollection
    {
        private readonly ModelItem owner;

        internal ModelPropertyCollection(ModelItem owner)
        {
            this.owner = owner;
        }

        public ModelProperty this[string name]
        {
            get { return new ModelProperty(owner, owner.ItemType.GetProperty(name)); }
        }
    }

    /// <summary>
    /// One property of a ModelItem's object.
    /// </summary>
    public class ModelProperty
    {
        private readonly ModelItem owner;
        private readonly PropertyInfo property;

        internal ModelProperty(ModelItem owner, PropertyInfo property)
        {
            this.owner = owner;
            this.property = property;
        }

        public bool IsCollection
        {
            get { return typeof(IList).IsAssignableFrom(property.PropertyType); }
        }

        public ModelItemCollection Collection
        {
            get { return IsCollection ? new ModelItemCollection(owner, (IList)property.GetValue(owner.View.PlatformObject)) : null; }
        }

        /// <summary>
        /// The ModelItem of the value, or null when the property is unset.
        /// </summary>
        public ModelItem Value
        {
            get
            {
                object value = property.GetValue(owner.View.PlatformObject);
                return null == value ? null : owner.Adopt(value);
            }
        }

        /// <summary>
        /// Writes the property: a ModelItem writes its object and becomes a child, and a string
        /// given to a property of another type goes through that type's converter.
        /// </summary>
        public void SetValue(object value)
        {
            if (value is ModelItem item)
            {
                value = owner.Adopt(item).View.PlatformObject;
            }
            else if (value is string text && !property.PropertyType.IsAssignableFrom(typeof(string)))
            {
                value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text);
            }
            property.SetValue(owner.View.PlatformObject, value);
        }
    }

    /// <summary>
    /// A collection property's list, seen as ModelItems whose Parent is the owner.
    /// </summary>
    public class ModelItemCollection
    {
        private readonly ModelItem owner;
        private readonly IList list;

        internal ModelItemCollection(ModelItem owner, IList list)
        {
            this.owner = owner;
            this.list = list;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public ModelItem this[int index]
        {
            get { return owner.Adopt(list[index]); }
        }

        public ModelItem Add(object value)
        {
            ModelItem item = owner.Adopt(value);
            list.Add(item.View.PlatformObject);
            return item;
        }

        public int IndexOf(ModelItem item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item.View.PlatformObject))
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public static class ModelFactory
    {
        /// <summary>
        /// Makes an object of the type with the given constructor arguments, and its ModelItem.
        /// </summary>
        public static ModelItem CreateItem(EditingContext context, Type itemType, params object[] arguments)
        {
            return context.GetModelItem(Activator.CreateInstance(itemType, arguments));
        }
    }

    /// <summary>
    /// Gives the design surface another value for some properties than the one that is set.
    /// </summary>
    public class DesignModeValueProvider
    {
        public ICollection<PropertyIdentifier> Properties { get; } = new List<PropertyIdentifier>();

        public virtual object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
            return value;
        }
    }
}

namespace Microsoft.Windows.Design.Interaction
{
    public class Selection
    {
        private readonly ModelItem[] items;

        public Selection(params ModelItem[] items)
        {
            this.items = items;
        }

        public ModelItem PrimarySelection
        {
            get { return items.FirstOrDefault(); }
        }

        public int SelectionCount
        {
            get { return items.Length; }
        }
    }

    public class MenuActionEventArgs : EventArgs
    {
        internal MenuActionEventArgs(EditingContext context)
        {
            Context = context;
            Selection = context.Selection;
        }

        public EditingContext Context { get; }

        public Selection Selection { get; }
    }

    public class MenuAction
    {
        public MenuAction(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }

        public event EventHandler<MenuActionEventArgs> Execute;

        /// <summary>
        /// What the designer does when the user picks the command on the context's selection.
        /// </summary>
        public void Run(EditingContext context)
        {
            Execute?.Invoke(this, new MenuActionEventArgs(context));
        }
    }

    public class PrimarySelectionContextMenuProvider
    {
        public IList<MenuAction> Items { get; } = new List<MenuAction>();
    }

    public class AdornerProvider
    {
        protected internal virtual void Activate(ModelItem item)
        {
        }
    }

    public static class SelectionOperations
    {
        /// <summary>
        /// Makes the item the selection, then activates each adorner that the table attaches to a
        /// type on the items of that type that the adorner's policy picks from the selection.
        /// </summary>
        public static void Select(EditingContext context, ModelItem item)
        {
            Selection selection = new Selection(item);
            context.Selection = selection;
            foreach (Type type in context.AttributeTable.AttributedTypes)
            {
                foreach (AdornerProvider adorner in DesignerHost.CreateFeatures<AdornerProvider>(context.AttributeTable, type))
                {
                    UsesItemPolicyAttribute usesItemPolicy = adorner.GetType().GetCustomAttribute<UsesItemPolicyAttribute>();
                    SelectionPolicy policy = (SelectionPolicy)Activator.CreateInstance(usesItemPolicy?.ItemPolicyType ?? typeof(SelectionPolicy));
                    foreach (ModelItem policyItem in policy.GetPolicyItems(selection).Where(policyItem => type.IsAssignableFrom(policyItem.ItemType)))
                    {
                        adorner.Activate(policyItem);
                    }
                }
            }
        }
    }
}

namespace Microsoft.Windows.Design.Policies
{
    /// <summary>
    /// Picks the items that a feature works on for a selection; this base picks the primary
    /// selection alone.
    /// </summary>
    public class SelectionPolicy
    {
        protected internal virtual IEnumerable<ModelItem> GetPolicyItems(Selection selection)
        {
            return null == selection.PrimarySelection ? Enumerable.Empty<ModelItem>() : new[] { selection.PrimarySelection };
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UsesItemPolicyAttribute : Attribute
    {
        public UsesItemPolicyAttribute(Type itemPolicyType)
        {
            ItemPolicyType = itemPolicyType;
        }

        public Type ItemPolicyType { get; }
    }
}
