// The game's data as the Unity inspector held it (spells, prefs, bosses, sounds, words, fonts, store
// items, achievements): plain tables the host's scene builders share.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Host
{
	public static class GameData
	{
		public const int NumOfCharacter = 6;
		public const string LeaderboardId = "leaderboard_night";

		/// <summary>
		/// SpellNames, SpellNamesKo, SpellSounds, SpellTypes, SpellShapes, the rows of SpellStats
		/// and SpellDescriptions all hold 22 entries in the same spell order, and the spell index
		/// is the key that joins them. Adding or moving a spell means editing every one of these
		/// tables at the same position. The English name is also the word id in WordList and, once
		/// lower-cased, the sprite name.
		/// </summary>
		public static readonly string[] SpellNames = {
			"Explosion", "Water Shower", "Poison Strike", "Lightning Storm", "Snow Storm", "Death",
			"Ice Breath", "Poison Spear", "Ice Blast", "Dark Sphere", "Meteo", "Poison Cloud",
			"Thunder Bolt", "Frozen Spike", "Black Hole", "Hell Fire", "Dragon Slave", "Hand of GOD",
			"Abyssal Void", "Wind Force", "Earth Quake", "Eternal Blade"
		};
		/// <summary>
		/// Read only by WordList, which pairs entry i with SpellNames[i] as the Korean text of that
		/// spell's word.
		/// </summary>
		static readonly string[] SpellNamesKo = {
			"익스플로전", "워터 샤워", "포이즌 스트라이크", "라이트닝 스톰", "스노우 스톰", "데스",
			"아이스 브레스", "포이즌 스피어", "아이스 블라스트", "다크 스피어", "메테오", "포이즌 클라우드",
			"썬더 볼트", "프로즌 스파이크", "블랙홀", "헬 파이어", "드래곤 슬레이브", "신의 손",
			"어비설 보이드", "윈드 포스", "어스 퀘이크", "이터널 블레이드"
		};
		/// <summary>
		/// One effect-sound name per spell, in spell order; Effects adds these after SoundNames and
		/// skips any name that is already there.
		/// </summary>
		public static readonly string[] SpellSounds = {
			"explosion", "waterShower", "poisonStrike", "lightningStorm", "snowStorm", "death",
			"iceBreath", "poisonSpear", "iceBlast", "darkSphere", "meteo", "poisonCloud",
			"thunderBolt", "frozenSpike", "blackHole", "hellFire", "dragonSlave", "handOfGod",
			"abyssalVoid", "windForce", "earthQuake", "eternalBladeFire"
		};
		/// <summary>
		/// Single-letter aliases keep the SpellTypes row short. N stands for WIND because W is
		/// already taken by WATER.
		/// </summary>
		static readonly MagicType D = MagicType.DARK, F = MagicType.FIRE, I = MagicType.ICE, L = MagicType.LIGHTNING,
			P = MagicType.POISON, W = MagicType.WATER, E = MagicType.EARTH, N = MagicType.WIND;
		/// <summary>
		/// For example, index 0 (Explosion) is F and index 19 (Wind Force) is N.
		/// </summary>
		public static readonly MagicType[] SpellTypes = { F, W, P, L, I, D, I, P, I, D, F, P, L, I, D, F, F, L, D, N, E, D };
		/// <summary>
		/// Aliases for the SpellShapes row. S is SINGE_SHAPE, spelled as the enum spells it.
		/// </summary>
		static readonly MagicShapeType S = MagicShapeType.SINGE_SHAPE, A = MagicShapeType.ARROW, T = MagicShapeType.SINGLE_TARGET,
			MT = MagicShapeType.MULTI_TARGET, MS = MagicShapeType.MULTI_SHAPE, H = MagicShapeType.HOLD_AND_SHOT;
		/// <summary>
		/// Indexes 16 and 17 (Dragon Slave, Hand of GOD) are H, which fits their hold-and-release
		/// descriptions. Index 10 (Meteo) is MS, which fits dropping meteors on two areas.
		/// </summary>
		public static readonly MagicShapeType[] SpellShapes = { S, S, S, S, S, T, S, A, S, A, MS, MS, MT, T, S, S, H, H, T, S, S, S };
		/// <summary>
		/// MagicInfoList reads the eight columns as: min damage, max damage, type-effect damage,
		/// type-effect duration, cool time, increasement rate, unlock cost and cost. For example,
		/// the Explosion row gives 80–100 damage, no type effect, a cool time of 5, a rate of 10,
		/// an unlock cost of 0 and a cost of 150.
		/// </summary>
		static readonly int[,] SpellStats = {
			{ 80, 100, 0, 0, 5, 10, 0, 150 }, { 0, 0, 300, 0, 7, 15, 300, 200 },
			{ 80, 120, 10, 5, 8, 12, 600, 250 }, { 40, 160, 0, 0, 9, 8, 1000, 300 },
			{ 0, 0, 200, 4, 10, 15, 1500, 350 }, { 0, 300, 0, 0, 30, 20, 2200, 400 },
			{ 120, 160, 0, 1, 11, 16, 3000, 450 }, { 140, 180, 100, 5, 10, 18, 4000, 500 },
			{ 160, 200, 0, 2, 12, 20, 5000, 550 }, { 180, 220, 0, 0, 12, 22, 6500, 600 },
			{ 240, 300, 0, 0, 14, 26, 8000, 650 }, { 0, 0, 400, 5, 14, 30, 10000, 700 },
			{ 200, 300, 0, 0, 13, 28, 12000, 750 }, { 300, 400, 0, 2, 14, 30, 14000, 800 },
			{ 0, 0, 0, 3, 25, 0, 17000, 850 }, { 0, 0, 500, 5, 16, 40, 20000, 900 },
			{ 400, 3600, 0, 0, 25, 60, 50000, 1500 }, { 500, 1500, 0, 1, 25, 60, 50000, 1500 },
			{ 0, 0, 3000, 3, 30, 150, 50000, 1500 }, { 260, 320, 0, 0, 15, 32, 25000, 950 },
			{ 300, 380, 0, 2, 18, 36, 30000, 1000 }, { 999, 999, 0, 0, 60, 0, 99999, 2000 }
		};
		/// <summary>
		/// Descriptions in spell order, copied into MagicInfo.description.
		/// </summary>
		static readonly string[] SpellDescriptions = {
			"Blasts everything in the circle with fire.", "Soaks the area with a long shower of water.",
			"Strikes the area and poisons the enemies in it.", "Calls lightning bolts down on the area.",
			"Freezes the area with a storm of snow.", "Kills one enemy at once. Bosses lose a part of their life.",
			"Breathes ice on the area and freezes the enemies.", "Throws a spear of poison along a line.",
			"Bursts ice on the area and stuns the enemies.", "Shoots a sphere of darkness along a line.",
			"Drops meteors on two areas.", "Spreads clouds of poison over the field.",
			"Strikes bolts of thunder on several enemies in turn.", "Drops an ice spike on one enemy and splashes around it.",
			"Pulls the enemies into a hole of darkness.", "Burns the area with the fire of hell.",
			"Hold to gather the dragon's fire, release to burn everything.", "Hold to gather the light of god, release to strike.",
			"Swallows one enemy into the void.", "Blows the enemies back with the wind.",
			"Shakes the earth and stuns the enemies.", "Kills every enemy on the field at the cost of half the crystal's life."
		};

		/// <summary>
		/// Lower-cases the English name and turns spaces into underscores, so "Hand of GOD" becomes
		/// "hand_of_god". MagicInfoList also prefixes this with "des_" for the description sprite.
		/// </summary>
		public static string SpellSprite(int index)
		{
			return SpellNames[index].ToLower().Replace(' ', '_');
		}

		/// <summary>
		/// Builds one MagicInfo per spell by reading the parallel tables at the same index. The
		/// init* fields and cost start as copies of the same SpellStats cells as the live fields,
		/// and each spell starts at level 1.
		/// </summary>
		public static MagicInfo[] MagicInfoList()
		{
			// The length comes from SpellNames, so every other spell table must have at least as
			// many entries; a shorter one throws IndexOutOfRangeException inside the loop.
			MagicInfo[] infos = new MagicInfo[SpellNames.Length];
			for (int i = 0; i < infos.Length; i++) {
				infos[i] = new MagicInfo {
					name = SpellNames[i], spriteName = SpellSprite(i), desSprite = "des_" + SpellSprite(i),
					magicType = SpellTypes[i], magicShapeType = SpellShapes[i], description = SpellDescriptions[i],
					minDamage = SpellStats[i, 0], maxDamage = SpellStats[i, 1], typeEffectDamage = SpellStats[i, 2],
					initMinDamage = SpellStats[i, 0], initMaxDamage = SpellStats[i, 1], initTypeDamage = SpellStats[i, 2],
					typeEffectDuration = SpellStats[i, 3], coolTime = SpellStats[i, 4], increasementRate = SpellStats[i, 5],
					unlockCost = SpellStats[i, 6], addCost = SpellStats[i, 7], initCost = SpellStats[i, 7],
					cost = SpellStats[i, 7], currentLevel = 1, isLegend = i >= 16 && i <= 18
				};
			}
			return infos;
		}

		/// <summary>
		/// Lists every saved preference with its starting value, in a fixed order: counters,
		/// stages, slots, per-spell flags, type passives, sound switches, one-off flags and
		/// bestScore last.
		/// </summary>
		public static Prefs[] PrefList()
		{
			List<Prefs> list = new List<Prefs>();
			// Local helper for the plain entries; these leave isLongType at its default, unlike
			// bestScore.
			void Add(string name, long value) { list.Add(new Prefs { name = name, initValue = value }); }
			foreach (string n in new[] { "soul", "userLevel", "crystalLevel", "swordMasterLevel", "soulGatherLevel" }) Add(n, 0);
			Add("currentStage", 1);
			Add("challengeStage", 1);
			// slot1 starts at 0 and slots 2–8 start at -2, so one slot begins in a different state
			// from the other seven.
			for (int i = 1; i <= 8; i++) Add("slot" + i, i == 1 ? 0 : -2);
			// One key per spell, numbered from 1 (magic1 to magic22 with 22 spells); magic1 starts
			// at 1 and the rest at 0.
			for (int i = 1; i <= SpellNames.Length; i++) Add("magic" + i, i == 1 ? 1 : 0);
			foreach (string n in new[] { "Dark", "Fire", "Ice", "Lightning", "Poison" }) Add("magicTypePassive" + n, 0);
			Add("bgmOn", 1);
			Add("effectOn", 1);
			foreach (string n in new[] { "didVisualGuide", "didRate", "isHiddenGet", "playStageAnim", "legendIndex", "utilIndex", "currentCharacter", "coin" }) Add(n, 0);
			// bestScore is the only entry marked as a long value.
			list.Add(new Prefs { name = "bestScore", initValue = 0, isLongType = true });
			return list.ToArray();
		}

		/// <summary>
		/// Returns 100 stage entries in which only every fifth stage has bosses.
		/// </summary>
		public static StageManager.bossTypeData[] BossSequence()
		{
			bossType ch = bossType.COMMANDER_HEIST, cd = bossType.COMMANDER_DAMAGE, cb = bossType.COMMANDER_BOTH, he = bossType.HEALER,
				fe = bossType.FIRE_ELEMENTAL, te = bossType.THUNDER_ELEMENTAL, we = bossType.WATER_ELEMENTAL, pa = bossType.PALADIN, dr = bossType.DRAGON;
			// 20 boss waves, one for each fifth stage, growing from a single boss to groups of
			// three or four.
			bossType[][] waves = {
				new[] { ch }, new[] { cd }, new[] { he }, new[] { cb }, new[] { fe }, new[] { te }, new[] { we }, new[] { pa },
				new[] { ch, he }, new[] { dr }, new[] { cd, he }, new[] { fe, te }, new[] { we, pa }, new[] { cb, he },
				new[] { pa, he, ch }, new[] { fe, te, we }, new[] { cb, pa, he }, new[] { pa, he, te },
				new[] { cb, fe, we, he }, new[] { dr, cb, he }
			};
			StageManager.bossTypeData[] sequence = new StageManager.bossTypeData[100];
			// A stage whose 1-based number is a multiple of 5 gets waves[j / 5]. For example, j =
			// 4 (stage 5) gets waves[0], j = 49 (stage 50) gets waves[9] (the dragon), and j = 99
			// gets waves[19]. Every other stage gets an empty array rather than null.
			for (int j = 0; j < sequence.Length; j++)
				sequence[j].bossTypes = (j + 1) % 5 == 0 ? waves[j / 5] : new bossType[0];
			return sequence;
		}

		/// <summary>
		/// 27 general effect sounds; Effects registers them before the spell sounds.
		/// </summary>
		public static readonly string[] SoundNames = {
			"inputWrong", "dead", "resultIntro", "nextStage", "primaryAttack", "spelling", "enemyAttacked", "chargeComplete",
			"enemyDead", "enemyBuffHeist", "holding", "elementalDefence", "paladinDefence", "cancelMagic", "upgrade", "unlock",
			"failure", "victory", "paper", "playerCome", "screenShot", "textNoise", "dragonAttacked", "dragonCome",
			"dragonBreath", "swordmaster", "iceHolder"
		};

		/// <summary>
		/// Builds the effect audio list: the 27 SoundNames first, then each spell sound whose name
		/// is not yet listed.
		/// </summary>
		public static EffectAudio[] Effects()
		{
			List<EffectAudio> list = new List<EffectAudio>();
			// Each entry gets a new AudioClip that carries only its name, at volume 1.
			foreach (string n in SoundNames) list.Add(new EffectAudio { name = n, clip = new AudioClip { name = n }, volume = 1f });
			foreach (string n in SpellSounds)
				if (list.FindIndex(e => e.name == n) < 0) list.Add(new EffectAudio { name = n, clip = new AudioClip { name = n }, volume = 1f });
			return list.ToArray();
		}

		/// <summary>
		/// The three passive tables run in parallel, 9 entries each. PassiveNames and
		/// PassiveDescriptions hold word ids that WordList defines, not display text.
		/// </summary>
		public static readonly string[] PassiveNames = {
			"Crystal", "Primary Attack", "Sword Master", "Fire Mastery", "Ice Mastery", "Poison Mastery", "Dark Mastery",
			"Lightning Mastery", "Soul Gather"
		};
		public static readonly string[] PassiveDescriptions = {
			"crystalDes", "primaryDes", "swordMasterDes", "fireDes", "iceDes", "poisonDes", "darkDes", "lightningDes", "soulGatherDes"
		};
		public static readonly string[] PassiveSprites = {
			"ui_passive_crystal", "ui_passive_primary", "ui_passive_sword_master", "ui_passive_fire", "ui_passive_ice",
			"ui_passive_poison", "ui_passive_dark", "ui_passive_lightning", "ui_passive_soul"
		};

		/// <summary>
		/// Makes one translatable word: the id plus an English and a Korean string.
		/// </summary>
		static LanguageManager.Word Word(string id, string en, string ko)
		{
			return new LanguageManager.Word { id = id, str = new[] {
				new LanguageManager.Translated { lang = SystemLanguage.English, str = en },
				new LanguageManager.Translated { lang = SystemLanguage.Korean, str = ko } } };
		}

		public static LanguageManager.Word[] WordList()
		{
			List<LanguageManager.Word> list = new List<LanguageManager.Word>();
			// Spell words use the English name as both the id and the English text.
			for (int i = 0; i < SpellNames.Length; i++) list.Add(Word(SpellNames[i], SpellNames[i], SpellNamesKo[i]));
			// Each row is id, English, Korean. Most ids equal their English text; "soul" and the
			// *Des ids do not, and the *Des rows match PassiveDescriptions.
			string[,] words = {
				{ "ARROW", "ARROW", "화살형" }, { "HOLD AND SHOOT", "HOLD AND SHOOT", "모아 쏘기" },
				{ "MULTI SHAPE", "MULTI SHAPE", "다중 범위" }, { "MULTI TARGET", "MULTI TARGET", "다중 대상" },
				{ "SINGLE SHAPE", "SINGLE SHAPE", "단일 범위" }, { "SINGLE TARGET", "SINGLE TARGET", "단일 대상" },
				{ "is upgraded..", "is upgraded..", "강화 완료.." }, { "is unlocked..", "is unlocked..", "잠금 해제.." },
				{ "soul", "SOUL", "소울" },
				{ "starterDes", "[POISON SPEAR] + [ICE BLAST] + [DARK SPHERE] + [2 MAGIC SLOTS]", "[포이즌 스피어] + [아이스 블라스트] + [다크 스피어] + [마법 슬롯 2개]" },
				{ "passiveDes", "[CRYSTAL] + [PRIMARY ATTACK] + [SWORD MASTER] + [SOUL GATHER] LEVEL UP", "[크리스탈] + [기본 공격] + [소드 마스터] + [소울 수집] 레벨 업" },
				{ "Complete soul purchase..", "Complete soul purchase..", "소울 구매 완료.." },
				{ "Complete purchase..", "Complete purchase..", "구매 완료.." },
				{ "Purchase failed..", "Purchase failed..", "구매 실패.." },
				{ "Not enough soul..", "Not enough soul..", "소울이 부족합니다.." },
				{ "Not enough crystal..", "Not enough crystal..", "크리스탈이 부족합니다.." },
				{ "Cancel..", "Cancel..", "취소.." }, { "Charging..", "Charging..", "충전 중.." },
				{ "Great job! Now Enjoy darkness!!", "Great job! Now Enjoy darkness!!", "잘했어요! 이제 어둠을 즐기세요!!" },
				{ "Magic is unlocked..", "Magic is unlocked..", "마법의 잠금이 해제되었습니다.." },
				{ "magic slot is empty", "magic slot is empty", "마법 슬롯이 비어 있습니다" },
				{ "Eternal Blade has been unleashed..", "Eternal Blade has been unleashed..", "이터널 블레이드가 해방되었습니다.." },
				{ "Crystal", "Crystal", "크리스탈" }, { "Primary Attack", "Primary Attack", "기본 공격" },
				{ "Sword Master", "Sword Master", "소드 마스터" }, { "Fire Mastery", "Fire Mastery", "화염 숙련" },
				{ "Ice Mastery", "Ice Mastery", "얼음 숙련" }, { "Poison Mastery", "Poison Mastery", "독 숙련" },
				{ "Dark Mastery", "Dark Mastery", "암흑 숙련" }, { "Lightning Mastery", "Lightning Mastery", "번개 숙련" },
				{ "Soul Gather", "Soul Gather", "소울 수집" },
				{ "crystalDes", "Raises the life of the crystal.", "크리스탈의 생명력이 증가합니다." },
				{ "primaryDes", "Raises the damage of the primary attack.", "기본 공격의 피해량이 증가합니다." },
				{ "swordMasterDes", "Raises the damage of the sword master.", "소드 마스터의 피해량이 증가합니다." },
				{ "fireDes", "Raises the damage of fire magic.", "화염 마법의 피해량이 증가합니다." },
				{ "iceDes", "Raises the damage of ice magic.", "얼음 마법의 피해량이 증가합니다." },
				{ "poisonDes", "Raises the damage of poison magic.", "독 마법의 피해량이 증가합니다." },
				{ "darkDes", "Raises the damage of dark magic.", "암흑 마법의 피해량이 증가합니다." },
				{ "lightningDes", "Raises the damage of lightning magic.", "번개 마법의 피해량이 증가합니다." },
				{ "soulGatherDes", "Gathers more souls from every stage.", "스테이지마다 더 많은 소울을 얻습니다." }
			};
			// GetLength(0) is the row count of the 2-D table, so adding a row needs no other
			// change.
			for (int i = 0; i < words.GetLength(0); i++) list.Add(Word(words[i, 0], words[i, 1], words[i, 2]));
			return list.ToArray();
		}

		/// <summary>
		/// One font per supported language, each a new Font that carries only its name.
		/// </summary>
		public static LanguageManager.Fonts[] FontList()
		{
			return new[] {
				new LanguageManager.Fonts { lang = SystemLanguage.English, font = new Font { name = "English" } },
				new LanguageManager.Fonts { lang = SystemLanguage.Korean, font = new Font { name = "Korean" } } };
		}

		/// <summary>
		/// 20 store product ids. IapRewards and IapItems rely on this order.
		/// </summary>
		public static readonly string[] IapIds = {
			"soul_small", "soul_medium", "soul_large", "starter_pack", "passive_pack", "magic_dragon_slave",
			"magic_hand_of_god", "magic_abyssal_void", "magic_black_hole", "magic_wind_force", "magic_earth_quake",
			"aporia_void_wind", "aporia_void_black", "aporia_void_earth", "aporia_dragon_wind", "aporia_dragon_black",
			"aporia_dragon_earth", "aporia_hand_wind", "aporia_hand_black", "aporia_hand_earth"
		};
		/// <summary>
		/// Parallel to IapIds: the IapManager method to call when that product is bought, or null
		/// when there is none.
		/// </summary>
		static readonly string[] IapRewards = {
			null, null, null, "buyStarterPack", null, "unlockDragonSlayer", "unlockGodHands", "unlockAbyssalVoid",
			"unlockBlackHole", "unlockWindForce", "unlockEarthQuake", "unlockAbyssalVoidWindForce", "unlockAbyssalVoidBlackHole",
			"unlockAbyssalVoidEarthQuake", "unlockDragonWind", "unlockDragonBlack", "unlockDragonEarth", "unlockHandWind",
			"unlockHandBlack", "unlockHandEarth"
		};

		public static IapManager.IapItem[] IapItems(IapManager iap)
		{
			IapManager.IapItem[] items = new IapManager.IapItem[IapIds.Length];
			for (int i = 0; i < items.Length; i++) {
				items[i].id = IapIds[i];
				// Indexes 0, 1, 2 (the soul packs) and 4 (passive_pack) can be bought again. Every
				// other product, starter_pack included, is non-consumable.
				items[i].productType = i < 3 || i == 4 ? ProductType.Consumable : ProductType.NonConsumable;
				// A null reward gets an empty EventDelegate rather than null. Otherwise the
				// delegate targets the given IapManager and names the method to run on success.
				items[i].OnPurchaseSuccess = IapRewards[i] == null ? new EventDelegate() : new EventDelegate(iap, IapRewards[i]);
			}
			return items;
		}

		public static SocialPlatformManager.Acheivement[] Achievements()
		{
			// Local factory so each achievement fits in one short call: platform id, target value
			// and group.
			SocialPlatformManager.Acheivement A(string id, int value, int group)
			{
				return new SocialPlatformManager.Acheivement { platformAcheivementId = id, acheivementValue = value, groupId = group };
			}
			// Group 1 holds the four night achievements with targets 10, 30, 50 and 100. The
			// others each have their own group, and master_of_magic's target is 10.
			return new[] {
				A("achievement_all_slots_unlocked", 0, 0), A("achievement_night_10", 10, 1), A("achievement_night_30", 30, 1),
				A("achievement_night_50", 50, 1), A("achievement_night_100", 100, 1), A("achievement_master_of_magic", 10, 2),
				A(GPGSIds.achievement_legends_forge_trilogy, 0, 3), A("achievement_dragon_slayer", 0, 4),
				A(GPGSIds.achievement_unbounded, 0, 5)
			};
		}
	}
}
