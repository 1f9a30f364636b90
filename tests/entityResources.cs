// Help for the host, not part of the library: Mono's System.Data.Entity.dll lacks its schema resources
// (System.Data.Resources.*.xsd, *.csdl). The build takes them from the net48 reference assembly with
// monodis and embeds them in this test assembly under the same names; Mono raises ResourceResolve when
// GetManifestResourceStream finds nothing, and this answer points it here.
using System;
using System.Reflection;

static class entityResources
{
    public static void install()
    {
        AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
            typeof(entityResources).Assembly.GetManifestResourceInfo(args.Name) != null ? typeof(entityResources).Assembly : null;
    }
}
