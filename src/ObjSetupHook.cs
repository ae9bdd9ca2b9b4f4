/*
 * Registers this object's Rigidbody2D with GameController as hookObjToFood on Start;
 * RequireComponent ensures the body exists.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ObjSetupHook : MonoBehaviour {

	void Start () {
        GameController.Instance.hookObjToFood = gameObject.GetComponent<Rigidbody2D>();
	}
}
