/*
 * Builds fixed lookup tables for shop items and missions in a singleton that survives scene loads.
 * The first Awake fills a dictionary keyed by inventory names with Item records (price, a category
 * string, a level number) and an array of six Mission records. Later copies destroy themselves and
 * leave the tables alone. GetPrice, getMission and getMaxMission only read these tables, so they
 * work only once that first Awake has run. The item keys are the same 26 strings that GameControl
 * uses for its inventory counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and null before it, so code that reaches _instance earlier gets null.
    /// </summary>
    public static Constants _instance = null;
    /// <summary>
    /// Keyed by shop inventory name. Each key may appear only once, because Dictionary.Add throws
    /// on a duplicate.
    /// </summary>
    private Dictionary<string, Item> items;
    private Mission[] missions;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Passing the component keeps its whole GameObject across scene loads.
            DontDestroyOnLoad(this);
            items = new Dictionary<string, Item>();
            // Arguments are price, category string and level. Each slot's Null entry costs 0, for
            // example Head_Null at vision level 0.
            items.Add("Inventory_Shop_Head_Null", new Item(0, "vision", 0));
            items.Add("Inventory_Shop_Head_T1", new Item(100, "vision", 1));
            items.Add("Inventory_Shop_Head_T2", new Item(400, "vision", 2));
            items.Add("Inventory_Shop_Head_T3", new Item(1600, "vision", 3));
            items.Add("Inventory_Shop_Head_MDK", new Item(4000, "vision", 4));
            items.Add("Inventory_Shop_Head_VR", new Item(12500, "vision", 5));
            items.Add("Inventory_Shop_Head_Cube", new Item(25000, "vision", 6));

            items.Add("Inventory_Shop_Back_Null", new Item(0, "shield", 0));
            items.Add("Inventory_Shop_Back_ShieldGen1", new Item(12000, "shield", 1));//EPM
            items.Add("Inventory_Shop_Back_Drone1", new Item(15000, "drone", 0));
            items.Add("Inventory_Shop_Back_Nano1", new Item(18000, "regeneration", 0));
            items.Add("Inventory_Shop_Back_Tasty1", new Item(22000, "experience", 0));

            items.Add("Inventory_Shop_Weapon_Null", new Item(0, "weapon", 0));
            items.Add("Inventory_Shop_Weapon_PlasmaMK1", new Item(100, "weapon", 1));
            items.Add("Inventory_Shop_Weapon_PlasmaMK2", new Item(500, "weapon", 2));
            items.Add("Inventory_Shop_Weapon_PlasmaMK3", new Item(1400, "weapon", 3));//ADVANCED
            items.Add("Inventory_Shop_Weapon_PlasmaMK4", new Item(7500, "weapon", 4));//DOUBLETAP
            items.Add("Inventory_Shop_Weapon_PlasmaMK5", new Item(18000, "weapon", 5));//TRIPLETHREAD
            items.Add("Inventory_Shop_Weapon_PlasmaMK6", new Item(28000, "weapon", 6));//LASTSHOOT

            items.Add("Inventory_Shop_Feet_Null", new Item(0, "speedJump", 0));
            items.Add("Inventory_Shop_Feet_Standard", new Item(100, "speedJump", 1));
            items.Add("Inventory_Shop_Feet_Slowly", new Item(200, "speedJump", 2));
            items.Add("Inventory_Shop_Feet_Speedy", new Item(400, "speedJump", 3));
            items.Add("Inventory_Shop_Feet_Hermes", new Item(1800, "speedJump", 4));
            items.Add("Inventory_Shop_Feet_IronMan", new Item(9000, "speedJump", 5));
            items.Add("Inventory_Shop_Feet_What", new Item(20000, "speedJump", 6));

            // Six entries, so getMaxMission returns 6 and getMission accepts indexes 0 to 5.
            missions = new Mission[6];
            missions[0] = new Mission("runForX", 500, 100);
            missions[1] = new Mission("killXground", 10, 90);
            missions[2] = new Mission("killXfliying", 6, 80);
            missions[3] = new Mission("flyForX", 300, 90);
            missions[4] = new Mission("distanceX", 500, 100);
            missions[5] = new Mission("getXbonus", 3, 90);
        }
        else if (this != _instance)
        {
            // Only this copy's GameObject is removed. The tables built by the first instance stay
            // in use.
            Destroy(gameObject);
        }
    }

    public int GetPrice(string itemName)
    {
        Item auxItem;
        // Unknown names fall through to 0, the same result as a Null item, so a 0 price does not
        // tell the two apart.
        if (items.TryGetValue(itemName, out auxItem))
            return auxItem.getPrice();
        return 0;
    }

    public Mission getMission(int arrayIndex)
    {
        // Only the array's own bounds check applies, so an index outside 0..5 throws
        // IndexOutOfRangeException.
        return missions[arrayIndex];
    }

    public int getMaxMission()
    {
        return missions.Length;
    }

}

/// <summary>
/// The constructor sets every field and the getters only read them, so an Item never changes after
/// creation.
/// </summary>
class Item
{
    private int price;
    private string name;
    private int value;

    public Item(int p, string n, int v)
    {
        price = p;
        name = n;
        value = v;
    }

    public int getPrice()
    {
        return price;
    }

    public string getName()
    {
        return name;
    }

    public int getValue()
    {
        return value;
    }
}

public class Mission
{
    private string name;
    private int value;
    private int prize;

    /// <summary>
    /// The second argument is kept as value and the third as prize; runForX, for example, stores
    /// 500 and 100.
    /// </summary>
    public Mission (string n, int v, int p)
    {
        name = n;
        value = v;
        prize = p;
    }

    public string getName()
    {
        return name;
    }

    public int getValue()
    {
        return value;
    }

    public int getPrize()
    {
        return prize;
    }

}
