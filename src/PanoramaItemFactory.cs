/*
 * Creates the PanoramaItem that the designer's collection editor adds to Panorama.Items; it is
 * registered as the factory in MetadataStore.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;

namespace Microsoft.Phone.Controls.Design
{
    internal class PanoramaItemFactory : NewItemFactory 
    {
        /// <summary>
        /// The type argument is ignored, so every call yields the same PanoramaItem.
        /// </summary>
        public override object CreateInstance(Type type)
        {
            return new PanoramaItem
            {
                Header = "item",
                Content = new Grid()
            };
        }
    }
}
