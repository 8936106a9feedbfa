using UnityEngine;

/// <summary>
/// The stage and level in play, which WaveController advances and saves under "StageNo" and
/// "LevelNo".
/// </summary>
public class Constants {

	#region Local variables
    public static int LevelNo = 1;
    public static int StageNo = 1;
	#endregion

	#region User defined functions
        /// <summary>
        /// Loads the saved stage and level; both are 1 when nothing is saved.
        /// </summary>
        public static void SetStageAndLevelNumber()
        {
            LevelNo = PlayerPrefs.GetInt("LevelNo", 1);
            StageNo = PlayerPrefs.GetInt("StageNo", 1);
        }
	#endregion
}
