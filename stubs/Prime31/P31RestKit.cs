// Stand-in for Prime31's P31RestKit namespace, named by src only in `using`; a namespace needs a type to be seen from another assembly.
namespace P31RestKit
{
    internal static class P31RestKitNamespace
    {
    }
}
