/*
 * Sets defaults for a newly created Panorama: the Title is its lowercased type name, "panorama",
 * the size is 300 by 600, and two items headed "item 1" and "item 2" each hold an empty Grid.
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
    internal class PanoramaInitializer : DefaultInitializer
    {
        public override void InitializeDefaults(ModelItem item)
        {
            item.Properties["Title"].SetValue(typeof(Panorama).Name.ToLowerInvariant());

            // Width and Height are given as strings, in the form they take in XAML.
            item.Properties["Width"].SetValue("300");
            item.Properties["Height"].SetValue("600");

            // The loop runs for i = 1 and 2, so every new Panorama starts with exactly two items.
            for (int i = 1; i <= 2; i++)
            {
                PanoramaItem panoramaItem = new PanoramaItem
                {
                    Header = string.Format("item {0}", i),
                    Content = new Grid()
                };
                item.Properties["Items"].Collection.Add(panoramaItem);
            }
        }
    }
}
