/*
 * Spawns one item prefab for a stage event once the event's delay has passed, then waits for that
 * prefab to report its end. Start creates a host GameObject and attaches the dealer; Update counts
 * the delay and calls BornPrefab a single time; BornEnd or either failure branch destroys the
 * host. A non-blocking event lets the hero controller continue at once, while a blocking one
 * continues only when the dealer finishes.
 */
using UnityEngine;

public class StgPrefabBornDealer : MonoBehaviour 
{
	private StgEventAbs stgEvent;

	private bool isStarted = false;

	private float timer = 0f;

	private StgPrefabAbs stgPrefab;

	private bool isWaiting = true;


	public static void Start(StgEventAbs stgEvent)
	{
		GameObject dealerObject = new GameObject("StgPrefabBornDealer");
		StgPrefabBornDealer stgPrefabBornDealer = dealerObject.AddComponent<StgPrefabBornDealer>();
		stgPrefabBornDealer.stgEvent = stgEvent;
		
		// Non-blocking events call StartCurrentEvent here; blocking ones call it later from
		// BornEnd or a failure branch.
		if(! stgEvent.isBlock)
		{
			HeroController.INSTANCE.StartCurrentEvent();
		}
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
		
		// isStarted keeps BornPrefab to one call even though Update keeps running until the host
		// is destroyed.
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
			
			return;
		}
		
		stgPrefab.behaviour = stgEvent.PrefabBornBehaviour;
		
		// The prefab fires endDelegate when it is done, which resumes a blocking event and removes
		// this dealer.
		stgPrefab.endDelegate += BornEnd;
		
		stgPrefab.Show();
	}
	
	private void BornEnd()
	{
		if(stgEvent.isBlock)
		{
			HeroController.INSTANCE.StartCurrentEvent();
		}
		
		Destroy(gameObject);
	}
	
}
