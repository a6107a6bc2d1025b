/// <summary>
/// Each value is the number of the Steam achievement it unlocks (ACHIEVEMENT_NN).
/// </summary>
public enum AchievementIndex
{
    ACHIEVEMENT_00 = 0,
    ACHIEVEMENT_01 = 1,
    ACHIEVEMENT_02 = 2
}
