using Spine;

/// <summary>
/// Handlers receive the animation that raised the event, so one handler can serve several
/// skeletons.
/// </summary>
public delegate void UpdateBonesDelegate(ISkeletonAnimation skeletonRenderer);

public interface Ferr2D_IPath
{
    void RecreatePath(bool aFullRebuild);
}

public interface ISkeletonAnimation
{
    /// Occurs after the Skeleton's bone world positions are updated, before World Transforms are applied.
    /// Use this callback when you want to set bone local transforms on the skeleton after animations are applied.
    event UpdateBonesDelegate UpdateLocal;

    /// Occurs after the Skeleton's bone world positions are updated using UpdateWorldTransform(). This allows you to set and manipulate the bone world properties after
    /// the skeleton has been animated but before the world transforms have been calculated.
    event UpdateBonesDelegate UpdateWorld;

    event UpdateBonesDelegate UpdateComplete;

    /// <summary> Calculates the world transforms using the Skeleton's current local bone transforms. If you set a bone's local transform or
    /// if an animation changes a bone's local transform, you may also want to call Update() to recompute the bone's world transform.</summary>
    void LateUpdate();

    /// <summary>
    /// Read-only here; implementers decide when the skeleton is created.
    /// </summary>
    Skeleton Skeleton { get; }
}
