/*
 * Tracks a per-chapter "map unlock seen" flag in user defaults and holds URL templates that take a
 * chapter id. Each flag's key is ChapterMapKey filled with the chapter id. newMapUnlock marks
 * earlier chapters as seen and reports whether the current chapter's unlock is still pending.
 * clearMapUnlockBoolToUserDefaults sets the flag of every configured chapter back to false.
 */
using UnityEngine;

namespace PVEUI
{
	public class AdventureCommon
	{
		public const string ChapterMapKey = "chapter{0}";
		public const string LastChapterIdKey = "lastChapterIdKey";
		public const string LastStageIdKey = "lastStageIdKey";
		public const string GuideTouchPveStageStepKey = "GuideTouchPveStageStep";

		public const string BgUrl = "ui://EducationUI/PVEBgC{0}";

		public const string MapUnlockUrl = "ui://PVEMapUI/MapUnlock{0}";

		public const string MapLockUrl = "ui://PVEUI/MapLock{0}";

		public const string MapComingSoon = "ui://PVEUI/MapNode";

		/// <summary>
		/// Sets the flag for every chapter up to the current one, unless checkStageIsFirst is true
		/// for the current stage. It then returns true only if the current chapter's flag is still
		/// false and the chapter is not 1. Example: on chapter 3, if checkStageIsFirst is true,
		/// nothing is written, so an unset chapter3 flag gives true.
		/// </summary>
		public static bool newMapUnlock()
		{
			PveDataHandler handler = DataHandler<PveDataHandler>.Instance;
			int chapterId = handler.PveUserData.ChapterId;
			string boolKey = string.Format (ChapterMapKey, chapterId);
			PveStageListData currentStage = handler.getCurrentStageData ();
			bool isFirst = handler.checkStageIsFirst (currentStage.StageId);
			foreach (PveConfig chapter in handler.ChapterConfigList) {
				if (chapter.ChapterId <= chapterId && !isFirst) {
					Common.SetBoolToUserDefaults (true, string.Format (ChapterMapKey, chapter.ChapterId));
				}
			}
			bool boolValue = Common.BoolFromUserDefaults (boolKey);
			return !boolValue && chapterId != 1;
		}

		public static void clearMapUnlockBoolToUserDefaults()
		{
			PveDataHandler handler = DataHandler<PveDataHandler>.Instance;
			foreach (PveConfig chapter in handler.ChapterConfigList) {
				Common.SetBoolToUserDefaults (false, string.Format (ChapterMapKey, chapter.ChapterId));
			}
		}

	}
}
