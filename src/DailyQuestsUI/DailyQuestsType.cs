/// <summary>
/// Daily quest ids of the daily quest config; no config in this repository names them, so they
/// are numbered from 1 in the order the quest cell lists them.
/// </summary>
public enum DailyQuestsType
{
    Champion = 1,
    Shop,
    FarmFarm,
    FarmFarmPromote,
    FarmShakeTree,
    Rank,
    Trade,
    Fuse,
    Formation,
    Amigos,
    Raid,
    Promote,
}
