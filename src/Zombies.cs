// The zombie behaviours that the AddBehaviour switches add. Their moves are not in these files.
public class ZombieWander : ZombieAbs
{
}

/// <summary>
/// Like the other non-boss classes here, it adds nothing to ZombieAbs, so its hp, Hurt and die
/// delegate behave exactly as in the base.
/// </summary>
public class ZombieWanderFast : ZombieAbs
{
}

public class ZombieWalkerSlow : ZombieAbs
{
}

public class ZombieWalkerFast : ZombieAbs
{
}

public class ZombieWalkerSlowFixed : ZombieAbs
{
}

public class ZombieWalkerFastFixed : ZombieAbs
{
}

public class ZombieFatSlow : ZombieAbs
{
}

public class ZombieFatFast : ZombieAbs
{
}

public class ZombieNurseSlow : ZombieAbs
{
}

public class ZombieNurseFast : ZombieAbs
{
}

public class ZombieCrawl : ZombieAbs
{
}

public class ZombieCrouch : ZombieAbs
{
}

public class ZombieEat : ZombieAbs
{
}

public class ZombieFall : ZombieAbs
{
}

public class ZombieFallStand : ZombieAbs
{
}

public class ZombieFallCrawl : ZombieAbs
{
}

public class ZombieLay : ZombieAbs
{
}

public class ZombieReborn : ZombieAbs
{
}

public class ZombieDoor : ZombieAbs
{
}

public class ZombieWeaponSpanner : ZombieAbs
{
}

public class ZombieDogWeak : ZombieAbs
{
}

public class ZombieCrystalPolluter : ZombieAbs
{
}

public class ZombieSpoiler : ZombieAbs
{
}

public class ZombieJumper : ZombieAbs
{
}

public class ZombieScreamer : ZombieAbs
{
}

public class ZombieIronMan : ZombieAbs
{
}

/// <summary>
/// Because it implements BossInterface, ZombieAbs.Start sets LogicRoot.bossInstance to it when it
/// starts; with several bosses, the last one started is held.
/// </summary>
public class ZombieBoss1 : ZombieAbs, BossInterface
{
}

public class ZombieBossButcher : ZombieAbs, BossInterface
{
}

/// <summary>
/// A boss like the others, with a public isCreateZombieActive flag added to what ZombieAbs gives.
/// </summary>
public class ZombieDoctorBoss : ZombieAbs, BossInterface
{
    public bool isCreateZombieActive;
}

public class ZombieJiayeziBoss : ZombieAbs, BossInterface
{
}

public class ZombieFirehoseBoss : ZombieAbs, BossInterface
{
}
