// Plain stand-in for the Spine runtime: the types that src/ declares interfaces on and never calls.
namespace Spine
{
    public class Skeleton { }
    public class Slot { }
    public class Event { }
    public class AtlasPage { }
    public class ExposedList<T> { }
}

namespace Spine.Unity.MeshGeneration
{
    public class SubmeshInstruction { }
    public class SubmeshedMeshInstruction { }
    public class MeshAndMaterials { }
}
