/*
 * Holds the spawn schedule for one zombie wave and creates its zombies over time. The constructor
 * copies the wave settings and rolls a count and a first interval; the owning StgZombieBornDealer
 * must call Update each frame, passing itself. After the wave delay, one zombie is created each
 * time the random interval elapses until the count is reached, and each spawn is counted on both
 * the pool and the dealer.
 */
using UnityEngine;

// 创建僵尸队列
internal class ZombieBornPool
{
	public int type;
	
	public int behaviour;
	
	public float delay;

	public int count;

	public float minInterval;

	public float maxInterval;

	public float interval;

	public Vector3 position;
	
	public float range;
	
	public float timer;

	public bool isWaiting = false;

	private int nowCount = 0;

	private ZombieTypeItem typeItem;
	
	private ZombieBehaviourItem behaviourItem;
	
	public ZombieBornPool(StgZombieWave wave)
	{
		isWaiting = true;
		
		type = wave.type;
		behaviour = wave.behaviour;
		delay = wave.waveDelay;
		// The int overload excludes the maximum, so the +1 makes maxCount reachable: minCount 2
		// and maxCount 4 give 2, 3 or 4.
		count = Random.Range(wave.minCount, wave.maxCount + 1);
		minInterval = wave.minInterval;
		maxInterval = wave.maxInterval;
		interval = Random.Range(minInterval, maxInterval);
		position = wave.position;
		range = wave.range;
		timer = 0f;
		
		// The type and behaviour rows are looked up once and reused for every zombie this pool
		// creates.
		typeItem = ZombieTypeManager.GetZombieType(type);
		behaviourItem = ZombieTypeManager.GetZombieBehaviour(behaviour);
	}

	public void Update(StgZombieBornDealer zombieDealer)
	{
		if(isWaiting)
		{
			timer += Time.deltaTime;
			
			if(timer >= delay)
			{
				isWaiting = false;
				
				// Jumping the timer to 10000 lets the spawn check below pass on this same frame
				// unless the interval is larger, so the first zombie appears as soon as the delay
				// ends.
				timer = 10000f;
			}
		}
		
		if((! isWaiting) && (nowCount < count))
		{
			timer += Time.deltaTime;
			
			// With an interval of 1.5 at 60 frames per second, the timer passes 1.5 after about 90
			// frames, resets to 0, and a new interval is rolled.
			if(timer >= interval)
			{
				timer = 0f;
				interval = Random.Range(minInterval, maxInterval);
				
				CreateZombie(zombieDealer);
				
				nowCount++;
				zombieDealer.nowCount++;
			}
		}
	}

	/// <summary>
	/// Clones the type's prefab through the dealer, scatters it around the wave position, attaches
	/// the behaviour component and sets its stats, then activates it and picks a target.
	/// </summary>
	public void CreateZombie(StgZombieBornDealer zombieDealer)
	{
		Transform transformTemp = zombieDealer.CreateZombie(PrefabResources.Get("Zombie/" + typeItem.name));
		// x and z are offset by up to range either way and y by 0.3, so range 2 gives a point in a
		// 4 by 4 square around position.
		transformTemp.position = position + new Vector3(	Random.Range(-range, range), 0.3f, Random.Range(-range, range));
		transformTemp.eulerAngles = new Vector3(0f, Random.Range(0, 360), 0f);
		
		ZombieAbs zombieAbs = AddBehaviour(zombieDealer, transformTemp.gameObject);
		
		// 僵尸类型名，添加到zombieAbs中
		zombieAbs.typeName = typeItem.name;
		
		// 僵尸血量
		zombieAbs.hp = (int)(typeItem.baseHp * behaviourItem.hpAdd * StgZombieBornDealer.hpMul);
		// Damage is base damage times the behaviour multiplier, e.g. 10 × 1.5 = 15; hp above also
		// applies hpMul and is cast to int, so 100 × 1.2 × 1.5 = 180.
		zombieAbs.attackDmg = typeItem.baseDmg * behaviourItem.dmgAdd;
		zombieAbs.startAttackInterval = typeItem.attackStartInterval;
		zombieAbs.attackInterval = typeItem.attackInterval;
		
		zombieAbs.zombieDieDelegate += zombieDealer.HandleZombieDie;
		
		transformTemp.gameObject.SetActive(true);
		
		// 朝英雄跑
		if(ZombieTarget.isExist)
		{
			// The target is chosen from the zombie's spawn position.
			zombieAbs.target = ZombieTarget.Get(transformTemp.position).transform;
		}
		
		StgZombieBornDealer.zombies.Add(zombieAbs);
	}
	
