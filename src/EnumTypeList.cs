/// <summary>
/// Values count up from zero in order of declaration, so reordering or inserting changes any stored
/// numbers.
/// </summary>
public enum AssetType
{
    Resource = 0,
    Bundle,
}

public enum ContinuousGesturePhase
{
    None = 0,
    Started,
    Updated,
    Ended }

public enum DistanceUnit
{
    Pixels = 0,
    Inches,
    Centimeters
}

public enum ExportType
{
    GoogleFree = 0,
    GooglePaid,
    AmazonFree,
    AmazonPaid,
    HuaWeiFree,
    HuaWeiPaid,
    ApplePay
}

public enum Ferr2DT_FillMode
{
    Closed          = 0,
    Skirt,
    None,
    InvertedClosed,
    FillOnlyClosed,
    FillOnlySkirt
}

public enum Ferr2DT_TerrainDirection
{
    Top    = 0,
    Left    = 1,
    Right    = 2,
    Bottom    = 3,
    /// <summary>
    /// None is set to 100, apart from the side values 0 to 3.
    /// </summary>
    None    = 100
}

public enum Ferr2D_LoopMode
{
    Stop = 0,
    Loop,
    Next
}

public enum Ferr_JSONType
{
    String= 0,
    Number,
    Object,
    Array,
    Bool
}

public enum FingerHoverPhase {
    None = 0,
    Enter,
    Exit
}

public enum FingerMotionPhase
{
    None = 0,
    Started,
    Updated,
    Ended
}

/// <summary>
/// Default has no explicit value, so it is zero.
/// </summary>
public enum GestureResetMode
{
    Default,

    /// <summary>
    /// Reset Gesture in the next frame
    /// </summary>
    NextFrame,

    /// <summary>
    /// Reset Gesture at the end of fingers touch sequence.
    /// </summary>
    EndOfTouchSequence
}

public enum LoadType
{
    Default = 0,
    FadeAsync,
    StreamAsync,
    StreamFadeAsync,
    LoadingFadeAsync,
    LoadingStreamFadeAsync,
    LoadingCacheStreamFadeAsync,
    LoadingCacheStreamFadeInAsync
}

public enum PrefabFrom
{
    Auto = 0,
    Resources,
    Bundle,
}


public enum ResourceRoot
{
    Root = 0,
    JsonRoot,
    PrefabRoot,
    AnimationRoot,
    TextureRoot,
    AudioRoot
}

public enum TwistMethod
{
    // The twist in the skeleton is represented much as it appeared in Cascade.
    Standard,

    // The twist in the skeleton is represented as a 180 degree bend then a 180 degree bend back the opposite direction, at a pivot point.
    Pivot
}
