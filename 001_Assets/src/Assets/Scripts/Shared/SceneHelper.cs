/*
 * Picks the name of the next scene by combining two tests: the device class chooses the iPad or
 * iPhone variant, and the battle flags in the shared GVar.Instance choose a battle scene over a
 * base scene. StringHelper builds the names themselves.
 */
using UnityEngine;

/// <summary>
/// Scene helper
/// </summary>
public static class SceneHelper
{
    /// <summary>
    /// Get name of next scene to load
    /// </summary>
    public static string GetNameOfNextSceneToLoad()
    {
        // Any one of the three flags is enough to pick a battle scene; with none set, the base
        // scene is used.
        bool isBattleScene = (GVar.Instance.goingToBattle || GVar.Instance.goingToWarBattle || GVar.Instance.goingToRevengeBattle);

        if (AspectRatioHelper.IsTabletOrHighResPhone())
        {
            if (isBattleScene)
            {
                return StringHelper.GetIpadBattleSceneName();
            }
            else
            {
                return StringHelper.GetIpadBaseSceneName();
            }
        }
        else
        {
            if (isBattleScene)
            {
                return StringHelper.GetIphoneBattleSceneName();
            }
            else
            {
                return StringHelper.GetIphoneBaseSceneName();
            }
        }
    }
}
