/*
 * Spine contracts: attachment, blend and texture-wrap enums; an updatable interface; a loader that
 * loads an atlas page from a path and unloads a texture; and a timeline applied to a skeleton
 * between two times with an alpha, collecting events.
 */
namespace Spine
{
    public enum AttachmentType
    {
        region = 0,
        boundingbox,
        mesh,
        weightedmesh
    }

    public enum BlendMode
    {
        normal = 0,
        additive,
        multiply,
        screen
    }

    public interface IUpdatable
    {
        void Update();
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge,
        Repeat
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
    }
}
