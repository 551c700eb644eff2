// Product A's version, compiled into each of its assemblies (build/ProductA.props). "4.0.*": the
// compiler sets Build to the days since 2000-01-01 and Revision to the seconds since midnight / 2,
// which the About box reads back as the build date; the file version is the same number.
[assembly: System.Reflection.AssemblyVersion("4.0.*")]
[assembly: System.Reflection.AssemblyCopyright("Copyright © The VelnoTro authors")]
