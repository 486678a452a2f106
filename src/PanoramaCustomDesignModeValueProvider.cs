/*
 * Overrides, on the design surface only, the value of Panorama.DefaultItem. When it is unset and
 * the Panorama has items, the view receives the first item's live instance instead.
 */
using System;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Metadata;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Design.Properties;

namespace Microsoft.Phone.Controls.Design
{
    internal class PanoramaCustomDesignModeValueProvider : DesignModeValueProvider
    {
        private static readonly PropertyIdentifier DefaultItemProperty = new PropertyIdentifier(typeof(Panorama), "DefaultItem");
        public PanoramaCustomDesignModeValueProvider()
        {
            // Registering the property here is what routes DefaultItem values through
            // TranslatePropertyValue.
            Properties.Add(DefaultItemProperty);
        }

        public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }

            if (identifier == DefaultItemProperty)
            {
                ModelProperty items = item.Properties["Items"];
                // Only a null value is replaced; an explicit DefaultItem, or an empty Items
                // collection, falls through to the base translation.
                if (items.IsCollection && (items.Collection.Count > 0) && (null == value))
                {
                    // Returns the view's runtime object rather than the ModelItem, because the
                    // translated value is handed to the live control.
                    return items.Collection[0].View.PlatformObject;
                }
            }

            return base.TranslatePropertyValue(item, identifier, value);
        }
    }
}
