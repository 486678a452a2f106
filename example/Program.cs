using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Phone.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;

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
        }

        private static void PrintMetadata(AttributeTable table)
        {
            Console.WriteLine("== Metadata");
            foreach (Type type in new[] { typeof(Panorama), typeof(PanoramaItem), typeof(Pivot), typeof(PivotItem) })
            {
                IEnumerable<Attribute> attributes = table.GetCustomAttributes(type);
                Console.WriteLine("{0}: toolbox category \"{1}\"", type.Name, Find<ToolboxCategoryAttribute>(attributes)?.CategoryPath);
                Console.WriteLine("  description: {0}", Find<DescriptionAttribute>(attributes)?.Description);
                Console.WriteLine("  features: {0}", string.Join(", ", DesignerHost.GetFeatureProviderTypes(table, type).Select(feature => feature.Name)));
                foreach (string name in table.GetMemberNames(type))
                {
                    IEnumerable<Attribute> member = table.GetCustomAttributes(type, name);
                    string converter = Find<TypeConverterAttribute>(member)?.ConverterTypeName;
                    Console.WriteLine("  {0}: category {1}, converter {2}, description: {3}", name, Find<CategoryAttribute>(member)?.Category ?? "none",
                        null == converter ? "none" : Type.GetType(converter).Name, Find<DescriptionAttribute>(member)?.Description ?? "none");
                }
            }
            IEnumerable<Type> hidden = table.AttributedTypes.Where(type => Find<ToolboxBrowsableAttribute>(table.GetCustomAttributes(type))?.Browsable == false);
            Console.WriteLine("Hidden from the toolbox: {0}", string.Join(", ", hidden.Select(type => type.Name)));
        }

        private static T Find<T>(IEnumerable<Attribute> attributes) where T : Attribute
        {
            return attributes.OfType<T>().FirstOrDefault();
        }
    }
}
