/*
 * Spawns an item prefab for a stage event after its delay, with the same start, wait and end flow
 * as the plain prefab dealer, but also lets the prefab trigger a zombie spawn. When the prefab
 * calls notifyZombieBorn, the event's waves are copied into a new blocking zombie event with no
 * delay and handed to StgZombieBornDealer. BornEnd, or a missing prefab or component, calls
 * StartCurrentEvent for blocking events and destroys the host.
 */
using UnityEngine;

public class StgPrefabBornZombieDealer : MonoBehaviour 
{
	private StgEventAbs stgEvent;
	
	private bool isStarted = false;
	
	private float timer = 0f;
	
	private bool isZombieBorn = false;
	
	private StgPrefabAbs stgPrefab;

	private bool isWaiting = true;
	
	public static void Start(StgEventAbs stgEvent)
	{
		// The host object uses the same name as the plain prefab dealer's host.
		GameObject dealerObject = new GameObject("StgPrefabBornDealer");
		StgPrefabBornZombieDealer stgPrefabBornZombieDealer = dealerObject.AddComponent<StgPrefabBornZombieDealer>();
		stgPrefabBornZombieDealer.stgEvent = stgEvent;
		
		if(! stgEvent.isBlock)
		{
			HeroController.INSTANCE.StartCurrentEvent();
		}
	}
	
	public Transform CreateZombie(Transform prefab)
	{
		return Instantiate(prefab);
	}
	
	private void Update()
	{
		if(isWaiting)
		{
			timer += Time.deltaTime;
			
			if(timer >= stgEvent.delay)
			{
				isWaiting = false;
				
				timer = 0f;
			}
		}
		
		if(! isWaiting && (! isStarted))
		{
			isStarted = true;
			
			BornPrefab();
		}
	}
	
	private void BornPrefab()
	{
		Transform transformPrefab = PrefabResources.Get("Item/" + stgEvent.PrefabBornName);
		if(transformPrefab == null)
		{
			if(stgEvent.isBlock)
			{
				HeroController.INSTANCE.StartCurrentEvent();
			}
			
			Destroy(gameObject);
			
			return;
		}
		
		Transform transformTemp = Instantiate(transformPrefab);
		transformTemp.position = stgEvent.PrefabBornPosition;
		transformTemp.eulerAngles = stgEvent.PrefabBornEulerAngle;
		transformTemp.gameObject.SetActive(true);
		
		stgPrefab = transformTemp.GetComponent<StgPrefabAbs>();
		if(stgPrefab == null)
		{
			if(stgEvent.isBlock)
			{
				HeroController.INSTANCE.StartCurrentEvent();
			}
			
			Destroy(gameObject);
			
			// The error is logged after Destroy is requested; Unity destroys objects at the end of
			// the frame, so transformTemp is still readable here.
			Debug.LogError("Prefab " + transformTemp.name + " dont have StgPrefabAbs");

			return;
		}
		
		stgPrefab.behaviour = stgEvent.PrefabBornBehaviour;
		
		stgPrefab.endDelegate += BornEnd;
		
		stgPrefab.notifyZombieBorn = NotifyZombieBorn;
		
		stgPrefab.Show();
		
		// Cleared after Show so that the next notification builds one zombie event.
		isZombieBorn = false;
	}
	
	/// <summary>
	/// Releases a blocking event and destroys this dealer's GameObject.
	/// </summary>
	private void BornEnd()
	{
		if(stgEvent.isBlock)
		{
			HeroController.INSTANCE.StartCurrentEvent();
		}
		
		Destroy(gameObject);
	}
	
	private void NotifyZombieBorn()
	{
		// The flag makes repeated notifications build the zombie event only once.
		if(! isZombieBorn)
		{
			isZombieBorn = true;
			
			StgEventZombieBorn stgEventZombieBorn = new StgEventZombieBorn();
			// Waves are copied by index, e.g. WaveCount 3 adds Wave(0), Wave(1) and Wave(2) with
			// indices 0, 1 and 2.
			int count = stgEvent.WaveCount;
			for(int i = 0; i < count; ++i)
			{
				stgEventZombieBorn.WaveAdd(stgEvent.Wave(i), i);
			}
			stgEventZombieBorn.delay = 0f;
			stgEventZombieBorn.isBlock = true;
			
			// Start returns the new zombie dealer, which is marked as added from game.
			StgZombieBornDealer.Start(stgEventZombieBorn).isAddedFromGame = true;
		}
	}
}
