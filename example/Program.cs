/*
 * Runs the design-time metadata the way the designer would and prints what comes back. It loads
 * the attribute table through the assembly's ProvideMetadata registration and prints each
 * control's toolbox, feature and member metadata. It then drops controls, adds pages through the
 * collection editor and the context menu, selects page contents and reads the design-mode value of
 * DefaultItem. All steps share one EditingContext, and every Select replaces its Selection, so a
 * context menu is always read for whatever was selected last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;

namespace Example
{
    /// <summary>
    /// Does the designer's part with the design-time assembly and prints what came back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // The designer finds the metadata provider through the assembly's ProvideMetadata attribute.
            AttributeTable table = DesignerHost.LoadMetadata(Assembly.Load("Microsoft.Phone.Controls.Design")).AttributeTable;
            PrintMetadata(table);

            // Each object has one ModelItem in this context, so items read back through Properties
            // are the same ModelItems that the drops returned.
            EditingContext context = new EditingContext(table);
            Console.WriteLine("== Toolbox drops");
            ModelItem panorama = DesignerHost.Drop(context, typeof(Panorama));
            ModelItem pivot = DesignerHost.Drop(context, typeof(Pivot));
            PrintControl(panorama);
            PrintControl(pivot);
            // A dropped page is not an ItemsControl, so PrintControl describes it through Describe
            // instead of listing pages.
            PrintControl(DesignerHost.Drop(context, typeof(PanoramaItem)));
            PrintControl(DesignerHost.Drop(context, typeof(PivotItem)));

            Console.WriteLine("== Items collection editor: Add");
            // Uses the NewItemTypes attribute on the Items member, its factory and its first
            // listed type; the new page goes after the pages the drop already made.
            DesignerHost.AddNewItem(panorama, "Items");
            DesignerHost.AddNewItem(pivot, "Items");
            PrintControl(panorama);
            PrintControl(pivot);

            Console.WriteLine("== Context menu");
            // A fresh Panorama keeps the menu's added page apart from the one the collection
            // editor added above.
            ModelItem menuPanorama = DesignerHost.Drop(context, typeof(Panorama));
            RunMenuAction(context, menuPanorama, "Add PanoramaItem");
            // The action changes the control object itself, so its properties are read straight
            // from the view.
            Panorama shownPanorama = (Panorama)menuPanorama.View.PlatformObject;
            Console.WriteLine("  DefaultItem: {0}", Describe(shownPanorama.DefaultItem));
            ModelItem menuPivot = DesignerHost.Drop(context, typeof(Pivot));
            RunMenuAction(context, menuPivot, "Add PivotItem");
            Pivot shownPivot = (Pivot)menuPivot.View.PlatformObject;
            Console.WriteLine("  SelectedIndex: {0}", shownPivot.SelectedIndex);

            Console.WriteLine("== Selecting the content of the first page");
            // Selecting the first page's content lets each adorner in the table whose policy picks
            // that item act on it; the next line shows whether DefaultItem moved.
            SelectionOperations.Select(context, menuPanorama.Properties["Items"].Collection[0].Properties["Content"].Value);
            Console.WriteLine("Panorama DefaultItem: {0}", Describe(shownPanorama.DefaultItem));
            SelectionOperations.Select(context, menuPivot.Properties["Items"].Collection[0].Properties["Content"].Value);
            Console.WriteLine("Pivot SelectedIndex: {0}", shownPivot.SelectedIndex);

            Console.WriteLine("== Design-mode value of an unset DefaultItem");
            // DefaultItem reads null while unset, so the set value prints as none, while
            // GetDesignModeValue passes it through each DesignModeValueProvider that names
            // DefaultItem.
            Console.WriteLine("Panorama.DefaultItem set: {0}; shown: {1}", ((Panorama)panorama.View.PlatformObject).DefaultItem ?? "none",
                Describe(DesignerHost.GetDesignModeValue(panorama, new PropertyIdentifier(typeof(Panorama), "DefaultItem"))));
        }

        /// <summary>
        /// Selects the item, runs the named action of its context menu and prints what it did.
        /// </summary>
        private static void RunMenuAction(EditingContext context, ModelItem item, string displayName)
        {
            SelectionOperations.Select(context, item);
            // Single throws unless exactly one menu action carries that display name.
            DesignerHost.GetMenuActions(context).Single(action => action.DisplayName == displayName).Run(context);
            Console.WriteLine("After \"{0}\":", displayName);
            PrintControl(item);
            ModelItem selected = context.Selection.PrimarySelection;
            // Parent is the item that last adopted the selection; Describe casts to
            // HeaderedContentControl, so this expects the action to have selected a page's
            // content.
            Console.WriteLine("  selected: {0} of page {1}", selected.ItemType.Name, Describe(selected.Parent.View.PlatformObject));
        }

        private static void PrintControl(ModelItem item)
        {
            object control = item.View.PlatformObject;
            if (control is ItemsControl pages)
            {
                // Panorama and Pivot each declare their own Title with no shared base member, so
                // the title is read by type; only these two controls are expected here.
                object title = control is Panorama panorama ? panorama.Title : ((Pivot)control).Title;
                Console.WriteLine("{0} \"{1}\" {2}x{3}, pages: {4}", item.ItemType.Name, title, pages.Width, pages.Height, string.Join(", ", pages.Items.Select(Describe)));
            }
            else
            {
                Console.WriteLine("{0} {1}", item.ItemType.Name, Describe(control));
            }
        }

        private static string Describe(object page)
        {
            HeaderedContentControl headered = (HeaderedContentControl)page;
            // A page with header "item 1" and a Grid prints as "item 1" (Grid); a page with no
            // content prints as "item 1" (empty).
            return string.Format("\"{0}\" ({1})", headered.Header, headered.Content?.GetType().Name ?? "empty");
        }

        private static void PrintMetadata(AttributeTable table)
        {
            Console.WriteLine("== Metadata");
            foreach (Type type in new[] { typeof(Panorama), typeof(PanoramaItem), typeof(Pivot), typeof(PivotItem) })
            {
                IEnumerable<Attribute> attributes = table.GetCustomAttributes(type);
                // Find gives null when the attribute is missing, so a type without a category
                // prints an empty pair of quotes.
                Console.WriteLine("{0}: toolbox category \"{1}\"", type.Name, Find<ToolboxCategoryAttribute>(attributes)?.CategoryPath);
                Console.WriteLine("  description: {0}", Find<DescriptionAttribute>(attributes)?.Description);
                // Feature provider types come in the order the table received them.
                Console.WriteLine("  features: {0}", string.Join(", ", DesignerHost.GetFeatureProviderTypes(table, type).Select(feature => feature.Name)));
                // Only members that have their own entry in the table are listed.
                foreach (string name in table.GetMemberNames(type))
                {
                    IEnumerable<Attribute> member = table.GetCustomAttributes(type, name);
                    string converter = Find<TypeConverterAttribute>(member)?.ConverterTypeName;
                    // The converter is stored as a type name, so Type.GetType resolves it before
                    // its name is printed.
                    Console.WriteLine("  {0}: category {1}, converter {2}, description: {3}", name, Find<CategoryAttribute>(member)?.Category ?? "none",
                        null == converter ? "none" : Type.GetType(converter).Name, Find<DescriptionAttribute>(member)?.Description ?? "none");
                }
            }
            // A type counts as hidden only when its type-level attributes include
            // ToolboxBrowsable(false); a missing attribute gives null, which is not equal to
            // false.
            IEnumerable<Type> hidden = table.AttributedTypes.Where(type => Find<ToolboxBrowsableAttribute>(table.GetCustomAttributes(type))?.Browsable == false);
            Console.WriteLine("Hidden from the toolbox: {0}", string.Join(", ", hidden.Select(type => type.Name)));
        }

        private static T Find<T>(IEnumerable<Attribute> attributes) where T : Attribute
        {
            // Gives the first attribute of that kind, or null when there is none.
            return attributes.OfType<T>().FirstOrDefault();
        }
    }
}
