// Stand-in for TouchScript's TouchScript.Gestures namespace, named by src only in `using`; a namespace needs a type to be seen from another assembly.
namespace TouchScript.Gestures
{
    internal static class TouchScriptGesturesNamespace
    {
    }
}
