/// <summary>
/// The ten blades, in the order of BM_GameManager._ItemTypeAt.
/// </summary>
public enum ItemType
{
    Dagger,
    Axe,
    Awl,
    Chinese_knife,
    Cutter_knife,
    Galgori,
    Japanese_blade,
    Living_knife,
    Mc_knife,
    Throw_knife
}
