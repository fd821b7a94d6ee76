/*
 * Three mesh-generator contracts: one builds a Unity mesh straight from a skeleton at a set scale
 * and keeps the last one; one builds mesh and materials from a range of submesh instructions; one
 * derives an instruction from the skeleton, then builds from it, exposing separator slots.
 */
using System.Collections.Generic;

namespace Spine.Unity.MeshGeneration
{
    public interface ISimpleMeshGenerator
    {
        float Scale { set; }
        UnityEngine.Mesh GenerateMesh(Skeleton skeleton);
        UnityEngine.Mesh LastGeneratedMesh { get; }
    }

    public interface ISubmeshSetMeshGenerator
    {
        MeshAndMaterials GenerateMesh(ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh);
        bool GenerateNormals { get; set; }
    }

    public interface ISubmeshedMeshGenerator
    {
        SubmeshedMeshInstruction GenerateInstruction(Skeleton skeleton);
        MeshAndMaterials GenerateMesh(SubmeshedMeshInstruction wholeMeshInstruction);
        List<Slot> Separators { get; }
    }
}
