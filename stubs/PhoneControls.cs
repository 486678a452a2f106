// Stand-in for the phone controls (Microsoft.Phone.Controls) and the few UI-runtime types under
// them (System.Windows, System.Windows.Controls), which cannot be had here. Plain objects that hold
// only what src/, the example and the tests call; nothing is drawn.
using System;
using System.Collections.Generic;

namespace System.Windows
{
    /// <summary>
    /// Identifies a property whose value a DependencyObject keeps for it.
    /// </summary>
    public sealed class DependencyProperty
    {
        private DependencyProperty(string name, Type propertyType)
        {
            Name = name;
            PropertyType = propertyType;
        }

        public string Name { get; }

        public Type PropertyType { get; }

        public static DependencyProperty Register(string name, Type propertyType)
        {
            return new DependencyProperty(name, propertyType);
        }
    }

    /// <summary>
    /// Keeps the values set for its dependency properties; an unset one reads as its type's default.
    /// </summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty property)
        {
            if (values.TryGetValue(property, out object value))
            {
                return value;
            }
            return property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
        }

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }
    }

    public class FrameworkElement : DependencyObject
    {
        public double Width { get; set; }

        public double Height { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class HeaderedContentControl : ContentControl
    {
        public object Header { get; set; }
    }

    public class ItemsControl : FrameworkElement
    {
        public List<object> Items { get; } = new List<object>();
    }

    public class Grid : FrameworkElement
    {
    }
}

namespace Microsoft.Phone.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class Panorama : ItemsControl
    {
        public static readonly DependencyProperty DefaultItemProperty = DependencyProperty.Register("DefaultItem", typeof(object));

        public object Title { get; set; }

        public object DefaultItem
        {
            get { return GetValue(DefaultItemProperty); }
            set { SetValue(DefaultItemProperty, value); }
        }
    }

    public class PanoramaItem : HeaderedContentControl
    {
    }

    public class Pivot : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int));

        public object Title { get; set; }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }
    }

    public class PivotItem : HeaderedContentControl
    {
    }
}

namespace Microsoft.Phone.Controls.Primitives
{
    // The template parts that the metadata hides from the toolbox: the types alone.
    public class PanoramaPanel
    {
    }

    public class PanningBackgroundLayer
    {
    }

    public class PanningLayer
    {
    }

    public class PanningTitleLayer
    {
    }

    public class PivotHeaderItem
    {
    }

    public class PivotHeadersControl
    {
    }
}
