/*
 * Creates the PivotItem that the designer's collection editor adds to Pivot.Items; it is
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
    internal class PivotItemFactory : NewItemFactory 
    {
        /// <summary>
        /// Whatever type is passed in, the result is a PivotItem headed "item" that holds an empty
        /// Grid.
        /// </summary>
        public override object CreateInstance(Type type)
        {
            return new PivotItem
            {
                Header = "item",
                Content = new Grid()
            };
        }
    }
}
