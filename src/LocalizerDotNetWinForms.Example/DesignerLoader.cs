// Stand-in for the Windows Forms designer's host (Visual Studio's is not rebuilt): it loads an empty
// Form1 on Mono's DesignSurface, drops a button and a LocalizerComponent on it as a user would, and
// keeps the C# that the designer writes for it. It adds only what Visual Studio's host gives and
// Mono's does not: the form's CodeTypeDeclaration as a service, and a type resolution service.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace LocalizerDotNetWinForms.Example
{
    public class DesignerLoader : CodeDomDesignerLoader, ITypeResolutionService
    {
        public string Code { get; private set; }

        /// <summary>
        /// Flush makes the designer serialize the form through Write, so Code is set only after
        /// this returns.
        /// </summary>
        public IDesignerHost Design()
        {
            var surface = new DesignSurface();
            surface.BeginLoad(this);
            var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            host.CreateComponent(typeof(Button), "button1");
            host.CreateComponent(typeof(LocalizerComponent), "localizerComponent1");
            Flush();
            return host;
        }

        /// <summary>
        /// Returns a new provider on every read; Write uses it too.
        /// </summary>
        protected override CodeDomProvider CodeDomProvider
        {
            get { return new CSharpCodeProvider(); }
        }

        protected override ITypeResolutionService TypeResolutionService
        {
            get { return this; }
        }

        /// <summary>
        /// Gives the designer an empty Form1 with an empty InitializeComponent to fill. The old
        /// declaration service is removed first, because adding a service type that is already
        /// registered throws.
        /// </summary>
        protected override CodeCompileUnit Parse()
        {
            var form = new CodeTypeDeclaration("Form1");
            form.BaseTypes.Add(typeof(Form));
            form.Members.Add(new CodeMemberMethod { Name = "InitializeComponent" });
            var space = new CodeNamespace("LocalizerDotNetWinForms.Example");
            space.Types.Add(form);
            var unit = new CodeCompileUnit();
            unit.Namespaces.Add(space);
            LoaderHost.RemoveService(typeof(CodeTypeDeclaration));
            LoaderHost.AddService(typeof(CodeTypeDeclaration), form);
            return unit;
        }

        protected override void Write(CodeCompileUnit unit)
        {
            var writer = new StringWriter();
            CodeDomProvider.GenerateCodeFromCompileUnit(unit, writer, new CodeGeneratorOptions());
            Code = writer.ToString();
        }

        public Assembly GetAssembly(AssemblyName name)
        {
            return GetAssembly(name, false);
        }

        /// <summary>
        /// throwOnError is ignored; Assembly.Load throws when the assembly cannot be found.
        /// </summary>
        public Assembly GetAssembly(AssemblyName name, bool throwOnError)
        {
            return Assembly.Load(name);
        }

        public string GetPathOfAssembly(AssemblyName name)
        {
            return GetAssembly(name).Location;
        }

        public Type GetType(string name)
        {
            return GetType(name, false);
        }

        public Type GetType(string name, bool throwOnError)
        {
            return GetType(name, throwOnError, false);
        }

        /// <summary>
        /// Assemblies already loaded in this process are searched first, so the designer finds
        /// types such as LocalizerComponent. Only the fallback honours throwOnError.
        /// </summary>
        public Type GetType(string name, bool throwOnError, bool ignoreCase)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name, false, ignoreCase);
                if (type != null)
                {
                    return type;
                }
            }
            return Type.GetType(name, throwOnError, ignoreCase);
        }

        /// <summary>
        /// Nothing is recorded here, because types resolve from loaded assemblies.
        /// </summary>
        public void ReferenceAssembly(AssemblyName name)
        {
        }
    }
}
