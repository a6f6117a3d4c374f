// Stand-in for Silverlight 2's markup compile, the build step that turned each XAML file into its partial
// class's InitializeComponent() and named fields: a source generator over the project's XAML files.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Silverlight.Build
{
    /// <summary>
    /// The overview goes on the file's first line of code.
    /// </summary>
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(file => file.Path.EndsWith(".xaml")).Combine(context.CompilationProvider.Select((compilation, _) => compilation.AssemblyName));
            context.RegisterSourceOutput(files, (output, file) =>
            {
                XElement root = XElement.Parse(file.Left.GetText().ToString());
                string name = (string)root.Attribute(X + "Class");
                StringBuilder fields = new StringBuilder(), finds = new StringBuilder();
                foreach (XElement element in root.Descendants().Where(e => e.Attribute(X + "Name") != null))
                {
                    string ns = element.Name.NamespaceName;
                    string type = "global::" + (ns.StartsWith("clr-namespace:") ? ns.Substring(14) : "System.Windows.Controls") + "." + element.Name.LocalName;
                    string field = (string)element.Attribute(X + "Name");
                    fields.AppendLine($"        internal {type} {field};");
                    finds.AppendLine($"            this.{field} = ({type})this.FindName(\"{field}\");");
                }
                // InitializeComponent here has no guard against a second call, unlike the one the
                // Silverlight build generates, which returns early once its content is loaded.
                output.AddSource(name + ".g.cs", $@"namespace {name.Substring(0, name.LastIndexOf('.'))}
{{
    public partial class {name.Substring(name.LastIndexOf('.') + 1)}
    {{
{fields}
        public void InitializeComponent()
        {{
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(""/{file.Right};component/{Path.GetFileName(file.Left.Path)}"", global::System.UriKind.Relative));
{finds}        }}
    }}
}}
");
            });
        }
    }
}
