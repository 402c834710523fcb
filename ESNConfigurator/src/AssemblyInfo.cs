using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
using System.Reflection;

[assembly: AssemblyTitle("ESNConfigurator")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("ESN Configurator")]
[assembly: AssemblyCopyright("Copyright ©  2011")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
[assembly: AssemblyVersion("1.0.0.*")]
[assembly: NeutralResourcesLanguageAttribute("en-US")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
