// Stand-in for the SampleCS namespace, named by src only in `using`; a namespace needs a type to be seen from another assembly.
namespace SampleCS
{
    internal static class SampleCSNamespace
    {
    }
}
