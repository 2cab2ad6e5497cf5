/*
 * Loads game configuration tables into lookup dictionaries on a single ConfigData component that
 * survives scene loads. Instance() finds or creates that component, and creating it runs Awake,
 * which calls loadConfigData. loadConfigData reads the hero, monster, gun and rank lists with
 * ReadXML and hands each list to a builder that turns it into a dictionary. Hero, monster and gun
 * rows are nested by id and then level, and rank rows are keyed by id alone. loadConfigData does
 * not fill itemConfigData, giftConfigData or levelProduceConfigData, so they start empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero row per id and level, which GetRoleDicConfig files under roleConfigData[id][level].
/// </summary>
public class Hero_Data
{
    public int id;
    public int level;
    public int life;
    public int levelLimit;
    public int costCoin;
    public int costDaimond;
    public int Skill0UnLock;
    public int Skill1UnLock;
    public int HpAdd;
}

/// <summary>
/// Filed by GetEnemyDicConf under enemyConfigdata[id][level].
/// </summary>
public class Monster_Data
{
    public int id;
    public string name;
    public int level;
    public int life;
    public int atk;
    public int shieldValue;
    public int levelLimit;
}

public class Item_Data
{
    public int id;
    public string name;
    public string classify;
    public int relatedIconID;
}

/// <summary>
/// Filed by GetEquipDicConfig under gunConfigData[id][level].
/// </summary>
public class Gun_Data
{
    public int id;
    public string name;
    public int level;
    public int damage;
    public int bulletMaxNum;
    public int shrapnelNum;
    public float damageRadius;
    public float expAdd;
    public float atkAdd;
    public float shieldDamage;
    public int levelLimit;
    public int costCoin;
    public int costDiamond;
    public int relatedGunId;
    public int throughNum;
    public float headDamage;
}

/// <summary>
/// Looked up by id in rankConfigData; RankPanel draws random ids from 0 to Count - 1, so ids are
/// expected to run contiguously from 0.
/// </summary>
public class Rank_Data
{
    public int id;
    public string name;
}

/// <summary>
/// Grouped by GetStageProduceDicConf under id and then stars; level is carried but not used as a
/// key.
/// </summary>
public class StageProduce_Data
{
    public int id;
    public int stageMode;
    public int stars;
    public int level;
    public string produces;
    public string produces2;
}

public class GiftData
{
    public int id;
    public string name;
    public string awards;
}

/// <summary>
/// One entry that GetItemList builds from an "id,name,minNum,maxNum,achiveRate" segment.
/// </summary>
public class ItemList
{
    public int id;
    public string name;
    public int minNum;
    public int maxNum;
    public float achiveRate;
}

public class ConfigData : MonoBehaviour
{
    string enemyCofigmsg;
    /// <summary>
    /// Cached by the first Instance() call and returned by every later one.
    /// </summary>
    static ConfigData _instance;

    /// <summary>
    /// Each loadConfigData call replaces the hero, monster, gun and rank dictionaries with new
    /// ones; the others keep the ones created here.
    /// </summary>
    public Dictionary<int, Dictionary<int, Monster_Data>> enemyConfigdata = new Dictionary<int, Dictionary<int, Monster_Data>>();
    public Dictionary<int, Dictionary<int, Hero_Data>> roleConfigData = new Dictionary<int, Dictionary<int, Hero_Data>>();
    public Dictionary<int, Item_Data> itemConfigData = new Dictionary<int, Item_Data>();
    public Dictionary<int, Dictionary<int, Gun_Data>> gunConfigData = new Dictionary<int, Dictionary<int, Gun_Data>>();
    public Dictionary<int, Dictionary<int, StageProduce_Data>> levelProduceConfigData = new Dictionary<int, Dictionary<int, StageProduce_Data>>();
    public Dictionary<int, GiftData> giftConfigData = new Dictionary<int, GiftData>();
    public Dictionary<int, Rank_Data> rankConfigData = new Dictionary<int, Rank_Data>();

    public static ConfigData Instance()
    {
        // The scene is searched only while nothing is cached.
        if (_instance == null)
        {
            _instance = (ConfigData)FindObjectOfType(typeof(ConfigData));
            if (_instance == null)
            {
                GameObject holder = new GameObject();
                // AddComponent runs Awake at once, so the new component has loaded its tables
                // before Instance() returns.
                _instance = holder.AddComponent<ConfigData>();
                holder.name = typeof(ConfigData).ToString();
            }
        }
        return _instance;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        loadConfigData();
    }

    /// <summary>
    /// Each call reads the four files again and swaps in fresh dictionaries, so references taken
    /// earlier still point at the old data.
    /// </summary>
    public void loadConfigData()
    {
        roleConfigData = GetRoleDicConfig(ReadXML<Hero_Data>.ReadElements("ConfigData/Hero_Data"));
        enemyConfigdata = GetEnemyDicConf(ReadXML<Monster_Data>.ReadElements("ConfigData/Monster_Data"));
        gunConfigData = GetEquipDicConfig(ReadXML<Gun_Data>.ReadElements("ConfigData/Gun_Data"));
        rankConfigData = GetRankDicConfig(ReadXML<Rank_Data>.ReadElements("ConfigData/Rank_Data"));
    }

    /// <summary>
    /// Groups rows by id and then level. Example: rows (id 1, level 1), (1, 2) and again (1, 1)
    /// give result[1] with keys 1 and 2, holding the first level-1 row; the later duplicate is
    /// dropped without error.
    /// </summary>
    public Dictionary<int, Dictionary<int, Hero_Data>> GetRoleDicConfig(List<Hero_Data> list)
    {
        Dictionary<int, Dictionary<int, Hero_Data>> result = new Dictionary<int, Dictionary<int, Hero_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            Hero_Data row = list[i];
            // A new id gets an inner dictionary seeded with this row; an existing id gains the row
            // only if its level is new.
            if (!result.ContainsKey(row.id))
            {
                Dictionary<int, Hero_Data> byLevel = new Dictionary<int, Hero_Data>();
                byLevel.Add(row.level, row);
                result.Add(row.id, byLevel);
            }
            else if (!result[row.id].ContainsKey(row.level))
            {
                result[row.id].Add(row.level, row);
            }
        }
        return result;
    }

    /// <summary>
    /// Keyed by id alone; Dictionary.Add throws ArgumentException on a repeated id, so every rank
    /// id must be distinct.
    /// </summary>
    public Dictionary<int, Rank_Data> GetRankDicConfig(List<Rank_Data> list)
    {
        Dictionary<int, Rank_Data> result = new Dictionary<int, Rank_Data>();
        for (int i = 0; i < list.Count; i++)
        {
            result.Add(list[i].id, list[i]);
        }
        return result;
    }

    /// <summary>
    /// Same grouping and duplicate rule as GetRoleDicConfig, for monster rows.
    /// </summary>
    public Dictionary<int, Dictionary<int, Monster_Data>> GetEnemyDicConf(List<Monster_Data> list)
    {
        Dictionary<int, Dictionary<int, Monster_Data>> result = new Dictionary<int, Dictionary<int, Monster_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            Monster_Data row = list[i];
            if (!result.ContainsKey(row.id))
            {
                Dictionary<int, Monster_Data> byLevel = new Dictionary<int, Monster_Data>();
                byLevel.Add(row.level, row);
                result.Add(row.id, byLevel);
            }
            else if (!result[row.id].ContainsKey(row.level))
            {
                result[row.id].Add(row.level, row);
            }
        }
        return result;
    }

    /// <summary>
    /// Same one-level mapping as GetRankDicConfig, so a repeated id throws.
    /// </summary>
    public Dictionary<int, Item_Data> GetItemDicConfig(List<Item_Data> list)
    {
        Dictionary<int, Item_Data> result = new Dictionary<int, Item_Data>();
        for (int i = 0; i < list.Count; i++)
        {
            result.Add(list[i].id, list[i]);
        }
        return result;
    }

    /// <summary>
    /// Same as GetItemDicConfig, for gift rows.
    /// </summary>
    public Dictionary<int, GiftData> GetGiftDicConfig(List<GiftData> list)
    {
        Dictionary<int, GiftData> result = new Dictionary<int, GiftData>();
        for (int i = 0; i < list.Count; i++)
        {
            result.Add(list[i].id, list[i]);
        }
        return result;
    }

    /// <summary>
    /// Same id-then-level grouping as GetRoleDicConfig, for gun rows.
    /// </summary>
    public Dictionary<int, Dictionary<int, Gun_Data>> GetEquipDicConfig(List<Gun_Data> list)
    {
        Dictionary<int, Dictionary<int, Gun_Data>> result = new Dictionary<int, Dictionary<int, Gun_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            Gun_Data row = list[i];
            if (!result.ContainsKey(row.id))
            {
                Dictionary<int, Gun_Data> byLevel = new Dictionary<int, Gun_Data>();
                byLevel.Add(row.level, row);
                result.Add(row.id, byLevel);
            }
            else if (!result[row.id].ContainsKey(row.level))
            {
                result[row.id].Add(row.level, row);
            }
        }
        return result;
    }

    /// <summary>
    /// Unlike the other nested builders, this one uses stars as the inner key. Example: rows (id 2,
    /// stars 1) and (2, 3) give result[2] with keys 1 and 3.
    /// </summary>
    public Dictionary<int, Dictionary<int, StageProduce_Data>> GetStageProduceDicConf(List<StageProduce_Data> list)
    {
        Dictionary<int, Dictionary<int, StageProduce_Data>> result = new Dictionary<int, Dictionary<int, StageProduce_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            StageProduce_Data row = list[i];
            if (!result.ContainsKey(row.id))
            {
                Dictionary<int, StageProduce_Data> byKey = new Dictionary<int, StageProduce_Data>();
                // Rows of an id are keyed by stars; a duplicate id and stars keeps the first row.
                byKey.Add(row.stars, row);
                result.Add(row.id, byKey);
            }
            else if (!result[row.id].ContainsKey(row.stars))
            {
                result[row.id].Add(row.stars, row);
            }
        }
        return result;
    }

    /// <summary>
    /// Parses entries separated by ';', each holding five comma-separated fields: id, name, minNum,
    /// maxNum and achiveRate. Example: "3,Coin,1,5,0.5;4,Gem,2,2,1" gives two items, the first with
    /// id 3, min 1, max 5 and rate 0.5. Every entry needs all five fields; an empty entry, such as
    /// one after a trailing ';', makes int.Parse throw.
    /// </summary>
    public List<ItemList> GetItemList(string s)
    {
        List<ItemList> result = new List<ItemList>();
        string[] entries = s.Split(';');
        for (int i = 0; i < entries.Length; i++)
        {
            string[] fields = entries[i].Split(',');
            ItemList item = new ItemList();
            item.id = int.Parse(fields[0]);
            item.name = fields[1];
            item.minNum = int.Parse(fields[2]);
            item.maxNum = int.Parse(fields[3]);
            // The rate is read with a decimal point, whatever the device's culture.
            item.achiveRate = float.Parse(fields[4], System.Globalization.CultureInfo.InvariantCulture);
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Reads a comma-separated text asset from Resources. The first line is the header, and each
    /// later row is stored under its first field, mapping header[j] to field j for every j from 1.
    /// Example: header "id,hp,atk" and row "7,100,12" give result["7"] = {hp: "100", atk: "12"}. A
    /// repeated first field throws on Add, and a row with fewer fields than the header throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> ReadTxt(string path)
    {
        TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>();
        // Splits on CR and LF, so CRLF and LF files both work (the empty pieces are skipped), and
        // spaces are removed from every field.
        string[] lines = asset.text.Split("\r\n".ToCharArray());
        if (lines.Length > 0)
        {
            string[] header = lines[0].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }
                Dictionary<string, string> row = new Dictionary<string, string>();
                string[] fields = line.Split(',');
                // Starts at 1 because column 0 is the row key, not a value.
                for (int j = 1; j < header.Length; j++)
                {
                    row.Add(header[j], fields[j]);
                }
                result.Add(fields[0], row);
            }
        }
        // The asset is released once parsed; the result holds only strings.
        Resources.UnloadAsset(asset);
        return result;
    }
}
