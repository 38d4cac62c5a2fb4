using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Actor manager. add/remove actor
/// </summary>
public class ActorManager : Singleton<ActorManager>
{
	private const int FOOD_COUNT = 500;// food can be eaten by me and npc
	private const int NPC_COUNT = 50;	// npc can eat me and food

	public Actor PlayerObject;

	public Actor NpcTempate;
	public Actor FoodTemplate;

	private LinkedList<Actor> m_actors = new LinkedList<Actor>();
	private LinkedList<GameObject> m_foods = new LinkedList<GameObject>();



	void Start(){
		// The template stays hidden; AddNpc activates each clone.
		NpcTempate.gameObject.SetActive (false);
	}

    // create a new actor strategy
    // default NPC stragety
	NpcStragegyBase CreateStragegy(NpcActorController npcController){

		// About 10% of NPCs wander; of the rest, 20% flee, 20% seek and 60% seek and flee.
		if (UnityEngine.Random.value < 0.1f) {// to make more fun, stay by default
			return new NpcStragegyWander (npcController);
		}
		
		// flee or seek
		float value = UnityEngine.Random.value;
		if (value < 0.2f) {
			return new NpcStragegyFlee(npcController);		// flee target
		} else if (value < 0.4f) {
			return new NpcStragegySeek(npcController);		// seek target
		} else {
			return new NpcStragegySeekFlee(npcController);	// seek npc and flee player
		}
	}

    // add a new NPC
	public void AddNpc(float x, float y, float radius){
		GameObject obj = (GameObject)Instantiate (NpcTempate.gameObject);
		// Clones share the template's parent, so their local positions are in the same map space.
		obj.transform.parent = NpcTempate.transform.parent;
		obj.SetActive (true);

		NpcActorController npcController = obj.GetComponent<NpcActorController> ();
		npcController.init (x, y, radius);
		npcController.SetStragegy (CreateStragegy(npcController));
		npcController.SetRandomAvatar ();

		AddActor (npcController.GetActor());
	}


	public void AddFood(float x, float y){
		GameObject obj = (GameObject)Instantiate (FoodTemplate.gameObject);
		obj.transform.parent = FoodTemplate.transform.parent;
		obj.SetActive (true);

		Vector3 pos = new Vector3 (x, y, -0.5f);
		obj.transform.localPosition = pos;
		obj.GetComponent<Actor> ().Radius = 0.2f;
		m_foods.AddLast (obj);
	}

	void AddActor(Actor actor){
		m_actors.AddLast (actor);

	}

    // when actor died, remove him from list
    // if it is food, just move it to another location.
    // if it is player, game will be end.
    // if it is npc, delete it and spawn a new one.
	public void RemoveActor(Actor actor){
		// Food is never destroyed or listed as an actor; it moves to a new random spot, so the
		// food count stays at FOOD_COUNT.
		if (actor.tag == "Food") {// this is food object, just put it to other place, and icrease count
			Vector3 localPos = actor.transform.localPosition;
			Vector2 pos = Singleton<GameMap>.Instance.GetRandomPosInsideMap(0.1f);
			localPos.x = pos.x;
			localPos.y = pos.y;
			actor.transform.localPosition = localPos;

		} else {// Actor
			// Removing an actor that is not in the list does nothing.
			m_actors.Remove (actor);
			if (actor != PlayerObject) {// delete this NPC and spawn a new NPC
				// Each eaten NPC is replaced at once, so the NPC count stays at NPC_COUNT.
				Destroy (actor.gameObject);
				float radius = UnityEngine.Random.Range (0.5f, 0.5f);
				Vector2 randomPosition = Singleton<GameMap>.Instance.GetRandomPosInsideMap (radius);
				AddNpc (randomPosition.x, randomPosition.y, radius);
			} else {// game end
				// The player object is only hidden, so onGamePrepare can reuse it.
				PlayerObject.gameObject.SetActive (false);
				Singleton<GameRuntime>.Instance.GameOver ();
			}

		}
	}

	public void Clear(){
		for (LinkedListNode<Actor> node = m_actors.First; node != null; node = node.Next) {
			if (node.Value != PlayerObject) {
				Destroy (node.Value.gameObject);
			}
		}

		for (LinkedListNode<GameObject> node = m_foods.First; node != null; node = node.Next) {
			if (node.Value != PlayerObject) {
				Destroy (node.Value.gameObject);
			}
		}

		// The lists are cleared only after the loops, which walk their nodes.
		m_actors.Clear ();
		m_foods.Clear ();
	}

    // generate some foods
	void GenerateFoods(){
		GameMap map = Singleton<GameMap> .Instance;
		for (int i = 0; i < FOOD_COUNT; i++) {
			Vector2 foodPos = map.GetRandomPosInsideMap(0.1f);

			AddFood(foodPos.x, foodPos.y);
		}
	}
	
	// generate some NPC
	void GenerateNPCs(){
		GameMap map = Singleton<GameMap> .Instance;
		for (int i = 0; i < NPC_COUNT; i++) {
			// Starting NPCs range from the player's starting radius 0.5 up to 3.5, and each spawns
			// at least its radius away from the edge.
			float radius = UnityEngine.Random.Range (0.5f, 3.5f);
			Vector2 randomPosition = map.GetRandomPosInsideMap(radius);
			AddNpc(randomPosition.x, randomPosition.y, radius);
		}
	}

	public LinkedList<Actor> GetActors(){
		// This is the live list, not a copy; callers must not remove actors while walking it.
		return m_actors;
	}

	void onGamePrepare(){
		Clear ();
		PlayerObject.gameObject.SetActive (true);
		PlayerObject.GetComponent<PlayerController> ().Reset ();
	}

	void onGameStart(){
		// The player joins the list here rather than in onGamePrepare, so it is listed only while
		// a game runs.
		AddActor (PlayerObject);
		GenerateFoods ();
		GenerateNPCs ();
	}

	void onGameOver(){

	}
}
