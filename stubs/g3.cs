// Stand-in for geometry3Sharp's namespace g3, written from this project's callers: nothing of it is used; an empty namespace leaves no trace in the assembly, so one internal marker type makes `using g3;` compile.
namespace g3 { internal static class g3Marker { } }
