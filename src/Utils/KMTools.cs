using UnityEngine;

namespace com.syderex.utils
{
	public static class KMTools
	{
		/// <summary>
		/// A new child object of parent that holds a new T.
		/// </summary>
		public static T AddChild<T>(GameObject parent, bool worldPositionStays) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.SetParent(parent.transform, worldPositionStays);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// A copy of the prefab under parent.
		/// </summary>
		public static GameObject AddChild(GameObject parent, GameObject prefab)
		{
			GameObject go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