	/// <summary>
	/// Names are matched case-sensitively and exactly; wander, eat and lay behaviours also set the
	/// dealer's static isWanderExist flag.
	/// </summary>
	private ZombieAbs AddBehaviour(StgZombieBornDealer zombieDealer, GameObject zombieObj)
	{
		ZombieAbs zombieAbs = null;
		switch(behaviourItem.name)
		{
			case "WanderSlow":
			zombieAbs = zombieObj.AddComponent<ZombieWander>();
			StgZombieBornDealer.isWanderExist = true;
			break;
			
			case "WanderFast":
			zombieAbs = zombieObj.AddComponent<ZombieWanderFast>();
			StgZombieBornDealer.isWanderExist = true;
			break;
			
			case "WalkerSlow":
			zombieAbs = zombieObj.AddComponent<ZombieWalkerSlow>();
			break;
			
			case "WalkerFast":
			zombieAbs = zombieObj.AddComponent<ZombieWalkerFast>();
			break;
			
			case "WalkSlowFixed":
			zombieAbs = zombieObj.AddComponent<ZombieWalkerSlowFixed>();
			break;
			
			case "WalkFastFixed":
			zombieAbs = zombieObj.AddComponent<ZombieWalkerFastFixed>();
			break;
			
			case "FatSlow":
			zombieAbs = zombieObj.AddComponent<ZombieFatSlow>();
			break;
			
			case "FatFast":
			zombieAbs = zombieObj.AddComponent<ZombieFatFast>();
			break;
			
			case "NurseSlow":
			zombieAbs = zombieObj.AddComponent<ZombieNurseSlow>();
			break;
			
			case "NurseFast":
			zombieAbs = zombieObj.AddComponent<ZombieNurseFast>();
			break;
			
			case "Crawl":
			zombieAbs = zombieObj.AddComponent<ZombieCrawl>();
			break;
			
			case "Crouch":
			zombieAbs = zombieObj.AddComponent<ZombieCrouch>();
			break;
			
			case "Eat":
			StgZombieBornDealer.isWanderExist = true;
			zombieAbs = zombieObj.AddComponent<ZombieEat>();
			break;
			
			case "Fall":
			zombieAbs = zombieObj.AddComponent<ZombieFall>();
			break;
			
			case "FallStand":
			zombieAbs = zombieObj.AddComponent<ZombieFallStand>();
			break;
			
			case "FallCrawl":
			zombieAbs = zombieObj.AddComponent<ZombieFallCrawl>();
			break;
			
			// 模仿
			case "Lay":
			zombieAbs = zombieObj.AddComponent<ZombieLay>();
			StgZombieBornDealer.isWanderExist= true;//临时用这个变量
			break;
			
			// 重生
			case "Reborn":
			zombieAbs = zombieObj.AddComponent<ZombieReborn>();
			break;
			
			// 场景门行为
			case "Door":
			zombieAbs = zombieObj.AddComponent<ZombieDoor>();
			break;
			
			// 慢速变异者，武器扳手
			case "WeaponSlowSpanner":
			zombieAbs = zombieObj.AddComponent<ZombieWeaponSpanner>();
			break;
			
			// 变异狗
			case "DogWeak":
			zombieAbs = zombieObj.AddComponent<ZombieDogWeak>();
			break;
			
			// BOSS行为1 boss矿工
			case "Boss1":
			zombieAbs = zombieObj.AddComponent<ZombieBoss1>();
			break;
			
			case "crystalPolluter_walk":
			zombieAbs = zombieObj.AddComponent<ZombieCrystalPolluter>();
			break;
			
			case "Spoiler":
			zombieAbs = zombieObj.AddComponent<ZombieSpoiler>();
			break;
			
			case "Jumper":
			zombieAbs = zombieObj.AddComponent<ZombieJumper>();
			break;
			
			case "Screamer":
			zombieAbs = zombieObj.AddComponent<ZombieScreamer>();
			break;
			
			case "IronMan":
			zombieAbs = zombieObj.AddComponent<ZombieIronMan>();
			break;
			
			case "BossButcher":
			zombieAbs = zombieObj.AddComponent<ZombieBossButcher>();
			break;
			// 监狱boss加载
			case "prisonboss":
			zombieAbs = zombieObj.AddComponent<ZombiePrisonBoss>( );
			break;
			// 医院BOSS
			case "doctorboss":
			zombieAbs = zombieObj.AddComponent<ZombieDoctorBoss>( );
			break;
			// 加夜自boss
			case "jiayeziboss":
			zombieAbs = zombieObj.AddComponent<ZombieJiayeziBoss>( );
			break;
			
			case "BossFirehose":
			zombieAbs = zombieObj.AddComponent<ZombieFirehoseBoss>();
			break;
			
			
		}
		
		// CreateZombie replaces this hp with the computed value right after this method returns.
		zombieAbs.hp = 10f; // 因为默认是满血开始，所以初始血量赋很小的值
		
		return zombieAbs;
	}
}
