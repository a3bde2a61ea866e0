/*
 * Supplies the built-in level list used to seed PlayerPrefs. GameManager.ResetLevelDefaults writes
 * each entry through SetLevelData, and from then on the game reads levels back from PlayerPrefs
 * rather than from this list. Each entry's Name becomes the prefix of its PlayerPrefs keys, so
 * renaming an entry leaves any progress stored under the old name unused. Par values here become
 * the targets that LevelManager.getPar returns for the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no state; its only working member is the static AllLevels.
/// </summary>
public class LevelInfo {
    public LevelInfo () {
        
    }

    /// <summary>
    /// Each call builds new LevelData objects, so a caller can change them without affecting later
    /// calls. Every entry starts with Best set to GameManager.ZERO_TIMESPAN, which FinishedLevel
    /// reads as no record yet, and Points left at the int default of 0. The list has 31 entries:
    /// Lvl_01 to Lvl_30 plus Fin, whose NextLevel is left null. For example, Lvl_02 is stored as
    /// "Lvl_02.Par" = "0:3" and "Lvl_02.Locked" = 1.
    /// </summary>
    public static List<LevelData> AllLevels () {
        // NextLevel links Lvl_01 through Lvl_30 to "Fin", and "Fin" has none, which ends the
        // chain. Only Lvl_01 starts unlocked (Locked NO). Finishing a level unlocks the next one.
        // Par is in whole seconds and is compared against the truncated RunningTime.
        return new List<LevelData> () {
            new LevelData () { Name = "Lvl_01", DisplayName = "CONCEPTION",  Par = new TimeSpan (0, 0, 5),  Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.NO, NextLevel = "Lvl_02" },
            new LevelData () { Name = "Lvl_02", DisplayName = "SWING IT", Par = new TimeSpan (0, 0, 3), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_03" },
			new LevelData () { Name = "Lvl_03", DisplayName = "JUMP IT", Par = new TimeSpan (0, 0, 4), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_04" },
			new LevelData () { Name = "Lvl_04", DisplayName = "STROKE IT", Par = new TimeSpan (0, 0, 5), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_05" },
			new LevelData () { Name = "Lvl_05", DisplayName = "SLIP AND SLIDE", Par = new TimeSpan (0, 0, 4), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_06" },
			new LevelData () { Name = "Lvl_06", DisplayName = "STRAIGHT UP", Par = new TimeSpan (0, 0, 8), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_07" },
			new LevelData () { Name = "Lvl_07", DisplayName = "PICK IT UP, OR NOT", Par = new TimeSpan (0, 0, 3), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_08" },
			new LevelData () { Name = "Lvl_08", DisplayName = "A FISTFUL OF PICKUPS", Par = new TimeSpan (0, 0, 6), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_09" },
			new LevelData () { Name = "Lvl_09", DisplayName = "KINDA SUCKY", Par = new TimeSpan (0, 0, 9), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_10" },
			new LevelData () { Name = "Lvl_10", DisplayName = "BOTH HOLES", Par = new TimeSpan (0, 0, 3), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_11" },
			new LevelData () { Name = "Lvl_11", DisplayName = "ALL THE HOLES", Par = new TimeSpan (0, 0, 8), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_12" },
			new LevelData () { Name = "Lvl_12", DisplayName = "SWINGERS", Par = new TimeSpan (0, 0, 12), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_13" },
			new LevelData () { Name = "Lvl_13", DisplayName = "BOUNCY BOUNCY", Par = new TimeSpan (0, 0, 3), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_14" },
			new LevelData () { Name = "Lvl_14", DisplayName = "LEAP OF FAITH", Par = new TimeSpan (0, 0, 4), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_15" },
			new LevelData () { Name = "Lvl_15", DisplayName = "IT'S A BIGGIN'", Par = new TimeSpan (0, 0, 15), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_16" },
			new LevelData () { Name = "Lvl_16", DisplayName = "WING IT", Par = new TimeSpan (0, 0, 5), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_17" },
			new LevelData () { Name = "Lvl_17", DisplayName = "WELL TIGHT", Par = new TimeSpan (0, 0, 6), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_18" },
			new LevelData () { Name = "Lvl_18", DisplayName = "ODDMENTS", Par = new TimeSpan (0, 0, 7), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_19" },
			new LevelData () { Name = "Lvl_19", DisplayName = "TRIAL AND ERROR", Par = new TimeSpan (0, 0, 8), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_20" },
			new LevelData () { Name = "Lvl_20", DisplayName = "THE GAUNTLET", Par = new TimeSpan (0, 0, 6), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_21" },
			new LevelData () { Name = "Lvl_21", DisplayName = "ROUNDABOUT", Par = new TimeSpan (0, 0, 8), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_22" },
			new LevelData () { Name = "Lvl_22", DisplayName = "STEADY AS SHE GOES", Par = new TimeSpan (0, 0, 7), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_23" },
			new LevelData () { Name = "Lvl_23", DisplayName = "CHEEKY NOOK", Par = new TimeSpan (0, 0, 6), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_24" },
			new LevelData () { Name = "Lvl_24", DisplayName = "RUMBLE TUMBLE", Par = new TimeSpan (0, 0, 12), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_25" },
			new LevelData () { Name = "Lvl_25", DisplayName = "NOOKS AND CRANNIES", Par = new TimeSpan (0, 0, 16), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_26" },
			new LevelData () { Name = "Lvl_26", DisplayName = "HOLD ON", Par = new TimeSpan (0, 0, 12), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_27" },
			new LevelData () { Name = "Lvl_27", DisplayName = "LONG WAY 'ROUND", Par = new TimeSpan (0, 0, 6), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_28" },
			new LevelData () { Name = "Lvl_28", DisplayName = "SLOT IT IN", Par = new TimeSpan (0, 0, 5), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_29" },
			new LevelData () { Name = "Lvl_29", DisplayName = "NEARLY THERE", Par = new TimeSpan (0, 0, 4), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Lvl_30" },
			new LevelData () { Name = "Lvl_30", DisplayName = "FIN", Par = new TimeSpan (0, 0, 2), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES, NextLevel = "Fin" },
			new LevelData () { Name = "Fin", DisplayName = "GOOD JOB", Par = new TimeSpan (0, 0, 0), Best = GameManager.ZERO_TIMESPAN, Locked = GameManager.YES }
        };
    }
}
