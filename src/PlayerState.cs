/*
 * Keeps the player's survival stats, equipped instrument, damage, resource counts and experience
 * in static fields, so any script can read or change them through static methods without a
 * reference. Awake resets everything to starting values, so it must run before other scripts use
 * this state. Update counts unpaused seconds, draining water every 60 and food every 30. Either
 * one reaching zero sets health to zero, and the PlayerMove on the same object then has Death
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerState : MonoBehaviour
{
    static int health;
    static int food;
    static int water;

    /// <summary>
    /// The start values are also caps: AddHealth, AddFood and AddWater clamp to them, while the
    /// Set* methods and Awake reset are unclamped.
    /// </summary>
    static int startHealth = 20;
    static int startFood = 10;
    static int startWater = 10;

    static int instrument;
    static int damage;
    /// <summary>
    /// Damage per instrument, indexed by instrument number 0 to 2; SetInstrument reads from it and
    /// SetDamage writes back into it.
    /// </summary>
    static int[] damages;

    //Resourses
    static int trees;
    static int rocks;
    static int abstractRes;
    static int coal;
    static int iron;

    /// <summary>
    /// Mirrors the five counters in the order trees, rocks, abstractRes, coal, iron; every Set and
    /// Add updates both copies, and GetResourses returns this array itself, so a caller's writes
    /// change the stored counts.
    /// </summary>
    static int[] resoursesCount;

    static int exp;

    /// <summary>
    /// t gathers unpaused time in seconds; timer counts whole elapsed seconds.
    /// </summary>
    float t;
    int timer;

    Pause pause;

    void Awake()
    {
        health = startHealth;
        food = startFood;
        water = startWater;

        trees = 2;
        rocks = 2;
        abstractRes = 0;
        coal = 2;
        iron = 2;
        resoursesCount = new int[5];
        resoursesCount[0] = trees;
        resoursesCount[1] = rocks;
        resoursesCount[2] = abstractRes;
        resoursesCount[3] = coal;
        resoursesCount[4] = iron;

        instrument = 0;
        damage = 6;
        timer = 0;

        damages = new int[] { 6, 2, 3 };
        exp = 0;
        pause = Camera.main.GetComponent<Pause>();
    }

    void Update()
    {
        if (!pause.GetPause()) {
            t += Time.deltaTime;
        }
        // Both drains fire together on multiples of 60: at timer 60 water and food each drop by
        // one, while at 30 or 90 only food drops. Resetting t to 0 drops any fraction above 1.
        if(t >= 1)
        {
            timer += 1;
            t = 0;
            if(timer % 60 == 0)
            {
                AddWater(-1);
                if(GetHealth() <= 0)
                {
                    gameObject.GetComponent<PlayerMove>().Death();
                }
            }
            if (timer % 30 == 0)
            {
                AddFood(-1);
                if (GetHealth() <= 0)
                {
                    gameObject.GetComponent<PlayerMove>().Death();
                }
            }
        }
    }

    /// <summary>
    /// Unlike AddHealth, this neither clamps to startHealth nor floors at zero.
    /// </summary>
    public static void SetHealth(int h)
    {
        health = h;
    }

    public static void SetFood(int f)
    {
        food = f;
    }

    public static void SetWater(int w)
    {
        water = w;
    }

    public static void SetStartHealth(int h)
    {
        startHealth = h;
    }

    public static void SetStartFood(int f)
    {
        startFood = f;
    }

    public static void SetStartWater(int w)
    {
        startWater = w;
    }

    public static int GetHealth()
    {
        return health;
    }

    public static int GetFood()
    {
        return food;
    }

    public static int GetWater()
    {
        return water;
    }

    public static int GetStartHealth()
    {
        return startHealth;
    }

    public static int GetStartFood()
    {
        return startFood;
    }

    public static int GetStartWater()
    {
        return startWater;
    }

    /// <summary>
    /// Keeps health between 0 and startHealth: with startHealth 20, health 18 plus 5 gives 20, and
    /// health 2 minus 6 gives 0.
    /// </summary>
    public static void AddHealth(int h)
    {
        health += h;
        if (health > startHealth)
            health = startHealth;
        if (health < 0)
            health = 0;
        
    }
    /// <summary>
    /// Running out of food is fatal: food 1 with AddFood(-1) gives food 0 and health 0, which
    /// Update checks right after the drain.
    /// </summary>
    public static void AddFood(int f)
    {
        food += f;
        if (food > startFood)
            food = startFood;
        if (food <= 0)
        {
            food = 0;
            health = 0;
        }
    }
    public static void AddWater(int w)
    {
        water += w;
        if (water > startWater)
            water = startWater;
        if (water <= 0)
        {
            water = 0;
            health = 0;
        }
    }

    //Instrument
    public static void SetInstrument(int i)
    {
        // Only instruments 0 to 2 change damage; any other value updates instrument but keeps the
        // previous damage, and SetDamage then indexes the three-entry damages table with it.
        instrument = i;
        switch (i)
        {
            case 0:
                damage = damages[0];
                break;
            case 1:
                damage = damages[1];
                break;
            case 2:
                damage = damages[2];
                break;

        }
    }

    public static int GetInstrument()
    {
        return instrument;
    }

    public static void SetDamage(int d)
    {
        damage = d;
        // Updating the table as well means switching away and back to this instrument later
        // restores d.
        damages[GetInstrument()] = d;
    }

    public static int GetDamage()
    {
        return damage;
    }

    //Trees
    public static void SetTree(int t)
    {
        trees = t;
        resoursesCount[0] = t;
    }
    public static int GetTree()
    {
        return trees;
    }
    public static void AddTree(int t)
    {
        trees += t;
        resoursesCount[0] += t;
    }

    //Rocks
    public static void SetRock(int r)
    {
        rocks = r;
        resoursesCount[1] = r;
    }
    public static int GetRock()
    {
        return rocks;
    }
    public static void AddRock(int r)
    {
        rocks += r;
        resoursesCount[1] += r;
    }

    //Abstract
    public static void SetAbstractRes(int a)
    {
        abstractRes = a;
        resoursesCount[2] = a;
    }
    public static int GetAbstractRes()
    {
        return abstractRes;
    }
    public static void AddAbstractRes(int a)
    {
        abstractRes += a;
        resoursesCount[2] += a;
    }

    //Coal
    public static void SetCoal(int c)
    {
        coal = c;
        resoursesCount[3] = c;
    }
    public static int GetCoal()
    {
        return coal;
    }
    public static void AddCoal(int c)
    {
        coal += c;
        resoursesCount[3] += c;
    }

    //Iron
    public static void SetIron(int i)
    {
        iron = i;
        resoursesCount[4] = i;
    }
    public static int GetIron()
    {
        return iron;
    }
    public static void AddIron(int i)
    {
        iron += i;
        resoursesCount[4] += i;
    }

    public static int[] GetResourses()
    {
        return resoursesCount;
    }

    public static void SetExp(int e)
    {
        exp = e;
    }

    /// <summary>
    /// resId must be 0 to 4; the array access runs before the switch, so any other id throws before
    /// any counter changes.
    /// </summary>
    public static void AddResourse(int resId, int count)
    {
        resoursesCount[resId] += count;
        switch (resId)
        {
            case 0:
                trees += count;
                break;
            case 1:
                rocks += count;
                break;
            case 2:
                abstractRes += count;
                break;
            case 3:
                coal += count;
                break;
            case 4:
                iron += count;
                break;
        }
    }

    public static int GetResourse(int resId)
    {
        return resoursesCount[resId];
    }

    public static int GetExp()
    {
        return exp;
    }

    /// <summary>
    /// Experience has no upper bound or level logic here.
    /// </summary>
    public static void AddExp(int e)
    {
        exp += e;
    }
}
