// Stand-in for XamlG: for each XAML's x:Class, the partial class with a field per x:Name and InitializeComponent().
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Xamarin.Forms.Build
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"))
                .Select((f, token) => f.GetText(token)?.ToString());
            context.RegisterSourceOutput(files, (output, text) =>
            {
                var root = XElement.Parse(text);
                var cls = (string)root.Attribute(X + "Class");
                if (cls == null) return;
                var dot = cls.LastIndexOf('.');
                var code = new StringBuilder();
                code.AppendLine("namespace " + cls.Substring(0, dot) + " {");
                code.AppendLine("partial class " + cls.Substring(dot + 1) + " {");
                var named = root.Descendants().Where(e => e.Attribute(X + "Name") != null).ToList();
                foreach (var e in named)
                    code.AppendLine("private " + TypeName(e) + " " + e.Attribute(X + "Name").Value + ";");
                code.AppendLine("private void InitializeComponent() {");
                code.AppendLine("global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(" + cls.Substring(dot + 1) + "));");
                foreach (var e in named)
                {
                    var name = e.Attribute(X + "Name").Value;
                    code.AppendLine(name + " = global::Xamarin.Forms.NameScopeExtensions.FindByName<" + TypeName(e) + ">(this, \"" + name + "\");");
                }
                code.AppendLine("}}}");
                output.AddSource(cls + ".xaml.g.cs", code.ToString());
            });
        }

        static string TypeName(XElement e)
        {
            var m = Regex.Match(e.Name.NamespaceName, "^clr-namespace:([^;]+)");
            return "global::" + (m.Success ? m.Groups[1].Value : "Xamarin.Forms") + "." + e.Name.LocalName;
        }
    }
}
