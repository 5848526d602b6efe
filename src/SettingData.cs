/*
 * Holds the game's fixed tuning and content tables as public static data: upgrade values and
 * prices per level, stage settings per chapter, fever-speed weights, reward money, notification
 * and sharing texts, collectible item records and chapter story pages. Nothing here runs logic.
 * Every table is filled once, when the type is first initialized, and static field initializers
 * run from top to bottom in the order written. Several tables are linked by index or key: the
 * level arrays have ten entries each, chapter keys run from 0 to 9 in every chapter dictionary,
 * and clearItemId values point at collectible ids. Hashtable records hold boxed values, so a
 * reader must cast to the exact type that was stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every member is static or const, so the class is used without creating an instance. The static
/// arrays and collections are public and not readonly, so any code can replace or edit them at
/// runtime, and every reader then sees the change. A const member works differently: its value is
/// copied into the code that uses it when that code is compiled, so changing a const means
/// rebuilding that code.
/// </summary>
public class SettingData
{
    /// <summary>
    /// These three constants serve as dictionary keys in chapterFeverSpeedList. Float keys only match
    /// on the exact same value, so lookups should pass these constants rather than retyped literals.
    /// </summary>
    public const float FEVER_SPEED_HIGH = 0.8f;
    /// <summary>
    /// Sits between LOW and HIGH. 0.65 has no exact float form, but the constant always gives the
    /// same bits, so a lookup that passes FEVER_SPEED_MIDDLE matches the key stored from this same
    /// constant. A value produced by arithmetic or by parsing text may differ in the last bit and
    /// miss the key.
    /// </summary>
    public const float FEVER_SPEED_MIDDLE = 0.65f;
    /// <summary>
    /// The three fever constants must stay distinct. Each chapterFeverSpeedList initializer adds
    /// two or three of them to one dictionary, and the collection initializer calls Dictionary.Add,
    /// which throws ArgumentException on a duplicate key. That would fail static initialization,
    /// and the first use of SettingData would then throw TypeInitializationException. The order LOW
    /// &lt; MIDDLE &lt; HIGH also matches the way weight moves toward the higher keys in later
    /// chapters.
    /// </summary>
    public const float FEVER_SPEED_LOW = 0.5f;

    /// <summary>
    /// Placeholder token that appears, between 【 and 】, in socialItemTwitterText and
    /// socialItemLineText. The constant and the texts must spell the token exactly the same way, so
    /// passing this constant to string.Replace on those texts swaps in an item name. If only one
    /// side is renamed, the raw token is left in the output.
    /// </summary>
    public const string socialItemName = "ITEM_NAME";
    /// <summary>
    /// Placeholder token that appears, between 【 and 】, in socialMonsterTwitterText and
    /// socialMonsterLineText. It must match the text in those strings character for character for a
    /// string.Replace with this constant to find it.
    /// </summary>
    public const string socialMonsterName = "MONSTER_NAME";
    /// <summary>
    /// Placeholder token that appears inside 『 and 』 in socialStoryTwitterText and
    /// socialStoryLineText. It uses a different spelling from the constant's name, so search for
    /// the value, not the name, when editing either side.
    /// </summary>
    public const string socialStoryTitle = "TITLE_NAME";

    /// <summary>
    /// Ten capacities, one for each cage level from 0 to 9, rising by 5 from 5 to 50.
    /// cageLevelDescriptionList at index i quotes entry i before the arrow and entry i + 1 after
    /// it. For example, index 0 reads 5 → 10 and index 8 reads 45 → 50, while index 9 quotes 50
    /// alone. Changing one value here therefore means editing two description strings.
    /// </summary>
    public static int[] dropCountMaxList =
    {
        5, 10, 15, 20, 25, 30, 35, 40, 45, 50
    };

    /// <summary>
    /// Maximum belt speed per motor level. The description texts show each value times 100 as km/h,
    /// so 0.5 appears as 50km/h and 3.0 as 300km/h. The values must keep rising with level for the
    /// "before → after" texts to hold.
    /// </summary>
    public static float[] speedMaxLevelList =
    {
        50f / 100f, 65f / 100f, 80f / 100f, 95f / 100f, 110f / 100f, 125f / 100f,
        150f / 100f, 200f / 100f, 250f / 100f, 300f / 100f
    };

    /// <summary>
    /// Minimum belt speed for each motor level: ten entries from 0.05 to 1.0. As with
    /// speedMaxLevelList, motorLevelDescriptionList shows each value times 100 in km/h. Index 6
    /// reads minimum 40 → 60, which matches entries 6 (0.4) and 7 (0.6). At each index the minimum
    /// stays below the maximum; at level 5, for example, it is 0.3 against 1.25.
    /// </summary>
    public static float[] speedMinLevelList =
    {
        5f / 100f, 10f / 100f, 15f / 100f, 20f / 100f, 25f / 100f, 30f / 100f,
        40f / 100f, 60f / 100f, 80f / 100f, 100f / 100f
    };

    /// <summary>
    /// Ten negative values, one per level, that climb toward zero by 0.0005 per step: level 0 is
    /// -0.008 and level 9 is -0.0035. As the level rises, the size of the value shrinks from 0.008
    /// to 0.0035 while the signed value grows, so any comparison must be clear about which of the
    /// two it means. None of the description texts in this class quote these numbers.
    /// </summary>
    public static float[] accelBrakeLevelList =
    {
        -0.008f, -0.0075f, -0.007f, -0.0065f, -0.006f, -0.0055f, -0.005f, -0.0045f, -0.004f, -0.0035f
    };

    /// <summary>
    /// Ten durations, one per oil level, from 0.5 up to 30, with the gaps widening near the top
    /// (10, 15, 20, 30). oilLevelDescriptionList shows them as seconds. For i from 1 to 8,
    /// description i quotes entry i before the arrow and entry i + 1 after it: index 3 reads +4 →
    /// +6, from entries 3 and 4. Index 9 quotes 30 alone.
    /// </summary>
    public static float[]continuationMaxTimeLevelList =
    {
        0.5f, 1f, 2f, 4f, 6f, 8f, 10f, 15f, 20f, 30f
    };

    /// <summary>
    /// Nine prices for ten motor levels, so there is one price fewer than there are levels. Indexes
    /// 0 to 8 are valid; index 9 throws IndexOutOfRangeException. Prices rise from 5,000 to
    /// 18,800,000. All nine add up to 33,305,000, which is well within the int range, so even a
    /// running total of them cannot overflow.
    /// </summary>
    public static int[] motorLevelNeedMoneyList = 
    {
        5000, 50000, 100000, 250000, 600000, 1500000, 3500000, 8500000, 18800000
    };

    /// <summary>
    /// Holds the same nine prices as motorLevelNeedMoneyList but is a separate array, so editing
    /// one list leaves the other two unchanged. Only indexes 0 to 8 exist, one fewer than the ten
    /// oil levels in continuationMaxTimeLevelList.
    /// </summary>
    public static int[] oilLevelNeedMoneyList =
    {
        5000, 50000, 100000, 250000, 600000, 1500000, 3500000, 8500000, 18800000
    };
    /// <summary>
    /// Nine prices, matching the other two price lists value for value but stored separately. Only
    /// indexes 0 to 8 exist, one fewer than the ten capacities in dropCountMaxList, so the top cage
    /// level has no entry here.
    /// </summary>
    public static int[] cageLevelNeedMoneyList =
    {
        5000, 50000, 100000, 250000, 600000, 1500000, 3500000, 8500000, 18800000
    };

    /// <summary>
    /// Ten texts, one per motor level. Entries 0 to 8 each quote the maximum and minimum speeds of
    /// that level and the next, as the values of speedMaxLevelList and speedMinLevelList times 100.
    /// Index 4, for example, reads maximum 110 → 125 and minimum 25 → 30, from entries 4 and 5 of
    /// each list. Entry 9, the top level, drops the arrow and states the final 300 and 100. The
    /// numbers are typed into the strings rather than built from the arrays, so both must be edited
    /// together.
    /// </summary>
    public static string[] motorLevelDescriptionList =
    {
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：50 → 65km/h\n　最低速度：5 → 10km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：65 → 80km/h\n　最低速度：10 → 15km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：80 → 95km/h\n　最低速度：15 → 20km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：95 → 110km/h\n　最低速度：20 → 25km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：110 → 125km/h\n　最低速度：25 → 30km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：125 → 150km/h\n　最低速度：30 → 40km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：150 → 200km/h\n　最低速度：40 → 60km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：200 → 250km/h\n　最低速度：60 → 80km/h",
        "ベルトコンベアの\n最低速度と最高速度がアップ\n　最高速度：250 → 300km/h\n　最低速度：80 → 100km/h",
        "改造レベルは最大です。\n　最高速度：300km/h\n　最低速度：100km/h",
    };

    /// <summary>
    /// Ten texts, one per oil level. In every entry a blank line (\n\n) comes before the duration
    /// line, giving the same layout as the cage texts. The durations are literal text, not read
    /// from continuationMaxTimeLevelList, so any change there needs a matching edit here. Index 8,
    /// for example, reads +20 → +30, from entries 8 and 9.
    /// </summary>
    public static string[] oilLevelDescriptionList =
    {
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+1秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+1 → +2秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+2 → +4秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+4 → +6秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+6 → +8秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+8 → +10秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+10 → +15秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+15 → +20秒",
        "ベルトコンベアの\n最高速度の継続時間がアップ\n\n　継続時間：+20 → +30秒",
        "改造レベルは最大です。\n\n　継続時間： +30秒",
    };

    /// <summary>
    /// Ten texts, one per cage level, each quoting capacities from dropCountMaxList as plain
    /// numbers: index 2 reads 15 → 20, from entries 2 and 3. Index 9 is the top-level text and
    /// shows 50 with no arrow. Like the other description lists, these numbers are typed in by
    /// hand.
    /// </summary>
    public static string[] cageLevelDescriptionList =
    {
        "くもの収容数がアップ\n\n　収容数：5 → 10個",
        "くもの収容数がアップ\n\n　収容数：10 → 15個",
        "くもの収容数がアップ\n\n　収容数：15 → 20個",
        "くもの収容数がアップ\n\n　収容数：20 → 25個",
        "くもの収容数がアップ\n\n　収容数：25 → 30個",
        "くもの収容数がアップ\n\n　収容数：30 → 35個",
        "くもの収容数がアップ\n\n　収容数：35 → 40個",
        "くもの収容数がアップ\n\n　収容数：40 → 45個",
        "くもの収容数がアップ\n\n　収容数：45 → 50個",
        "改造レベルは最大です。\n\n　収容数：50個",
    };

    /// <summary>
    /// Settings for chapters 0 to 9, each a Hashtable with the same five keys. goalMeter and
    /// clearItemId are boxed ints and the other three are boxed floats, so a reader must unbox with
    /// the exact type. (int)t["goalMeter"] works, but (float)t["goalMeter"] throws
    /// InvalidCastException; Convert.ToSingle accepts either. A misspelled key returns null, and
    /// unboxing that null throws NullReferenceException. goalMeter grows from 5 to 1,700 and
    /// interval from 0.1 to 1.5, while flicker falls from 0.5 to 0.022. specialPer is 1 in chapters
    /// 0 and 1 and 0.5 from chapter 2 on. clearItemId equals the chapter key.
    /// </summary>
    public static Dictionary<int, Hashtable> chapterDataList = new Dictionary<int, Hashtable>(10)
    {
        {
            0,
            new Hashtable
            {
                {"goalMeter", 5},
                {"interval", 0.1f},
                {"flicker", 0.5f},
                {"specialPer", 1f},
                {"clearItemId", 0},
            }
        },
        {   1,
            new Hashtable
            {
                {"goalMeter", 15},
                {"interval", 0.1f},
                {"flicker", 0.167f},
                {"specialPer", 1f},
                {"clearItemId", 1},
            }
       },
        {   2,
            new Hashtable
            {
                {"goalMeter", 35},
                {"interval", 0.2f},
                {"flicker",  0.143f},
                {"specialPer", 0.5f},
                {"clearItemId", 2},
            }
        },
        {   3,
            new Hashtable
            {
                {"goalMeter", 90},
                {"interval", 0.3f},
                {"flicker",  0.083f},
                {"specialPer", 0.5f},
                {"clearItemId", 3},
            }
        },
        {   4,
            new Hashtable
            {
                {"goalMeter", 150},
                {"interval", 0.4f},
                {"flicker",  0.067f},
                {"specialPer", 0.5f},
                {"clearItemId", 4},
            }
        },
        {   5,
            new Hashtable
            {
                {"goalMeter", 250},
                {"interval", 0.5f},
                {"flicker",  0.05f},
                {"specialPer", 0.5f},
                {"clearItemId", 5},
            }
        },
        {   6,
            new Hashtable
            {
                {"goalMeter", 400},
                {"interval", 0.7f},
                {"flicker",  0.044f},
                {"specialPer", 0.5f},
                {"clearItemId", 6},
            }
        },
        {   7,
            new Hashtable
            {
                {"goalMeter", 600},
                {"interval", 0.85f},
                {"flicker",  0.035f},
                {"specialPer", 0.5f},
                {"clearItemId", 7},
            }
        },
        {   8,
            new Hashtable
            {
                {"goalMeter", 1000},
                {"interval", 1f},
                {"flicker",  0.025f},
                {"specialPer", 0.5f},
                {"clearItemId", 8},
            }
        },
        {   9,
            new Hashtable
            {
                {"goalMeter", 1700},
                {"interval", 1.5f},
                {"flicker",  0.022f},
                {"specialPer", 0.5f},
                {"clearItemId", 9},
            }
        },
    };

    /// <summary>
    /// Integer weights for each fever speed, in one small dictionary per chapter from 0 to 9, keyed
    /// by the FEVER_SPEED constants. Each chapter's weights add up to exactly 100, so they read as
    /// percentages: chapter 4 gives LOW 60, MIDDLE 30 and HIGH 10. Chapters 0 and 1 hold LOW only,
    /// chapters 2 and 3 add MIDDLE, and HIGH appears from chapter 4 on, ending at 15/50/35 in
    /// chapter 9. Where a key is absent, the indexer throws KeyNotFoundException and TryGetValue
    /// returns false.
    /// </summary>
    public static Dictionary<int, Dictionary<float, int>> chapterFeverSpeedList = new Dictionary<int, Dictionary<float, int>>(10)
    {
        {0,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 100},
            }
        },
        {1,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 100},
            }
        },
        {2,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 90},
                {FEVER_SPEED_MIDDLE, 10},
            }
        },
        {3,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 80 },
                {FEVER_SPEED_MIDDLE, 20},
            }
        },
        {4,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 60},
                {FEVER_SPEED_MIDDLE, 30},
                {FEVER_SPEED_HIGH, 10},
            }
        },
        {5,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 50},
                {FEVER_SPEED_MIDDLE, 35},
                {FEVER_SPEED_HIGH, 15},
            }
        },
        {6,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 40},
                {FEVER_SPEED_MIDDLE, 40},
                {FEVER_SPEED_HIGH, 20},
            }
        },
        {7,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 35},
                {FEVER_SPEED_MIDDLE, 40},
                {FEVER_SPEED_HIGH, 25},
            }
        },
        {8,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 30},
                {FEVER_SPEED_MIDDLE, 40},
                {FEVER_SPEED_HIGH, 30},
            }
        },
        {9,
            new Dictionary<float, int>
            {
                {FEVER_SPEED_LOW, 15},
                {FEVER_SPEED_MIDDLE, 50},
                {FEVER_SPEED_HIGH, 35},
            }
        },
    };

    /// <summary>
    /// Money table for chapters 0 to 9. In each chapter, keys 0, 1 and 2 hold money and a
    /// probability weight, while keys 30 and 31 hold money only, so reading "probability" for those
    /// returns null and unboxing it throws. All money values follow one pattern. With base = 100 ×
    /// (chapter + 2): key 0 = base, key 1 = 1.5 × base, key 2 = 2 × base, key 30 = 10 × base and
    /// key 31 = 20 × base. Chapter 3, for example, gives 500, 750, 1,000, 5,000 and 10,000. In
    /// chapters 1 to 9 the three weights add up to 100.
    /// </summary>
    public static Dictionary<int, Dictionary<int, Hashtable>> chapterBaggageIdList = new Dictionary<int, Dictionary<int, Hashtable>>(10)
    {
        {
            0,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 200},
                        {"probability", 100},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                       {"money", 300},
                        {"probability", 1}, 
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 400},
                        {"probability", 0},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 2000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 4000},
                    }
                },
            }
        },
        {
            1,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 300},
                        {"probability", 75},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 450},
                        {"probability", 20},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                       {"money", 600},
                        {"probability", 5},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 3000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 6000},
                    }
                },
            }
        },
        {
            2,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 400},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 600},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 800},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 4000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 8000},
                    }
                },
            }
        },
        {
            3,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 500},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 750},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 1000},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 5000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 10000},
                    }
                },
            }
        },
        {
            4,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 600},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 900},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 1200},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 6000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 12000},
                    }
                },
            }
        },
        {
            5,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 700},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 1050},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 1400},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 7000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 14000},
                    }
                },
            }
        },
        {
            6,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 800},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 1200},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 1600},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 8000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 16000},
                    }
                },
            }
        },
        {
            7,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 900},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 1350},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 1800},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 9000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 18000},
                    }
                },
            }
        },
        {
            8,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 1000},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 1500},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 2000},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 10000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 20000},
                    }
                },
            }
        },
        {
            9,
            new Dictionary<int, Hashtable>
            {
                { 
                    0,
                    new Hashtable
                    {
                        {"money", 1100},
                        {"probability", 50},
                    }
                },
                { 
                    1,
                    new Hashtable
                    {
                        {"money", 1650},
                        {"probability", 25},
                    }
                },
                { 
                    2,
                    new Hashtable
                    {
                        {"money", 2200},
                        {"probability", 25},
                    }
                },
                { 
                    30,
                    new Hashtable
                    {
                        {"money", 11000},
                    }
                },
                { 
                    31,
                    new Hashtable
                    {
                        {"money", 22000},
                    }
                },
            }
        },
    };

    /// <summary>
    /// Ten story titles keyed by chapter, 0 to 9. socialStoryTitleList reads from this dictionary
    /// in its own initializer. That works only because static field initializers run in the order
    /// written and this field comes first. If it were moved below, storyTitle would still be null
    /// at that point, the lookup would throw NullReferenceException, and the whole type would fail
    /// with TypeInitializationException.
    /// </summary>
    public static Dictionary<int, string> storyTitle = new Dictionary<int, string>(10)
    {
        {0, "はじまり"},
        {1, "けんか"},
        {2, "別れ"},
        {3, "落ち込み"},
        {4, "出会い"},
        {5, "秘密"},
        {6, "真実"},
        {7, "究明"},
        {8, "告白"},
        {9, "３人"}
    };

    /// <summary>
    /// A static field rather than a const, so code reads its current value at runtime, and a later
    /// assignment is seen by every reader, unlike the constants above.
    /// </summary>
    public static string localNotificationTitle = "ツナガル←ココロ";
    /// <summary>
    /// Four notification messages, at indexes 0 to 3; any other index throws
    /// IndexOutOfRangeException. In order, they say that the hearts are full; that hearts, mail and
    /// calls are full; that the meteor belt conveyor has stopped and the player should hurry back;
    /// and that hearts have built up and a jewel box or diary may be waiting.
    /// </summary>
    public static string[] localNotificationMessageList = {
        "ハートがいっぱいだよ♪",
        "ハート・メール・電話がいっぱい！",
        "流星ベルトコンベアが停止中！急いで戻って！",
        "ハートが溜まったけど、宝石箱や日記帳があるかも？"
    };

    /// <summary>
    /// Item share text for Twitter. The first line carries the ITEM_NAME token, which matches
    /// socialItemName, between 【】. After it come the title line, a quoted tagline, a link line, a
    /// hashtag line and two trailing newlines. The token is the only part that socialItemName lets
    /// code find and swap.
    /// </summary>
    public static string socialItemTwitterText =
        "【ITEM_NAME】をゲット！\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app\n #ツナコロ \n\n";
    /// <summary>
    /// LINE version of the item share text. It has the same lines up to and including the link, but
    /// no hashtag line and no extra blank lines. The lines the two variants share are separate
    /// literals, so they have to be kept the same by hand.
    /// </summary>
    public static string socialItemLineText =
        "【ITEM_NAME】をゲット！\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app\n";
    /// <summary>
    /// Share text for Twitter when a collection entry is registered. The first line carries the
    /// MONSTER_NAME token between 【】, matching socialMonsterName, and the remaining lines and
    /// trailing newlines follow the same layout as the item text.
    /// </summary>
    public static string socialMonsterTwitterText =
        "【MONSTER_NAME】をコレクションに登録\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app\n #ツナコロ \n\n";
    /// <summary>
    /// LINE version of the registration text: the same lines up to and including the link, with no
    /// hashtag line and no extra blank lines after it.
    /// </summary>
    public static string socialMonsterLineText =
        "【MONSTER_NAME】をコレクションに登録\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app\n";
    /// <summary>
    /// Chapter-clear share text for Twitter, with the TITLE_NAME token between 『』 to match
    /// socialStoryTitle. Unlike the item and monster variants, it ends with the hashtag followed by
    /// one space and no newline.
    /// </summary>
    public static string socialStoryTwitterText =
        "『TITLE_NAME』をクリア！\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app\n #ツナコロ ";
    /// <summary>
    /// LINE version of the chapter-clear text. It ends right after the link, with no newline and no
    /// hashtag.
    /// </summary>
    public static string socialStoryLineText =
        "『TITLE_NAME』をクリア！\nツナガル←ココロ\n「ごめんていえなくてごめんね。」\nhttp://share.example/app";

    /// <summary>
    /// Chapter titles with a chapter number in front, in the form 第N章 followed by a full-width
    /// space, where N is the key plus one written in full-width digits. Key 0 becomes 第１章, a
    /// full-width space and storyTitle[0]; key 9 uses １０. Each string is built once, at type
    /// initialization, so a later change to storyTitle does not reach these entries.
    /// </summary>
    public static Dictionary<int, string> socialStoryTitleList = new Dictionary<int, string>(10)
    {
        {0, "第１章　" + storyTitle[0]},
        {1, "第２章　" + storyTitle[1]},
        {2, "第３章　" + storyTitle[2]},
        {3, "第４章　" + storyTitle[3]},
        {4, "第５章　" + storyTitle[4]},
        {5, "第６章　" + storyTitle[5]},
        {6, "第７章　" + storyTitle[6]},
        {7, "第８章　" + storyTitle[7]},
        {8, "第９章　" + storyTitle[8]},
        {9, "第１０章　" + storyTitle[9]}
    };
    
    /// <summary>
    /// Twenty collectible records. Each record's "id" equals its index in the array (0 to 19), so
    /// collectionGoodsList[id] finds the right record only while that order holds. Every record has
    /// id, name, season, description, hint, score and limit, with score a boxed int from 1 to 5.
    /// Records 0 to 9 have limit "round", and their hints name chapters 1 to 10, matching
    /// clearItemId in chapterDataList. Records 10 to 16 have limit "none" plus a "probability" key
    /// (20, 15, 10, 2, 15, 10, 2). Records 17 to 19 have no probability key.
    /// </summary>
    public static Hashtable[] collectionGoodsList = {
        new Hashtable {
            {"id", 0},
            {
                "name", "映画の半券"
            },
            {
                "season", "中学２年生　春"
            },
            {
                "description",
                    "ハヤトと初めて行った映画の半券。\nコメディ映画で安心してみていたら\n途中、ラブシーンがあって\n気まずい思いしたよね。\nそういえばこの作品、\nテレビでよく再放送されてるなー。\nレビューサイトでの評価は\n星3.5だって。"
            },
            {
                "hint", "第１章をクリアすると出現"
            },
            {
                "score", 2
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 1},
            {
                "name", "水族館のキーホルダー"
            },
            {
                "season", "中学３年生　夏"
            },
            {
                "description", "水族館に行った時\nハヤトがこっそり買ってくれた\nキーホルダー。\nピンクのイルカがかわいくて\n不思議と和むんだ。\n今は机の一番上の引き出しに\nしまってあるよーな。"
            },
            {
                "hint", "第２章をクリアすると出現"
            },
            {
                "score", 2
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 2},
            {
                "name", "おもちゃの指輪"
            },
            {
                "season", "高校２年生　春"
            },
            {
                "description", "ハヤトが事故にあった日、\nもらうはずだった指輪。\n小学生の時、通っていた雑貨屋で\n売っていたもの。\n誕生石風の飾りがついていて\n種類は全部で12色。\n７月生まれの誕生石のルビーの色が\n当時バカ売れだったなー。"
            },
            {
                "hint", "第３章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 3},
            {
                "name", "ハヤトのノート"
            },
            {
                "season", "高校２年生　春"
            },
            {
                "description", "ハヤトのノート。\n事故があった日から\nずっと部屋にある。\n左端にはパラパラ漫画が\n描いてある。\nあれ、ハヤト、絵うまくない！？"
            },
            {
                "hint", "第４章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 4},
            {
                "name", "うさぎのぬいぐるみ"
            },
            {
                "season", "高校１年生　冬"
            },
            {
                "description", "クレーンゲームでハヤトが\n取ってくれた全長４０ｃｍくらい\nのぬいぐるみ。中々取れなくてハヤトは苦戦していたね。\n「うさきち丸」って子供向けの\nアニメのキャラクターで\n最近は女子高生の間で\nじわじわ来てるらしいよ。"
            },
            {
                "hint", "第５章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 5},
            {
                "name", "よく聴いていたCD"
            },
            {
                "season", "高校1年生　秋"
            },
            {
                "description", "ハヤトと部屋でよく聴いていたCD。\n一時期はやってて\nいろんなところで流れてた。\nハヤトはこのバンドのボーカルの\n人のまねが得意でカラオケで\nよく歌っていたよね。\n解散ライブに二人で行って\n大泣きしたね。"
            },
            {
                "hint", "第６章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 6},
            {
                "name", "私のタオル"
            },
            {
                "season", "高校２年生　夏"
            },
            {
                "description", "プールの時に須藤君に貸した\nタオル。\n「うさきち丸」ってキャラが\nお気に入り。\n須藤君に貸したら\nふかふかになって返ってきた。"
            },
            {
                "hint", "第７章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 7},
            {
                "name", "須藤君の傘"
            },
            {
                "season", "高校２年生　秋"
            },
            {
                "description", "大雨の日、\n須藤君と相合傘をした時の\n思い出の傘。\n須藤君のお父さんの傘で\n大きくて濡れにくい。\n須藤君、家が遠いのに家まで\n送ってくれたね。"
            },
            {
                "hint", "第８章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 8},
            {
                "name", "おすすめの本"
            },
            {
                "season", "高校２年生　秋"
            },
            {
                "description", "須藤君おすすめの本。\n初めて行った須藤君のお気に入りの\n公園でこの本を貸してくれた。\nまだ全部読んでないけど\n宇宙人が出てくるSF小説で、\n最後は泣ける内容らしい。\n面白そうだね。"
            },
            {
                "hint", "第９章をクリアすると出現"
            },
            {
                "score", 3
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 9},
            {
                "name", "隼人の上着"
            },
            {
                "season", "高校２年生　冬"
            },
            {
                "description", "隼人が、肩にかけてくれた\nジャケット。\n薄手で軽くて温かい。\n私服でよく着ていたね。"
            },
            {
                "hint", "第１０章をクリアすると出現"
            },
            {
                "score", 4
            },
            {
                "limit", "round"
            }
        },
        new Hashtable {
            {"id", 10},
            {
                "name", "大吉おみくじ"
            },
            {
                "season", "中学１年生　１月"
            },
            {
                "description", "お正月にハヤトと初詣に\n行った時に引いたおみくじ。\n二人とも大吉が出たから、\n記念に財布に入れていたもの。\nここの神社で大吉が出るのは\n珍しいことなんだって！"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 1
            },
            {
                "limit", "none"
            },
            {
                "probability", 20
            }
        },
        new Hashtable {
            {"id", 11},
            {
                "name", "おさがりのギター"
            },
            {
                "season", "中学３年生　夏"
            },
            {
                "description",
                    "ハヤトがくれたおさがりのギター。\n元々、ハヤトが使っていたけど、\n新しいやつを買ったらしくて、\nくれたもの。\nハヤトが弾き方を教えて\nくれたけど、\nあれからずっと使ってなくて、、、\nハヤトごめんね。"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 3
            },
            {
                "limit", "none"
            },
            {
                "probability", 15
            }
        },
        new Hashtable {
            {"id", 12},
            {
                "name", "ネズミの被り物"
            },
            {
                "season", "高校１年生　秋"
            },
            {
                "description", "大人気テーマパークでおそろいで\n被ったネズミの被り物。\n楽し気な雰囲気に流されてついつい\n被りたくなっちゃうんだよね～！\n家に帰った後は買ったことを少し\n後悔することもたまにはある。\nでも、いい思い出。"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 4
            },
            {
                "limit", "none"
            },
            {
                "probability", 10
            }
        },
        new Hashtable {
            {"id", 13},
            {
                "name", "思い出のアルバム"
            },
            {
                "season", "幼少期から高校２年生"
            },
            {
                "description", "ハヤトとの思い出が詰まった\nアルバム写真。\n子供から大人になるまでの記録が\nたくさん詰まっている。\nハヤトは子供のころから\nあまり変わってないね。\n中学生時代の写真が極端に少ない\nのは思春期だったからかな？"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 5
            },
            {
                "limit", "none"
            },
            {
                "probability", 2
            }
        },
        new Hashtable {
            {"id", 14},
            {
                "name", "海で拾った貝殻"
            },
            {
                "season", "高校２年生　夏"
            },
            {
                "description", "須藤君と海に行った時に\n拾った貝殻。\nあの時は貝殻拾いにはまってたね。\nたくさん拾ってきたので\n写真たてにしたり、\nトイレの水が流れるところに\n置いたりしてるよ。"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 3
            },
            {
                "limit", "none"
            },
            {
                "probability", 15
            }
        },
        new Hashtable {
            {"id", 15},
            {
                "name", "旅行のお土産"
            },
            {
                "season", "高校２年生　秋"
            },
            {
                "description",
                    "須藤君からもらった\nふくろうの置物。\nもらったとき、え！？って\n思ったけど私に似てるからとか、\n福が来るようにとか。言われたら、\nだんだん気に入ってきた。\n家の玄関に飾ってあるよ。"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 4
            },
            {
                "limit", "none"
            },
            {
                "probability", 10
            }
        },
        new Hashtable {
            {"id", 16},
            {
                "name", "紙ナプキンの落書き"
            },
            {
                "season", "高校２年生　秋"
            },
            {
                "description",
                    "須藤君がカフェの紙ナプキンに\n描いた落書き。\n行くたびに必ず描いていたよね。\n下手くそすぎて何描いてあるか\n分からないよ。"
            },
            {
                "hint", "確率で出現"
            },
            {
                "score", 5
            },
            {
                "limit", "none"
            },
            {
                "probability", 2
            }
        },
        new Hashtable {
            {"id", 17},
            {
                "name", "こだわりのカメラ"
            },
            {
                "season", "高校２年生　秋"
            },
            {
                "description",
                    "二人の思い出をたくさん\n残している須藤君の一眼レフ。\nスマホでも取れるのにわざわざ\n本格的なカメラを使うあたり\n須藤くんらしい。\n休みの日に二人で出かける時に\n必ず持ってきていたね。"
            },
            {
                "hint", "スターのレベルを6にする"
            },
            {
                "score", 5
            },
            {
                "limit", "none"
            }
        },
        new Hashtable {
            {"id", 18},
            {
                "name", "お菓子"
            },
            {
                "season", "高校３年生　冬"
            },
            {
                "description",
                    "風邪を引いて\nのどが痛かったときに\n須藤君がくれた飴。\nもったいなくて\n食べられなかった。"
            },
            {
                "hint", "150コンボを達成する"
            },
            {
                "score", 4
            },
            {
                "limit", "none"
            }
        },
        new Hashtable {
            {"id", 19},
            {
                "name", "隼人の手紙"
            },
            {
                "season", "高校３年生　冬"
            },
            {
                "description", "隼人がくれた手紙。\n今までの思いやこれからの事が\n書いてあった。\nよく見るとシャープペンで\n下書きした後があって、\n丁寧に書いてくれたんだなと\n思うと嬉しくて泣けてきた。"
            },
            {
                "hint", "？？？"
            },
            {
                "score", 5
            },
            {
                "limit", "none"
            }
        }
    };

    /// <summary>
    /// Story pages for chapters 0 to 9. Each chapter holds an array of Hashtables. In each, "id"
    /// equals the index, "meter" is a mark, and "text" is a List&lt;string&gt; in which each string
    /// is one page, with \n for line breaks. Within a chapter the meters rise and stay below that
    /// chapter's goalMeter. Chapter 2, for example, has 7, 14, 21 and 28 against a goal of 35.
    /// Chapters 0 and 1 box meter as float (2.5f, 3.75f), while chapters 2 to 9 box it as int, so
    /// (float)entry["meter"] throws for those; Convert.ToSingle reads both.
    /// </summary>
    public static Dictionary<int, Hashtable[]> collectionBooksList = new Dictionary<int, Hashtable[]>()
    {
        {
            0, 
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 2.5f},
                    {"text", new List<string>
                        {
                            "「ちょっと来て」\nハヤトと同じクラスの女子に\n体育館の裏に呼び出された。\n「何の用？」",
                            "「あんたハヤトと\nいちゃつきすぎ。\n幼馴染だか何だか知らないけど\n目障りなんだけど。」",
                            "私はうつむきながら小さい声で\n「関係ないでしょ」と\nつぶやいた。",
                            "「は！？開き直るわけ？」",
                            "「おいっ何してんだよ！？\n体育館の中まで聞こえたぜ」",
                            "バスケをしてたハヤトが\n声を聞きつけてやってきた。",
                            "「別に何でもないよ～ふざけてただけ。」",
                            "そう言って女子たちは去っていった。",
                            "たまに、ハヤトのことが\n好きな女子に呼び出されて、\n嫌がらせされることも\nあったけど、\nハヤトはすぐに気が付いて\n止めに入ってくれる。",
                            "それが逆効果なんだけどなー。\nってたまに思うけど\n本当はすごくうれしかった。",
                            "「なんか言われたら俺にすぐ言えよっ？」",
                            "「大丈夫だよ。もう子供じゃないんだからっ」",
                            "わたしはハヤトの前で素直になれない。",
                            "もっとかわいくなれたら\nいいのに。",
                        }
                    }
                },
            }
        },
        
        {
            1,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 3.75f},
                    {"text", new List<string>
                        {
                            "けんかの原因は、\nハヤトがいきなりキスして来たからだ。",
                            "学校が終わって、\nハヤトが一緒に宿題しようっていうから私の家でやることにした。",
                            "ハヤトはスポーツ万能だったけど\n勉強は苦手だった。",
                            "そこだけは唯一ハヤトより\nまさっていた。",
                            "だからテスト前や宿題が出たときは決まって私の家で勉強をするのが日課になっていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 7.5f},
                    {"text", new List<string>
                        {
                            "いつものように、ハヤトは\nあまりやる気がなく\nマンガを読み始めている。",
                            "「ちょっとーまじめにやんなさいよ～」",
                            "ベッドに寄りかかっているハヤトに向かって言った。",
                            "「うーん」\nハヤトは半分聞いてないような返事をした。",
                            "わたしはハヤトの前にきて\n「ねぇねぇ、聞いてんの？」\nと言ってハヤト顔を覗き込んだ。",
                            "ハヤトはびっくりした表情で\n顔を真っ赤にした。",
                            "「おっお前、近い近い！」\nハヤトはもじもじしながら言った。",
                            "わたしはお構いなしに\n「いいから、早く勉強するよ～！」",
                            "「ちょっと待って、今いいところだから！」",
                            "「待てないっ！」",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 11.25f},
                    {"text", new List<string>
                        {
                            "私がマンガ本を取り上げようとしたその瞬間\nハヤトに手を引っ張られて\nふいにキスをされた。",
                            "私はいきなりすぎて\nびっくりしすぎて\nうれしいより先に怒りが込み上げてきた。",
                            "「いきなりなにすんの！？」\n「えっと…つい」\nハヤトは口ごもって\n無言になった。",
                            "「ちゃんと告白してからに\nしてよ！」と私は言った。",
                            "ハヤトは「わかった。」\nとだけ言って部屋を出て行った。",
                        }
                    }
                },
            }
        },
        {
            2,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 7},
                    {"text", new List<string>
                        {
                            "病院に向かって走りながら\nいろいろ考えていた。",
                            "何かの間違いだよね？",
                            "何がどうなってるの？",
                            "なんでこうなったの？",
                            "頭が混乱している。",
                            "気持ちの整理がつかないまま\nハヤトの病室に入った。",
                            "ハヤトがいた。\n寝ているように見えた。",
                            "わたしは状況がわからなくなって\n必死にハヤトに話しかけていた。",
                            "「起きてよ…ねぇ」\n「まだ仲直りしてないじゃん！！」",
                            "わたしは、ハヤトにしがみついて\n泣き叫んでいた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 14},
                    {"text", new List<string>
                        {
                            "冷たい…。",
                            "ハヤトの体がうそみたいに冷たかった。",
                            "さっきまでのあんなに\n元気だったのに。",
                            "気付かないふりをしようと\n必死だったのに\nその瞬間、\n嫌でも現実がみえてきた。",
                            "これからも永遠に続くと勝手に思っていた。\n二人の未来が消えていく。",
                            "後回しにしていた\nハヤトへの気持ち。\nもう伝えられないんだ。",
                            "わたしは立っていられなくなって\nその場にしゃがみこんだ。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 21},
                    {"text", new List<string>
                        {
                            "「これ、ぎゅっと握りしめていたんですよ。」\n後ろから、女の人の声がした。",
                            "看護師さんが\nボロボロの小さな箱を持って\n私に話しかけてきた。",
                            "ハヤトはトラックにひかれそうに\nなっていた男の子を\nかばって事故にあったそうだ。",
                            "病院に運ばれてきてからも\nずっと握りしめたまま\nはなさなかった小さな箱。",
                            "「これ、きっとあなたにだと思う。」\n看護師さんは、そう言って\nわたしにその箱を渡した。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 28},
                    {"text", new List<string>
                        {
                            "リボンがかかった小さい箱を\nおそるおそる開けると\nそこにはピンクの石の付いた\n小さな指輪とメッセージカード\nがあった。",
                            "「お前のことすきだよ、\nおもちゃでごめんな！」",
                            "いかにもハヤトらしい告白だった。",
                            "でもわたし、この指輪欲しかったんだよ。\n小学生のころ、ハヤトと一緒にいった雑貨屋で見つけた指輪。\nキラキラしてて、かわいくて、\nずっとみてた。\n毎日、放課後になると\nハヤトを連れてその雑貨屋に\n通ってた。",
                        }
                    }
                }
            }
        },
        {
            3,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 18},
                    {"text", new List<string>
                        {
                            "「こんな姿みたらハヤトだって悲しいよー」\n「早く元気出して！」\n友達のゆうなは\n励ましてくれるけど\nわたしには意味がなかった。",
                            "「ちゃんと告白してからにしてよ！」\nなんて言わなきゃよかった。",
                            "わたしから告白していれば。\nケンカすることもなかったし\nハヤトが事故にあうことも\nなかった。",
                            "わたしは過去の後悔といっしょに\nハヤトの面影を探すように\nなっていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 36},
                    {"text", new List<string>
                        {
                            "ハヤトと行った映画のチケット\n二人で撮った写真\n水族館のダサいキーホルダー\nハヤトがゲームセンターでとってくれたぬいぐるみ。",
                            "ハヤトの思い出にしがみつくしかなかった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 54},
                    {"text", new List<string>
                        {
                            "放課後あてもなくフラフラ\n町を歩いていると\nふと耳に入ってきた\n聞き覚えのある曲",
                            "ハヤトとよく聞いた\nバンドの曲だ。",
                            "わたしが落ち込んでいるとき\nハヤトがイヤホンの片方を私の耳に入れてきて\n「元気出せよ。俺この曲聞くと元気でるんだ」って言って\n一緒に聞いた曲だ。",
                            "どうしたんだぃbaby\nきみらしくないwhy\n一人ぼっちで泣いてないでcry\nぼくのところへおいでよ\nSTAND UP！\n世界中がキミの敵に\nなったとしても\nどんな時もきみのそばにいるよ♪",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 72},
                    {"text", new List<string>
                        {
                            "「お前は笑ってたほうが似合う。」\nってハヤトは言って私の頭を\nくしゃくしゃにした。",
                            "あの時は大好きな曲だったのに\n今は耳を塞ぎたくなった。",
                            "隣を仲のよさそうな男女が\n通り過ぎる。\nわたしとハヤトみたいだった。",
                            "元気になんてなれないよ。",
                            "ずっと隣にいてほしかった。",
                            "あの日から、\nわたしの中で時が止まってしまったみたいで\n前に進めずにいた。",
                        }
                    }
                },
            }
        },
        {
            4,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 30},
                    {"text", new List<string>
                        {
                            "夏になると浴衣を着て\n夏祭りに来た。\n浴衣姿の私をみて\n「来年も着て来いよ。」って\nハヤトは照れくさそうに言った。",
                            "屋台でラムネとたこ焼きを買って食べたり、\n金魚すくいしたり、楽しかったな。\n金魚すくい屋のおじさんに\n「お兄ちゃん、彼女にいいところ見せなきゃな」\nって言われてちょっと\n恥ずかしかった。",
                            "思いっきりはしゃいでたら\n下駄の鼻緒が切れてしまった。\n「あっ、どうしよう。」\n「乗れよ。」\n「でも…いいよ。裸足で帰ればいいし」\n「いいから乗りなって。足の裏ケガさせたくないし」\n「うん…じゃあ、乗る」",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 60},
                    {"text", new List<string>
                        {
                            "私をハヤトはおんぶして家まで\n送ってくれた。",
                            "恥ずかしくて寝たふりをして\nたけど、ハヤトの背中が温かかったから\nそのままうとうとしちゃって\nハヤトに「寝てんじゃねえよ！」\n怒られたっけ。",
                            "また二人で来ると思っていたのに\n今は一人だ。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 90},
                    {"text", new List<string>
                        {
                            "あのときもちゃんとありがとう言えてなかったな。",
                            "いつもハヤトに頼りっぱなしで、\n甘えてばかりいて、\n自分の事ばっかりだったな。",
                            "占いとか、神頼みとか\n信じたりするタイプじゃ\nなかったけど、\n毎日願ってた。",
                            "ハヤトに会いたい。\nハヤトにごめんね。\nって言いたいって。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 120},
                    {"text", new List<string>
                        {
                            "叶うはずないってわかってる。\nだけど、\n願わずにはいられなかった。",
                            "いつものように\n石段に座って\n思い出に浸っていたら、",
                            "遠くのほうから\n男の人がやってきた。",
                        }
                    }
                },
            }
        },
        {
            5,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 50},
                    {"text", new List<string>
                        {
                            "えっ！？\n聞き間違えかな？",
                            "漢字は違うけど\nハヤトと同じ名前だ。",
                            "休み時間は彼の周りに\n女子が群がった。",
                            "「須藤くんなんで転校してきたのー？」\n「前の学校どうだった？」\n「身長何センチあるの～？」",
                            "質問攻めにあっていたけど\n彼は曖昧な返事を返していた。\nあまり自分のことを話さないタイプでミステリアスな所が\nかえって女子にうけていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 100},
                    {"text", new List<string>
                        {
                            "タイプは違うけど\nハヤトも、女子に人気あったよな～。\nまたハヤトと重ねてしまった。",
                            "友達のゆうなが話しかけてきた。",
                            "「転校生の須藤君てかっこいいよねー」",
                            "「そうだねー、あっ次プールだ！」\nわたしは話をそらそうとした。",
                            "「須藤君、体が弱いらしくて\n体育は見学らしいよ、残念。。」",
                            "そうなんだ。\nわたしも今日体調悪いし、\n見学したい。\nそう思いながらも授業に出た。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 150},
                    {"text", new List<string>
                        {
                            "泳いでる最中、視線を感じた。\n息継ぎの時、一瞬、見学している須藤君と目が合った気がした。",
                            "気持ちがざわついて泳ぎを\n中断してしまった。",
                            "今日はいつもより疲れる。\nフラフラしながらプールサイドを歩いていたら\nよろめいて足を滑らせてしまった。",
                            "体がふわっとして、\nもうダメって思った。",
                            "あっこの感じ。\n覚えがある。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 200},
                    {"text", new List<string>
                        {
                            "倒れかかったあたしを\n須藤君が支えてくれた。",
                            "「平気？」",
                            "「うん、ごめん、\n濡れちゃったね。\nフラッとしちゃって。」",
                            "「ああ大丈夫、大丈夫。」",
                            "濡れた体を支えたせいで\n須藤君まで濡れてしまった。",
                            "須藤君のシャツが\nうっすらと透けて\n胸に大きな傷跡がみえた。",
                        }
                    }
                },
            }
        },
        {
            6,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 80},
                    {"text", new List<string>
                        {
                            "次の日、\n須藤君が話しかけてきた。",
                            "「体調大丈夫？\nこれ、タオルありがとう。\nちゃんと洗濯したから。」",
                            "「あっうん。\n助けてくれてありがとうね！」",
                            "タオル、そのままでも\nよかったのに\n変なところ几帳面だな。",
                            "やっぱり、ハヤトに似てる。\n" +
                            "「このタオル、うさきち丸のだよね？」\n" +
                            "「えっ、須藤くんも、うさきち丸好きなの？」\n" +
                            "「ああ、たまにアニメ見るくらいだけど 」\n" +
                            "うさきち丸は子供向けのアニメのキャラクターで\n須藤君も好きなんて意外だった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 160},
                    {"text", new List<string>
                        {
                            "それをきっかけに\n私たちは少しづつ\n話すようになっていった。",
                            "須藤君はいつも授業中寝ている。",
                            "成績はトップクラスだから\n問題ないんだろうけど\nちょっと鼻についたから\n聞いてみた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 240},
                    {"text", new List<string>
                        {
                            "「須藤君ていつも寝てるよね。」",
                            "「あ～、最近夜、\n変な夢みてうなされるから\n昼寝るしかないんだ。」",
                            "「どんな夢？」",
                            "「ん～、知らない男が出てきて\n『あかりを助けろ！、とか\n俺のことは忘れろ！\nって伝えてくれ』\nとか言うんだ。\n身に覚えもないし誰のことかもわからない。」",
                            "わたしの名前と一緒だ。\n偶然だよね。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 320},
                    {"text", new List<string>
                        {
                            "「ねぇ、それっていつから？」",
                            "「最近だよ。」\n須藤君は少しうつむいて\n何か言うのをためらっている\nようだった。",
                            "「あまり人に話したくはなかったんだけど…\n俺の胸の傷、見ただろ？」\n「う、うん」\n「おれ、心臓の持病があって、移植手術しないと２０歳まで生きれなかったんだ。\n亡くなった人の心臓の提供を受けて自分の心臓のかわりに植え込む必要がある手術なんだけど。\nなかなかドナーが見つからなくて、\nあきらめかけていたときに、病院から連絡がきたんだ。」",
                        }
                    }
                },
            }
        },
        {
            7,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 100},
                    {"text", new List<string>
                        {
                            "須藤君の傘はすごく大きくて、\nこんなひどい雨なのに、全くといっていいほど濡れなかった。\n「これ、父さんの傘なんだけど\n無駄にでかいよな。」\n「あっうん、でもおかげで濡れなくて助かるね。」",
                            "わたしの家の前まで来ると、\n須藤君は「昨日はごめん。」\n「重い話して。でも誰かに知ってもらって少し気が楽になった。\nありがとう」",
                            "須藤君はそう言って去っていった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 200},
                    {"text", new List<string>
                        {
                            "わたしは須藤君を\n悪夢から解放させてあげたい。\n原因を知りたい。と\n思うようになっていた。",
                            "次の日、須藤君に神社に\n来てほしいと呼び出した。\n「ごめんね、学校休みなのに急に\n呼びだして。」",
                            "「平気だけど、どうかした？」\n「あのね、わたしも須藤くんに\n話したいことがあるんだ。\n須藤君の夢に出てきた名前、\n私と一緒なの。\nもしかしたら関係が\nあるかもって思って」",
                        }
                    }
                },
                new Hashtable()
                {
                    {"id", 2},
                    {"meter", 300},
                    {"text", new List<string>()
                        {
                            "わたしの幼馴染で\n好きな人が亡くなったこと。",
                            "ハヤトと須藤君が似ていること。",
                            "転校してくる前に\n神社で会ったこと。",
                            "須藤君にすべて伝えた。",
                        }
                    }
                },
                new Hashtable()
                {
                    {"id", 3},
                    {"meter", 400},
                    {"text", new List<string>()
                        {
                            "「変な話だけど俺もこの神社には\n来た事なかったんだけどなぜか\nここに来たくなったんだ。」",
                            "須藤君も、わたしに会ったとき\nなぜか胸が苦しくなった。",
                            "無意識に体が動いて\n私を守らなきゃ\nと、感じた事。",
                            "を話してくれた。",
                            "不思議なつながりを\nお互い感じていたんだ。",
                            "「夢を見始めたのって\n手術の後だったよね？」",
                            "「そうだけど。」",
                            "ハヤトが事故に\nあった時期と重なる。",
                        }
                    }
                },
                new Hashtable()
                {
                    {"id", 4},
                    {"meter", 500},
                    {"text", new List<string>()
                        {
                            "わたしは、須藤君に\nハヤトの写真を見せた。",
                            "いつもふざけてばかりのハヤトが\n珍しく真剣な顔してたから\n面白くなって撮った写真だ。",
                            "わたしの大好きな写真だ。",
                            "須藤君の顔が一瞬こわばって\n「この顔…、夢に出てくるやつに似てる…。」",
                            "まさかとは思ったけど、\nこんなことあるはずない。\nと思ったけど…。",
                        }
                    }
                }
            }
        },
        {
            8,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 111},
                    {"text", new List<string>
                        {
                            "いつものように眠りにつくと\n夢にハヤトが出てきた。",
                            "「お前に幸せになってほしいんだ…\n俺がしてやりたかったけどもう\n俺にはできない。\nいつまでそんな顔してるんだよ。\nお前は笑った顔のほうが\n似合うっていつも\n言ってるじゃん。」",
                            "夢にハヤトが出てきたのは\n初めてだった。",
                            "起きたら涙が流れていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 222},
                    {"text", new List<string>
                        {
                            "次の日、２週間ぶりに\n須藤君が話しかけてきた。",
                            "「今度の休み、予定ある？」\nいきなりでびっくりした。",
                            "「あっうん、特にないけど…」",
                            "「じゃあ、空けといて。」",
                            "なんだろう？",
                            "休みの日に\n誰かと出かけるなんて\nハヤトがいなくなってから\n一度もなかった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 333},
                    {"text", new List<string>
                        {
                             "約束の日、待ち合わせに現れた\n須藤君は、制服の時よりも\n大人っぽくてなぜか緊張した。",
                             "「どこ行くの？ 」",
                             "「行きたいところがあるんだ。」",
                             "そう言って連れていかれた場所は\n大きな公園で、\n花が一面に咲いていた。",
                             "「ここに来ると落ち着くんだ。 本読んだり\nぼーっとしたり。」",
                             "須藤君は私にお気に入りの場所を教えてくれた。\n家からそんなに離れてないのに\n行ったことがなかった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 444},
                    {"text", new List<string>
                        {
                             "それからしばらく\nたあいもない話をして過ごして、\n気が付いたら夕方になっていた。",
                             "時間を忘れるほど話していた。\nその時、須藤くんにハヤトの\n面影を重ねることは\n一度もなかった。",
                             "帰り際、須藤君は、\nふぅーっと一息ついてから\n「今日は付き合ってくれてありがとう。\nまた、学校で。」",
                             "あっさりした挨拶だった。\n何かを期待している自分がいた。",
                             "わたしはその夜、\n胸がどきどきして眠れなかった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 4},
                    {"meter", 555},
                    {"text", new List<string>
                        {
                            "それからわたしたちは、\n週末を一緒に過ごすのが\nあたりまえになっていった。",
                            "須藤くんは放課後は\nバイトしているから\n基本的に休日に会っていた。",
                            "公園で本を読んだり",
                            "カフェでまったりしたり",
                            "たまに遠くに出かけたりもした。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 5},
                    {"meter", 666},
                    {"text", new List<string>
                        {
                             "わたしの中で須藤君の存在が\n日に日に大きくなっていく。",
                             "ハヤトに似ているから\nとかではなく",
                             "須藤君を知っていくうちに",
                             "思いが強くなっていく。",
                             "この思いを伝えたい。",
                             "伝えずにいられない。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 6},
                    {"meter", 777},
                    {"text", new List<string>
                        {
                             "わたしは、放課後、\n須藤君がバイトしている\nレンタルビデオ屋の店の前で\n須藤君がバイトから終わるのを\n待っていた。",
                             "あたりはすっかり暗くなっていた。\n須藤君が店から出てきた。",
                             "「あれ、ずっとここにいたの？」",
                             "「ごめん、びっくりしたよね。」",
                             "「寒かったよな。」",
                             "須藤君はそう言って着ていた上着\nを私の肩にかけてくれた。",
                             "すごく温かかった。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 7},
                    {"meter", 888},
                    {"text", new List<string>
                        {
                             "わたしは、\n須藤君への思いを伝えた。",
                             "「わたし、ハヤトのこと忘れられなくて、つらくて、一生ひとりで生きていくって決めてた。\nもう誰も好きになれないと思ってたし、なったらいけないって思ってた。\nだけどあなたに出会ってしまって\nまた心が動き始めたの。\nこの気持ちは止められないの\nあなたのことが好き！」",
                             "須藤君はそれから\nわたしの目をまっすぐみつめ",
                             "「俺も好きだ！」",
                             "と力強く答えてくれた。",
                        }
                    }
                },
            }
        },
        {
            9,
            new Hashtable[]
            {
                new Hashtable
                {
                    {"id", 0},
                    {"meter", 340},
                    {"text", new List<string>
                        {
                            "「俺、ずっとお前にお礼が言いたかったんだ。\n心臓のこと、彼女の事、\n夢に出てきたお前が言いたかったこと、ちゃんと伝わってるから。\n彼女にお前の話たくさん聞いた。",
                            "お前みたいにすごい男じゃないけど精一杯彼女の事守るから。\n絶対大切にするから、\n安心してほしい。\nお前がつないでくれた命、\n精一杯生きるから。",
                            "須藤君はハヤトに向かって\n思いを伝えていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 1},
                    {"meter", 680},
                    {"text", new List<string>
                        {
                            "わたしは須藤君の熱い気持ちに\nびっくりした。\nいつもクールで自分の気持ちを\n話さないほうなのに。",
                            "わたしも隣にしゃがんで\nハヤトに話しかけた。",
                            "「えっいつからいたの？」\n須藤君は私に気が付いて\n驚いていた。",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 2},
                    {"meter", 1020},
                    {"text", new List<string>
                        {
                            "「あの時、\n素直になれずにごめんね。\nいつも一緒にてくれて\nありがとう。\nずっと見守ってくれていて\nありがとう。\nずっと後悔していた。",
                            "あの事故の日の事。",
                            "でも、ハヤトが元気出せ、って\n言ってくれているきがして\n笑った顔が似合うって\n言ってくれてる気がして\n前向きになれた。",
                            "わたしのことを\n心配してくれていたこと。",
                            "背中を押してくれたこと。",
                            "わたしの幸せを\n心から願ってくれていたこと。",
                            "わたしと須藤君を\nつないでくれたこと。",
                            "ずっと\nずっと",
                            "忘れないから。」",
                        }
                    }
                },
                new Hashtable
                {
                    {"id", 3},
                    {"meter", 1360},
                    {"text", new List<string>
                        {
                            "思いがこみ上げてきて\n涙があふれてきた。",
                            "わたしはハヤトに告白した。\n「わたし、\n好きな人ができたよ。」",
                            "曇っていた空に光が差してきた。",
                        }
                    }
                },
            }
        }
    };
}
