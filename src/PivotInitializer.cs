/*
 * Sets defaults for a newly created Pivot: the Title is "pivot", its lowercased type name, the
 * size is 300 by 300, and two items headed "item 1" and "item 2" each hold an empty Grid.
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
    internal class PivotInitializer : DefaultInitializer
    {
        public override void InitializeDefaults(ModelItem item)
        {
            item.Properties["Title"].SetValue(typeof(Pivot).Name.ToLowerInvariant());

            item.Properties["Width"].SetValue("300");
            // Height is 300 here, while the Panorama initializer uses 600; both are given as
            // XAML-style strings.
            item.Properties["Height"].SetValue("300");

            for (int i = 1; i <= 2; i++)
            {
                PivotItem pivotItem = new PivotItem
                {
                    Header = string.Format("item {0}", i),
                    Content = new Grid()
                };
                item.Properties["Items"].Collection.Add(pivotItem);
            }
        }
    }
}
