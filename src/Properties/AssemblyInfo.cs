using Microsoft.Phone.Controls.Design;
using Microsoft.Windows.Design;

// The designer finds the attribute table through this registration.
[assembly: ProvideMetadata(typeof(MetadataStore))]
