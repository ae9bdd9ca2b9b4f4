/*
 * Sets up the menu's hanging food. It picks a random background tint and reads the hardness level.
 * A coroutine then reuses a food object already tagged in the scene, or loads and instantiates a
 * prefab chosen for that level. Finally it attaches the food's hinge to the hook body and pushes
 * the hook so the food swings.
 */
using UnityEngine;
using System.Collections;

public class MenuFoodCreator : MonoBehaviour {

	public Rigidbody2D hookObjToFood;
	public SpriteRenderer bgSpriteRenderer;
	private bool mIsPrefabLoaded;
	private bool mIsFoodCreated;
	private int curHardnessLevel = 1;
	private GameObject mFoodPrefab;
	
	void Start () {
		int bg_i = Random.Range(0, GlobalManager.bgColors.Length);
		bgSpriteRenderer.color = GlobalManager.bgColors[bg_i];
		curHardnessLevel = ConfigManager.GetHardnessLevel(1);

		mIsPrefabLoaded = false;
		mIsFoodCreated = false;
		
		StartCoroutine(CreateNewFood());
	}

	IEnumerator CreateNewFood()
	{
		GameObject go = GameObject.FindGameObjectWithTag(GlobalManager.TAG_FoodObj);

		if (null == go) {
			StartCoroutine(LoadFoodPrefab());
			// Waits one frame at a time until LoadFoodPrefab sets mIsPrefabLoaded.
			while (!mIsPrefabLoaded) {
				yield return false;
			}

			go = Instantiate (mFoodPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		} else {
			Debug.Log("----------go Food Name: " + go.name);
		}
		
		yield return mIsFoodCreated;

		HingeJoint2D hj_obj = go.GetComponent<HingeJoint2D>();
		// The hinge stays off while it is reconnected and the object is moved, so its anchor lands
		// at y 1.2; for example, anchor.y 0.5 puts the object at y 0.7.
		hj_obj.enabled = false;
		hj_obj.connectedBody = hookObjToFood;
		go.transform.position = new Vector3(0f, 1.2f - hj_obj.anchor.y, 0f);
		hj_obj.enabled = true;
		
		Rigidbody2D rgbody = go.GetComponent<Rigidbody2D>();
		// The push scales with food mass: mass 2 gives an x force of 80 and a y force of 10.
		hookObjToFood.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(rgbody.mass * 20f * 2f, 10f));
		
		mIsFoodCreated = true;
	}

	IEnumerator LoadFoodPrefab()
	{
		yield return mIsPrefabLoaded;
		mFoodPrefab = null;

		string prefab_name = ConfigManager.GetFoodPrefabNameByHardness(curHardnessLevel);
		GlobalManager.foodNameFromMenu = prefab_name;
		Debug.Log("========== cur FoodPrefab Name: " + prefab_name);

		mFoodPrefab = Resources.Load("_Prefabs/FoodObjs/" + prefab_name, typeof(GameObject)) as GameObject;
		mIsPrefabLoaded = true;
	}

	void Update () {
	
	}
}
