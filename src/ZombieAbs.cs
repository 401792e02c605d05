using UnityEngine;

/// <summary>
/// The base of every zombie. The hero's weapon calls Hurt; at hp 0 or below the zombie raises
/// zombieDieDelegate once and is destroyed.
/// </summary>
public class ZombieAbs : MonoBehaviour
{
    public string typeName;

    public float hp;

    public float attackDmg;

    public float startAttackInterval;

    public float attackInterval;

    public Transform target;

    public System.Action<ZombieAbs> zombieDieDelegate;

    private bool isDead = false;

    void Start()
    {
        if (this is BossInterface)
        {
            LogicRoot.bossInstance = this;
        }
    }

    public void Hurt(float dmg)
    {
        if (isDead)
        {
            return;
        }

        hp -= dmg;

        if (hp <= 0)
        {
            isDead = true;

            if (zombieDieDelegate != null) zombieDieDelegate(this);

            Destroy(gameObject);
        }
    }
}

/// <summary>
/// Marks the bosses.
/// </summary>
public interface BossInterface
{
}
