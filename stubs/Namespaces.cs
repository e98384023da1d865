// Namespaces that the game's using directives name and that hold nothing here; a namespace
// reaches the game only with a type in it, so each holds one empty marker.
namespace bririlin.unity.debug { internal static class NamespaceMarker { } }
namespace bririlin.unity.sound { internal static class NamespaceMarker { } }
namespace bririlin.unity.file { internal static class NamespaceMarker { } }
namespace bririlin.unity.m3d4.util3d { internal static class NamespaceMarker { } }
namespace bririlin.unity.m3d4.model3d { internal static class NamespaceMarker { } }
