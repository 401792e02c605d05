/*
 * Reads zombie type and behaviour stats from the ZombieTable.csv resource built into the assembly
 * and gives them out by id. Both getters call Load first, which fills both dictionaries on its
 * first run and returns at once after that, so the table is read once. An id with no row gives
 * null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// One "type" row's stats, such as "type,0,Name,100,10,1.5,2" for hp 100, damage 10, start interval
/// 1.5 and interval 2.
/// </summary>
public class ZombieTypeItem
{
    public string name;
    public float baseHp;
    public float baseDmg;
    public float attackStartInterval;
    public float attackInterval;
}

/// <summary>
/// One "behaviour" row's name and the hp and damage it adds.
/// </summary>
public class ZombieBehaviourItem
{
    public string name;
    public float hpAdd;
    public float dmgAdd;
}

/// <summary>
/// Zombie types and behaviours by id, read from the table ZombieTable.csv that ships with the code.
/// </summary>
public static class ZombieTypeManager
{
    private static Dictionary<int, ZombieTypeItem> types;
    private static Dictionary<int, ZombieBehaviourItem> behaviours;

    public static ZombieTypeItem GetZombieType(int id)
    {
        Load();
        ZombieTypeItem item;
        types.TryGetValue(id, out item);
        return item;
    }

    public static ZombieBehaviourItem GetZombieBehaviour(int id)
    {
        Load();
        ZombieBehaviourItem item;
        behaviours.TryGetValue(id, out item);
        return item;
    }

    /// <summary>
    /// A row is: kind, id, name, then baseHp, baseDmg, attackStartInterval, attackInterval for a
    /// type, or hpAdd, dmgAdd for a behaviour.
    /// </summary>
    private static void Load()
    {
        // The types dictionary doubles as the loaded flag, so both dictionaries are built
        // together.
        if (types != null)
        {
            return;
        }

        types = new Dictionary<int, ZombieTypeItem>();
        behaviours = new Dictionary<int, ZombieBehaviourItem>();

        // The resource name must match exactly; GetManifestResourceStream returns null for a name
        // it does not find, and StreamReader throws on null.
        using (StreamReader reader = new StreamReader(typeof(ZombieTypeManager).Assembly.GetManifestResourceStream("ZombieTable.csv")))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // A plain comma split with no quoting, so a name holding a comma would shift the
                // number cells.
                string[] cells = line.Split(',');
                // Rows whose first cell is neither "type" nor "behaviour", a header for instance,
                // are skipped.
                if (cells[0] == "type")
                {
                    ZombieTypeItem item = new ZombieTypeItem();
                    item.name = cells[2];
                    item.baseHp = Number(cells[3]);
                    item.baseDmg = Number(cells[4]);
                    item.attackStartInterval = Number(cells[5]);
                    item.attackInterval = Number(cells[6]);
                    // A later row with the same id replaces the earlier one.
                    types[int.Parse(cells[1])] = item;
                }
                else if (cells[0] == "behaviour")
                {
                    ZombieBehaviourItem item = new ZombieBehaviourItem();
                    item.name = cells[2];
                    item.hpAdd = Number(cells[3]);
                    item.dmgAdd = Number(cells[4]);
                    behaviours[int.Parse(cells[1])] = item;
                }
            }
        }
    }

    private static float Number(string cell)
    {
        // The invariant culture reads "1.5" as 1.5 whatever the machine's locale.
        return float.Parse(cell, CultureInfo.InvariantCulture);
    }
}
